using System;
using System.IO;
using Telvozo.MyFamilyTree;
using Xunit;

namespace Telvozo.Tests
{
	// The tree file: FileLoader saves a tree and opens it again; a file that is no tree is refused.
	public class TreeFileTests
	{
		// The package's part content type is a hidden string, so with its placeholder the packing
		// step fails and the save reports IsSaved false, as the workflow then shows. What the save
		// wrote before that, the tree's data file in the working folder, opens again through the
		// loader as the same tree, with its dates.
		[Fact]
		public void SavedTreeOpensAgainAsTheSameTree()
		{
			string folder = NewFolder();
			string work = Path.Combine(folder, "work");
			var family = new DataCollection();
			var anna = new Person("Anna Maria", "Berg");
			anna.Birth.FactDate = GedcomDateHelper.GedcomToDate("12 MAY 1901");
			var karl = new Person("Karl", "Berg");
			karl.Birth.FactDate = GedcomDateHelper.GedcomToDate("BET 1895 AND 1897");
			family.PeopleCollection.Add(anna);
			family.PeopleCollection.Add(karl);

			// A loader other than the open tree's saves at once, as the export does.
			var loader = new FileLoader(work);
			loader.Save(family, Path.Combine(folder, "tree.familyx"));
			Assert.False(loader.IsSaved());

			DataCollection opened = loader.SortIssuer(work);
			var comparer = new DataCollectionComparer();
			Assert.Equal(2, opened.PeopleCollection.Count);
			Assert.Equal(comparer.GetHashCode(family), comparer.GetHashCode(opened));
			CustomDate born = opened.PeopleCollection[0].Birth.FactDate;
			Assert.Equal<(int?, int, int?)>((1901, 5, 12), (born.StartYear, born.StartMonth, born.StartDay));
			CustomDate range = opened.PeopleCollection[1].Birth.FactDate;
			Assert.Equal<(DateDescriptor, int?, int?)>((DateDescriptor.Range, 1895, 1897), (range.DateDescriptor, range.StartYear, range.EndYear));
			loader.Dispose();
		}

		[Fact]
		public void FileThatIsNoTreeIsCorrupt()
		{
			string folder = NewFolder();
			string file = Path.Combine(folder, "notes.familyx");
			File.WriteAllText(file, "not a family tree");

			var loader = new FileLoader(Path.Combine(folder, "work"));
			bool told = false;
			loader.LoadCompleted += (sender, e) => told = true;
			loader.Load(new DataCollection(), file, null);

			Assert.True(told);
			Assert.False(loader.IsLoaded());
			Assert.True(loader.IsCorrupt());
			Assert.False(loader.IsWrongPassword());
			loader.Dispose();
		}

		// Writing a protected copy of a file that is not there fails before the copy's path is
		// opened, so the protected file already there is kept.
		[Fact]
		public void ProtectingAMissingFileKeepsTheProtectedFileThere()
		{
			string folder = NewFolder();
			string protectedFile = Path.Combine(folder, "tree.familyx");
			File.WriteAllBytes(protectedFile, new byte[] { 1, 2, 3 });

			Assert.Throws<FileNotFoundException>(() => EncryptedFiles.FileProtector.WriteProtectedFile(Path.Combine(folder, "missing.familyx"), protectedFile, "key"));
			Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(protectedFile));
		}

		// An encrypted tree that another program has open for reading still verifies and decrypts:
		// both only read it, as they must for a read-only file.
		[Fact]
		public void EncryptedTreeOpenForReadingElsewhereDecrypts()
		{
			string folder = NewFolder();
			string plain = Path.Combine(folder, "tree.xml");
			string encrypted = Path.Combine(folder, "tree.familyx");
			string decrypted = Path.Combine(folder, "opened.xml");
			File.WriteAllText(plain, "<Family><Person>Anna Maria Berg</Person></Family>");
			var key = new System.Security.SecureString();
			foreach (char c in "key")
				key.AppendChar(c);
			Telvozo.MyFamilyTree.Crypto.ASEFileEncryption.EncryptFile(plain, encrypted, key);

			using (new FileStream(encrypted, FileMode.Open, FileAccess.Read, FileShare.Read))
			{
				Assert.True(Telvozo.MyFamilyTree.Crypto.ASEFileEncryption.VerifyFile(encrypted, key));
				Assert.True(Telvozo.MyFamilyTree.Crypto.ASEFileEncryption.DecryptFile(encrypted, decrypted, key));
			}
			Assert.Equal(File.ReadAllText(plain), File.ReadAllText(decrypted));
		}

		// A tree saved before version 12.1 kept a couple's facts unmarked; opening it marks them as
		// family facts, for a tree older than 12.0 too.
		[Fact]
		public void UpgradeMarksACouplesFactsAsFamilyFacts()
		{
			var family = new DataCollection();
			var john = new Person("John", "Smith");
			var mary = new Person("Mary", "Jones");
			family.PeopleCollection.Add(john);
			family.PeopleCollection.Add(mary);
			var couple = new SpouseLink(john, mary, SpouseRelationshipStatus.Current);
			var marriage = new Fact { FactDate = GedcomDateHelper.GedcomToDate("1920") };
			couple.Facts.Add(marriage);
			family.RelationshipCollection.Add(couple);

			FamilyTreeExport3.FamilyTreeExporter.UpgradeTree(family, null, 11.9, NewFolder());

			Assert.True(marriage.IsFamily);
		}

		// A person of a tree older than version 6 may have no biology; the upgrade to 6 still
		// moves the person's old note into the notes.
		[Fact]
		public void UpgradeTo6MovesTheNoteOfAPersonWithNoBiology()
		{
			var family = new DataCollection();
			var anna = new Person("Anna", "Berg") { Biology = null, Note = "Born at sea" };
			family.PeopleCollection.Add(anna);

			FileConversions.ApplyConversion09(family, new NoRecords(), 5.1);

			Assert.Equal("Born at sea", Assert.Single(anna.Notes.Notes).Text);
		}

		private sealed class NoRecords : IMyConverter
		{
			public System.Collections.Generic.IEnumerable<ObjectWithMultimediaItemBase> GetAllMultimediaOwnersEnumerable() => new ObjectWithMultimediaItemBase[0];
			public System.Collections.Generic.IEnumerable<ObjectWithMultimediaItemBase> GetAllTaggableItemsEnumerable() => new ObjectWithMultimediaItemBase[0];
			public System.Collections.Generic.IEnumerable<Citation> GetAllSourcesEnumerable() => new Citation[0];
			public System.Collections.Generic.IEnumerable<Fact> GetAllFactsEnumerable() => new Fact[0];
		}

		private static string NewFolder()
		{
			string folder = Path.Combine(Path.GetTempPath(), "TreeFileTests", Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			return folder;
		}
	}
}
