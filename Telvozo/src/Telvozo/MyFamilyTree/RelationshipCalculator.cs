using System.Linq;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// Counts taken over a person's relatives.
	/// </summary>
	internal static class RelationshipCalculator
	{
		/// <summary>
		/// The number of generations of descendants below the person, not counting the person: a
		/// person with a child and a grandchild gives 2. The count stops at limit.
		/// </summary>
		internal static int GetMaxGenerations(object person, int limit)
		{
			var generation = ((Person)person).Children;
			int count = 0;
			while (generation.Count > 0 && count < limit)
			{
				count++;
				generation = generation.SelectMany(child => child.Children).Distinct().ToList();
			}
			return count;
		}

		/// <summary>
		/// The number of generations of ancestors above the person, not counting the person: a
		/// person with a parent and a grandparent gives 2. The count stops at limit.
		/// </summary>
		internal static int GetMaxAncestorGenerations(object person, int limit)
		{
			var generation = ((Person)person).Parents;
			int count = 0;
			while (generation.Count > 0 && count < limit)
			{
				count++;
				generation = generation.SelectMany(parent => parent.Parents).Distinct().ToList();
			}
			return count;
		}
	}
}
