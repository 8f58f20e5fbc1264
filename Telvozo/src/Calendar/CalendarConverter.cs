/*
 * Converts dates between a lunisolar calendar and a reference solar calendar, and formats its
 * years and months. Subclasses supply per-year data through GetYearDatum: field 0 is the
 * leap-month number (0 if none), fields 1 and 2 are the reference month and day of New Year, and
 * field 3 is a bit mask of 30-day months. ToJulianDay and FromJulianDay both work through
 * day-of-year offsets in the reference calendar and hand the final step to it. Eras are looked up
 * in the start map by day, and the index map turns a start day into an era number.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;

namespace Calendar
{
	internal abstract class CalendarConverter : CalendarConversion2.CalendarConverter
	{
		/// <summary>
		/// Held as object and cast to the base converter at each use; all reference leap tests and
		/// Julian-day conversions go through it.
		/// </summary>
		private static readonly object referenceCalendar = new CalendarAdapters.CalendarConverter();
		// Days of the reference (Gregorian) year before the end of each month, index 0 for none.
		private static readonly object cumulativeDaysCommon = new Int32[] { 0, 31, 59, 90, 120, 151, 181, 212, 243, 273, 304, 334, 365 };
		private static readonly object cumulativeDaysLeap = new Int32[] { 0, 31, 60, 91, 121, 152, 182, 213, 244, 274, 305, 335, 366 };
		private System.Collections.Generic.Dictionary<System.Double,System.Int32> startMap;
		private System.Collections.Generic.Dictionary<System.Double,System.Int32> indexMap;
		private System.String[] shortNames;
		private System.String[] longNames;

		internal abstract int GetMinYear();

		/// <summary>
		/// FromJulianDay treats a reference year equal to this value plus one as the tail of this
		/// lunisolar year.
		/// </summary>
		internal virtual int GetMaxYear()
		{
			return __n010abaa052ccf2f8029ab651();
		}

		internal virtual int __n010abaa052ccf2f8029ab651()
		{
			return 0;
		}

		internal abstract string GetCalendarName();

		internal abstract int GetYearDatum(int year, int field);

		internal virtual System.Collections.Generic.Dictionary<System.Double,System.Int32> GetStartMap()
		{
			return startMap;
		}

		private void SetStartMap(System.Collections.Generic.Dictionary<System.Double,System.Int32> map)
		{
			startMap = map;
		}

		internal virtual System.Collections.Generic.Dictionary<System.Double,System.Int32> GetIndexMap()
		{
			return indexMap;
		}

		private void SetIndexMap(System.Collections.Generic.Dictionary<System.Double,System.Int32> map)
		{
			indexMap = map;
		}

		internal virtual System.String[] GetShortNames()
		{
			return shortNames;
		}

		private void SetShortNames(System.String[] names)
		{
			shortNames = names;
		}

		internal virtual System.String[] GetLongNames()
		{
			return GetSecondaryNames();
		}

		internal virtual System.String[] GetSecondaryNames()
		{
			return __n47ea183a3282dffef35e924d();
		}

		internal virtual System.String[] __n47ea183a3282dffef35e924d()
		{
			return longNames;
		}

		private void SetLongNames(System.String[] names)
		{
			longNames = names;
		}

		internal override bool SupportsLeapDays()
		{
			return true;
		}

		/// <summary>
		/// Takes the last entry whose start day is at or before the given day, which relies on the
		/// map enumerating its keys in ascending order.
		/// </summary>
		internal virtual System.Int32 GetYearFromDay(System.Double day)
		{
			var entry = GetStartMap().Where(k => day >= k.Key).LastOrDefault();
			return GetIndexMap()[entry.Key];
		}

		/// <summary>
		/// Index is a position in the map's enumeration order, not a key.
		/// </summary>
		internal virtual System.Int32 GetValueAtIndex(System.Double index)
		{
			return GetStartMap().ToArray()[(Int32)index].Value;
		}

		internal virtual System.Int32 GetValueAtDay(System.Double day)
		{
			var entry = GetStartMap().LastOrDefault(k => day >= k.Key);
			return entry.Value;
		}

		internal virtual System.Int32 GetEraStart(Telvozo.MyFamilyTree.CalendarDate date)
		{
			return GetStartMap().ToArray()[date.Era].Value;
		}

		internal virtual System.Int32 GetCycleYear(Telvozo.MyFamilyTree.CalendarDate date)
		{
			return (Int32)Numerics.MathHelper.ReverseModulo(date.Year, 60);
		}

		internal static int ComputeStem(int value)
		{
			return (Int32)Numerics.MathHelper.ReverseModulo(value, 10);
		}

		internal static int ComputeBranch(int value)
		{
			return (Int32)Numerics.MathHelper.ReverseModulo(value, 12);
		}

		/// <summary>
		/// For era 0 the year is turned into 1 - year, so 5 becomes -4, before the era offset is
		/// taken off. The shifted year is reduced modulo 60, and that cycle year, reduced modulo 10
		/// and modulo 12, picks a short name and a long name.
		/// </summary>
		internal String FormatStemBranch(Double year, Int32 era)
		{
			int offset;

			offset = GetValueAtIndex(era);
			if (era == 0)
			{
				year *= (-1);
				year += 1;
			}
			year -= offset;

			var cycleYear = (Int32)Numerics.MathHelper.ReverseModulo(year + 2637, 60);
			var stem = ComputeStem(cycleYear);
			var branch = ComputeBranch(cycleYear);
			var label = String.Format(CultureInfo.CurrentCulture, Localization3.StringTable.cwao(83472), GetShortNames()[stem], GetLongNames()[branch]);

			return label;
		}

		/// <summary>
		/// Shifts the year the same way as FormatStemBranch, then formats January 1 of the result
		/// through the reference calendar and joins its year and era texts.
		/// </summary>
		internal virtual System.String FormatYearLabel(System.Int32 year, System.Int32 era)
		{
			int offset = GetValueAtIndex(era);

			var labelYear = year;
			if (era == 0)
			{
				labelYear *= (-1);
				labelYear++;
			}
			labelYear -= offset;

			var date = new Telvozo.MyFamilyTree.CalendarDate(labelYear, 1, 1);
			var yearText = ((CalendarConversion2.CalendarConverter)referenceCalendar).FormatYear(date, Localization3.StringTable.cwao(83488), DateDisplay.DateFormatting2.LeapMode.Short);
			var eraText = ((CalendarConversion2.CalendarConverter)referenceCalendar).FormatEra(date, DateDisplay.DateFormatting2.LeapMode.Long);
			return String.Format(CultureInfo.CurrentCulture, Localization3.StringTable.cwao(83472), yearText, eraText);
		}

		/// <summary>
		/// Copies the raw bytes, so the value order follows the platform's memory layout; an odd
		/// trailing byte has no room in the result.
		/// </summary>
		internal static ushort[] ConvertBytesToUshorts(Object data)
		{
			ushort[] values;

			values = new UInt16[((Array)data).Length / 2];

			Buffer.BlockCopy((Array)data, 0, values, 0, ((Array)data).Length);
			return values;
		}

		/// <summary>
		/// Month here is a position that counts the leap month, so 13 positions are possible. The
		/// mask starts at bit 12 for position 1 and moves down one bit per position; a set bit
		/// means 30 days, otherwise 29.
		/// </summary>
		internal override System.Int32 GetDaysInMonth2(System.Int32 year, System.Int32 month, System.Boolean isLeapMonth)
		{
			Int16 monthMask = 4096;
			monthMask >>= (month - 1);
			if ((GetYearDatum(year, 3) & monthMask) != 0)
				return 30;
			return 29;
		}

		internal override System.Int32 GetLeapMonthOffset(Int32 year)
		{
			return 30;
		}

		internal override System.Int32 CountMonthsInYear(Int32 year)
		{
			bool hasLeapMonth;

			hasLeapMonth = GetYearDatum(year, 0) != 0;
			if (hasLeapMonth)
				return 13;
			return 12;
		}

		private static bool IsReferenceLeapYear(Int32 year)
		{
			return ((CalendarConversion2.CalendarConverter)referenceCalendar).IsLeapYear(year);
		}

		private static Telvozo.MyFamilyTree.CalendarDate ReferenceFromJulianDay(Double julianDay)
		{
			return ((CalendarConversion2.CalendarConverter)referenceCalendar).FromJulianDay(julianDay);
		}

		private static Double ReferenceToJulianDay(Int32 year, Int32 month, Int32 day)
		{
			return ((CalendarConversion2.CalendarConverter)referenceCalendar).ToJulianDay(new Telvozo.MyFamilyTree.CalendarDate(year, month, day));
		}

		internal override System.Double ToJulianDay(Telvozo.MyFamilyTree.CalendarDate date)
		{
			int year;
			int monthIndex;
			int days;
			int newYearMonth;
			int[] cumulativeDays;
			int daysInYear;
			int dayOfYear;
			int targetYear;
			int month;
			int day;

			year = date.Year;
			monthIndex = GetMonthIndex(year, date);
			// Days before the given day, counted from the lunisolar New Year.
			days = date.Day - 1;
			for (month = 1; month < monthIndex; month++)
			{
				days += GetDaysInMonth2(year, month, false);
			}
			newYearMonth = GetYearDatum(year, 1);
			dayOfYear = GetYearDatum(year, 2);
			var isLeapYear = IsReferenceLeapYear(year);
			cumulativeDays = (Int32[])(isLeapYear ? cumulativeDaysLeap : cumulativeDaysCommon);
			daysInYear = isLeapYear ? 366 : 365;
			// Adds the days of the reference months before New Year's month to the New Year day,
			// giving its day of the reference year.
			if (newYearMonth > 1)
				dayOfYear += cumulativeDays[newYearMonth - 1];
			dayOfYear += days;

			targetYear = year;
			// A date past the end of the reference year carries over into the following year.
			if (dayOfYear > daysInYear)
			{
				targetYear = year + 1;
				dayOfYear -= daysInYear;
			}

			// Finds the first month whose running total reaches the day; for day 45 in a common
			// year that is month 2, and day = 45 - 31 = 14.
			for (month = 1; month < 12; month++)
			{
				if (cumulativeDays[month] >= dayOfYear)
					break;
			}
			day = dayOfYear - cumulativeDays[month - 1];

			return ReferenceToJulianDay(targetYear, month, day);
		}

		internal override Telvozo.MyFamilyTree.CalendarDate FromJulianDay(System.Double julianDay)
		{
			var reference = ReferenceFromJulianDay(julianDay);
			int referenceDay = reference.Day;
			int referenceMonth = reference.Month;
			int referenceYear = reference.Year;
			bool referenceLeapYear = IsReferenceLeapYear(referenceYear);
			int referenceDaysInYear = referenceLeapYear ? 366 : 365;
			// Day of the reference year, 1-based.
			int dayOfYear = (referenceLeapYear ? ((int[])cumulativeDaysLeap)[referenceMonth - 1] : ((int[])cumulativeDaysCommon)[referenceMonth - 1]) + referenceDay;
			int year = referenceYear;
			int newYearMonth;
			int newYearDay;

			if (year == GetMaxYear() + 1)
			{
				year--;
				dayOfYear += referenceDaysInYear;
				newYearMonth = GetYearDatum(year, 1);
				newYearDay = GetYearDatum(year, 2);
			}
			else
			{
				newYearMonth = GetYearDatum(year, 1);
				newYearDay = GetYearDatum(year, 2);
				// A reference date before this year's New Year belongs to the previous lunisolar
				// year, so the length of that reference year is added to keep counting from its
				// New Year.
				if (referenceMonth < newYearMonth || (referenceMonth == newYearMonth && referenceDay < newYearDay))
				{
					year--;
					dayOfYear += IsReferenceLeapYear(year) ? 366 : 365;
					newYearMonth = GetYearDatum(year, 1);
					newYearDay = GetYearDatum(year, 2);
				}
			}

			// These two steps make dayOfYear 1-based from the lunisolar New Year.
			dayOfYear -= ((int[])cumulativeDaysCommon)[newYearMonth - 1];
			dayOfYear -= newYearDay - 1;

			short monthMask = 4096;
			int monthData = GetYearDatum(year, 3);
			int daysInMonth = (monthData & monthMask) == 0 ? 29 : 30;
			int month = 1;
			// Walks months from the top mask bit, taking off each month's length until the day
			// fits.
			while (dayOfYear > daysInMonth)
			{
				dayOfYear -= daysInMonth;
				month++;
				monthMask >>= 1;
				daysInMonth = (monthData & monthMask) != 0 ? 30 : 29;
			}

			int day = dayOfYear;
			int leapMonth = GetYearDatum(year, 0);
			// A leap month L sits at position L + 1 and repeats month L; with L = 4, position 5
			// becomes leap month 4 and position 6 becomes month 5.
			bool isLeapMonth = leapMonth > 0 && month == leapMonth + 1;
			if (leapMonth > 0 && month > leapMonth)
				month--;

			int era = GetYearFromDay(julianDay);
			return new Telvozo.MyFamilyTree.CalendarDate(year, month, day, era, isLeapMonth, null);
		}

		/// <summary>
		/// For era 0 the entered year becomes 1 - year; the era start is then taken off for every
		/// era.
		/// </summary>
		internal override Telvozo.MyFamilyTree.CalendarDate FromUIDate(System.Nullable<System.Int32> year, System.Int32 month, System.Nullable<System.Int32> day, System.Int32 era, System.Boolean isLeapMonth, System.Boolean isLeapDay)
		{
			if (year.HasValue && era == 0)
			{
				year = year.GetValueOrDefault() * -1;
				year = year.GetValueOrDefault() + 1;
			}
			var date = new Telvozo.MyFamilyTree.CalendarDate(year.GetValueOrDefault(), month, day.GetValueOrDefault(), era, isLeapMonth, isLeapDay);
			int eraStart = GetEraStart(date);
			date.Year -= eraStart;
			return date;
		}

		/// <summary>
		/// Reverses FromUIDate's sign change for era 0, then takes off the era start for era 0 and
		/// adds it for other eras.
		/// </summary>
		internal override Telvozo.MyFamilyTree.UIDate ToUIDate(Telvozo.MyFamilyTree.CalendarDate date)
		{
			Telvozo.MyFamilyTree.UIDate uiDate;
			int eraStart;
			var year = date.Year;
			if (date.Era == 0)
			{
				year -= 1;
				year *= (-1);
			}
			uiDate = new Telvozo.MyFamilyTree.UIDate(year, date.Month, date.Day, date.Era, date.IsLeapMonth, date.IsLeapDay);
			eraStart = GetEraStart(date);
			if (date.Era == 0)
				uiDate.Year -= eraStart;
			else
				uiDate.Year += eraStart;

			return uiDate;
		}

		/// <summary>
		/// Turns a month position into a label: with leap month 4, position 5 gives month 4 flagged
		/// as leap and position 6 gives month 5.
		/// </summary>
		internal override Telvozo.MyFamilyTree.CalendarDate CreateDate(System.Int32 year, System.Int32 month)
		{
			bool isLeapMonth;
			int leapMonth = GetYearDatum(year, 0);
			isLeapMonth = false;
			if (leapMonth > 0 && month > leapMonth)
			{
				month -= 1;
				if (month == leapMonth)
					isLeapMonth = true;
			}

			return new Telvozo.MyFamilyTree.CalendarDate(year, month, 1, default(int?), isLeapMonth);
		}

		/// <summary>
		/// Gives the month's position in the year; a leap month is counted one past its label, as
		/// is every month after the leap month.
		/// </summary>
		internal override System.Int32 GetMonthOrdinal(Telvozo.MyFamilyTree.CalendarDate date)
		{
			int leapMonth = GetYearDatum(date.Year, 0);
			if (date.IsLeapMonth)
				return date.Month + 1;
			if (leapMonth > 0 && date.Month > leapMonth)
				return date.Month + 1;
			return date.Month;
		}

		internal override System.String FormatMonth(Telvozo.MyFamilyTree.CalendarDate date, System.String format, DateDisplay.DateFormatting2.LeapMode mode)
		{
			var monthText = base.FormatMonth(date, format, mode);
			if (date.IsLeapMonth)
			{
				// For a leap month, the calendar name is used as the format string that wraps the
				// month text.
				return String.Format(CultureInfo.CurrentCulture, GetCalendarName(), monthText);
			}
			return monthText;
		}

		internal override System.Int32 GetMinimumEra()
		{
			// Picks the era whose start day is the last one at or before today's fixed date.
			return GetIndexMap()[GetStartMap().Where(k => DateConversion.DateHelper.GetTodayFixedDate() >= k.Key).LastOrDefault().Key];
		}

		/// <summary>
		/// Moves a date's month and day into another year. The leap flag is kept only if a round
		/// trip in the target year gives back the same leap month, and a day past that month's end
		/// is cut back, so day 30 in a 29-day month becomes day 29.
		/// </summary>
		internal override double ToJulianDayInMonth(double julianDay, Int32 year)
		{
			var source = FromJulianDay(julianDay);
			var probe = FromJulianDay(ToJulianDay(new Telvozo.MyFamilyTree.CalendarDate(year, source.Month, source.Day, source.Era, source.IsLeapMonth, false)));
			var isLeapMonth = probe.IsLeapMonth && source.IsLeapMonth && probe.Month == source.Month;
			var daysInMonth = GetDaysInMonth2(year, GetMonthIndex(year, new Telvozo.MyFamilyTree.CalendarDate(year, source.Month, 1, source.Era, isLeapMonth, false)), isLeapMonth);
			var day = source.Day <= daysInMonth ? source.Day : daysInMonth;
			return ToJulianDay(new Telvozo.MyFamilyTree.CalendarDate(year, source.Month, 1, source.Era, isLeapMonth, false)) + day - 1;
		}

		protected CalendarConverter()
		{
		}

		/// <summary>
		/// Turns a month label and leap flag into a position that counts the leap month, the
		/// inverse of CreateDate.
		/// </summary>
		private int GetMonthIndex(int year, Telvozo.MyFamilyTree.CalendarDate date)
		{
			int month = date.Month;
			int leapMonth = GetYearDatum(year, 0);
			if (leapMonth > 0 && (month > leapMonth || date.IsLeapMonth))
				month++;
			return month;
		}
	}
}
