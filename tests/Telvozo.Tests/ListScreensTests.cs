using System.Linq;
using FamilyTree.Persistence;
using FamilyTreeLoading;
using FileIo2;
using Telvozo.MyFamilyTree;
using Xunit;

namespace Telvozo.Tests
{
	// The list screens: the Facts screen and the families of Family data.
	public class ListScreensTests
	{
		// The Facts screen lists the current person's facts through FactFilter: with no search
		// text a living person's living facts show, and no one else's.
		[Fact]
		public void FactsListWithAnEmptySearchShowsTheFactsTheFilterAllows()
		{
			var context = FamilyTreeContext.Instance;
			context.Family.Reset();
			Person tom = new Person("Tom", "Smith");
			Person ann = new Person("Ann", "Brown");
			context.People.Add(tom);
			context.People.Add(ann);
			context.People.Current = tom;
			var filter = new FactFilter();

			filter.Parse("");
			var shown = context.People.Current.AllFacts.Select(f => new FactViewModel(f)).Where(filter.FilterCallback).Select(v => v.CurrentFact).ToList();

			Assert.Contains(tom.Birth, shown);
			Assert.Equal(tom.AllFacts.Where(f => f.IsLivingFact), shown);
			Assert.DoesNotContain(tom.Death, shown);
			context.Family.Reset();
		}

		// Connecting a child in Family data lists its links on the people, where the merge and
		// the export read a parent's children.
		[Fact]
		public void ChildConnectedInFamilyDataIsListedAmongItsParentsChildren()
		{
			DataCollection family = FamilyTreeContext.Instance.Family;
			family.Reset();
			Person karl = new Person("Karl", "Berg");
			Person anna = new Person("Anna", "Lind");
			Person erik = new Person("Erik", "Berg");
			foreach (Person person in new[] { karl, anna, erik })
				family.PeopleCollection.Add(person);
			FamilyTreeWriter.AddSpouseLink(family, karl, anna, SpouseRelationshipStatus.Current, new SpouseLink(), null, null);
			Family couple = FamilyTreeContext.Instance.GetFamilyView().ComputeFamilies().Single(f => f.SpouseRelationship != null);

			FamilyTreeWriter.AddChild(family, couple.SpouseRelationship.Id, couple.Husband, couple.Wife, erik, ParentChildModifier.Natural, ParentChildModifier.Natural, null, null, null, null, FamilyChildStatus.Blank, null, null);
			foreach (Person each in new[] { couple.Husband, couple.Wife, erik })
				FamilyTreeLoader2.LinkPersonRelationships(each, family);

			Assert.Equal(new[] { erik }, karl.ParentChildRelationships.Select(l => l.Child).ToArray());
			Assert.Equal(new[] { erik }, anna.ParentChildRelationships.Select(l => l.Child).ToArray());
			family.Reset();
		}
	}
}
