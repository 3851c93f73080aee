using Talvano.Webshop.Client.Models.Converters;
using Talvano.Webshop.Client.Models.Miroza;
using Talvano.Webshop.Client.Models.Talvano;

namespace Talvano.Webshop.Client.Tests
{
    public class ConverterTests
    {
        [Fact]
        public void AruBecomesProductWithItsFourPropertyValues()
        {
            var aru = new Aru
            {
                SORSZAM = 1042, MEGNEVEZES = "Csavarhúzó PH2", DESCRIPT = "Kétkomponensű nyél", CIKKSZAM = "CS-PH2",
                BESZAR = 800, ELADAR = 1200, BELADAR = 1524, ATLAGAR = 850, AFAKULCS = 27, MENNYISEG = 0,
                VONALKOD = "5998765432101", NETTOSULY = 0.12, BRUTTOSULY = 0.15,
            };

            var (product, barcode, code, net, gross) = AruConverter.FromAru(aru);

            Assert.Equal("Csavarhúzó PH2", product.Name);
            Assert.Equal("CS-PH2", product.ItemCode);
            Assert.Equal(1200, product.ListPrice);
            Assert.Equal(1524, product.GrossPrice);
            Assert.Equal(27, product.VatRate);
            Assert.Equal(InventoryStatus.OutOfStock, product.InventoryStatus);
            Assert.IsType<List<ProductToProperty>>(product.Properties);
            Assert.Equal("5998765432101", barcode.Value);
            Assert.Equal("1042", code.Value);
            Assert.Equal("0.12", net.Value);
            Assert.Equal("0.15", gross.Value);
            Assert.Null(AruConverter.FromAru(new Aru { SORSZAM = 1, VONALKOD = "" }).Item2);
        }

        [Fact]
        public void CustomerRowsBecomeUserAddressCategoryAndPriceLevel()
        {
            var szallvev = new Szallvev { AZONOSITO = "V0001", NEV1 = "Kovács", NEV2 = "Kft.", EMAIL = " info@kovacs.hu ", TELEFON = "06-1-234-5678", ADOSZAM = "12345678-2-42" };
            var first = SzallvevConverter.FromSzallvev(szallvev);
            var second = SzallvevConverter.FromSzallvev(szallvev);
            Assert.Equal("Kovács Kft.", first.Name);
            Assert.Equal("info@kovacs.hu", first.Email);
            Assert.Equal("06-1-234-5678", first.PhoneNumber);
            Assert.Equal("V0001", first.Szallvev);
            Assert.Equal(12, first.Password.Length);
            Assert.NotEqual(first.Password, second.Password);
            // The generated password must not change the hash, or every sync would update every user.
            Assert.Equal(first.GetHash(), second.GetHash());

            var address = SzallcimConverter.FromSzallcim(new Szallcim
            {
                NEV1 = "Kovács Kft.", IRSZAM = "1117", VAROS = "Budapest", UTCA = "Irinyi József u.", HAZSZAM = "4-20", EMELET = "2", ORSZAG = "HU", MEGYE = "Pest",
            });
            Assert.Equal("1117", address.PostalCode);
            Assert.Equal("Budapest", address.Settlement);
            Assert.Equal("Irinyi József u. 4-20 2", address.Detail);

            Assert.Equal("Kéziszerszámok", CsaladConverter.FromCsalad(new Csalad { CSALKOD = 3, CSALNEV = "Kéziszerszámok" }).Name);

            var level = SzvArazasConverter.FromSzvArazas(new Szvarazas { SZALLVEV = "V0001", ATLAGAR = true, ATLAGARSZO = 1.15, ELADSZORZO = 0.9 });
            Assert.Equal(PriceCalculationBase.MeanPrice, level.PriceCalculationBase);
            Assert.Equal(115, level.Percentage, 6);
            Assert.Equal(PriceCalculationBase.ListPrice, SzvArazasConverter.FromSzvArazas(new Szvarazas { ELADAR = true, ELADSZORZO = 0.9 }).PriceCalculationBase);
        }

        [Fact]
        public void OrderBecomesHeaderLinesAndStockMovements()
        {
            var order = new Order
            {
                Id = "77", Reference = "WS-2024-0077", UserId = "5", CreatedAt = new DateTime(2024, 5, 6), PaymentMethod = PaymentMethod.Transfer, Remarks = "Délután",
                Detail = new[]
                {
                    new OrderDetail { ProductId = "10", Quantity = 2, UnitPrice = 1270, Product = new Product { Name = "Kalapács", VatRate = 27 } },
                    new OrderDetail { ProductId = "99", Quantity = 1, UnitPrice = 5 },
                },
            };

            var (header, lines, movements) = MegrendConverter.FromOrder(order,
                new Dictionary<string, string> { ["5"] = "V0001" }, new Dictionary<string, int> { ["10"] = 1042 });

            Assert.Equal("WS-2024-0077", header.SZAMLASZAM);
            Assert.Equal("V0001", header.VEVOKOD);
            Assert.Equal(new DateTime(2024, 5, 6), header.DATUM);
            Assert.Equal(2000, header.NETTO);
            Assert.Equal(540, header.AFA, 6);
            var line = Assert.Single(lines);
            Assert.Equal(1042, line.ARUKOD);
            Assert.Equal(2, line.MENNYISEG);
            Assert.Equal(1000, line.ELADNETTO);
            var movement = Assert.Single(movements);
            Assert.Equal(1042, movement.ARUKOD);
            Assert.Equal(2, movement.MEGRMENNY);
            Assert.Equal("WS-2024-0077", movement.BIZONYLAT);
        }
    }
}
