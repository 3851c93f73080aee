/*
 * Property definitions with a type, a default value and a highlight flag, grouped into named
 * property categories.
 */
using MessagePack;
using Newtonsoft.Json;
using System.Runtime.InteropServices;

namespace Talvano.Webshop.Client.Models.Miroza
{
    [ComVisible(false)]
    [MessagePackObject(true)]
    public class ProductProperty
        : Base
    {
        public string Name { get; set; }
        public PropertyType PropertyType { get; set; }
        public string DefaultValue { get; set; }
        public bool Highlighted { get; set; }

        /// <summary>
        /// The category object is dropped from JSON and MessagePack, so only PropertyCategoryId is
        /// serialized.
        /// </summary>
        [IgnoreMember, JsonIgnore]
        public ProductPropertyCategory PropertyCategory { get; set; }
        public string PropertyCategoryId { get; set; }
    }

    [ComVisible(false)]
    public class ProductPropertyCategory
        : Base
    {
        public string Name { get; set; }
    }
}
