/*
 * Extension helpers that replace, append or remove a collection's contents from another sequence,
 * and split a sequence into fixed-size chunks; the bulk methods silently skip null arguments.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Telvozo.MyFamilyTree
{
	internal static class CollectionExtensions
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void Refresh<TEntity>(this ICollection<TEntity> collection, IEnumerable<TEntity> items)
		{
			if (collection == null)
			{
				return;
			}

			// Copying before Clear keeps the items even when they come from this same collection;
			// null items leaves it emptied.
			var snapshot = items?.ToList();
			collection.Clear();
			if (snapshot == null)
			{
				return;
			}

			foreach (var item in snapshot)
			{
				collection.Add(item);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void Add<TEntity>(this ICollection<TEntity> collection, IEnumerable<TEntity> items)
		{
		    if (items == null || collection == null)
		    {
		        return;
		    }

		    // The copy lets items be a query over this collection without breaking enumeration.
		    foreach (var item in items.ToList())
		    {
		        collection.Add(item);
		    }
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void Remove<TEntity>(this ICollection<TEntity> collection, IEnumerable<TEntity> items)
		{
			if (items == null || collection == null)
			{
				return;
			}

			foreach (var item in items.ToList())
			{
				collection.Remove(item);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static IEnumerable<IEnumerable<T>> Batch<T>(this IEnumerable<T> source, int length)
		{
			List<T> batch;
			// As an iterator, this check runs only when enumeration starts, not at the call.
			if (length > 0)
			{
				batch = new List<T>(length);
			}
			else
			{
				throw new System.ArgumentOutOfRangeException(nameof(length));
			}

			foreach (var item in source)
			{
				batch.Add(item);
				if (batch.Count == length)
				{
					yield return batch.AsReadOnly();
					// A fresh list leaves yielded batches unchanged. Example: five items with
					// length 2 give batches of 2, 2 and 1.
					batch = new List<T>(length);
				}
			}

			if (batch.Count > 0)
			{
				yield return batch.AsReadOnly();
			}
		}
	}
}
