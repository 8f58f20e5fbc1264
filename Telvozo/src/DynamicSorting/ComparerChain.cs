using System;
using System.Collections;
using System.Collections.Generic;

namespace DynamicSorting
{
    /// <summary>
    /// Compares two objects by a chain of comparisons: the first one that tells them apart decides;
    /// when none does, they sort alike.
    /// </summary>
    /// <typeparam name="T">The type of the objects compared.</typeparam>
    internal class ComparerChain<T> : IComparer<T>, IComparer
    {
        private readonly Comparison<T>[] comparisons;

        public ComparerChain(Comparison<T>[] comparisons)
        {
            this.comparisons = comparisons ?? throw new ArgumentNullException(nameof(comparisons));
        }

        public int Compare(T x, T y)
        {
            foreach (Comparison<T> comparison in this.comparisons)
            {
                int result = comparison(x, y);
                if (result != 0)
                {
                    return result;
                }
            }
            return 0;
        }

        int IComparer.Compare(object x, object y)
        {
            return Compare((T)x, (T)y);
        }
    }
}
