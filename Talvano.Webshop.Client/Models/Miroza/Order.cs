/*
 * Order header holding the customer, invoice name and phone, shipping and billing addresses,
 * payment and shipping choice, delivery service, statuses, remarks and order lines. Related
 * records appear both as objects and as their id strings, and each Detail line points back to its
 * order through OrderDetail.Order.
 */
using MessagePack;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Talvano.Webshop.Client.Models.Miroza
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class Order
        : Base
    {
        public User User { get; set; }
        public string UserId { get; set; }
        public string NameOnInvoice { get; set; }
        public string PhoneNumber { get; set; }
        public Address ShippingAddress { get; set; }
        public string ShippingAddressId { get; set; }
        public Address BillingAddress { get; set; }
        public string BillingAddressId { get; set; }

        public PaymentMethod PaymentMethod { get; set; }
        /// <summary>
        /// ShippingMethod is nullable, unlike PaymentMethod.
        /// </summary>
        public ShippingType? ShippingMethod { get; set; }
        public DeliveryService DeliveryService { get; set; }
        public string DeliveryServiceId { get; set; }
        public OrderStatus Status { get; set; }
        public PaymentStatus PaymentStatus { get; set; }
        public string Remarks { get; set; }
        public IEnumerable<OrderDetail> Detail { get; set; }
        public string Reference { get; set; }
    }
}
