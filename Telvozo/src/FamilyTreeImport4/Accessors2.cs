using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using App.Binary;
using Telvozo.MyFamilyTree;

namespace FamilyTreeImport4
{
	internal partial class Accessors2
	{
		//
		// globals
		//
		static object currentRecord;
		static List<PersonRecord> personRecords;
		static List<FamilyRecord> families;
		static List<NamePart> nameParts;
		static List<EventRecord> eventRecords;
		static List<CitationRecord> citationRecords;
		static List<SourceRecord> media;
		static List<RepositoryRecord> contacts;
		static List<DocumentRecord> documents;
		static List<Abbreviation2> abbreviations;
		static List<EventRecord2> addresses;
		static List<AddressRecord> addressParts;
		static List<FileRecord> files;
		static readonly Dictionary<int, ExtraRecord> indexEntries
			= new Dictionary<int, ExtraRecord>();
		static readonly Dictionary<int, int> countsByKey
			= new Dictionary<int, int>();
		static Dictionary<int, string> sourceIds;
		static Dictionary<int, string> repositoryIds;
		static Dictionary<int, string> notesByCode;
		static Dictionary<int, string> labelsByCode;
		static object filePath;
		static object dataCollection;
		static IEnumerable<string> lines;
		static object fileStream;
		static long fileLength;
		static readonly object outputBuilder;
		static readonly object cacheLock;
		internal static object Instance;

