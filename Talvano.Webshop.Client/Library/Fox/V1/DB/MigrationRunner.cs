/*
 * Brings an SQLite database up to date and records each applied step by name in a migrations
 * table. It creates that table if it is missing, or else loads the names already recorded. It then
 * creates an id-pair table for each listed name not yet recorded. Finally it instantiates every
 * loaded type implementing IMigration and executes its Up() SQL. Each name is inserted after its
 * step runs, so later calls skip it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Talvano.Webshop.Client.Library.Fox.V1.DB.Migrations;
using Talvano.Webshop.Client.Library.Utils;
using Dapper;
using System.Data.SQLite;

namespace Talvano.Webshop.Client.Library.Fox.V1.DB
{
	public static class MigrationRunner
	{
		public static void RunMigrations(SQLiteConnection conn)
		{
			Logger.logger.Info("Running migrations");
			
			var tables = new string[] {
				"product_id",
				"order_id",
				"user_id",
				"address_id",
				"sale_id",
				"pricelevel_id",
				"category_id",
				"sale_product_id",
			};
			
			// get executed
			var executedMigrations = new List<string>();
			
			// existing tables
			var existingTables = conn.Query<string>("SELECT name FROM sqlite_schema WHERE type = 'table';").ToList();
			
			if (!existingTables.Contains("migrations")) {
				conn.Execute("CREATE TABLE migrations (name TEXT)");
				Logger.logger.Info("Create migrations table");
			} else {
				executedMigrations.AddRange(conn.Query<string>("SELECT name FROM migrations;").ToList());
			}
			
			foreach (var t in tables) {
				// The table name also serves as its migration name, so an empty database gets all
				// eight tables.
				if (!executedMigrations.Contains(t)) {
					Logger.logger.Info($"Create {t}");
					conn.Execute(string.Format(_createIdpairTable, t));
					conn.Execute(_migrationInsertCommand, new {
						table = t
					});
				}
			}
			
			// Instances come from Activator.CreateInstance, so each type needs a public
			// parameterless constructor; no ordering is applied.
			var migrations = AppDomain.CurrentDomain.GetAssemblies()
				.SelectMany(assembly => assembly.GetTypes(), (assembly, type) => new {
					assembly = assembly,
					type = type
				})
				.Where(a => a.type.GetInterfaces().Contains(typeof(IMigration)))
				.Select(a => Activator.CreateInstance(a.type) as IMigration);
			
			foreach (var m in migrations) {
				var name = m.GetType().Name;
				Logger.logger.Info("Run migration: " + name);
				if (!executedMigrations.Contains(name)) {
					conn.Execute(m.Up());
					conn.Execute(_migrationInsertCommand, new {
						table = name
					});
				}
			}
		}
		
		/// <summary>
		/// The composite key rejects a duplicate (fs_id, ar_id) pair, and hash may be null.
		/// </summary>
		private static string _createIdpairTable = "CREATE TABLE {0} (fs_id TEXT NOT NULL, ar_id TEXT NOT NULL, hash TEXT, PRIMARY KEY (fs_id, ar_id));";
		private static string _migrationInsertCommand = "INSERT INTO migrations (name) VALUES (@table);";
	}
}
