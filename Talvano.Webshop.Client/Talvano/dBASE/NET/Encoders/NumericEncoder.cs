using System;
using System.Globalization;
using System.Text;

namespace Talvano.dBASE.NET.Encoders
{
	/// <summary>
	/// A number written as right-aligned ASCII text with the field's decimal count; blank is null.
	/// </summary>
	internal class NumericEncoder : IEncoder
	{
		public static readonly NumericEncoder Instance = new NumericEncoder();

		public object Decode(byte[] buffer, DbfMemo memo, Encoding encoding)
		{
			var text = Encoding.ASCII.GetString(buffer).Trim(' ', '\0', '*');
			return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var value)
				? value
				: (object)null;
		}

		public byte[] Encode(DbfField field, object data, Encoding encoding)
		{
			var text = data == null
				? ""
				: Convert.ToDouble(data, CultureInfo.InvariantCulture).ToString("F" + field.Precision, CultureInfo.InvariantCulture);
			return Encoding.ASCII.GetBytes(text.PadLeft(field.Length));
		}
	}
}
