using System;
using System.Text;

namespace Talvano.dBASE.NET.Encoders
{
	/// <summary>
	/// The field holds a block number in the memo file: ten ASCII digits, or a 4-byte integer in
	/// Visual FoxPro tables. Memo files are not written: Helper.MapMemoToCharField turns memo
	/// fields into character fields before a table is written.
	/// </summary>
	internal class MemoEncoder : IEncoder
	{
		public static readonly MemoEncoder Instance = new MemoEncoder();

		public object Decode(byte[] buffer, DbfMemo memo, Encoding encoding)
		{
			long block;
			if (buffer.Length == 4)
				block = BitConverter.ToInt32(buffer, 0);
			else if (!long.TryParse(Encoding.ASCII.GetString(buffer).Trim(' ', '\0'), out block))
				return null;
			return memo?.Get(block, encoding);
		}

		public byte[] Encode(DbfField field, object data, Encoding encoding)
		{
			throw new NotSupportedException("Memo fields are written as character fields: map them with Helper.MapMemoToCharField first.");
		}
	}
}
