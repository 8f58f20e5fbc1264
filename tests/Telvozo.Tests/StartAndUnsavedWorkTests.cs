using System.IO;
using System.Text;
using FamilyTree.Persistence;
using Storage;
using Telvozo.MyFamilyTree;
using Xunit;

namespace Telvozo.Tests
{
	// Unsaved work of the open tree, as the File menu's save questions read it.
	public class StartAndUnsavedWorkTests
	{
		// File > New closes the loader and empties the tree, then the NewFamily screen adds the
		// first person.
		[Fact]
		public void NewTreeWithItsFirstPersonHasUnsavedChanges()
		{
			FamilyTreeContext.Instance.FileLoader.Close();
			FamilyTreeContext.Instance.Family.Reset();

			NewFamilyHelper.AddFirstPerson(new Person("Anna", "Berg"), "1 JAN 1900");

			Assert.True(FamilyTreeContext.Instance.FileLoader.HasChanges());
			FamilyTreeContext.Instance.Family.Reset();
		}

		// The story panel writes an edited story through RichTextStorage (the panel itself needs
		// WPF); the tree's change check (DataCollectionComparer, as HasChanges reads it) then differs.
		[Fact]
		public void CommittedStoryEditChangesTheOpenTree()
		{
			FamilyTreeContext.Instance.Family.Reset();
			var person = new Person("Anna", "Berg");
			person.Story.FileId = "story-27";
			FamilyTreeContext.Instance.People.Add(person);
			try
			{
				FileConversions.UploadStream(FileConversions.GetFileStorage(FamilyTreeContext.Instance.GetDatabase()), "story-27", "story-27", new MemoryStream(Encoding.UTF8.GetBytes(@"{\rtf1 Anna.}")));
				var comparer = new DataCollectionComparer();
				int before = comparer.GetHashCode(FamilyTreeContext.Instance.Family);

				RichTextStorage.WriteStoryFile(person.Story, Encoding.UTF8.GetBytes(@"{\rtf1 Anna was born in 1850.}"));

				Assert.NotEqual(before, comparer.GetHashCode(FamilyTreeContext.Instance.Family));
			}
			finally
			{
				FamilyTreeContext.Instance.Family.Reset();
				FamilyTreeContext.Instance.FileLoader.Close();
			}
		}
	}
}
