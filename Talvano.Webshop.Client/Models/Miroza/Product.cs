/*
 * Catalog product with descriptions, item code, several price figures, VAT rate, stock status,
 * property values and the id of its active sale, serialized to MessagePack with property names as
 * keys.
 */
using MessagePack;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Talvano.Webshop.Client.Models.Miroza
{
    [ComVisible(false)]
    [MessagePackObject(true)]
    public class Product
        : Base
    {
        public string Name { get; set; }
        public string CategoryId { get; set; }
        public string Description { get; set; }
        public string ShortDescription { get; set; }
        public string ItemCode { get; set; }
        public double PurchasePrice { get; set; }
        public double ListPrice { get; set; }
        public double MeanPrice { get; set; }
        public double VatRate { get; set; }
        public InventoryStatus InventoryStatus { get; set; }
        public IEnumerable<ProductToProperty> Properties { get; set; }

        public string ActiveSaleId { get; set; }
        /// <summary>
        /// Index is left out of MessagePack output but kept in JSON.
        /// </summary>
        [IgnoreMember]
        public int Index { get; set; }

        public double Score { get; set; }
        /// <summary>
        /// Hash is left out of both JSON and MessagePack, so a value stored here never feeds into
        /// the bytes that GetHash hashes.
        /// </summary>
        [IgnoreMember, JsonIgnore]
        public string Hash { get; set; }

        public double GrossPrice { get; set; }
        public double NetPrice { get; set; }
        public double OriginalGrossPrice { get; set; }
        public double OriginalNetPrice { get; set; }
    }
}
