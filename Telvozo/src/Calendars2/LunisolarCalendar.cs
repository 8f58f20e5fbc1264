/*
 * Defines a calendar of twelve 30-day months plus a short thirteenth month, and converts its dates
 * to and from day numbers. The static constructor builds one settings object and two name tables
 * once, and the three Get overrides hand these shared instances out. The month-length rules match
 * the day arithmetic in ToJulianDay. FromJulianDay calls ToJulianDay to locate the first day of
 * the year and of the month.
 */
using CalendarConversion2;
using CalendarText;
using fw;
using Localization3;
using Numerics;

namespace Calendars2;

/// <summary>Calendar of twelve 30-day months followed by a thirteenth month of five or six days.</summary>
internal class LunisolarCalendar : CalendarConverter
{
	private static readonly CalendarSettings Settings;

	private static readonly CalendarNames MonthNames;

	private static readonly CalendarNames EraNames;

	static LunisolarCalendar()
	{
		// Month 13 is registered as both the leap and the intercalary month, matching the
		// thirteen-month layout that GetDaysInMonth2 and the conversions use.
		CalendarSettings settings = new();
		settings.Abbreviation = LookupString15(174370);
		settings.SetYearOffset(2796);
		settings.SetWeekStart(1);
		settings.SetMaxMonths(6);
		settings.SetMinDays(7);
		settings.SetMonthCount(13);
		settings.SetLeapMonth(13);
		settings.SetIntercalaryMonth(13);
		Settings = settings;

		CalendarNames names = new();
		names.SetMonthNames(new string[]
		{
			LookupString15(174378), LookupString15(174388), LookupString15(174396), LookupString15(174408),
			LookupString15(174418), LookupString15(174428), LookupString15(174438)
		});
		names.SetMonthNamesGenitive(new string[]
		{
			LookupString15(174378), LookupString15(174388), LookupString15(174448), LookupString15(174408),
			LookupString15(174418), LookupString15(174428), LookupString15(174438)
		});
		// Index 0 is empty so that entries 1 to 13 line up with one-based month numbers.
		string[] firstMonths =
		{
			string.Empty, LookupString15(174458), LookupString15(174472), LookupString15(174484),
			LookupString15(174494), LookupString15(174506), LookupString15(174514), LookupString15(174526),
			LookupString15(174538), LookupString15(174550), LookupString15(174562), LookupString15(174570),
			LookupString15(174580), LookupString15(174590)
		};
		names.SetShortMonthNamesList(firstMonths);
		// The long list gets a clone so the short and long lists never share one array.
		names.SetLongMonthNamesList((string[])firstMonths.Clone());
		names.SetDayNamesShort(new string[] { LookupString15(174600), LookupString15(75166) });
		MonthNames = names;

		// A second table is built the same way and stored as the era names.
		names = new();
		names.SetMonthNames(new string[]
		{
			LookupString15(174612), LookupString15(174624), LookupString15(174638), LookupString15(174658),
			LookupString15(174674), LookupString15(174690), LookupString15(174700)
		});
		names.SetMonthNamesGenitive(new string[]
		{
			LookupString15(174612), LookupString15(174624), LookupString15(174638), LookupString15(174658),
			LookupString15(174674), LookupString15(174690), LookupString15(174700)
		});
		string[] secondMonths =
		{
			string.Empty, LookupString15(174718), LookupString15(174738), LookupString15(174754),
			LookupString15(174770), LookupString15(174788), LookupString15(174798), LookupString15(174816),
			LookupString15(174834), LookupString15(174852), LookupString15(174868), LookupString15(174880),
			LookupString15(174894), LookupString15(174910)
		};
		names.SetShortMonthNamesList(secondMonths);
		names.SetLongMonthNamesList((string[])secondMonths.Clone());
		names.SetDayNamesShort(new string[] { LookupString15(174600), LookupString15(75166) });
		EraNames = names;
	}

	internal static string LookupString15(int id)
	{
		return StringTable.GetString(id);
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	internal override CalendarSettings GetSettings()
	{
		return Settings;
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	internal override CalendarNames GetMonthNames()
	{
		return MonthNames;
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	internal override CalendarNames GetEraNames()
	{
		return EraNames;
	}

	internal override bool IsLeapYear(
	int year)
	{
		// True when year mod 4 is 3, e.g. years 3, 7, 11: the years
		// whose thirteenth month has six days.
		return (int)MathHelper.Modulo(year, 4.0) == 3;
	}

	internal override int CountMonthsInYear(
	int year)
	{
		return GetEraCount();
	}

	/// <summary>
	/// Every month but the thirteenth has 30 days, and the flag argument does not change the
	/// result.
	/// </summary>
	internal override int GetDaysInMonth2(
	int year, int month, bool flag)
	{
		if (month == 13)
		{
			// Six days in years flagged by IsLeapYear, otherwise five.
			return IsLeapYear(year) ? 6 : 5;
		}

		return 30;
	}

	internal override int GetLeapMonthOffset(
	int month)
	{
		// Month 13 reports six, its leap-year length, whatever the year.
		if (month == 13)
		{
			return 6;
		}

		return 30;
	}

	internal override double ToJulianDay(
	Telvozo.MyFamilyTree.CalendarDate a)
	{
		// Day 1 of year 1 maps to GetMinimumYear(). The floor(Year/4) term adds one day from year
		// 4 on, covering the six-day month 13 of leap year 3. For example, year 4 month 1 day 1
		// gives E-1+1095+1+0+1 = E+1096, which is 365*3+1 days after E.
		return GetMinimumYear() - 1 + 365.0 * (a.Year - 1) + MathHelper.FloorValue(a.Year / 4.0) + 30.0 * (a.Month - 1) + a.Day;
	}

	internal override Telvozo.MyFamilyTree.CalendarDate FromJulianDay(
	double a)
	{
		// Inverts the 1461-day four-year cycle. For a = E+360, floor((1440+1463)/1461) = 1. For a
		// = E+365, floor((1460+1463)/1461) = 2, and JD(2,1,1) is also E+365.
		int year = (int)MathHelper.FloorValue((1.0 / 1461.0) * (4.0 * (a - GetMinimumYear()) + 1463.0));
		// Whole 30-day blocks past the year's first day give the month. For a = E+360 this is
		// 1+floor(360/30) = 13, so days past the 360th fall in month 13.
		int month = (int)(1.0 + MathHelper.FloorValue((1.0 / 30.0) * (a - ToJulianDay(new Telvozo.MyFamilyTree.CalendarDate(year, 1, 1)))));
		// Adding one makes the first day of the month day 1. For a = E+360, E+361 minus JD(1,13,1)
		// = E+360 gives 1.
		int day = (int)(a + 1.0 - ToJulianDay(new Telvozo.MyFamilyTree.CalendarDate(year, month, 1)));
		return new Telvozo.MyFamilyTree.CalendarDate(year, month, day);
	}
}
