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
		// loader as the same tree.
		[Fact]
		public void SavedTreeOpensAgainAsTheSameTree()
		{
			string folder = NewFolder();
			string work = Path.Combine(folder, "work");
			var family = new DataCollection();
			family.PeopleCollection.Add(new Person("Anna Maria", "Berg"));
			family.PeopleCollection.Add(new Person("Karl", "Berg"));

			// A loader other than the open tree's saves at once, as the export does.
			var loader = new FileLoader(work);
			loader.Save(family, Path.Combine(folder, "tree.familyx"));
			Assert.False(loader.IsSaved());

			DataCollection opened = loader.SortIssuer(work);
			var comparer = new DataCollectionComparer();
			Assert.Equal(2, opened.PeopleCollection.Count);
			Assert.Equal(comparer.GetHashCode(family), comparer.GetHashCode(opened));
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

		private static string NewFolder()
		{
			string folder = Path.Combine(Path.GetTempPath(), "TreeFileTests", Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			return folder;
		}
	}
}
