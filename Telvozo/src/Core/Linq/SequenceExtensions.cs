using System;
using System.Collections.Generic;
using System.Linq;

namespace Core.Linq
{
    /// <summary>
    /// Miscellaneous algorithms that don't appear to fit elsewhere.
    /// </summary>
    internal static class SequenceExtensions
    {
        /// <summary>
        /// Divide a sequence into a roughly equal number of partitions.
        /// </summary>
        /// <returns>A partitioned sequence of sequences, with an approximately equal number of items distributed to each partition.</returns>
        /// <typeparam name="T">The type of items in the original sequence.</typeparam>
        internal static IEnumerable<IEnumerable<T>> Partition<T>(this IEnumerable<T> source, int parts)
        {
            int i = 0;
            // Items are dealt round-robin by a counter that advances during grouping. For example,
            // 7 items into 3 parts give {0,3,6}, {1,4} and {2,5}. Fewer items than parts give
            // fewer groups, and zero parts throws DivideByZeroException on enumeration. The
            // counter is never reset, so enumerating again can shift which part an item lands in.
            return from part in from item in source group item by i++ % parts select part.AsEnumerable();
        }

        internal static IEnumerable<T> OrderByName<T>(this IEnumerable<T> source, Func<T, string> selector)
        {
            // A null selector gives every item a null key.
            return (source as IList<T> ?? source.ToList()).OrderBy(i => selector?.Invoke(i), Telvozo.MyFamilyTree.StringComparers.GetComparer());
        }

        /// <summary>
        /// Returns the elements of a sequence whose keys have not appeared before.
        /// </summary>
        internal static IEnumerable<TSource> DistinctBy<TSource, TKey>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector)
        {
            // The first element with each key is kept, and later ones are skipped lazily.
            var recorded = new HashSet<TKey>();
            foreach (TSource i in source)
                if (recorded.Add(keySelector(i)))
                    yield return i;
        }

        /// <summary>
        /// Determines whether a sequence intersects a specified sequence.
        /// </summary>
        internal static bool Overlaps<T>(this IEnumerable<T> source, IEnumerable<T> other)
        {
            return source.Intersect(other).Any();
        }

        /// <summary>
        /// check old table contains all new elements
        /// </summary>
        internal static bool ContainsAll<T>(this IEnumerable<T> source, IEnumerable<T> other)
        {
            // Duplicates are ignored, and an empty other always gives true.
            return !other.Except(source).Any();
        }

        /// <summary>
        /// Splits the sequence into consecutive lists.
        /// </summary>
        /// <param name="source">The sequence to split.</param>
        /// <param name="maxPartitionSize">The maximum partition size.</param>
        /// <returns>Lists that are each equal to, or smaller than, maxPartitionSize.</returns>
        internal static IEnumerable<List<T>> SplitIntoChunks<T>(this IEnumerable<T> source, int maxPartitionSize)
        {
            var partitions = new List<List<T>>();
            var itemsToSplit = source.ToList();

            // An empty source still yields one empty list.
            if (itemsToSplit.Count <= maxPartitionSize)
                partitions.Add(itemsToSplit);
            else
            {
                int index = 0;
                int remaining = itemsToSplit.Count;
                int remainder;
                while (index < remaining)
                {
                    // The last chunk takes whatever is left. For example, 10 items with size 4
                    // give 4, 4 and 2.
                    remainder = index + maxPartitionSize > remaining ? remaining - index : maxPartitionSize;
                    partitions.Add(itemsToSplit.GetRange(index, remainder));
                    index += remainder;
                }
            }

            return partitions;
        }
    }
}
