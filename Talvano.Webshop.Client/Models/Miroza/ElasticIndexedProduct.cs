/*
 * Flat product documents for a search index: the category name is copied next to its id, sale ids
 * are a plain list, and properties carry their name and value inline rather than as references.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Talvano.Webshop.Client.Models.Miroza
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ElasticIndexedProduct
    {
        public string Id { get; set; }
        public string ItemCode { get; set; }
        public string CategoryId { get; set; }
        public string CategoryName { get; set; }
        public IEnumerable<string> SaleIds { get; set; }
        public string Name { get; set; }
        public string _NameKw { get; set; }
        public IEnumerable<ElasticIndexedProperty> Properties { get; set; }
        /// <summary>
        /// Price is a float here, while Product keeps its prices as double.
        /// </summary>
        public float Price { get; set; }
    }

    [System.Runtime.InteropServices.ComVisible(false)]
    public class ElasticIndexedProperty
    {
        public string Id { get; set; }
        public string Value { get; set; }
        public string Name { get; set; }
    }
}
