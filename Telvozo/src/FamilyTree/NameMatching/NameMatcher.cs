/*
 * Compares two Name objects by their fields, using either the ordinal or the filter comparer from
 * StringComparers. Every public match method returns false when either argument is null. The
 * multi-field methods return at the first field that differs. The helpers below cast their object
 * argument to Name and read one field each, or cast a comparer and call its Equals.
 */
using System;


namespace FamilyTree.NameMatching
{
	internal class NameMatcher
	{
		internal static object Instance;
		
		/// <summary>
		/// True only when given names, nickname, prefix, suffix, surname and surname prefix all
		/// compare equal under the ordinal comparer, in that order. The first mismatch returns
		/// false without reading later fields.
		/// </summary>
		public static bool MatchesAllParts(object a, object b)
		{
			if (a == null || b == null)
				return false;

			if (!CompareOrdinal(Telvozo.MyFamilyTree.StringComparers.GetOrdinalComparer(), ((Telvozo.MyFamilyTree.Name)a).Names, GetNames(b)))
				return false;
			if (!CompareOrdinal(GetOrdinalComparer(), ((Telvozo.MyFamilyTree.Name)a).Nickname, GetNickname(b)))
				return false;
			// Calls the comparer's Equals directly instead of going through CompareOrdinal, but it
			// makes the same comparison.
			if (!((Telvozo.MyFamilyTree.OrdinalStringComparer)GetOrdinalComparer()).Equals((string)GetPrefix(a), ((Telvozo.MyFamilyTree.Name)b).Prefix))
				return false;
			if (!CompareOrdinal(GetOrdinalComparer(), GetSuffix(a), GetSuffix(b)))
				return false;
			if (!CompareOrdinal(GetOrdinalComparer(), GetSurname(a), GetSurname(b)))
				return false;
			return CompareOrdinal(GetOrdinalComparer(), GetSurnamePrefix(a), GetSurnamePrefix(b));
		}
		
		/// <summary>
		/// Compares only FirstName, so names with the same first name and different surnames still
		/// match.
		/// </summary>
		public static bool MatchFirstNames(object a, object b)
		{
			if (a == null || b == null)
				return false;

			return CompareOrdinal(GetOrdinalComparer(), GetFirstName(a), GetFirstName(b));
		}
		
		public static bool MatchNames(object a, object b)
		{
			if (a == null || b == null)
				return false;

			return CompareOrdinal(Telvozo.MyFamilyTree.StringComparers.GetOrdinalComparer(), ((Telvozo.MyFamilyTree.Name)a).Names, GetNames(b));
		}
		
		public static bool MatchSurnames(object a, object b)
		{
			if (a == null || b == null)
				return false;

			return CompareOrdinal(GetOrdinalComparer(), GetSurname(a), ((Telvozo.MyFamilyTree.Name)b).Surname);
		}
		
		/// <summary>
		/// Checks the same six fields in the same order as MatchesAllParts, but equality for each
		/// field is decided by the filter comparer.
		/// </summary>
		public static bool MatchFilteredNames(object a, object b)
		{
			if (a == null || b == null)
				return false;

			if (!CompareFiltered(GetFilterComparer(), ((Telvozo.MyFamilyTree.Name)a).Names, ((Telvozo.MyFamilyTree.Name)b).Names))
				return false;
			if (!CompareFiltered(GetFilterComparer(), ((Telvozo.MyFamilyTree.Name)a).Nickname, GetNickname(b)))
				return false;
			if (!CompareFiltered(GetFilterComparer(), GetPrefix(a), ((Telvozo.MyFamilyTree.Name)b).Prefix))
				return false;
			if (!CompareFiltered(GetFilterComparer(), GetSuffix(a), GetSuffix(b)))
				return false;
			if (!CompareFiltered(GetFilterComparer(), GetSurname(a), GetSurname(b)))
				return false;
			return CompareFiltered(GetFilterComparer(), GetSurnamePrefix(a), GetSurnamePrefix(b));
		}
		
		public static bool MatchFilteredFirstName(object a, object b)
		{
			if (a == null || b == null)
				return false;

			// Makes the same comparison CompareFiltered would make on FirstName, calling the
			// comparer directly.
			return Telvozo.MyFamilyTree.StringComparers.GetFilterComparer().Equals((string)GetFirstName(a), ((Telvozo.MyFamilyTree.Name)b).FirstName);
		}
		
		public static bool MatchFilteredSurname(object a, object b)
		{
			if (a == null || b == null)
				return false;

			return CompareFiltered(GetFilterComparer(), GetSurname(a), GetSurname(b));
		}
		
		/// <summary>
		/// Compares whole names in their formatted form rather than field by field, so only what
		/// NameFormatter puts into its output affects the result.
		/// </summary>
		public static bool MatchFormattedNames(object a, object b)
		{
			if (a == null || b == null)
				return false;

			return CompareFiltered(GetFilterComparer(), FormatName(a), FormatName(b));
		}
		
		
		/// <summary>
		/// Only construction runs the bootstrapper; the static match methods do not.
		/// </summary>
		public NameMatcher()
		{
			Startup.Bootstrapper.Initialize();
		}
		
		internal static object GetNames(object a)
		{
			return ((Telvozo.MyFamilyTree.Name)a).Names;
		}

		/// <summary>
		/// A comparer that is not an OrdinalStringComparer, or a value that is not a string, throws
		/// InvalidCastException. Null values pass the string casts unchanged.
		/// </summary>
		internal static bool CompareOrdinal(object a, object b, object c)
		{
			return ((Telvozo.MyFamilyTree.OrdinalStringComparer)a).Equals((string)b, (string)c);
		}
		
		internal static object GetOrdinalComparer()
		{
			return Telvozo.MyFamilyTree.StringComparers.GetOrdinalComparer();
		}

		internal static object GetNickname(object a)
		{
			return ((Telvozo.MyFamilyTree.Name)a).Nickname;
		}
		
		internal static object GetPrefix(object a)
		{
			return ((Telvozo.MyFamilyTree.Name)a).Prefix;
		}
		
		internal static object GetSuffix(object a)
		{
			return ((Telvozo.MyFamilyTree.Name)a).Suffix;
		}
		
		internal static object GetSurname(object a)
		{
			return ((Telvozo.MyFamilyTree.Name)a).Surname;
		}
		
		internal static object GetSurnamePrefix(object a)
		{
			return ((Telvozo.MyFamilyTree.Name)a).SurnamePrefix;
		}

		
		internal static bool HasNoInstance()
		{
			return Instance == null;
		}

		internal static NameMatcher GetInstance()
		{
			return ((NameMatcher)(Instance));
		}
		
		internal static object GetFirstName(object a)
		{
			return (((Telvozo.MyFamilyTree.Name)(a)).FirstName);
		}

		
		internal static object GetFilterComparer()
		{
			return Telvozo.MyFamilyTree.StringComparers.GetFilterComparer();
		}
		
		/// <summary>
		/// Has the same cast rules as CompareOrdinal, but requires a FilterStringComparer.
		/// </summary>
		internal static bool CompareFiltered(object a, object b, object c)
		{
			return ((Telvozo.MyFamilyTree.FilterStringComparer)a).Equals((string)b, (string)c);
		}
		
		internal static object FormatName(object a)
		{
			return Telvozo.MyFamilyTree.NameFormatter.Format(a);
		}
	}
}
