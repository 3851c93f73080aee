using System.Collections.Generic;
using System.Globalization;
using Talvano.Webshop.Client.Models.Miroza;
using Talvano.Webshop.Client.Models.Talvano;

namespace Talvano.Webshop.Client.Models.Converters
{
    public static class AruConverter
    {
        /// <summary>
        /// The product and its four property values: barcode (null when the item has none),
        /// product code (SORSZAM as text, FoxClient's key of the item), net and gross weight. The
        /// property ids are set by the caller.
        /// </summary>
        public static (Product, ProductToProperty, ProductToProperty, ProductToProperty, ProductToProperty) FromAru(Aru aru)
        {
            var product = new Product
            {
                Name = aru.MEGNEVEZES,
                Description = aru.DESCRIPT,
                ItemCode = aru.CIKKSZAM,
                PurchasePrice = aru.BESZAR,
                ListPrice = aru.ELADAR,
                MeanPrice = aru.ATLAGAR,
                VatRate = aru.AFAKULCS,
                NetPrice = aru.ELADAR,
                GrossPrice = aru.BELADAR,
                InventoryStatus = aru.MENNYISEG > 0 ? InventoryStatus.InStock : InventoryStatus.OutOfStock,
                Properties = new List<ProductToProperty>(),
            };

            var barcode = string.IsNullOrWhiteSpace(aru.VONALKOD) ? null : new ProductToProperty { Value = aru.VONALKOD };
            var productCode = new ProductToProperty { Value = aru.SORSZAM.ToString() };
            var netWeight = new ProductToProperty { Value = aru.NETTOSULY.ToString(CultureInfo.InvariantCulture) };
            var grossWeight = new ProductToProperty { Value = aru.BRUTTOSULY.ToString(CultureInfo.InvariantCulture) };

            return (product, barcode, productCode, netWeight, grossWeight);
        }
    }
}
