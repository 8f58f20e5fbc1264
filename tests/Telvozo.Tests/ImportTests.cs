using System;
using System.IO;
using System.Linq;
using System.Text;
using Telvozo.MyFamilyTree;
using Xunit;

namespace Telvozo.Tests
{
	// Importing other programs' files: FileLoader hands each file type to its reader, and the
	// people read reach the family. The FTW text tags are hidden strings, so the file is written
	// with the same lookups the reader compares against.
	public class ImportTests
	{
		[Fact]
		public void FtwTextPersonReachesTheFamily()
		{
			// The program's start sets the parallel options the reader's last step runs with.
			ParallelOptionsHelper.Initialize();
			string file = Path.Combine(NewFolder(), "tree.txt");
			File.WriteAllLines(file, new[]
			{
				"0 HEAD",
				"0 @I1@ " + Tag(63914),
				"1 " + Tag(47166) + " John /Doe/",
				"1 " + Tag(48984),
				"2 " + Tag(47220) + " 5 MAY 1900",
				"0 TRLR",
			});

			AssertImported(file, DatabaseFileType.FTWText, Encoding.UTF8, Tag(38822));
		}

		[Fact]
		public void FamilyShowPersonReachesTheFamily()
		{
			string file = Path.Combine(NewFolder(), "tree.familyx");
			File.WriteAllText(file, "{\"PeopleCollection\":[{\"Id\":\"1\",\"FirstName\":\"John\",\"LastName\":\"Doe\",\"Gender\":\"Male\",\"BirthDate\":\"\\/Date(-2198275200000)\\/\"}]}");

			AssertImported(file, DatabaseFileType.FamilyShow1to2, null, null);
		}

		private static void AssertImported(string file, DatabaseFileType type, Encoding encoding, string birthTag)
		{
			var family = new DataCollection();
			var loader = new FileLoader(Path.Combine(Path.GetDirectoryName(file), "work"));
			loader.Import(family, file, type, encoding);

			Assert.True(loader.IsLoaded());
			Person person = Assert.Single(family.PeopleCollection);
			Assert.Equal("John", person.PrimaryName.Names);
			Assert.Equal("Doe", person.PrimaryName.Surname);
			Fact birth = birthTag == null ? person.Birth : person.Facts.Single(f => f.Tag == birthTag);
			Assert.Equal(new int?[] { 1900, 5, 5 }, new int?[] { birth.FactDate.StartYear, birth.FactDate.StartMonth, birth.FactDate.StartDay });
			loader.Dispose();
		}

		private static string Tag(int n)
		{
			return Localization3.StringTable.cwao(n);
		}

		private static string NewFolder()
		{
			string folder = Path.Combine(Path.GetTempPath(), "ImportTests", Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			return folder;
		}
	}
}
