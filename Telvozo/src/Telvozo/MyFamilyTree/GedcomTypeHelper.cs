/*
 * Converts raw GEDCOM tag values into the program's own types: gender, name parts, name type,
 * privacy flags, quality levels, dates and times. Each method is a stateless static conversion.
 * Most compare the value with localized resource strings and fall back to a default when nothing
 * matches. The time methods that take a CustomDate wrap the date's start or end time in a
 * CustomTime, let GedcomTimeHelper update it, and copy the result back.
 */
using System;
using System.Globalization;
using Telvozo.MyFamilyTreeLocalization.Properties;


namespace Telvozo.MyFamilyTree
{
	internal class GedcomTypeHelper
	{
		internal static Gender ParseGedcomGender(string value)
		{
			if (value == null)
				return Gender.NotYetKnown;
			// Each test trims the value and checks whether it starts with the resource text,
			// ignoring case. The tests run in order (female, male, not yet known, unknown, other),
			// so the first resource that prefixes the value wins. Null or unmatched input gives
			// NotYetKnown.
			if (value.Trim().StartsWith(Resources.GedcomFemale, StringComparison.OrdinalIgnoreCase))
				return Gender.Female;
			if (value.Trim().StartsWith(Resources.GedcomMale, StringComparison.OrdinalIgnoreCase))
				return Gender.Male;
			if (value.Trim().StartsWith(Resources.GedcomNotYetKnown, StringComparison.OrdinalIgnoreCase))
				return Gender.NotYetKnown;
			if (value.Trim().StartsWith(Resources.GedcomUnknown, StringComparison.OrdinalIgnoreCase))
				return Gender.Unknown;
			if (value.Trim().StartsWith(Resources.GedcomOther, StringComparison.OrdinalIgnoreCase))
				return Gender.Other;
			return Gender.NotYetKnown;
		}

		/// <summary>Parses a GEDCOM name in the form "Names /Surname/ Suffix"</summary>
		internal static void ParseGedcomName(string value, Name name)
		{
			// For "John /Smith/ Jr", slash1 is 5 and slash2 is 11. With no slash both are -1, and
			// with a single slash they are equal, so the whole value becomes Names.
			int slash1 = value.IndexOf('/');
			int slash2 = value.LastIndexOf('/');
			if (slash2 <= slash1)
			{
				name.Names = value;
				return;
			}

			// The substring keeps both slashes, so "/Smith/" is trimmed to "Smith". The names part
			// "John " becomes "John", and the suffix part "/ Jr" becomes "Jr".
			name.Surname = value.Substring(slash1, (slash2 - slash1) + 1).Trim('/').Trim();
			string names = value.Substring(0, slash1).Trim('/').Trim();
			string suffix = value.Substring(slash2, value.Length - slash2).Trim('/').Trim();

			// Suffix is stored only when given names also exist, but Names is assigned whenever a
			// suffix exists, even if it is empty. When both parts are empty, Names is left
			// unchanged.
			if (!string.IsNullOrEmpty(suffix))
			{
				name.Names = names;
				if (!string.IsNullOrEmpty(names))
					name.Suffix = suffix;
			}
			else if (!string.IsNullOrEmpty(names))
				name.Names = names;
		}

		internal static CustomDate ParseGedcomDate(object value)
		{
			// The value is cast to string. The fixed arguments are passed to GedcomDateHelper
			// unchanged.
			return GedcomDateHelper.GedcomToDate((string)value, true, true, true, true, 1);
		}

		internal static void ParseGedcomMinTime(object value, CustomTime minTime)
		{
			GedcomTimeHelper.FromGedcomMinTime(minTime, value);
		}

		internal static void ParseGedcomMaxTime(object value, CustomTime maxTime)
		{
			GedcomTimeHelper.FromGedcomMaxTime(maxTime, value);
		}

