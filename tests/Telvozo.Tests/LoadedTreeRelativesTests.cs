using System.Linq;
using FamilyTreeLoading;
using Telvozo.MyFamilyTree;
using Xunit;

namespace Telvozo.Tests
{
	// A tree as its file keeps it: the people and, once each, the links between them. Loading it
	// lists each link on its people, and the relatives and the relationship calculator read them.
	public class LoadedTreeRelativesTests
	{
		[Fact]
		public void LoadedTreeGivesNaturalParentsAndTheRelationshipBetweenGenerations()
		{
			var family = new DataCollection();
			Person grandfather = new Person("John", "Smith");
			Person father = new Person("Tom", "Smith");
			Person son = new Person("Bill", "Smith");
			Person mother = new Person("Ann", "Brown");
			foreach (Person person in new[] { grandfather, father, son, mother })
				family.PeopleCollection.Add(person);
			family.RelationshipCollection.Add(new ParentChildLink(grandfather, father, ParentChildModifier.Natural, null));
			family.RelationshipCollection.Add(new ParentChildLink(father, son, ParentChildModifier.Natural, null));
			family.RelationshipCollection.Add(new ParentChildLink(mother, son, ParentChildModifier.Adopted, null));
			family.RelationshipCollection.Add(new SpouseLink(father, mother, SpouseRelationshipStatus.Current));

			FamilyTreeLoader2.LoadFamilyTree(family);

			Assert.Equal(new[] { father }, son.NaturalParents.ToArray());
			Assert.Equal(new[] { father, mother }, son.Parents.ToArray());
			Assert.Equal(new[] { mother }, father.CurrentSpouses.ToArray());
			CRResult result = RelationshipCalculationHelper.GetCRResult(son, grandfather, RelationshipCalculationMode.Consanguinity);
			Assert.True(result.IsRelated);
			Assert.Equal(0, result.C);
			Assert.Equal(2, result.R);
		}

		// The living rule: a parent whose child married long ago is deceased, the marriage being
		// a couple link of the loaded tree; the child's other couple has no marriage fact.
		[Fact]
		public void LoadedTreeParentOfAChildMarriedLongAgoIsDeceased()
		{
			var family = new DataCollection();
			Person father = new Person("Tom", "Smith");
			Person son = new Person("Bill", "Smith");
			Person wife = new Person("Ann", "Brown");
			Person partner = new Person("Kate", "Jones");
			foreach (Person person in new[] { father, son, wife, partner })
				family.PeopleCollection.Add(person);
			family.RelationshipCollection.Add(new ParentChildLink(father, son, ParentChildModifier.Natural, null));
			family.RelationshipCollection.Add(new SpouseLink(son, partner, SpouseRelationshipStatus.Former));
			SpouseLink marriage = new SpouseLink(son, wife, SpouseRelationshipStatus.Current);
			marriage.Facts.Add(new Fact(SpouseRelationship.MarriageTag, FactType.Family) { FactDate = GedcomDateHelper.GedcomToDate("5 MAY 1850") });
			family.RelationshipCollection.Add(marriage);

			FamilyTreeLoader2.LoadFamilyTree(family);

			Assert.True(new IsDeceasedCalculator(110).IsDeceased(father));
		}

		// A family page of the web report: the couple's natural children and, apart, the child
		// adopted by both, read from the parent-child links of the loaded tree.
		[Fact]
		public void LoadedTreeFamilyListsNaturalAndAdoptedChildren()
		{
			var family = new DataCollection();
			Person father = new Person("Tom", "Smith");
			Person mother = new Person("Ann", "Brown");
			Person son = new Person("Bill", "Smith");
			Person daughter = new Person("Kate", "Smith");
			foreach (Person person in new[] { father, mother, son, daughter })
				family.PeopleCollection.Add(person);
			family.RelationshipCollection.Add(new SpouseLink(father, mother, SpouseRelationshipStatus.Current));
			foreach (Person parent in new[] { father, mother })
			{
				family.RelationshipCollection.Add(new ParentChildLink(parent, son, ParentChildModifier.Natural, null));
				family.RelationshipCollection.Add(new ParentChildLink(parent, daughter, ParentChildModifier.Adopted, null));
			}

			FamilyTreeLoader2.LoadFamilyTree(family);

			var couple = new Family(father, mother);
			Assert.Equal(new[] { son }, couple.NaturalChildren.ToArray());
			Assert.Equal(new[] { daughter }, couple.NonBiologicalChildren.ToArray());
		}

		// Parent links ordered by date follow the parents' births: the elder mother before the father.
		[Fact]
		public void LoadedTreeOrdersParentLinksByTheParentsBirth()
		{
			var family = new DataCollection();
			Person father = new Person("Tom", "Smith");
			Person mother = new Person("Ann", "Brown");
			Person son = new Person("Bill", "Smith");
			foreach (Person person in new[] { father, mother, son })
				family.PeopleCollection.Add(person);
			father.Birth.FactDate = GedcomDateHelper.GedcomToDate("1 JAN 1830");
			mother.Birth.FactDate = GedcomDateHelper.GedcomToDate("1 JAN 1825");
			family.RelationshipCollection.Add(new ParentChildLink(father, son, ParentChildModifier.Natural, null));
			family.RelationshipCollection.Add(new ParentChildLink(mother, son, ParentChildModifier.Natural, null));

			FamilyTreeLoader2.LoadFamilyTree(family);

			Assert.Equal(new[] { mother, father }, Telvozo.FamilyTreeQueries.RelationshipQueries.GetParentLinksOrdered(son).Select(link => link.Parent).ToArray());
		}
	}
}
