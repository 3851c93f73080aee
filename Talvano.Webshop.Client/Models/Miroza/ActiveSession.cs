/*
 * Carries a session token, its hash and its User.
 */
using System.Runtime.InteropServices;

namespace Talvano.Webshop.Client.Models.Miroza
{
    /// <summary>
    /// Keeps this type hidden from COM.
    /// </summary>
    [ComVisible(false)]
    public class ActiveSession
    {
        public string Token { get; set; }
        public string TokenHash { get; set; }
        public User User { get; set; }
    }
}
