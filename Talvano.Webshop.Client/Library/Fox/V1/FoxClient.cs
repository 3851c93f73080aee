/*
 * Synchronises an ERP data set stored in dBASE tables with a webshop through IWebshopClient, and
 * exposes this to COM as FoxClient. The upload methods read .dbf tables from DataDir and turn rows
 * into webshop models. They then create, update or delete remote objects. An SQLite id cache links
 * each webshop id (fs_id) to an ERP key (ar_id), together with a hash of the last state sent, so
 * unchanged rows are skipped. DownloadOrders works the other way: it appends fetched orders to
 * copies of order tables from UpgradeDir and writes them to OutDir. Init must run first, and the
 * uploads rely on each other's cached mappings: clients before addresses, categories before
 * products, and products before sales.
 */
using Talvano.dBASE.NET;
using Talvano.Webshop.Client.Library.Fox.V1.DB;
using Talvano.Webshop.Client.Library.Fox.V1.DB.Models;
using Talvano.Webshop.Client.Library.Utils;
using Talvano.Webshop.Client.Library.Webshop.Client.V1;
using Talvano.Webshop.Client.Models;
using Talvano.Webshop.Client.Models.Talvano;
using Talvano.Webshop.Client.Models.Converters;
using Talvano.Webshop.Client.Models.Miroza;
using Dapper;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading.Tasks;
using Address = Talvano.Webshop.Client.Models.Miroza.Address;
using User = Talvano.Webshop.Client.Models.Miroza.User;

