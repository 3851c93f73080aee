using Talvano.Webshop.Client.Models.Miroza;
using Talvano.Webshop.Client.Models.Talvano;

namespace Talvano.Webshop.Client.Models.Converters
{
    public static class SzvArazasConverter
    {
        /// <summary>
        /// A customer's price level: the price it is based on (purchase, list or mean price, as
        /// the row's flag says) and its multiplier as a percentage.
        /// </summary>
        public static PriceLevel FromSzvArazas(Szvarazas arazas)
        {
            var level = new PriceLevel { Name = arazas.SZALLVEV };
            if (arazas.BESZERZES)
            {
                level.PriceCalculationBase = PriceCalculationBase.PurchasePrice;
                level.Percentage = arazas.BESZARSZOR * 100;
            }
            else if (arazas.ATLAGAR)
            {
                level.PriceCalculationBase = PriceCalculationBase.MeanPrice;
                level.Percentage = arazas.ATLAGARSZO * 100;
            }
            else
            {
                level.PriceCalculationBase = PriceCalculationBase.ListPrice;
                level.Percentage = arazas.ELADSZORZO * 100;
            }
            return level;
        }
    }
}
