using System.Linq;
using FamilyTree.Persistence;
using Telvozo.MyFamilyTree;
using Xunit;

namespace Telvozo.Tests
{
	// A photo of the tree attached to the current person as MultimediaViewModel.AddPhotosToPerson
	// attaches it, then picked and listed for that person as the view model's person mode does,
	// through its loader. The copy of the file into the tree's folder (PackagedFile.Copy) does not
	// run under Mono: FoldersManager's start reads the Windows user's id, which Mono lacks.
	public class MultimediaImportTests
	{
		[Fact]
		public void PhotoAttachedToTheCurrentPersonIsListedForThatPerson()
		{
			FamilyTreeContext context = FamilyTreeContext.Instance;
			var anna = new Person("Anna", "Berg");
			context.People.Add(anna);
			context.People.Current = anna;
			var photo = new Photo { FileName = "anna.jpg" };
			context.Multimedia.Add(photo);
			context.Multimedia.Add(new Photo { FileName = "karl.jpg" });
			anna.Multimedia.Add(photo.Id);

			var matcher = new FileNameMatcher { AllowedNames = anna.Multimedia };
			MultimediaItemViewModel item = Assert.Single(context.Multimedia.Where(matcher.MatchesFileName).Select(new MultimediaLoader().CreatePersonItem));
			Assert.Same(photo, item.PackagedFile);
			Assert.Same(anna, item.Person);
			Assert.Equal("Anna Berg", item.OwnerName);
		}
	}
}
