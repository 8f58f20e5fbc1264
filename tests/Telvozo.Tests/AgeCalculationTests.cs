using Telvozo.MyFamilyTree;
using AgeCalculator = Calculations.AgeCalculator;
using Xunit;

namespace Telvozo.Tests
{
	// The age between two days in years, months and days, as the age calculation counts it.
	public class AgeCalculationTests
	{
		[Fact]
		public void CountsYearsMonthsAndDaysBetweenTwoDates()
		{
			Age age = AgeCalculator.CalculateAgeBetweenDates(new CalendarDate(1900, 5, 15), new CalendarDate(1950, 3, 10), CalendarDescriptor.GregorianCalendar);
			Assert.Equal(new[] { 49d, 9d, 23d }, new[] { age.Years, age.Months, age.Days });
		}

		// A reversed pair has no age.
		[Fact]
		public void GivesNoAgeWhenTheEndIsBeforeTheStart()
		{
			Assert.Null(AgeCalculator.CalculateAgeBetweenDates(new CalendarDate(1950, 3, 10), new CalendarDate(1900, 5, 15), CalendarDescriptor.GregorianCalendar));
		}
	}
}
