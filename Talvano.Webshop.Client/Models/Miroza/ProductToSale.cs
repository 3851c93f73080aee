/*
 * Link placing a product in a sale with an optional price; the Product and Sale objects are never
 * serialized, and SaleId is kept only in JSON.
 */
using MessagePack;
using Newtonsoft.Json;
using System.Runtime.InteropServices;

namespace Talvano.Webshop.Client.Models.Miroza
{
    [ComVisible(false)]
    public class ProductToSale
        : Base
    {
        [IgnoreMember, JsonIgnore]
        public Product Product { get; set; }
        public string ProductId { get; set; }
        [IgnoreMember, JsonIgnore]
        public Sale Sale { get; set; }
        [IgnoreMember]
        public string SaleId { get; set; }
        public double? Price { get; set; }
    }
}
