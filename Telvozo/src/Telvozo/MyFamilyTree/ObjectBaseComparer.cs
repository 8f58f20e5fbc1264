using System;
using System.Collections.Generic;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// Base of the comparers that tell whether two records hold the same data. The record id takes
    /// part only when CheckId is set; otherwise two copies of a record under different ids are
    /// equal.
    /// </summary>
    public abstract class ObjectBaseComparer<T> : IEqualityComparer<T>
    {
        public bool CheckId { get; set; }

        public abstract bool Equals(T a, T b);

        public abstract int GetHashCode(T a);

        /// <summary>
        /// True when ids are not checked, or when both records have the same id (ordinal).
        /// </summary>
        protected bool IsIdEqual(T a, T b)
        {
            if (!CheckId)
            {
                return true;
            }
            return string.Equals((a as ObjectBase)?.Id, (b as ObjectBase)?.Id, StringComparison.Ordinal);
        }

        /// <summary>
        /// The seed the field hashes are folded into: the FNV offset, with the id folded in when ids
        /// are checked, so records equal under IsIdEqual start alike.
        /// </summary>
        protected int GetIdHashCode(T a)
        {
            int hash = FNVHash.Offset;
            if (CheckId)
            {
                string id = (a as ObjectBase)?.Id;
                FNVHash.Hash(ref hash, id == null ? 0 : StringComparer.Ordinal.GetHashCode(id));
            }
            return hash;
        }

        /// <summary>Folds the id into a hash the caller has seeded, when ids are checked.</summary>
        protected void GetIdHashCode(T a, ref int hash)
        {
            if (CheckId)
            {
                string id = (a as ObjectBase)?.Id;
                FNVHash.Hash(ref hash, id == null ? 0 : StringComparer.Ordinal.GetHashCode(id));
            }
        }
    }
}
