using MessagePack;
using Newtonsoft.Json;
using System.Runtime.InteropServices;

namespace Talvano.Webshop.Client.Models.Miroza
{
    [ComVisible(false)]
    [MessagePackObject(true)]
    public class User
        : Base
    {
        public string Name { get; set; }
        public string Email { get; set; }
        /// <summary>
        /// Generated anew for each new user, so it is kept out of GetHash.
        /// </summary>
        [IgnoreMember]
        public string Password { get; set; }
        public string PhoneNumber { get; set; }
        public string TaxNumber { get; set; }
        /// <summary>
        /// The ERP's customer code (AZONOSITO) the user was made from; not sent to the webshop.
        /// </summary>
        [JsonIgnore]
        public string Szallvev { get; set; }
    }
}
