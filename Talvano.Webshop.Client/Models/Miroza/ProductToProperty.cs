/*
 * Link giving a product its value for one property; the Property object is not serialized, only
 * ProductId and PropertyId are.
 */
using MessagePack;
using Newtonsoft.Json;
using System.Runtime.InteropServices;

namespace Talvano.Webshop.Client.Models.Miroza
{
    [ComVisible(false)]
    [MessagePackObject(true)]
    public class ProductToProperty
        : Base
    {
        [IgnoreMember, JsonIgnore]
        public ProductProperty Property { get; set; }
        public string ProductId { get; set; }
        public string PropertyId { get; set; }
        public string Value { get; set; }
    }
}
