using System.Text;

namespace Talvano.dBASE.NET.Encoders
{
	/// <summary>
	/// Visual FoxPro's hidden bit field of null columns, kept as raw bytes.
	/// </summary>
	internal class NullFlagsEncoder : IEncoder
	{
		public static readonly NullFlagsEncoder Instance = new NullFlagsEncoder();

		public object Decode(byte[] buffer, DbfMemo memo, Encoding encoding) => buffer;

		public byte[] Encode(DbfField field, object data, Encoding encoding) => data as byte[] ?? new byte[field.Length];
	}
}
