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
	}
}
