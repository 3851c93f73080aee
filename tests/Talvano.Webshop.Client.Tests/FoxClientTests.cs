/*
 * Runs each FoxClient job end to end: helpers write input tables in code page 1250 into a temp
 * data folder, the job syncs them to an in-process webshop server, and the tests inspect the
 * server's store. Each test gets its own server, temp folders and an empty id cache, so the
 * create, update and delete decisions depend only on that test's earlier runs. Most tests run a
 * job, change the tables and run it again. The tests then check that changed rows keep their
 * webshop ids, that unchanged rows keep their UpdatedAt stamp, and that missing rows are deleted.
 */
using System.Text;
using Dapper;
using Talvano.dBASE.NET;
using Talvano.Webshop.Client.Library.Fox.V1;
using Talvano.Webshop.Client.Library.Models;
using Talvano.Webshop.Client.Library.Utils;
using Talvano.Webshop.Client.Models.Miroza;
using Talvano.Webshop.Client.Models.Talvano;

namespace Talvano.Webshop.Client.Tests
{
    /// <summary>
    /// Each FoxClient job as the FoxPro host runs it, against a fresh webshop stand-in and id cache.
    /// </summary>
    public sealed class FoxClientTests : IDisposable
    {
        /// <summary>
        /// The data folder holds the input tables, the upgrade folder the empty templates for
        /// downloads, and the out folder the ws_ tables written by DownloadOrders.
        /// </summary>
        private readonly ShopFixture _shop = new ShopFixture();
        private readonly string _data = Directory.CreateTempSubdirectory().FullName;
        private readonly string _upgrade = Directory.CreateTempSubdirectory().FullName;
        private readonly string _out = Directory.CreateTempSubdirectory().FullName;
        private readonly FoxClient _fox;

        public FoxClientTests()
        {
            // The id cache maps table keys to webshop ids and content hashes; removing it before
            // FoxClient starts keeps a previous test's ids and hashes from making rows look
            // already synced.
            File.Delete(Path.Combine(ConfigManager.ConfigDirectory, "idcache.sqlite"));
            _fox = new FoxClient(_data, _upgrade, _out);
            // The server URL and API key are set before Init, and the login as the fixture admin
            // lets every job below call the admin endpoints.
            _fox.SetWebshopUrl(_shop.Url);
            _fox.SetApiKey(ShopFixture.ApiKey);
            _fox.Init();
            _fox.Login(ShopFixture.Email, ShopFixture.Password);
        }

        public void Dispose()
        {
            // Closing the id cache connection releases the SQLite file, so the next test's
            // constructor can delete it.
            _fox.Connection.Close();
            _shop.Dispose();
        }

        /// <summary>
        /// Writes one input table into the data folder with the given columns; entity properties
        /// are matched to these field names, and Write gets no version.
        /// </summary>
        private void Table<T>(string name, IEnumerable<T> rows, params DbfField[] fields) where T : IDbfBaseEntity
        {
            var dbf = new Dbf(Encoding.GetEncoding(1250));
            dbf.Fields.AddRange(fields);
            dbf.AddEntities(rows);
            dbf.Write(Path.Combine(_data, name));
        }

        private void Categories(params Csalad[] rows) => Table("csalad.dbf", rows,
            new DbfField("CSALKOD", DbfFieldType.Numeric, 5), new DbfField("CSALNEV", DbfFieldType.Character, 40));

        private void Products(params Aru[] rows) => Table("aru.dbf", rows,
            new DbfField("SORSZAM", DbfFieldType.Numeric, 8), new DbfField("MEGNEVEZES", DbfFieldType.Character, 40),
            new DbfField("CIKKSZAM", DbfFieldType.Character, 20), new DbfField("BELADAR", DbfFieldType.Numeric, 12, 2),
            new DbfField("CSALKOD", DbfFieldType.Numeric, 5), new DbfField("ARU", DbfFieldType.Logical, 1),
            new DbfField("VONALKOD", DbfFieldType.Character, 13), new DbfField("NETTOSULY", DbfFieldType.Numeric, 8, 3));

