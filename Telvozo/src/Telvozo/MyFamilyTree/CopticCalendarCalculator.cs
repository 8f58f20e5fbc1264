/*
 * Converts between day numbers and dates of a thirteen-month calendar, with twelve 30-day months
 * and a final month of 5 or 6 days, and supplies the names used to display those dates. The static
 * constructor builds one CalendarData and two CalendarLocalizationData sets once, and the getters
 * hand those same objects to every instance. GetJulianDayNumberFrom is a closed formula.
 * GetDateFromJulianDayNumber estimates the year, then calls GetJulianDayNumberFrom for the first
 * day of that year and of the found month to get month and day, so the two methods must stay
 * consistent. A year is a leap year when it leaves 3 on division by 4.
 */
using System;

namespace Telvozo.MyFamilyTree
{
	internal class CopticCalendarCalculator : CalendarBase
	{
		/// <summary>
		/// Typed as object and cast on each read in the getters. Assigned only in the static
		/// constructor, so storing the wrong type there would surface as an InvalidCastException at
		/// the first getter call.
		/// </summary>
		private static readonly object calendarData;
		private static readonly object localizationData;
		private static readonly object alternateLocalizationData;

		/// <summary>
		/// Returns the one shared instance rather than a copy, so a change made through it is seen
		/// by every CopticCalendarCalculator.
		/// </summary>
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
		/// A second name set built from different string ids. Its era names use the same ids as the
		/// primary set.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)][System.Runtime.CompilerServices.SpecialName]
		internal override CalendarLocalizationData GetAlternateLocalizationData()
		{
			return (CalendarLocalizationData)alternateLocalizationData;
		}

		/// <summary>
		/// This agrees with GetJulianDayNumberFrom, where Floor(Year/4) first grows at year 4. As a
		/// result year 3 spans 366 day numbers, from Epoch+730 to Epoch+1095, and year 4 starts at
		/// Epoch+1096.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal override bool IsLeapYear(double year)
		{
			return MathExtensions.Modulo(year, 4d) == 3d;
		}

		/// <summary>
		/// The count is the same for every year, because a leap year adds a day to month 13 rather
		/// than adding a month.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal override int GetMonthsInYear(int year)
		{
			return MonthsInCalendarYear;
		}

		/// <summary>
		/// Month 13 has 6 days in a leap year such as year 3 and 5 days in a year such as year 4.
		/// Any other month number, including 0 or 14, gets 30 because the month is not
		/// range-checked.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal override int GetDaysInMonth(int year, int month, bool option)
		{
			if (month == 13)
			{
				if (!IsLeapYear(year))
				{
					return 5;
				}
				return 6;
			}
			return 30;
		}

