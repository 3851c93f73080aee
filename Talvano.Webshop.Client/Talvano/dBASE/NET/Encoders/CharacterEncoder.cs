using System.Text;

namespace Talvano.dBASE.NET.Encoders
{
	/// <summary>
	/// Text padded with spaces to the field length; trailing spaces are dropped on reading.
	/// </summary>
	internal class CharacterEncoder : IEncoder
	{
		public static readonly CharacterEncoder Instance = new CharacterEncoder();

		public object Decode(byte[] buffer, DbfMemo memo, Encoding encoding)
		{
			return encoding.GetString(buffer).TrimEnd(' ', '\0');
		}

		public byte[] Encode(DbfField field, object data, Encoding encoding)
		{
			var text = (data?.ToString() ?? "").PadRight(field.Length);
			return encoding.GetBytes(text);
		}
	}
}
