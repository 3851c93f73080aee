/*
 * Named role with a description, its permissions, and flags marking it as a guest, default, super
 * or system role.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Talvano.Webshop.Client.Models.Miroza
{
    [ComVisible(false)]
    public class Role
        : Base
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public IEnumerable<Permission> Permissions { get; set; }
        public bool IsGuestRole { get; set; }
        public bool IsDefaultRole { get; set; }
        public bool IsSuperRole { get; set; }
        public bool IsSystemRole { get; set; }
    }
}