        private void Clients(params Szallvev[] rows)
        {
            Table("szallvev.dbf", rows,
                new DbfField("AZONOSITO", DbfFieldType.Character, 10), new DbfField("NEV1", DbfFieldType.Character, 40),
                new DbfField("EMAIL", DbfFieldType.Character, 40), new DbfField("ADOSZAM", DbfFieldType.Character, 15),
                new DbfField("MEGSZUNT", DbfFieldType.Logical, 1));
            // Every client also gets a pricing row whose multiplier is its KEDV1, so a client
            // without KEDV1 gets 0; the price level assertions depend on this.
            Table("szvarazas.dbf", rows.Select(r => new Szvarazas { SZALLVEV = r.AZONOSITO, ELADAR = true, ELADSZORZO = r.KEDV1 }),
                new DbfField("SZALLVEV", DbfFieldType.Character, 10), new DbfField("ELADAR", DbfFieldType.Logical, 1),
                new DbfField("ELADSZORZO", DbfFieldType.Numeric, 6, 2));
        }

        private void Addresses(params Szallcim[] rows) => Table("szallcim.dbf", rows,
            new DbfField("AZONOSITO", DbfFieldType.Character, 10), new DbfField("SZALLAZON", DbfFieldType.Character, 10),
            new DbfField("VAROS", DbfFieldType.Character, 30), new DbfField("IRSZAM", DbfFieldType.Character, 4));

        private void Yellows(params Yellow[] rows) => Table("yellow.dbf", rows,
            new DbfField("ARUKOD", DbfFieldType.Numeric, 8), new DbfField("TOL", DbfFieldType.Date, 8),
            new DbfField("IG", DbfFieldType.Date, 8), new DbfField("ELADBRUTTO", DbfFieldType.Numeric, 12, 2));

        /// <summary>
        /// Item code is "C" plus the number and the barcode is "599" plus the number, so 1042 gives
        /// barcode 5991042 as asserted below.
        /// </summary>
        private static Aru Aru(int no, string name, double price = 100, double family = 1) =>
            new Aru { SORSZAM = no, MEGNEVEZES = name, CIKKSZAM = "C" + no, BELADAR = price, CSALKOD = family, ARU = true, VONALKOD = "599" + no, NETTOSULY = 0.5 };

        private void SyncCatalogue(params Aru[] products)
        {
            // Category 1 is uploaded first so products with CSALKOD 1 have a webshop category to
            // link to.
            Categories(new Csalad { CSALKOD = 1, CSALNEV = "Szerszám" });
            _fox.UploadCategories();
            Products(products);
            _fox.UploadProducts();
        }

        /// <summary>
        /// Finds the single item with the given Name by reflection and returns its UpdatedAt; an
        /// unchanged stamp after a rerun shows the job did not send that item again.
        /// </summary>
        private static DateTime Stamp<T>(WebshopServer.Collection<T> items, string name) where T : Base =>
            items.Items.Values.Single(i => (string)i.GetType().GetProperty("Name").GetValue(i) == name).UpdatedAt;

        [Fact]
        public void UploadCategoriesCreatesThenUpdatesDeletesAndCreatesOnlyWhatChanged()
        {
            // The empty name (4) and the deleted row (5) are expected to be skipped, leaving three
            // categories.
            Categories(new Csalad { CSALKOD = 1, CSALNEV = "Szerszám" }, new Csalad { CSALKOD = 2, CSALNEV = "Festék" },
                new Csalad { CSALKOD = 3, CSALNEV = "Ragasztó" }, new Csalad { CSALKOD = 4, CSALNEV = "" }, new Csalad { CSALKOD = 5, CSALNEV = "Törölt", IsDeleted = true });
            _fox.UploadCategories();
            Assert.Equal(new[] { "Festék", "Ragasztó", "Szerszám" }, _shop.Store.Categories.Items.Values.Select(c => c.Name).OrderBy(n => n));
            var untouched = Stamp(_shop.Store.Categories, "Szerszám");
            var paintId = _shop.Store.Categories.Items.Values.Single(c => c.Name == "Festék").Id;

            // On the rerun, 2 is renamed and must keep its id, 3 is gone and must be deleted, 6 is
            // new, and 1 is unchanged and must not be touched.
            Categories(new Csalad { CSALKOD = 1, CSALNEV = "Szerszám" }, new Csalad { CSALKOD = 2, CSALNEV = "Festékek" }, new Csalad { CSALKOD = 6, CSALNEV = "Kert" });
            _fox.UploadCategories();

            Assert.Equal(new[] { "Festékek", "Kert", "Szerszám" }, _shop.Store.Categories.Items.Values.Select(c => c.Name).OrderBy(n => n));
            Assert.Equal(paintId, _shop.Store.Categories.Items.Values.Single(c => c.Name == "Festékek").Id);
            Assert.Equal(untouched, Stamp(_shop.Store.Categories, "Szerszám"));
        }

