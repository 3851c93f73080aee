/*
 * Converts a date field between a DateTime and eight ASCII characters, using the invariant culture
 * and ignoring the table's encoding argument.
 */
using System;
using System.Globalization;
using System.Text;

namespace Talvano.dBASE.NET.Encoders
{
	/// <summary>
	/// yyyyMMdd; a blank date reads as null, and DateTime.MinValue or null is written blank.
	/// </summary>
	internal class DateEncoder : IEncoder
	{
		public static readonly DateEncoder Instance = new DateEncoder();

		public object Decode(byte[] buffer, DbfMemo memo, Encoding encoding)
		{
			var text = Encoding.ASCII.GetString(buffer).Trim(' ', '\0');
			return DateTime.TryParseExact(text, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var date)
				? date
				: (object)null;
		}

		public byte[] Encode(DbfField field, object data, Encoding encoding)
		{
			var text = data is DateTime date && date != DateTime.MinValue
				? date.ToString("yyyyMMdd", CultureInfo.InvariantCulture)
				: "";
			// The width is always eight, whatever field.Length says. Any value that is not a
			// DateTime, such as a date string, is also written as eight spaces.
			return Encoding.ASCII.GetBytes(text.PadRight(8));
		}
	}
}
