/*
 * Holds one row of a dBASE table made up mostly of text columns, in the same form as the other
 * entity classes. DbfField attributes name each column with the property's own name, and IsDeleted
 * is left without an attribute. The SZALLAZON column name also appears on Megrend, and AZONOSITO
 * appears on Megrm and Rakmozg, but these classes hold no references to one another.
 */
using Talvano.dBASE.NET;
using System;
using System.Runtime.InteropServices;

namespace Talvano.Webshop.Client.Models.Talvano
{
    [ComVisible(false)]
    public class Szallcim : IDbfBaseEntity
    {
        [DbfField("AZONOSITO")]
        public string AZONOSITO { get; set; }

        [DbfField("SZALLAZON")]
        public string SZALLAZON { get; set; }

        [DbfField("NEV1")]
        public string NEV1 { get; set; }

        [DbfField("NEV2")]
        public string NEV2 { get; set; }

        [DbfField("VAROS")]
        public string VAROS { get; set; }

        [DbfField("UTCA")]
        public string UTCA { get; set; }

        [DbfField("HAZSZAM")]
        public string HAZSZAM { get; set; }

        /// <summary>
        /// IRSZAM, TELEFON, FAX and MOBIL are strings rather than numbers, so leading zeros and
        /// spacing are kept exactly as stored.
        /// </summary>
        [DbfField("IRSZAM")]
        public string IRSZAM { get; set; }

        [DbfField("TELEFON")]
        public string TELEFON { get; set; }

        [DbfField("FAX")]
        public string FAX { get; set; }

        [DbfField("MOBIL")]
        public string MOBIL { get; set; }

        [DbfField("UGYINTEZO")]
        public string UGYINTEZO { get; set; }

        [DbfField("EMAIL")]
        public string EMAIL { get; set; }

        [DbfField("INTERNET")]
        public string INTERNET { get; set; }

        [DbfField("UZLETKOTO")]
        public string UZLETKOTO { get; set; }

        [DbfField("SWIFT")]
        public string SWIFT { get; set; }

        [DbfField("JARAT")]
        public string JARAT { get; set; }

        [DbfField("JOVENG")]
        public string JOVENG { get; set; }

        /// <summary>
        /// KEDV1 and DEVARSZINT are the only numeric columns here, and ARNELKUL and LEVELEZESI are
        /// the only Boolean ones; every other mapped property is a string that stays null on a new
        /// instance until it is assigned.
        /// </summary>
        [DbfField("KEDV1")]
        public double KEDV1 { get; set; }

        [DbfField("ARNELKUL")]
        public Boolean ARNELKUL { get; set; }

        [DbfField("LEVELEZESI")]
        public Boolean LEVELEZESI { get; set; }

        [DbfField("DEVARSZINT")]
        public double DEVARSZINT { get; set; }

        [DbfField("MUKENG")]
        public string MUKENG { get; set; }

        [DbfField("EPULET")]
        public string EPULET { get; set; }

        [DbfField("LEPCSOHAZ")]
        public string LEPCSOHAZ { get; set; }

        [DbfField("EMELET")]
        public string EMELET { get; set; }

        [DbfField("AJTO")]
        public string AJTO { get; set; }

        [DbfField("KTJELLEG")]
        public string KTJELLEG { get; set; }

        [DbfField("ORSZAG")]
        public string ORSZAG { get; set; }

        [DbfField("MEGYE")]
        public string MEGYE { get; set; }

        public bool IsDeleted { get; set; }
    }
}
