namespace Talvano.dBASE.NET
{
	/// <summary>
	/// An entity read from or written to a table row; IsDeleted carries the row's deleted flag.
	/// </summary>
	public interface IDbfBaseEntity
	{
		bool IsDeleted { get; set; }
	}
}
