/*
 * Tests two pieces of the sync groundwork in isolation: the two-way id map and the migrations that
 * create the SQLite id cache tables. The migration test runs against an in-memory database to
 * check that a second run leaves existing tables and rows alone.
 */
using System.Data.SQLite;
using Dapper;
using Talvano.Webshop.Client.Library.Fox.V1.DB;
using Talvano.Webshop.Client.Library.Utils;

namespace Talvano.Webshop.Client.Tests
{
    public class SyncRulesTests
    {
        [Fact]
        public void BidictionaryKeepsFirstKeyOfSharedValueAndRemovesBothSides()
        {
            // Built from a plain dictionary in which fs1 and fs3 share the value ar1, so the
            // reverse lookup must settle on one key.
            Bidictionary<string, string> ids = new Dictionary<string, string> { ["fs1"] = "ar1", ["fs2"] = "ar2", ["fs3"] = "ar1" };

            Assert.Equal("fs1", ids.GetKey("ar1"));
            // Only two distinct values remain, because the shared ar1 counts once.
            Assert.Equal(2, ids.GetValues().Count());

            // Removing a key also removes its value from the reverse side.
            ids.RemoveKey("fs2");
            Assert.False(ids.HasValue("ar2"));
        }

        [Fact]
        public void MigrationRunnerCreatesEachIdTableOnce()
        {
            using var conn = new SQLiteConnection("Data Source=:memory:");
            conn.Open();

            // Running the migrations twice with a row inserted in between checks that the second
            // run applies nothing new and drops no data.
            MigrationRunner.RunMigrations(conn);
            conn.Execute("INSERT INTO product_id (fs_id, ar_id, hash) VALUES ('1', '1042', 'H')");
            MigrationRunner.RunMigrations(conn);

            var tables = conn.Query<string>("SELECT name FROM sqlite_schema WHERE type = 'table' ORDER BY name").ToList();
            // Eight id tables plus the migrations bookkeeping table, which records eight applied
            // migrations.
            Assert.Equal(new[] { "address_id", "category_id", "migrations", "order_id", "pricelevel_id", "product_id", "sale_id", "sale_product_id", "user_id" }, tables);
            Assert.Equal(8, conn.ExecuteScalar<int>("SELECT COUNT(*) FROM migrations"));
            Assert.Equal("1042", conn.ExecuteScalar<string>("SELECT ar_id FROM product_id"));
        }
    }
}
