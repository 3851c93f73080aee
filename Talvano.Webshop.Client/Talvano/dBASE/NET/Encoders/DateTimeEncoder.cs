/*
 * Converts FoxPro date-time cells to and from DateTime through Julian day numbers.
 */
using System;
using System.Text;

namespace Talvano.dBASE.NET.Encoders
{
	/// <summary>
	/// FoxPro's 8-byte date-time: a Julian day number, then milliseconds since midnight.
	/// </summary>
	internal class DateTimeEncoder : IEncoder
	{
		public static readonly DateTimeEncoder Instance = new DateTimeEncoder();

		// Julian day number of 0001-01-01.
		private const int JulianDayOfMinValue = 1721426;

		public object Decode(byte[] buffer, DbfMemo memo, Encoding encoding)
		{
			var day = BitConverter.ToInt32(buffer, 0);
			var ms = BitConverter.ToInt32(buffer, 4);
			// A zero day number means an empty cell and reads as null; otherwise day 1721426 reads
			// as DateTime.MinValue, and each later day adds one.
			return day == 0 ? null : DateTime.MinValue.AddDays(day - JulianDayOfMinValue).AddMilliseconds(ms);
		}

		public byte[] Encode(DbfField field, object data, Encoding encoding)
		{
			var bytes = new byte[8];
			// Null, any non-DateTime value and DateTime.MinValue all write eight zero bytes, which
			// read back as null.
			if (data is DateTime date && date != DateTime.MinValue)
			{
				BitConverter.GetBytes((int)(date.Date - DateTime.MinValue).TotalDays + JulianDayOfMinValue).CopyTo(bytes, 0);
				BitConverter.GetBytes((int)date.TimeOfDay.TotalMilliseconds).CopyTo(bytes, 4);
			}
			return bytes;
		}
	}
}
