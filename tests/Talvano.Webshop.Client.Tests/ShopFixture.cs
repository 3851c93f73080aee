/*
 * Starts the webshop server in-process on a free loopback port for one test class and exposes its
 * in-memory store, so tests can seed data and inspect the results. It also points the library's
 * static ConfigManager at this server with the fixture's API key and clears any stored refresh
 * token. Because that config is static, the assembly attribute makes all tests run one after
 * another.
 */
using System.Net;
using System.Net.Sockets;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using Talvano.Webshop.Client.Library.Utils;
using WebshopServer;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Talvano.Webshop.Client.Tests
{
    /// <summary>
    /// The webshop stand-in, started on 127.0.0.1 for one test class; the library's static config
    /// is pointed at it.
    /// </summary>
    public sealed class ShopFixture : IDisposable
    {
        public const string ApiKey = "test-key";
        public const string Email = "admin@shop.hu";
        public const string Password = "jelszo";

        public WebApplication App { get; }
        public ShopStore Store { get; }
        public string Url { get; }

        public ShopFixture()
        {
            // Binding to port 0 makes the OS pick a free port; the listener is stopped again to
            // free the port before the server binds to it.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            Url = $"http://127.0.0.1:{port}";

            // The API key and admin credentials are passed as command-line style configuration,
            // and start-up is awaited so the server is listening before any test calls it.
            App = ShopServer.Build(new[] { "--urls", Url, "--ApiKey=" + ApiKey, "--ShopEmail=" + Email, "--ShopPassword=" + Password });
            App.StartAsync().GetAwaiter().GetResult();
            Store = App.Services.GetRequiredService<ShopStore>();

            ConfigManager.WebshopUrl = Url;
            ConfigManager.WriteApiKey(ApiKey);
            // Clearing the refresh token keeps a token from an earlier fixture out of the first
            // request.
            ConfigManager.RefreshToken = null;
        }

        public void Dispose() => App.StopAsync().GetAwaiter().GetResult();
    }
}
