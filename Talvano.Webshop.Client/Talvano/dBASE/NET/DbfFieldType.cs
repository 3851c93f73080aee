namespace Talvano.dBASE.NET
{
	/// <summary>
	/// The type letter of a field descriptor.
	/// </summary>
	public enum DbfFieldType
	{
		Character = 'C',
		Currency = 'Y',
		Numeric = 'N',
		Float = 'F',
		Date = 'D',
		DateTime = 'T',
		Integer = 'I',
		Logical = 'L',
		Memo = 'M',
		NullFlags = '0'
	}
}
