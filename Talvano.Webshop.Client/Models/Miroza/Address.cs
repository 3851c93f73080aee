/*
 * Address record owned by a user; the User object is dropped from both MessagePack and JSON, while
 * UserId is dropped only from MessagePack, which keys the remaining properties by name.
 */
using MessagePack;
using Newtonsoft.Json;
using System.Runtime.InteropServices;

namespace Talvano.Webshop.Client.Models.Miroza
{
    [ComVisible(false)]
    [MessagePackObject(true)]
    public class Address
        : Base
    {
        [IgnoreMember, JsonIgnore]
        public User User { get; set; }
        [IgnoreMember]
        public string UserId { get; set; }
        public string Name { get; set; }
        public string PostalCode { get; set; }
        public string Settlement { get; set; }
        public string Country { get; set; }
        public string State { get; set; }
        public string Detail { get; set; }
    }
}
