/*
 * Named price level defined by a percentage together with a PriceCalculationBase value;
 * MessagePack keys are the property names.
 */
using MessagePack;
using Newtonsoft.Json;
using System.Runtime.InteropServices;

namespace Talvano.Webshop.Client.Models.Miroza
{
    [ComVisible(false)]
    [MessagePackObject(true)]
    public class PriceLevel
        : Base
    {
        public PriceCalculationBase PriceCalculationBase { get; set; }
        public double Percentage { get; set; }
        public string Name { get; set; }
    }
}
