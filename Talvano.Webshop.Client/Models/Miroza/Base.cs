/*
 * Common base for the shop models that holds identity and timestamps and computes a content hash:
 * the object is serialized contractlessly with MessagePack, hashed with SHA-256 and written out as
 * 64 uppercase hex digits.
 */
using MessagePack;
using MessagePack.Resolvers;
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography;

namespace Talvano.Webshop.Client.Models.Miroza
{
    [ComVisible(false)]
    public abstract class Base
    {
        /// <summary>
        /// Id and the timestamps carry IgnoreMember, so they stay out of the hashed bytes.
        /// </summary>
        [IgnoreMember]
        public string Id { get; set; }
        [IgnoreMember]
        public DateTime CreatedAt { get; set; }
        [IgnoreMember]
        public DateTime UpdatedAt { get; set; }
        [IgnoreMember]
        public DateTime? DeletedAt { get; set; }

        [IgnoreMember]
        private Lazy<SHA256> _hasher = new Lazy<SHA256>(() => SHA256.Create());

        public string GetHash()
        {
            var bytes = MessagePackSerializer.Typeless.Serialize(this, ContractlessStandardResolver.Options);
            return string.Join("", _hasher.Value.ComputeHash(bytes).Select(b => b.ToString("X2")));
        }
    }
}
