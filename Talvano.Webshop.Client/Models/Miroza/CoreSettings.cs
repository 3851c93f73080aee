/*
 * Shop-wide settings: registration switch, allowed payment and shipping methods, currency,
 * optional free-shipping threshold, pricing and rounding choices, and a map from element names to
 * whether each one is required.
 */
using System.Collections.Generic;

namespace Talvano.Webshop.Client.Models.Miroza
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class CoreSettings
    {
        public bool RegistrationEnabled { get; set; }
        public IEnumerable<PaymentMethod> PaymentMethods { get; set; }
        public string Currency { get; set; }
        public double? FreeShippingAbove { get; set; }
        public PricingType PriceType { get; set; }
        public bool DeliveryServicesEnabled { get; set; }
        public RoundingPolicy RoundingPolicy { get; set; }
        public IDictionary<string, bool> RequiredElements { get; set; }
        public IEnumerable<ShippingType> ShippingMethods { get; set; }
    }
}
