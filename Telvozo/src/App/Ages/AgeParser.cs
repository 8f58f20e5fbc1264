/*
 * Turns an age value from a record into an AgeAtEvent. Parse first runs the Formal text through
 * AgePattern. On a match it builds a Custom age from the named groups for prefix, years, months,
 * weeks and days, and keeps the Original text alongside. If Formal is blank or doesn't match, the
 * Original text decides: blank gives a default AgeAtEvent, and anything else becomes a TextOnly
 * age holding that text. Each static helper wraps one cast plus one member access or call, and
 * Parse mixes them freely with direct member access.
 */
using System.Globalization;
using System.Text.RegularExpressions;

namespace App.Ages
{
	internal abstract class AgeParser
	{
		private static readonly Regex AgePattern;

		/// <summary>
		/// The argument must be a Genealogy3.GedcomFile.TypeCode, or the first cast throws
		/// InvalidCastException. Every path returns a new instance, never null.
		/// </summary>
		internal static Telvozo.MyFamilyTree.AgeAtEvent Parse(object a)
		{
			if (!string.IsNullOrWhiteSpace((string)GetInputText(a)))
			{
				Match match = (Match)MatchPattern(AgePattern, GetInputText(a));
				if (IsGroupSuccess(match))
				{
					Telvozo.MyFamilyTree.AgeAtEvent result = new Telvozo.MyFamilyTree.AgeAtEvent();
					// Kind is Custom only on this path; Prefix and the four counts are filled in
					// below.
					SetKind(result, Telvozo.MyFamilyTree.AgeAtEventKind.Custom);

					// The group names come from LookupString, so they must match the names
					// declared in AgePattern. A GroupCollection indexed with an unknown name
					// yields an unsuccessful group whose value is empty, which later parses to 0.
					object prefixGroup = GetGroup(match.Groups, LookupString(40570));
					string prefix = (prefixGroup != null) ? ((Capture)prefixGroup).Value : null;

					object yearsGroup = GetGroup(GetGroups(match), Localization3.StringTable.cwao(40584));
					string yearsText = (string)((yearsGroup != null) ? GetCaptureValue(yearsGroup) : null);

					object monthsGroup = GetGroup(GetGroups(match), LookupString(40596));
					string monthsText = (string)((monthsGroup != null) ? GetCaptureValue(monthsGroup) : null);

					Group weeksGroup = match.Groups[(string)LookupString(40610)];
					string weeksText = (string)((weeksGroup != null) ? GetCaptureValue(weeksGroup) : null);

					object daysGroup = GetGroup(match.Groups, LookupString(40622));
					string daysText = (string)((daysGroup != null) ? GetCaptureValue(daysGroup) : null);

					// The comparison uses ordinal string ==, so a missing or unrecognised prefix,
					// null included, falls through to Blank.
					if (AreEqual(prefix, LookupString(17460)))
					{
						result.Prefix = Telvozo.MyFamilyTree.AgeAtEventPrefix.LessThan;
					}
					else if (AreEqual(prefix, LookupString(17478)))
					{
						SetPrefix(result, Telvozo.MyFamilyTree.AgeAtEventPrefix.GreaterThan);
					}
					else
					{
						SetPrefix(result, Telvozo.MyFamilyTree.AgeAtEventPrefix.Blank);
					}

					int years;
					int months;
					int weeks;
					int days;
					// NumberStyles.None accepts digits only, with no sign, spaces or separators.
					// Null, empty, rejected or overflowing text leaves the value at 0, since the
					// TryParse result is ignored. For example, years "12" gives 12, while months
					// "" or "-3" gives 0.
					int.TryParse(yearsText, NumberStyles.None, CultureInfo.InvariantCulture, out years);
					int.TryParse(monthsText, NumberStyles.None, (System.IFormatProvider)GetInvariantCulture(), out months);
					int.TryParse(weeksText, NumberStyles.None, (System.IFormatProvider)GetInvariantCulture(), out weeks);
					int.TryParse(daysText, NumberStyles.None, CultureInfo.InvariantCulture, out days);

					SetYears(result, years);
					SetMonths(result, months);
					SetWeeks(result, weeks);
					SetDays(result, days);
					// Text keeps the Original string even though matching ran on Formal.
					SetText(result, GetOriginalText(a));
					return result;
				}
			}

			// Reached when Formal is blank or fails to match the pattern.
			if (IsBlank(GetOriginalText(a)))
			{
				// Kind and Text stay at whatever the AgeAtEvent constructor sets.
				return new Telvozo.MyFamilyTree.AgeAtEvent();
			}

			Telvozo.MyFamilyTree.AgeAtEvent ageAtEvent = new Telvozo.MyFamilyTree.AgeAtEvent();
			SetKind(ageAtEvent, Telvozo.MyFamilyTree.AgeAtEventKind.TextOnly);
			// Reads the same value GetOriginalText returns, through a direct cast.
			SetText(ageAtEvent, ((Genealogy3.GedcomFile.TypeCode)a).Original);
			return ageAtEvent;
		}

