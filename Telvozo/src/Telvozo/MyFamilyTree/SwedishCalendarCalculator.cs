/*
 * Converts between dates and day numbers for a Julian-style calendar in which 1700 is not leap.
 * Both directions pin 1 March 1700 and 30 February 1712 to fixed day numbers and shift the days
 * between them back by one.
 */
using System;
namespace Telvozo.MyFamilyTree
{
	internal class SwedishCalendarCalculator : JulianCalendarCalculator
	{
		private static readonly CalendarData calendarData;

		internal override CalendarData GetData()
		{
			return calendarData;
		}

		internal override bool IsLeapYear(double a)
		{
			return MathExtensions.Modulo(a, 4.0) == 0.0 && a != 1700.0;
		}

		internal override double GetJulianDayNumberFrom(Date a)
		{
			if (a.Day == 30.0 && a.Month == 2.0 && a.Year == 1712.0) {
				return 625000.0;
			}
			if (a.Day == 1.0 && a.Month == 3.0 && a.Year == 1700.0) {
				return 620617.0;
			}
			// From March on, 2 days are subtracted, or 1 when base.IsLeapYear holds; this is the
			// inherited rule, not this class's override that excludes 1700.
			int correction;
			if (a.Month <= 2.0) {
				correction = 0;
			}
			else if (base.IsLeapYear(a.Year)) {
				correction = -1;
			}
			else {
				correction = -2;
			}
			double year = a.Year;
			double fixedDate = Epoch - 1 + 365.0 * (year - 1.0) + Math.Floor((year - 1.0) / 4.0)
				+ Math.Floor(0.08333333333333333 * (367.0 * a.Month - 362.0)) + correction + a.Day;
			// Results from 620617 to 625000 move back one day, so a computed 620617 becomes
			// 620616.
			if (620617.0 <= fixedDate && fixedDate <= 625000.0) {
				fixedDate--;
			}
			return fixedDate;
		}

		internal override double GetYearFromJulianDayNumber(double a)
		{
			// Goes through the full conversion, so the pinned days and the shift also decide the
			// year.
			return GetDateFromJulianDayNumber(a).Year;
		}

		internal override Date GetDateFromJulianDayNumber(double a)
		{
			if (a == 625000.0) {
				return new Date(1712.0, 2.0, 30.0, (int?)null, (bool?)null, (bool?)null);
			}
			if (a == 620617.0) {
				return new Date(1700.0, 3.0, 1.0, (int?)null, (bool?)null, (bool?)null);
			}
			double year = Math.Floor(0.0006844626967830253 * (4.0 * (a - Epoch) + 1464.0));
			double priorDays = a - GetJulianDayNumberFrom(new Date(year, 1.0, 1.0, (int?)null, (bool?)null, (bool?)null));
			int correction;
			// Before 1 March of the estimated year there is no correction. Otherwise it adds 1 or
			// 2 by this class's own leap rule, undoing the forward subtraction.
			if (a < GetJulianDayNumberFrom(new Date(year, 3.0, 1.0, (int?)null, (bool?)null, (bool?)null))) {
				correction = 0;
			}
			else if (IsLeapYear(year)) {
				correction = 1;
			}
			else {
				correction = 2;
			}
			double month = Math.Floor(0.0027247956403269754 * (12.0 * (priorDays + correction) + 373.0));
			double day = a - GetJulianDayNumberFrom(new Date(year, month, 1.0, (int?)null, (bool?)null, (bool?)null)) + 1.0;
			return new Date(year, month, day, (int?)null, (bool?)null, (bool?)null);
		}

		static SwedishCalendarCalculator()
		{
			calendarData = new CalendarData {
				Abbreviation = "Sve",
				Epoch = -1,
				FirstMonthOfYear = 1,
				FirstDayOfWeek = (int)DayOfWeek.Monday,
				DaysInCalendarWeek = 7,
				MonthsInCalendarYear = 12,
				MonthsInCalendarLeapYear = 12,
				NamedMonthsInYear = 12
			};
		}
	}
}
