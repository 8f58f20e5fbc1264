/*
 * Converts between day numbers and dates of a calendar with no leap years: twelve 30-day months
 * plus a five-day month 13, so every year has 365 days. Days are grouped into ten-day weeks that
 * restart with each month, and NumberOfDaysOfWeek, ModuloDaysInWeek and the ten-entry day name
 * list work together to support this. The static constructor builds a single CalendarData and a
 * single CalendarLocalizationData, and both localization getters return that same name set.
 * GetDateFromJulianDayNumber inverts GetJulianDayNumberFrom by plain division.
 * GetMonthOfYearString picks one of four month-name lists by matching the format string.
 */
using System;

namespace Telvozo.MyFamilyTree
{
	internal class EgyptianCalendarCalculator : CalendarBase
	{
		/// <summary>
		/// Typed as object and cast on each read in the getters. Assigned only in the static
		/// constructor.
		/// </summary>
		private static readonly object calendarData;
		private static readonly object localizationData;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)][System.Runtime.CompilerServices.SpecialName]
		internal override CalendarData GetData()
		{
			return (CalendarData)calendarData;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)][System.Runtime.CompilerServices.SpecialName]
		internal override CalendarLocalizationData GetLocalizationData()
		{
			return (CalendarLocalizationData)localizationData;
		}

		/// <summary>
		/// Returns the same object as GetLocalizationData, so primary and alternate display produce
		/// identical names for this calendar.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)][System.Runtime.CompilerServices.SpecialName]
		internal override CalendarLocalizationData GetAlternateLocalizationData()
		{
			return (CalendarLocalizationData)localizationData;
		}

		/// <summary>
		/// Returns false for every year. GetDaysInMonth does not call it, and the day-number
		/// formulas add no leap days.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal override bool IsLeapYear(double year)
		{
			return false;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal override int GetMonthsInYear(int year)
		{
			return MonthsInCalendarYear;
		}

		/// <summary>
		/// Month 13 always has 5 days, and any other month number gets 30, because nothing
		/// range-checks the month.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal override int GetDaysInMonth(int year, int month, bool option)
		{
			if (month == 13)
			{
				return 5;
			}
			return 30;
		}

		/// <summary>
		/// Year 1 month 1 day 1 maps to Epoch. Example: year 2, month 2, day 6 gives Epoch + 365 +
		/// 30 + 6 - 1 = Epoch + 400.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal override double GetJulianDayNumberFrom(Date date)
		{
			return Epoch + 365d * (date.Year - 1d) + 30d * (date.Month - 1d) + date.Day - 1d;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal override Date GetDateFromJulianDayNumber(double fixedDate)
		{
			// Example: fixedDate = Epoch+400 gives days 400, so year 2. 400 mod 365 is 35, which
			// makes month 2. The day is 400 - 365 - 30 + 1 = 6, matching the forward example.
			double days = fixedDate - Epoch;
			// Because Math.Floor rounds down, a fixedDate one day before Epoch gives Floor(-1/365)
			// + 1 = 0, so years before the epoch come out as 0 or below.
			double year = Floor(days / 365d) + 1d;
			// The last day of a year, days = 364, gives Floor(364/30) + 1 = 13, so the five extra
			// days land in month 13.
			double month = Floor(0.03333333333333333 * MathExtensions.Modulo(days, 365d)) + 1d;
			// This subtracts whole past years and months to leave the position within the month.
			// For days = 364 the result is 364 - 0 - 360 + 1 = 5.
			double day = days - 365d * (year - 1d) - 30d * (month - 1d) + 1d;
			return new Date(year, month, day, (int?)null, default(bool?), default(bool?));
		}

		/// <summary>
		/// Gives 10 for months other than 13, where three ten-day weeks fill 30 days, and 5 for
		/// month 13. The result depends only on the month.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal override int NumberOfDaysOfWeek(double date, int month)
		{
			if (month != 13)
			{
				return 10;
			}
			return 5;
		}

		/// <summary>
		/// Converts the date with GetUIDateFromDate, then compares the format with four looked-up
		/// strings in order, and the first match selects the list. The month, truncated to int,
		/// indexes that list, whose entries sit at 1 to 13. A format matching none of the four
		/// returns an empty string.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal override string GetMonthOfYearString(Date date, string format, DateFormatter.TextOption option)
		{
			UIDate uiDate = GetUIDateFromDate(date);
			if (StringEquals(format, GetString(18682)))
			{
				return GetLocalizationData().MMonthNames[(int)uiDate.Month];
			}
			if (StringEquals(format, GetString(18688)))
			{
				return GetLocalizationData().MMMonthNames[(int)uiDate.Month];
			}
			if (StringEquals(format, GetString(18696)))
			{
				return GetLocalizationData().MMMMonthNames[(int)uiDate.Month];
			}
			if (StringEquals(format, GetString(18706)))
			{
				return GetLocalizationData().MMMMMonthNames[(int)uiDate.Month];
			}
			return string.Empty;
		}

		/// <summary>
		/// This takes the day of the month, not the continuous day count, modulo 10, so the week
		/// position restarts each month. Days 1, 11 and 21 all give the same result.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal override double ModuloDaysInWeek(double fixedDate)
		{
			return MathExtensions.Modulo((double)GetDateFromJulianDayNumber(fixedDate).Day, 10d);
		}

		/// <summary>
		/// The instance holds no state of its own, because all calendar data is static.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public EgyptianCalendarCalculator()
		{
			EnsureInitialized();
		}

		/// <summary>
		/// Runs once per type, before first use. EnsureInitialized is called ahead of every
		/// GetString lookup. An exception here makes the type unusable afterwards through
		/// TypeInitializationException.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		static EgyptianCalendarCalculator()
		{
			EnsureInitialized();
			// DaysInCalendarWeek is 10, matching the ten names below and the ten-day weeks used by
			// NumberOfDaysOfWeek and ModuloDaysInWeek.
			calendarData = new CalendarData
			{
				Abbreviation = (string)GetString(37160),
				Epoch = -272787,
				FirstMonthOfYear = 1,
				FirstDayOfWeek = 1,
				DaysInCalendarWeek = 10,
				MonthsInCalendarYear = 13,
				MonthsInCalendarLeapYear = 13,
				NamedMonthsInYear = 13
			};
			CalendarLocalizationData value = new CalendarLocalizationData();
			value.DayOfWeekNames = new string[]
			{
				(string)GetString(22304),
				(string)GetString(22328),
				(string)GetString(22334),
				(string)GetString(22340),
				(string)GetString(22346),
				(string)GetString(22352),
				(string)GetString(22358),
				(string)GetString(22364),
				(string)GetString(22370),
				(string)GetString(22376)
			};
			value.MMMMMonthNames = new string[]
			{
				string.Empty,
				(string)GetString(37168),
				(string)GetString(37182),
				(string)GetString(37200),
				(string)GetString(37214),
				(string)GetString(37230),
				(string)GetString(37242),
				(string)GetString(37258),
				(string)GetString(37280),
				(string)GetString(37302),
				(string)GetString(37320),
				(string)GetString(37334),
				(string)GetString(37350),
				(string)GetString(37366)
			};
			// These use the same ids as the MMMM list, so these two formats give identical names.
			value.MMMMonthNames = new string[]
			{
				string.Empty,
				(string)GetString(37168),
				(string)GetString(37182),
				(string)GetString(37200),
				(string)GetString(37214),
				(string)GetString(37230),
				(string)GetString(37242),
				(string)GetString(37258),
				(string)GetString(37280),
				(string)GetString(37302),
				(string)GetString(37320),
				(string)GetString(37334),
				(string)GetString(37350),
				(string)GetString(37366)
			};
			// The MM and M lists share ids with each other and differ from the long lists, except
			// entry 13, which uses the same id as the long name for month 13.
			value.MMMonthNames = new string[]
			{
				string.Empty,
				(string)GetString(37388),
				(string)GetString(37394),
				(string)GetString(37402),
				(string)GetString(37412),
				(string)GetString(37420),
				(string)GetString(37426),
				(string)GetString(37434),
				(string)GetString(37444),
				(string)GetString(37456),
				(string)GetString(36004),
				(string)GetString(37464),
				(string)GetString(37472),
				(string)GetString(37366)
			};
			value.MMonthNames = new string[]
			{
				string.Empty,
				(string)GetString(37388),
				(string)GetString(37394),
				(string)GetString(37402),
				(string)GetString(37412),
				(string)GetString(37420),
				(string)GetString(37426),
				(string)GetString(37434),
				(string)GetString(37444),
				(string)GetString(37456),
				(string)GetString(36004),
				(string)GetString(37464),
				(string)GetString(37472),
				(string)GetString(37366)
			};
			// These are the same era ids the Coptic calculator uses.
			value.EraNames = new string[]
			{
				(string)GetString(17494),
				(string)GetString(17504)
			};
			localizationData = value;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static double Floor(double value)
		{
			return System.Math.Floor(value);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object GetString(int id)
		{
			return btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.appo(id);
		}

		/// <summary>
		/// Both operands are cast to string and compared with ==, which is a case-sensitive ordinal
		/// value comparison. Two nulls count as equal, and a non-string argument throws
		/// InvalidCastException.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static bool StringEquals(object left, object right)
		{
			return (string)left == (string)right;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void EnsureInitialized()
		{
			cJxwT5Abi5ieaPFhYb.VGBw0HDkD6ecRxNgrT.apsb();
		}
	}
}
