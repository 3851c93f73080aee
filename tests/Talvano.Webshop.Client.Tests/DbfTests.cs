/*
 * Checks the dBASE reader and writer against a FoxPro table with a memo file that is built byte by
 * byte here. The first test reads that table into Megrend entities, covering padded text, dates,
 * numbers, logicals, memo text and the deleted flag. The second test turns the memo field into a
 * text field, adds a row, writes a new table and reads it back.
 */
using System.Text;
using Talvano.dBASE.NET;
using Talvano.Webshop.Client.Library.Utils;
using Talvano.Webshop.Client.Models.Talvano;

namespace Talvano.Webshop.Client.Tests
{
    public class DbfTests
    {
        private static readonly Encoding Cp1250;

        static DbfTests()
        {
            // On .NET the Windows code pages such as 1250 are only available after this provider
            // is registered, so GetEncoding(1250) would throw without it.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            Cp1250 = Encoding.GetEncoding(1250);
        }

        /// <summary>
        /// Builds one 32-byte field descriptor: the ASCII name zero-padded from offset 0, the type
        /// letter at 11, the width at 16 and the decimal count at 17; a name longer than 11 bytes
        /// would run into the type byte.
        /// </summary>
        private static byte[] Field(string name, char type, byte length, byte decimals = 0)
        {
            var bytes = new byte[32];
            Encoding.ASCII.GetBytes(name).CopyTo(bytes, 0);
            bytes[11] = (byte)type;
            bytes[16] = length;
            bytes[17] = decimals;
            return bytes;
        }

        /// <summary>
        /// A FoxPro 2 table with a memo file, laid out byte by byte: SZAMLASZAM C(10), DATUM D,
        /// NETTO N(12,2), TOROLT L, MEGJEGYZ M; the second row is deleted.
        /// </summary>
        private static string MakeFoxProTable(string dir)
        {
            var table = new List<byte> { 0xF5, 124, 3, 15 };
            // Record count of 2, little-endian on the usual hosts because BitConverter follows the
            // machine byte order.
            table.AddRange(BitConverter.GetBytes(2u));
            // Header length is the 32-byte main header, five 32-byte descriptors and the 0x0D
            // terminator: 32 + 160 + 1 = 193.
            table.AddRange(BitConverter.GetBytes((ushort)(32 + 5 * 32 + 1)));
            // Record length is the one-byte delete flag plus the field widths: 1 + 10 + 8 + 12 + 1
            // + 10 = 42.
            table.AddRange(BitConverter.GetBytes((ushort)(1 + 10 + 8 + 12 + 1 + 10)));
            // Reserved bytes bring the main header to 32 bytes (4 + 4 + 2 + 2 + 20).
            table.AddRange(new byte[20]);
            table.AddRange(Field("SZAMLASZAM", 'C', 10));
            table.AddRange(Field("DATUM", 'D', 8));
            table.AddRange(Field("NETTO", 'N', 12, 2));
            table.AddRange(Field("TOROLT", 'L', 1));
            table.AddRange(Field("MEGJEGYZ", 'M', 10));
            table.Add(0x0D);
            // A leading space marks a live row; the memo column holds block number 8 as
            // right-aligned text, and 8 × 64-byte blocks puts the text at offset 512 of the memo
            // file.
            table.AddRange(Cp1250.GetBytes(" " + "WS-1".PadRight(10) + "20240315" + "1234.50".PadLeft(12) + "T" + "8".PadLeft(10)));
            // A leading '*' marks the row deleted; the blank date and blank memo are expected to
            // read as DateTime.MinValue and null.
            table.AddRange(Cp1250.GetBytes("*" + "Őrség".PadRight(10) + new string(' ', 8) + "-17.25".PadLeft(12) + "F" + new string(' ', 10)));
            table.Add(0x1A);
            var path = Path.Combine(dir, "megrend.dbf");
            File.WriteAllBytes(path, table.ToArray());

            // The memo file is a 512-byte header followed by one 64-byte block; its numbers are
            // big-endian, so only the low byte of the block size (offset 7) is set.
            var memo = new byte[512 + 64];
            memo[7] = 64;
            var text = Cp1250.GetBytes("Árvíztűrő tükörfúrógép");
            // The block starts with a 4-byte type, 1 for text, then a 4-byte length; only the low
            // length byte is written, so the text must stay under 256 bytes.
            memo[512 + 3] = 1;
            memo[512 + 7] = (byte)text.Length;
            text.CopyTo(memo, 512 + 8);
            File.WriteAllBytes(Path.Combine(dir, "megrend.fpt"), memo);
            return path;
        }

