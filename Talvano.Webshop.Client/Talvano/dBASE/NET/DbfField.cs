/*
 * Describes one column and reads or writes its 32-byte descriptor: 11 name bytes, a type letter, 4
 * skipped bytes, the length, the decimal count, a flags byte and 13 reserved bytes.
 */
using System.IO;
using System.Text;

namespace Talvano.dBASE.NET
{
	/// <summary>
	/// One 32-byte field descriptor: name, type, length and decimal count.
	/// </summary>
	public class DbfField
	{
		public string Name { get; set; }
		public DbfFieldType Type { get; set; }
		public byte Length { get; set; }
		public byte Precision { get; set; }
		public byte Flags { get; set; }

		public DbfField(string name, DbfFieldType type, byte length, byte precision = 0)
		{
			Name = name;
			Type = type;
			Length = length;
			Precision = precision;
		}

		internal DbfField(BinaryReader reader, Encoding encoding)
		{
			// The name ends at the first NUL; trimming drops any padding spaces.
			Name = encoding.GetString(reader.ReadBytes(11)).Split('\0')[0].Trim();
			Type = (DbfFieldType)reader.ReadByte();
			reader.ReadBytes(4);
			Length = reader.ReadByte();
			Precision = reader.ReadByte();
			Flags = reader.ReadByte();
			reader.ReadBytes(13);
		}

		internal void Write(BinaryWriter writer, Encoding encoding)
		{
			var name = new byte[11];
			var nameBytes = encoding.GetBytes(Name);
			// At most 10 name bytes are copied, so the 11th stays zero as a terminator; longer
			// names are cut.
			System.Array.Copy(nameBytes, name, System.Math.Min(nameBytes.Length, 10));
			writer.Write(name);
			writer.Write((byte)Type);
			writer.Write(0);
			writer.Write(Length);
			writer.Write(Precision);
			writer.Write(Flags);
			writer.Write(new byte[13]);
		}
	}
}
