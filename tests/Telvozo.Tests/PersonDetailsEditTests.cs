using System.Linq;
using FamilyTree.Persistence;
using FamilyTreeLoading;
using Telvozo.MyFamilyTree;
using Xunit;

namespace Telvozo.Tests
{
	// The person details cards edit the open tree's current person.
	public class PersonDetailsEditTests
	{
		// "Set as primary name" on the names card makes that name the person's primary name.
		[Fact]
		public void NamesCardMakesTheTickedNameThePrimaryName()
		{
			var context = FamilyTreeContext.Instance;
			context.Family.Reset();
			Person person = new Person("Tom", "Smith");
			Name other = new Name("Thomas", "Smyth", false);
			person.Names.Add(other);
			context.People.Add(person);
			context.People.Current = person;

			new DetailsEditViewModel().SetPrimaryName(other);

			Assert.Same(other, person.PrimaryName);
			Assert.Equal("Thomas Smyth", person.DisplayName);
			context.Family.Reset();
		}

		// A sibling of a person with no parents shares an unnamed father and mother with the
		// person; a parentless person connected to that sibling takes the sibling's parents.
		[Fact]
		public void SiblingOfAPersonWithNoParentsSharesParentsWithThePerson()
		{
			var context = FamilyTreeContext.Instance;
			context.Family.Reset();
			Person tom = new Person("Tom", "Smith");
			Person bill = new Person("Bill", "Smith");
			Person ann = new Person("Ann", "Smith");
			context.People.Add(tom);
			context.People.Add(ann);
			context.People.Current = tom;

			var card = new DetailsEditViewModel();
			card.AddRelative(AddRelationshipOption.Sibling, bill);
			context.People.Current = ann;
			card.ConnectExisting(bill, ExistingRelationshipOption.Sibling);

			FamilyTreeLoader2.LoadFamilyTree(context.Family);
			Assert.Equal(5, context.People.Count);
			Assert.Equal(new[] { ann, bill }, tom.Siblings.OrderBy(p => p.FirstName).ToArray());
			Assert.Equal(new[] { Sex.Male, Sex.Female }, tom.Parents.Select(p => p.Sex).ToArray());
			Assert.Equal(tom.Parents, ann.Parents);
			Assert.Equal(new[] { tom.Mother }, tom.Father.Spouses.ToArray());
			context.Family.Reset();
		}
	}
}
