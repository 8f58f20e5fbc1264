using System.Linq;
using FamilyTree.Persistence;
using Reports;
using Telvozo.MyFamilyTree;
using Xunit;

namespace Telvozo.Tests
{
	// The phonetic surname list of the reports window: each surname of the open tree once, with
	// its count and its Soundex and Metaphone codes.
	public class PhoneticSurnameListTests
	{
		[Fact]
		public void SurnamesAreListedOnceWithTheirCountAndPhoneticCodes()
		{
			var people = FamilyTreeContext.Instance.People;
			people.Clear();
			people.Add(new Person("John", "Smith"));
			people.Add(new Person("Tom", "Smith "));
			people.Add(new Person("Mary", "Jones"));
			people.Add(new Person("Anna", "Schmidt"));
			people.Add(new Person("Carl", "van Dyke"));
			people.Add(new Person("Eve", ""));

			var table = new ReportBuilder().BuildPhoneticSurnameReport();

			// The first element holds the column headings; then one row a surname, in name order,
			// surnames trimmed before grouping and people without a surname left out.
			var rows = table.Elements().Skip(1).Select(r => r.Elements().Select(c => c.Value).ToArray()).ToList();
			Assert.Equal(new[] { "Jones", "1", "J520", "JNS" }, rows[0]);
			Assert.Equal(new[] { "Schmidt", "1", "S530", "SKMTT" }, rows[1]);
			Assert.Equal(new[] { "Smith", "2", "S530", "SM0" }, rows[2]);
			// A name of two words stays one text in its cell.
			Assert.Equal(new[] { "van Dyke", "1", "V532", "FNTK" }, rows[3]);
			Assert.Equal(4, rows.Count);
		}

		// The list's Soundex skips Y like a vowel, and a letter after H or W that repeats the last
		// code is not written again.
		[Fact]
		public void SoundexOfTheListTreatsYHAndWAsDocumented()
		{
			Assert.Equal("A261", Text.Phonetics.PhoneticCoder.Encode("Ashcraft"));
			Assert.Equal("T522", Text.Phonetics.PhoneticCoder.Encode("Tymczak"));
		}
	}
}
