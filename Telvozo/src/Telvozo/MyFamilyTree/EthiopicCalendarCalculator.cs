/*
 * Converts between day numbers and dates of a thirteen-month calendar: twelve 30-day months and a
 * closing month of 6 days when the year modulo 4 is 3, otherwise 5 days. The arithmetic matches
 * the Coptic calculator, but with Epoch 2796 and its own name strings and era names. The static
 * constructor fills one CalendarData and two localization sets, which the getters return as shared
 * objects. GetDateFromJulianDayNumber derives the year from a four-year cycle of 1461 days, then
 * calls GetJulianDayNumberFrom for the start of that year and of the found month, so those two
 * methods have to agree.
 */
using System;

namespace Telvozo.MyFamilyTree
{
	internal class EthiopicCalendarCalculator : CalendarBase
	{
		/// <summary>
		/// Typed as object and cast on each read in the getters. Assigned only in the static
		/// constructor.
		/// </summary>
		private static readonly object calendarData;
		private static readonly object localizationData;
		private static readonly object alternateLocalizationData;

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
		/// Returns the second name set, built from different string ids but with the same era ids
		/// as the primary set.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)][System.Runtime.CompilerServices.SpecialName]
		internal override CalendarLocalizationData GetAlternateLocalizationData()
		{
			return (CalendarLocalizationData)alternateLocalizationData;
		}

		/// <summary>
		/// Agrees with the forward formula. Floor(Year/4) first adds a day at year 4, so with Epoch
		/// 2796 year 3 runs from 3526 to 3891, which is 366 days.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal override bool IsLeapYear(double year)
		{
			return MathExtensions.Modulo(year, 4d) == 3d;
		}

		/// <summary>
		/// The count stays the same in leap years, because only month 13 grows.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal override int GetMonthsInYear(int year)
		{
			return MonthsInCalendarYear;
		}

