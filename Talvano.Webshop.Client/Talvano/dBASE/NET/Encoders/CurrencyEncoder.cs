/*
 * Reads and writes currency cells as the amount times 10000 in a 64-bit integer.
 */
using System;
using System.Text;

namespace Talvano.dBASE.NET.Encoders
{
	/// <summary>
	/// A 64-bit integer holding the amount times 10000.
	/// </summary>
	internal class CurrencyEncoder : IEncoder
	{
		public static readonly CurrencyEncoder Instance = new CurrencyEncoder();

		public object Decode(byte[] buffer, DbfMemo memo, Encoding encoding) => BitConverter.ToInt64(buffer, 0) / 10000m;

		/// <summary>
		/// Null writes 0. The cast drops digits beyond four decimals: 1.23456 stores 12345.
		/// </summary>
		public byte[] Encode(DbfField field, object data, Encoding encoding) =>
			BitConverter.GetBytes(data == null ? 0L : (long)(Convert.ToDecimal(data) * 10000m));
	}
}
