using System;

namespace Talvano.dBASE.NET
{
	/// <summary>
	/// Binds an entity property to the table column of this name.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class DbfFieldAttribute : Attribute
	{
		public string Name { get; }

		public DbfFieldAttribute(string name)
		{
			Name = name;
		}
	}
}
