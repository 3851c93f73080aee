/*
 * Builds a ProductCategory from a Csalad row, copying only CSALNEV into Name; everything else
 * keeps its defaults.
 */
using Talvano.Webshop.Client.Models.Miroza;
using Talvano.Webshop.Client.Models.Talvano;

namespace Talvano.Webshop.Client.Models.Converters
{
    public static class CsaladConverter
    {
        public static ProductCategory FromCsalad(Csalad csalad)
        {
            return new ProductCategory { Name = csalad.CSALNEV };
        }
    }
}
