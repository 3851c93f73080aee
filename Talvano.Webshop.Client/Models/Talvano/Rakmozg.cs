/*
 * Represents one row of the widest of these dBASE tables and follows the same
 * attribute-per-property pattern as the other entity classes. Each property except IsDeleted names
 * its column through DbfField, using a string equal to the property name. The class only carries
 * values and does no reading, writing or checking itself. Its AZONOSITO, ARUKOD and CIKKSZAM
 * column names also occur on Megrm.
 */
using Talvano.dBASE.NET;
using System;
using System.Runtime.InteropServices;

namespace Talvano.Webshop.Client.Models.Talvano
{
    /// <summary>
    /// As on the other entities, ComVisible(false) keeps this type hidden from COM interop.
    /// </summary>
    [ComVisible(false)]
    public class Rakmozg : IDbfBaseEntity
    {
        [DbfField("RAKTAR")]
        public double RAKTAR { get; set; }

        [DbfField("ARUKOD")]
        public double ARUKOD { get; set; }

        [DbfField("DATUM")]
        public DateTime DATUM { get; set; }

        [DbfField("BIZONYLAT")]
        public string BIZONYLAT { get; set; }

        [DbfField("MENNYISEG")]
        public double MENNYISEG { get; set; }

        [DbfField("BIZMENNY")]
        public double BIZMENNY { get; set; }

        [DbfField("MEGRMENNY")]
        public double MEGRMENNY { get; set; }

        [DbfField("BESZAR")]
        public double BESZAR { get; set; }

        [DbfField("ATLAGAR")]
        public double ATLAGAR { get; set; }

        [DbfField("AZONOSITO")]
        public string AZONOSITO { get; set; }

        [DbfField("ELADAR")]
        public double ELADAR { get; set; }

        [DbfField("USD")]
        public double USD { get; set; }

        [DbfField("BELADAR")]
        public double BELADAR { get; set; }

        [DbfField("MEGNEVEZES")]
        public string MEGNEVEZES { get; set; }

        [DbfField("NYOMTAT")]
        public Boolean NYOMTAT { get; set; }

        [DbfField("MUNKASZAM")]
        public string MUNKASZAM { get; set; }

        [DbfField("BEVJEGY")]
        public double BEVJEGY { get; set; }

        [DbfField("MOZGASKOD")]
        public string MOZGASKOD { get; set; }

        [DbfField("DISP")]
        public string DISP { get; set; }

        /// <summary>
        /// ARFOLYAM sits beside DEVBESZAR, DEVNETTO and DEVBRUTTO, but no property here derives one
        /// value from another, so any converted figure must be computed and assigned explicitly.
        /// </summary>
        [DbfField("ARFOLYAM")]
        public double ARFOLYAM { get; set; }

        [DbfField("DEVBESZAR")]
        public double DEVBESZAR { get; set; }

        [DbfField("CIKKSZAM")]
        public string CIKKSZAM { get; set; }

        [DbfField("MELOSZAM")]
        public string MELOSZAM { get; set; }

        [DbfField("KOTEGSZAM")]
        public string KOTEGSZAM { get; set; }

        [DbfField("GYR_SZAM")]
        public string GYR_SZAM { get; set; }

        [DbfField("GYARTMANY")]
        public double GYARTMANY { get; set; }

        [DbfField("ARRES")]
        public double ARRES { get; set; }

        /// <summary>
        /// BRUTTO, TARA and NETTO are three separate stored doubles, and the class does not compute
        /// NETTO from the other two. Setting BRUTTO to 120 and TARA to 20 leaves NETTO unchanged
        /// rather than making it 100, so code that changes one value must set the related ones
        /// itself.
        /// </summary>
        [DbfField("BRUTTO")]
        public double BRUTTO { get; set; }

        [DbfField("TARA")]
        public double TARA { get; set; }

        [DbfField("NETTO")]
        public double NETTO { get; set; }

        [DbfField("TERULET")]
        public string TERULET { get; set; }

        [DbfField("SZALLITO")]
        public string SZALLITO { get; set; }

        [DbfField("RENDSZAM")]
        public string RENDSZAM { get; set; }

        [DbfField("MERLEGJEGY")]
        public Boolean MERLEGJEGY { get; set; }

        [DbfField("JOGCIM")]
        public string JOGCIM { get; set; }

        [DbfField("KISZMENNYI")]
        public double KISZMENNYI { get; set; }

        [DbfField("KISZERELES")]
        public string KISZERELES { get; set; }

        [DbfField("EKO")]
        public string EKO { get; set; }

        [DbfField("TKO")]
        public string TKO { get; set; }

        [DbfField("MINBIZSZAM")]
        public string MINBIZSZAM { get; set; }

        [DbfField("DEVNETTO")]
        public double DEVNETTO { get; set; }

        [DbfField("DEVBRUTTO")]
        public double DEVBRUTTO { get; set; }

        [DbfField("GYARISZAM")]
        public string GYARISZAM { get; set; }

        /// <summary>
        /// LEJARAT is a non-nullable DateTime like DATUM, so an instance cannot mark it as absent
        /// with null; an unset value reads as DateTime.MinValue.
        /// </summary>
        [DbfField("LEJARAT")]
        public DateTime LEJARAT { get; set; }

        [DbfField("SAJAT")]
        public Boolean SAJAT { get; set; }

        [DbfField("SZDATA")]
        public double SZDATA { get; set; }

        [DbfField("BIZM")]
        public double BIZM { get; set; }

        [DbfField("MONOGRAM")]
        public string MONOGRAM { get; set; }

        [DbfField("FELADVA")]
        public Boolean FELADVA { get; set; }

        [DbfField("SZALLKTG")]
        public double SZALLKTG { get; set; }

        [DbfField("DSZALLKTG")]
        public double DSZALLKTG { get; set; }

        [DbfField("MEGJEGYZES")]
        public string MEGJEGYZES { get; set; }

        [DbfField("JOGSZAMLA")]
        public string JOGSZAMLA { get; set; }

        [DbfField("ZAROLVA")]
        public Boolean ZAROLVA { get; set; }

        [DbfField("JAVIDO")]
        public double JAVIDO { get; set; }

        [DbfField("BESZARTNE")]
        public Boolean BESZARTNE { get; set; }

        /// <summary>
        /// SZOVEG, SZOVEG2 and SZOVEG3 are independent string columns with no initializer, so each
        /// can be null on a new instance.
        /// </summary>
        [DbfField("SZOVEG")]
        public string SZOVEG { get; set; }

        [DbfField("SZOVEG2")]
        public string SZOVEG2 { get; set; }

        [DbfField("SZOVEG3")]
        public string SZOVEG3 { get; set; }

        [DbfField("ZARADEKOLT")]
        public double ZARADEKOLT { get; set; }

        [DbfField("CASHFLOWHO")]
        public double CASHFLOWHO { get; set; }

        [DbfField("KTDFT")]
        public double KTDFT { get; set; }

        [DbfField("KTDKG")]
        public double KTDKG { get; set; }

        [DbfField("KTDNAVKOD")]
        public string KTDNAVKOD { get; set; }

        [DbfField("KTDSAJAT")]
        public Boolean KTDSAJAT { get; set; }

        [DbfField("KTD_ATVALL")]
        public double KTD_ATVALL { get; set; }

        /// <summary>
        /// IsDeleted has no DbfField attribute and is independent of the mapped Boolean columns
        /// such as ZAROLVA and FELADVA.
        /// </summary>
        public bool IsDeleted { get; set; }
    }
}
