/*
 * Null-tolerant loops over dictionaries and sequences, lazy filters that split timeline events by
 * a numeric range, and an array rotation returned through an out parameter.
 */
using Telvozo.MyFamilyTree;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Telvozo.Extensions
{
    internal static class CollectionExtensions
    {
        internal static void ForEachKey<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, Action<TKey> action)
        {
            if (dictionary != null)
                foreach (var key in dictionary.Keys)
                    if (action != null)
                        action(key);
        }
        internal static void ForEachValue<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, Action<TValue> action)
        {
            if (dictionary != null)
                foreach (var value in dictionary.Values)
                    if (action != null)
                        action(value);
        }
        internal static void ForEach<T>(this IEnumerable<T> items, Action<T> action)
        {
            // Only the sequence is checked here, so a null action throws on the first item.
            if (items != null)
                foreach (var item in items)
                    action(item);
        }
        internal static IEnumerable<TimelineEvent> FilterByRange(this IEnumerable<TimelineEvent> events, double from, double to)
            => from e in events where e.InRange(@from, to) select e;
        /// <summary>
        /// The complement of FilterByRange; both are deferred and rerun InRange on each
        /// enumeration.
        /// </summary>
        internal static IEnumerable<TimelineEvent> FilterOutsideRange(this IEnumerable<TimelineEvent> events, double from, double to)
            => from e in events where !e.InRange(@from, to) select e;
        internal static void RotateArray<T>(this object source, int shift, out T[] result)
        {
            // A null source or zero shift yields null rather than a copy; an empty array yields an
            // empty result.
            if (source != null && shift != 0)
            {
                int l = ((Array)source).Length; result = new T[l];
                if (shift < 0)
                {
                    // A negative shift rotates left: shift -1 with length 4 becomes 5, so
                    // result[0] is source[1].
                    shift = -shift + l;
                    for (int k = 0; k < l; ++k)
                        result[k] = ((T[])source)[(k + shift) % l];
                }
                else
                {
                    // A positive shift rotates right: shift 1 with length 4 puts source[3] in
                    // result[0].
                    for (int k = 0; k < l; ++k)
                        result[(k + shift) % l] = ((T[])source)[k];
                }
            }
            else
                result = null;
        }
    }
}
