/*
 * Reads a fixed-layout binary person file into the shared PersonRecords dictionary, and supplies
 * one-line helpers that take object arguments and cast them to concrete record, fact, stream or
 * text types. ParseFile skips a 100-byte header and then walks 100-byte records. For each record
 * that is not blank, it decodes little-endian 16-bit numbers, packed dates, a flag byte and
 * fixed-width text at fixed offsets. The static constructor creates the shared dictionaries before
 * any static member runs, and ParseFile later swaps in a fresh PersonRecords. The helpers cast
 * their object arguments, so a non-null argument of another type throws InvalidCastException.
 */
namespace FamilyTree.Import2
{
	using System;   
	using System.Collections.Generic;   
	using System.IO;   
	using System.Text;   
	using Telvozo.MyFamilyTree;   

	internal partial class DatabaseFileReader 
	{
		/// <summary>
		/// The argument must be a string path. The file is opened for reading only, while
		/// FileShare.ReadWrite lets other handles keep reading or writing it. Records land in
		/// PersonRecords, keyed by the id from bytes 1-2.
		/// </summary>
		private static void ParseFile(object path)
		{
			using (FileStream stream = new FileStream((string)path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
			{
				// The reader is used only for ReadBytes, so its encoding has no effect on the
				// numbers, which are assembled by hand. Text fields are decoded separately with
				// TextEncoding through DecodeText.
				using (BinaryReader reader = new BinaryReader(stream, (Encoding)TextEncoding))
				{
					// The first 100 bytes are skipped unread. Every offset below is relative to
					// the current 100-byte record block, not to the file.
					stream.Seek(100L, SeekOrigin.Begin);
					// Length is captured once, so the loop stops at the size the file had when
					// parsing began, even if another writer grows it meanwhile.
					long length = GetStreamLength(stream);
					// Capacity is about four slots per record, because records are 100 bytes each.
					// A 20,100-byte file gives 20,100 * 4 / 100 = 804 for its 200 records.
					// Assigning a new dictionary here drops whatever the static constructor or an
					// earlier parse left behind.
					PersonRecords = new Dictionary<int?, PersonRecord>((int)(GetStreamLength(stream) * 4L / 100L));
					// Position advances by the bytes ReadBytes consumes, so each pass covers one
					// record block. A 20,100-byte file yields 200 passes.
					while (GetStreamPosition(stream) < length)
					{
						byte[] record = reader.ReadBytes(100);
						// A record whose first byte is 32 counts as blank and gets no
						// PersonRecord. Its bytes were still consumed, so the next pass starts at
						// the following block.
						if (IsBlankBytes(record))
						{
							continue;
						}
						PersonRecord person = new PersonRecord();
						// Every 16-bit field here is little-endian. A 0x05 at offset 1 and a 0x01
						// at offset 2 give 0x0105 = 261. Values range over 0..65535, and this id
						// later becomes the dictionary key.
						SetPersonId(person, ReadUInt16At(record, 1));
						person.SetFatherId(ReadUInt16At(record, 3));
						SetPersonMotherId(person, ReadUInt16At(record, 5));
						SetPersonChild(person, ReadUInt16At(record, 7));
						person.SetSpouseId(ReadUInt16At(record, 9));
						SetPersonSiblingId(person, ReadUInt16At(record, 11));
						SetPersonPlace(person, ReadUInt16At(record, 13));
						// Marriage comes from bytes 15-16 and the address from bytes 19-20. Bytes
						// 17-18 are not read by this method.
						SetPersonMarriage(person, ReadUInt16(record, 15));
						person.Address = ReadUInt16(record, 19);
						SetPersonComment(person, ReadUInt16At(record, 21));
						SetPersonSourceId(person, ReadUInt16At(record, 23));
						SetPersonOwnerId(person, ReadUInt16(record, 25));
						SetPersonMilitary(person, ReadUInt16At(record, 27));
						SetPersonMedical(person, ReadUInt16At(record, 29));
						person.Event = ReadUInt16At(record, 31);
						// Sex is the single byte at 37. Whitespace is trimmed first and NUL
						// characters second, so a 0x00 byte ends up as an empty string.
						SetPersonSex(person, TrimChars(TrimText(DecodeText(TextEncoding, record, 37, 1)), new char[] { '\0' }));
						// Bytes 38-41 hold the birth date as a year word followed by a month-day
						// word, decoded by ReadDate. The death date uses the same layout at bytes
						// 44-47.
						person.BirthDate = (DateValue)ReadDateAt(record, 38);
						SetPersonBirthLocation(person, ReadPersonField(record, 42));
						SetPersonBirthNote(person, ReadPersonRange(record, 33, 0));
						SetPersonDeathDate(person, ReadDate(record, 44));
						SetPersonDeathLocation(person, ReadPersonField(record, 48));
						// Byte 33 is a flag byte that is read as bit pairs starting at bits 0, 2,
						// 4 and 6. ReadText turns the pair starting at bit 2 into one of two
						// looked-up strings, or into an empty string.
						SetPersonOccupation(person, ReadText(record, 33, 2));
						// The living and verified flags are true only when the decoded pair equals
						// string 39066. Through ReadText, the pair at bit 6 produces that string
						// only when the first bit tests clear and the second tests set.
						SetPersonIsLiving(person, (string)ReadPersonRange(record, 33, 4) == (string)LookupText(39066));
						SetPersonIsVerified(person, ReadText(record, 33, 6) == Localization3.StringTable.GetString(39066));
						// The given name fills bytes 70-99 (30 bytes) and the surname fills bytes
						// 50-69 (20 bytes). Both are trimmed of whitespace and then of NUL
						// padding, so a field decoded as all NUL characters becomes empty.
						SetPersonName(person, TrimChars(TrimText(DecodeText(TextEncoding, record, 70, 30)), new char[] { '\0' }));
						SetPersonSurname(person, TrimChars(((string)DecodeText(TextEncoding, record, 50, 20)).Trim(), new char[] { '\0' }));
						// Add throws ArgumentException when two non-blank records carry the same
						// id, which aborts the whole parse. The using blocks still close the
						// reader and the file.
						PersonRecords.Add(new int?(person.Id), person);
					}
				}
			}
		}
		/// <summary>
		/// Decodes a 4-byte date: a little-endian year word, then a word holding month * 100 + day.
		/// Bytes 9A 07 C9 04 give year 1946 and 1225, which becomes month 12 and day 25. Zero bytes
		/// give 0 for year, month and day alike, and no range check is applied.
		/// </summary>
		private static DateValue ReadDate(object data, int offset)
		{
			int year = ReadUInt16(data, offset);
			int monthDay = ReadUInt16At(data, offset + 2);
			DateValue date = new DateValue();
			SetDateYear(date, year);
			SetDateMonth(date, monthDay / 100);
			SetDateDay(date, monthDay % 100);
			return date;
		}
		/// <summary>
		/// Splits one little-endian word into its quotient and remainder by 100 and stores them on
		/// a Location2. A word of 1503 gives primary code 15 and secondary code 3.
		/// GetPackedDateValue reads the primary part back.
		/// </summary>
		private static Location2 ReadPackedDate(object data, int offset)
		{
			int packed = ReadUInt16(data, offset);
			Location2 location = new Location2();
			SetLocationPrimaryCode(location, packed / 100);
			location.SetSecondaryCode(packed % 100);
			return location;
		}
		/// <summary>
		/// Maps a two-bit pair of the flag byte to text. For pairs starting below bit 4, a set
		/// first bit returns string 39626, and otherwise a set second bit returns 39620. From bit 4
		/// up, the first bit returns 39620 and the second returns 39066. The first bit wins when
		/// both are set, and with neither set the result is an empty string.
		/// </summary>
		private static string ReadText(object data, int offset, int bit)
		{
			byte flags = ((byte[])data)[offset];
			bool first = ByteTools.ByteHelpers.TestBit(flags, bit);
			bool second = TestBit(flags, bit + 1);
			if (bit < 4)
			{
				if (first)
				{
					return (string)LookupText(39626);
				}
				if (second)
				{
					return (string)LookupText(39620);
				}
				return string.Empty;
			}
			if (first)
			{
				return (string)LookupText(39620);
			}
			if (second)
			{
				return Localization3.StringTable.GetString(39066);
			}
			return string.Empty;
		}
		/// <summary>
		/// Combines two bytes as an unsigned little-endian value. 0xFF at offset and 0x00 at offset
		/// + 1 give 255, while 0x00 then 0xFF give 65280. The argument must be a byte[] with at
		/// least offset + 2 elements, or an exception is thrown.
		/// </summary>
		private static int ReadUInt16(object data, int offset)
		{
			return (((byte[])data)[offset + 1] << 8) + ((byte[])data)[offset];
		}
		/// <summary>
		/// Any first byte other than 32 counts as data. An empty array throws
		/// IndexOutOfRangeException.
		/// </summary>
		private static bool IsBlankRecord(object data)
		{
			return ((byte[])data)[0] == 32;
		}

		/// <summary>
		/// Each new instance calls Startup.Bootstrapper.Initialize. By then the static constructor
		/// has already run.
		/// </summary>
		public DatabaseFileReader()
		{
			Startup.Bootstrapper.Initialize();
		}

		/// <summary>
		/// Runs once, before the first static member or instance is used, so every shared
		/// dictionary exists before any parse or clear helper touches it. InitializeRuntime runs
		/// first, and the value from ResolveEncoding(437) is stored in SyncRoot. TextById is keyed
		/// by plain int; the other dictionaries are keyed by nullable int.
		/// </summary>
		static DatabaseFileReader()
		{
			InitializeRuntime();
			PersonRecords = new Dictionary<int?, PersonRecord>();
			LinkRecords = new Dictionary<int?, LinkRecord>();
			FamiliesById = new Dictionary<int?, FamilyRecord>();
			ResidenceRecords = new Dictionary<int?, ResidenceRecord>();
			AddressRecords = new Dictionary<int?, AddressRecord>();
			LinksById = new Dictionary<int?, CitationRecord>();
			ReferencesById = new Dictionary<int?, EventRecord>();
			DatedEventsById = new Dictionary<int?, DatedEventRecord>();
			ResidencesById = new Dictionary<int?, ErrorBuffer>();
			TitlesById = new Dictionary<int?, TitleRecord>();
			MilitaryById = new Dictionary<int?, MilitaryRecord>();
			MedicalById = new Dictionary<int?, DiagnosisPeriod>();
			TextById = new Dictionary<int, string>();
			SyncRoot = ResolveEncoding(437);
		}

		internal static object GetDirectoryName(object path)
		{
			return Path.GetDirectoryName((string)path);
		}
		internal static object GetFileNameWithoutExtension(object path)
		{
			return Path.GetFileNameWithoutExtension((string)path);
		}

		/// <summary>
		/// ParseFile and ReadText compare these strings by value to decode flag pairs, so the same
		/// id has to keep returning equal text.
		/// </summary>
		internal static object LookupText(int id)
		{
			return Localization3.StringTable.GetString((int)id);
		}

		internal static object ConcatStrings(object first, object second)
		{
			return (string)first + (string)second;
		}
		internal static object CombinePaths(object first, object second)
		{
			return Path.Combine((string)first, (string)second);
		}

		/// <summary>
		/// Returns whatever FileAvailabilityChecker.ValidateOpenableFile reports for the path,
		/// which must be a string.
		/// </summary>
		internal static bool IsOpenableFile(object path)
		{
			return global::App.OneDriveFiles.FileAvailabilityChecker.ValidateOpenableFile((string)path);
		}

		internal static void RunLoadExtendedRecords(object path)
		{
			LoadExtendedRecords(path);
		}
		internal static void RunLoadRecords(object path)
		{
			LoadRecords(path);
		}
		/// <summary>
		/// Passes its argument through unchanged. ParseFile needs a string path and replaces
		/// PersonRecords.
		/// </summary>
		internal static void RunParseFile(object path)
		{
			ParseFile(path);
		}
		/// <summary>
		/// Each Clear helper empties only the dictionary type it casts to. A dictionary with
		/// another value type throws InvalidCastException and nothing is cleared.
		/// </summary>
		internal static void ClearPersons(object dictionary)
		{
			((Dictionary<Nullable<int>, PersonRecord>)dictionary).Clear();
		}
		internal static void ClearNotes(object dictionary)
		{
			((Dictionary<Nullable<int>, LinkRecord>)dictionary).Clear();
		}
		/// <summary>
		/// This helper expects the ResidenceRecord dictionary, and ClearEvents expects the
		/// AddressRecord one, so callers must pair them by value type.
		/// </summary>
		internal static void ClearSources(object dictionary)
		{
			((Dictionary<Nullable<int>, ResidenceRecord>)dictionary).Clear();
		}
		internal static void ClearEvents(object dictionary)
		{
			((Dictionary<Nullable<int>, AddressRecord>)dictionary).Clear();
		}
		internal static void ClearReferences(object dictionary)
		{
			((Dictionary<Nullable<int>, EventRecord>)dictionary).Clear();
		}
		internal static void ClearDatedEvents(object dictionary)
		{
			((Dictionary<Nullable<int>, DatedEventRecord>)dictionary).Clear();
		}
		internal static void ClearTitles(object dictionary)
		{
			((Dictionary<Nullable<int>, TitleRecord>)dictionary).Clear();
		}
		internal static void ClearMilitary(object dictionary)
		{
			((Dictionary<Nullable<int>, MilitaryRecord>)dictionary).Clear();
		}
		internal static void ClearText(object dictionary)
		{
			((Dictionary<int, string>)dictionary).Clear();
		}

		internal static bool HasNoInstance()
		{
			return Instance == null;
		}
		/// <summary>
		/// Returns null while HasNoInstance is true, because casting null succeeds.
		/// </summary>
		internal static DatabaseFileReader GetInstance()
		{
			return (DatabaseFileReader)Instance;
		}

		internal static void RunImportFamilies()
		{
			ImportFamilies();
		}

		/// <summary>
		/// After ParseFile, the count excludes blank records, since those never reach the
		/// dictionary.
		/// </summary>
		internal static int CountPersons(object dictionary)
		{
			return ((Dictionary<Nullable<int>, PersonRecord>)dictionary).Count;
		}

		internal static object CreatePerson()
		{
			return Person.NewPersonWithEmptyName();
		}
		internal static int GetPersonId(object record)
		{
			return ((PersonRecord)record).Id;
		}
		internal static void SetPersonStory(object person, object story)
		{
			((Person)person).Story = (Story)story;
		}
		internal static void SetPersonBiology(object person, object biology)
		{
			((Person)person).Biology = (Biology)biology;
		}
		internal static object GetPrimaryName(object person)
		{
			return ((Person)person).PrimaryName;
		}
		internal static object GetSurname(object record)
		{
			return ((PersonRecord)record).Surname;
		}
		internal static void SetNameValue(object name, object value)
		{
			((Name)name).Names = (string)value;
		}
		internal static object GetBiology(object person)
		{
			return ((Person)person).Biology;
		}
		internal static object GetSex(object record)
		{
			return ((PersonRecord)record).Sex;
		}

		/// <summary>
		/// Compares by ordinal value. Two nulls are equal, and null never equals an empty string.
		/// </summary>
		internal static bool AreEqualStrings(object first, object second)
		{
			return (string)first == (string)second;
		}

		internal static void SetBiologySex(object biology, Sex value)
		{
			((Biology)biology).Sex = value;
		}
		/// <summary>
		/// Returns the DateValue that ParseFile decoded from bytes 38-41 of the record.
		/// </summary>
		internal static object GetBirthDate(object record)
		{
			return ((PersonRecord)record).BirthDate;
		}

		internal static object GetDateValue(object date)
		{
			return ToCustomDate(date);
		}

		internal static void SetFactDate(object fact, object date)
		{
			((Fact)fact).FactDate = (CustomDate)date;
		}
		internal static object GetBirth(object person)
		{
			return ((Person)person).Birth;
		}
		internal static object GetFactDate(object fact)
		{
			return ((Fact)fact).FactDate;
		}
		internal static object GetFullDetails(object record)
		{
			return ((PersonRecord)record).GetBirthLocation();
		}

		internal static DateTime GetDateTime(object date)
		{
			return ToDateTime(date);
		}
		internal static DateDescriptor GetDateDescriptor(object date)
		{
			return ToDateDescriptor(date);
		}

		internal static void SetDateDescriptor(object date, DateDescriptor value)
		{
			((CustomDate)date).DateDescriptor = value;
		}
		internal static void SetPlaceDetails(object fact, object place)
		{
			((Fact)fact).PlaceDetails = (Place)place;
		}
		internal static int GetPlaceId(object record)
		{
			return ((PersonRecord)record).Place;
		}
		internal static object GetPlaceDescription(object place)
		{
			return ((Place)place).Description;
		}
		internal static object GetDeath(object person)
		{
			return ((Person)person).Death;
		}

		internal static object GetPersonDetails(object record)
		{
			return ((PersonRecord)record).GetOccupation();
		}

		internal static void SetIsLiving(object person, bool value)
		{
			((Person)person).IsLiving = value;
		}
		internal static int GetFamilyCode(object record)
		{
			return ((PersonRecord)record).GetOwnerId();
		}
		internal static int GetMilitary(object record)
		{
			return ((PersonRecord)record).Military;
		}

		internal static int GetMedical(object record)
		{
			return ((PersonRecord)record).Medical;
		}

		/// <summary>
		/// Returns the word that ParseFile read from bytes 31-32.
		/// </summary>
		internal static int GetEvent(object record)
		{
			return ((PersonRecord)record).Event;
		}
		internal static void SetTag(object fact, object value)
		{
			((Fact)fact).Tag = (string)value;
		}

		internal static void SetIsPrimary(object fact, bool value)
		{
			((Fact)fact).IsPrimary = value;
		}
		internal static object GetNotes(object fact)
		{
			return ((Fact)fact).Notes;
		}
		internal static void AddNote(object notes, object note)
		{
			((NoteCollection)notes).Add((Note)note);
		}
		internal static object GetSpanEnd(object record)
		{
			return ((ErrorBuffer)record).EndDate;
		}
		internal static object FormatDates(object start, object end)
		{
			return FormatDateRange(start, end);
		}
		internal static object GetLevel(object record)
		{
			return ((ErrorBuffer)record).Level;
		}
		/// <summary>
		/// Returns true for null, for empty text and for whitespace-only text alike.
		/// </summary>
		internal static bool IsNullOrBlank(object text)
		{
			return string.IsNullOrWhiteSpace((string)text);
		}
		internal static object GetInvariantCulture()
		{
			return System.Globalization.CultureInfo.InvariantCulture;
		}
		/// <summary>
		/// With the InvariantCulture from GetInvariantCulture as provider, number and date
		/// placeholders are formatted without regard to the current locale.
		/// </summary>
		internal static object FormatWith(object provider, object format, object first, object second)
		{
			return string.Format((IFormatProvider)provider, (string)format, first, second);
		}
		internal static object GetNoteText(object note)
		{
			return ((FlatNote)note).Text;
		}
		internal static object GetNoteDetail(object record)
		{
			return ((ErrorBuffer)record).GetTag();
		}
		internal static void SetNoteText(object note, object value)
		{
			((FlatNote)note).Text = (string)value;
		}
		internal static object GetNoteExtra(object record)
		{
			return ((ErrorBuffer)record).GetLabel();
		}
		internal static object GetNoteTail(object record)
		{
			return ((ErrorBuffer)record).GetSummary();
		}
		internal static object GetTitleEnd(object record)
		{
			return ((TitleRecord)record).EndDate;
		}
		internal static object GetTitle(object record)
		{
			return ((TitleRecord)record).Title;
		}
		internal static void SetTagType(object fact, object value)
		{
			((Fact)fact).TagType = (string)value;
		}
		internal static object GetMilitaryEnd(object record)
		{
			return ((MilitaryRecord)record).EndDate;
		}
		internal static object GetRank(object record)
		{
			return ((MilitaryRecord)record).Rank;
		}
		internal static object GetStatus(object record)
		{
			return ((MilitaryRecord)record).Status;
		}
		internal static object GetMedicalStart(object record)
		{
			return ((DiagnosisPeriod)record).StartDate;
		}
		internal static object GetMedicalEnd(object record)
		{
			return ((DiagnosisPeriod)record).EndDate;
		}
		internal static object GetDiagnosis(object record)
		{
			return ((DiagnosisPeriod)record).Diagnosis;
		}
		internal static object GetDatedEventKey(object record)
		{
			return ((DatedEventRecord)record).GetRemark();
		}
		/// <summary>
		/// Uses invariant casing rules, so the result does not change with the current culture.
		/// </summary>
		internal static object ToUpperInvariantText(object text)
		{
			return ((string)text).ToUpperInvariant();
		}
		internal static uint ComputeHash(object text)
		{
			return StringHasher.ComputeStringHash((string)text);
		}
		internal static void SetDetails(object fact, object value)
		{
			((Fact)fact).Details = (string)value;
		}
		internal static object GetDate(object record)
		{
			return ((DatedEventRecord)record).Date;
		}
		internal static object GetDateStatus(object record)
		{
			return ((DatedEventRecord)record).DateStatus;
		}
		internal static object GetFactPlace(object fact)
		{
			return ((Fact)fact).PlaceDetails;
		}
		internal static int GetDatedEventFlag(object record)
		{
			return ((DatedEventRecord)record).GetSequence();
		}
		internal static int GetAddressId(object record)
		{
			return ((LinkedRecord)record).Address;
		}
		internal static int GetAddressComment(object record)
		{
			return ((LinkedRecord)record).Comment;
		}
		internal static object GetPersonNotes(object person)
		{
			return ((Person)person).Notes;
		}
		internal static void RemoveNote(object notes, object note)
		{
			((NoteCollection)notes).Remove((Note)note);
		}
		internal static object GetPersonStory(object person)
		{
			return ((Person)person).Story;
		}
		internal static object GetStoryImport(object story)
		{
			return ((Story)story).Import;
		}
		internal static int GetPersonComment(object record)
		{
			return ((PersonRecord)record).Comment;
		}
		internal static void SetNoteFormat(object note, object value)
		{
			((FlatNote)note).Format = (string)value;
		}
		/// <summary>
		/// Returns the word that ParseFile read from bytes 19-20.
		/// </summary>
		internal static int GetPersonAddress(object record)
		{
			return ((PersonRecord)record).Address;
		}
		internal static void SetFactAddress(object fact, object address)
		{
			((Fact)fact).Address = (Address)address;
		}
		internal static object GetFacts(object person)
		{
			return ((Person)person).Facts;
		}
		internal static int GetHusband(object record)
		{
			return ((FamilyRecord)record).Husband;
		}
		internal static int GetWife(object record)
		{
			return ((FamilyRecord)record).Wife;
		}
		internal static void SetIsFamily(object fact, bool value)
		{
			((Fact)fact).IsFamily = value;
		}
		internal static object GetMarriageDate(object record)
		{
			return ((FamilyRecord)record).MarriageDate;
		}
		internal static int GetFamilyPlace(object record)
		{
			return ((FamilyRecord)record).Place;
		}
		internal static object GetFamilyKey(object record)
		{
			return ((FamilyRecord)record).GetMarriageNote();
		}
		internal static object TrimText(object text)
		{
			return ((string)text).Trim();
		}

		internal static object GetDivorceDate(object record)
		{
			return ((FamilyRecord)record).DivorceDate;
		}

		internal static object GetFamilyDetails(object record)
		{
			return ((FamilyRecord)record).GetPlaceText();
		}
		internal static int GetFamilyAddress(object record)
		{
			return ((FamilyRecord)record).Address;
		}
		internal static int GetFamilyComment(object record)
		{
			return ((FamilyRecord)record).Comment;
		}
		internal static bool IsPersonFlagged(object record)
		{
			return ((PersonRecord)record).GetIsLiving();
		}
		internal static bool IsPersonFlaggedAlt(object record)
		{
			return ((PersonRecord)record).GetIsVerified();
		}
		/// <summary>
		/// Returns false once the enumerator has moved past its last element. Current is meaningful
		/// only after a true result.
		/// </summary>
		internal static bool AdvanceEnumerator(object enumerator)
		{
			return ((System.Collections.IEnumerator)enumerator).MoveNext();
		}
		internal static void DisposeObject(object disposable)
		{
			((IDisposable)disposable).Dispose();
		}

		/// <summary>
		/// Month and day are the quotient and remainder by 100 of the month-day word that ReadDate
		/// decodes, for example 12 and 25 from 1225.
		/// </summary>
		internal static int GetMonth(object date)
		{
			return ((DateValue)date).Month;
		}
		internal static int GetYear(object date)
		{
			return ((DateValue)date).Year;
		}
		internal static int GetDay(object date)
		{
			return ((DateValue)date).Day;
		}
		internal static void SetStartMonth(object date, int value)
		{
			((CustomDate)date).StartMonth = value;
		}
		internal static void SetEndMonth(object date, int value)
		{
			((CustomDate)date).EndMonth = value;
		}

		/// <summary>
		/// Reads back the quotient part that ReadPackedDate stored, for example 15 from a packed
		/// word of 1503.
		/// </summary>
		internal static int GetPackedDateValue(object location)
		{
			return ((Location2)location).GetPrimaryCode();
		}
		internal static long SeekStream(object stream, long offset, SeekOrigin origin)
		{
			return ((Stream)stream).Seek(offset, origin);
		}
		/// <summary>
		/// BinaryReader.ReadBytes returns a shorter array near the end of the stream and an empty
		/// one at its end. Callers that index into the result therefore rely on enough bytes
		/// remaining.
		/// </summary>
		internal static object ReadBytesFrom(object reader, int count)
		{
			return ((BinaryReader)reader).ReadBytes(count);
		}
		/// <summary>
		/// Throws ArgumentOutOfRangeException when index plus count runs past the array. Every
		/// field ParseFile decodes stays inside its 100-byte block.
		/// </summary>
		internal static object DecodeText(object encoding, object data, int index, int count)
		{
			return ((Encoding)encoding).GetString((byte[])data, index, count);
		}
		/// <summary>
		/// Removes only leading and trailing characters from the given set. Whitespace beside the
		/// text survives unless it is trimmed separately.
		/// </summary>
		internal static object TrimChars(object text, object chars)
		{
			return ((string)text).Trim((char[])chars);
		}
		internal static long GetStreamLength(object stream)
		{
			return ((Stream)stream).Length;
		}

		internal static bool IsBlankBytes(object data)
		{
			return IsBlankRecord(data);
		}

		internal static long GetStreamPosition(object stream)
		{
			return ((Stream)stream).Position;
		}

		/// <summary>
		/// Decodes with the same little-endian rule as ReadUInt16, and ParseFile uses the two
		/// interchangeably.
		/// </summary>
		internal static int ReadUInt16At(object data, int offset)
		{
			return ReadUInt16(data, offset);
		}
		internal static void SetRecordId(object record, int value)
		{
			((ResidenceRecord)record).Id = value;
		}
		internal static void SetRecordLink(object record, int value)
		{
			((ResidenceRecord)record).Link = value;
		}
		internal static void SetRecordPacked(object record, int value)
		{
			((ResidenceRecord)record).SetSortOrder(value);
		}
		internal static void SetRecordComment(object record, int value)
		{
			((ResidenceRecord)record).Comment = value;
		}
		/// <summary>
		/// Uses the same 4-byte year and month-day layout as ReadDate. The result is returned as
		/// object, and callers cast it to DateValue.
		/// </summary>
		internal static object ReadDateAt(object data, int offset)
		{
			return ReadDate(data, offset);
		}
		internal static void SetRecordStart(object record, object date)
		{
			((ResidenceRecord)record).StartDate = (DateValue)date;
		}
		internal static void SetRecordPackedB(object record, int value)
		{
			((ResidenceRecord)record).SetKindCode(value);
		}
		internal static void SetRecordAddress1(object record, object value)
		{
			((ResidenceRecord)record).Address1 = (string)value;
		}
		internal static void SetRecordAddress2(object record, object value)
		{
			((ResidenceRecord)record).Address2 = (string)value;
		}
		internal static void SetRecordTextA(object record, object value)
		{
			((ResidenceRecord)record).SetRegionText((string)value);
		}
		internal static void SetRecordTextB(object record, object value)
		{
			((ResidenceRecord)record).SetCityText((string)value);
		}
		internal static void SetRecordTextC(object record, object value)
		{
			((ResidenceRecord)record).SetCountryText((string)value);
		}
		internal static int GetRecordId(object record)
		{
			return ((ResidenceRecord)record).Id;
		}
		internal static void SetSpanId(object record, int value)
		{
			((AddressRecord)record).Id = value;
		}
		internal static void SetSpanLink(object record, int value)
		{
			((AddressRecord)record).Link = value;
		}
		internal static void SetSpanPacked(object record, int value)
		{
			((AddressRecord)record).SetRank(value);
		}
		internal static void SetSpanComment(object record, int value)
		{
			((AddressRecord)record).Comment = value;
		}
		internal static void SetSpanStart(object record, object date)
		{
			((AddressRecord)record).StartDate = (DateValue)date;
		}
		internal static void SetSpanEnd(object record, object date)
		{
			((AddressRecord)record).EndDate = (DateValue)date;
		}
		internal static void SetSpanAddress2(object record, object value)
		{
			((AddressRecord)record).Address2 = (string)value;
		}
		internal static void SetSpanTextA(object record, object value)
		{
			((AddressRecord)record).SetCityName((string)value);
		}
		internal static void SetSpanTextB(object record, object value)
		{
			((AddressRecord)record).SetStateName((string)value);
		}
		internal static int GetSpanId(object record)
		{
			return ((AddressRecord)record).Id;
		}
		internal static void SetFamilyId(object record, int value)
		{
			((FamilyRecord)record).Id = value;
		}
		internal static void SetFamilyWife(object record, int value)
		{
			((FamilyRecord)record).Wife = value;
		}
		internal static void SetFamilyPacked(object record, int value)
		{
			((FamilyRecord)record).SetFamilyLinkId(value);
		}
		internal static void SetFamilyAddress(object record, int value)
		{
			((FamilyRecord)record).Address = value;
		}
		internal static void SetFamilyComment(object record, int value)
		{
			((FamilyRecord)record).Comment = value;
		}
		internal static void SetFamilyMarriage(object record, object date)
		{
			((FamilyRecord)record).MarriageDate = (DateValue)date;
		}
		internal static void SetFamilyDivorce(object record, object date)
		{
			((FamilyRecord)record).DivorceDate = (DateValue)date;
		}
		internal static void SetFamilyPlace(object record, int value)
		{
			((FamilyRecord)record).Place = value;
		}
		internal static void SetFamilyHusband(object record, int value)
		{
			((FamilyRecord)record).Husband = value;
		}
		internal static void SetFamilyText(object record, object value)
		{
			((FamilyRecord)record).SetPlaceText((string)value);
		}
		internal static int GetFamilyId(object record)
		{
			return ((FamilyRecord)record).Id;
		}
		internal static void SetLinkId(object record, int value)
		{
			((CitationRecord)record).Id = value;
		}
		internal static void SetLinkLink(object record, int value)
		{
			((CitationRecord)record).Link = value;
		}
		internal static void SetNoteId(object record, int value)
		{
			((LinkRecord)record).Id = value;
		}
		internal static void SetNoteComment(object record, object value)
		{
			((LinkRecord)record).Comment = (string)value;
		}
		internal static void SetAddressId(object record, int value)
		{
			((LinkedRecord)record).Id = value;
		}
		internal static void SetAddressLink(object record, int value)
		{
			((LinkedRecord)record).Link = value;
		}
		internal static void SetAddressAddress(object record, int value)
		{
			((LinkedRecord)record).Address = value;
		}
		internal static void SetAddressComment(object record, int value)
		{
			((LinkedRecord)record).Comment = value;
		}
		internal static void SetDatedPacked(object record, int value)
		{
			((DatedEventRecord)record).SetSequence(value);
		}
		internal static void SetDatedDate(object record, object date)
		{
			((DatedEventRecord)record).Date = (DateValue)date;
		}
		internal static void SetDatedStatus(object record, object value)
		{
			((DatedEventRecord)record).DateStatus = (string)value;
		}
		internal static void SetDatedText(object record, object value)
		{
			((DatedEventRecord)record).SetRemark((string)value);
		}
		internal static void SetDatedPlace(object record, object value)
		{
			((DatedEventRecord)record).Place = (string)value;
		}
		internal static int GetAddressIdValue(object record)
		{
			return ((LinkedRecord)record).Id;
		}
		internal static void SetAddressPacked(object record, int value)
		{
			((LinkedRecord)record).SetCode(value);
		}
		internal static void SetResidenceStart(object record, object date)
		{
			((ErrorBuffer)record).StartDate = (DateValue)date;
		}
		internal static void SetResidenceEnd(object record, object date)
		{
			((ErrorBuffer)record).EndDate = (DateValue)date;
		}
		internal static void SetResidenceText(object record, object value)
		{
			((ErrorBuffer)record).SetLabel((string)value);
		}
		internal static void SetResidenceTextC(object record, object value)
		{
			((ErrorBuffer)record).SetSummary((string)value);
		}
		internal static void SetTitleStart(object record, object date)
		{
			((TitleRecord)record).StartDate = (DateValue)date;
		}
		internal static void SetTitleEnd(object record, object date)
		{
			((TitleRecord)record).EndDate = (DateValue)date;
		}
	}
}
