/*
 * Enumerations shared by the models. None sets explicit numbers, so each member's value is its
 * position counting from zero, and reordering members changes those values.
 */
namespace Talvano.Webshop.Client.Models.Miroza
{
    public enum PaymentMethod { Cash, Transfer, CashOnDelivery, Card }

    public enum PricingType { Net, Gross }

    public enum RoundingPolicy { None, ToOne, ToFive, ToTen }

    public enum ShippingType { PersonalPickup, HomeDelivery }

    public enum InventoryStatus { InStock, OutOfStock }

    /// <summary>
    /// Which of the product's prices a price level multiplies.
    /// </summary>
    public enum PriceCalculationBase { PurchasePrice, ListPrice, MeanPrice }

    /// <summary>
    /// Members are lower case, with @ letting the keyword string be a name, so ToString gives
    /// string, number and boolean.
    /// </summary>
    public enum PropertyType { @string, number, boolean }

    public enum Permission { ReadProducts, WriteProducts, ReadOrders, WriteOrders, ManageUsers }

    public enum OrderStatus { New, Processing, Shipped, Completed, Cancelled }

    public enum PaymentStatus { Pending, Paid, Failed }
}
