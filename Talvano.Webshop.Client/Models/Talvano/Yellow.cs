/*
 * Maps one dBASE row holding a double ARUKOD, a TOL/IG date pair, two doubles and a bool, and adds
 * GetKey, which folds the two dates into one long.
 */
using System;
using Talvano.dBASE.NET;
namespace Talvano.Webshop.Client.Models.Talvano
{
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public class Yellow : IDbfBaseEntity
    {
        /// <summary>
        /// ARUKOD
        /// </summary>
        [DbfFieldAttribute("ARUKOD")]
        public double ARUKOD { get; set; }

        /// <summary>
        /// TOL
        /// </summary>
        [DbfFieldAttribute("TOL")]
        public DateTime TOL { get; set; }

        /// <summary>
        /// IG
        /// </summary>
        [DbfFieldAttribute("IG")]
        public DateTime IG { get; set; }

        /// <summary>
        /// ELADNETTO
        /// </summary>
        [DbfFieldAttribute("ELADNETTO")]
        public double ELADNETTO { get; set; }

        /// <summary>
        /// ELADBRUTTO
        /// </summary>
        [DbfFieldAttribute("ELADBRUTTO")]
        public double ELADBRUTTO { get; set; }

        /// <summary>
        /// LOGIKAI
        /// </summary>
        [DbfFieldAttribute("LOGIKAI")]
        public bool LOGIKAI { get; set; }
        public bool IsDeleted { get; set; }
        public long GetKey()
        {
            // Adds the Unix seconds of TOL and IG. The offset comes from each DateTime's Kind:
            // zero for Utc, otherwise the local offset. Example: Utc 1970-01-02 and 1970-01-03
            // give 86400 + 172800 = 259200, and swapping the two gives the same key.
            return new DateTimeOffset(TOL).ToUnixTimeSeconds() + new DateTimeOffset(IG).ToUnixTimeSeconds();
        }

    }
}
