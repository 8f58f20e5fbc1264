using System.Linq;
using System.Text.RegularExpressions;
using FamilyTree.Persistence;
using FindReplace;
using Telvozo.MyFamilyTree;
using Xunit;

namespace Telvozo.Tests
{
	// Find and replace over the open tree: the scan lists each field that holds the search text,
	// and the replace writes the new text into the records that were found.
	public class FindReplaceTests
	{
		[Fact]
		public void FindsNamesFactsAndNotesAndReplacesTheFoundText()
		{
			var people = FamilyTreeContext.Instance.People;
			people.Clear();
			Person person = Person.NewPersonWithEmptyName();
			person.PrimaryName.Names = "John";
			person.PrimaryName.Surname = "Smith";
			Name alias = new Name { Names = "Johnny", Surname = "Smyth" };
			person.Names.Names.Add(alias);
			Fact occupation = new Fact { TagType = "Smyth and farrier" };
			person.Facts.Add(occupation);
			person.Notes.Notes.Add(new Note { Format = "TEXT", Text = "Known as Smyth" });
			people.Add(person);
			var options = new FindReplaceOptions { IncludeNames = true, IncludeFacts = true, IncludeNotes = true };

			var found = new CustomObservableCollection<FindReplaceItem>();
			FindReplaceScanner.FindAndReplace(ref found, "smyth", RegexOptions.IgnoreCase, options);
			FindReplaceScanner.ReplaceItems(found.ToList(), "Smith");

			Assert.Equal(new ObjectBase[] { occupation, alias, person.Notes.Notes[0] }, found.Select(i => i.OriginalItem).ToArray());
			Assert.Equal("Smith", alias.Surname);
			Assert.Equal("Smith and farrier", occupation.TagType);
			people.Clear();
		}

		// A field holding the text twice has both places replaced, not only the last one found.
		[Fact]
		public void ReplacesEveryFoundTextOfOneField()
		{
			var people = FamilyTreeContext.Instance.People;
			people.Clear();
			Person person = Person.NewPersonWithEmptyName();
			Fact occupation = new Fact { TagType = "Smyth and Smyth farriers" };
			person.Facts.Add(occupation);
			people.Add(person);
			var options = new FindReplaceOptions { IncludeFacts = true };

			var found = new CustomObservableCollection<FindReplaceItem>();
			FindReplaceScanner.FindAndReplace(ref found, "smyth", RegexOptions.IgnoreCase, options);
			FindReplaceScanner.ReplaceItems(found.ToList(), "Smith");
			people.Clear();

			Assert.Equal(2, found.Count);
			Assert.Equal("Smith and Smith farriers", occupation.TagType);
		}

		// A repository's notes are searched as notes, as those of people and sources are.
		[Fact]
		public void FindsTheNoteOfARepository()
		{
			var repositories = FamilyTreeContext.Instance.Repositories;
			Repository archive = new Repository { Title = "County archive" };
			Note note = new Note { Format = "TEXT", Text = "Parish books of Smyth" };
			archive.Notes.Notes.Add(note);
			repositories.Add(archive);
			var options = new FindReplaceOptions { IncludeRepositories = true, IncludeNotes = true };

			var found = new CustomObservableCollection<FindReplaceItem>();
			FindReplaceScanner.FindAndReplace(ref found, "smyth", RegexOptions.IgnoreCase, options);
			repositories.Remove(archive);

			Assert.Equal(new ObjectBase[] { note }, found.Select(i => i.OriginalItem).ToArray());
		}
	}
}
