/*
 * Category tree node: ParentId points up and Children holds the nodes below, so the tree can be
 * walked either way.
 */
using MessagePack;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Talvano.Webshop.Client.Models.Miroza
{
    [ComVisible(false)]
    [MessagePackObject(true)]
    public class ProductCategory
        : Base
    {
        public string ParentId { get; set; }
        public IEnumerable<ProductCategory> Children { get; set; }
        public string Name { get; set; }
    }
}