        [Fact]
        public void UploadClientsCreatesUsersWithPasswordsAndPriceLevelsThenUpdatesOnlyChanged()
        {
            // userlogin.txt sits in the working folder and gets one "email - password" line for
            // each created user.
            File.Delete("userlogin.txt");
            // V3 has no tax number and V4 is closed; only V1 and V2 are expected to become users.
            Clients(new Szallvev { AZONOSITO = "V1", NEV1 = "Kovács Kft.", EMAIL = "kovacs@ceg.hu", ADOSZAM = "111", KEDV1 = 0.9 },
                new Szallvev { AZONOSITO = "V2", NEV1 = "Nagy Bt.", EMAIL = "nagy@ceg.hu", ADOSZAM = "222", KEDV1 = 0.95 },
                new Szallvev { AZONOSITO = "V3", NEV1 = "Nincs adószám", EMAIL = "x@ceg.hu" },
                new Szallvev { AZONOSITO = "V4", NEV1 = "Megszűnt", EMAIL = "y@ceg.hu", ADOSZAM = "444", MEGSZUNT = true });

            Assert.Equal("", _fox.UploadClients());
            var users = _shop.Store.Users.Items.Values.Where(u => u.Email != ShopFixture.Email).ToList();
            Assert.Equal(new[] { "kovacs@ceg.hu", "nagy@ceg.hu" }, users.Select(u => u.Email).OrderBy(e => e));
            var logins = File.ReadAllLines("userlogin.txt");
            Assert.Equal(2, logins.Length);
            var kovacsPassword = logins.Single(l => l.StartsWith("kovacs@ceg.hu - ")).Substring("kovacs@ceg.hu - ".Length);
            Assert.Equal(kovacsPassword, users.Single(u => u.Email == "kovacs@ceg.hu").Password);
            // Price levels come from every pricing row, also of customers that are not uploaded.
            Assert.Equal(new[] { 0, 0, 90.0, 95.0 }, _shop.Store.PriceLevels.Items.Values.Select(p => Math.Round(p.Percentage, 6)).OrderBy(p => p));
            var untouched = Stamp(_shop.Store.Users, "Nagy Bt.");

            // The rerun renames V1 and lowers it to 0.8, leaves V2 as it is and adds V5 at 1.0
            // (100 percent).
            Clients(new Szallvev { AZONOSITO = "V1", NEV1 = "Kovács és Társa Kft.", EMAIL = "kovacs@ceg.hu", ADOSZAM = "111", KEDV1 = 0.8 },
                new Szallvev { AZONOSITO = "V2", NEV1 = "Nagy Bt.", EMAIL = "nagy@ceg.hu", ADOSZAM = "222", KEDV1 = 0.95 },
                new Szallvev { AZONOSITO = "V5", NEV1 = "Új Zrt.", EMAIL = "uj@ceg.hu", ADOSZAM = "555", KEDV1 = 1 });
            Assert.Equal("", _fox.UploadClients());

            // The login file grows by the one new user, and the store holds the admin plus three
            // clients.
            Assert.Equal(3, File.ReadAllLines("userlogin.txt").Length);
            Assert.Equal(4, _shop.Store.Users.Items.Count);
            Assert.Equal("kovacs@ceg.hu", _shop.Store.Users.Items.Values.Single(u => u.Name == "Kovács és Társa Kft.").Email);
            Assert.Equal(untouched, Stamp(_shop.Store.Users, "Nagy Bt."));
            // The two 0 levels from the first run remain even though V3 and V4 are no longer in
            // the table.
            Assert.Equal(new[] { 0, 0, 80.0, 95.0, 100.0 }, _shop.Store.PriceLevels.Items.Values.Select(p => Math.Round(p.Percentage, 6)).OrderBy(p => p));

            // An update the webshop refuses fails the call and keeps the old hash, so the next run tries again.
            var hash = _fox.Connection.ExecuteScalar<string>("SELECT hash FROM pricelevel_id WHERE ar_id = 'V1'");
            // Emptying the server's price levels makes the update of V1's level fail on the server
            // side.
            _shop.Store.PriceLevels.Items.Clear();
            Clients(new Szallvev { AZONOSITO = "V1", NEV1 = "Kovács és Társa Kft.", EMAIL = "kovacs@ceg.hu", ADOSZAM = "111", KEDV1 = 0.7 });
            Assert.Throws<HttpException>(() => _fox.UploadClients());
            Assert.Equal(hash, _fox.Connection.ExecuteScalar<string>("SELECT hash FROM pricelevel_id WHERE ar_id = 'V1'"));
        }

