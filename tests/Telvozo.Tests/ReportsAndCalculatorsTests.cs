using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Text;
using Telvozo.MyFamilyTree;
using Telvozo.MyFamilyTreeLocalization.Properties;
using Xunit;

namespace Telvozo.Tests
{
	// The tool screens' calculators and reports over a small loaded tree.
	public class ReportsAndCalculatorsTests
	{
		// The relationship calculator's words, in the order its screen asks for them.
		[Fact]
		public void RelationshipCalculatorSaysUnrelatedPeopleAreNotRelated()
		{
			Person first = new Person("John", "Smith");
			Person second = new Person("Ann", "Brown");
			string text = RelationshipCalculationHelper.GetCommonRelationshipString(
				RelationshipCalculationHelper.GetCRResult(first, second, RelationshipCalculationMode.Consanguinity),
				RelationshipCalculationHelper.GetCRResult(first, second, RelationshipCalculationMode.LineageAndSpouses),
				RelationshipCalculationHelper.GetCRResult(first, second, RelationshipCalculationMode.FullLineage),
				RelationshipCalculationHelper.GetCRResult(first, second, RelationshipCalculationMode.Lineage),
				first, second);
			Assert.Equal(Resources.RelationshipCalculator_NotRelated, text);
		}

		// On this day: the file OnThisDayManager reads, <program folder>/en-US/inthisday-en-US.xml,
		// read as it reads it (its folder lookup, FoldersManager, does not start under Mono), and
		// a day's events picked by day and month as the screen picks today's.
		[Fact]
		public void OnThisDayEventsOfADayAreReadFromTheShippedFile()
		{
			string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "en-US", "inthisday-en-US.xml");
			ObservableCollection<OnThisDayEvent> events;
			using (TextReader tr = new StreamReader(file, Encoding.UTF8))
				events = SerializerHelper.DeserializeFromReader<ObservableCollection<OnThisDayEvent>>(tr);
			OnThisDayEvent moonLanding = Assert.Single(events, e => DateHelpers.ToDateTime(e.Days).Month == 7 && DateHelpers.ToDateTime(e.Days).Day == 20);
			Assert.Equal("Apollo 11 lands on the Moon.", moonLanding.Description);
		}
	}
}
