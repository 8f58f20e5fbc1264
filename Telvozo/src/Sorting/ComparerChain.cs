using System;
using System.Collections.Generic;

namespace Sorting
{
    /// <summary>
    /// Compares two objects by each comparison in turn; the first one that finds them different
    /// decides, and objects equal under all of them compare equal.
    /// </summary>
    /// <typeparam name="T">The type of the objects compared.</typeparam>
    internal class ComparerChain<T> : IComparer<T>
    {
        private readonly Comparison<T>[] comparisons;

        public ComparerChain(Comparison<T>[] comparisons)
        {
            this.comparisons = comparisons;
        }

        public int Compare(T x, T y)
        {
            foreach (Comparison<T> comparison in comparisons)
            {
                int result = comparison(x, y);
                if (result != 0)
                    return result;
            }
            return 0;
        }
    }
}
