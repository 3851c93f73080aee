/*
 * Reads and writes the 32-byte dBASE III header. It holds a version byte, the update date as years
 * since 1900 plus month and day bytes, the record count, the header and record lengths, and 20
 * reserved bytes.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Talvano.dBASE.NET
{
	public class Dbf3Header : DbfHeader
	{
		internal override void Read(BinaryReader reader)
		{
			Version = (DbfVersion)reader.ReadByte();

			var year = 1900 + reader.ReadByte();
			var month = reader.ReadByte();
			var day = reader.ReadByte();
			// A zero month or day becomes 1 so DateTime accepts it.
			LastUpdate = new DateTime(year, month >= 1 ? month : 1, day >= 1 ? day : 1);

			NumRecords = reader.ReadUInt32();
			HeaderLength = reader.ReadUInt16();
			RecordLength = reader.ReadUInt16();

			reader.ReadBytes(20);
		}

		internal override void Write(BinaryWriter writer, List<DbfField> fields, List<DbfRecord> records)
		{
			LastUpdate = DateTime.Now;
			// 32 header bytes, 32 per field descriptor and 1 terminator byte; three fields give
			// 129.
			HeaderLength = (ushort)(32 + (fields.Count * 32) + 1);
			NumRecords = (uint)records.Count;
			// Starts at 1 for the per-record deletion flag byte, before adding field lengths.
			RecordLength = 1;
			foreach (var field in fields)
				RecordLength += field.Length;

			writer.Write((byte)Version);
			writer.Write((byte)(LastUpdate.Year - 1900));
			writer.Write((byte)(LastUpdate.Month));
			writer.Write((byte)(LastUpdate.Day));
			writer.Write(NumRecords);
			writer.Write(HeaderLength);
			writer.Write(RecordLength);

			for (var i = 0; i < 20; i++)
				writer.Write((byte)0);
		}
	}
}
