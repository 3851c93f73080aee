/*
 * Wraps the webshop's REST API with one async method per endpoint, and all of them send through
 * the single HttpManager built at construction. Most methods map an entity to a path, often under
 * /api/admin, and return the server's reply deserialized. Exceptions from HttpManager reach the
 * caller, except in IsAvailable, which turns any exception into false. CreateProducts does the
 * most work: it posts products in batches of 100 and splits each reply into created products and
 * failure texts.
 */
using Talvano.Webshop.Client.Library.Utils;
using Talvano.Webshop.Client.Models.Miroza;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace Talvano.Webshop.Client.Library.Webshop.Client.V1
{
    public class WebshopClient : IWebshopClient
    {
        public HttpManager HttpManager { get; private set; }

        public WebshopClient()
        {
            // ConfigManager.WebshopUrl is read once here, so a later change to it does not move
            // this client.
            HttpManager = new HttpManager(ConfigManager.WebshopUrl);
        }

        public async Task<bool> IsAvailable(string url = "")
        {
            var isSuccessful = true;
            // The current base URL is saved so that the finally block can restore it after probing
            // another address, whatever the outcome.
            var baseUrl = HttpManager.GetBaseUrl();

            try
            {
                if (!string.IsNullOrEmpty(url))
                {
                    HttpManager.SetBaseUrl(new Uri(url));
                }
                // Only success matters and the reply is discarded; an invalid url string also ends
                // up as false, because new Uri throws inside the try.
                await HttpManager.SendRequest<object>(Method.GET, "/api/");
            }
            catch (Exception)
            {
                isSuccessful = false;
            }
            finally
            {
                if (!string.IsNullOrEmpty(url))
                {
                    HttpManager.SetBaseUrl(baseUrl);
                }
            }

            return isSuccessful;
        }

        public async Task UploadProductImages(string productId, IEnumerable<string> imagePaths)
        {
            await HttpManager.SendRequest<object>(Method.POST, $"/api/images/products/{productId}", imagePaths, false, true);
        }

        public async Task DeleteProductImages(string productId, string imageName)
        {
            // Only null chooses the path without a name; an empty string takes the second branch
            // and gives a path that ends in a slash.
            if (imageName == null)
            {
                await HttpManager.SendRequest<object>(Method.DELETE, $"/api/images/products/{productId}");
            }
            else
            {
                await HttpManager.SendRequest<object>(Method.DELETE, $"/api/images/products/{productId}/{imageName}");
            }
        }

        /// <summary>
        /// Renames the product's image at that place in its image list.
        /// </summary>
        public async Task UpdateProductImageName(string productId, int sortOrder, string name)
        {
            // The sort order travels in the path, and the body is a JSON object whose only
            // property is name.
            await HttpManager.SendRequest<object>(Method.PUT, $"/api/images/products/{productId}/{sortOrder}", new { name });
        }

        public async Task<IDictionary<string, string[]>> GetProductImageNames(IEnumerable<string> productIds)
        {
            return await HttpManager.SendRequest<Dictionary<string, string[]>>(Method.POST, "/api/images/products", productIds);
        }

        public async Task<IEnumerable<ElasticIndexedProduct>> GetProductIds(IEnumerable<string> itemCodes)
        {
            return await HttpManager.SendRequest<IEnumerable<ElasticIndexedProduct>>(Method.POST, "/api/admin/products/itemcode-multisearch", itemCodes.ToArray());
        }

        public async Task<Address> CreateAddress(Address address)
        {
            return await HttpManager.SendRequest<Address>(Method.POST, "/api/admin/addresses", address);
        }

        public async Task<(IEnumerable<Product>, IEnumerable<string>)> CreateProducts(IEnumerable<Product> products)
        {

            // Products go out in batches of at most 100; for example, 250 products make three
            // requests of 100, 100 and 50.
            var chunkSize = 100;
            var totalCounter = 0;
            // Count here and ElementAt below enumerate products again, so the sequence must give
            // the same items in the same order every time.
            var prodLength = products.Count();
            List<Product> chunk = new List<Product>(chunkSize);
            (IEnumerable<Product>, IEnumerable<string>)? result = null;
            foreach (var item in products)
            {
                // Index is the position inside the current batch (0–99), not in the whole input;
                // it is later combined with indexOffset to find the input product.
                item.Index = chunk.Count;
                chunk.Add(item);
                totalCounter++;
                // The second condition sends the last, partial batch; with empty input the loop
                // never runs and the empty pair at the end is returned.
                if (chunk.Count == chunkSize || totalCounter == prodLength)
                {

                    // The reply is asked for as a string and parsed into JObjects, so that items
                    // without an id can be kept as raw JSON text.
                    var jArr = JsonConvert.DeserializeObject<IEnumerable<JObject>>(await HttpManager.SendRequest<string>(Method.POST, "/api/admin/products", chunk, true));
                    // An item without an Index gets its position in the reply array. The Select is
                    // lazy and runs again for the failed query, but the second pass finds the key
                    // already present on the same JObjects.
                    var jArrMod = jArr.Select((y, index) =>
                    {
                        if (!y.ContainsKey("Index"))
                        {
                            y.Add("Index", new JValue((long)index));
                        }
                        return y;
                    });

                    // An item counts as created only when it has an "id" property; Where and
                    // ToList fix this batch's successes before the chunk is cleared.
                    List<Product> successful = jArrMod.Where(o => o["id"] != null).Select(o => o.ToObject<Product>(new JsonSerializer { DateFormatString = "yyyy-MM-ddTHH\\:mm\\:ss.sssZ" })).ToList();

                    // This is the count of products sent in earlier batches: for the third batch
                    // of 250 products, 250 − 50 = 200, so a reply Index of 7 maps to
                    // products[207].
                    int indexOffset = totalCounter - chunk.Count;

                    for (int i = 0; i < successful.Count(); i++)
                    {
                        try
                        {
                            // The hash comes from the input product, not from the server's copy,
                            // because the server's copy is matched back to the input through
                            // Index.
                            successful[i].Hash = products.ElementAt(indexOffset + successful.ElementAt(i).Index).GetHash();
                        }
                        catch (Exception)
                        {
                            throw;
                        }
                    }
                    // The failed texts stay a lazy query over jArr and are only built when the
                    // caller enumerates the second result.
                    var failed = jArrMod.Where(o => o["id"] == null).Select(y => y.ToString());
                    // The first batch sets the result, and each later batch is appended through
                    // Concat.
                    result = result.HasValue ?
                        (result.Value.Item1.Concat(successful), result.Value.Item2.Concat(failed)) :
                        (successful, failed);
                    // Clearing the list lets the next batch's Index values start again at 0.
                    chunk.Clear();
                }
            }
            return result ?? (Enumerable.Empty<Product>(), Enumerable.Empty<string>());
        }

        public async Task<ProductProperty> CreateProperty(ProductProperty property)
        {
            return await HttpManager.SendRequest<ProductProperty>(Method.POST, "/api/admin/product-properties", property);
        }

        public async Task<User> GetAuthenticatedUser()
        {
            return await HttpManager.SendRequest<User>(Method.GET, "/api/user");
        }

        public async Task<User> CreateUser(User user)
        {
            return await HttpManager.SendRequest<User>(Method.POST, "/api/admin/users", user);
        }

        public async Task<Sale> CreateSale(Sale sale)
        {
            return await HttpManager.SendRequest<Sale>(Method.POST, "/api/admin/sales", sale);
        }

        public async Task DeleteAddress(Address address)
        {
            // Only Id is used to build the path; the other fields of the object are not sent.
            await HttpManager.SendRequest<object>(Method.DELETE, $"/api/admin/addresses/{address.Id}");
        }

        public async Task DeleteProduct(Product product)
        {
            await HttpManager.SendRequest<object>(Method.DELETE, $"/api/admin/products/{product.Id}");
        }

        public async Task DeleteSale(Sale sale)
        {
            await HttpManager.SendRequest<object>(Method.DELETE, $"/api/admin/sales/{sale.Id}");
        }

        public async Task DeleteUser(string userId)
        {
            await HttpManager.SendRequest<object>(Method.DELETE, $"/api/admin/users/{userId}");
        }

        public async Task<IEnumerable<Order>> GetOrders()
        {
            return await HttpManager.SendRequest<IEnumerable<Order>>(Method.GET, "/api/admin/orders");
        }

        public async Task<IEnumerable<Product>> GetProducts()
        {
            return await HttpManager.SendRequest<IEnumerable<Product>>(Method.GET, "/api/admin/products");
        }

        public async Task<IEnumerable<ProductProperty>> GetProperties()
        {
            // Reads go to the public /api path here, while property writes go under /api/admin.
            return await HttpManager.SendRequest<IEnumerable<ProductProperty>>(Method.GET, "/api/product-properties");
        }

        public async Task<IEnumerable<Sale>> GetSales()
        {
            return await HttpManager.SendRequest<IEnumerable<Sale>>(Method.GET, "/api/admin/sales");
        }

        public async Task<IEnumerable<User>> GetUsers()
        {
            return await HttpManager.SendRequest<IEnumerable<User>>(Method.GET, "/api/admin/users");
        }

        public async Task<ActiveSession> Login(string email, string password)
        {
            // The credentials go as a JSON body with email and password; the returned session is
            // not stored by this method, so keeping it is up to the caller.
            return await HttpManager.SendRequest<ActiveSession>(Method.POST, "/api/login", new { email, password });
        }

        public async Task<Address> UpdateAddress(Address address)
        {
            return await HttpManager.SendRequest<Address>(Method.PUT, $"/api/admin/addresses/{address.Id}", address);
        }

        public async Task<Product> UpdateProduct(Product product)
        {
            return await HttpManager.SendRequest<Product>(Method.PUT, $"/api/admin/products/{product.Id}", product);
        }

        public async Task<Sale> UpdateSale(Sale sale)
        {
            return await HttpManager.SendRequest<Sale>(Method.PUT, $"/api/admin/sales/{sale.Id}", sale);
        }

        public async Task<User> UpdateUser(User user)
        {
            return await HttpManager.SendRequest<User>(Method.PUT, $"/api/admin/users/{user.Id}", user);
        }

        public async Task<PriceLevel> CreatePriceLevel(PriceLevel priceLevel)
        {
            return await HttpManager.SendRequest<PriceLevel>(Method.POST, "/api/admin/price-levels", priceLevel);
        }

        public async Task<IEnumerable<ProductPropertyCategory>> GetProductPropertyCategories()
        {
            return await HttpManager.SendRequest<IEnumerable<ProductPropertyCategory>>(Method.GET, "/api/property-categories");
        }

        public async Task<ProductProperty> UpdateProperty(ProductProperty property)
        {
            return await HttpManager.SendRequest<ProductProperty>(Method.PUT, $"/api/admin/product-properties/{property.Id}", property);
        }

        public async Task DeleteProperty(string propertyId)
        {
            await HttpManager.SendRequest<object>(Method.DELETE, $"/api/admin/product-properties/{propertyId}");
        }

        public async Task<IEnumerable<ProductCategory>> GetProductCategories()
        {
            return await HttpManager.SendRequest<IEnumerable<ProductCategory>>(Method.GET, "/api/product-categories/");
        }

        public async Task<PriceLevel> UpdatePriceLevel(PriceLevel priceLevel)
        {
            return await HttpManager.SendRequest<PriceLevel>(Method.PUT, $"/api/admin/price-levels/{priceLevel.Id}", priceLevel);
        }

        public async Task DeletePriceLevel(string priceLevelId)
        {
            await HttpManager.SendRequest<object>(Method.DELETE, $"/api/admin/price-levels/{priceLevelId}");
        }

        public async Task<ProductPropertyCategory> CreateProductPropertyCategories(ProductPropertyCategory ppc)
        {
            return await HttpManager.SendRequest<ProductPropertyCategory>(Method.POST, "/api/admin/property-categories", ppc);
        }

        public async Task<ProductPropertyCategory> UpdateProductPropertyCategories(ProductPropertyCategory ppc)
        {
            return await HttpManager.SendRequest<ProductPropertyCategory>(Method.PUT, $"/api/admin/property-categories/{ppc.Id}", ppc);
        }

        public async Task<ProductPropertyCategory> DeleteProductPropertyCategories(string productPropertyCategoryId)
        {
            // Unlike the other deletes, this one returns the server's reply deserialized.
            return await HttpManager.SendRequest<ProductPropertyCategory>(Method.DELETE, $"/api/admin/property-categories/{productPropertyCategoryId}");
        }

        public async Task<ProductCategory> CreateProductCategory(ProductCategory category)
        {
            return await HttpManager.SendRequest<ProductCategory>(Method.POST, "/api/admin/product-categories", category);
        }

        public async Task<ProductCategory> UpdateProductCategory(ProductCategory category)
        {
            return await HttpManager.SendRequest<ProductCategory>(Method.PUT, $"/api/admin/product-categories/{category.Id}", category);
        }

        public async Task DeleteProductCategory(ProductCategory category)
        {
            await HttpManager.SendRequest<object>(Method.DELETE, $"/api/admin/product-categories/{category.Id}");
        }

        public async Task CreateProductToSale(string saleId, IEnumerable<ProductToSale> products)
        {
            // The whole collection is sent in one request, without the batching that
            // CreateProducts uses.
            await HttpManager.SendRequest<object>(Method.POST, $"/api/admin/sales/{saleId}/products", products);
        }

        public async Task UpdateProductToSale(string saleId, string productId, double newPrice)
        {
            // The new price is sent as a JSON object whose only property is Price.
            await HttpManager.SendRequest<object>(Method.PUT, $"/api/admin/sales/{saleId}/products/{productId}", new { Price = newPrice });
        }

        public async Task DeleteProductToSale(string saleId, string productId)
        {
            // The product is removed from this sale through a path that names both ids.
            await HttpManager.SendRequest<object>(Method.DELETE, $"/api/admin/sales/{saleId}/products/{productId}");
        }
    }
}
