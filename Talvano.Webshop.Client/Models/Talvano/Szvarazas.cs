/*
 * Maps one row of a dBASE table onto a plain object. Each property with a DbfFieldAttribute is
 * bound to the column named in that attribute. The type implements IDbfBaseEntity, so it can be
 * used wherever that interface is expected.
 */
using Talvano.dBASE.NET;
namespace Talvano.Webshop.Client.Models.Talvano
{
    /// <summary>
    /// Hides the type from COM clients. The columns below are two strings, then three bool columns,
    /// each followed by a double column.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public class Szvarazas : IDbfBaseEntity
    {
        /// <summary>
        /// SZALLVEV
        /// </summary>
        [DbfFieldAttribute("SZALLVEV")]
        public string SZALLVEV { get; set; }

        /// <summary>
        /// SZALLAZON
        /// </summary>
        [DbfFieldAttribute("SZALLAZON")]
        public string SZALLAZON { get; set; }

        /// <summary>
        /// BESZERZES
        /// </summary>
        [DbfFieldAttribute("BESZERZES")]
        public bool BESZERZES { get; set; }

        /// <summary>
        /// BESZARSZOR
        /// </summary>
        [DbfFieldAttribute("BESZARSZOR")]
        public double BESZARSZOR { get; set; }

        /// <summary>
        /// ELADAR
        /// </summary>
        [DbfFieldAttribute("ELADAR")]
        public bool ELADAR { get; set; }

        /// <summary>
        /// ELADSZORZO
        /// </summary>
        [DbfFieldAttribute("ELADSZORZO")]
        public double ELADSZORZO { get; set; }

        /// <summary>
        /// ATLAGAR
        /// </summary>
        [DbfFieldAttribute("ATLAGAR")]
        public bool ATLAGAR { get; set; }

        /// <summary>
        /// ATLAGARSZO
        /// </summary>
        [DbfFieldAttribute("ATLAGARSZO")]
        public double ATLAGARSZO { get; set; }
        /// <summary>
        /// Has no DbfFieldAttribute, so unlike the properties above it is not bound to a column by
        /// name.
        /// </summary>
        public bool IsDeleted { get; set; }
    }
}
