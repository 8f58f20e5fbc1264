using System;
using System.IO;
using System.Text;
using FileFormatDetection;
using Telvozo.MyFamilyTree;
using Xunit;

namespace Telvozo.Tests
{
	// Telling which import a file needs before it is opened: a GEDCOM file by the version under
	// its GEDC header (not the source program's version) and by its trailer.
	public class FileFormatDetectionTests : IDisposable
	{
		private readonly string folder = Path.Combine(Path.GetTempPath(), "wJ-detect-" + Guid.NewGuid().ToString("N"));

		public FileFormatDetectionTests()
		{
			Directory.CreateDirectory(folder);
		}

		public void Dispose()
		{
			Directory.Delete(folder, true);
		}

		[Fact]
		public void TellsGedcomVersionAndIncompleteFiles()
		{
			string header = "0 HEAD\r\n1 SOUR Test\r\n2 VERS 9.9\r\n1 GEDC\r\n2 VERS 5.5.1\r\n2 FORM LINEAGE-LINKED\r\n1 CHAR UTF-8\r\n0 @I1@ INDI\r\n1 NAME Ann /Lee/\r\n";
			string complete = Write("tree.ged", Encoding.UTF8.GetBytes(header + "0 TRLR\r\n"));
			string cut = Write("cut.ged", Encoding.UTF8.GetBytes(header));

			Assert.Equal(DatabaseFileType.Gedcom551, FileFormatDetector.DetectFormat(complete));
			Assert.Equal(DatabaseFileType.GedcomIncomplete, FileFormatDetector.DetectFormat(cut));
		}

		// A GEDCOM file of this program's own export is told by the source its header names; an
		// unfinished one stays incomplete.
		[Theory]
		[InlineData("MyFamilyTree", "0 TRLR\r\n", DatabaseFileType.GedcomMyFamilyTree)]
		[InlineData("MyFamilyTree", "", DatabaseFileType.GedcomIncomplete)]
		[InlineData("Other", "0 TRLR\r\n", DatabaseFileType.Gedcom70)]
		public void TellsGedcomOfThisProgramBySource(string source, string trailer, DatabaseFileType expected)
		{
			string text = "0 HEAD\r\n1 SOUR " + source + "\r\n2 VERS 1.0.0.0\r\n1 GEDC\r\n2 VERS 7.0.10\r\n0 @I1@ INDI\r\n" + trailer;
			Assert.Equal(expected, FileFormatDetector.DetectFormat(Write("own.ged", Encoding.UTF8.GetBytes(text))));
		}

		[Fact]
		public void MapsHeaderVersionsToTheirReaders()
		{
			Assert.Equal(DatabaseFileType.Gedcom55, FileFormatDetector.MapGedcomVersion("5.5"));
			Assert.Equal(DatabaseFileType.Gedcom21to54, FileFormatDetector.MapGedcomVersion("4.0"));
			Assert.Equal(DatabaseFileType.Gedcom70, FileFormatDetector.MapGedcomVersion("7.0.14"));
			Assert.Equal(DatabaseFileType.GedcomUnsupportedVersion, FileFormatDetector.MapGedcomVersion("8.0"));
			Assert.Equal(DatabaseFileType.GedcomUnknown, FileFormatDetector.MapGedcomVersion(null));
		}

		// A GEDZIP archive is told by the extension the GEDCOM reader unpacks by, not by the entry
		// it reads: a package of another name holding that entry is no GEDZIP.
		[Fact]
		public void TellsGedzipByTheReadersExtension()
		{
			string path = Path.Combine(folder, "tree.zip");
			using (var package = System.IO.Packaging.Package.Open(path, FileMode.Create))
			{
				package.CreatePart(new Uri("/" + Localization3.StringTable.cwao(51792), UriKind.Relative), "text/plain");
			}
			Assert.Equal(DatabaseFileType.Familyx, FileFormatDetector.DetectFormat(path));
		}

		// An encrypted tree of this program is told by the 32 header bytes stored after the
		// 64-byte hash, ahead of the salt and IV.
		[Fact]
		public void TellsEncryptedTreeByItsStoredHeader()
		{
			byte[] file = new byte[64 + 32 + 48];
			Array.Copy((byte[])global::MyFamilyTree.Workers.TreeFileVersionDetector.Version7Signature, 0, file, 64, 32);
			for (int i = 96; i < file.Length; i++)
			{
				file[i] = 0x5A;
			}

			Assert.Equal(7, global::MyFamilyTree.Workers.TreeFileVersionDetector.DetectVersion(Write("tree.ftx", file)));
		}

		private string Write(string name, byte[] content)
		{
			string path = Path.Combine(folder, name);
			File.WriteAllBytes(path, content);
			return path;
		}
	}
}
