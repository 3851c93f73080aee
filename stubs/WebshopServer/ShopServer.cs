// Stand-in for the webshop server (not available here): an in-memory store behind the admin API.
// Settings: ApiKey, ShopEmail, ShopPassword (the one shop user that can log in) and SeedOrders (a
// JSON file of orders, which shoppers would place). Start it bound to this machine:
//   dotnet run --project stubs/WebshopServer -- --urls http://127.0.0.1:5080 --ApiKey=key --ShopEmail=a@b.hu --ShopPassword=pw
using System.Collections.Concurrent;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using Talvano.Webshop.Client.Models.Miroza;

namespace WebshopServer
{
    /// <summary>
    /// One collection of stored objects, keyed by the ids the server gives out.
    /// </summary>
    public class Collection<T> where T : Base
    {
        private int _lastId;
        public ConcurrentDictionary<string, T> Items { get; } = new();

        public T Add(T item)
        {
            item.Id = Interlocked.Increment(ref _lastId).ToString();
            item.CreatedAt = item.UpdatedAt = DateTime.UtcNow;
            Items[item.Id] = item;
            return item;
        }
    }

    public class ShopStore
    {
        public Collection<User> Users { get; } = new();
        public Collection<Address> Addresses { get; } = new();
        public Collection<PriceLevel> PriceLevels { get; } = new();
        public Collection<Product> Products { get; } = new();
        public Collection<ProductProperty> Properties { get; } = new();
        public Collection<ProductPropertyCategory> PropertyCategories { get; } = new();
        public Collection<ProductCategory> Categories { get; } = new();
        public Collection<Sale> Sales { get; } = new();
        public Collection<Order> Orders { get; } = new();
        /// <summary>Image names of each product, in upload (sort) order.</summary>
        public ConcurrentDictionary<string, List<string>> Images { get; } = new();
        public ConcurrentDictionary<string, User> RefreshTokens { get; } = new();
        public ConcurrentDictionary<string, User> AccessTokens { get; } = new();
    }

    public static class ShopServer
    {
        private static readonly JsonSerializerSettings JsonSettings = new()
        {
            ContractResolver = new DefaultContractResolver { NamingStrategy = new CamelCaseNamingStrategy() },
            NullValueHandling = NullValueHandling.Ignore,
        };

