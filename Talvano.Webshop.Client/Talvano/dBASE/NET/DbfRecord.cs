/*
 * Holds one row's values in field order. Reading decodes each cell with its field type's encoder,
 * and writing encodes the values back into fixed-width cells.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Talvano.dBASE.NET.Encoders;

namespace Talvano.dBASE.NET
{
	/// <summary>
	/// One row: a value per field, in field order, and the deleted flag ('*' in the row's first byte).
	/// </summary>
	public class DbfRecord
	{
		private readonly List<DbfField> _fields;

		public List<object> Data { get; }
		public bool IsDeleted { get; set; }

		/// <summary>
		/// Creates an empty row with one null per field, for rows built in code.
		/// </summary>
		internal DbfRecord(List<DbfField> fields)
		{
			_fields = fields;
			Data = fields.Select(f => (object)null).ToList();
		}

		internal DbfRecord(BinaryReader reader, List<DbfField> fields, DbfMemo memo, Encoding encoding)
		{
			_fields = fields;
			IsDeleted = reader.ReadByte() == '*';
			Data = fields.Select(field =>
				EncoderFactory.GetEncoder(field.Type).Decode(reader.ReadBytes(field.Length), memo, encoding)).ToList();
		}

		internal void Write(BinaryWriter writer, Encoding encoding)
		{
			writer.Write((byte)(IsDeleted ? '*' : ' '));
			for (var i = 0; i < _fields.Count; i++)
			{
				var bytes = EncoderFactory.GetEncoder(_fields[i].Type).Encode(_fields[i], Data[i], encoding);
				var cell = new byte[_fields[i].Length];
				// Encoded bytes are cut or zero-padded to the field length, so an overlong value
				// is truncated silently rather than shifting later cells.
				System.Array.Copy(bytes, cell, System.Math.Min(bytes.Length, cell.Length));
				writer.Write(cell);
			}
		}
	}
}
