/*
 * Treats CustomUniqueId values as equal by their Id and Type strings, and hashes those same two
 * fields, so the values can key hash-based collections.
 */
namespace Telvozo.MyFamilyTree {
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    internal class CustomUniqueIdComparer<T> : IEqualityComparer<T> where T : CustomUniqueId
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Equals(T a, T b)
        {
            // Both arguments must be non-null because their fields are read directly, and the
            // result is true only when Id and Type each pass the check.
            return StringExtensions.EqualsOrBothEmpty(a.Id, b.Id, false) && StringExtensions.EqualsOrBothEmpty(a.Type, b.Type, false);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetHashCode(T a)
        {
            // Null and empty strings both give 0, so they hash alike.
            int id = string.IsNullOrEmpty(a.Id) ? 0 : a.Id.GetHashCode();
            int type = string.IsNullOrEmpty(a.Type) ? 0 : a.Type.GetHashCode();
            int hash = (int)FNVHash.Offset;
            FNVHash.dse(ref hash, id);
            FNVHash.dse(ref hash, type);
            return hash;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CustomUniqueIdComparer()
        {
            cJxwT5Abi5ieaPFhYb.VGBw0HDkD6ecRxNgrT.aesi();
        }
    }
}
