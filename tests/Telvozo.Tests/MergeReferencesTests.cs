using System.IO;
using System.Linq;
using LiteDB;
using Telvozo.MyFamilyTree;
using Xunit;

namespace Telvozo.Tests
{
	// Merging another tree as the Merge screen does: the references a merged or added record holds
	// name the open tree's records their incoming records were paired with.
	public class MergeReferencesTests
	{
		static Person John()
		{
			Person person = Person.NewPersonWithEmptyName();
			person.PrimaryName.Names = "John";
			person.PrimaryName.Surname = "Smith";
			person.Birth.FactDate = GedcomDateHelper.GedcomToDate("5 MAY 1900");
			return person;
		}

		static void Merge(DataCollection open, DataCollection incoming, MergeOption personOption)
		{
			var matches = Mergers.GetMergeMatchGroups(open, incoming).Select(group => new MatchViewModel(group)).ToList();
			foreach (MatchViewModel match in matches.Where(m => m.Type == MatchType.Person))
			{
				match.Option = personOption;
			}
			using (var openDatabase = new LiteDatabase(new MemoryStream()))
			using (var incomingDatabase = new LiteDatabase(new MemoryStream()))
			{
				Mergers.MergeTrees(matches, open, incoming, openDatabase, incomingDatabase);
			}
		}

		[Fact]
		public void PersonMergedWithExistingCitesTheOpenTreesSource()
		{
			var open = new DataCollection();
			var incoming = new DataCollection();
			Person john = John();
			Source register = new Source { Title = "Parish register" };
			open.PeopleCollection.Add(john);
			open.SourceCollection.Add(register);
			Person incomingJohn = John();
			Source incomingRegister = new Source { Title = "Parish register" };
			incomingJohn.Citations.Add(new Citation { Source = incomingRegister.Id });
			incoming.PeopleCollection.Add(incomingJohn);
			incoming.SourceCollection.Add(incomingRegister);

			Merge(open, incoming, MergeOption.MergeWithExisting);

			Assert.Equal(new[] { john }, open.PeopleCollection.ToArray());
			Assert.Equal(new[] { register }, open.SourceCollection.ToArray());
			Assert.Equal(register.Id, john.Citations.Citations.Single().Source);
		}

		[Fact]
		public void AddedPersonsPrimaryPhotoNamesThePairedFile()
		{
			var open = new DataCollection();
			var incoming = new DataCollection();
			Photo portrait = new Photo { FileName = "portrait.jpg" };
			open.PackagedFileCollection.Add(portrait);
			Photo incomingPortrait = new Photo { FileName = "portrait.jpg" };
			Person bill = new Person("Bill", "Brown") { PrimaryImageId = incomingPortrait.Id };
			incoming.PackagedFileCollection.Add(incomingPortrait);
			incoming.PeopleCollection.Add(bill);

			Merge(open, incoming, MergeOption.Keep);

			Assert.Equal(new[] { bill }, open.PeopleCollection.ToArray());
			Assert.Equal(new PackagedFile[] { portrait }, open.PackagedFileCollection.ToArray());
			Assert.Equal(portrait.Id, bill.PrimaryImageId);
		}

		[Fact]
		public void PersonMergedWithExistingNamesTheirPairedAuthorOnce()
		{
			var open = new DataCollection();
			var incoming = new DataCollection();
			Person john = John();
			Author ann = new Author { Name = "Ann Archer" };
			john.Authors.Add(ann.Id);
			open.PeopleCollection.Add(john);
			open.AuthorCollection.Add(ann);
			Person incomingJohn = John();
			Author incomingAnn = new Author { Name = "Ann Archer" };
			incomingJohn.Authors.Add(incomingAnn.Id);
			incoming.PeopleCollection.Add(incomingJohn);
			incoming.AuthorCollection.Add(incomingAnn);

			Merge(open, incoming, MergeOption.MergeWithExisting);

			Assert.Equal(new[] { ann }, open.AuthorCollection.ToArray());
			Assert.Equal(new[] { ann.Id }, john.Authors.ToArray());
		}

		[Fact]
		public void AddedTaskNamesThePairedPerson()
		{
			var open = new DataCollection();
			var incoming = new DataCollection();
			Person john = John();
			open.PeopleCollection.Add(john);
			Person incomingJohn = John();
			Task task = new Task { Title = "Find the baptism" };
			task.People.Add(incomingJohn.Id);
			incoming.PeopleCollection.Add(incomingJohn);
			incoming.TaskCollection.Add(task);

			Merge(open, incoming, MergeOption.MergeWithExisting);

			Assert.Equal(new[] { task }, open.TaskCollection.ToArray());
			Assert.Equal(new[] { john.Id }, task.People.ToArray());
		}

		[Fact]
		public void AddedChildsSealingAndNoteNameThePairedParentAndSource()
		{
			var open = new DataCollection();
			var incoming = new DataCollection();
			Person john = John();
			Source register = new Source { Title = "Parish register" };
			open.PeopleCollection.Add(john);
			open.SourceCollection.Add(register);
			Person incomingJohn = John();
			Source incomingRegister = new Source { Title = "Parish register" };
			Person bill = new Person("Bill", "Brown");
			Fact sealing = new Fact("SLGC", FactType.LDS) { ParentId = incomingJohn.Id };
			bill.LDSFacts.Add(sealing);
			Note note = new Note { Text = "Baptised in the parish" };
			note.Citations.Add(new Citation { Source = incomingRegister.Id });
			bill.Notes.Add(note);
			incoming.PeopleCollection.Add(incomingJohn);
			incoming.PeopleCollection.Add(bill);
			incoming.SourceCollection.Add(incomingRegister);

			Merge(open, incoming, MergeOption.MergeWithExisting);

			Assert.Equal(new[] { john, bill }, open.PeopleCollection.ToArray());
			Assert.Equal(john.Id, sealing.ParentId);
			Assert.Equal(register.Id, note.Citations.Citations.Single().Source);
		}
	}
}