		internal static object GetInputText(object A_0)
		{
			return ((Genealogy3.GedcomFile.TypeCode)A_0).Formal;
		}

		internal static object MatchPattern(object A_0, object A_1)
		{
			return ((Regex)A_0).Match((string)A_1);
		}

		internal static bool IsGroupSuccess(object A_0)
		{
			return ((Group)A_0).Success;
		}

		internal static void SetKind(object A_0, Telvozo.MyFamilyTree.AgeAtEventKind A_1)
		{
			((Telvozo.MyFamilyTree.AgeAtEvent)A_0).Kind = A_1;
		}

		internal static object LookupString(int A_0)
		{
			return Localization3.StringTable.cwao(A_0);
		}

		internal static object GetGroup(object A_0, object A_1)
		{
			return ((GroupCollection)A_0)[(string)A_1];
		}

		internal static object GetGroups(object A_0)
		{
			return ((Match)A_0).Groups;
		}

		/// <summary>
		/// Accepts a Group as well, because Group derives from Capture.
		/// </summary>
		internal static object GetCaptureValue(object A_0)
		{
			return ((Capture)A_0).Value;
		}

		internal static bool AreEqual(object A_0, object A_1)
		{
			// Ordinal comparison; null equals only null.
			return (string)A_0 == (string)A_1;
		}

		internal static void SetPrefix(object A_0, Telvozo.MyFamilyTree.AgeAtEventPrefix A_1)
		{
			((Telvozo.MyFamilyTree.AgeAtEvent)A_0).Prefix = A_1;
		}

		internal static object GetInvariantCulture()
		{
			return CultureInfo.InvariantCulture;
		}

		internal static void SetYears(object A_0, int A_1)
		{
			((Telvozo.MyFamilyTree.AgeAtEvent)A_0).Years = A_1;
		}

		internal static void SetMonths(object A_0, int A_1)
		{
			((Telvozo.MyFamilyTree.AgeAtEvent)A_0).Months = A_1;
		}

		internal static void SetWeeks(object A_0, int A_1)
		{
			((Telvozo.MyFamilyTree.AgeAtEvent)A_0).Weeks = A_1;
		}

		internal static void SetDays(object A_0, int A_1)
		{
			((Telvozo.MyFamilyTree.AgeAtEvent)A_0).Days = A_1;
		}

		internal static object GetOriginalText(object A_0)
		{
			return ((Genealogy3.GedcomFile.TypeCode)A_0).Original;
		}

		internal static void SetText(object A_0, object A_1)
		{
			((Telvozo.MyFamilyTree.AgeAtEvent)A_0).Text = (string)A_1;
		}

		internal static bool IsBlank(object A_0)
		{
			// Null, empty and whitespace-only strings all count as blank.
			return string.IsNullOrWhiteSpace((string)A_0);
		}
	}
}
