/*
 * Builds a webshop User from a Szallvev row. It joins the two name parts, trims the e-mail,
 * prefers the mobile number over the landline and keeps the row's AZONOSITO.
 */
using System.Security.Cryptography;
using Talvano.Webshop.Client.Models.Miroza;
using Talvano.Webshop.Client.Models.Talvano;

namespace Talvano.Webshop.Client.Models.Converters
{
    public static class SzallvevConverter
    {
        /// <summary>
        /// Alphabet for generated passwords; easily confused characters such as l, I, O, 0 and 1
        /// are left out.
        /// </summary>
        private const string PasswordChars = "abcdefghijkmnopqrstuvwxyzABCDEFGHJKLMNPQRSTUVWXYZ23456789";

        /// <summary>
        /// The user with a newly generated password, which FoxClient hands to the new user.
        /// </summary>
        public static User FromSzallvev(Szallvev szallvev)
        {
            // RandomNumberGenerator.GetString draws 12 characters uniformly from the alphabet
            // using a cryptographic source.
            return new User
            {
                Name = SzallcimConverter.Join(szallvev.NEV1, szallvev.NEV2),
                Email = szallvev.EMAIL?.Trim(),
                PhoneNumber = string.IsNullOrWhiteSpace(szallvev.MOBIL) ? szallvev.TELEFON : szallvev.MOBIL,
                TaxNumber = szallvev.ADOSZAM,
                Szallvev = szallvev.AZONOSITO,
                Password = RandomNumberGenerator.GetString(PasswordChars, 12),
            };
        }
    }
}