        public static WebApplication Build(string[] args)
        {
            var builder = WebApplication.CreateBuilder(args);
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            var store = new ShopStore();
            builder.Services.AddSingleton(store);
            var app = builder.Build();
            var config = app.Configuration;

            var shopUser = new User { Name = "Shop admin", Email = config["ShopEmail"], Password = config["ShopPassword"] };
            store.Users.Add(shopUser);
            if (config["SeedOrders"] is string seed)
                foreach (var order in JsonConvert.DeserializeObject<List<Order>>(File.ReadAllText(seed)))
                    store.Orders.Items[order.Id] = order;

            app.Use(async (ctx, next) =>
            {
                var path = ctx.Request.Path.Value ?? "";
                if (path.StartsWith("/api") && ctx.Request.Headers["X-Api-Key"] != (config["ApiKey"] ?? ""))
                {
                    await Reply(ctx, 403, new { message = "Invalid api key" });
                    return;
                }
                var open = path is "/api" or "/api/" or "/api/login" or "/api/access-token" || !path.StartsWith("/api");
                if (!open && !store.AccessTokens.ContainsKey(Bearer(ctx)))
                {
                    await Reply(ctx, 401, new { message = "Unauthorized" });
                    return;
                }
                await next();
            });

            app.MapGet("/Version", () => "1.0");
            app.MapGet("/api/", () => Results.Content("{}", "application/json"));

            app.MapPost("/api/login", async ctx =>
            {
                var body = await Body<JObject>(ctx);
                var user = store.Users.Items.Values.FirstOrDefault(u =>
                    u.Email == (string)body["email"] && u.Password != null && u.Password == (string)body["password"]);
                if (user == null)
                {
                    await Reply(ctx, 400, new { message = "Login failed" });
                    return;
                }
                var token = Guid.NewGuid().ToString("N");
                store.RefreshTokens[token] = user;
                await Reply(ctx, 200, new ActiveSession { Token = token, TokenHash = token.GetHashCode().ToString("X"), User = Public(user) });
            });

            app.MapGet("/api/access-token", async ctx =>
            {
                if (!store.RefreshTokens.TryGetValue(Bearer(ctx), out var user))
                {
                    await Reply(ctx, 401, new { message = "Unauthorized" });
                    return;
                }
                var token = Guid.NewGuid().ToString("N");
                store.AccessTokens[token] = user;
                await Reply(ctx, 200, token);
            });

            app.MapGet("/api/user", ctx => Reply(ctx, 200, Public(store.AccessTokens[Bearer(ctx)])));

            MapCrud(app, "/api/admin/users", "/api/admin/users", store.Users);
            MapCrud(app, "/api/admin/addresses", "/api/admin/addresses", store.Addresses);
            MapCrud(app, "/api/admin/price-levels", "/api/admin/price-levels", store.PriceLevels);
            MapCrud(app, "/api/product-properties", "/api/admin/product-properties", store.Properties);
            MapCrud(app, "/api/property-categories", "/api/admin/property-categories", store.PropertyCategories);
            MapCrud(app, "/api/product-categories", "/api/admin/product-categories", store.Categories);
            MapCrud(app, "/api/admin/sales", "/api/admin/sales", store.Sales);
            MapCrud(app, "/api/admin/products", "/api/admin/products", store.Products, create: false);
            MapCrud(app, "/api/admin/orders", "/api/admin/orders", store.Orders, create: false);

            // Bulk create: every entry comes back in order; one without a name is rejected and has no id.
            app.MapPost("/api/admin/products", async ctx =>
            {
                var products = await Body<List<JObject>>(ctx);
                await Reply(ctx, 200, products.Select(p =>
                {
                    var product = p.ToObject<Product>();
                    if (string.IsNullOrWhiteSpace(product.Name))
                        return p;
                    store.Products.Add(product);
                    return JObject.FromObject(product, JsonSerializer.Create(JsonSettings));
                }));
            });

            app.MapGet("/api/admin/products/{id}", (HttpContext ctx, string id) =>
                store.Products.Items.TryGetValue(id, out var p) ? Reply(ctx, 200, p) : Reply(ctx, 404, new { message = "Not found" }));

            app.MapPost("/api/admin/products/itemcode-multisearch", async ctx =>
            {
                var codes = await Body<List<string>>(ctx);
                await Reply(ctx, 200, store.Products.Items.Values.Where(p => codes.Contains(p.ItemCode)).Select(p => new ElasticIndexedProduct
                {
                    Id = p.Id, ItemCode = p.ItemCode, Name = p.Name, CategoryId = p.CategoryId, Properties = new List<ElasticIndexedProperty>(),
                }));
            });

            app.MapPost("/api/admin/sales/{saleId}/products", async (HttpContext ctx, string saleId) =>
            {
                var sale = store.Sales.Items[saleId];
                sale.Products = sale.Products.Concat(await Body<List<ProductToSale>>(ctx)).ToList();
                await Reply(ctx, 200, sale);
            });
            app.MapPut("/api/admin/sales/{saleId}/products/{productId}", async (HttpContext ctx, string saleId, string productId) =>
            {
                var price = (double)(await Body<JObject>(ctx))["price"];
                store.Sales.Items[saleId].Products.First(p => p.ProductId == productId).Price = price;
                await Reply(ctx, 200, new { });
            });
            app.MapDelete("/api/admin/sales/{saleId}/products/{productId}", (HttpContext ctx, string saleId, string productId) =>
            {
                var sale = store.Sales.Items[saleId];
                sale.Products = sale.Products.Where(p => p.ProductId != productId).ToList();
                return Reply(ctx, 200, new { });
            });

            app.MapPost("/api/images/products/{productId}", async (HttpContext ctx, string productId) =>
            {
                var form = await ctx.Request.ReadFormAsync();
                var names = store.Images.GetOrAdd(productId, _ => new List<string>());
                lock (names)
                    names.AddRange(form.Files.Select(f => f.FileName));
                await Reply(ctx, 200, names);
            });
            app.MapDelete("/api/images/products/{productId}", (HttpContext ctx, string productId) =>
            {
                store.Images.TryRemove(productId, out _);
                return Reply(ctx, 200, new { });
            });
            app.MapDelete("/api/images/products/{productId}/{imageName}", (HttpContext ctx, string productId, string imageName) =>
            {
                if (store.Images.TryGetValue(productId, out var names))
                    lock (names)
                        names.Remove(imageName);
                return Reply(ctx, 200, new { });
            });
            app.MapPut("/api/images/products/{productId}/{sortOrder:int}", async (HttpContext ctx, string productId, int sortOrder) =>
            {
                var name = (string)(await Body<JObject>(ctx))["name"];
                if (!store.Images.TryGetValue(productId, out var names) || sortOrder < 0 || sortOrder >= names.Count)
                {
                    await Reply(ctx, 404, new { message = "Not found" });
                    return;
                }
                names[sortOrder] = name;
                await Reply(ctx, 200, names);
            });
            app.MapPost("/api/images/products", async ctx =>
            {
                var ids = await Body<List<string>>(ctx);
                await Reply(ctx, 200, ids.ToDictionary(id => id, id => store.Images.TryGetValue(id, out var n) ? n.ToArray() : new string[0]));
            });

            return app;
        }

        private static void MapCrud<T>(WebApplication app, string readPath, string writePath, Collection<T> items, bool create = true) where T : Base
        {
            app.MapGet(readPath, ctx => Reply(ctx, 200, items.Items.Values.OrderBy(i => i.Id.Length).ThenBy(i => i.Id)));
            if (create)
                app.MapPost(writePath, async ctx => await Reply(ctx, 200, items.Add(await Body<T>(ctx))));
            app.MapPut(writePath + "/{id}", async (HttpContext ctx, string id) =>
            {
                if (!items.Items.ContainsKey(id))
                {
                    await Reply(ctx, 404, new { message = "Not found" });
                    return;
                }
                var item = await Body<T>(ctx);
                item.Id = id;
                item.UpdatedAt = DateTime.UtcNow;
                items.Items[id] = item;
                await Reply(ctx, 200, item);
            });
            app.MapDelete(writePath + "/{id}", (HttpContext ctx, string id) =>
                items.Items.TryRemove(id, out var removed) ? Reply(ctx, 200, removed) : Reply(ctx, 404, new { message = "Not found" }));
        }

        private static User Public(User user) => new() { Id = user.Id, Name = user.Name, Email = user.Email };

        private static string Bearer(HttpContext ctx) =>
            ctx.Request.Headers.Authorization.ToString().Replace("Bearer ", "").Trim();

        private static async Task<T> Body<T>(HttpContext ctx)
        {
            using var reader = new StreamReader(ctx.Request.Body);
            return JsonConvert.DeserializeObject<T>(await reader.ReadToEndAsync(), JsonSettings);
        }

        private static Task Reply(HttpContext ctx, int status, object body)
        {
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = "application/json";
            return ctx.Response.WriteAsync(JsonConvert.SerializeObject(body, JsonSettings));
        }
    }
}
