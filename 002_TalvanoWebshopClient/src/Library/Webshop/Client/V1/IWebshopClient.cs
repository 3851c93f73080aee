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
        HttpManager HttpManager { get; }

        Task<bool> IsAvailable(string url = "");
        Task UploadProductImages(string productId, IEnumerable<string> imagePaths);
        Task DeleteProductImages(string productId, string imageName);
        Task UpdateProductImageName(string productId, int sortOrder, string name);
        Task<IDictionary<string, string[]>> GetProductImageNames(IEnumerable<string> productIds);
        Task<IEnumerable<ElasticIndexedProduct>> GetProductIds(IEnumerable<string> itemCodes);
        Task<Address> CreateAddress(Address address);
        Task<(IEnumerable<Product>, IEnumerable<string>)> CreateProducts(IEnumerable<Product> products);
        Task<ProductProperty> CreateProperty(ProductProperty property);
        Task<User> GetAuthenticatedUser();
        Task<User> CreateUser(User user);
        Task<Sale> CreateSale(Sale sale);
        Task DeleteAddress(Address address);
        Task DeleteProduct(Product product);
        Task DeleteSale(Sale sale);
        Task DeleteUser(string userId);
        Task<IEnumerable<Order>> GetOrders();
        Task<IEnumerable<Product>> GetProducts();
        Task<IEnumerable<ProductProperty>> GetProperties();
        Task<IEnumerable<Sale>> GetSales();
        Task<IEnumerable<User>> GetUsers();
        Task<ActiveSession> Login(string email, string password);
        Task<Address> UpdateAddress(Address address);
        Task<Product> UpdateProduct(Product product);
        Task<Sale> UpdateSale(Sale sale);
        Task<User> UpdateUser(User user);
        Task<PriceLevel> CreatePriceLevel(PriceLevel priceLevel);
        Task<IEnumerable<ProductPropertyCategory>> GetProductPropertyCategories();
        Task<ProductProperty> UpdateProperty(ProductProperty property);
        Task DeleteProperty(string propertyId);
        Task<IEnumerable<ProductCategory>> GetProductCategories();
        Task<PriceLevel> UpdatePriceLevel(PriceLevel priceLevel);
        Task DeletePriceLevel(string priceLevelId);
        Task<ProductPropertyCategory> CreateProductPropertyCategories(ProductPropertyCategory ppc);
        Task<ProductPropertyCategory> UpdateProductPropertyCategories(ProductPropertyCategory ppc);
        Task<ProductPropertyCategory> DeleteProductPropertyCategories(string productPropertyCategoryId);
        Task<ProductCategory> CreateProductCategory(ProductCategory category);
        Task<ProductCategory> UpdateProductCategory(ProductCategory category);
        Task DeleteProductCategory(ProductCategory category);
        Task CreateProductToSale(string saleId, IEnumerable<ProductToSale> products);
        Task UpdateProductToSale(string saleId, string productId, double newPrice);
        Task DeleteProductToSale(string saleId, string productId);
    }
}