		/// <summary>
		/// Adds 365 days per past year, Floor(Year/4) leap days, 30 days per past month and Day,
		/// minus 1, so year 1 month 1 day 1 maps to Epoch itself. Example: year 2, month 1, day 1
		/// gives Epoch - 1 + 365 + 0 + 0 + 1 = Epoch + 365.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal override double GetJulianDayNumberFrom(Date date)
		{
			return Epoch - 1 + 365d * (date.Year - 1d) + Floor(date.Year / 4d) + 30d * (date.Month - 1d) + date.Day;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal override Date GetDateFromJulianDayNumber(double fixedDate)
		{
			// The factor is 1/1461, the number of days in one four-year cycle (3×365+366), and the
			// +1463 offset makes the floor land on the right year at cycle ends. Example:
			// Epoch+1095 gives (4380+1463)/1461 = 3.9993, so year 3. Epoch+1096 gives 5847/1461 =
			// 4.002, so year 4.
			double year = Floor(0.0006844626967830253 * (4d * (fixedDate - Epoch) + 1463d));
			// Multiplying by 1/30 turns the days since the first of the year into whole 30-day
			// months. Continuing the example, Epoch+1095 minus the first day of year 3 (Epoch+730)
			// is 365, which floors to 12, giving month 13.
			double month = 1d + Floor(0.03333333333333333 * (fixedDate - GetJulianDayNumberFrom(new Date(year, 1d, 1d, (int?)null, default(bool?), default(bool?)))));
			// The first day of month 13 of year 3 is Epoch+1090, so the day is 1095 + 1 - 1090 =
			// 6, the leap day.
			double day = fixedDate + 1d - GetJulianDayNumberFrom(new Date(year, month, 1d, (int?)null, default(bool?), default(bool?)));
			return new Date(year, month, day, (int?)null, default(bool?), default(bool?));
		}

		/// <summary>
		/// The instance holds no state of its own, because all calendar data lives in the static
		/// fields.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public CopticCalendarCalculator()
		{
			EnsureInitialized();
		}

		/// <summary>
		/// Runs once per type, before first use, and fills all three static fields.
		/// EnsureInitialized is called ahead of every GetString lookup. If anything here throws,
		/// the type stays unusable for the rest of the process through TypeInitializationException.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		static CopticCalendarCalculator()
		{
			EnsureInitialized();
			// MonthsInCalendarLeapYear equals MonthsInCalendarYear because leap years only
			// lengthen month 13. DaysInCalendarWeek matches the seven day names below.
			calendarData = new CalendarData
			{
				Abbreviation = (string)GetString(38040),
				Epoch = 103605,
				FirstMonthOfYear = 1,
				FirstDayOfWeek = 6,
				DaysInCalendarWeek = 7,
				MonthsInCalendarYear = 13,
				MonthsInCalendarLeapYear = 13,
				NamedMonthsInYear = 13
			};
			CalendarLocalizationData value = new CalendarLocalizationData();
			value.DayOfWeekNames = new string[]
			{
				(string)GetString(38048),
				(string)GetString(38066),
				(string)GetString(38082),
				(string)GetString(38098),
				(string)GetString(38116),
				(string)GetString(38128),
				(string)GetString(38142)
			};
			// The short names reuse the exact ids of the full names, so both lists hold the same
			// text.
			value.ShortDayOfWeekNames = new string[]
			{
				(string)GetString(38048),
				(string)GetString(38066),
				(string)GetString(38082),
				(string)GetString(38098),
				(string)GetString(38116),
				(string)GetString(38128),
				(string)GetString(38142)
			};
			// There are 14 entries, with string.Empty at index 0, so a month number from 1 to 13
			// indexes its name directly.
			value.MMMMMonthNames = new string[]
			{
				string.Empty,
				(string)GetString(38162),
				(string)GetString(38176),
				(string)GetString(38190),
				(string)GetString(38204),
				(string)GetString(38218),
				(string)GetString(38230),
				(string)GetString(38242),
				(string)GetString(38264),
				(string)GetString(38284),
				(string)GetString(38300),
				(string)GetString(38314),
				(string)GetString(38326),
				(string)GetString(38342)
			};
			// These use the same ids as the MMMM list, so long and abbreviated month names
			// coincide.
			value.MMMMonthNames = new string[]
			{
				string.Empty,
				(string)GetString(38162),
				(string)GetString(38176),
				(string)GetString(38190),
				(string)GetString(38204),
				(string)GetString(38218),
				(string)GetString(38230),
				(string)GetString(38242),
				(string)GetString(38264),
				(string)GetString(38284),
				(string)GetString(38300),
				(string)GetString(38314),
				(string)GetString(38326),
				(string)GetString(38342)
			};
			value.EraNames = new string[]
			{
				(string)GetString(17494),
				(string)GetString(17504)
			};
			localizationData = value;
			// localizationData already holds the first object, so assigning a new object to value
			// leaves that object untouched.
			value = new CalendarLocalizationData();
			value.DayOfWeekNames = new string[]
			{
				(string)GetString(38372),
				(string)GetString(38392),
				(string)GetString(38408),
				(string)GetString(38428),
				(string)GetString(38446),
				(string)GetString(38460),
				(string)GetString(38474)
			};
			value.ShortDayOfWeekNames = new string[]
			{
				(string)GetString(38372),
				(string)GetString(38392),
				(string)GetString(38408),
				(string)GetString(38428),
				(string)GetString(38446),
				(string)GetString(38460),
				(string)GetString(38474)
			};
			value.MMMMMonthNames = new string[]
			{
				string.Empty,
				(string)GetString(38496),
				(string)GetString(38512),
				(string)GetString(38526),
				(string)GetString(38542),
				(string)GetString(38556),
				(string)GetString(38568),
				(string)GetString(38584),
				(string)GetString(38606),
				(string)GetString(38626),
				(string)GetString(38644),
				(string)GetString(38658),
				(string)GetString(38670),
				(string)GetString(38686)
			};
			value.MMMMonthNames = new string[]
			{
				string.Empty,
				(string)GetString(38496),
				(string)GetString(38512),
				(string)GetString(38526),
				(string)GetString(38542),
				(string)GetString(38556),
				(string)GetString(38568),
				(string)GetString(38584),
				(string)GetString(38606),
				(string)GetString(38626),
				(string)GetString(38644),
				(string)GetString(38658),
				(string)GetString(38670),
				(string)GetString(38686)
			};
			value.EraNames = new string[]
			{
				(string)GetString(17494),
				(string)GetString(17504)
			};
			alternateLocalizationData = value;
		}

		/// <summary>
		/// Math.Floor rounds toward negative infinity, so Floor(-0.25) is -1. This matters for
		/// years or day numbers before the epoch.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static double Floor(double value)
		{
			return System.Math.Floor(value);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void EnsureInitialized()
		{
			cJxwT5Abi5ieaPFhYb.VGBw0HDkD6ecRxNgrT.apsb();
		}

		/// <summary>
		/// Every caller casts the returned object to string.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object GetString(int id)
		{
			return btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.appo(id);
		}
	}
}
