using System.Text;

namespace Talvano.dBASE.NET.Encoders
{
	/// <summary>
	/// Float fields are stored as text, like numeric ones.
	/// </summary>
	internal class FloatEncoder : IEncoder
	{
		public static readonly FloatEncoder Instance = new FloatEncoder();

		public object Decode(byte[] buffer, DbfMemo memo, Encoding encoding) =>
			NumericEncoder.Instance.Decode(buffer, memo, encoding);

		public byte[] Encode(DbfField field, object data, Encoding encoding) =>
			NumericEncoder.Instance.Encode(field, data, encoding);
	}
}
