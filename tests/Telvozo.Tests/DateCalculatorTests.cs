using DateConversion;
using Telvozo.MyFamilyTree;
using Xunit;

namespace Telvozo.Tests
{
	// The date calculator's add or subtract: a Gregorian date some months later or earlier, by
	// the calendar's rules, as the screen works it out.
	public class DateCalculatorTests
	{
		static CalendarDate AddToDate(int year, int month, int day, int years, int months, int days)
		{
			CustomDate start = DateHelper.CreateCustomDate(CalendarDescriptor.GregorianCalendar, year, month, day, 1, false, false);
			return DateHelper.Add(CalendarDescriptor.GregorianCalendar, start.FirstDate.Value, years, months, days);
		}

		[Fact]
		public void AddsAndSubtractsMonthsKeepingToTheLastDayOfAShorterMonth()
		{
			CalendarDate later = AddToDate(2000, 1, 31, 0, 1, 0);
			Assert.Equal(new[] { 2000, 2, 29 }, new[] { later.Year, later.Month, later.Day });

			CalendarDate earlier = AddToDate(2001, 3, 31, -1, -1, 1);
			Assert.Equal(new[] { 2000, 3, 1 }, new[] { earlier.Year, earlier.Month, earlier.Day });
		}
	}
}
