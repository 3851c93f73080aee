namespace Talvano.Webshop.Client.Library.Fox.V1.DB.Migrations
{
	/// <summary>
	/// A schema change of the id cache; Up returns the SQL that MigrationRunner runs once.
	/// </summary>
	public interface IMigration
	{
		string Up();
	}
}
