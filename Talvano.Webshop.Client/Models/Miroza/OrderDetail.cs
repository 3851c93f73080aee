/*
 * One order line that links an order and a product, with the quantity and unit price stored on the
 * line itself, plus free-text remarks.
 */
using MessagePack;

namespace Talvano.Webshop.Client.Models.Miroza
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class OrderDetail
        : Base
    {
        public Order Order { get; set; }
        public string OrderId { get; set; }
        public Product Product { get; set; }
        public string ProductId { get; set; }
        public int Quantity { get; set; }
        public double UnitPrice { get; set; }
        public string Remarks { get; set; }
    }
}
