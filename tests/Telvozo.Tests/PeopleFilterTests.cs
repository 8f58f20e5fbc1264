using FamilyTreeSearch;
using Telvozo.MyFamilyTree;
using Xunit;

namespace Telvozo.Tests
{
	// The filters of the people and tag lists: a typed text keeps the people whose names hold it
	// or sound like it; excluded people stay hidden.
	public class PeopleFilterTests
	{
		[Fact]
		public void NameAndTagFiltersKeepMatchingPeopleAndHideExcludedOnes()
		{
			Person john = new Person("John", "Smith");
			Person mary = new Person("Mary", "Jones");
			var names = new NameFilter();
			var tags = new TagFilter();

			names.Parse("Smyth");
			tags.Parse("smith");

			Assert.True(names.FilterCallback(john));
			Assert.False(names.FilterCallback(mary));
			Assert.True(tags.FilterCallback(new TagViewModel { Person = john }));
			Assert.False(tags.FilterCallback(new TagViewModel { Person = mary }));
			names.ExcludedIds.Add(john.Id);
			Assert.False(names.FilterCallback(john));
		}

		[Fact]
		public void PeopleFilterFindsPeopleByTheYearOfTheirBirth()
		{
			Person john = Person.NewPersonWithEmptyName();
			john.Birth.FactDate = GedcomDateHelper.GedcomToDate("5 MAY 1900");
			var people = new PeopleFilter { BirthDate = true };

			people.Parse("1900");

			Assert.True(people.FilterCallback(john));
		}

		[Fact]
		public void SaveACopyFilterFindsPeopleByTheirPlaceOfDeath()
		{
			Person john = new Person("John", "Smith");
			john.Death.PlaceDetails.Description = "Brno";
			var people = new SaveACopyFilter { DeathPlace = true };

			people.Parse("Brno");

			Assert.True(people.FilterCallback(new ExportPersonViewModel(john)));
		}
	}
}
