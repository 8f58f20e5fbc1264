/*
 * Treats two Person lists as equal when their counts match and every element of the first appears
 * in the second, whatever the order.
 */
using System.Collections.Generic;
using System.Linq;

namespace Telvozo.MyFamilyTree
{
	internal class ListEqualityComparer : IEqualityComparer<List<Person>>
	{
		bool IEqualityComparer<List<Person>>.Equals(List<Person> a, List<Person> b)
		{
			// Except compares as sets, so [x, x, y] equals [x, y, y], and a null list equals
			// nothing, not even another null.
			if (a != null && b != null && a.Count == b.Count && !a.Except(b).Any()) return true;
			return false;
		}

		int IEqualityComparer<List<Person>>.GetHashCode(List<Person> a)
		{
			return a.OrderBy(p => p.Id).Select(p =>  p.Id).Aggregate(string.Empty, (i, j) => i + j).GetHashCode();
		}
	}
}
