/*
 * Extension helpers that split items into round-robin groups or consecutive batches, sort strings
 * so embedded numbers compare by value, drop repeats by key, and compare two sequences either in
 * order or as counted multisets. The methods are independent; the only shared state is the
 * compiled digit-run pattern read by the natural sort.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;

namespace Telvozo.MyFamilyTree {
	internal static class LinqExtensions {
		/// <summary>
		/// Matches a run of one to eighteen digits bounded by non-digits or string edges, so a
		/// longer run is not matched.
		/// </summary>
		static readonly Regex _re = new Regex(@"(?<=\D|^)\d{1,18}(?=\D|$)", RegexOptions.Compiled);

		internal static IEnumerable<IEnumerable<T>> Chunk<T>(this IEnumerable<T> enumerable, int parts) {
			int i = 0;
			// Item k lands in group k % parts, so five items in two parts give items {0,2,4} and
			// {1,3}.
			return enumerable.GroupBy(_ => i++ % parts).Select(part => part.AsEnumerable());
		}

		internal static IEnumerable<T> OrderByNaturalKey<T>(this IEnumerable<T> items, Func<T, string> selector, StringComparer stringComparer = null) {
			var enumerable = items as IList<T> ?? items.ToList();
			// Longest digit run across all keys; with no digits anywhere, Max of nullables yields
			// null and the width becomes zero.
			int maxDigits = enumerable.SelectMany(i => _re.Matches(selector?.Invoke(i) ?? string.Empty).Cast<Match>().Select(digitChunk => (int?)digitChunk.Value.Length)).Max() ?? 0;
			// Padding each run to that width makes "a9" and "a10" compare as "a09" before "a10".
			return enumerable.OrderBy(i => _re.Replace(selector?.Invoke(i) ?? string.Empty, match => match.Value.PadLeft(maxDigits, '0')), stringComparer ?? StringComparer.CurrentCulture);
		}

		internal static IEnumerable<TSource> DistinctBy<TSource, TKey>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector) {
			var knownKeys = new HashSet<TKey>();
			foreach (TSource element in source)
				if (knownKeys.Add(keySelector(element)))
					yield return element;
		}
		/// <summary>
		/// Same items in the same order; a null list counts as empty.
		/// </summary>
		internal static bool AreSequencesEqual<T>(IEnumerable<T> first, IEnumerable<T> second) {
			return (first ?? Enumerable.Empty<T>()).SequenceEqual(second ?? Enumerable.Empty<T>());
		}
		internal static bool ItemsEqual<T>(IEnumerable<T> first, IEnumerable<T> second) => AreSequencesEqual(first, second);
		internal static bool IsEquivalentTo<T>(this IEnumerable<T> first, IEnumerable<T> second, IEqualityComparer<T> comparer) {
			// Counts how often each item occurs in first; each item of second then lowers its
			// count, and one absent from first ends early with false.
			var firstDict = new Dictionary<T, int>(comparer);
			foreach (var item in first) {
				if (firstDict.ContainsKey(item))
					firstDict[item]++;
				else
					firstDict.Add(item, 1);
			}
			foreach (var item in second) {
				if (firstDict.ContainsKey(item))
					firstDict[item]--;
				else
					return false;
			}
			// For example, [a,a,b] against [a,b,b] leaves a at 1 and b at -1, so false.
			return firstDict.Values.All(c => c == 0);
		}
		internal static bool IsEquivalentTo<T>(this IEnumerable<T> first, IEnumerable<T> second) {
			var firstDict = new Dictionary<T, int>();
			foreach (var item in first) {
				if (firstDict.ContainsKey(item))
					firstDict[item]++;
				else
					firstDict.Add(item, 1);
			}
			foreach (var item in second) {
				if (firstDict.ContainsKey(item))
					firstDict[item]--;
				else
					return false;
			}
			return firstDict.Values.All(c => c == 0);
		}

		internal static IEnumerable<List<T>> Batch<T>(this IEnumerable<T> source, int batchSize) {
			var allBatches = new List<List<T>>();
			var s = source.ToList();
			// An empty source, or one no longer than batchSize, becomes a single batch.
			if (s.Count <= batchSize)
				allBatches.Add(s.ToList());
			else {
				var workingOn = s.ToList();
				int cur = 0;
				int max = workingOn.Count;
				while (cur < max) {
					// The last batch takes the remainder, so seven items at size 3 give 3, 3, 1.
					int thisBatchSize = (cur + batchSize > max) ? max - cur : batchSize;
					allBatches.Add(workingOn.GetRange(cur, thisBatchSize));
					cur += thisBatchSize;
				}
			}
			return allBatches;
		}
	}
}
