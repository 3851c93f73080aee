using System;
using System.IO;
using System.Text;

namespace Talvano.dBASE.NET
{
	/// <summary>
	/// The memo file beside a table: .fpt (FoxPro: block size in the header, each block a type and
	/// a length) or .dbt (dBASE III: 512-byte blocks, text ended by 0x1A).
	/// </summary>
	internal class DbfMemo
	{
		private readonly byte[] _data;
		private readonly bool _foxPro;
		private readonly int _blockSize;

		public DbfMemo(string path)
		{
			_data = File.ReadAllBytes(path);
			_foxPro = Path.GetExtension(path).Equals(".fpt", StringComparison.OrdinalIgnoreCase);
			_blockSize = _foxPro ? (_data[6] << 8) | _data[7] : 512;
		}

		public string Get(long block, Encoding encoding)
		{
			var offset = block * _blockSize;
			if (block <= 0 || offset >= _data.Length)
				return null;
			if (_foxPro)
			{
				var length = (_data[offset + 4] << 24) | (_data[offset + 5] << 16) | (_data[offset + 6] << 8) | _data[offset + 7];
				return encoding.GetString(_data, (int)offset + 8, Math.Min(length, _data.Length - (int)offset - 8));
			}
			var end = Array.IndexOf(_data, (byte)0x1A, (int)offset);
			return encoding.GetString(_data, (int)offset, (end < 0 ? _data.Length : end) - (int)offset);
		}
	}
}
