/*
 * Maps one dBASE row of two string and two double columns, binding each attributed property to the
 * column its DbfFieldAttribute names.
 */
using Talvano.dBASE.NET;
namespace Talvano.Webshop.Client.Models.Talvano
{
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public class Vonalkod : IDbfBaseEntity
    {
        /// <summary>
        /// VONALKOD
        /// </summary>
        [DbfFieldAttribute("VONALKOD")]
        public string VONALKOD { get; set; }

        /// <summary>
        /// ARUKOD
        /// </summary>
        [DbfFieldAttribute("ARUKOD")]
        public double ARUKOD { get; set; }

        /// <summary>
        /// VONALKOD2
        /// </summary>
        [DbfFieldAttribute("VONALKOD2")]
        public string VONALKOD2 { get; set; }

        /// <summary>
        /// SZORZO
        /// </summary>
        [DbfFieldAttribute("SZORZO")]
        public double SZORZO { get; set; }
        /// <summary>
        /// Carries no DbfFieldAttribute, so unlike the four columns it is not bound to a named
        /// column.
        /// </summary>
        public bool IsDeleted { get; set; }
    }
}