		/// <summary>
		/// Example: year 3 month 13 gives 6, and year 4 month 13 gives 5. Every other month number,
		/// even one out of range, gives 30.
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
		/// With Epoch 2796, year 1 month 1 day 1 gives 2795 + 0 + 0 + 0 + 1 = 2796. Year 4 month 1
		/// day 1 gives 2795 + 1095 + 1 + 0 + 1 = 3892.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal override double GetJulianDayNumberFrom(Date date)
		{
			return Epoch - 1 + 365d * (date.Year - 1d) + Floor(date.Year / 4d) + 30d * (date.Month - 1d) + date.Day;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal override Date GetDateFromJulianDayNumber(double fixedDate)
		{
			// The factor is 1/1461. Example: 3891 gives (4×1095 + 1463)/1461 = 3.9993, so year 3.
			// 3892 gives 5847/1461 = 4.002, so year 4, which lines up exactly with the forward
			// formula at the year boundary.
			double year = Floor(0.0006844626967830253 * (4d * (fixedDate - Epoch) + 1463d));
			// For 3891, the first day of year 3 is 3526 and the difference is 365. Dividing by 30
			// floors to 12, so the month is 13.
			double month = 1d + Floor(0.03333333333333333 * (fixedDate - GetJulianDayNumberFrom(new Date(year, 1d, 1d, (int?)null, default(bool?), default(bool?)))));
			// The first day of month 13 of year 3 is 2795 + 730 + 0 + 360 + 1 = 3886, so the day
			// is 3891 + 1 - 3886 = 6.
			double day = fixedDate + 1d - GetJulianDayNumberFrom(new Date(year, month, 1d, (int?)null, default(bool?), default(bool?)));
			return new Date(year, month, day, (int?)null, default(bool?), default(bool?));
		}

		/// <summary>
		/// The instance holds no state of its own, because every field is static.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public EthiopicCalendarCalculator()
		{
			EnsureInitialized();
		}

		/// <summary>
		/// Runs once per type, before first use. EnsureInitialized is called ahead of every
		/// GetString lookup. An exception here leaves the type unusable through
		/// TypeInitializationException.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		static EthiopicCalendarCalculator()
		{
			EnsureInitialized();
			// Leap years keep 13 months, so both month counts are 13. DaysInCalendarWeek matches
			// the seven day names.
			calendarData = new CalendarData
			{
				Abbreviation = (string)GetString(37482),
				Epoch = 2796,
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
				(string)GetString(37490),
				(string)GetString(37500),
				(string)GetString(37508),
				(string)GetString(37520),
				(string)GetString(37530),
				(string)GetString(37540),
				(string)GetString(37550)
			};
			// The short names reuse the ids of the full names, so both lists hold the same text.
			value.ShortDayOfWeekNames = new string[]
			{
				(string)GetString(37490),
				(string)GetString(37500),
				(string)GetString(37508),
				(string)GetString(37520),
				(string)GetString(37530),
				(string)GetString(37540),
				(string)GetString(37550)
			};
			// There are 14 entries, with string.Empty at index 0, so months 1 to 13 index their
			// names directly.
			value.MMMMMonthNames = new string[]
			{
				string.Empty,
				(string)GetString(37560),
				(string)GetString(37574),
				(string)GetString(37586),
				(string)GetString(37596),
				(string)GetString(37608),
				(string)GetString(37616),
				(string)GetString(37628),
				(string)GetString(37640),
				(string)GetString(37652),
				(string)GetString(37664),
				(string)GetString(37672),
				(string)GetString(37682),
				(string)GetString(37692)
			};
			value.MMMMonthNames = new string[]
			{
				string.Empty,
				(string)GetString(37560),
				(string)GetString(37574),
				(string)GetString(37586),
				(string)GetString(37596),
				(string)GetString(37608),
				(string)GetString(37616),
				(string)GetString(37628),
				(string)GetString(37640),
				(string)GetString(37652),
				(string)GetString(37664),
				(string)GetString(37672),
				(string)GetString(37682),
				(string)GetString(37692)
			};
			// These era ids differ from those used by the Coptic and Egyptian calculators. The
			// alternate set below reuses them.
			value.EraNames = new string[]
			{
				(string)GetString(37702),
				(string)GetString(37714)
			};
			localizationData = value;
			// localizationData already holds the first object, so building the second one does not
			// affect it.
			value = new CalendarLocalizationData();
			value.DayOfWeekNames = new string[]
			{
				(string)GetString(37722),
				(string)GetString(37734),
				(string)GetString(37748),
				(string)GetString(37768),
				(string)GetString(37784),
				(string)GetString(37800),
				(string)GetString(37810)
			};
			value.ShortDayOfWeekNames = new string[]
			{
				(string)GetString(37722),
				(string)GetString(37734),
				(string)GetString(37748),
				(string)GetString(37768),
				(string)GetString(37784),
				(string)GetString(37800),
				(string)GetString(37810)
			};
			value.MMMMMonthNames = new string[]
			{
				string.Empty,
				(string)GetString(37828),
				(string)GetString(37848),
				(string)GetString(37864),
				(string)GetString(37880),
				(string)GetString(37898),
				(string)GetString(37908),
				(string)GetString(37926),
				(string)GetString(37944),
				(string)GetString(37962),
				(string)GetString(37978),
				(string)GetString(37990),
				(string)GetString(38004),
				(string)GetString(38020)
			};
			value.MMMMonthNames = new string[]
			{
				string.Empty,
				(string)GetString(37828),
				(string)GetString(37848),
				(string)GetString(37864),
				(string)GetString(37880),
				(string)GetString(37898),
				(string)GetString(37908),
				(string)GetString(37926),
				(string)GetString(37944),
				(string)GetString(37962),
				(string)GetString(37978),
				(string)GetString(37990),
				(string)GetString(38004),
				(string)GetString(38020)
			};
			value.EraNames = new string[]
			{
				(string)GetString(37702),
				(string)GetString(37714)
			};
			alternateLocalizationData = value;
		}

		/// <summary>
		/// Math.Floor rounds toward negative infinity, for example Floor(-0.25) = -1. This applies
		/// to Year/4 for years below 1.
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
