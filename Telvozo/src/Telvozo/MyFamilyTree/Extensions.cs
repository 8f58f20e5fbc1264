using System;
using System.Collections.Generic;
using System.Linq;

namespace Telvozo.MyFamilyTree
{
  internal static class Extensions
  {
    /// <summary>Performs an action for each key of a dictionary.</summary>
    internal static void ForEachKeys<TKey, TValue>(this Dictionary<TKey, TValue> dict, Action<TKey> predicate)
    {
      if (dict != null)
        foreach (var key in dict.Keys)
          predicate?.Invoke(key);
    }

    /// <summary>Performs an action for each value of a dictionary.</summary>
    internal static void ForEachValues<TKey, TValue>(this Dictionary<TKey, TValue> dict, Action<TValue> predicate)
    {
      if (dict != null)
        foreach (var value in dict.Values)
          predicate?.Invoke(value);
    }

    /// <summary>Performs an ordinary “effect” for each item in the enumeration.</summary>
    internal static void ForEach<T>(this IEnumerable<T> enumeration, Action<T> predicate)
    {
      // Unlike the dictionary helpers, the action is called without a null check, so it must not
      // be null.
      if (enumeration != null)
        foreach (T t in enumeration)
          predicate(t);
    }

    /// <summary>
    /// Keeps only the events whose InRange(from, to) returns true. The query is lazy, so it runs
    /// when enumerated.
    /// </summary>
    internal static IEnumerable<TimelineEvent> InRanges(this IEnumerable<TimelineEvent> es, double from, double to)
    {
      return es.Where(e => e.InRange(from, to));
    }

    /// <summary>
    /// The complement of InRanges. Together the two split a sequence into non-overlapping parts.
    /// </summary>
    internal static IEnumerable<TimelineEvent> NotInRanges(this IEnumerable<TimelineEvent> es, double from, double to)
    {
      return es.Where(e => !e.InRange(from, to));
    }

    /// <summary>
    /// Gets a circularly shifted copy of the array.
    /// </summary>
    /// <typeparam name="T">The type of the array.</typeparam>
    /// <param name="array">An array or an expression that creates an array.</param>
    /// <param name="displacement">The distance from the initial offset.</param>
    /// <param name="shifted">An array, shifted <paramref name="displacement"/> places.</param>
    internal static void CircularShift<T>(this object array, long displacement, out T[] shifted)
    {
      // A null array or a zero displacement gives null, not a copy. An empty array with a nonzero
      // displacement gives an empty array.
      if (array != null && displacement != 0L)
      {
        long length = ((Array)array).Length;
        shifted = new T[length];

        if (displacement < 0L)
        {
          // A negative shift becomes a forward index offset. For length 4 and displacement -1 this
          // gives 5, so shifted[0] = array[1], which moves every item one place left.
          displacement = -displacement + length;
          for (long index = 0L; index < length; index++)
            shifted[index] = ((T[])array)[(index + displacement) % length];
        }
        else
          for (long index = 0L; index < length; index++)
            shifted[(index + displacement) % length] = ((T[])array)[index];
      }
      else
        shifted = null;
    }
  }
}
