using System;
using System.Collections.Generic;
using System.Linq;

namespace CollectionUtilities
{
	/// <summary>
	/// Collection commands to make code more elegant.
	/// </summary>
	internal static class CollectionExtensions
	{
		/// <summary>
		/// Replaces all the existing members in the collection with a copy of another collection of the same type.
		/// </summary>
		public static void ReplaceAll<T>(this ICollection<T> thisList, IEnumerable<T> copyFrom)
		{
			if (thisList == null)
				return;
			// A null source still leaves the collection emptied.
			List<T> copy = copyFrom?.ToList();
			thisList.Clear();
			if (copy == null)
				return;
			foreach (T item in copy)
				thisList.Add(item);
		}

		/// <summary>
		/// Adds members to the end of the collection (T[0] is first).
		/// </summary>
		public static void AddRange<T>(this ICollection<T> thisList, IEnumerable<T> addRange)
		{
			if (addRange == null || thisList == null)
				return;
			// Snapshotting first keeps a sequence built on thisList from being enumerated while it
			// is modified.
			foreach (T item in addRange.ToList())
				thisList.Add(item);
		}

		/// <summary>
		/// Removes members from the collection.
		/// </summary>
		public static void RemoveRange<T>(this ICollection<T> thisList, IEnumerable<T> removeRange)
		{
			if (removeRange == null || thisList == null)
				return;
			// Each listed item removes one occurrence, so duplicates in removeRange remove
			// repeated copies.
			foreach (T item in removeRange.ToList())
				thisList.Remove(item);
		}

		/// <summary>
		/// Partition sequences of an input source.
		/// </summary>
		public static IEnumerable<IEnumerable<T>> Section<T>(this IEnumerable<T> source, int length)
		{
			// This is an iterator, so the check throws on first enumeration, not at the call.
			if (length <= 0)
				throw new ArgumentOutOfRangeException("length");
			List<T> listRetval = new List<T>(length);
			using (IEnumerator<T> e = source.GetEnumerator())
				while (e.MoveNext())
				{
					listRetval.Add(e.Current);
					if (listRetval.Count != length)
						continue;
					yield return listRetval.AsReadOnly();
					// A fresh list is needed because the yielded read-only wrapper views the list,
					// and reusing it would change chunks already handed out. For example, 5 items
					// with length 2 give chunks of 2, 2 and 1.
					listRetval = new List<T>(length);
				}
			if (listRetval.Count > 0)
				yield return listRetval.AsReadOnly();
		}
	}
}
