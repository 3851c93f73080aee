using MessagePack;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Talvano.Webshop.Client.Models.Miroza
{
    [ComVisible(false)]
    public class Sale
        : Base
    {
        public string Name { get; set; }
        public DateTime From { get; set; }
        public DateTime To { get; set; }
        public IEnumerable<ProductToSale> Products { get; set; }

        /// <summary>
        /// The same key as Yellow.GetKey for the same dates, so a stored sale is found again from
        /// the ERP's rows.
        /// </summary>
        public long GetKey()
        {
            return new DateTimeOffset(From).ToUnixTimeSeconds() + new DateTimeOffset(To).ToUnixTimeSeconds();
        }
    }
}
