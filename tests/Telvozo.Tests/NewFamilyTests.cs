using FamilyTree.Persistence;
using Telvozo.MyFamilyTree;
using Xunit;

namespace Telvozo.Tests
{
	// The first person of a new tree, as the NewFamily screen adds it: it joins the open tree with
	// its birth and becomes the current person.
	public class NewFamilyTests
	{
		[Fact]
		public void FirstPersonJoinsTheNewTreeAndBecomesCurrent()
		{
			FamilyTreeContext.Instance.Family.Reset();
			Person person = Person.NewPersonWithEmptyName();
			person.PrimaryName.Names = "Anna Maria";
			person.PrimaryName.Surname = "Novak";
			person.Sex = Sex.Female;
			person.Birth.PlaceDetails.Description = "Brno";

			NewFamilyHelper.AddFirstPerson(person, "12 MAY 1901");

			Assert.Equal(new[] { person }, FamilyTreeContext.Instance.People);
			Assert.Same(person, FamilyTreeContext.Instance.People.Current);
			Assert.Equal(new int?[] { 12, 5, 1901 }, new int?[] { person.Birth.FactDate.StartDay, person.Birth.FactDate.StartMonth, person.Birth.FactDate.StartYear });
			Assert.Equal("Brno", person.Birth.PlaceDetails.Description);
			FamilyTreeContext.Instance.Family.Reset();
		}
	}
}