        [Fact]
        public void UploadAddressesLinksToSyncedUsersThenUpdatesDeletesAndCreates()
        {
            // Addresses link to users through the id cache, so the client is uploaded first.
            Clients(new Szallvev { AZONOSITO = "V1", NEV1 = "Kovács Kft.", EMAIL = "kovacs@ceg.hu", ADOSZAM = "111" });
            _fox.UploadClients();
            var userId = _shop.Store.Users.Items.Values.Single(u => u.Email == "kovacs@ceg.hu").Id;
            // A3 belongs to V9, which has no synced user, so it is expected to be skipped.
            Addresses(new Szallcim { AZONOSITO = "V1", SZALLAZON = "A1", VAROS = "Budapest", IRSZAM = "1117" },
                new Szallcim { AZONOSITO = "V1", SZALLAZON = "A2", VAROS = "Győr", IRSZAM = "9021" },
                new Szallcim { AZONOSITO = "V9", SZALLAZON = "A3", VAROS = "Pécs", IRSZAM = "7621" });

            Assert.Equal("", _fox.UploadAddresses());
            Assert.Equal(new[] { "Budapest", "Győr" }, _shop.Store.Addresses.Items.Values.Select(a => a.Settlement).OrderBy(s => s));
            Assert.All(_shop.Store.Addresses.Items.Values, a => Assert.Equal(userId, a.UserId));

            // The rerun changes A1's postal code, drops A2 and adds A4: one update, one delete and
            // one create.
            Addresses(new Szallcim { AZONOSITO = "V1", SZALLAZON = "A1", VAROS = "Budapest", IRSZAM = "1118" },
                new Szallcim { AZONOSITO = "V1", SZALLAZON = "A4", VAROS = "Szeged", IRSZAM = "6720" });
            Assert.Equal("", _fox.UploadAddresses());

            Assert.Equal(new[] { "1118 Budapest", "6720 Szeged" }, _shop.Store.Addresses.Items.Values.Select(a => a.PostalCode + " " + a.Settlement).OrderBy(s => s));

            // A delete the webshop refuses fails the call and keeps the id pair for the next run.
            _shop.Store.Addresses.Items.TryRemove(_shop.Store.Addresses.Items.Values.Single(a => a.Settlement == "Szeged").Id, out _);
            Addresses(new Szallcim { AZONOSITO = "V1", SZALLAZON = "A1", VAROS = "Budapest", IRSZAM = "1118" });
            Assert.Throws<HttpException>(() => _fox.UploadAddresses());
            Assert.Equal(2, _fox.Connection.ExecuteScalar<int>("SELECT COUNT(*) FROM address_id"));
        }

