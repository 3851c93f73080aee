using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RestSharp;
using Talvano.Webshop.Client.Library.Models;
using Talvano.Webshop.Client.Library.Webshop.Client.V1;
using Talvano.Webshop.Client.Models.Miroza;

namespace MIROZA.UI.Services
{
    public class ProductService
    {
        private readonly Func<IWebshopClient> _client;

        public ProductService(Func<IWebshopClient> client)
        {
            _client = client;
        }

        public Task<IEnumerable<ElasticIndexedProduct>> GetAllByItemCodesAsync(IEnumerable<string> itemCodes)
        {
            return _client().GetProductIds(itemCodes);
        }

        /// <summary>
        /// The product's JSON as the server answers it, a "not found" included; null when the call
        /// is refused (no valid login, wrong API key) or fails.
        /// </summary>
        public async Task<string> GetByIdAsync(string id)
        {
            try
            {
                return await _client().HttpManager.SendRequest<string>(Method.GET, $"/api/admin/products/{id}", null, true);
            }
            catch (HttpException e) when (e.Status == System.Net.HttpStatusCode.NotFound)
            {
                return e.Content;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
