/*
 * Provides two comparers for spotting possible duplicates: dates count as alike when their first
 * display dates fall in the same AD year, and names count as equal when all five name parts match
 * or are both empty.
 */
using System;
using System.Collections.Generic;

namespace Telvozo.MyFamilyTree
{
	class YearSimilarityComparer
	{
		public bool AreSimilar(CustomDate a, CustomDate b) {
			var A = a.DisplayDate;
			var B = b.DisplayDate;
			double? ay = A.FirstDate;
			// A missing first date on either side means not similar, even when both dates lack
			// one.
			if (ay == null) return false;
			double? by = B.FirstDate;
			if (by == null) return false;
			return DateHelpers.YearAD(ay.Value) == DateHelpers.YearAD(by.Value);
		}
	}

	class RelationshipNameSimilarityComparer : System.Collections.Generic.IEqualityComparer<Name>
	{
		public bool Equals(Name a, Name b) {
			if (a == null || b == null) return false;
			// The nested ifs act as one AND, so every part must match.
			if (StringExtensions.EqualsOrBothEmpty(a.Names, b.Names, false))
			if (StringExtensions.EqualsOrBothEmpty(a.Prefix, b.Prefix, false))
			if (StringExtensions.EqualsOrBothEmpty(a.Suffix, b.Suffix, false))
			if (StringExtensions.EqualsOrBothEmpty(a.Surname, b.Surname, false))
			if (StringExtensions.EqualsOrBothEmpty(a.SurnamePrefix, b.SurnamePrefix, false)) return true;
			return false;
		}

		public int GetHashCode(Name a) {
			int c1, c2, c3, c4, c5;
			// Null and empty parts both hash to 0, so names that Equals accepts as both-empty get
			// equal hashes.
			c1 = (!String.IsNullOrEmpty(a.Prefix)) ? (a.Prefix.GetHashCode()) : (0);
			c2 = (!String.IsNullOrEmpty(a.Names)) ? (a.Names.GetHashCode()) : (0);
			c3 = (!String.IsNullOrEmpty(a.Surname)) ? (a.Surname.GetHashCode()) : (0);
			c4 = (!String.IsNullOrEmpty(a.SurnamePrefix)) ? (a.SurnamePrefix.GetHashCode()) : (0);
			c5 = (!String.IsNullOrEmpty(a.Suffix)) ? (a.Suffix.GetHashCode()) : (0);

			// The parts are folded in a fixed order starting from FNVHash.Offset. That order only
			// has to stay the same from call to call; it does not need to match the order Equals
			// checks them in.
			int hash = FNVHash.Offset;
			FNVHash.hew(ref hash, c2);
			FNVHash.hew(ref hash, c1);
			FNVHash.hew(ref hash, c5);
			FNVHash.hew(ref hash, c3);
			FNVHash.hew(ref hash, c4);
			return hash;
		}

	}
}