        [Fact]
        public void UploadProductsSendsPropertiesThenUpdatesDeletesAndCreatesOnlyWhatChanged()
        {
            // 1045 points at category 9, which was never uploaded, and 1046 is not goods (ARU
            // false), so only three products are expected.
            SyncCatalogue(Aru(1042, "Kalapács"), Aru(1043, "Fogó"), Aru(1044, "Véső"), Aru(1045, "Nincs családja", family: 9),
                new Aru { SORSZAM = 1046, MEGNEVEZES = "Szolgáltatás", ARU = false, CSALKOD = 1 });

            var properties = _shop.Store.Properties.Items.Values.ToDictionary(p => p.Id, p => p.Name);
            Assert.Equal(new[] { "Bruttó súly", "Nettó súly", "Sorszám", "Vonalkód" }, properties.Values.OrderBy(n => n));
            var hammer = _shop.Store.Products.Items.Values.Single(p => p.Name == "Kalapács");
            // Each product carries four property values; gross weight is 0 because the input has
            // no gross weight column.
            Assert.Equal(new[] { "Bruttó súly=0", "Nettó súly=0.5", "Sorszám=1042", "Vonalkód=5991042" },
                hammer.Properties.Select(p => properties[p.PropertyId] + "=" + p.Value).OrderBy(v => v));
            Assert.Equal(_shop.Store.Categories.Items.Values.Single().Id, hammer.CategoryId);
            Assert.Equal(3, _shop.Store.Products.Items.Count);
            var untouched = Stamp(_shop.Store.Products, "Fogó");

            // Changing the price of 1042 must update it in place; 1044 and 1045 disappear, 1047 is
            // new, Fogó is unchanged, and no new properties are created.
            Products(Aru(1042, "Kalapács", price: 150), Aru(1043, "Fogó"), Aru(1047, "Reszelő"));
            _fox.UploadProducts();

            Assert.Equal(new[] { "Fogó", "Kalapács", "Reszelő" }, _shop.Store.Products.Items.Values.Select(p => p.Name).OrderBy(n => n));
            Assert.Equal(150, _shop.Store.Products.Items[hammer.Id].GrossPrice);
            Assert.Equal(untouched, Stamp(_shop.Store.Products, "Fogó"));
            Assert.Equal(4, _shop.Store.Properties.Items.Count);
        }

        [Fact]
        public void UploadSalesCreatesSaleThenChangesPricesAndRemovesEndedSale()
        {
            SyncCatalogue(Aru(1042, "Kalapács"), Aru(1043, "Fogó"));
            var ids = _shop.Store.Products.Items.Values.ToDictionary(p => p.Name, p => p.Id);
            var from = new DateTime(2024, 6, 1);
            var to = new DateTime(2024, 6, 30);
            // Rows sharing a from–to period form one sale named after the dates; 9999 has no
            // synced product and is skipped, and the 2020 row for 1042 is expected to produce no
            // sale.
            Yellows(new Yellow { ARUKOD = 1042, TOL = from, IG = to, ELADBRUTTO = 90 }, new Yellow { ARUKOD = 1043, TOL = from, IG = to, ELADBRUTTO = 80 },
                new Yellow { ARUKOD = 9999, TOL = from, IG = to, ELADBRUTTO = 1 }, new Yellow { ARUKOD = 1042, TOL = new DateTime(2020, 1, 1), IG = new DateTime(2020, 1, 31), ELADBRUTTO = 5 });
            _fox.UploadSales();

            var sale = Assert.Single(_shop.Store.Sales.Items.Values);
            Assert.Equal("Akció 20240601 - 20240630", sale.Name);
            Assert.Equal(new[] { ids["Kalapács"] + "=90", ids["Fogó"] + "=80" }.OrderBy(s => s), sale.Products.Select(p => p.ProductId + "=" + p.Price).OrderBy(s => s));

            // The rerun keeps 1042 in the June sale at a new price, moves 1043 to a new July
            // period, and leaves the June sale without Fogó.
            Yellows(new Yellow { ARUKOD = 1042, TOL = from, IG = to, ELADBRUTTO = 85 },
                new Yellow { ARUKOD = 1043, TOL = new DateTime(2024, 7, 1), IG = new DateTime(2024, 7, 31), ELADBRUTTO = 70 });
            _fox.UploadSales();

            Assert.Equal(2, _shop.Store.Sales.Items.Count);
            Assert.Equal(new[] { ids["Kalapács"] + "=85" }, _shop.Store.Sales.Items[sale.Id].Products.Select(p => p.ProductId + "=" + p.Price));
            var july = _shop.Store.Sales.Items.Values.Single(s => s.Id != sale.Id);
            Assert.Equal(new[] { ids["Fogó"] + "=70" }, july.Products.Select(p => p.ProductId + "=" + p.Price));

            // With June gone from the table, its sale is deleted while the July sale keeps its id.
            Yellows(new Yellow { ARUKOD = 1043, TOL = new DateTime(2024, 7, 1), IG = new DateTime(2024, 7, 31), ELADBRUTTO = 70 });
            _fox.UploadSales();
            Assert.Equal(july.Id, Assert.Single(_shop.Store.Sales.Items.Values).Id);
        }

