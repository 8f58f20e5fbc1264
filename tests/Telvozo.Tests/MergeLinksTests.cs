using System.IO;
using System.Linq;
using LiteDB;
using Telvozo.MyFamilyTree;
using Xunit;

namespace Telvozo.Tests
{
	// Merging another tree as the Merge screen does: its records are paired with the open tree's,
	// each pair left at its first option (Keep), and merged.
	public class MergeLinksTests
	{
		static Person John()
		{
			Person person = Person.NewPersonWithEmptyName();
			person.PrimaryName.Names = "John";
			person.PrimaryName.Surname = "Smith";
			person.Birth.FactDate = GedcomDateHelper.GedcomToDate("5 MAY 1900");
			return person;
		}

		[Fact]
		public void NewChildOfAPairedPersonIsLinkedAndCitesThePairedSource()
		{
			var open = new DataCollection();
			var incoming = new DataCollection();
			Person john = John();
			open.PeopleCollection.Add(john);
			Source register = new Source { Title = "Parish register" };
			open.SourceCollection.Add(register);
			Person incomingJohn = John();
			Person bill = new Person("Bill", "Brown");
			Source incomingRegister = new Source { Title = "Parish register" };
			bill.Citations.Add(new Citation { Source = incomingRegister.Id });
			incoming.PeopleCollection.Add(incomingJohn);
			incoming.PeopleCollection.Add(bill);
			incoming.SourceCollection.Add(incomingRegister);
			incoming.RelationshipCollection.Add(new ParentChildLink(incomingJohn, bill, ParentChildModifier.Natural, null));

			var matches = Mergers.GetMergeMatchGroups(open, incoming).Select(group => new MatchViewModel(group)).ToList();
			using (var openDatabase = new LiteDatabase(new MemoryStream()))
			using (var incomingDatabase = new LiteDatabase(new MemoryStream()))
			{
				Mergers.MergeTrees(matches, open, incoming, openDatabase, incomingDatabase);
			}

			Assert.Equal(new[] { john, bill }, open.PeopleCollection.ToArray());
			Assert.Equal(new[] { john }, bill.NaturalParents);
			Assert.Equal(register.Id, bill.Citations.Citations.Single().Source);
		}
	}
}
