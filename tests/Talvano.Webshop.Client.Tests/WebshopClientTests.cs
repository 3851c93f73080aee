/*
 * Tests WebshopClient and HttpManager against the shared webshop fixture: login, token refresh
 * when requests are refused, the server's error message, what reaches the log, and batched product
 * creation. Logging in stores the refresh token in the static ConfigManager, and the later calls
 * in a test depend on it.
 */
using RestSharp;
using Talvano.Webshop.Client.Library.Models;
using Talvano.Webshop.Client.Library.Utils;
using Talvano.Webshop.Client.Library.Webshop.Client.V1;
using Talvano.Webshop.Client.Models.Miroza;

namespace Talvano.Webshop.Client.Tests
{
    /// <summary>
    /// One ShopFixture server is shared by every test in this class, so store counts include what
    /// earlier tests in the class created.
    /// </summary>
    public class WebshopClientTests : IClassFixture<ShopFixture>
    {
        private readonly ShopFixture _shop;

        public WebshopClientTests(ShopFixture shop)
        {
            _shop = shop;
        }

        [Fact]
        public async Task HttpManagerFetchesAccessTokenOn401AndGivesUpAfterFiveRefusedReplies()
        {
            var client = new WebshopClient();
            // Login returns the refresh token; later calls take it from the static config to get
            // access tokens.
            ConfigManager.RefreshToken = await client.Login(ShopFixture.Email, ShopFixture.Password);

            var user = await client.GetAuthenticatedUser();
            Assert.Equal(ShopFixture.Email, user.Email);

            var calls = 0;
            // This manager's token getter always returns a bad token and counts its calls, so
            // every request is refused with 401.
            var refused = new HttpManager(_shop.Url) { AccessTokenGetter = _ => { calls++; return Task.FromResult("bogus"); } };
            var ex = await Assert.ThrowsAsync<HttpException>(() => refused.SendRequest<object>(Method.GET, "/api/admin/users"));
            Assert.Equal(System.Net.HttpStatusCode.Unauthorized, ex.Status);
            // Five refused replies: a fresh token is fetched after each of the first four.
            Assert.Equal(4, calls);
        }

        [Fact]
        public async Task LoginWithBadPasswordFailsWithServerMessage()
        {
            var ex = await Assert.ThrowsAsync<HttpException>(() => new WebshopClient().Login(ShopFixture.Email, "rossz"));
            // The exception message is the server's raw JSON response body.
            Assert.Equal("{\"message\":\"Login failed\"}", ex.Message);
        }

        [Fact]
        public async Task LoginLeavesPasswordAndTokensOutOfTheLog()
        {
            var log = Path.Combine(AppContext.BaseDirectory, "log.txt");
            // Only log text written after this offset is read, so entries from earlier tests are
            // ignored.
            var start = File.Exists(log) ? new FileInfo(log).Length : 0;
            string Logged()
            {
                // FileShare.ReadWrite lets the file be opened while the logger may still hold it
                // for writing.
                using var stream = new FileStream(log, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                stream.Position = start;
                return new StreamReader(stream).ReadToEnd();
            }

            var session = await new WebshopClient().Login(ShopFixture.Email, ShopFixture.Password);
            // Polls for up to 50 × 100 ms (5 seconds), because the log entry may appear only after
            // the call has returned.
            for (var i = 0; i < 50 && !Logged().Contains("[Receives POST from /api/login]"); i++)
                await Task.Delay(100);

            var logged = Logged();
            Assert.Contains("[Receives POST from /api/login]", logged);
            Assert.DoesNotContain(ShopFixture.Password, logged);
            Assert.DoesNotContain(session.Token, logged);
        }

        [Fact]
        public async Task CreateProductsSendsChunksOfHundredAndMapsHashesByIndex()
        {
            var client = new WebshopClient();
            ConfigManager.RefreshToken = await client.Login(ShopFixture.Email, ShopFixture.Password);
            // Indexes 7, 107 and 207 get empty names, so three products are expected to be
            // rejected and 247 created across batches of 100, 100 and 50.
            var products = Enumerable.Range(0, 250)
                .Select(i => new Product { Name = i % 100 == 7 ? "" : "Termék " + i, ItemCode = "IC" + i, ListPrice = i, Properties = new List<ProductToProperty>() })
                .ToList();

            var (created, rejected) = await client.CreateProducts(products);

            var createdList = created.ToList();
            Assert.Equal(247, createdList.Count);
            Assert.Equal(3, rejected.Count());
            // Hashes are matched through the item code, which shows that each returned hash
            // belongs to the product sent at that position.
            Assert.All(createdList, p => Assert.Equal(products.Single(x => x.ItemCode == p.ItemCode).GetHash(), p.Hash));
            Assert.Equal(247, _shop.Store.Products.Items.Count);
        }
    }
}