        [Fact]
        public void DownloadOrdersWritesOrderTablesFromTheTemplates()
        {
            Clients(new Szallvev { AZONOSITO = "V1", NEV1 = "Kovács Kft.", EMAIL = "kovacs@ceg.hu", ADOSZAM = "111" });
            _fox.UploadClients();
            SyncCatalogue(Aru(1042, "Kalapács"));
            var user = _shop.Store.Users.Items.Values.Single(u => u.Email == "kovacs@ceg.hu");
            var product = _shop.Store.Products.Items.Values.Single();
            // The order is placed straight into the server store; its user and product resolve
            // back to V1 and 1042 through the id cache filled by the uploads above.
            _shop.Store.Orders.Items["o1"] = new Order
            {
                Id = "o1", Reference = "WS-0001", UserId = user.Id, CreatedAt = new DateTime(2024, 5, 6),
                Detail = new[] { new OrderDetail { ProductId = product.Id, Quantity = 3, UnitPrice = 127, Product = new Product { Name = "Kalapács", VatRate = 27 } } },
            };
            var enc = Encoding.GetEncoding(1250);
            // Writes an empty table with only a field list into the upgrade folder; DownloadOrders
            // is expected to use these as templates for the ws_ output tables.
            void Template(string name, params DbfField[] fields)
            {
                var dbf = new Dbf(enc);
                dbf.Fields.AddRange(fields);
                dbf.Write(Path.Combine(_upgrade, name));
            }
            Template("megrend.dbf", new DbfField("SZAMLASZAM", DbfFieldType.Character, 20), new DbfField("VEVOKOD", DbfFieldType.Character, 10),
                new DbfField("DATUM", DbfFieldType.Date, 8), new DbfField("NETTO", DbfFieldType.Numeric, 12, 2));
            Template("megrm.dbf", new DbfField("AZONOSITO", DbfFieldType.Character, 20), new DbfField("ARUKOD", DbfFieldType.Numeric, 8),
                new DbfField("MENNYISEG", DbfFieldType.Numeric, 10, 2), new DbfField("ELADBRUTTO", DbfFieldType.Numeric, 12, 2));
            Template("rakmozg.dbf", new DbfField("ARUKOD", DbfFieldType.Numeric, 8), new DbfField("BIZONYLAT", DbfFieldType.Character, 20),
                new DbfField("MEGRMENNY", DbfFieldType.Numeric, 10, 2));

            _fox.DownloadOrders();

            // Reads an output table from the out folder into entities.
            List<T> Read<T>(string name) where T : IDbfBaseEntity, new()
            {
                var dbf = new Dbf(enc);
                dbf.Read(Path.Combine(_out, name));
                return dbf.GetEntities<T>();
            }
            var header = Assert.Single(Read<Megrend>("ws_megrend.dbf"));
            // NETTO 300 is the net total: the gross unit price 127 at 27% VAT is 100 net, times 3
            // pieces.
            Assert.Equal(("WS-0001", "V1", new DateTime(2024, 5, 6), 300.0), (header.SZAMLASZAM, header.VEVOKOD, header.DATUM, header.NETTO));
            var line = Assert.Single(Read<Megrm>("ws_megrm.dbf"));
            Assert.Equal(("WS-0001", 1042.0, 3.0, 127.0), (line.AZONOSITO, line.ARUKOD, line.MENNYISEG, line.ELADBRUTTO));
            var movement = Assert.Single(Read<Rakmozg>("ws_rakmozg.dbf"));
            Assert.Equal((1042.0, "WS-0001", 3.0), (movement.ARUKOD, movement.BIZONYLAT, movement.MEGRMENNY));
        }
    }
}
