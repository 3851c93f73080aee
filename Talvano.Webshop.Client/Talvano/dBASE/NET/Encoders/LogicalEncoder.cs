/*
 * Reads and writes one-byte logical cells.
 */
using System.Text;

namespace Talvano.dBASE.NET.Encoders
{
	/// <summary>
	/// T/Y true, F/N false, anything else ('?' or blank) null.
	/// </summary>
	internal class LogicalEncoder : IEncoder
	{
		public static readonly LogicalEncoder Instance = new LogicalEncoder();

		public object Decode(byte[] buffer, DbfMemo memo, Encoding encoding)
		{
			// Only the first byte is checked, and case is ignored, so 't' and 'y' also read as
			// true.
			switch (char.ToUpperInvariant((char)buffer[0]))
			{
				case 'T':
				case 'Y':
					return true;
				case 'F':
				case 'N':
					return false;
				default:
					return null;
			}
		}

		public byte[] Encode(DbfField field, object data, Encoding encoding)
		{
			// Null or any non-bool value writes '?', which reads back as null.
			return new[] { (byte)(data is bool value ? (value ? 'T' : 'F') : '?') };
		}
	}
}
