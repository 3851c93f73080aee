using System.Text;

namespace Talvano.dBASE.NET.Encoders
{
	/// <summary>
	/// Turns a field's bytes into a value and back.
	/// </summary>
	internal interface IEncoder
	{
		object Decode(byte[] buffer, DbfMemo memo, Encoding encoding);

		byte[] Encode(DbfField field, object data, Encoding encoding);
	}
}
