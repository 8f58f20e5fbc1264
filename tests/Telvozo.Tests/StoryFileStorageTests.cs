using System.IO;
using System.Text;
using LiteDB;
using Telvozo.MyFamilyTree;
using Xunit;

namespace Telvozo.Tests
{
	// A story's text kept in the tree's LiteDB file storage, through the program's storage helpers.
	public class StoryFileStorageTests
	{
		[Fact]
		public void StoryWrittenToTheFileStorageReadsBackAfterReopening()
		{
			string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			byte[] story = Encoding.UTF8.GetBytes(@"{\rtf1 Anna was born in 1850.}");
			try
			{
				using (var database = new LiteDatabase("Filename=" + path))
				{
					object storage = FileConversions.GetFileStorage(database);
					object fileInfo = FileConversions.UploadStream(storage, "story-1", "story-1.rtf", new MemoryStream(story));
					FileConversions.EndBulkUpload(storage);
					Assert.Equal("story-1", FileConversions.GetLiteFileId(fileInfo));
				}

				using (var database = new LiteDatabase("Filename=" + path))
				{
					object fileInfo = ((ILiteStorage<string>)FileConversions.GetFileStorage(database)).FindById("story-1");
					using (var stream = (Stream)FileConversions.OpenLiteFileRead(fileInfo))
					using (var copy = new MemoryStream())
					{
						stream.CopyTo(copy);
						Assert.Equal(story, copy.ToArray());
					}
				}
			}
			finally
			{
				File.Delete(path);
			}
		}

		// HTML pasted into a story is turned into the editor's XAML; a comment the paste cut off
		// ends the text instead of stopping the conversion.
		[Fact]
		public void PastedHtmlWithAnUnclosedCommentKeepsItsText()
		{
			string xaml = StoryText.XamlFromHtmlConverter.ConvertHtmlToXaml("<p>Anna was born in 1850.</p><!-- copied", false);
			Assert.Contains("Anna was born in 1850.", xaml);
		}
	}
}
