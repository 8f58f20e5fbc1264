using Telvozo.MyFamilyTree;

namespace HybridCalendars
{
	/// <summary>
	/// The Quaker calendar: months and days numbered in the calendar of Britain and its
	/// colonies, the Julian calendar up to 2 September 1752 and the Gregorian calendar from 14
	/// September 1752, the day that followed it.
	/// </summary>
	internal class HybridCalendar2 : CalendarAdapters.CalendarConverter
	{
		/// <summary>Day number of 14 September 1752 (Gregorian).</summary>
		private const double GregorianStart = 639797d;

		/// <summary>Year of the change.</summary>
		private const int ChangeYear = 1752;

		private static readonly Calendars3.JulianCalendar2 Julian = new Calendars3.JulianCalendar2();

		private static readonly CalendarAdapters.CalendarConverter Gregorian = new CalendarAdapters.CalendarConverter();

		internal override bool IsLeapYear(int year)
		{
			if (year < ChangeYear)
				return Julian.IsLeapYear(year);
			return Gregorian.IsLeapYear(year);
		}

		/// <summary>
		/// A date that falls before the change as a Gregorian date is read as a Julian one.
		/// </summary>
		internal override double ToJulianDay(CalendarDate date)
		{
			double day = Gregorian.ToJulianDay(date);
			if (day >= GregorianStart)
				return day;
			return Julian.ToJulianDay(date);
		}

		internal override CalendarDate FromJulianDay(double julianDay)
		{
			if (julianDay >= GregorianStart)
				return Gregorian.FromJulianDay(julianDay);
			return Julian.FromJulianDay(julianDay);
		}
	}
}
