/*
 * Named delivery option with its fee, plus the identity and hashing inherited from Base.
 */
using System.Runtime.InteropServices;

namespace Talvano.Webshop.Client.Models.Miroza
{
    [ComVisible(false)]
    public class DeliveryService
        : Base
    {
        public double Fee { get; set; }
        public string Name { get; set; }
    }
}
