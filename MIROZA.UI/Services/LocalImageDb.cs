/*
 * Stores image records in the SQLite file ./Data/hasheddb.sqlite, in one images table keyed by
 * file hash. Construction creates the folder and table; after that each method opens its own
 * connection, makes one Dapper call and disposes the connection. Only the six table columns are
 * written and read back, so FullPath and SortOrder come back at their defaults.
 */
using Dapper;
using Dapper.Contrib.Extensions;
using MIROZA.UI.Models;
using MIROZA.UI.Properties;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using System.Threading.Tasks;

namespace MIROZA.UI.Services
{
    public class LocalImageDb
    {
        /// <summary>
        /// The flag is process-wide, so it affects every Dapper mapping, not just this class's.
        /// </summary>
        static LocalImageDb()
        {
            // The columns are snake_case (original_name), the model's properties PascalCase.
            DefaultTypeMap.MatchNamesWithUnderscores = true;
        }

        public LocalImageDb()
        {
            // The path is relative, so the folder and database land under the process's current
            // directory; the constructor blocks until the table exists.
            System.IO.Directory.CreateDirectory("./Data");
            CreateDatabaseIfNotExists().GetAwaiter().GetResult();
        }

        public async Task CreateDatabaseIfNotExists()
        {
            using IDbConnection conn = new SQLiteConnection("Data Source=./Data/hasheddb.sqlite;");
            // hash is the primary key, so two files with the same content cannot both be stored.
            await conn.ExecuteAsync("CREATE TABLE IF NOT EXISTS images (original_name TEXT, item_code TEXT, product_name TEXT, product_id TEXT, hash TEXT PRIMARY KEY, parent_folder TEXT)");

        }

        public async Task<IEnumerable<Image>> GetImages(string productId = null)
        {
            using IDbConnection conn = new SQLiteConnection("Data Source=./Data/hasheddb.sqlite;");
            // A null productId returns every row.
            if (productId != null)
                return await conn.QueryAsync<Image>("SELECT * FROM images WHERE product_id = @productId", new { productId });
            return await conn.QueryAsync<Image>("SELECT * FROM images");
        }

        public async Task InsertImage(Image img)
        {
            using IDbConnection conn = new SQLiteConnection("Data Source=./Data/hasheddb.sqlite;");
            // Inserting a hash that is already stored violates the primary key and makes the
            // insert fail.
            await conn.ExecuteAsync("INSERT INTO images (original_name, item_code, product_name, product_id, hash, parent_folder) VALUES(@OriginalName, @ItemCode, @ProductName, @ProductId, @Hash, @ParentFolder)", new { img.OriginalName, img.ItemCode, img.ProductName, img.ProductId, img.Hash, img.ParentFolder });
        }

        public async Task InsertImages(IEnumerable<Image> img)
        {
            using IDbConnection conn = new SQLiteConnection("Data Source=./Data/hasheddb.sqlite;");
            // Given a sequence, Dapper runs the insert once per element; an empty sequence runs
            // nothing.
            await conn.ExecuteAsync(@"INSERT INTO images (original_name, item_code, product_name, product_id, hash, parent_folder) VALUES(@originalname, @itemcode, @productname, @productid, @hash, @parentfolder)", img.Select(i => new { originalname = i.OriginalName, itemcode = i.ItemCode, productname = i.ProductName, productid = i.ProductId, hash = i.Hash, parentfolder = i.ParentFolder }));

        }

        public async Task DeleteImages(IEnumerable<Image> imgs)
        {
            using IDbConnection conn = new SQLiteConnection("Data Source=./Data/hasheddb.sqlite;");
            var images = imgs.Select(i => new { hash = i.Hash });
            // Rows are matched by hash alone, with one DELETE per image.
            await conn.ExecuteAsync("DELETE FROM images WHERE hash = @hash", images);
        }

        public async Task UpdateImageOriginalName(Image img)
        {
            //Primary key is hash so only update original name
            using IDbConnection conn = new SQLiteConnection("Data Source=./Data/hasheddb.sqlite;");
            // A hash with no row updates nothing and raises no error.
            await conn.ExecuteAsync("UPDATE images SET original_name=@OriginalName WHERE hash=@Hash", new { img.OriginalName, img.Hash });
        }

        
    }
}
