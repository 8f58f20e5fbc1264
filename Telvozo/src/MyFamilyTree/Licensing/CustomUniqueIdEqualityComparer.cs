/*
 * Treats two CustomUniqueId values as equal when both their Id and Type strings match under
 * TextExtensions.AreEqual, and builds the hash from those two strings alone.
 */
using System.Collections.Generic;
using Telvozo.MyFamilyTree;

namespace MyFamilyTree.Licensing
{
    internal class CustomUniqueIdEqualityComparer : IEqualityComparer<CustomUniqueId>
    {
        public bool Equals(CustomUniqueId ident, CustomUniqueId col)
        {
            if (ident == null || col == null) return false;

            if (!Messages.TextExtensions.AreEqual(ident.Id, col.Id, false)) return false;
            if (!Messages.TextExtensions.AreEqual(ident.Type, col.Type, false)) return false;

            return true;
        }

        public int GetHashCode(CustomUniqueId res)
        {
            var idHash = string.IsNullOrEmpty(res.Id) ? 0 : res.Id.GetHashCode();
            var typeHash = string.IsNullOrEmpty(res.Type) ? 0 : res.Type.GetHashCode();

            // XOR ignores which field came first, so Id "x" with Type "y" hashes the same as Id
            // "y" with Type "x".
            var ret = 0;
            ret = ret ^ idHash;
            ret = ret ^ typeHash;

            return ret;
        }
    }
}
