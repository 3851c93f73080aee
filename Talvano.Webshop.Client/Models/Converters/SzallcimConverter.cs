/*
 * Builds a webshop Address from a Szallcim row. Name and street parts are merged by Join, which
 * skips blank pieces and trims the rest, so missing fields leave no double spaces.
 */
using System.Linq;
using Talvano.Webshop.Client.Models.Miroza;
using Talvano.Webshop.Client.Models.Talvano;

namespace Talvano.Webshop.Client.Models.Converters
{
    public static class SzallcimConverter
    {
        /// <summary>
        /// The user id is set by the caller.
        /// </summary>
        public static Address FromSzallcim(Szallcim szallcim)
        {
            return new Address
            {
                Name = Join(szallcim.NEV1, szallcim.NEV2),
                PostalCode = szallcim.IRSZAM,
                Settlement = szallcim.VAROS,
                Country = szallcim.ORSZAG,
                State = szallcim.MEGYE,
                Detail = Join(szallcim.UTCA, szallcim.HAZSZAM, szallcim.EPULET, szallcim.LEPCSOHAZ, szallcim.EMELET, szallcim.AJTO),
            };
        }

        internal static string Join(params string[] parts)
        {
            // Example: Join(" Main ", null, "12") gives "Main 12"; when every part is blank the
            // result is an empty string.
            return string.Join(" ", parts.Where(p => !string.IsNullOrWhiteSpace(p)).Select(p => p.Trim()));
        }
    }
}
