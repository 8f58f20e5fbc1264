using Telvozo.MyFamilyTree;
using Xunit;

namespace Telvozo.Tests
{
	// Reading a GEDCOM date: the keywords and month names are plain in the parser, so the
	// descriptor and the parts can be checked; the written form comes from hidden format strings.
	public class GedcomDateTests
	{
		[Fact]
		public void ParsesQualifiedAndRangeDatesIntoTheirParts()
		{
			CustomDate about = GedcomDateHelper.GedcomToDate("ABT 5 MAY 1900");
			Assert.Equal(DateDescriptor.About, about.DateDescriptor);
			Assert.Equal(CalendarDescriptor.GregorianCalendar, about.CalendarType);
			Assert.Equal(new int?[] { 1900, 5, 5 }, new int?[] { about.StartYear, about.StartMonth, about.StartDay });

			CustomDate between = GedcomDateHelper.GedcomToDate("BET 1850 AND 1860");
			Assert.Equal(DateDescriptor.Range, between.DateDescriptor);
			Assert.Equal(new int?[] { 1850, 1860 }, new int?[] { between.StartYear, between.EndYear });

			CustomDate text = GedcomDateHelper.GedcomToDate("sometime in spring");
			Assert.Equal(DateDescriptor.TextOnly, text.DateDescriptor);
		}

		// The keyword TO inside OCTOBER is no keyword, and the qualifier and day after a calendar
		// escape are still read.
		[Fact]
		public void ReadsAnApproximateJulianDayOfOctober()
		{
			CustomDate date = GedcomDateHelper.GedcomToDate("@#DJULIAN@ ABT 5 OCTOBER 1700");
			Assert.Equal(DateDescriptor.About, date.DateDescriptor);
			Assert.Equal(new int?[] { 1700, 10, 5 }, new int?[] { date.StartYear, date.StartMonth, date.StartDay });
		}

		// A date stored as a version 4 record: the end's dual-year flag follows its leap-day and
		// leap-month flags at 42, as the start's follows them at 21.
		[Fact]
		public void StoredVersion4DateKeepsTheEndsDualYear()
		{
			CustomDate date = DateParsing3.DateParser.ParseDate("D04000000010101170000000000L00010201170100100000L");
			Assert.Equal(new int?[] { 1700, 1701 }, new int?[] { date.StartYear, date.EndYear });
			Assert.False(date.IsStartYearDual);
			Assert.True(date.IsEndYearDual);
		}

		// An interpreted date whose interpretation text is empty is still written, as the plain
		// date, rather than dropped from the export.
		[Fact]
		public void WritesAnInterpretedDateWithoutTextAsThePlainDate()
		{
			var interpreted = new CustomDate { DateDescriptor = DateDescriptor.Interpreted, CalendarType = CalendarDescriptor.GregorianCalendar, StartYear = 1900, StartMonth = 5, StartDay = 5 };
			var exact = new CustomDate { DateDescriptor = DateDescriptor.Exact, CalendarType = CalendarDescriptor.GregorianCalendar, StartYear = 1900, StartMonth = 5, StartDay = 5 };

			Assert.NotEqual(string.Empty, GedcomDateWriter.Write(interpreted));
			Assert.Equal(GedcomDateWriter.Write(exact), GedcomDateWriter.Write(interpreted));
		}
	}
}