		/// <summary>Reads the earliest time of a GEDCOM time range into the date's start time.</summary>
		internal static void ParseGedcomMinTime(object value, CustomDate date)
		{
			// The current StartTime is seeded into the CustomTime so the helper can update it in
			// place before it is written back.
			CustomTime time = new CustomTime { Time = date.StartTime };
			ParseGedcomMinTime(value, time);
			date.StartTime = time.Time;
		}

		/// <summary>Reads the latest time of a GEDCOM time range into the date's end time.</summary>
		internal static void ParseGedcomMaxTime(object value, CustomDate date)
		{
			CustomTime time = new CustomTime { Time = date.EndTime };
			ParseGedcomMaxTime(value, time);
			date.EndTime = time.Time;
		}

		internal static NameType ParseGedcomNameType(object value)
		{
			// Only an exact, case-insensitive match against a resource counts. Anything else,
			// including unknown type words, becomes Custom.
			if (string.Compare((string)value, Resources.GedcomMaidenName, StringComparison.OrdinalIgnoreCase) == 0)
				return NameType.Maiden;

			if (string.Compare((string)value, Resources.GedcomAlsoKnownAs, StringComparison.OrdinalIgnoreCase) == 0)
				return NameType.Aka;

			if (string.Compare((string)value, Resources.GedcomImmigrantName, StringComparison.OrdinalIgnoreCase) == 0)
				return NameType.Immigrant;

			if (string.Compare((string)value, Resources.GedcomMarriedName, StringComparison.OrdinalIgnoreCase) == 0)
				return NameType.Married;

			if (string.Compare((string)value, Resources.GedcomBirthName, StringComparison.OrdinalIgnoreCase) == 0)
				return NameType.Birth;

			return NameType.Custom;
		}

		/// <summary>Parses a GEDCOM restriction notice (RESN) and returns the corresponding Privacy structure.</summary>
		internal static Privacy ParseGedcomRestrictionNotice(object value)
		{
			// The value is upper-cased with invariant rules and then compared exactly with each
			// resource string. The first matching group decides the flags, and no match gives a
			// Privacy with default flags.
			string valueString = ((string)value).ToUpperInvariant();
			if (valueString == Resources.GedcomConfidential || valueString == Resources.GedcomPrivacy
				|| valueString == Resources.GedcomNoPublic || valueString == Resources.GedcomPrivate)
				return new Privacy() { IsPrivate = true };
			if (valueString == Resources.GedcomLocked || valueString == Resources.GedcomReadOnly)
				return new Privacy() { IsReadOnly = true };
			if (valueString == Resources.GedcomPrivateLocked || valueString == Resources.GedcomConfidentialLocked)
				return new Privacy() { IsPrivate = true, IsReadOnly = true };
			return new Privacy();
		}

		/// <summary>Parses a GEDCOM quality assessment (for an event) and returns the corresponding Quality type.</summary>
		internal static Quality ParseGedcomQualityAssessment(object value)
		{
			// Matching works as for restriction notices. Each pair of resource words maps to one
			// Quality level, and no match yields Blank.
			string valueString = ((string)value).ToUpperInvariant();
			if (valueString == Resources.GedcomPoor || valueString == Resources.GedcomWeak)
				return Quality.Weak;
			if (valueString == Resources.GedcomFair || valueString == Resources.GedcomSatisfactory)
				return Quality.Satisfactory;
			if (valueString == Resources.GedcomGood || valueString == Resources.GedcomHigh)
				return Quality.Good;
			if (valueString == Resources.GedcomExcellent || valueString == Resources.GedcomBetter)
				return Quality.Excellent;
			return Quality.Blank;
		}

		internal static DateTime? ParseGedcomJDate(object value)
		{
			// Only yyyyMMdd are date specifiers here. The other characters must appear literally
			// in the input, and any mismatch or null value makes TryParseExact fail, so null is
			// returned.
			const string format = "+x.0.yyyyMMdd.###";
			DateTime result;
			if (DateTime.TryParseExact((string)value, format, CultureInfo.InvariantCulture, DateTimeStyles.None, out result))
				return result;
			return null;
		}
	}
}