        [Fact]
        public void ReadsHandMadeFoxProTableWithMemoIntoEntities()
        {
            var dir = Directory.CreateTempSubdirectory().FullName;
            var dbf = new Dbf(Cp1250);
            dbf.Read(MakeFoxProTable(dir));

            var rows = dbf.GetEntities<Megrend>();

            Assert.Equal(new[] { "SZAMLASZAM", "DATUM", "NETTO", "TOROLT", "MEGJEGYZ" }, dbf.Fields.Select(f => f.Name));
            Assert.Equal(2, rows.Count);
            Assert.Equal("WS-1", rows[0].SZAMLASZAM);
            Assert.Equal(new DateTime(2024, 3, 15), rows[0].DATUM);
            Assert.Equal(1234.50, rows[0].NETTO);
            Assert.True(rows[0].TOROLT);
            Assert.Equal("Árvíztűrő tükörfúrógép", rows[0].MEGJEGYZ);
            Assert.False(rows[0].IsDeleted);
            Assert.True(rows[1].IsDeleted);
            Assert.Equal("Őrség", rows[1].SZAMLASZAM);
            Assert.Equal(DateTime.MinValue, rows[1].DATUM);
            Assert.Equal(-17.25, rows[1].NETTO);
            Assert.Null(rows[1].MEGJEGYZ);
        }

        [Fact]
        public void WrittenTableReadsBackWithMemoMappedToText()
        {
            var dir = Directory.CreateTempSubdirectory().FullName;
            var template = new Dbf(Cp1250);
            template.Read(MakeFoxProTable(dir));
            // After the memo field becomes a text field, the writer is expected to give it type
            // 'C' and width 255 at the fifth descriptor (offset 32 + 4 × 32), with no memo file
            // needed.
            Helper.MapMemoToCharField(template);
            // NETTO 99.999 goes into an N(12,2) column, so it reads back rounded to 100.00; the
            // unset TOROLT reads back false.
            template.AddEntities(new[] { new Megrend { SZAMLASZAM = "WS-3", DATUM = new DateTime(2025, 1, 2), NETTO = 99.999, MEGJEGYZ = "Új megjegyzés" } });
            var outPath = Path.Combine(dir, "ws_megrend.dbf");
            template.Write(outPath, DbfVersion.Unknown);

            var bytes = File.ReadAllBytes(outPath);
            // Writing with DbfVersion.Unknown is expected to produce the plain 0x03 version byte
            // instead of the source table's 0xF5.
            Assert.Equal(0x03, bytes[0]);
            Assert.Equal((byte)'C', bytes[32 + 4 * 32 + 11]);
            Assert.Equal(255, bytes[32 + 4 * 32 + 16]);
            Assert.Equal(0x1A, bytes[^1]);

            var back = new Dbf(Cp1250);
            back.Read(outPath);
            var rows = back.GetEntities<Megrend>();
            Assert.Equal(3, rows.Count);
            Assert.Equal("Árvíztűrő tükörfúrógép", rows[0].MEGJEGYZ);
            Assert.True(rows[1].IsDeleted);
            Assert.Equal("WS-3", rows[2].SZAMLASZAM);
            Assert.Equal(new DateTime(2025, 1, 2), rows[2].DATUM);
            Assert.Equal(100.00, rows[2].NETTO);
            Assert.False(rows[2].TOROLT);
            Assert.Equal("Új megjegyzés", rows[2].MEGJEGYZ);
        }
    }
}
