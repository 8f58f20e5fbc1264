/*
 * Converts dates in a lunisolar calendar to and from day numbers by tying each year to the
 * Gregorian date of its new year, with subclasses supplying per-year data through GetYearInfo and
 * the era and name tables. GetYearInfo field 0 gives the leap month (0 for none), fields 1 and 2
 * the Gregorian month and day the year starts on, and field 3 a bit mask of 30-day months. Both
 * conversion directions go through a shared Gregorian calculator. Stored years have the era offset
 * removed: GetDateFromDateTimeParams applies it and GetUIDateFromDate undoes it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Telvozo.MyFamilyTree
{
	internal abstract class LunisolarCalendarCalculator : CalendarBase
	{
		/// <summary>
		/// Shared by every subclass. It supplies the Gregorian leap-year test and both day-number
		/// conversions this class relies on.
		/// </summary>
		private static CalendarBase gregorianCalendar = new GregorianCalendarCalculator();
		/// <summary>
		/// Zero-based count of days before each Gregorian month in a common year, e.g. index 2
		/// (March) is 59. The leap table adds one from March on.
		/// </summary>
		private static readonly int[] monthStartDays = { 0, 31, 59, 90, 120, 151, 181, 212, 243, 273, 304, 334 };
		private static readonly int[] leapYearMonthStartDays = { 0, 31, 60, 91, 121, 152, 182, 213, 244, 274, 305, 335 };

		internal int MinYear { get { return GetMinYear(); } }

		abstract internal int GetMinYear();

		internal int MaxYear { get { return GetMaxYear(); } }

		abstract internal int GetMaxYear();

		internal string LeapMonthPattern { get { return GetLeapMonthPattern(); } }

		abstract internal string GetLeapMonthPattern();

		abstract internal int GetYearInfo( int year, int field );

		virtual internal Dictionary<double, int> EraYearOffsets { get { return GetEraYearOffsets(); } }

		virtual internal Dictionary<double, int> GetEraYearOffsets() { return null; }

		virtual internal Dictionary<double, int> EraNumbers { get { return GetEraNumbers(); } }

		virtual internal Dictionary<double, int> GetEraNumbers() { return null; }

		virtual internal string[] CelestialStems { get { return GetCelestialStems(); } }

		virtual internal string[] GetCelestialStems() { return null; }

		virtual internal string[] EarthlyBranches { get { return GetEarthlyBranches(); } }

		virtual internal string[] GetEarthlyBranches() { return null; }

		internal override bool SupportsLeapMonths()
		{
			return true;
		}

		/// <summary>
		/// Takes the last entry whose key is not after date, so it depends on EraYearOffsets
		/// enumerating in ascending key order. That key then indexes EraNumbers. With no qualifying
		/// entry, the default key 0 is looked up.
		/// </summary>
		virtual internal int GetEra( double date )
		{
			return EraNumbers[EraYearOffsets.LastOrDefault( k => date >= k.Key ).Key];
		}

		/// <summary>
		/// The era is used as a position in the dictionary's enumeration order, not as a key.
		/// </summary>
		virtual internal int EraYearOffsetByIndex( double eraIndex )
		{
			return EraYearOffsets.ToArray()[( int )eraIndex].Value;
		}

		virtual internal double EraYearOffsetForDate( double date )
		{
			KeyValuePair<double, int> era = EraYearOffsets.LastOrDefault( k => date >= k.Key );
			return era.Value;
		}

		virtual internal double EraYearOffset( Date date )
		{
			return EraYearOffsets.ToArray()[date.Era].Value;
		}

		virtual internal int CycleYear( Date date )
		{
			return ( int )MathExtensions.Modulo( date.Year, 60 );
		}

		internal int StemIndex( int cycleYear )
		{
			return ( int )MathExtensions.Modulo( cycleYear, 10 );
		}

		internal int BranchIndex( int cycleYear )
		{
			return ( int )MathExtensions.Modulo( cycleYear, 12 );
		}

		/// <summary>
		/// Converts the era year to the stored count, then takes its place in the sixty-year cycle,
		/// whose remainders by 10 and 12 pick the stem and branch. Example with offset 0 and year 3
		/// outside era 0: (3 + 2637) mod 60 = 0, giving stem 0 and branch 0.
		/// </summary>
		internal string CycleYearName( double year, int era )
		{
			int eraOffset = EraYearOffsetByIndex( era );
			double cycleBase = year;

			// Era 0 counts years backwards, so year Y becomes 1 - Y, as in
			// GetDateFromDateTimeParams.
			if ( era == 0 )
			{
				cycleBase *= -1;
				cycleBase++;
			}

			cycleBase -= eraOffset;

			int cycleYear = ( int )MathExtensions.Modulo( cycleBase + 2637, 60 );
			int stem = StemIndex( cycleYear );
			int branch = BranchIndex( cycleYear );

			// The stored pattern receives the stem name first, then the branch name.
			return string.Format( ( string )ProtectedStrings.Get( 20236 ), CelestialStems[stem], EarthlyBranches[branch] );
		}

		/// <summary>The year's symbol: the earthly branch of its place in the sixty-year cycle.</summary>
		internal string GetYearSymbolName( double year, int era )
		{
			double cycleBase = era == 0 ? 1 - year : year;
			cycleBase -= EraYearOffsetByIndex( era );
			return EarthlyBranches[BranchIndex( ( int )MathExtensions.Modulo( cycleBase + 2637, 60 ) )];
		}

		/// <summary>
		/// The month is shown by its absolute value. The year is not used.
		/// </summary>
		virtual internal string LeapMonthTranslated( int month, int year )
		{
			return string.Format( ( string )ProtectedStrings.Get( 18718 ), Math.Abs( month ) );
		}

		/// <summary>
		/// The month is a position that counts the leap month. Month 1 tests bit 4096 and each
		/// later month the next lower bit, so month 13 tests bit 1. A set bit means 30 days.
		/// isLeapMonth is not consulted.
		/// </summary>
		internal override int GetDaysInMonth( int year, int month, bool isLeapMonth )
		{
			short monthMask = 4096;
			monthMask >>= month - 1;

			if ( ( GetYearInfo( year, 3 ) & monthMask ) == 0 )
				return 29;

			return 30;
		}

		/// <summary>
		/// Any nonzero leap-month field gives the year a thirteenth month.
		/// </summary>
		internal override int GetMonthsInYear( int year )
		{
			if ( GetYearInfo( year, 0 ) != 0 )
				return 13;

			return 12;
		}

		private static bool IsGregorianLeapYear( int year )
		{
			return gregorianCalendar.IsLeapYear( year );
		}

		private static Date GregorianDateFromTotalDays( double totalDays )
		{
			return gregorianCalendar.GetDateFromJulianDayNumber( totalDays );
		}

		private static double GregorianTotalDays( double year, double month, double day )
		{
			return gregorianCalendar.GetJulianDayNumberFrom( new Date( year, month, day, default( int? ), default( bool? ), default( bool? ) ) );
		}

		/// <summary>
		/// Adds day - 1 and the lengths of earlier months to the Gregorian day of year of the new
		/// year, then splits that total into a Gregorian year, month and day.
		/// </summary>
		internal override double GetJulianDayNumberFrom( Date a )
		{
			int year = ( int )a.Year;
			int monthIndex = MonthIndex( year, a );
			int daysIntoYear = ( int )a.Day - 1;

			for ( int month = 1; month < monthIndex; month++ )
				daysIntoYear += GetDaysInMonth( year, month, false );

			// The lunisolar year number is used directly as the Gregorian year in which it begins.
			int newYearMonth = GetYearInfo( year, 1 );
			int newYearDay = GetYearInfo( year, 2 );
			bool isLeapYear = IsGregorianLeapYear( year );
			int[] monthStarts = isLeapYear ? leapYearMonthStartDays : monthStartDays;
			int yearLength = isLeapYear ? 366 : 365;
			int dayOfYear = newYearDay;

			// Example: a new year on February 10 of a common year gives 10 + 31 = 41. Month 1 day
			// 1 then adds 0, giving February 10.
			if ( newYearMonth > 1 )
				dayOfYear += monthStarts[newYearMonth - 1];

			dayOfYear += daysIntoYear;

			int gregorianYear;

			// A total past the year's length moves into the next Gregorian year, e.g. 370 in a
			// common year becomes day 5.
			if ( dayOfYear <= yearLength )
				gregorianYear = year;
			else
			{
				gregorianYear = year + 1;
				dayOfYear -= yearLength;
			}

			int gregorianMonth = 1;

			// Stops at the first month whose start is not before dayOfYear. For example, 45 gives
			// month 2 and day 45 - 31 = 14.
			while ( gregorianMonth < 12 && monthStarts[gregorianMonth] < dayOfYear )
				gregorianMonth++;

			int gregorianDay = dayOfYear - monthStarts[gregorianMonth - 1];

			return GregorianTotalDays( gregorianYear, gregorianMonth, gregorianDay );
		}

		/// <summary>
		/// Finds the Gregorian day of year, moves to the previous lunisolar year if the date
		/// precedes this year's new year, rebases to that new year, then walks the month-length
		/// bits.
		/// </summary>
		internal override Date GetDateFromJulianDayNumber( double a )
		{
			Date gregorian = GregorianDateFromTotalDays( a );
			int gregorianDay = ( int )gregorian.Day;
			int gregorianMonth = ( int )gregorian.Month;
			int gregorianYear = ( int )gregorian.Year;
			bool isLeapYear = IsGregorianLeapYear( gregorianYear );
			int yearLength = isLeapYear ? 366 : 365;
			int dayOfYear = ( isLeapYear ? leapYearMonthStartDays : monthStartDays )[gregorianMonth - 1] + gregorianDay;
			int year = gregorianYear;
			int newYearMonth;
			int newYearDay;

			// A year past MaxYear has no year data, so the date is counted as part of MaxYear,
			// with its day count extended by yearLength.
			if ( year == MaxYear + 1 )
			{
				year--;
				dayOfYear += yearLength;
				newYearMonth = GetYearInfo( year, 1 );
				newYearDay = GetYearInfo( year, 2 );
			}
			else
			{
				newYearMonth = GetYearInfo( year, 1 );
				newYearDay = GetYearInfo( year, 2 );

				// A date before this year's new year belongs to the previous lunisolar year, so
				// counting restarts from that year's January 1 by adding its length.
				if ( gregorianMonth < newYearMonth || ( gregorianMonth == newYearMonth && gregorianDay < newYearDay ) )
				{
					year--;
					dayOfYear += IsGregorianLeapYear( year ) ? 366 : 365;
					newYearMonth = GetYearInfo( year, 1 );
					newYearDay = GetYearInfo( year, 2 );
				}
			}

			// Makes dayOfYear 1-based from the lunisolar new year. With the new year on Feb 10,
			// Gregorian day 41 becomes 41 - 31 - 9 = 1.
			dayOfYear -= monthStartDays[newYearMonth - 1];
			dayOfYear -= newYearDay - 1;

			short monthMask = 4096;
			int monthLengths = GetYearInfo( year, 3 );
			int monthLength = ( monthLengths & monthMask ) != 0 ? 30 : 29;
			int month = 1;

			// Removes whole months while more days remain than the current month holds, moving to
			// the next lower mask bit each time.
			while ( dayOfYear > monthLength )
			{
				dayOfYear -= monthLength;
				month++;
				monthMask >>= 1;
				monthLength = ( monthLengths & monthMask ) != 0 ? 30 : 29;
			}

			int day = dayOfYear;
			int leapMonth = GetYearInfo( year, 0 );
			// With leap month L, index L + 1 is the leap month and later indices drop by one. For
			// L = 4, index 5 is leap month 4 and index 6 is month 5.
			bool isLeapMonth = leapMonth > 0 && month == leapMonth + 1;

			if ( leapMonth > 0 && month > leapMonth )
				month--;

			int era = GetEra( a );

			return new Date( year, month, day, era, isLeapMonth, default( bool? ) );
		}

		internal override Date GetDateFromDateTimeParams( double? year, double month, double? day, int era, bool isLeapMonth, bool isLeapDay )
		{
			// Returns a default Date when the year or day is missing or the month is not positive.
			if ( !year.HasValue || !day.HasValue || month <= 0 )
				return default( Date );

			Date date;
			double eraOffset;

			if ( era == 0 )
			{
				year *= -1;
				year += 1;
			}

			date = new Date( ( int )year.Value, month, ( int )day.Value, era, isLeapMonth, isLeapDay );
			eraOffset = EraYearOffset( date );
			// The stored year has the era offset removed. GetUIDateFromDate adds it back.
			date.Year -= eraOffset;
			return date;
		}

		internal override UIDate GetUIDateFromDate( Date a )
		{
			double year = a.Year;

			// For era 0, a stored (1 - Y) - off becomes 1 - Y, then -Y, then Y, then Y - off. The
			// addition below restores Y.
			if ( a.Era == 0 )
			{
				year += EraYearOffset( a );
				year--;
				year *= -1;
				year -= EraYearOffset( a );
			}

			UIDate uiDate = new UIDate( year, a.Month, a.Day, a.Era, a.IsLeapMonth, a.IsLeapDay );
			double eraOffset = EraYearOffset( a );
			uiDate.Year += (int)eraOffset;
			return uiDate;
		}

		/// <summary>
		/// Turns a month position that counts the leap month into a month number and leap flag on
		/// day 1, using the same mapping as GetDateFromJulianDayNumber.
		/// </summary>
		internal override Date NewDate( int year, int monthIndex )
		{
			int leapMonth = GetYearInfo( year, 0 );
			bool isLeapMonth = false;

			if ( leapMonth > 0 && monthIndex > leapMonth )
			{
				monthIndex--;

				if ( leapMonth == monthIndex )
					isLeapMonth = true;
			}

			return new Date( year, monthIndex, 1, default( int? ), isLeapMonth, default( bool? ) );
		}

		/// <summary>
		/// Inverse of NewDate: the leap month and every later month move up one position.
		/// </summary>
		internal override int GetMonthFromDate( Date a )
		{
			if ( a.IsLeapMonth || ( GetYearInfo( ( int )a.Year, 0 ) > 0 && a.Month > GetYearInfo( ( int )a.Year, 0 ) ) )
				return ( int )a.Month + 1;

			return ( int )a.Month;
		}

		/// <summary>
		/// Only leap months have the base name wrapped in LeapMonthPattern.
		/// </summary>
		internal override string GetMonthOfYearString( Date a, string b, DateFormatter.TextOption c )
		{
			string d = base.GetMonthOfYearString( a, b, c );

			if ( a.IsLeapMonth )
				return string.Format( LeapMonthPattern, d );

			return d;
		}

		internal override int CurrentEra
		{
			// Same lookup as GetEra, keyed by today's date.
			get { return EraNumbers[EraYearOffsets.LastOrDefault( k => DateHelpers.Today() >= k.Key ).Key]; }
		}

		/// <summary>
		/// The era argument is not used.
		/// </summary>
		internal override double GetFirstDayOfYear( double era, double year )
		{
			return GetJulianDayNumberFrom( year );
		}

		protected LunisolarCalendarCalculator()
		{
		}

		/// <summary>
		/// Same position mapping as GetMonthFromDate, with the year passed separately.
		/// </summary>
		private int MonthIndex( int year, Date date )
		{
			int leapMonth = GetYearInfo( year, 0 );
			int index = ( int )date.Month;

			if ( leapMonth > 0 && ( index > leapMonth || date.IsLeapMonth ) )
				index++;

			return index;
		}
	}
}
