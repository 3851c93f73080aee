/*
 * Reads and writes integer cells as four-byte integers through BitConverter.
 */
using System;
using System.Text;

namespace Talvano.dBASE.NET.Encoders
{
	/// <summary>
	/// A little-endian 32-bit integer.
	/// </summary>
	internal class IntegerEncoder : IEncoder
	{
		public static readonly IntegerEncoder Instance = new IntegerEncoder();

		public object Decode(byte[] buffer, DbfMemo memo, Encoding encoding) => BitConverter.ToInt32(buffer, 0);

		/// <summary>
		/// Null writes 0, so it reads back as 0 rather than null; Convert.ToInt32 rounds fractions
		/// and throws on out-of-range values.
		/// </summary>
		public byte[] Encode(DbfField field, object data, Encoding encoding) =>
			BitConverter.GetBytes(data == null ? 0 : Convert.ToInt32(data));
	}
}
