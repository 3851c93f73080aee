/*
 * Turns a webshop Order into a Megrend header, one Megrm line per kept detail and one Rakmozg
 * movement per line. Lines are built first, and both the movements and the header totals are read
 * from them, so all three agree on which details were kept.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Talvano.Webshop.Client.Models.Miroza;
using Talvano.Webshop.Client.Models.Talvano;

namespace Talvano.Webshop.Client.Models.Converters
{
    public static class MegrendConverter
    {
        /// <summary>
        /// An order as the ERP's order header, order lines and stock movements. userIds maps
        /// webshop user ids to customer codes, productIds webshop product ids to item numbers.
        /// </summary>
        public static (Megrend, IEnumerable<Megrm>, IEnumerable<Rakmozg>) FromOrder(Order order, Dictionary<string, string> userIds, Dictionary<string, int> productIds)
        {
            // Reference, or Id when Reference is null, is the document number for the header, the
            // lines and the movements.
            var number = order.Reference ?? order.Id;
            // No user id, or one missing from userIds, leaves the customer code null.
            var customer = order.UserId != null && userIds.TryGetValue(order.UserId, out var code) ? code : null;
            // Details without a product id, or absent from productIds, are dropped silently, which
            // also keeps productIds[d.ProductId] below from throwing.
            var details = (order.Detail ?? Enumerable.Empty<OrderDetail>())
                .Where(d => d.ProductId != null && productIds.ContainsKey(d.ProductId))
                .ToList();

            var lines = details.Select(d =>
            {
                // A null Product gives rate 0, so the line's net price equals its gross unit
                // price.
                var vatRate = d.Product?.VatRate ?? 0;
                return new Megrm
                {
                    AZONOSITO = number,
                    ARUKOD = productIds[d.ProductId],
                    MEGNEVEZES = d.Product?.Name,
                    CIKKSZAM = d.Product?.ItemCode,
                    MENNYISEG = d.Quantity,
                    RMENNYISEG = d.Quantity,
                    ELADBRUTTO = d.UnitPrice,
                    ELADNETTO = Math.Round(d.UnitPrice / (1 + vatRate / 100), 2),
                    AFAKULCS = vatRate,
                    DATUM = order.CreatedAt,
                    SZOVEG = d.Remarks,
                };
            }).ToList();

            var movements = lines.Select(l => new Rakmozg
            {
                ARUKOD = l.ARUKOD,
                DATUM = order.CreatedAt,
                BIZONYLAT = number,
                AZONOSITO = customer,
                MEGNEVEZES = l.MEGNEVEZES,
                CIKKSZAM = l.CIKKSZAM,
                MEGRMENNY = l.MENNYISEG,
                ELADAR = l.ELADNETTO,
            }).ToList();

            // NETTO sums net price times quantity and AFA sums the gross-net difference times
            // quantity, so each line's rounded net price carries into both; no kept lines give
            // zero totals.
            var header = new Megrend
            {
                SZAMLASZAM = number,
                RENDELSZAM = number,
                VEVOKOD = customer,
                DATUM = order.CreatedAt,
                FIZMOD = order.PaymentMethod.ToString(),
                NETTO = lines.Sum(l => l.ELADNETTO * l.MENNYISEG),
                AFA = lines.Sum(l => (l.ELADBRUTTO - l.ELADNETTO) * l.MENNYISEG),
                MEGJEGYZ = order.Remarks,
            };

            return (header, lines, movements);
        }
    }
}