namespace Talvano.Webshop.Client.Library.Fox.V1
{
    /// <summary>
    /// The ProgId and fixed Guid let COM clients create this class by name or CLSID. AutoDual
    /// builds a class interface from the public members, so changing their order or signatures
    /// changes the layout that existing COM callers see.
    /// </summary>
    [ProgId("Talvano.Webshop.Client.Library.Fox.V1.FoxClient")]
    [Guid("f907facb-3dc8-49a1-bbff-670a781803b5")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class FoxClient : IFoxClient
    {
        #region SQLite SQL formatting strings

        /// <summary>
        /// These are templates for the id-cache tables. {0} is filled with one of the Tables names
        /// through string.Format, and all values are bound as Dapper parameters. Rows hold fs_id
        /// (webshop id), ar_id (ERP key) and hash.
        /// </summary>
        private static readonly string _selectString = "SELECT * FROM {0};";
        private static readonly string _insertString = "INSERT INTO {0} (fs_id, ar_id) VALUES(@fs_id, @ar_id);";
        private static readonly string _insertStringWHash = "INSERT INTO {0} (fs_id, ar_id, hash) VALUES(@fs_id, @ar_id, @hash);";
        /// <summary>
        /// _updateHash matches on fs_id, so callers must pass the webshop id, not the ERP key.
        /// </summary>
        private static readonly string _updateHash = "UPDATE {0} SET hash=@hash WHERE fs_id=@fs_id";
        private static readonly string _deleteFsIdString = "DELETE FROM {0} WHERE fs_id=@fs_id;";
        private static readonly string _deleteArIdString = "DELETE FROM {0} WHERE ar_id=@ar_id;";

        #endregion SQLite SQL formatting strings

        /// <summary>
        /// Opened by Init and shared by every upload and download method. It stays null until Init
        /// runs, so calling any of them earlier fails on the first query.
        /// </summary>
        private SQLiteConnection _conn;

        #region Properties

        /// <summary>
        /// Created by Init, which replaces any value assigned before it runs. Every remote call
        /// goes through this instance and is awaited synchronously with GetAwaiter().GetResult(),
        /// which rethrows the original exception rather than an AggregateException.
        /// </summary>
        public IWebshopClient WebshopClient { get; set; }
        public SQLiteConnection Connection { get => _conn; }

        /// <summary>
        /// The upload methods read the live ERP tables from DataDir. DownloadOrders reads its order
        /// tables from UpgradeDir and writes the extended copies to OutDir.
        /// </summary>
        public String DataDir { get; set; }
        public String UpgradeDir { get; set; }
        public String OutDir { get; set; }
        #endregion Properties

        #region Definitions

        /// <summary>
        /// File names of the ERP tables, combined with DataDir or UpgradeDir depending on the
        /// method.
        /// </summary>
        private static class DbfTables
        {
            public static string Aru            => "aru.dbf";
            public static string Csalad         => "csalad.dbf";
            public static string Megrend        => "megrend.dbf";
            public static string Megrm          => "megrm.dbf";
            public static string Rakmozg        => "rakmozg.dbf";
            public static string Szallcim       => "szallcim.dbf";
            public static string Szallvev       => "szallvev.dbf";
            public static string SzvArazas      => "szvarazas.dbf";
            public static string Yellow         => "yellow.dbf";
        }

        /// <summary>
        /// Names of the SQLite cache tables. Dapper maps their rows onto IdPair by column name.
        /// </summary>
        private static class Tables
        {
            public static string Product => "product_id";
            public static string Order => "order_id";
            public static string User => "user_id";
            public static string Address => "address_id";
            public static string Sale => "sale_id";
            /// <summary>
            /// Product-to-sale rows use composite keys. fs_id is "{saleId}/{productId}" and ar_id
            /// is "{sale key}/{ARUKOD}", both built in UpdateSales and CreateSale.
            /// </summary>
            public static string ProductToSale => "sale_product_id";
            public static string PriceLevel => "pricelevel_id";
            public static string Category => "category_id";
        }
        #endregion Definitions


        #region Constructor

        static FoxClient()
        {
            // The ERP's tables are in code page 1250, which .NET serves only through this provider.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        }

        /// <summary>
        /// Writes to the static ConfigManager, so the value is shared by every FoxClient in the
        /// process.
        /// </summary>
        public void SetWebshopUrl(string url)
        {
            ConfigManager.WebshopUrl = url;
        }

        public void SetApiKey(string key)
        {
            ConfigManager.WriteApiKey(key);
        }

        /// <summary>
        /// Only stores the three directories. Nothing is opened or checked until Init and the
        /// individual methods run.
        /// </summary>
        public FoxClient(String dataDir, String upgradeDir, String outDir)
        {
            this.DataDir = dataDir;
            this.UpgradeDir = upgradeDir;
            this.OutDir = outDir;
        }

        /// <summary>
        /// Opens the cache at idcache.sqlite in ConfigManager.ConfigDirectory, where SQLite creates
        /// the file if it is missing. It runs the migrations before any query, then creates the
        /// webshop client.
        /// </summary>
        public void Init()
        {
            try
            {
                string dbFilePath = Path.Combine(ConfigManager.ConfigDirectory, "idcache.sqlite");
                _conn = new SQLiteConnection($@"Data Source={dbFilePath}; Version=3;");
                _conn.Open();
                MigrationRunner.RunMigrations(_conn);
            }
            catch (Exception ex)
            {
                // Only the original message is kept in the new Exception. The two steps use
                // different texts, so the step that failed can be told apart.
                throw new Exception("Nem sikerült létrehozni az sqlite adatbázist: " + ex.Message);
            }

            try
            {
                WebshopClient = new WebshopClient();
            }
            catch (Exception ex)
            {
                throw new Exception("A kliens inicializálása nem sikerült: " + ex.Message);
            }
        }

        #endregion Constructor

        #region Feltöltés
        /// <summary>
        /// Keeps orders created at or after fromDate, or all orders when it is null. Each order's
        /// converted records are appended to in-memory copies of three UpgradeDir tables, which are
        /// then written to OutDir.
        /// </summary>
        public void DownloadOrders(DateTime? fromDate = null)
        {
            try
            {
                // The Where is deferred, so the date filter runs during the foreach below. The
                // fetch itself has already finished at this point.
                var fsOrders = WebshopClient.GetOrders().GetAwaiter().GetResult().Where(o => fromDate == null || o.CreatedAt >= fromDate);

                Dbf megrend = new Dbf(Encoding.GetEncoding(1250));
                megrend.Read(Path.Combine(this.UpgradeDir, DbfTables.Megrend));
                // MapMemoToCharField is applied to each table right after reading and before any
                // record is added or written.
                Helper.MapMemoToCharField(megrend);

                Dbf megrm = new Dbf(Encoding.GetEncoding(1250));
                megrm.Read(Path.Combine(this.UpgradeDir, DbfTables.Megrm));
                Helper.MapMemoToCharField(megrm);

                Dbf rakmozg = new Dbf(Encoding.GetEncoding(1250));
                rakmozg.Read(Path.Combine(this.UpgradeDir, DbfTables.Rakmozg));
                Helper.MapMemoToCharField(rakmozg);

                // userIds maps webshop user id to ERP key. productIds requires every cached ar_id
                // to parse as int; otherwise int.Parse throws and the download stops before
                // anything is written.
                var userIds = _conn.Query<IdPair>(string.Format(_selectString, Tables.User)).ToDictionary(x => x.fs_id, x => x.ar_id);

                var productIds = _conn.Query<IdPair>(string.Format(_selectString, Tables.Product))
                    .ToDictionary(x => x.fs_id, x => int.Parse(x.ar_id));

                foreach (var fsOrder in fsOrders)
                {
                    // Each order gives one Megrend record plus lists of Megrm and Rakmozg records.
                    // The converter gets both id maps to translate webshop ids into ERP keys.
                    var talvanoOrders = MegrendConverter.FromOrder(fsOrder, userIds, productIds);
                    Megrend arMegrend = talvanoOrders.Item1;
                    IEnumerable<Megrm> arMegrm = talvanoOrders.Item2;
                    IEnumerable<Rakmozg> arRakmozg = talvanoOrders.Item3;

                    megrend.CreateRecord(arMegrend);
                    megrm.AddEntities(arMegrm);
                    rakmozg.AddEntities(arRakmozg);
                }

                // Output is written only after every order is converted, so a conversion error
                // leaves OutDir untouched. The ws_ prefix keeps the output names apart from the
                // source names even if OutDir equals UpgradeDir.
                megrend.Write(Path.Combine(this.OutDir, "ws_" + DbfTables.Megrend), DbfVersion.Unknown);
                megrm.Write(Path.Combine(this.OutDir, "ws_" + DbfTables.Megrm), DbfVersion.Unknown);
                rakmozg.Write(Path.Combine(this.OutDir, "ws_" + DbfTables.Rakmozg), DbfVersion.Unknown);
            }
            catch (Exception e)
            {
                // The serialized exception goes to exinfo.txt in the working directory,
                // overwriting any earlier dump. The throw then rethrows with the original stack.
                File.WriteAllText("exinfo.txt", JsonConvert.SerializeObject(e));
                throw;
            }
        }

        /// <summary>
        /// Only the refresh token returned by the login is kept, in ConfigManager. The credentials
        /// are not stored here.
        /// </summary>
        public void Login(string email, string password)
        {
            ConfigManager.RefreshToken = WebshopClient.Login(email, password).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Syncs Szallcim rows whose AZONOSITO is already cached in user_id, so UploadClients must
        /// run first. A row is new when its SZALLAZON is not cached, and existing rows are sent
        /// only when their hash changed. Cached addresses with no matching row are deleted. Returns
        /// the failed SZALLAZON values joined with ", ", with failed updates prefixed "Update: ";
        /// an empty string means nothing failed.
        /// </summary>
        public string UploadAddresses()
        {
            var  notUploadedAddressIds = new List<string>();

            // The map is keyed by webshop id, so HasValue and GetKey below look up by ERP
            // AZONOSITO and return the webshop user id.
            var users = (Bidictionary<string, string>)_conn.Query<IdPair>(string.Format(_selectString, Tables.User)).ToDictionary(key => key.fs_id, val => val.ar_id);

            Dbf szallcim = new Dbf(Encoding.GetEncoding(1250));
            szallcim.Read(Path.Combine(this.DataDir, DbfTables.Szallcim));

            var filteredSzallcim = szallcim.GetEntities<Szallcim>()
                .Where(szc => !szc.IsDeleted)
                .Where(szc => users.HasValue(szc.AZONOSITO));

            // addressHashes keeps whole rows for hash lookup by webshop id. addressIds holds the
            // same ids as a map usable in both directions.
            var addressHashes = _conn.Query<IdPair>(string.Format(_selectString, Tables.Address)).ToDictionary(key => key.fs_id, val => val);
            var addressIds = (Bidictionary<string, string>)addressHashes.ToDictionary(key => key.Key, value => value.Value.ar_id);

            // Both queries are deferred and re-run on each enumeration. Their results stay stable
            // because the id maps they use are snapshots that are not updated when cache rows are
            // written below.
            var newSzallcim = filteredSzallcim.Where(sz => !addressIds.HasValue(sz.SZALLAZON));
            var updatedSzallcim = filteredSzallcim.Where(sz => !newSzallcim.Contains(sz));

            // filteredSzallcim already requires a mapped AZONOSITO, so the null branch never drops
            // a row. This keeps newAddresses index-aligned with newSzallcim for the create loop.
            var newAddresses = newSzallcim
                .Select(addr => {
                    var a = SzallcimConverter.FromSzallcim(addr);
                    if (users.HasValue(addr.AZONOSITO))
                    {
                        a.UserId = users.GetKey(addr.AZONOSITO);
                        return a;
                    }
                    else
                    {
                        Logger.logger.Info($"A következő AZONOSITO: {addr.AZONOSITO} nincs a webshop rendszerbe szinkrozinálva, ezért a cím létrehozása nem lehetséges.");
                        return null;
                    }

                })
                .Where(x => x != null);
            // Takes the webshop id from the cache, then compares the row's hash with the stored
            // one. For example, a stored hash h1 and a row hash h1 give null, which is filtered
            // out; a row hash h2 yields the address with its UserId set.
            var updatedAddresses = updatedSzallcim.Select(szc =>
            {
                var a = SzallcimConverter.FromSzallcim(szc);
                a.Id = addressIds.GetKey(szc.SZALLAZON);

                var dbHash = addressHashes[a.Id].hash;
                var rowHash = a.GetHash();
                if (dbHash == rowHash) { return null; }
                else if (users.HasValue(szc.AZONOSITO))
                {
                    a.UserId = users.GetKey(szc.AZONOSITO);
                    return a;
                }
                else
                {
                    Logger.logger.Info($"A következő AZONOSITO: {szc.AZONOSITO} nincs a webshop rendszerbe szinkrozinálva, ezért a cím frissítése nem lehetséges.");
                    return null;
                }

            }).Where(x=> x!=null);

            // Cached ERP keys with no current filtered row are mapped back to webshop ids. This
            // covers rows that are now deleted and rows whose owner is no longer mapped.
            var deletableAddresses = addressIds.GetValues().Where(id => !filteredSzallcim.Any(szc => szc.SZALLAZON == id)).Select(id => addressIds.GetKey(id));

            // Index i pairs each converted address with its source row, so the new webshop id is
            // cached under that SZALLAZON. Count() and ElementAt re-run the deferred queries on
            // each pass.
            for (int i = 0; i < newAddresses.Count(); i++)
            {
                var addr = newAddresses.ElementAt(i);
                var saddr = newSzallcim.ElementAt(i);

                try
                {
                    var createdAddress = WebshopClient.CreateAddress(addr).GetAwaiter().GetResult();
                    // The cache row is written only after the remote create succeeds. It stores
                    // the hash of what was sent, so the next run treats the address as unchanged.
                    _conn.Execute(string.Format(_insertStringWHash,Tables.Address),
                        new { ar_id = saddr.SZALLAZON, fs_id = createdAddress.Id, hash= addr.GetHash() });
                }
                catch (Exception)
                {
                    // No cache row is written for a failed create, so the next run tries the row
                    // again as new.
                    notUploadedAddressIds.Add(saddr.SZALLAZON);
                }
            }

            for (int i = 0; i < updatedAddresses.Count(); i++)
            {
                var addr = updatedAddresses.ElementAt(i);

                try
                {
                    WebshopClient.UpdateAddress(addr).GetAwaiter().GetResult();
                    _conn.Execute(string.Format(_updateHash,Tables.Address),
                    new { fs_id = addr.Id, hash = addr.GetHash() });
                }
                catch (Exception)
                {
                    // On failure the stored hash is left as it was, so the next run sends the
                    // update again.
                    notUploadedAddressIds.Add("Update: " + addressIds.GetValue(addr.Id));
                }
            }

            // Deletes have no try/catch. A failure here throws out of the method after the creates
            // and updates above have already been sent and cached.
            foreach (var addrId in deletableAddresses)
            {
                WebshopClient.DeleteAddress(new Address { Id = addrId }).GetAwaiter().GetResult();
                _conn.Execute(string.Format(_deleteFsIdString, Tables.Address),
                        new { fs_id = addrId });
            }


            return string.Join(", ", notUploadedAddressIds);
        }

        /// <summary>
        /// Syncs Szallvev rows that have an EMAIL and an ADOSZAM and are neither deleted nor
        /// MEGSZUNT, then syncs price levels from SzvArazas. Returns the Szallvev keys of failed
        /// users joined with ","; price-level errors are not caught and propagate instead.
        /// </summary>
        public string UploadClients()
        {
            var notUploadedUserIds = new List<string>();
            Dbf szallvev = new Dbf(Encoding.GetEncoding(1250));
            szallvev.Read(Path.Combine(this.DataDir, DbfTables.Szallvev));
            var filteredSzallvev = szallvev.GetEntitiesAsync<Szallvev>().GetAwaiter().GetResult()
                .Where(szv => !String.IsNullOrEmpty(szv.EMAIL))
                .Where(szv => !szv.IsDeleted)
                .Where(szv => !szv.MEGSZUNT)
                .Where(szv => !String.IsNullOrEmpty(szv.ADOSZAM));
            var userHashes = _conn.Query<IdPair>(string.Format(_selectString, Tables.User))
                .ToDictionary(key => key.fs_id, val => val);
            var userIds = (Bidictionary<string, string>)userHashes
                .ToDictionary(key => key.Key, value => value.Value.ar_id);

            // A row is new when its AZONOSITO is not a cached ar_id. Every other filtered row is a
            // candidate for update.
            var newSzallvev = filteredSzallvev.Where(sz => !userIds.HasValue(sz.AZONOSITO));
            var updatedSzallvev = filteredSzallvev.Where(sz => !newSzallvev.Contains(sz));


            var newUsers = newSzallvev.Select(sz => SzallvevConverter.FromSzallvev(sz));
            // Users whose converted hash equals the stored hash become null and are filtered out,
            // so only changed users are sent.
            var updatedUsers = updatedSzallvev.Select(szv =>
            {
                var u = SzallvevConverter.FromSzallvev(szv);
                u.Id = userIds.GetKey(szv.AZONOSITO);

                var dbHash = userHashes[u.Id].hash;
                var rowHash = u.GetHash();

                if (dbHash == rowHash) { return null; }

                return u;
            })
            .Where(x => x != null);

            var sb = new StringBuilder();
            foreach (var user in newUsers)
            {
                try
                {
                    var createdUser = WebshopClient.CreateUser(user).GetAwaiter().GetResult();
                    sb.AppendLine(user.Email + " - " + user.Password);
                    // ar_id is user.Szallvev, so the user is recognised on the next run only if
                    // that value equals the row's AZONOSITO.
                    _conn.Execute(string.Format(_insertStringWHash,Tables.User),
                        new { ar_id = user.Szallvev, fs_id = createdUser.Id, hash = user.GetHash() });
                }
                catch (Exception e )
                {
                    // Failures are logged and collected. No cache row is written, so the user is
                    // tried again as new next time.
                    Logger.logger.Error(e);
                    notUploadedUserIds.Add(user.Szallvev);
                }
            }
            File.AppendAllText("userlogin.txt",sb.ToString());
            foreach (var user in updatedUsers)
            {
                // Clearing Password before UpdateUser and GetHash means both the request and the
                // stored hash come from the object without a password.
                user.Password = null;
                try
                {
                    var updatedUser = WebshopClient.UpdateUser(user).GetAwaiter().GetResult();
                    _conn.Execute(string.Format(_updateHash,Tables.User),
                        new { fs_id = updatedUser.Id, hash = user.GetHash() });
                }
                catch (Exception e)
                {
                    Logger.logger.Error(e);
                    notUploadedUserIds.Add("Update: " + user.Szallvev);
                }
            }


            // Price levels are cached by the customer key SZALLVEV.
            var priceLevelHashes = _conn.Query<IdPair>(string.Format(_selectString, Tables.PriceLevel))
                .ToDictionary(key => key.fs_id, val => val);
            var priceLevelIds = (Bidictionary<string, string>)priceLevelHashes
                .ToDictionary(key => key.Key, value => value.Value.ar_id);

            Dbf szvarazas = new Dbf(Encoding.GetEncoding(1250));
            szvarazas.Read(Path.Combine(this.DataDir, DbfTables.SzvArazas));
            // Deleted rows are dropped, and only the first row per SZALLVEV is kept. For example,
            // rows with SZALLVEV A, A, B keep the first A row and the B row.
            var priceLevels = szvarazas.GetEntities<Szvarazas>()
                .Where(a => !a.IsDeleted)
                .GroupBy(g => g.SZALLVEV)
                .Select(g => g.First());

            var newPriceLevels = priceLevels.Where(araz => !priceLevelIds.HasValue(araz.SZALLVEV));
            var updatedPriceLevels = priceLevels.Where(araz => priceLevelIds.HasValue(araz.SZALLVEV));
            // There is no try/catch here. A failing create or update throws out of UploadClients,
            // and the user failures collected above are not returned.
            foreach (var item in newPriceLevels)
            {
                var mod = SzvArazasConverter.FromSzvArazas(item);
                var createdPriceLevel = WebshopClient.CreatePriceLevel(mod).GetAwaiter().GetResult();
                _conn.Execute(string.Format(_insertStringWHash,Tables.PriceLevel),
                    new { 
                        fs_id = createdPriceLevel.Id,
                        ar_id = item.SZALLVEV,
                        hash = mod.GetHash() 
                    });
            }

            foreach (var item in updatedPriceLevels)
            {
                var mod = SzvArazasConverter.FromSzvArazas(item);
                mod.Id = priceLevelIds.GetKey(item.SZALLVEV);

                var hash = mod.GetHash();

                // Skips the remote call when the converted price level has the same hash as the
                // cached one.
                if (hash == priceLevelHashes[mod.Id].hash)
                    continue;

                var updatedPriceLevel = WebshopClient.UpdatePriceLevel(mod).GetAwaiter().GetResult();
                _conn.Execute(string.Format(_updateHash,Tables.PriceLevel),
                    new { fs_id = mod.Id, hash = hash });
            }


            return string.Join(",",notUploadedUserIds);
        }

        /// <summary>
        /// Syncs non-deleted Aru rows with the ARU flag set as products. Products whose CSALKOD has
        /// no cached category are neither created nor updated, so UploadCategories must run first.
        /// Four named properties are found or created and attached to every product. New products
        /// are sent as one batch, changed ones one by one, and cached products with no row are
        /// deleted.
        /// </summary>
        public void UploadProducts()
        {
            // The table is read on the thread pool while the webshop lookups below run, and its
            // result is awaited wherever it is needed. The sequence it returns is a deferred
            // Where, so each later enumeration applies the filters again.
            var productsTask = Task.Run(() =>
            {
                Dbf aruTable = new Dbf(Encoding.GetEncoding(1250));
                aruTable.Read(Path.Combine(this.DataDir, DbfTables.Aru));
                return aruTable.GetEntitiesAsync<Aru>().GetAwaiter().GetResult()
                       .Where(aru => !aru.IsDeleted)
                       .Where(aru => aru.ARU);
            });

            #region Get existing productProperties with categories

            var propertyList = WebshopClient.GetProperties().GetAwaiter().GetResult();
            var productCategoryProperties = WebshopClient.GetProductPropertyCategories().GetAwaiter().GetResult();

            // Properties created below go under the category named Default. It is created first
            // when missing, because its Id is needed by every CreateProperty call.
            var defaultCategory = productCategoryProperties.FirstOrDefault(cat => cat.Name == "Default");
            if (defaultCategory == null)
            {
                defaultCategory = WebshopClient
                .CreateProductPropertyCategories(
                    new ProductPropertyCategory()
                    {
                        Name = "Default",
                    })
                    .GetAwaiter().GetResult();
            }


            var barcodeProperty = propertyList.FirstOrDefault(prop => prop.Name == "Vonalkód");
            var productCodeProperty = propertyList.FirstOrDefault(prop => prop.Name == "Sorszám");
            var netWeightProperty = propertyList.FirstOrDefault(prop => prop.Name == "Nettó súly");
            var grossWeightProperty = propertyList.FirstOrDefault(prop => prop.Name == "Bruttó súly");

            // Creation tasks are started without waiting, so they run alongside the cache reads
            // and conversions below. They are awaited just before the property ids are first used.
            Task<ProductProperty> createBarcodeProperty = null;
            if (barcodeProperty == null)
            {
                createBarcodeProperty = WebshopClient.CreateProperty(
                    new ProductProperty()
                        {
                            Highlighted = false,
                            PropertyType = PropertyType.@string,
                            Name = "Vonalkód",
                            PropertyCategoryId = defaultCategory.Id
                        });
            }

            Task<ProductProperty> createProductCodeProperty = null;
            if (productCodeProperty == null)
            {
                createProductCodeProperty = WebshopClient.CreateProperty(
                    new ProductProperty()
                    {
                        Highlighted = false,
                        PropertyType = PropertyType.@string,
                        Name = "Sorszám",
                        PropertyCategoryId = defaultCategory.Id
                    });
            }

            Task<ProductProperty> createNetWeightProperty = null;
            if (netWeightProperty == null)
            {
                createNetWeightProperty = WebshopClient.CreateProperty(
                    new ProductProperty()
                        {
                            Highlighted = false,
                            PropertyType = PropertyType.@string,
                            Name = "Nettó súly",
                            PropertyCategoryId = defaultCategory.Id
                        });
            }

            Task<ProductProperty> createGrossWeightProperty = null;
            if (grossWeightProperty == null)
            {
                createGrossWeightProperty = WebshopClient.CreateProperty(
                    new ProductProperty()
                    {
                        Highlighted = false,
                        PropertyType = PropertyType.@string,
                        Name = "Bruttó súly",
                        PropertyCategoryId = defaultCategory.Id
                    });
            }
            #endregion Get existing productProperties with categories

            #region Load stored objects
            // storedProducts keeps whole rows for hash lookup by webshop id. storedProductIds maps
            // between webshop id and SORSZAM as a string.
            var storedProducts = _conn.Query<IdPair>(string.Format(_selectString, Tables.Product))
                .ToDictionary(x => x.fs_id, x => x);
            var storedProductIds = (Bidictionary<string, string>)storedProducts
                .ToDictionary(x => x.Key, x => x.Value.ar_id);

            var storedCategoryIds = (Bidictionary<string, string>)_conn.Query<IdPair>(string.Format(_selectString, Tables.Category))
                .ToDictionary(x => x.fs_id, x => x.ar_id);
            #endregion Load stored objects

            #region Product download and convert
            // Uncached products become a tuple of the product and four property values, Item2 to
            // Item5, which are attached later. A missing category mapping turns the tuple into all
            // nulls, which the final Where removes.
            var notStoredProducts = productsTask.GetAwaiter().GetResult()
                .Where(aru => !storedProductIds.HasValue(aru.SORSZAM.ToString()))
                .Select(aru => {
                    var tpl = AruConverter.FromAru(aru);
                    // Try to retrieve stored category id
                    if (storedCategoryIds.HasValue(aru.CSALKOD.ToString()))
                    {
                        tpl.Item1.CategoryId = storedCategoryIds.GetKey(aru.CSALKOD.ToString());
                    }
                    // If we don't have it, it is not synced with the webshop server yet, so we skip it
                    else
                    {
                        return (null, null, null, null, null);
                    }
                    return tpl;
                })
                .Where(tpl => tpl.Item1 != null);
            var storedProductsToUpdate = productsTask.GetAwaiter().GetResult()
                .Where(aru => storedProductIds.HasValue(aru.SORSZAM.ToString()))
                .Select(aru => {
                    var tpl = AruConverter.FromAru(aru);
                    // Try to retrieve stored category id
                    if (storedCategoryIds.HasValue(aru.CSALKOD.ToString()))
                    {
                        tpl.Item1.CategoryId = storedCategoryIds.GetKey(aru.CSALKOD.ToString());
                    }
                    // If we don't have it, it is not synced with the webshop server yet, so we skip it
                    else
                    {
                        return (null, null, null, null, null);
                    }

                    tpl.Item1.Id = storedProductIds.GetKey(aru.SORSZAM.ToString());
                    return tpl;
                })
                .Where(tpl => tpl.Item1 != null);
            // Deletion checks the filtered Aru rows, not the converted ones, so a product whose
            // category is unmapped is kept rather than deleted. Each delete and its cache removal
            // run one at a time without try/catch.
            foreach (var item in storedProductIds.GetValues().Where(v => !productsTask.GetAwaiter().GetResult().Any(aru => aru.SORSZAM.ToString() == v)).Select(v => storedProductIds.GetKey(v)))
            {
                WebshopClient.DeleteProduct(new Product { Id = item }).GetAwaiter().GetResult();
                _conn.Execute(string.Format(_deleteFsIdString,Tables.Product),
                        new { fs_id=item });
            }
            #endregion Product download and convert


            // Waits for any property creation started earlier. After this, all four property
            // variables are set and their Ids can be used.
            if (createBarcodeProperty != null)
            {
                barcodeProperty = createBarcodeProperty.GetAwaiter().GetResult();
            }
            if (createProductCodeProperty != null)
            {
                productCodeProperty = createProductCodeProperty.GetAwaiter().GetResult();
            }
            if (createNetWeightProperty != null)
            {
                netWeightProperty = createNetWeightProperty.GetAwaiter().GetResult();
            }
            if (createGrossWeightProperty != null)
            {
                grossWeightProperty = createGrossWeightProperty.GetAwaiter().GetResult();
            }


            // Count() enumerates notStoredProducts once, and the foreach converts the rows again.
            // Properties are attached to the same objects that are added to the list, so the
            // products sent are complete.
            List<Product> productsForSend = new List<Product>(notStoredProducts.Count());

            foreach (var item in notStoredProducts)
            {
                AddPropertiesToProduct(
                    item.Item1,
                    item.Item2,
                    barcodeProperty.Id,
                    item.Item3,
                    productCodeProperty.Id,
                    item.Item4,
                    netWeightProperty.Id,
                    item.Item5,
                    grossWeightProperty.Id
                    );

                productsForSend.Add(item.Item1);
            }


            if (productsForSend.Count > 0)
            {
                var result = WebshopClient.CreateProducts(productsForSend).GetAwaiter().GetResult();
                using (var tr = _conn.BeginTransaction())
                {
                    // Dapper runs the insert once per projected element inside one transaction.
                    // ar_id is read from the property with the product-code id, so it must equal
                    // SORSZAM.ToString() for later runs to treat the product as stored. First
                    // throws when a product lacks that property, and the uncommitted inserts are
                    // then rolled back.
                    _conn.Execute(string.Format(_insertStringWHash,Tables.Product),
                    result.Item1.Select(p =>
                    {
                        return new
                        {
                            fs_id = p.Id,
                            ar_id = p.Properties.First(prop => prop.PropertyId == productCodeProperty.Id).Value,
                            hash = p.Hash
                        };
                    }),
                    transaction: tr);
                    tr.Commit();
                }


            }


            // Properties are attached before hashing, so the hash covers them. Only products whose
            // hash differs from the cached one are sent, and the new hash is stored after the
            // update returns.
            foreach (var item in storedProductsToUpdate)
            {
                AddPropertiesToProduct(
                    item.Item1,
                    item.Item2,
                    barcodeProperty.Id,
                    item.Item3,
                    productCodeProperty.Id,
                    item.Item4,
                    netWeightProperty.Id,
                    item.Item5,
                    grossWeightProperty.Id
                    );

                var hash = item.Item1.GetHash();
                if (hash != storedProducts[item.Item1.Id].hash)
                {
                    WebshopClient.UpdateProduct(item.Item1).GetAwaiter().GetResult();
                    _conn.Execute(string.Format(_updateHash,Tables.Product),
                        new { fs_id = item.Item1.Id, hash = hash });
                }


            }


        }

        /// <summary>
        /// Syncs non-deleted Csalad rows with a non-empty CSALNEV as categories keyed by
        /// CSALKOD.ToString(). Unknown ones are created, known ones are updated when their hash
        /// changed, and cached ones with no row are deleted. No call is wrapped in try/catch, so
        /// the first failure stops the method.
        /// </summary>
        public void UploadCategories()
        {
            var categoryHashes = _conn.Query<IdPair>(string.Format(_selectString, Tables.Category))
                .ToDictionary(key => key.fs_id, value => value);
            var storedCategories = (Bidictionary<string, string>)categoryHashes
                .ToDictionary(key => key.Key, val => val.Value.ar_id);
            Dbf csaladTable = new Dbf(Encoding.GetEncoding(1250));
            csaladTable.Read(Path.Combine(this.DataDir, DbfTables.Csalad));

            var csaladok = csaladTable.GetEntities<Csalad>()
                .Where(csalad=> !csalad.IsDeleted && !String.IsNullOrEmpty(csalad.CSALNEV));

            var notStoredCategories = csaladok.Where(cs => !storedCategories.HasValue(cs.CSALKOD.ToString()));
            var storedCategoriesToUpdate = csaladok.Where(cs => storedCategories.HasValue(cs.CSALKOD.ToString()));
            // A row that becomes deleted or loses its CSALNEV drops out of csaladok, so its cached
            // category lands here and is deleted.
            var removableCategories = storedCategories.GetValues().Where(ar_id => !csaladok.Any(cs => cs.CSALKOD.ToString() == ar_id))
                .Select(ar_id => storedCategories.GetKey(ar_id));

            foreach (var csalad in notStoredCategories)
            {
                var category = CsaladConverter.FromCsalad(csalad);
                var createdCategory = WebshopClient.CreateProductCategory(category).GetAwaiter().GetResult();
                // The cache row is written after the remote create returns, with the hash of the
                // category as it was sent.
                _conn.Execute(string.Format(_insertStringWHash,Tables.Category),
                    new { ar_id = csalad.CSALKOD.ToString(), fs_id = createdCategory.Id, hash = category.GetHash() });
            }

            foreach (var csalad in storedCategoriesToUpdate)
            {
                var category = CsaladConverter.FromCsalad(csalad);
                category.Id = storedCategories.GetKey(csalad.CSALKOD.ToString());
                var hash = category.GetHash();
                if (hash != categoryHashes[category.Id].hash)
                {
                    var updatedCategory = WebshopClient.UpdateProductCategory(category).GetAwaiter().GetResult();
                    _conn.Execute(string.Format(_updateHash, Tables.Category),
                        new { hash = hash, fs_id = category.Id});
                }
            }

            // Runs after the creates and updates. Each cache row is removed only after its remote
            // delete returns.
            foreach (var categoryId in removableCategories)
            {
                var category = new ProductCategory()
                {
                    Id = categoryId,
                };
                WebshopClient.DeleteProductCategory(category).GetAwaiter().GetResult();
                _conn.Execute(string.Format(_deleteFsIdString,Tables.Category),
                    new { fs_id = categoryId });
            }
        }

        /// <summary>
        /// Syncs Yellow rows whose ARUKOD is a cached product, so UploadProducts must run first.
        /// Rows are grouped by GetKey(), and each group becomes one sale. Stored sales missing from
        /// the groups are deleted, then each group either updates its existing sale or creates a
        /// new one.
        /// </summary>
        public void UploadSales()
        {
            var storedSales = (Bidictionary<string, string>)_conn.Query<IdPair>(string.Format(_selectString, Tables.Sale))
                .ToDictionary(key => key.fs_id, value => value.ar_id);
            var prodToSaleHash = _conn.Query<IdPair>(string.Format(_selectString, Tables.ProductToSale))
                .ToDictionary(key => key.fs_id, value => value);
            var prodToSaleBidict = (Bidictionary<string, string>)
                prodToSaleHash.ToDictionary(key => key.Key, value => value.Value.ar_id);
            var productBidict = (Bidictionary<string, string>)_conn.Query<IdPair>(string.Format(_selectString, Tables.Product))
                .ToDictionary(x => x.fs_id, x => x.ar_id);

            // Rows whose IG is before this fixed cutoff are ignored.
            var yearStart = new DateTime(2021, 1, 1);
            Dbf yellowTable = new Dbf(Encoding.GetEncoding(1250));
            yellowTable.Read(Path.Combine(this.DataDir, DbfTables.Yellow));
            // DistinctBy keeps the first row for each key plus ARUKOD text, so a product appears
            // only once per sale. For example, key K with ARUKOD 5, 5, 7 leaves two rows, 5 and 7,
            // in group K.
            var yellows = yellowTable.GetEntitiesAsync<Yellow>().GetAwaiter().GetResult()
                .Where(yellow => !yellow.IsDeleted)
                .Where(yellow => productBidict.HasValue(yellow.ARUKOD.ToString()))
                .Where(yellow => (yellow.IG >= yearStart))
                .DistinctBy(yellow => yellow.GetKey().ToString() + yellow.ARUKOD.ToString())
                .GroupBy(yellow => yellow.GetKey().ToString());

            // Deletion runs first and uses the group keys as the set of sales that should exist.
            RemoveSales(storedSales, yellows.Select(y => y.Key));
            foreach (var sale in yellows)
            {
                if (storedSales.HasValue(sale.Key))
                {
                    UpdateSales(sale.Key, storedSales.GetKey(sale.Key), sale, productBidict, prodToSaleHash);
                }
                else
                {
                    CreateSale(sale, productBidict);
                }
            }
        }
        #endregion Feltöltés

        #region HelperMethods
        /// <summary>
        /// Deletes every stored sale whose ERP key is not among the current group keys: remotely,
        /// from the passed map and from the sale cache table. ToList materializes the ids first,
        /// because the loop removes entries from the same map they come from.
        /// </summary>
        internal void RemoveSales(Bidictionary<string, string> sales, IEnumerable<String> yellowGroups)
        {
            var removableSaleIds = sales.GetValues().Except(yellowGroups).Select(yellowGroup => sales.GetKey(yellowGroup)).ToList();
            foreach (var removableSaleId in removableSaleIds)
            {
                WebshopClient.DeleteSale(new Sale { Id = removableSaleId }).GetAwaiter().GetResult();

                sales.RemoveKey(removableSaleId);
                _conn.Execute(string.Format(_deleteFsIdString,Tables.Sale),
                        new { fs_id = removableSaleId });
            }
            
        }

        /// <summary>
        /// Brings one existing sale in line with its Yellow group. talvanoId is the group key,
        /// stored as the sale's ar_id, and saleId is its webshop id. Cached product links missing
        /// from the group are deleted, changed prices are updated, and uncached links are created
        /// in one batch.
        /// </summary>
        internal void UpdateSales(string talvanoId, string saleId, IEnumerable<Yellow> yellows, Bidictionary<string, string> productIds, Dictionary<string, IdPair> prodToSaleHash)
        {
            // Remove ProductsToSale which aren't in the update
            foreach (var pair in prodToSaleHash.Values.Where(pair => pair.ar_id.StartsWith(talvanoId))
                                                      .Where(pair => !yellows.Any(yellow => $"{talvanoId}/{yellow.ARUKOD}" == pair.ar_id)))
            {
                // fs_id has the form saleId/productId, so the split yields both ids the delete
                // call needs. This relies on neither id containing '/'.
                string[] ids = pair.fs_id.Split('/');
                WebshopClient.DeleteProductToSale(ids[0], ids[1]).GetAwaiter().GetResult();
                _conn.Execute(string.Format(_deleteFsIdString,Tables.ProductToSale),
                        new { fs_id= pair.fs_id});
            }

            var productToSaleIdsToUpdate = new List<(ProductToSale Prod, string Id, string hash)>();

            /*If the sale exists*/
            foreach (var yellow in yellows)
            {
                // For example, saleId s1 and ARUKOD 42 cached as product p9 give the link id
                // s1/p9, which is the fs_id holding its hash.
                var productId = productIds.GetKey(yellow.ARUKOD.ToString());
                var productToSaleId = $"{saleId}/{productId}";
                var prod = new ProductToSale()
                {
                    Price = yellow.ELADBRUTTO,
                    ProductId = productId,
                    SaleId = saleId,
                };
                var currHash = prod.GetHash();
                // A cached link whose hash is unchanged needs no call.
                if (prodToSaleHash.ContainsKey(productToSaleId))
                {
                    if (prodToSaleHash[productToSaleId].hash != currHash)
                    {
                        WebshopClient.UpdateProductToSale(saleId, productId, yellow.ELADBRUTTO).GetAwaiter().GetResult();
                        _conn.Execute(string.Format(_updateHash,Tables.ProductToSale),
                            new { fs_id=productToSaleId, hash= currHash });
                    }
                }
                else
                {
                    productToSaleIdsToUpdate.Add((prod, productToSaleId, currHash));
                }
            }

            // New links are sent together and cached in one transaction after that call succeeds.
            // Each ar_id is rebuilt as talvanoId/ERP product key, the same form the removal filter
            // above compares against.
            if (productToSaleIdsToUpdate.Count > 0)
            {
                WebshopClient.CreateProductToSale(saleId, productToSaleIdsToUpdate.Select(e => e.Prod)).GetAwaiter().GetResult();

                // Insert the same pair as with sales table
                using (var tr = _conn.BeginTransaction())
                {
                    foreach (var tpl in productToSaleIdsToUpdate)
                        _conn.Execute(string.Format(_insertStringWHash,Tables.ProductToSale), new IdPair { fs_id = tpl.Id, ar_id = talvanoId + "/" + productIds.GetValue(tpl.Prod.ProductId), hash = tpl.hash}, transaction: tr);

                    tr.Commit();
                }
            }
        }
        /// <summary>
        /// Builds a sale from one Yellow group. The first row's TOL and IG give its period and
        /// name, and each row adds a product link priced at ELADBRUTTO. The sale and its links are
        /// cached in one transaction after the remote create succeeds.
        /// </summary>
        internal void CreateSale(IEnumerable<Yellow> yellows, Bidictionary<string, string> productIds)
        {
            var sale = new Sale()
            {
                From = yellows.First().TOL,
                To = yellows.First().IG,
                Name = String.Format("Akció {0:yyyyMMdd} - {1:yyyyMMdd}", yellows.First().TOL, yellows.First().IG),
                Products = yellows.Select(y => new ProductToSale
                {
                    ProductId = productIds.GetKey(y.ARUKOD.ToString()),
                    Price = y.ELADBRUTTO,
                }),
            };
            var createdSale = WebshopClient.CreateSale(sale).GetAwaiter().GetResult();

            // Store id in the db
            using (var tr = _conn.BeginTransaction())
            {
                // The sale's ar_id is sale.GetKey(), which must equal the Yellow group key for
                // UploadSales to find the sale as stored on the next run.
                _conn.Execute(string.Format(_insertStringWHash,Tables.Sale),
                    new IdPair { ar_id = sale.GetKey().ToString(), fs_id = createdSale.Id, hash = sale.GetHash() }, transaction: tr);
                // sale.Products is a deferred Select, so enumerating it here builds new
                // ProductToSale objects with the same values, and their hashes match those sent.
                // Dapper inserts one link row per element.
                _conn.Execute(string.Format(_insertStringWHash,Tables.ProductToSale),
                    sale.Products.Select(p => new IdPair { fs_id = createdSale.Id + "/" + p.ProductId, ar_id = $"{sale.GetKey()}/{productIds.GetValue(p.ProductId)}", hash = p.GetHash() }), transaction: tr);
                
                tr.Commit();
            }
        }

        /// <summary>
        /// Attaches each property value whose value and property id are both non-null, setting its
        /// PropertyId first. product.Properties must be a List&lt;ProductToProperty&gt;; otherwise
        /// the as-cast yields null and Add throws a NullReferenceException.
        /// </summary>
        private void AddPropertiesToProduct(Product product,
                ProductToProperty barcode, string barcodePropId,
                ProductToProperty productCode, string productCodePropertyId,
                ProductToProperty netWeight, string netWeightPropId,
                ProductToProperty grossWeight, string grossWeightPropId)
        {
            if (barcode != null && barcodePropId != null)
            {
                barcode.PropertyId = barcodePropId;
                (product.Properties as List<ProductToProperty>).Add(barcode);
            }

            if (productCode != null && productCodePropertyId != null)
            {
                productCode.PropertyId = productCodePropertyId;
                (product.Properties as List<ProductToProperty>).Add(productCode);
            }

            if (netWeight != null && netWeightPropId != null)
            {
                netWeight.PropertyId = netWeightPropId;
                (product.Properties as List<ProductToProperty>).Add(netWeight);
            }

            if (grossWeight != null && grossWeightPropId != null)
            {
                grossWeight.PropertyId = grossWeightPropId;
                (product.Properties as List<ProductToProperty>).Add(grossWeight);
            }
        }
        #endregion HelperMethods

    }
}
