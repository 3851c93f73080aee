/*
 * Renames a product image on the webshop, picked by product id and by the 0-based sortOrder that
 * ImageService numbers per product.
 */
using System;
using System.Threading.Tasks;
using Talvano.Webshop.Client.Library.Webshop.Client.V1;

namespace MIROZA.UI.Services
{
    public class WebshopGateway
    {
        private readonly Func<IWebshopClient> _client;

        public WebshopGateway(Func<IWebshopClient> client)
        {
            _client = client;
        }

        public Task UpdateProductImageNameAsync(string productId, int sortOrder, string name)
        {
            return _client().UpdateProductImageName(productId, sortOrder, name);
        }
    }
}
