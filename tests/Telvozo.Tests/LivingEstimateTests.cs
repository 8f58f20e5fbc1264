using System.Linq;
using Telvozo.MyFamilyTree;
using Xunit;

namespace Telvozo.Tests
{
	// Estimating who is living in a small tree, as the GEDCOM import does after reading a file.
	public class LivingEstimateTests
	{
		// Links parent and child both ways, as the program stores a parent-child pair.
		static void AddChild(Person parent, Person child)
		{
			parent.Relationships.Add(new ChildRelationship(child, ParentChildModifier.Natural));
			child.Relationships.Add(new ParentRelationship(parent, ParentChildModifier.Natural));
		}

		[Fact]
		public void PersonWithARecordedDeathIsDeceasedAndOthersStayLiving()
		{
			Person father = Person.NewPersonWithEmptyName();
			Person mother = Person.NewPersonWithEmptyName();
			Person child = Person.NewPersonWithEmptyName();
			AddChild(father, child);
			AddChild(mother, child);
			father.Death.PlaceDetails.Description = "Leeds";

			IsDeceasedCalculator calculator = new IsDeceasedCalculator(110);

			Assert.True(calculator.IsDeceased(father));
			Assert.False(calculator.IsDeceased(mother));
			Assert.False(calculator.IsDeceased(child));
			Assert.Equal(new[] { father, mother }, child.NaturalParents.ToArray());
		}

		[Fact]
		public void HalfSiblingsShareOnlyOneNaturalParent()
		{
			Person father = new Person("John", "Smith");
			Person mother = new Person("Mary", "Jones");
			Person secondWife = new Person("Ann", "Brown");
			Person son = new Person("Tom", "Smith");
			Person daughter = new Person("Kate", "Smith");
			Person halfBrother = new Person("Bill", "Smith");
			foreach (Person child in new[] { son, daughter })
			{
				AddChild(father, child);
				AddChild(mother, child);
			}
			AddChild(father, halfBrother);
			AddChild(secondWife, halfBrother);

			Assert.Equal(new[] { daughter }, son.NaturalSiblings.ToArray());
			Assert.Equal(new[] { halfBrother }, son.HalfSiblings.ToArray());
			Assert.Equal(new[] { son, daughter }, halfBrother.HalfSiblings.ToArray());
		}
	}
}
