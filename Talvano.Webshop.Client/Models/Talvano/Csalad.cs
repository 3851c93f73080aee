/*
 * Maps one dBASE record onto a plain object: five properties are bound to columns by DbfField
 * attributes, and CSALKOD and SORSZAM share name and double type with Aru.
 */
namespace Talvano.Webshop.Client.Models.Talvano
{
    using global::Talvano.dBASE.NET;
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public class Csalad : IDbfBaseEntity
    {
		[DbfField("CSALKOD")]
        public double CSALKOD { get; set; }

		[DbfField("CSALNEV")]
        public string CSALNEV { get; set; }

		[DbfField("KTCSK")]
        public string KTCSK { get; set; }

		[DbfField("PREFIX")]
        public string PREFIX { get; set; }

		[DbfField("SORSZAM")]
        public double SORSZAM { get; set; }

        public bool IsDeleted { get; set; }
    }
}
