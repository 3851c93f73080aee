/*
 * Holds one row of a dBASE table as a plain set of properties. Every public property except
 * IsDeleted carries a DbfField attribute whose string repeats the property name, and the class
 * implements IDbfBaseEntity from Talvano.dBASE.NET. Column values are typed as string, DateTime,
 * double or Boolean. The class has no methods, initializers or checks, so it enforces no rule on
 * the values it holds.
 */
using Talvano.dBASE.NET;
using System;
using System.Runtime.InteropServices;

namespace Talvano.Webshop.Client.Models.Talvano
{
    /// <summary>
    /// ComVisible(false) hides this type from COM callers and COM type libraries, even if the
    /// assembly as a whole is marked COM-visible.
    /// </summary>
    [ComVisible(false)]
    public class Megrend : IDbfBaseEntity
    {
        [DbfField("SZAMLASZAM")]
        public string SZAMLASZAM { get; set; }

        [DbfField("VEVOKOD")]
        public string VEVOKOD { get; set; }

        [DbfField("ELADOKOD")]
        public string ELADOKOD { get; set; }

        [DbfField("SZALLAZON")]
        public string SZALLAZON { get; set; }

        /// <summary>
        /// DATUM, TELJESIT, FIZHAT and SZALLHAT are non-nullable DateTime values, so an instance
        /// can never hold null here; a newly constructed object reads DateTime.MinValue until a
        /// date is assigned.
        /// </summary>
        [DbfField("DATUM")]
        public DateTime DATUM { get; set; }

        [DbfField("FIZMOD")]
        public string FIZMOD { get; set; }

        [DbfField("TELJESIT")]
        public DateTime TELJESIT { get; set; }

        [DbfField("FIZHAT")]
        public DateTime FIZHAT { get; set; }

        /// <summary>
        /// Numeric columns use double, a binary floating-point type, so adding 0.1 and 0.2 gives
        /// 0.30000000000000004 rather than 0.3; compare totals built from these properties with a
        /// tolerance.
        /// </summary>
        [DbfField("NETTO")]
        public double NETTO { get; set; }

        [DbfField("AFA")]
        public double AFA { get; set; }

        [DbfField("ATLAGAR")]
        public double ATLAGAR { get; set; }

        /// <summary>
        /// TOROLT is a mapped column of its own and is separate from IsDeleted below; nothing in
        /// this class keeps the two in step.
        /// </summary>
        [DbfField("TOROLT")]
        public Boolean TOROLT { get; set; }

        [DbfField("MEGJEGYZ")]
        public string MEGJEGYZ { get; set; }

        [DbfField("MUNKASZAM")]
        public string MUNKASZAM { get; set; }

        [DbfField("MONOGRAM")]
        public string MONOGRAM { get; set; }

        [DbfField("BIZOMANYOS")]
        public Boolean BIZOMANYOS { get; set; }

        [DbfField("MAR_SZAMLA")]
        public Boolean MAR_SZAMLA { get; set; }

        [DbfField("ARSZINT")]
        public double ARSZINT { get; set; }

        [DbfField("ARSZKEDV")]
        public double ARSZKEDV { get; set; }

        [DbfField("EGYEDKEDV")]
        public double EGYEDKEDV { get; set; }

        [DbfField("SZLAKEDV")]
        public double SZLAKEDV { get; set; }

        [DbfField("RENDELSZAM")]
        public string RENDELSZAM { get; set; }

        [DbfField("SZALLHAT")]
        public DateTime SZALLHAT { get; set; }

        [DbfField("DISP")]
        public string DISP { get; set; }

        [DbfField("SZALLITO")]
        public string SZALLITO { get; set; }

        [DbfField("PIPA")]
        public Boolean PIPA { get; set; }

        [DbfField("NYOMTAT")]
        public Boolean NYOMTAT { get; set; }

        [DbfField("DEVNETTO")]
        public double DEVNETTO { get; set; }

        [DbfField("DEVBRUTTO")]
        public double DEVBRUTTO { get; set; }

        [DbfField("DEVAFA")]
        public double DEVAFA { get; set; }

        [DbfField("BEJELENTO")]
        public string BEJELENTO { get; set; }

        [DbfField("BEJTEL1")]
        public string BEJTEL1 { get; set; }

        [DbfField("BEJTEL2")]
        public string BEJTEL2 { get; set; }

        [DbfField("BEJTEL3")]
        public string BEJTEL3 { get; set; }

        [DbfField("BEJHIBA")]
        public string BEJHIBA { get; set; }

        [DbfField("GEPSZAM")]
        public string GEPSZAM { get; set; }

        [DbfField("UGYFELKOD")]
        public string UGYFELKOD { get; set; }

        [DbfField("ELVMUNKA")]
        public string ELVMUNKA { get; set; }

        [DbfField("MUSZERESZ")]
        public string MUSZERESZ { get; set; }

        [DbfField("SZAMLALO1")]
        public double SZAMLALO1 { get; set; }

        [DbfField("SZAMLALO2")]
        public double SZAMLALO2 { get; set; }

        [DbfField("DIJTETEL1")]
        public double DIJTETEL1 { get; set; }

        [DbfField("DIJTETEL2")]
        public double DIJTETEL2 { get; set; }

        [DbfField("RSZAMLALO1")]
        public double RSZAMLALO1 { get; set; }

        [DbfField("RSZAMLALO2")]
        public double RSZAMLALO2 { get; set; }

        [DbfField("ARFOLYAM")]
        public double ARFOLYAM { get; set; }

        [DbfField("VALUTANEM")]
        public string VALUTANEM { get; set; }

        [DbfField("DEV")]
        public Boolean DEV { get; set; }

        [DbfField("PARITAS")]
        public string PARITAS { get; set; }

        /// <summary>
        /// IsDeleted is the only property with no DbfField attribute, so no column name is attached
        /// to it here; it is false on a new instance and changes only when assigned.
        /// </summary>
        public bool IsDeleted { get; set; }
    }
}
