using System;
using System.Linq;
using FamilyTree.Persistence;
using FamilyTreeLoading;
using Telvozo.MyFamilyTree;
using Xunit;

namespace Telvozo.Tests
{
	// The person details cards edit the open tree's current person.
	public class PersonDetailsTests
	{
		// The relationships card adds a new child, spouse and father: each is a person of the
		// tree and a link of it, and the relatives read them, as after loading the tree again.
		[Fact]
		public void RelationshipCardAddsAChildASpouseAndAFatherAsLinksOfTheTree()
		{
			var context = FamilyTreeContext.Instance;
			context.Family.Reset();
			Person person = new Person("Tom", "Smith");
			context.People.Add(person);
			context.People.Current = person;
			Person child = new Person("Bill", "Smith");
			Person wife = new Person("Ann", "Brown");
			Person father = new Person("John", "Smith");

			var card = new DetailsEditViewModel();
			card.AddRelative(AddRelationshipOption.Child, child);
			card.AddRelative(AddRelationshipOption.Spouse, wife);
			card.AddRelative(AddRelationshipOption.Father, father);

			var links = context.Family.RelationshipCollection;
			Assert.Equal(4, context.People.Count);
			Assert.Equal(3, links.Count);
			Assert.Contains(links.OfType<ParentChildLink>(), l => l.Parent == person && l.Child == child);
			Assert.Contains(links.OfType<ParentChildLink>(), l => l.Parent == father && l.Child == person);
			Assert.Contains(links.OfType<SpouseLink>(), l => l.Person1 == person && l.Person2 == wife);
			Assert.Equal(Sex.Male, father.Sex);
			foreach (bool reloaded in new[] { false, true })
			{
				if (reloaded)
					FamilyTreeLoader2.LoadFamilyTree(context.Family);
				Assert.Equal(new[] { child }, person.Children.ToArray());
				Assert.Equal(new[] { wife }, person.Spouses.ToArray());
				Assert.Equal(new[] { father }, person.Parents.ToArray());
				Assert.Equal(new[] { person }, wife.Spouses.ToArray());
				Assert.Equal(new[] { father }, child.Parents.Single().Parents.ToArray());
			}
		}

		// The facts card gives a fact the day picked in its date editor and the place typed; the
		// day an about date starts on leaves that date as it is.
		[Fact]
		public void FactsCardGivesTheBirthThePickedDayAndThePlace()
		{
			Person person = Person.NewPersonWithEmptyName();
			Fact death = person.Death;
			death.FactDate = GedcomDateHelper.GedcomToDate("ABT 1950");

			DetailsEditViewModel.SetFactDate(person.Birth, new DateTime(1901, 5, 3));
			person.Birth.PlaceDetails.Description = "Leeds";
			DetailsEditViewModel.SetFactDate(death, death.FactDate.DateTime);

			Assert.Equal(new DateTime(1901, 5, 3), person.BirthDate.DateTime);
			Assert.Equal(DateDescriptor.Exact, person.BirthDate.DateDescriptor);
			Assert.Equal("Leeds", person.Birth.PlaceDetails.Description);
			Assert.Equal(DateDescriptor.About, person.DeathDate.DateDescriptor);
		}
	}
}
