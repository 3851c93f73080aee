/*
 * Mirrors rows of another dBASE table in the same form as Megrend: each property except IsDeleted
 * carries a DbfField attribute whose string repeats the property name, and the class has no
 * behaviour of its own. Several column names also appear on Megrend, including MUNKASZAM,
 * SZALLHAT, MAR_SZAMLA and MONOGRAM, but this class holds no reference to it.
 */
using Talvano.dBASE.NET;
using System;
using System.Runtime.InteropServices;

namespace Talvano.Webshop.Client.Models.Talvano
{
    [ComVisible(false)]
    public class Megrm : IDbfBaseEntity
    {
        [DbfField("AZONOSITO")]
        public string AZONOSITO { get; set; }

        [DbfField("SZALLITO")]
        public string SZALLITO { get; set; }

        /// <summary>
        /// ARUKOD is typed double here, as on Rakmozg, so matching the two compares numbers: 12 and
        /// 12.0 are equal, and a double cannot keep leading zeros.
        /// </summary>
        [DbfField("ARUKOD")]
        public double ARUKOD { get; set; }

        [DbfField("RMENNYISEG")]
        public double RMENNYISEG { get; set; }

        [DbfField("MENNYISEG")]
        public double MENNYISEG { get; set; }

        [DbfField("ELADNETTO")]
        public double ELADNETTO { get; set; }

        [DbfField("ELADBRUTTO")]
        public double ELADBRUTTO { get; set; }

        [DbfField("ATLAGAR")]
        public double ATLAGAR { get; set; }

        [DbfField("AJANLOTT")]
        public double AJANLOTT { get; set; }

        /// <summary>
        /// DATUM, FIZHAT and SZALLHAT cannot be null because DateTime is a value type, so an unset
        /// instance reads DateTime.MinValue.
        /// </summary>
        [DbfField("DATUM")]
        public DateTime DATUM { get; set; }

        [DbfField("FIZHAT")]
        public DateTime FIZHAT { get; set; }

        [DbfField("AFAKULCS")]
        public double AFAKULCS { get; set; }

        [DbfField("DBF")]
        public double DBF { get; set; }

        [DbfField("MUNKASZAM")]
        public string MUNKASZAM { get; set; }

        [DbfField("MEGNEVEZES")]
        public string MEGNEVEZES { get; set; }

        [DbfField("MERTEKE")]
        public string MERTEKE { get; set; }

        [DbfField("CIKKSZAM")]
        public string CIKKSZAM { get; set; }

        [DbfField("DISP")]
        public string DISP { get; set; }

        [DbfField("SZOVEG")]
        public string SZOVEG { get; set; }

        [DbfField("NETTOLISTA")]
        public double NETTOLISTA { get; set; }

        [DbfField("KEDV123")]
        public double KEDV123 { get; set; }

        [DbfField("DEVNETTO")]
        public double DEVNETTO { get; set; }

        [DbfField("DEVBRUTTO")]
        public double DEVBRUTTO { get; set; }

        [DbfField("RMERTEKE")]
        public string RMERTEKE { get; set; }

        [DbfField("MAR_SZAMLA")]
        public Boolean MAR_SZAMLA { get; set; }

        [DbfField("KISZMENNYI")]
        public double KISZMENNYI { get; set; }

        [DbfField("KISZERELES")]
        public string KISZERELES { get; set; }

        [DbfField("SZALLHAT")]
        public DateTime SZALLHAT { get; set; }

        [DbfField("MINBIZSZAM")]
        public string MINBIZSZAM { get; set; }

        [DbfField("MONOGRAM")]
        public string MONOGRAM { get; set; }

        [DbfField("JAVIDO")]
        public double JAVIDO { get; set; }

        /// <summary>
        /// Unlike the attributed properties, IsDeleted names no column, and it starts as false on a
        /// new instance.
        /// </summary>
        public bool IsDeleted { get; set; }
    }
}
