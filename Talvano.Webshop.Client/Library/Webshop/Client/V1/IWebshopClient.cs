/*
 * Lists the async admin API calls on the webshop. The UI services each take an implementation
 * through a Func and call the factory again for every request.
 */
using Talvano.Webshop.Client.Library.Utils;
using Talvano.Webshop.Client.Models.Miroza;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Talvano.Webshop.Client.Library.Webshop.Client.V1
{
    /// <summary>
    /// The webshop admin API calls that FoxClient and the image uploader make.
    /// </summary>
    public interface IWebshopClient
    {
        /// <summary>
        /// Lets callers send a raw request, as ProductService.GetByIdAsync does; it catches
        /// HttpException from this and reads its Status and Content.
        /// </summary>
        HttpManager HttpManager { get; }

        /// <summary>
        /// ImageService passes one local file path per call.
        /// </summary>
        Task UploadProductImages(string productId, IEnumerable<string> imagePaths);
        /// <summary>
        /// Images are named by file name; ImageService passes Image.OriginalName.
        /// </summary>
        Task DeleteProductImages(string productId, string imageName);
        Task UpdateProductImageName(string productId, int sortOrder, string name);
        /// <summary>
        /// ImageService asks for one code and keeps only the result whose ItemCode matches exactly;
        /// with no match, the upload throws before anything is sent.
        /// </summary>
        Task<IEnumerable<ElasticIndexedProduct>> GetProductIds(IEnumerable<string> itemCodes);
        Task<Address> CreateAddress(Address address);
        Task<(IEnumerable<Product>, IEnumerable<string>)> CreateProducts(IEnumerable<Product> products);
        Task<ProductProperty> CreateProperty(ProductProperty property);
        Task<User> CreateUser(User user);
        Task<Sale> CreateSale(Sale sale);
        Task DeleteAddress(Address address);
        Task DeleteProduct(Product product);
        Task DeleteSale(Sale sale);
        Task<IEnumerable<Order>> GetOrders();
        Task<IEnumerable<ProductProperty>> GetProperties();
        /// <summary>
        /// AuthService returns this session unchanged, and WebshopCredentials stores it as
        /// ConfigManager's RefreshToken.
        /// </summary>
        Task<ActiveSession> Login(string email, string password);
        Task<Address> UpdateAddress(Address address);
        Task<Product> UpdateProduct(Product product);
        Task<User> UpdateUser(User user);
        Task<PriceLevel> CreatePriceLevel(PriceLevel priceLevel);
        Task<IEnumerable<ProductPropertyCategory>> GetProductPropertyCategories();
        Task<PriceLevel> UpdatePriceLevel(PriceLevel priceLevel);
        Task<ProductPropertyCategory> CreateProductPropertyCategories(ProductPropertyCategory ppc);
        Task<ProductCategory> CreateProductCategory(ProductCategory category);
        Task<ProductCategory> UpdateProductCategory(ProductCategory category);
        Task DeleteProductCategory(ProductCategory category);
        Task CreateProductToSale(string saleId, IEnumerable<ProductToSale> products);
        Task UpdateProductToSale(string saleId, string productId, double newPrice);
        Task DeleteProductToSale(string saleId, string productId);
    }
}