		static public bool LoadDatabase(object a, object b)
		{
			//
			// open and read in all the important records
			//
			try
			{
				filePath = a;
				dataCollection = b;
				lines = PackagedFileHelpers.PackagedFileUtil.GetDirectoryCandidates(a, false);

				// FileShare.ReadWrite lets the file open even while another program still has it
				// open for writing.
				fileStream = new FileStream((string)filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
				fileLength = ((Stream)fileStream).Length;

				LoadHeader();
				BuildFlagTable();

				// The second argument is the record size used by the matching reader (298, 110,
				// 256, 39), so these capacities follow the same fixed sizes.
				personRecords = new List<PersonRecord>(CountEntriesPerSize(2, 298));
				families = new List<FamilyRecord>(CountEntriesPerSize(3, 110));
				nameParts = new List<NamePart>(CountEntriesPerSize(4, 256));
				eventRecords = new List<EventRecord>(CountEntriesPerSize(5, 39));
				citationRecords = new List<CitationRecord>(CountEntriesPerSize(6, 127));
				media = new List<SourceRecord>(CountEntriesPerSize(7, 479));
				contacts = new List<RepositoryRecord>(CountEntriesPerSize(8, 299));
				documents = new List<DocumentRecord>(CountEntriesPerSize(12, 84));
				addresses = new List<EventRecord2>(CountEntriesPerSize(15, 96));
				abbreviations = new List<Abbreviation2>(CountEntriesPerSize(13, 60));
				addressParts = new List<AddressRecord>(CountEntriesPerSize(17, 52));
				files = new List<FileRecord>(CountEntriesPerSize(20, 64));
				repositoryIds = new Dictionary<int, string>(CountEntriesPerSize(8, 299));
				notesByCode = new Dictionary<int, string>(CountEntriesPerSize(2, 298));
				labelsByCode = new Dictionary<int, string>(CountEntriesPerSize(20, 64));
				sourceIds = new Dictionary<int, string>(CountEntriesPerSize(7, 479));

				// read in blocks
				byte[] hdr = new byte[8192];
				// hdr is reused for every block, so each reader must finish with its contents
				// before the next ReadBlock overwrites it. The stored byte, not the key, selects
				// the reader.
				foreach (var i in countsByKey)
				{
					ReadBlock(i.Key, hdr);
					switch (i.Value)
					{
						// Values 1 and 18 share a handler, which also receives the key.
						case 1:
						case 18:
							ReadIndexEntries(hdr, i.Key);
							break;
						case 2:
							ReadSources(hdr);
							break;
						case 3:
							ReadFamilies(hdr);
							break;
						case 4:
							ReadPersons(hdr);
							break;
						case 5:
							ReadEvents(hdr);
							break;
						case 6:
							ReadEntryRecords(hdr);
							break;
						case 7:
							ReadSectionRecords(hdr);
							break;
						case 8:
							ReadContactRecords(hdr);
							break;
						case 12:
							ReadEventRecords(hdr);
							break;
						case 13:
							ReadAbbreviationRecords(hdr);
							break;
						case 15:
							ReadMediaRecords(hdr, i.Key);
							break;
						case 17:
							ReadGroupRecords(hdr);
							break;
						case 20:
							ReadFileRecords(hdr);
							break;
					}
				}

				ImportAll();
			}
			catch (Exception e)
			{
				ErrorReporting.ReportingService.SubmitLog(e, true, null, null, null, null);
				// The collection is reset before the reference is dropped, so a failed import
				// leaves no partial data in it.
				if (dataCollection != null)
					((DataCollection)dataCollection).Reset();
				dataCollection = null;
				return false;
			}
			finally
			{
				// This block runs after both the normal path and the catch's return false, so
				// every list, table and the stream are released either way.
				sourceIds?.Clear();
				repositoryIds?.Clear();
				notesByCode?.Clear();
				labelsByCode?.Clear();
				countsByKey.Clear();
				personRecords?.Clear();
				families?.Clear();
				nameParts?.Clear();
				eventRecords?.Clear();
				citationRecords?.Clear();
				media?.Clear();
				contacts?.Clear();
				documents?.Clear();
				abbreviations?.Clear();
				addresses?.Clear();
				addressParts?.Clear();
				files?.Clear();
				indexEntries.Clear();
				dataCollection = null;
				filePath = null;
				// After an import the root is replaced with a new empty HeaderRecord instead of
				// null.
				currentRecord = new HeaderRecord();
				// The stream is null when the FileStream constructor threw, so it is disposed only
				// if it was opened.
				if (fileStream != null)
					((Stream)fileStream).Dispose();
				fileStream = null;
				fileLength = 0;
				ClearBuilder(outputBuilder);
				lines = null;
			}
			return true;
		}

		//
		// copy the table entries of the infile to a dictionary
		//
		static void BuildFlagTable()
		{
			byte[] buf = new byte[8192];
			// The 4096-byte header is excluded before dividing, and the +1 counts a partly filled
			// last section.
			long count = (fileLength - 4096) / (64 * 1048576) + 1; // 64mb sections, starting with 4096 bytes of header
			int key = 0;
			for (int section_i = 0; section_i < count; ++section_i)
			{
				long pos_table_pos = 4096 + (long)section_i * 64 * 1048576;
				// Stops early on files too short to hold this section's table, so no seek goes
				// past the end.
				if (pos_table_pos >= fileLength)
					return;

				((Stream)fileStream).Seek(pos_table_pos, SeekOrigin.Begin);
				((Stream)fileStream).Read(buf, 0, 8192);
				var pos_table = buf;

				for (int pos_i = 0; pos_i < pos_table.Length; ++pos_i)
				{
					var encoding_version = pos_table[pos_i];
					// Keys keep increasing across sections, so the second section's keys start at
					// 8192. Add throws if a key is already present, so the dictionary must be
					// empty before this runs.
					countsByKey.Add(key, encoding_version);
					key++;
				}
			}
		}

		//
		// Records
		//

		static void ReadSources(byte[] a)
		{
			// One 8192-byte block holds 27 records of 298 bytes; the last 146 bytes are ignored.
			for (int i = 0; i < a.Length / 298; i++)
			{
				PersonRecord person = new PersonRecord();
				person.Sex = ByteOrderReader.ReadUtf8String(a, 0, 1, i, 298);
				person.Surname = ByteOrderReader.ReadInt32(a, 1, i, 298);
				person.SetBirthYear(ByteOrderReader.ReadInt32(a, 5, i, 298));
				person.SetBirthMonth(ByteOrderReader.ReadInt32(a, 9, i, 298));
				person.SetBirthDay(ByteOrderReader.ReadInt32(a, 13, i, 298));
				person.SetDeathYear(ByteOrderReader.ReadInt32(a, 17, i, 298));
				person.BirthDate = ReadDateRecord(a, 22, i, 298);
				person.SetDeathMonth(ByteOrderReader.ReadInt32(a, 28, i, 298));
				person.SetDeathDay(ByteOrderReader.ReadInt32(a, 32, i, 298));
				person.SetMarriageYear(ByteOrderReader.ReadInt32(a, 36, i, 298));
				person.SetMarriageMonth(ByteOrderReader.ReadInt32(a, 40, i, 298));
				person.SetMarriageDay(ByteOrderReader.ReadInt32(a, 48, i, 298));
				person.SetBaptismDate((DateValue)RunReadDateRecord(a, 60, i, 298));
				person.SetBurialYear(ByteOrderReader.ReadInt32(a, 66, i, 298));
				person.SetBurialMonth(ByteOrderReader.ReadInt32(a, 70, i, 298));
				person.SetBurialDay(ByteOrderReader.ReadInt32(a, 74, i, 298));
				person.SetResidenceYear(ByteOrderReader.ReadInt32(a, 78, i, 298));
				person.SetResidenceMonth(ByteOrderReader.ReadInt32(a, 86, i, 298));
				person.DeathDate = (DateValue)RunReadDateRecord(a, 98, i, 298);
				person.SetEmigrationYear(ByteOrderReader.ReadInt32(a, 104, i, 298));
				person.SetEmigrationMonth(ByteOrderReader.ReadInt32(a, 108, i, 298));
				person.SetImmigrationYear(ByteOrderReader.ReadInt32(a, 112, i, 298));
				person.SetImmigrationMonth(ByteOrderReader.ReadInt32(a, 116, i, 298));
				person.SetImmigrationDay(ByteOrderReader.ReadInt32(a, 124, i, 298));
				person.SetMarriageDate((DateValue)RunReadDateRecord(a, 136, i, 298));
				person.SetCensusYear(ByteOrderReader.ReadInt32(a, 142, i, 298));
				person.SetCensusMonth(ByteOrderReader.ReadInt32(a, 146, i, 298));
				person.SetCensusDay(ByteOrderReader.ReadInt32(a, 150, i, 298));
				person.SetProbateYear(ByteOrderReader.ReadInt32(a, 154, i, 298));
				person.SetProbateMonth(ByteOrderReader.ReadInt32(a, 162, i, 298));
				person.SetProbateDate(ReadDateRecord(a, 174, i, 298));
				person.SetProbateDay(ByteOrderReader.ReadInt32(a, 180, i, 298));
				person.SetRecordNumber(ByteOrderReader.ReadInt32(a, 184, i, 298));
				person.SetEvents((DateValue)RunReadDateRecord(a, 196, i, 298));
				person.SetGeneration(ByteOrderReader.ReadInt32(a, 202, i, 298));
				person.SetBirthYear2(ByteOrderReader.ReadInt32(a, 206, i, 298));
				person.SetDeathYear2(ByteOrderReader.ReadInt32(a, 218, i, 298));
				person.SetBurialYear2(ByteOrderReader.ReadInt32(a, 222, i, 298));
				person.Note = ByteOrderReader.ReadInt32(a, 226, i, 298);
				person.SetSortKey(ByteOrderReader.ReadInt32(a, 234, i, 298));
				person.SetCreatedAt(CreateDateTime(a, 254, i, 298));
				person.SetUpdatedAt(CreateDateTime(a, 258, i, 298));
				person.SetGivenName(ByteOrderReader.ReadUtf8String(a, 271, 10, i, 298));
				person.SetSurname(ByteOrderReader.ReadAsciiString(a, 281, 12, i, 298));
				personRecords.Add(person);
			}
		}

		static void ReadFamilies(byte[] a)
		{
			// The division drops any tail shorter than one record: 8192 / 110 gives 74 families
			// and leaves 50 bytes unread.
			for (int i = 0; i < a.Length / 110; i++)
			{
				FamilyRecord family = new FamilyRecord();
				family.Divorced = ByteOrderReader.ReadAsciiString(a, 0, 1, i, 110);
				family.Husband = ByteOrderReader.ReadInt32(a, 5, i, 110);
				family.Wife = ByteOrderReader.ReadInt32(a, 9, i, 110);
				family.SetOrder(ByteOrderReader.ReadInt32(a, 13, i, 110));
				family.MarriageDate = ReadDateRecord(a, 17, i, 110);
				family.SetChildCount(ByteOrderReader.ReadInt32(a, 23, i, 110));
				family.SetPartnerCount(ByteOrderReader.ReadInt32(a, 27, i, 110));
				family.SetPageNumber(ByteOrderReader.ReadInt32(a, 31, i, 110));
				family.SetStartDay(ByteOrderReader.ReadInt32(a, 35, i, 110));
				family.SetEndDay(ByteOrderReader.ReadInt32(a, 43, i, 110));
				family.SetEndMonth(ByteOrderReader.ReadInt32(a, 55, i, 110));
				family.SetLocation((DateValue)RunReadDateRecord(a, 61, i, 110));
				family.SetChangeCount(ByteOrderReader.ReadInt32(a, 65, i, 110));
				family.Event = ByteOrderReader.ReadInt32(a, 85, i, 110);
				family.Note = ByteOrderReader.ReadInt32(a, 89, i, 110);
				family.Citation = ByteOrderReader.ReadInt32(a, 93, i, 110);
				families.Add(family);
			}
		}

		static void ReadPersons(byte[] a)
		{
			// Records are 256 bytes, so an 8192-byte block holds exactly 32 name parts.
			for (int i = 0; i < a.Length / 256; i++)
			{
				NamePart namePart = new NamePart();
				namePart.SetNameOrder(ByteOrderReader.ReadInt32(a, 0, i, 256));
				namePart.SetLastPart(ByteOrderReader.ReadInt32(a, 4, i, 256));
				namePart.PersonId = ByteOrderReader.ReadInt32(a, 8, i, 256);
				namePart.SetFullName(ByteOrderReader.ReadUtf8String(a, 12, 244, i, 256));
				nameParts.Add(namePart);
			}
		}

		static void ReadEvents(byte[] a)
		{
			// 8192 / 39 gives 210 records and leaves 2 bytes unread.
			for (int i = 0; i < a.Length / 39; i++)
			{
				EventRecord eventRecord = new EventRecord();
				eventRecord.Child = ByteOrderReader.ReadInt32(a, 1, i, 39);
				eventRecord.Marriage = ByteOrderReader.ReadInt32(a, 13, i, 39);
				eventRecord.SetParent(ReadDateRecord(a, 17, i, 39));
				eventRecord.SetRelationCode(ByteOrderReader.ReadInt32(a, 23, i, 39));
				eventRecord.SetSortIndex(ByteOrderReader.ReadInt32(a, 27, i, 39));
				// A link counts as active only when its child field is zero.
				eventRecord.SetIsPrimary(eventRecord.Child == 0);
				eventRecords.Add(eventRecord);
			}
		}

		/// <summary>
		/// The header record and the text buffer exist before the first import: LoadHeader fills
		/// the header in place and BuildNameText reuses the buffer.
		/// </summary>
		static Accessors2()
		{
			currentRecord = new HeaderRecord();
			outputBuilder = new StringBuilder();
		}

		/// <summary>
		/// A size hint: the number of pages of the given type times the records of the given size
		/// that fit in one 8192-byte page. For example, 10 pages of type 2 give 10 * 8192 / 298 =
		/// 274.
		/// </summary>
		internal static int CountEntriesPerSize(int type, int size)
		{
			return countsByKey.Count(kvp => kvp.Value == type) * 8192 / size;
		}

		internal static void ClearBuilder(object a)
		{
			((StringBuilder)a).Clear();
		}

		internal static bool AreStringsDifferent(object a, object b)
		{
			return (string)a != (string)b;
		}

		/// <summary>
		/// Reads the 6-byte packed date of record index at offset within records of the given
		/// size.
		/// </summary>
		internal static object RunReadDateRecord(byte[] data, int offset, int index, int size)
		{
			return ReadDateRecord(data, offset, size, index);
		}

		/// <summary>
		/// The file stores times as seconds since 1 January 1970.
		/// </summary>
		internal static DateTime CreateDateTime(byte[] data, int offset, int index, int size)
		{
			return new DateTime(1970, 1, 1).AddSeconds(ByteOrderReader.ReadInt32(data, offset, index, size));
		}

		/// <summary>
		/// Maps one stored date to the app's date model. A text date takes its text from the index
		/// entries; otherwise year, month and day are copied and the qualifier (0 exact, 1 about,
		/// 2 after, 3 before, 4 estimated, 5 calculated) becomes the descriptor. A date with no
		/// year, month or day gives an empty CustomDate.
		/// </summary>
		internal static CustomDate ParseDate(object a)
		{
			CustomDate date = new CustomDate();
			if (a == null)
			{
				return date;
			}
			if (GetTextualDateIsText(a))
			{
				string text = GetText((int?)GetDateValueText(a));
				if (!string.IsNullOrWhiteSpace(text))
				{
					SetCustomDateDescriptor(date, DateDescriptor.TextOnly);
					SetCustomDateText(date, text);
				}
				return date;
			}
			if (GetDateValueYear(a) == 0 && GetDateValueMonth(a) == 0 && GetDateValueDay(a) == 0)
			{
				return date;
			}
			date.StartYear = GetDateValueYear(a) > 0 ? GetDateValueYear(a) : default(int?);
			SetCustomDateStartMonth(date, GetDateValueMonth(a));
			date.StartDay = GetDateValueDay(a) > 0 ? GetDateValueDay(a) : default(int?);
			switch (GetDateValueStartEra(a))
			{
				case 1:
					SetCustomDateDescriptor(date, DateDescriptor.About);
					break;
				case 2:
					SetCustomDateDescriptor(date, DateDescriptor.After);
					break;
				case 3:
					SetCustomDateDescriptor(date, DateDescriptor.Before);
					break;
				case 4:
					SetCustomDateDescriptor(date, DateDescriptor.Estimated);
					break;
				case 5:
					SetCustomDateDescriptor(date, DateDescriptor.Calculated);
					break;
				default:
					SetCustomDateDescriptor(date, DateDescriptor.Exact);
					break;
			}
			return date;
		}

		/// <summary>
		/// True when the date has a positive year, a citation is given, or any text is not blank.
		/// </summary>
		private static bool ShouldKeepFact(object date, int citationId, params string[] text)
		{
			if (date != null && GetDateValueYear(date) > 0)
			{
				return true;
			}
			if (citationId > 0)
			{
				return true;
			}
			return text.Any(t => !string.IsNullOrWhiteSpace(t));
		}

		/// <summary>
		/// Joins the text of the chain of name records starting at the 1-based id. Each record
		/// holds the id of the next one, so the chain ends on 0 or an id outside the list.
		/// </summary>
		private static string BuildNameText(int id)
		{
			ClearBuilder(outputBuilder);
			int count = GetNamePartListCount(nameParts);
			while (id >= 1 && id <= count)
			{
				NamePart part = nameParts[id - 1];
				id = GetNamePartOrder(part);
				AppendToBuilder(outputBuilder, GetNamePartFullName(part));
			}
			return outputBuilder.ToString();
		}

		/// <summary>
		/// Builds the chain of citations starting at the 1-based id; each record holds the id of
		/// the next citation.
		/// </summary>
		private static IEnumerable<Citation> BuildCitations(int id)
		{
			List<Citation> citations = new List<Citation>();
			while (id >= 1 && id <= citationRecords.Count)
			{
				CitationRecord record = citationRecords[id - 1];
				Citation citation = new Citation();
				string actualText = BuildNameText(record.Text);
				if (!string.IsNullOrWhiteSpace(actualText))
				{
					citation.ActualTexts.Add(new FlatNote { Text = actualText });
				}
				citation.Page = record.GetDetail();
				string source;
				if (sourceIds.TryGetValue(record.Source, out source))
				{
					citation.Source = source;
				}
				AttachMedia(record.Multimedia, citation);
				citation.Notes.Add(new Note { Text = BuildNameText(record.Comments) });
				citation.Date = ParseDate(record.Date);
				citations.Add(citation);
				id = record.GetRenewalCount();
			}
			return citations;
		}

		/// <summary>
		/// Builds the chain of events starting at the 1-based id. An event whose type number is
		/// out of range ends the chain.
		/// </summary>
		private static IEnumerable<Fact> BuildFacts(int id, bool isFamily)
		{
			List<Fact> facts = new List<Fact>();
			while (id >= 1 && id <= documents.Count)
			{
				DocumentRecord record = documents[id - 1];
				// The event type number sits at offset 17 (copies), the owner at offset 8 (Id).
				if (record.GetCopies() < 1 || record.GetCopies() > abbreviations.Count)
				{
					break;
				}
				Abbreviation2 eventType = abbreviations[record.GetCopies() - 1];
				Fact fact = new Fact { IsPrimary = true };
				fact.IsFamily = isFamily;
				// The type's GEDCOM tag is its 9-character text; its title is an index entry.
				fact.Tag = eventType.ShortTitle;
				fact.TagType = GetText((int?)eventType.Title);
				DistanceCalculators.FactValidator.UpdateForeignCustomEventTagType(fact, true);
				string details = GetText((int?)record.Description);
				string place = ComposeNames(record.GetDueDay(), record.GetLateFee(), record.GetPageCount(), record.GetWeight());
				// An ordinance of this tag carries the fixed religious affiliation and its temple,
				// read from the first place part.
				if (fact.Tag == (string)GetText(57828))
				{
					fact.ReligiousAffiliation = (string)GetText(38654);
					fact.Temple = (string)GetPlaceByIndex(record.GetDueDay());
				}
				fact.FactDate = LogDate(record.Date, GetDateValueYear(record.EndDate) > 0 ? record.EndDate : null);
				fact.PlaceDetails.Description = place;
				fact.Privacy.IsPrivate = record.Private == (string)GetText(38596);
				fact.Citations.AddRange(BuildCitations(record.Citation));
				fact.Details = details;
				if (ShouldKeepFact(record.Date, record.Citation, place, details))
				{
					facts.Add(fact);
				}
				id = record.GetNumber();
			}
			return facts;
		}

		/// <summary>
		/// Links each media file of the chain starting at the 1-based id to the target. A primary
		/// photo linked to a person becomes the person's image.
		/// </summary>
		private static void AttachMedia(int id, object target)
		{
			int count = GetFileRecordListCount(files);
			while (id >= 1 && id <= count)
			{
				FileRecord file = files[id - 1];
				string fileId;
				if (labelsByCode.TryGetValue(id, out fileId))
				{
					((IMultimedia)target).Multimedia.Add(fileId);
					PackagedFile packagedFile = ((DataCollection)dataCollection).PackagedFileCollection.First(p => p.Id == fileId);
					if (GetFileRecordIsPrimary(file))
					{
						Person person = target as Person;
						if (person != null && packagedFile is Photo)
						{
							SetPersonPrimaryImageId(person, fileId);
						}
					}
				}
				id = GetFileRecordAnchorY(file);
			}
		}

		/// <summary>
		/// Adds a name of the given type to the person; blank text adds nothing. The custom label
		/// is kept only for NameType.Custom.
		/// </summary>
		internal static void AddName(object person, object text, NameType nameType, object customName)
		{
			if (string.IsNullOrWhiteSpace((string)text))
			{
				return;
			}
			Name name = new Name();
			SetNameFlagCxlb(name, false);
			name.Names = (string)text;
			SetNameNameType(name, nameType);
			SetNameCustomNameType(name, nameType == NameType.Custom ? customName : string.Empty);
			SetNameFlagCxlb(name, true);
			((Person)person).Names.Add(name);
		}

		internal static int GetLinkChild(object a)
		{
			return ((EventRecord)a).Child;
		}
	}
}
