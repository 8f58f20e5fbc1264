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
		// The FTW text reader writes each partner's own spouse relationship; the import makes the
		// couple one spouse link of the tree, which the tree's data file keeps (see TreeFileTests
		// for the save that writes it before the packing step). FileWorkflow opens a detected FTW
		// text file with no encoding: the reader's is detected.
		[Theory]
		[InlineData("utf-8")]
		[InlineData(null)]
		public void FtwTextCoupleBecomesASpouseLinkTheTreeKeeps(string encoding)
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
				"0 @I2@ " + Tag(63914),
				"1 " + Tag(47166) + " Jane /Roe/",
				"0 @I3@ " + Tag(63914),
				"1 " + Tag(47166) + " Ann /Doe/",
				"0 @F1@ " + Tag(48712),
				"1 " + Tag(50914) + " @I1@",
				"1 " + Tag(46880) + " @I2@",
				"1 " + Tag(50932) + " @I3@",
				"2 _MREL adopted",
				"0 TRLR",
			});

			DataCollection family = AssertImported(file, DatabaseFileType.FTWText, encoding == null ? null : Encoding.GetEncoding(encoding), Tag(38822));
			SpouseLink couple = Assert.Single(family.RelationshipCollection.OfType<SpouseLink>());
			Assert.Equal(new[] { "Jane", "John" }, new[] { couple.Person1, couple.Person2 }.Select(p => p.PrimaryName.Names).OrderBy(n => n));
			// A child adopted by the mother alone is adopted on the wife's link and natural on the husband's.
			var links = family.RelationshipCollection.OfType<ParentChildLink>().ToDictionary(l => l.Parent.PrimaryName.Names, l => l.ParentChildModifier);
			Assert.Equal(new[] { ParentChildModifier.Adopted, ParentChildModifier.Natural }, new[] { links["Jane"], links["John"] });

			string work = Path.Combine(Path.GetDirectoryName(file), "saved");
			var loader = new FileLoader(work);
			loader.Save(family, Path.Combine(Path.GetDirectoryName(file), "tree.familyx"));
			SpouseLink kept = Assert.Single(loader.SortIssuer(work).RelationshipCollection.OfType<SpouseLink>());
			Assert.Equal(new[] { couple.Person1.Id, couple.Person2.Id }, new[] { kept.Person1Id, kept.Person2Id });
			loader.Dispose();
		}

		// Family.Show 3 files are packages holding the data file (its name a hidden string); the
		// older files are the data file itself. Both are read by the same JSON reader, and the
		// couple named on both partners becomes one spouse link.
		[Theory]
		[InlineData(DatabaseFileType.FamilyShow1to2)]
		[InlineData(DatabaseFileType.FamilyShow3)]
		public void FamilyShowPersonReachesTheFamily(DatabaseFileType type)
		{
			string file = Path.Combine(NewFolder(), "tree.familyx");
			byte[] data = Encoding.UTF8.GetBytes("{\"PeopleCollection\":["
				+ "{\"Id\":\"1\",\"FirstName\":\"John\",\"LastName\":\"Doe\",\"Gender\":\"Male\",\"BirthDate\":\"\\/Date(-2198275200000)\\/\","
				+ "\"Relationships\":[{\"__type\":\"SpouseRelationship:#FamilyShowLib.Model\",\"PersonId\":\"2\"}]},"
				+ "{\"Id\":\"2\",\"FirstName\":\"Jane\",\"LastName\":\"Roe\",\"Gender\":\"Female\","
				+ "\"Relationships\":[{\"__type\":\"SpouseRelationship:#FamilyShowLib.Model\",\"PersonId\":\"1\"}]}]}");
			if (type == DatabaseFileType.FamilyShow1to2)
			{
				File.WriteAllBytes(file, data);
			}
			else
			{
				using (var zip = new ICSharpCode.SharpZipLib.Zip.ZipOutputStream(File.Create(file)))
				{
					zip.PutNextEntry(new ICSharpCode.SharpZipLib.Zip.ZipEntry(Localization3.StringTable.GetString(35150)));
					zip.Write(data, 0, data.Length);
				}
			}

			DataCollection family = AssertImported(file, type, null, null);
			SpouseLink couple = Assert.Single(family.RelationshipCollection.OfType<SpouseLink>());
			Assert.Equal(new[] { "Jane", "John" }, new[] { couple.Person1, couple.Person2 }.Select(p => p.PrimaryName.Names).OrderBy(n => n));
		}

		// A note nested under a person's name is kept as a note of that name.
		[Fact]
		public void FtwTextNoteUnderANameStaysTheNamesNote()
		{
			ParallelOptionsHelper.Initialize();
			string file = Path.Combine(NewFolder(), "tree.txt");
			File.WriteAllLines(file, new[]
			{
				"0 HEAD",
				"0 @I1@ " + Tag(63914),
				"1 " + Tag(47166) + " John /Doe/",
				"2 NOTE Called Jack",
				"1 " + Tag(48984),
				"2 " + Tag(47220) + " 5 MAY 1900",
				"0 TRLR",
			});

			DataCollection family = AssertImported(file, DatabaseFileType.FTWText, Encoding.UTF8, Tag(38822));
			Name name = family.PeopleCollection.Single().PrimaryName;
			Assert.Equal("Called Jack", Assert.Single(name.Notes.Notes).Text);
		}

		// The contact lines that follow a person's address line are each read once: the line the
		// address text stopped on is not handled twice.
		[Fact]
		public void FtwTextAddressContactLineIsReadOnce()
		{
			ParallelOptionsHelper.Initialize();
			string file = Path.Combine(NewFolder(), "tree.txt");
			File.WriteAllLines(file, new[]
			{
				"0 HEAD",
				"0 @I1@ " + Tag(63914),
				"1 " + Tag(47166) + " John /Doe/",
				"1 " + Tag(50502) + " 1 Main St",
				"1 EMAIL john@example.com",
				"1 " + Tag(48984),
				"2 " + Tag(47220) + " 5 MAY 1900",
				"0 TRLR",
			});

			DataCollection family = AssertImported(file, DatabaseFileType.FTWText, Encoding.UTF8, Tag(38822));
			Assert.Equal("john@example.com", family.PeopleCollection.Single().ContactAddress.Email);
		}

		// An address whose second line is given keeps its first line whole, and no part of that
		// line is added to the third line as well.
		[Fact]
		public void FtwTextAddressWithASecondLineIsNotRepeatedInTheThird()
		{
			ParallelOptionsHelper.Initialize();
			string file = Path.Combine(NewFolder(), "tree.txt");
			File.WriteAllLines(file, new[]
			{
				"0 HEAD",
				"0 @I1@ " + Tag(63914),
				"1 " + Tag(47166) + " John /Doe/",
				"1 " + Tag(48984),
				"2 " + Tag(47220) + " 5 MAY 1900",
				"1 " + Tag(50558) + " 1 Main St, Springfield, IL, USA",
				"2 ADR2 Suite 5",
				"0 TRLR",
			});

			DataCollection family = AssertImported(file, DatabaseFileType.FTWText, Encoding.UTF8, Tag(38822));
			Address address = family.PeopleCollection.Single().ContactAddress;
			Assert.Equal(new[] { "1 Main St, Springfield, IL, USA", "Suite 5", "" }, new[] { address.Line1, address.Line2, address.Line3 ?? "" });
		}

		// A GEDCOM BLOB's text becomes the file's own bytes: the padding that fills the last group
		// adds none.
		[Fact]
		public void GedcomBlobWritesOnlyTheEncodedBytes()
		{
			string file = Path.Combine(NewFolder(), "blob.gif");
			Assert.True(GedcomBlob.WriteToFile("FoZ4C.", file));
			Assert.Equal(new byte[] { 71, 73, 70, 56 }, File.ReadAllBytes(file));
		}

		// A BLOB that cannot be written because a file already stands at its path leaves that file.
		[Fact]
		public void GedcomBlobKeepsAFileAlreadyAtItsPath()
		{
			string file = Path.Combine(NewFolder(), "blob.gif");
			File.WriteAllText(file, "kept");
			Assert.False(GedcomBlob.WriteToFile("FoZ4C.", file));
			Assert.Equal("kept", File.ReadAllText(file));
		}

		// A RootsMagic citation's quality is three letters, each position's first choice the best
		// (P, D, O); the best code is imported as the best quality.
		[Fact]
		public void RootsMagicBestQualityCodeIsExcellent()
		{
			Assert.Equal(Quality.Excellent, FamilyTreeImport3.FamilyTreeImporter.ParseQuality("PDO"));
		}

		// A TMG date range longer than 11 characters keeps the dual-year flag of its end part
		// (the character after the end's descriptor), as the start part keeps its own.
		[Fact]
		public void TmgDateRangeKeepsTheEndDualYear()
		{
			var read = typeof(global::Accessors.Accessors2).GetMethod("ReadCustomDate", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
			var date = (CustomDate)read.Invoke(null, new object[] { "117000312051701020131" });

			Assert.Equal(new int?[] { 1700, 1701 }, new[] { date.StartYear, date.EndYear });
			Assert.False(date.IsStartYearDual);
			Assert.True(date.IsEndYearDual);
		}

		// A family record's note and citation are imported onto the couple: they are not built and
		// then dropped.
		[Fact]
		public void FamilyTreeImporterFamilyKeepsItsNoteAndCitation()
		{
			var importer = typeof(global::FamilyTree.Import.FamilyTreeImporter);
			var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static;
			var family = new DataCollection();
			var john = new Person("John", "Doe");
			family.PeopleCollection.Add(john);
			var text = new Genealogy7.GedcomFile.LinkRecord();
			text.SetLinkText("Married in secret");
			importer.GetField("dataCollection", flags).SetValue(null, family);
			((System.Collections.Generic.Dictionary<int, string>)importer.GetField("PersonIds", flags).GetValue(null)).Add(1, john.Id);
			((System.Collections.Generic.List<Genealogy7.GedcomFile.LinkRecord>)importer.GetField("linkRecords", flags).GetValue(null)).Add(text);
			((System.Collections.Generic.List<Genealogy7.GedcomFile.CitationRecord>)importer.GetField("citationRecords", flags).GetValue(null)).Add(new Genealogy7.GedcomFile.CitationRecord());
			((System.Collections.Generic.List<Genealogy7.GedcomFile.Family2>)importer.GetField("familyRecords", flags).GetValue(null)).Add(new Genealogy7.GedcomFile.Family2 { Husband = 1, Note = 1, Citation = 1 });
			try
			{
				importer.GetMethod("ImportFamilies", flags).Invoke(null, null);
			}
			finally
			{
				((System.Collections.Generic.Dictionary<int, string>)importer.GetField("PersonIds", flags).GetValue(null)).Clear();
				((System.Collections.Generic.List<Genealogy7.GedcomFile.LinkRecord>)importer.GetField("linkRecords", flags).GetValue(null)).Clear();
				((System.Collections.Generic.List<Genealogy7.GedcomFile.CitationRecord>)importer.GetField("citationRecords", flags).GetValue(null)).Clear();
				((System.Collections.Generic.List<Genealogy7.GedcomFile.Family2>)importer.GetField("familyRecords", flags).GetValue(null)).Clear();
				importer.GetField("dataCollection", flags).SetValue(null, null);
			}

			SpouseLink couple = Assert.Single(family.RelationshipCollection.OfType<SpouseLink>());
			Assert.Equal("Married in secret", Assert.Single(couple.Notes.Notes).Text);
			Assert.Single(couple.Citations.Citations);
		}

		// A project database's family finds its notes by its own token id, as every other record
		// does, not by its family id; a note connection names its note by note id, which need not
		// be the connection's own row id.
		[Fact]
		public void DatabaseFamilyKeepsTheNoteOnItsToken()
		{
			var importer = typeof(global::Importer.DatabaseImporter);
			var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static;
			var family = new DataCollection();
			var members = new System.Collections.Generic.Dictionary<long, Genealogy.Records.RecordContainer.FamilyIndividualConnection>
			{
				{ 1, new Genealogy.Records.RecordContainer.FamilyIndividualConnection { Id = 1, FamilyId = 1, IndividualRoleType = 2 } },
			};
			var families = new System.Collections.Generic.Dictionary<long, Genealogy.Records.RecordContainer.Family2>
			{
				{ 1, new Genealogy.Records.RecordContainer.Family2 { Id = 1, TokenOnItemId = 9 } },
			};
			var notes = new System.Collections.Generic.Dictionary<long, Genealogy.Records.RecordContainer.Note2>
			{
				{ 2, new Genealogy.Records.RecordContainer.Note2 { Id = 2 } },
			};
			var connections = new System.Collections.Generic.Dictionary<long, Genealogy.Records.RecordContainer.NoteToItemConnection>
			{
				{ 1, new Genealogy.Records.RecordContainer.NoteToItemConnection { Id = 1, NoteId = 2, ExternalTokenOnItemId = 9 } },
			};
			importer.GetField("dataCollection", flags).SetValue(null, family);
			importer.GetField("familyIndividualConnectionTable", flags).SetValue(null, members);
			importer.GetField("familyTable", flags).SetValue(null, families);
			importer.GetField("noteTable", flags).SetValue(null, notes);
			importer.GetField("noteToItemConnectionTable", flags).SetValue(null, connections);
			try
			{
				importer.GetMethod("ImportFamilies", flags).Invoke(null, null);
			}
			finally
			{
				importer.GetField("dataCollection", flags).SetValue(null, null);
				members.Clear();
				families.Clear();
				notes.Clear();
				connections.Clear();
			}

			Assert.Single(Assert.Single(family.RelationshipCollection.OfType<SpouseLink>()).Notes.Notes);
		}

		private static DataCollection AssertImported(string file, DatabaseFileType type, Encoding encoding, string birthTag)
		{
			var family = new DataCollection();
			var loader = new FileLoader(Path.Combine(Path.GetDirectoryName(file), "work"));
			loader.Import(family, file, type, encoding);

			Assert.True(loader.IsLoaded());
			// The imported tree opens on a person of its own, the one the chart draws.
			Assert.Contains(family.PeopleCollection.Current, family.PeopleCollection);
			Person person = Assert.Single(family.PeopleCollection, p => p.PrimaryName.Names == "John");
			Assert.Equal("Doe", person.PrimaryName.Surname);
			Fact birth = birthTag == null ? person.Birth : person.Facts.Single(f => f.Tag == birthTag);
			Assert.Equal(new int?[] { 1900, 5, 5 }, new int?[] { birth.FactDate.StartYear, birth.FactDate.StartMonth, birth.FactDate.StartDay });
			loader.Dispose();
			return family;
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
