using System;
using System.IO;
using System.Text;
using Telvozo.MyFamilyTree;
using Xunit;
using LineImporter = Core.GedcomImporter<Core.Contexts.SpacedTextParser>;

namespace Telvozo.Tests
{
	// Reading a GEDCOM file line by line, as the importer does: each line's text, and the byte
	// position after it, which gives the line's span in the file for the encoding checks.
	public class GedcomLineReadingTests
	{
		[Fact]
		public void ReadsLinesAndTheirByteSpans()
		{
			byte[] file = Encoding.UTF8.GetPreamble();
			file = Concat(file, Encoding.UTF8.GetBytes("0 HEAD\r\n1 NAME Jos\u00e9\n0 TRLR"));
			var reader = new GedcomStringReader(new MemoryStream(file), Encoding.UTF8, true);

			Assert.Equal("0 HEAD", reader.ReadLine());
			Assert.Equal(3 + 8, reader.Position);
			Assert.Equal("1 NAME Jos\u00e9", reader.ReadLine());
			Assert.Equal(3 + 8 + 13, reader.Position);
			Assert.False(reader.EndOfStream);
			Assert.Equal("0 TRLR", reader.ReadLine());
			Assert.Equal(file.Length, reader.Position);
			Assert.True(reader.EndOfStream);
			Assert.Null(reader.ReadLine());
		}

		[Fact]
		public void SplitsTwoByteUnicodeLinesAndReversedLineEnds()
		{
			byte[] file = Encoding.Unicode.GetBytes("0 HEAD\n\r1 CHAR UNICODE\r\n");
			var reader = new GedcomByteReader(new MemoryStream(file), Encoding.Unicode, false);

			Assert.Equal("0 HEAD", Encoding.Unicode.GetString(reader.ReadLineBytes()));
			Assert.Equal("1 CHAR UNICODE", Encoding.Unicode.GetString(reader.ReadLineBytes()));
			Assert.True(reader.EndOfStream);
		}

		// The importers' shared reader: each record's level, cross-reference id, tag and value or
		// pointer, also for a value longer than the line buffer it starts with.
		[Fact]
		public void ImporterReadsEachRecordIntoItsParts()
		{
			string note = new string('x', 300);
			string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".ged");
			File.WriteAllText(file, "0 HEAD\n0 @I1@ INDI\n1 NAME John /Smith/\n0 @F1@ FAM\n1 HUSB @I1@\n1 NOTE " + note + "\n0 TRLR\n");
			try
			{
				LineImporter.ResetImportState();
				Assert.True(LineImporter.ImportFile(file, null, string.Empty, DatabaseFileType.GedcomUnknown));
				var records = new System.Collections.Generic.List<string>();
				while (LineImporter.HasMoreLines())
				{
					LineImporter.ReadNextRecord();
					var line = LineImporter.GetCurrentRecord();
					records.Add(line.Level + "|" + line.GetNotes() + "|" + line.Tag + "|" + line.Data + "|" + line.GetUrl());
				}
				Assert.Equal(new[] { "0||HEAD||", "0|@I1@|INDI||", "1||NAME|John /Smith/|", "0|@F1@|FAM||", "1||HUSB||@I1@", "1||NOTE|" + note + "|", "0||TRLR||" }, records);
			}
			finally
			{
				LineImporter.ResetImportState();
				File.Delete(file);
			}
		}

		// The GEDCOM and FTW text readers' line: a pointer to a record whose id has one character
		// is a pointer, not data.
		[Fact]
		public void LineReadsAOneCharacterPointer()
		{
			var line = new GedcomLine();
			Assert.True(line.Parse("1 HUSB @1@"));
			Assert.Equal(new[] { "HUSB", "@1@", "" }, new[] { line.Tag, line.XRefPointer, line.Data });
			Assert.True(line.IsPointer);
		}

		// The legacy character set writes a letter's marks before the letter: read, they follow it
		// in their order, also on a letter outside ASCII, and the text goes from the index given.
		[Fact]
		public void DecodesMarksWrittenBeforeALetterAfterIt()
		{
			var encoding = new Encodings2.DiacriticEncoding();
			byte[] bytes = { 0xE2, 0xE3, (byte)'e', 0xE2, 0xA1 };
			char[] chars = { 'x', 'x', 'x', 'x', 'x', 'x', 'x' };
			int count = encoding.GetChars(bytes, 0, bytes.Length, chars, 1);
			Assert.Equal("xe\u0301\u0302\u0141\u0301", new string(chars, 0, count + 1));
		}

		// ANSEL text, whole: a letter's mark is written before it, the last letter is written too,
		// and the bytes read back give the text with nothing added.
		[Fact]
		public void AnselTextRoundTripsWithItsLastLetterAndNothingAdded()
		{
			var encoding = new AnselEncoding();
			byte[] bytes = encoding.GetBytes("Jose\u0301");
			Assert.Equal(new byte[] { (byte)'J', (byte)'o', (byte)'s', 0xE2, (byte)'e' }, bytes);
			Assert.Equal("Jose\u0301", encoding.GetString(bytes));
		}

		private static byte[] Concat(byte[] a, byte[] b)
		{
			byte[] all = new byte[a.Length + b.Length];
			a.CopyTo(all, 0);
			b.CopyTo(all, a.Length);
			return all;
		}
	}
}
