using MIROZA.UI;
using MIROZA.UI.Models;
using MIROZA.UI.Services;
using Talvano.Webshop.Client.Library.Utils;
using Talvano.Webshop.Client.Models;
using Talvano.Webshop.Client.Models.Miroza;

namespace MIROZA.UI.Tests
{
    public class ConfigTests : IClassFixture<Talvano.Webshop.Client.Tests.ShopFixture>
    {
        private readonly Talvano.Webshop.Client.Tests.ShopFixture _shop;

        public ConfigTests(Talvano.Webshop.Client.Tests.ShopFixture shop)
        {
            _shop = shop;
        }

        [Fact]
        public void ConfigStoresAndReloadsValuesAndHandsTheUrlToTheLibrary()
        {
            Config.SetConfigValue("WebshopUrl", _shop.Url + "/shop");
            Config.SetConfigValue("ApiToken", "abc");
            var config = new Config(new SettingsService()).LoadConfig();
            Assert.Equal(_shop.Url + "/shop", config.WebshopUrl);
            Assert.Equal(_shop.Url + "/shop", ConfigManager.WebshopUrl);

            // Once the value is deleted, a new load gives an empty string for WebshopUrl, not
            // null.
            Config.DeleteConfigValue("WebshopUrl");
            Assert.Equal("", new Config(new SettingsService()).LoadConfig().WebshopUrl);
        }

        [Fact]
        public void WebshopCredentialsSaveGetAndDeleteTheStoredSession()
        {
            // The saved session is written into the refresh-token file under ConfigManager's
            // config directory, and a new, empty instance reads it back through Get.
            new WebshopCredentials(_shop.Url, new ActiveSession { Token = "refresh-1" }).Save();

            var stored = new WebshopCredentials();
            Assert.True(stored.Get());
            Assert.Equal("refresh-1", stored.Session.Token);
            Assert.Equal(_shop.Url, stored.WebshopUrl);
            Assert.Contains("refresh-1", File.ReadAllText(Path.Combine(ConfigManager.ConfigDirectory, ConfigManager.RefreshTokenFileName)));

            stored.Delete();
            Assert.False(new WebshopCredentials().Get());
        }

        [Fact]
        public async Task LoginServiceGetsSessionForGoodCredentials()
        {
            ConfigManager.WebshopUrl = _shop.Url;
            var auth = new AuthService(() => new Talvano.Webshop.Client.Library.Webshop.Client.V1.WebshopClient());

            var session = await auth.AuthenticateUserAsync(new AuthenticateUserRequest(Talvano.Webshop.Client.Tests.ShopFixture.Email, Talvano.Webshop.Client.Tests.ShopFixture.Password));
            Assert.False(string.IsNullOrEmpty(session.Token));
            Assert.Equal(Talvano.Webshop.Client.Tests.ShopFixture.Email, session.User.Email);
        }

        [Fact]
        public async Task SessionCheckCountsOnlyALiveSession()
        {
            ConfigManager.WebshopUrl = _shop.Url;
            var products = new ProductService(() => new Talvano.Webshop.Client.Library.Webshop.Client.V1.WebshopClient());
            ConfigManager.RefreshToken = null;
            // With no refresh token, GetByIdAsync gives null instead of a server reply.
            Assert.Null(await products.GetByIdAsync("ping"));

            ConfigManager.RefreshToken = await new Talvano.Webshop.Client.Library.Webshop.Client.V1.WebshopClient()
                .Login(Talvano.Webshop.Client.Tests.ShopFixture.Email, Talvano.Webshop.Client.Tests.ShopFixture.Password);
            Assert.Equal("{\"message\":\"Not found\"}", await products.GetByIdAsync("ping"));

            ConfigManager.WriteApiKey("wrong-key");
            try
            {
                Assert.Null(await products.GetByIdAsync("ping"));
            }
            finally
            {
                ConfigManager.WriteApiKey(Talvano.Webshop.Client.Tests.ShopFixture.ApiKey);
            }
        }
    }
}
