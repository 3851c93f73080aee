/*
 * Unit tests of the converters between the Talvano record types and the webshop models, run
 * without any server.
 */
using Talvano.Webshop.Client.Models.Converters;
using Talvano.Webshop.Client.Models.Miroza;
using Talvano.Webshop.Client.Models.Talvano;

namespace Talvano.Webshop.Client.Tests
{
    public class ConverterTests
    {
        [Fact]
        public void BlankBarcodeGivesNoBarcodeProperty()
        {
            // An empty VONALKOD gives null as the second item of FromAru's result.
            Assert.Null(AruConverter.FromAru(new Aru { SORSZAM = 1, VONALKOD = "" }).Item2);
        }

        [Fact]
        public void GeneratedPasswordIsLeftOutOfTheUserHash()
        {
            var szallvev = new Szallvev { AZONOSITO = "V0001", NEV1 = "Kovács", EMAIL = "info@kovacs.hu" };
            // The same record is converted twice; the passwords differ, so a new one is generated
            // on each call.
            var first = SzallvevConverter.FromSzallvev(szallvev);
            var second = SzallvevConverter.FromSzallvev(szallvev);
            Assert.NotEqual(first.Password, second.Password);
            // The generated password must not change the hash, or every sync would update every user.
            Assert.Equal(first.GetHash(), second.GetHash());
        }

        [Fact]
        public void OrderLinesOfUnknownProductsAreDropped()
        {
            var order = new Order
            {
                Id = "77", Reference = "WS-2024-0077", UserId = "5", CreatedAt = new DateTime(2024, 5, 6),
                Detail = new[]
                {
                    new OrderDetail { ProductId = "10", Quantity = 2, UnitPrice = 1270, Product = new Product { Name = "Kalapács", VatRate = 27 } },
                    new OrderDetail { ProductId = "99", Quantity = 1, UnitPrice = 5 },
                },
            };

            // The maps send user id 5 to V0001 and product id 10 to 1042. Product 99 has no entry,
            // so its line gives neither an order line nor a movement, leaving one of each, both
            // with ARUKOD 1042.
            var (_, lines, movements) = MegrendConverter.FromOrder(order,
                new Dictionary<string, string> { ["5"] = "V0001" }, new Dictionary<string, int> { ["10"] = 1042 });

            Assert.Equal(1042, Assert.Single(lines).ARUKOD);
            Assert.Equal(1042, Assert.Single(movements).ARUKOD);
        }
    }
}
