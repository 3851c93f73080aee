using System;
using System.Collections.Generic;
using System.IO;

namespace Talvano.dBASE.NET
{
	public abstract class DbfHeader
	{
		public DbfVersion Version { get; set; }
		public DateTime LastUpdate { get; set; }
		public uint NumRecords { get; set; }
		public ushort HeaderLength { get; set; }
		public ushort RecordLength { get; set; }

		internal abstract void Read(BinaryReader reader);

		internal abstract void Write(BinaryWriter writer, List<DbfField> fields, List<DbfRecord> records);

		/// <summary>
		/// dBASE III, dBASE IV and the FoxPro versions share the 32-byte header layout.
		/// </summary>
		internal static DbfHeader CreateHeader(DbfVersion version)
		{
			return new Dbf3Header { Version = version };
		}
	}
}
