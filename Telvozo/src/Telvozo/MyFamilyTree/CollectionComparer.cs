using System.Collections.Generic;
using System.Linq;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// Compares two lists of records with the item comparer set in Comparer. Two lists are equal
    /// when they hold the same items as often, in any order; a null list counts as empty.
    /// </summary>
    public class CollectionComparer<T> : IEqualityComparer<IEnumerable<T>>
    {
        public IEqualityComparer<T> Comparer { get; set; }

        public bool Equals(IEnumerable<T> a, IEnumerable<T> b)
        {
            List<T> first = a?.ToList() ?? new List<T>();
            List<T> second = b?.ToList() ?? new List<T>();
            if (first.Count != second.Count)
            {
                return false;
            }
            IEqualityComparer<T> comparer = GetItemComparer();
            // Each item of the first list takes one equal, not yet taken item of the second.
            bool[] taken = new bool[second.Count];
            foreach (T item in first)
            {
                int match = -1;
                for (int i = 0; i < second.Count; i++)
                {
                    if (!taken[i] && AreEqual(comparer, item, second[i]))
                    {
                        match = i;
                        break;
                    }
                }
                if (match < 0)
                {
                    return false;
                }
                taken[match] = true;
            }
            return true;
        }

        /// <summary>
        /// The item hashes are sorted before they are folded, so the order of the items does not
        /// change the hash, as it does not change equality.
        /// </summary>
        public int GetHashCode(IEnumerable<T> a)
        {
            int hash = FNVHash.Offset;
            if (a == null)
            {
                return hash;
            }
            IEqualityComparer<T> comparer = GetItemComparer();
            foreach (int itemHash in a.Select(item => item == null ? 0 : comparer.GetHashCode(item)).OrderBy(h => h))
            {
                FNVHash.Hash(ref hash, itemHash);
            }
            return hash;
        }

        private IEqualityComparer<T> GetItemComparer()
        {
            return Comparer ?? EqualityComparer<T>.Default;
        }

        private static bool AreEqual(IEqualityComparer<T> comparer, T x, T y)
        {
            if (x == null || y == null)
            {
                return x == null && y == null;
            }
            return comparer.Equals(x, y);
        }
    }
}
