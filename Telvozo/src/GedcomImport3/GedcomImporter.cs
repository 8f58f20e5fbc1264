/*
 * Reads a line-based GEDCOM genealogy file through the base TagParser importer and turns its
 * header, individual and family records into people, couples, parent-child links and an author
 * inside the caller's DataCollection. ImportFile clears the static state and opens the file.
 * ParseRecords then hands each top-level record to ReadHeader, ReadIndividual or ReadFamily, which
 * call ReadEvent, ReadFact and ReadAddress for nested lines; each of them stops at the first line
 * whose level is not deeper than its own record's. Parsed records wait in static dictionaries
 * until BuildTree gives their ids new GUID strings, creates Person objects, links spouses and
 * children, and adds the author. All of this state is static, so one import must finish before the
 * next begins.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Text;
using App.MathUtilities;
using AgeProcessing;
using AppEnvironment;
using Telvozo.MyFamilyTree;
using CollectionUtilities;
using Config;
using DistanceCalculators;
using ErrorReporting;
using FamilyTreeDates;
using FileIo2;
using Gedcom4;
using Genealogy;
using Localization3;
using Parsing2;
using Startup;
using StringExtensions;
using static Gedcom4.GedcomSchema;
using BaseImporter = Core.GedcomImporter<TagParsing.TagParser>;
using CollectionExtensions = CollectionUtilities.CollectionExtensions;
using GuidEncoder = AppEnvironment.GuidEncoder;
using DateFormatter = FamilyTreeDates.DateFormatter;

namespace GedcomImport3
{
	/// <summary>
	/// Everything is static; the instance constructor only runs the library bootstrap. The many
	/// one-line internal helpers below cast object arguments to the concrete record types, so
	/// passing a different type throws InvalidCastException.
	/// </summary>
	internal class GedcomImporter : BaseImporter
	{
		/// <summary>
		/// The DataCollection passed to ImportFile, held as object and cast back wherever people or
		/// authors are added; it is null outside an import.
		/// </summary>
		private static object dataCollection;
		/// <summary>
		/// Maps each individual's key from the file to a freshly generated GUID string. It is
		/// filled by MapIndividualIds before any Person is created, and it is read by CreatePerson
		/// (the Person id) and FindPersonById (spouse and parent lookup).
		/// </summary>
		private static readonly Dictionary<string, string> personIdMap;
		/// <summary>
		/// Cleared together with the other import state in ClearImportData; nothing else in this
		/// class reads it.
		/// </summary>
		private static readonly Dictionary<string, string> familyIdMap;
		/// <summary>
		/// Header data (label, address, notes) gathered by ReadHeader and turned into an Author by
		/// AddAuthors; it is replaced by a new Profile whenever the import state is cleared.
		/// </summary>
		private static object profile;
		/// <summary>
		/// Individuals keyed by the Id given to them in ReadIndividual; a second record that gets
		/// the same key replaces the first, because storing uses the indexer.
		/// </summary>
		private static readonly Dictionary<string, FamilyRecords.Person2> individuals;
		/// <summary>
		/// Families keyed by their Id in the same way; LinkFamilies walks their values to build
		/// couples.
		/// </summary>
		private static readonly Dictionary<string, FamilyRecords.Family2> families;

		/// <summary>
		/// Returns true only when the file opened and parsing and tree building ran without an
		/// exception. An open failure returns false without parsing, and any exception is sent to
		/// ReportingService and also returns false. In every case the finally block clears the
		/// static state, so the people added to the caller's collection stay there, but nothing
		/// from this run survives into the next call.
		/// </summary>
		public static bool ImportFile(object filePath, object encoding, object collection, string fileName = "")
		{
			try
			{
				// Clearing first means records left over from an earlier run cannot leak into this
				// one, even if that run was cut short.
				ClearImportData();
				dataCollection = collection;
				// The collection must be stored before parsing, because tree building reads it
				// through the static field.
				if (!OpenFile(filePath, encoding, fileName, DatabaseFileType.Gedcom1))
				{
					return false;
				}
				// The order matters: BuildTree needs every individual and family parsed first,
				// since spouse and parent links refer to records that may appear later in the
				// file.
				ParseRecords();
				RunBuildTree();
				// EndFile writes the base importer's log; it is skipped when an exception is
				// thrown earlier.
				EndFile();
				return true;
			}
			catch (Exception ex)
			{
				// The exception is logged and swallowed, so callers only see the false return
				// value.
				ReportingService.SubmitLog(ex, true, null, null, null, null);
				return false;
			}
			finally
			{
				// Runs on success, failure and early return alike, dropping the parsed
				// dictionaries, the profile and the collection reference.
				ResetState();
			}
		}

		/// <summary>
		/// Walks the top-level records until the input runs out or a Trailer record is reached.
		/// Header, Individual and Family parsers return with the reader already on the next
		/// record's first line, so the loop does not advance after them; unmatched tags and other
		/// record kinds are skipped and then advanced past explicitly.
		/// </summary>
		private static void ParseRecords()
		{
			// Moves onto the first line when lines remain, so that the loop starts on a record
			// line.
			if (AtRecordEnd())
			{
				AdvanceRecord();
			}
			while (AtRecordEnd())
			{
				// Clears the flag that every nested loop tests through HasSubLevel or
				// GetIsTopLevel; without this, a nested loop would stop at once on a flag left set
				// by the previous record.
				SetRecordFlag(false);
				TagDefinition<RecordKind> definition;
				// Level 0 is the base here, so a record tag matches only when its own level range
				// allows it at the top of the file.
				if (!TryMatchTag(GedcomSchema.GetRecordTags(), 0, out definition))
				{
					SkipValue();
					AdvanceRecord();
					continue;
				}
				switch (definition.GetValue())
				{
					case RecordKind.Header:
						ParseHeader();
						break;
					case RecordKind.Trailer:
						// The trailer ends parsing even if more lines follow it.
						return;
					case RecordKind.Individual:
						ParseIndividual();
						break;
					case RecordKind.Family:
						ParseFamily();
						break;
					// Known record kinds without a handler are skipped together with their
					// sub-lines, and then the reader moves on.
					default:
						SkipValue();
						ReadNextRecord();
						break;
				}
			}
		}

		/// <summary>
		/// Fills the static profile from the header's sub-lines. It returns as soon as a line is at
		/// or above the header's level, leaving that line for ParseRecords. Unknown tags and the
		/// default case are both skipped with ReadRecords, and Version lines are read but ignored.
		/// </summary>
		private static void ReadHeader()
		{
			// The level of the line that opened this record; it is the base both for the end test
			// and for tag matching.
			byte? level = GetCurrentRecord().Level;
			while (AtRecordEnd() && !HasSubLevel())
			{
				AdvanceRecord();
				// A level at or above the record's own means this line starts a sibling or parent
				// record, so it is left unread for the caller.
				if (GetCurrentRecord().Level <= level)
				{
					return;
				}
				TagDefinition<FamilyLinkTag> definition;
				// The match is relative to the header's level, so the same tag is only accepted at
				// the depth its definition allows.
				if (!TryMatchTag(GedcomSchema.GetFamilyLinkTags(), level, out definition))
				{
					SkipValue();
					continue;
				}
				switch (definition.GetValue())
				{
					case FamilyLinkTag.Name:
						SetHeaderValue(profile, GetLineValue());
						break;
					case FamilyLinkTag.Address:
						((FamilyRecords.Address)GetHeaderAddress(profile)).Details = ReadFullValue();
						break;
					case FamilyLinkTag.Phone:
						SetAddressPhone(GetHeaderAddress(profile), GetLineValue());
						break;
					case FamilyLinkTag.Note:
						((FamilyRecords.Profile)profile).Notes.Add((string)GetNoteText());
						break;
					case FamilyLinkTag.Version:
						break;
					default:
						ReadRecords();
						break;
				}
			}
		}

		/// <summary>
		/// Builds one Person2 from an individual record and stores it under its Id when the loop
		/// ends. Each matched tag writes into the record, and nested events and facts are read by
		/// ReadEvent and ReadFact, which consume their own sub-lines. Lines with unknown tags are
		/// skipped, and Source and Note lines do not stop the record.
		/// </summary>
		private static void ReadIndividual()
		{
			byte? level = GetCurrentRecord().Level;
			FamilyRecords.Person2 individual = new FamilyRecords.Person2();
			// The key comes from the base class helper, given the dictionary of individuals read
			// so far.
			SetIndividualId(individual, GetUniqueKeyOrDefault<FamilyRecords.Person2>(individuals));
			while (AtRecordEnd() && !HasSubLevel())
			{
				AdvanceRecord();
				// Unlike ReadHeader this breaks rather than returns, so the record is still stored
				// before control goes back.
				if (GetCurrentRecord().Level <= level)
				{
					break;
				}
				TagDefinition<IndividualTag> definition;
				if (!TryMatchTag(GedcomSchema.GetIndividualTags(), level, out definition))
				{
					// Unmatched lines are consumed together with their sub-lines, so their
					// children are not mistaken for tags of this individual.
					ReadRecords();
					continue;
				}
				switch (definition.GetValue())
				{
					// The file-number value is kept through SetIndividualSex, which calls
					// SetPrimaryName; CreatePerson later reads it back through GetPrimaryName to
					// build an AncestralFileNumber custom id.
					case IndividualTag.FileNumber:
						SetIndividualSex(individual, ReadSimpleValue());
						break;
					case IndividualTag.Name:
						individual.Names.Add((string)GetLineValue());
						break;
					// The sex value is stored as the qualifier text of the record's Sex object;
					// CreatePerson passes that text to ToSex.
					case IndividualTag.Sex:
						ParseDateDescriptor(GetIndividualSex(individual));
						break;
					// Birth date and time are kept as raw text here, and are only parsed into a
					// CustomDate when the person is created.
					case IndividualTag.BirthDate:
						ReadDateValue(((FamilyRecords.Event)GetBirth(individual)).Date);
						break;
					case IndividualTag.BirthTime:
						ReadTimeValue(GetEventTime(GetBirth(individual)));
						break;
					case IndividualTag.BirthPlace:
						((FamilyRecords.Event)GetBirth(individual)).Place = (string)GetLineValue();
						break;
					// Each death line sets, through SetDeceased, the flag that CreatePerson reads
					// back through HasPrimaryName; any one of date, time or place is enough for
					// the person to be imported as not living with death details filled in.
					case IndividualTag.DeathDate:
						SetDeceased(individual, true);
						ParseDateValue(individual.Death.Date);
						break;
					case IndividualTag.DeathTime:
						SetDeceased(individual, true);
						ParseTimeValue(GetEventTime(GetDeath(individual)));
						break;
					case IndividualTag.DeathPlace:
						SetDeceased(individual, true);
						SetEventPlace(GetDeath(individual), ReadValue());
						break;
					case IndividualTag.Event:
						FamilyRecords.Event personEvent = (FamilyRecords.Event)ParseEvent(false);
						individual.Events.Add(personEvent);
						break;
					case IndividualTag.Fact:
						FamilyRecords.Fact2 fact = (FamilyRecords.Fact2)ParseFact(false, GetRecordTag(definition), GetRecordValue(definition));
						individual.GetFacts().Add(fact);
						break;
					// Father and Mother lines fill separate parent links; LinkFamilies uses them
					// to connect the child, and not the family's child lines.
					case IndividualTag.Father:
						ParseParentLinks(individual.GetFatherLink());
						break;
					case IndividualTag.Mother:
						ParseParentLinks(individual.GetMotherLink());
						break;
					case IndividualTag.Note:
						individual.Notes.Add((string)GetNoteText());
						break;
					case IndividualTag.Source:
						break;
					default:
						SkipValue();
						break;
				}
			}
			// Stores the record whether or not any sub-line matched; an individual with no data
			// still becomes a Person.
			individuals[(string)GetIndividualId(individual)] = individual;
		}

		/// <summary>
		/// Builds one Family2 from a family record, in the same loop pattern as ReadIndividual, and
		/// stores it under its Id. Husband and wife hold the raw individual keys from the file;
		/// they are resolved to people only in LinkFamilies, after every individual has been read.
		/// </summary>
		private static void ReadFamily()
		{
			byte? level = GetCurrentRecord().Level;
			FamilyRecords.Family2 family = new FamilyRecords.Family2();
			SetFamilyId(family, GetUniqueKeyOrDefault<FamilyRecords.Family2>(families));
			// Same stop condition as the other parsers, written out without the wrapper helpers.
			while (HasMoreLines() && !GetIsTopLevel())
			{
				ReadNextRecord();
				if (GetCurrentRecord().Level <= level)
				{
					break;
				}
				TagDefinition<FamilyTag> definition;
				if (!TryMatchTag(GedcomSchema.GetFamilyTags(), level, out definition))
				{
					SkipValue();
					continue;
				}
				switch (definition.GetValue())
				{
					// The value is the reference read by ReadCurrentName, and it is looked up in
					// personIdMap later.
					case FamilyTag.Husband:
						SetHusband(family, GetValueText());
						break;
					case FamilyTag.Wife:
						family.Wife = (string)GetValueText();
						break;
					case FamilyTag.MarriageType:
						family.Marriage.Type = (string)GetTextValue();
						break;
					// Any divorce line sets the family's active flag; LinkFamilies converts the
					// divorce event only when that flag is set, so a family with no divorce lines
					// gets no divorce fact.
					case FamilyTag.DivorceType:
						SetMarriageFlag(family, true);
						SetEventType(GetDivorce(family), ReadSimpleValue());
						break;
					// Marriage date and place do not touch the flag, because the marriage event is
					// always converted.
					case FamilyTag.MarriageDate:
						ParseDateValue(GetEventDate(family.Marriage));
						break;
					case FamilyTag.MarriagePlace:
						SetEventPlace(GetMarriage(family), GetLineValue());
						break;
					case FamilyTag.DivorceDate:
						SetMarriageFlag(family, true);
						ParseDateValue(family.Divorce.Date);
						break;
					case FamilyTag.DivorcePlace:
						SetMarriageFlag(family, true);
						SetEventPlace(GetDivorce(family), GetLineValue());
						break;
					case FamilyTag.Fact:
						FamilyRecords.Fact2 fact = (FamilyRecords.Fact2)ParseFact(true, definition.Tag, GetFamilyRecordValue(definition));
						family.GetFacts().Add(fact);
						break;
					case FamilyTag.Note:
						family.Notes.Add((string)GetNoteText());
						break;
					// Child lines are ignored; parent-child links come from each individual's
					// Father and Mother lines.
					case FamilyTag.Child:
						break;
					default:
						SkipValue();
						break;
				}
			}
			// A family with a repeated Id overwrites the earlier one.
			families[family.Id] = family;
		}

		/// <summary>
		/// Reads one event and its sub-lines into a new Event flagged as family or personal, and
		/// returns it with the reader on the first line past the event. Date, time and date
		/// descriptor are stored as text for CreateDate to parse later; Source lines are ignored
		/// and unknown tags are skipped.
		/// </summary>
		private static FamilyRecords.Event ReadEvent(bool isFamily)
		{
			byte? level = GetCurrentRecord().Level;
			FamilyRecords.Event familyEvent = new FamilyRecords.Event();
			SetIsFamilyEvent(familyEvent, isFamily);
			while (AtRecordEnd() && !HasSubLevel())
			{
				AdvanceRecord();
				// Same end test as the inline level comparison used by the record parsers.
				if (IsLevelAtOrBelow(level))
				{
					break;
				}
				TagDefinition<EventTag> definition;
				if (!TryMatchTag(GedcomSchema.GetEventTags(), level, out definition))
				{
					SkipValue();
					continue;
				}
				switch (definition.GetValue())
				{
					case EventTag.Type:
						SetEventType(familyEvent, ReadValue());
						break;
					case EventTag.Date:
						ParseDateValue(GetEventDate(familyEvent));
						break;
					case EventTag.Time:
						ReadTimeValue(GetEventTime(familyEvent));
						break;
					case EventTag.Place:
						SetEventPlace(familyEvent, GetLineValue());
						break;
					case EventTag.Note:
						familyEvent.Notes.Add(ReadFullValue());
						break;
					// Property lines become notes built from a format string in the string table,
					// the tag definition's text and the line value, formatted with the invariant
					// culture so the output does not change with the user's locale.
					case EventTag.Property:
						string property = (string)FormatText(GetInvariantCulture(), LookupString(39046), GetEventRecordValue(definition), GetLineValue());
						familyEvent.Notes.Add(property);
						break;
					// Fills the event's DateDescriptor object, which CreateDate turns into a
					// qualifier when the event is converted.
					case EventTag.DateDescriptor:
						ParseDateDescriptor(GetDateDescriptor(familyEvent));
						break;
					case EventTag.Source:
						break;
					default:
						SkipValue();
						break;
				}
			}
			return familyEvent;
		}

		/// <summary>
		/// Reads one fact and its nested lines. A blank tag falls back to a string-table default,
		/// and a whitespace type becomes empty. The fact line's own value is stored as Address1 of
		/// the fact's built-in address before any sub-line is read, and nested Address lines are
		/// collected separately in the Addresses list.
		/// </summary>
		private static FamilyRecords.Fact2 ReadFact(bool isFamily, object tag, object tagType)
		{
			byte? level = GetCurrentRecord().Level;
			FamilyRecords.Fact2 fact = new FamilyRecords.Fact2();
			// The default tag applies only when the given tag is null, empty or whitespace.
			SetFactTag(fact, !IsBlank(tag) ? tag : LookupString(38584));
			fact.TagType = string.IsNullOrWhiteSpace((string)tagType) ? string.Empty : (string)tagType;
			SetFactIsFamily(fact, isFamily);
			// This must run before the loop, while the reader is still on the fact's own line, so
			// it reads that line's value.
			SetAddressLine1(GetFactAddress(fact), GetNoteText());
			while (AtRecordEnd() && !HasSubLevel())
			{
				ReadNextRecord();
				if (IsLevelAtOrBelow(level))
				{
					break;
				}
				TagDefinition<PlaceTag> definition;
				if (!TryMatchTag(GedcomSchema.GetPlaceTags(), level, out definition))
				{
					SkipValue();
					continue;
				}
				switch (definition.GetValue())
				{
					// Details lines are appended one after another with no separator, so two lines
					// "ab" and "cd" give "abcd".
					case PlaceTag.Details:
						SetFactDetails(fact, ConcatText(GetFactDetails(fact), ReadValue()));
						break;
					// Description lines are kept as notes, formatted like the Property notes in
					// ReadEvent.
					case PlaceTag.Description:
						string description = (string)FormatText(CultureInfo.InvariantCulture, LookupString(39046), GetAddressRecordValue(definition), GetLineValue());
						fact.Notes.Add(description);
						break;
					case PlaceTag.Date:
						ParseDateValue(GetFactDate(fact));
						break;
					// The end date is stored as raw text and only paired with the start date in
					// CreateDateRange.
					case PlaceTag.EndDate:
						ReadDateValue(GetFactEndDate(fact));
						break;
					case PlaceTag.Note:
						fact.Notes.Add((string)GetNoteText());
						break;
					// A nested address consumes its own sub-lines; ConvertFacts uses the first
					// such address only when the fact's built-in address converts to empty.
					case PlaceTag.Address:
						FamilyRecords.Address address = ReadAddress();
						fact.GetAddresses().Add(address);
						break;
					case PlaceTag.Address2:
						((FamilyRecords.Address)GetFactAddress(fact)).Address2 = (string)GetNoteText();
						break;
					case PlaceTag.City:
						SetAddressCity(fact.Address, GetLineValue());
						break;
					case PlaceTag.Region:
						SetAddressRegion(GetFactAddress(fact), GetLineValue());
						break;
					// The setter names cross over: this call stores the value through
					// SetPostalCode, and the Country case below stores through SetCountry.
					case PlaceTag.PostalCode:
						SetAddressCountry(fact.Address, GetLineValue());
						break;
					case PlaceTag.Country:
						SetAddressPostalCode(GetFactAddress(fact), GetLineValue());
						break;
					case PlaceTag.Phone:
						SetAddressPhone(GetFactAddress(fact), GetLineValue());
						break;
					case PlaceTag.Source:
						break;
					default:
						SkipValue();
						break;
				}
			}
			return fact;
		}

		/// <summary>
		/// Reads a nested address block into a new Address and returns it with the reader on the
		/// first line past the block. Date lines become start and end dates that ConvertAddress
		/// later formats into text.
		/// </summary>
		private static FamilyRecords.Address ReadAddress()
		{
			byte? level = GetCurrentRecord().Level;
			FamilyRecords.Address address = new FamilyRecords.Address();
			while (HasMoreLines() && !HasSubLevel())
			{
				AdvanceRecord();
				if (IsLevelAtOrBelow(level))
				{
					break;
				}
				TagDefinition<ContactTag> definition;
				if (!TryMatchTag(GedcomSchema.GetContactTags(), level, out definition))
				{
					SkipValue();
					continue;
				}
				switch (definition.GetValue())
				{
					case ContactTag.Street:
						SetAddressLine1(address, ReadFullValue());
						break;
					case ContactTag.City:
						SetAddressCity(address, GetLineValue());
						break;
					case ContactTag.Region:
						SetAddressRegion(address, GetLineValue());
						break;
					// As in ReadFact, the crossed helper names still store the postal code through
					// SetPostalCode and the country through SetCountry.
					case ContactTag.PostalCode:
						SetAddressCountry(address, GetLineValue());
						break;
					case ContactTag.Country:
						SetAddressPostalCode(address, GetLineValue());
						break;
					case ContactTag.Phone:
						SetAddressPhone(address, ReadValue());
						break;
					case ContactTag.Note:
						address.Notes.Add((string)GetNoteText());
						break;
					case ContactTag.Date:
						ParseDateValue(GetAddressDate(address));
						break;
					case ContactTag.EndDate:
						ParseDateValue(GetAddressEndDate(address));
						break;
					case ContactTag.Source:
						break;
					default:
						SkipValue();
						break;
				}
			}
			return address;
		}

		/// <summary>
		/// Stores the referenced parent key and sets the link's primary flag when the current
		/// line's description equals a fixed string-table value; LinkFamilies turns a set flag into
		/// an Adopted modifier and a clear flag into Natural.
		/// </summary>
		private static void ReadParentLink(object link)
		{
			SetParentLink(link, GetValueText());
			SetParentFlag(link, AreEqualStrings(GetFileReader(GetCurrentRecord()), StringTable.cwao(39066)));
		}

		private static void ReadDateDescriptor(object qualifier)
		{
			SetDateDescriptorValue(qualifier, ReadSimpleValue());
		}

		private static void ReadDateValue(object date)
		{
			SetDateValue(date, GetTextValue());
		}

		private static void ReadTimeValue(object time)
		{
			((FamilyRecords.Time)time).SetText((string)GetTextValue());
		}

		/// <summary>
		/// Turns the parsed records into tree objects. Ids must be mapped before people are
		/// created, and people must exist before LinkFamilies can find spouses and parents by their
		/// mapped ids. Living status is marked only after all links are in place, and the home
		/// person id is then passed null.
		/// </summary>
		private static void BuildTree()
		{
			MapIndividualIdsStep();
			AddPeopleStep();
			BuildPeopleStep();
			AddAuthorsStep();
			LivingStatusUpdater.MarkNonLiving(((DataCollection)dataCollection).PeopleCollection);
			SetTreeName(dataCollection, null);
		}

		/// <summary>
		/// Gives every parsed individual key a new GUID string. Dictionary.Add throws on a repeated
		/// key; here the keys come from a dictionary, and the map is cleared before each import, so
		/// none repeat.
		/// </summary>
		private static void MapIndividualIds()
		{
			AddIdMappings(individuals.Keys, personIdMap);
		}

		/// <summary>
		/// Builds the primary author from the header profile. The author is added only when at
		/// least one of name, notes or address holds something, so a file with an empty header adds
		/// no author.
		/// </summary>
		private static void AddAuthors()
		{
			Author author = new Author { IsPrimary = true };
			SetAuthorName(author, ((FamilyRecords.Profile)profile).GetLabel());
			AddNotes(((FamilyRecords.Profile)profile).Notes, GetAuthorNotes(author));
			FillAuthorAddress(GetHeaderAddress(profile), GetAuthorAddress(author));
			if (string.IsNullOrWhiteSpace((string)GetAuthorName(author))
				&& !((NoteCollection)GetAuthorNotes(author)).Notes.Any()
				&& IsAddressEmpty(GetAuthorAddress(author)))
			{
				return;
			}
			((Collection<Author>)GetAuthorCollection(dataCollection)).Add(author);
		}

		/// <summary>
		/// First pairs spouses for each family, then links every individual to its mother and
		/// father. When only one spouse is found but the family has facts or notes, an empty Person
		/// of the missing sex is added so the data is not lost; when neither spouse is found,
		/// nothing is created and the family is skipped.
		/// </summary>
		private static void LinkFamilies()
		{
			foreach (FamilyRecords.Family2 family in families.Values)
			{
				// Both lookups return null for blank references or for keys that are not in
				// personIdMap.
				Person husband = FindPersonById(family.Husband);
				Person wife = FindPersonById(GetWife(family));
				// A placeholder is made only when the other spouse exists, so at most one of the
				// two blocks can run for a family.
				if (husband == null && wife != null && HasFamilyFacts(family))
				{
					husband = (Person)CreateEmptyPerson();
					((Biology)GetBiology(husband)).Sex = Sex.Male;
					((DataCollection)dataCollection).PeopleCollection.AddWithoutUpdate(husband);
				}
				if (wife == null && husband != null && HasFamilyFacts(family))
				{
					wife = (Person)CreateEmptyPerson();
					SetBiologySex(GetBiology(wife), Sex.Female);
					((DataCollection)dataCollection).PeopleCollection.AddWithoutUpdate(wife);
				}
				// Covers a family with neither spouse found, or with one found but no facts or
				// notes.
				if (husband == null || wife == null)
				{
					continue;
				}
				// The fact list order is marriage, then divorce when present, then the other
				// family facts; DeriveSpouseStatus reads the spouse status from this list.
				List<Fact> facts = new List<Fact>();
				ConvertEvent(family.Marriage, facts);
				if (family.GetIsActive())
				{
					ConvertEvent(GetDivorce(family), facts);
				}
				ConvertFacts(family.GetFacts(), facts);
				List<Note> notes = new List<Note>();
				AddNotesToList(family.Notes, notes);
				SpouseRelationshipStatus status;
				FamilyTreeWriter.DeriveSpouseStatus(facts, false, false, null, out status);
				FamilyTreeWriter.BuildAndAddCouple(dataCollection, husband, wife, status, facts, null, null, null, null, null, null, default(DateTime?), null, default(DateTime?), null, null, null, null);
			}
			// Parent links are read from each individual, so a child appears under its parents
			// even when no family record names it.
			foreach (FamilyRecords.Person2 individual in individuals.Values)
			{
				Person child = (Person)FindPerson(GetIndividualId(individual));
				Person mother = (Person)FindPerson(individual.GetMotherLink().Parent);
				Person father = (Person)FindPerson(GetParentId(GetParentLink(individual)));
				// A set primary flag on the link makes the relationship Adopted; otherwise it is
				// Natural.
				ParentChildModifier motherModifier = IsParentPrimary(individual.GetMotherLink()) ? ParentChildModifier.Adopted : ParentChildModifier.Natural;
				ParentChildModifier fatherModifier = ((FamilyRecords.ParentLink)GetParentLink(individual)).GetIsPrimary() ? ParentChildModifier.Adopted : ParentChildModifier.Natural;
				FamilyTreeWriter.LinkChildToParent(dataCollection, mother, child, motherModifier, null, default(DateTime?), default(DateTime?));
				FamilyTreeWriter.LinkChildToParent(dataCollection, father, child, fatherModifier, null, default(DateTime?), default(DateTime?));
			}
		}

		/// <summary>
		/// Creates one Person per parsed individual and adds it to the collection, in the order the
		/// dictionary enumerates its values.
		/// </summary>
		private static void AddPeople()
		{
			foreach (FamilyRecords.Person2 individual in individuals.Values)
			{
				Person person = (Person)CreatePersonFromRecord(individual);
				((DataCollection)dataCollection).PeopleCollection.Add(person);
			}
		}

		/// <summary>
		/// Converts one parsed individual into a Person: mapped id, sex, names, birth, death when
		/// flagged, then events and facts merged into one list. ChoosePrimaryFact then runs for
		/// three string-table tags, notes are copied, the first note may be moved into the story,
		/// and a custom id is added when the record has a file number.
		/// </summary>
		private static Person CreatePerson(object record)
		{
			FamilyRecords.Person2 individual = (FamilyRecords.Person2)record;
			Person person = Person.NewPersonWithNoName();
			// LookupId returns null for an unmapped key, so such a person keeps a null Id rather
			// than its file key.
			SetObjectId(person, LookupId(GetIndividualId(record), personIdMap));
			// Unrecognised or missing sex text gives Sex.NotYetKnown through ToSex.
			SetBiologySex(GetBiology(person), ParseSexValue(((FamilyRecords.DateQualifier)GetIndividualSex(record)).GetQualifier()));
			ParseNames(individual.Names, person);
			// The event time and descriptor travel with the date text, so a birth line such as
			// 18500412 with time 10:30 gives start day 12, month 4, year 1850 and a 10:30 time.
			SetFactDate(GetPersonBirth(person), CreateDate(individual.Birth.Date, ((FamilyRecords.Event)GetBirth(record)).Time, (FamilyRecords.DateQualifier)GetDateDescriptor(GetBirth(record))));
			SetPlaceDescription(person.Birth.PlaceDetails, FormatPlaceText(GetEventPlaceText(GetBirth(record))));
			// Reads the flag that any death line set in ReadIndividual.
			if (HasPrimaryName(record))
			{
				person.IsLiving = false;
				SetFactDate(GetPersonDeath(person), CreateDate(GetEventDate(GetDeath(record)), ((FamilyRecords.Event)GetDeath(record)).Time, (FamilyRecords.DateQualifier)GetDateDescriptor(GetDeath(record))));
				SetPlaceDescription(GetFactPlace(person.Death), FormatPlaceText(GetEventPlaceText(GetDeath(record))));
			}
			// Events are converted before facts, so the merged list keeps that order before the
			// primary facts are chosen.
			List<Fact> facts = new List<Fact>();
			ConvertEvents(individual.Events, facts);
			ConvertFacts(individual.GetFacts(), facts);
			CollectionExtensions.AddRange((ICollection<Fact>)GetPersonFacts(person), facts);
			// Each call picks a primary among facts with one table-defined tag; all three run
			// after the merged list is added, so they see every fact.
			FactValidator.ChoosePrimaryFact((IEnumerable<Fact>)GetPersonFacts(person), LookupString(37236));
			FactValidator.ChoosePrimaryFact((IEnumerable<Fact>)GetPersonFacts(person), LookupString(37248));
			FactValidator.ChoosePrimaryFact(person.Facts, LookupString(13512));
			AddNotes(individual.Notes, person.Notes);
			// Only when the format option is set: a non-blank first note moves into the story
			// import text with a table-defined format and is removed from the notes. A blank first
			// note stays where it is.
			if (IsSourceLoaded() && person.Notes.Notes.Any())
			{
				Note firstNote = ((NoteCollection)GetPersonNotes(person)).Notes[0];
				if (!string.IsNullOrWhiteSpace((string)GetNoteTextValue(firstNote)))
				{
					SetNoteText(((Story)GetPersonStory(person)).Import, GetNoteTextValue(firstNote));
					SetNoteFormat(GetStoryImport(person.Story), LookupString(14472));
					RemoveNote(GetPersonNotes(person), firstNote);
				}
			}
			// The value tested and the value stored both come from GetPrimaryName, which holds the
			// file-number line read in ReadIndividual.
			if (!string.IsNullOrWhiteSpace((string)GetIndividualIdentifier(record)))
			{
				ObservableCollection<CustomUniqueId> customIds = person.CustomIds;
				CustomUniqueId uniqueId = new CustomUniqueId();
				SetUniqueIdValue(uniqueId, individual.GetPrimaryName());
				SetUniqueIdKind(uniqueId, IdKind.AncestralFileNumber);
				SetUniqueIdType(uniqueId, LookupString(39072));
				customIds.Add(uniqueId);
			}
			return person;
		}

		/// <summary>
		/// Returns the mapped value for the id, treating a null id as the empty key; an id without
		/// a mapping returns null instead of throwing.
		/// </summary>
		private static string LookupId(object id, Dictionary<string, string> map)
		{
			string value;
			if (map.TryGetValue((string)(id ?? string.Empty), out value))
			{
				return value;
			}
			return null;
		}

		/// <summary>
		/// Cleans each text with CleanNoteText and appends it to the list, keeping the input order.
		/// </summary>
		private static void AddNotesToList(List<string> texts, List<Note> notes)
		{
			foreach (string text in texts)
			{
				Note note = new Note { Text = CleanNoteText(text) };
				notes.Add(note);
			}
		}

		/// <summary>
		/// Same cleaning as AddNotesToList, but appends to a NoteCollection passed as object.
		/// </summary>
		private static void AddNotes(List<string> texts, object notes)
		{
			foreach (string text in texts)
			{
				Note note = new Note { Text = CleanNoteText(text) };
				((NoteCollection)notes).Notes.Add(note);
			}
		}

		/// <summary>
		/// Copies each parsed fact into a new Fact, runs the fact validator over it and appends it
		/// to the list. The date becomes a span, from-only or to-only range in CreateDateRange, and
		/// the address is flattened into one details string.
		/// </summary>
		private static void ConvertFacts(List<FamilyRecords.Fact2> sourceFacts, List<Fact> facts)
		{
			foreach (FamilyRecords.Fact2 source in sourceFacts)
			{
				Fact fact = new Fact();
				fact.Tag = source.Tag;
				fact.IsFamily = source.IsFamily;
				fact.Details = source.Details;
				fact.TagType = source.TagType;
				// With no start or end text the result is an empty CustomDate.
				fact.FactDate = CreateDateRange(source.GetStartDate(), source.EndDate);
				AddNotes(source.Notes, fact.Notes);
				ConvertAddress(source.Address, fact.Address);
				// The fact's own address is used first; the first nested address is only a
				// fallback when that one converts to an empty Address.
				if (fact.Address.IsEmpty && source.GetAddresses().Any())
				{
					ConvertAddress(source.GetAddresses().First(), fact.Address);
				}
				// The type overwrites the one copied above and is kept only when it differs from
				// the tag, so tag X with type X gives an empty TagType.
				fact.TagType = source.Tag == source.Type ? string.Empty : source.Type;
				FactValidator.PrepareImportedFact(fact, true);
				facts.Add(fact);
			}
		}

		private static void ConvertEvents(List<FamilyRecords.Event> events, List<Fact> facts)
		{
			foreach (FamilyRecords.Event familyEvent in events)
			{
				ConvertEvent(familyEvent, facts);
			}
		}

		/// <summary>
		/// Converts a parsed event into a Fact: place formatted, date built with time and
		/// descriptor, notes cleaned, and the tag mapped by comparing the trimmed upper-case event
		/// tag with string-table values. Family and personal events use separate tables.
		/// </summary>
		private static void ConvertEvent(object source, List<Fact> facts)
		{
			FamilyRecords.Event familyEvent = (FamilyRecords.Event)source;
			Fact fact = new Fact();
			fact.IsFamily = familyEvent.IsFamily;
			fact.PlaceDetails.Description = FormatPlace(familyEvent.Place);
			fact.FactDate = CreateDate(familyEvent.Date, familyEvent.Time, familyEvent.DateDescriptor);
			AddNotes(familyEvent.Notes, fact.Notes);
			// Comparisons use the trimmed upper-case form, but any text appended to Details below
			// is the event's original tag.
			string tag = StringHelpers.TrimUpper(familyEvent.Tag);
			// Family events and personal events are told apart only by the IsFamily flag set when
			// the event was read.
			if (familyEvent.IsFamily)
			{
				if (tag == StringTable.cwao(39140))
				{
					fact.Tag = StringTable.cwao(39244);
				}
				else if (tag == StringTable.cwao(37118))
				{
					fact.Tag = StringTable.cwao(39278);
				}
				else if (tag == StringTable.cwao(39162))
				{
					fact.Tag = StringTable.cwao(39118);
				}
				else if (tag == StringTable.cwao(39180) || tag == StringTable.cwao(39202) || tag == StringTable.cwao(39230))
				{
					// This group of three source tags maps to one shared tag and also copies the
					// original tag into TagType before the general TagType rule at the end of the
					// method runs.
					fact.Tag = StringTable.cwao(38572);
					fact.TagType = familyEvent.Tag;
				}
				else if (tag == StringTable.cwao(37178))
				{
					fact.Tag = StringTable.cwao(39290);
				}
				else if (tag != StringTable.cwao(39118) && tag != StringTable.cwao(39130))
				{
					fact.Details += familyEvent.Tag;
				}
			}
			else
			{
				if (tag == StringTable.cwao(38934))
				{
					fact.Tag = StringTable.cwao(37236);
				}
				else if (tag == StringTable.cwao(39302))
				{
					fact.Tag = StringTable.cwao(39526);
				}
				else if (tag == StringTable.cwao(39322))
				{
					fact.Tag = StringTable.cwao(39536);
				}
				else if (tag == StringTable.cwao(39340))
				{
					fact.Tag = StringTable.cwao(39548);
				}
				else if (tag == StringTable.cwao(39358))
				{
					fact.Tag = StringTable.cwao(39560);
				}
				else if (tag == StringTable.cwao(39376))
				{
					fact.Tag = StringTable.cwao(39572);
				}
				else if (tag == StringTable.cwao(39394))
				{
					fact.Tag = StringTable.cwao(39584);
				}
				else if (tag == StringTable.cwao(39230))
				{
					fact.Tag = StringTable.cwao(37248);
				}
				else if (tag == StringTable.cwao(39414))
				{
					fact.Tag = StringTable.cwao(39596);
				}
				else if (tag == StringTable.cwao(39430))
				{
					fact.Tag = StringTable.cwao(39608);
				}
				else if (tag != StringTable.cwao(37236) && tag != StringTable.cwao(37248))
				{
					fact.Details += familyEvent.Tag;
				}
			}
			// TagType is the event's type unless it equals the tag, in which case it is empty;
			// this assignment comes after the tag mapping, so it is the value the fact keeps.
			fact.TagType = familyEvent.Tag == familyEvent.Type ? string.Empty : familyEvent.Type;
			FactValidator.PrepareImportedFact(fact, true);
			facts.Add(fact);
		}

		/// <summary>
		/// Builds a single CustomDate from date text, optional time and optional qualifier. A blank
		/// date returns an empty CustomDate even when a time is given; any other text fills the
		/// start fields and the descriptor.
		/// </summary>
		private static CustomDate CreateDate(object date, FamilyRecords.Time time = null, FamilyRecords.DateQualifier qualifier = null)
		{
			// Both optional parts may be null; ParseTime returns null for a missing time, and a
			// null qualifier leaves the choice to the date text.
			string timeText = time == null ? null : time.GetText();
			DateTime? startTime = ParseTime(timeText);
			string qualifierText = qualifier == null ? null : qualifier.GetQualifier();
			var parts = ParseDateParts(GetDateText(date), qualifierText);
			CustomDate customDate = new CustomDate();
			// 9999 is the year ParseDateParts returns only for blank text; text shorter than eight
			// characters gives a null year and still goes on to fill a CustomDate.
			if (parts.Year == 9999)
			{
				return customDate;
			}
			customDate.StartDay = parts.Day;
			SetStartMonth(customDate, parts.Month);
			customDate.StartYear = parts.Year;
			customDate.StartTime = startTime;
			customDate.DateDescriptor = parts.Descriptor;
			return customDate;
		}

		/// <summary>
		/// Combines start and end date text into one CustomDate: both present give a Span, only a
		/// start gives FromOnly, and only an end is stored in the start fields with ToOnly. With
		/// neither, the result is empty.
		/// </summary>
		private static CustomDate CreateDateRange(object startDate, object endDate)
		{
			var start = ParseDateParts(GetDateText(startDate), null);
			var end = ParseDateParts(GetDateText(endDate), null);
			bool noStart = start.Year == 9999;
			bool noEnd = end.Year == 9999;
			CustomDate customDate = new CustomDate();
			// For example 19000101 and 19101231 give start 1 January 1900, end 31 December 1910
			// and the Span descriptor.
			if (!noStart && !noEnd)
			{
				customDate.StartDay = start.Day;
				SetStartMonth(customDate, start.Month);
				customDate.StartYear = start.Year;
				customDate.EndDay = end.Day;
				SetEndMonth(customDate, end.Month);
				customDate.EndYear = end.Year;
				customDate.DateDescriptor = DateDescriptor.Span;
			}
			else if (!noStart)
			{
				customDate.StartDay = start.Day;
				SetStartMonth(customDate, start.Month);
				customDate.StartYear = start.Year;
				SetDateDescriptor(customDate, DateDescriptor.FromOnly);
			}
			else if (!noEnd)
			{
				customDate.StartDay = end.Day;
				SetStartMonth(customDate, end.Month);
				customDate.StartYear = end.Year;
				SetDateDescriptor(customDate, DateDescriptor.ToOnly);
			}
			return customDate;
		}

		/// <summary>
		/// Flattens a parsed address into the target Address: start and end dates are formatted as
		/// text and notes are cleaned and joined, then all parts are joined by JoinNonBlankValues.
		/// The phone number is copied separately.
		/// </summary>
		private static void ConvertAddress(object source, object target)
		{
			// Dates go through CreateDate without time or qualifier, then through DateFormatter.
			string startDate = (string)ConvertToText(CreateDate(((FamilyRecords.Address)source).GetStartDate(), null, null));
			string endDate = (string)ConvertToText(CreateDate(GetAddressEndDate(source), null, null));
			// Notes are joined with the same table string that CleanNoteText removes from each
			// note.
			string notes = string.Join((string)LookupString(20128), ((FamilyRecords.Address)source).Notes.Select<string, string>(CleanNoteText));
			((Address)target).Details = StringHelpers.JoinNonBlankValues((string)LookupString(20150), new string[]
			{
				(string)GetAddressDetails(source),
				(string)GetAddressLine1(source),
				(string)GetAddressLine2(source),
				(string)GetAddressCity(source),
				(string)GetAddressRegion(source),
				(string)GetAddressCountry(source),
				(string)GetAddressPostalCode(source),
				startDate,
				endDate,
				notes
			});
			// The target is the base Address, cast inside SetPhoneText.
			SetPhoneText(target, GetAddressPhone(source));
		}

		/// <summary>
		/// Compares the value, ignoring case, against two string-table values, the first for female
		/// and the second for male; anything else gives NotYetKnown.
		/// </summary>
		private static Sex ToSex(object value)
		{
			if (CompareText(value, LookupString(37224), StringComparison.OrdinalIgnoreCase) == 0)
			{
				return Sex.Female;
			}
			if (string.Compare((string)value, (string)LookupString(37218), StringComparison.OrdinalIgnoreCase) == 0)
			{
				return Sex.Male;
			}
			return Sex.NotYetKnown;
		}

		/// <summary>
		/// Parses date text of the form YYYYMMDD with an optional ninth qualifier character. Blank
		/// text returns the (null, 0, 9999, Exact) sentinel that CreateDate and CreateDateRange
		/// check for. Shorter non-blank text gives null day, month 0 and null year, with the
		/// descriptor from the given qualifier.
		/// </summary>
		private static (int? Day, int Month, int? Year, DateDescriptor Descriptor) ParseDateParts(object value, object qualifier)
		{
			if (string.IsNullOrWhiteSpace((string)value))
			{
				return (null, 0, 9999, DateDescriptor.Exact);
			}
			string text = ((string)value).Trim();
			int length = text.Length;
			int year = 0;
			int month = 0;
			int day = 0;
			string qualifierText = (string)qualifier;
			// Each part is parsed with NumberStyles.None, so a sign, a space or a non-digit makes
			// that part 0; for example 18X00412 gives year 0, month 4, day 12.
			if (length >= 8)
			{
				int.TryParse(text.Substring(0, 4), NumberStyles.None, CultureInfo.InvariantCulture, out year);
				int.TryParse(text.Substring(4, 2), NumberStyles.None, CultureInfo.InvariantCulture, out month);
				int.TryParse(text.Substring(6, 2), NumberStyles.None, CultureInfo.InvariantCulture, out day);
				// A ninth character replaces the qualifier passed in; characters after it are
				// ignored.
				if (length >= 9)
				{
					qualifierText = text.Substring(8, 1);
				}
			}
			// A zero day, from 00 or from failed parsing, becomes null; two digits can never
			// exceed 99, so any non-zero day is kept.
			int? dayValue = null;
			if (day != 0 && day <= 99)
			{
				dayValue = day;
			}
			// The month stays one-based, as CustomDate holds it, clamped to 0..12: month 0 or a
			// missing month gives 0 (no month), and month 15 gives 12.
			int monthIndex = MathHelpers.Clamp(month, 0, 12);
			int? yearValue = null;
			if (year != 0)
			{
				yearValue = year;
			}
			// The qualifier is trimmed and upper-cased before it is compared with the string-table
			// codes, and anything unmatched, including null, is Exact.
			string code = qualifierText != null ? StringHelpers.TrimUpper(qualifierText) : null;
			DateDescriptor descriptor;
			if (code == StringTable.cwao(39620))
			{
				descriptor = DateDescriptor.Estimated;
			}
			else if (code == StringTable.cwao(39632))
			{
				descriptor = DateDescriptor.About;
			}
			else if (code == StringTable.cwao(17460))
			{
				descriptor = DateDescriptor.Before;
			}
			else if (code == StringTable.cwao(17478))
			{
				descriptor = DateDescriptor.After;
			}
			else
			{
				descriptor = DateDescriptor.Exact;
			}
			return (dayValue, monthIndex, yearValue, descriptor);
		}

		/// <summary>
		/// Parses time text in the five-character form HH?MM, ignoring the middle character, into a
		/// DateTime on the default date. Blank text gives null; other lengths or unparsable parts
		/// give midnight. An hour of 24 or more, or minutes of 60 or more, is dropped on its own,
		/// so 25:30 gives 00:30.
		/// </summary>
		private static DateTime? ParseTime(object value)
		{
			if (string.IsNullOrWhiteSpace((string)value))
			{
				return null;
			}
			DateTime time = default(DateTime);
			string text = ((string)value).Trim();
			int hours = 0;
			int minutes = 0;
			if (text.Length == 5)
			{
				int.TryParse(text.Substring(0, 2), NumberStyles.None, CultureInfo.InvariantCulture, out hours);
				int.TryParse(text.Substring(3, 2), NumberStyles.None, CultureInfo.InvariantCulture, out minutes);
			}
			if (hours < 24 && hours >= 0)
			{
				time = time.AddHours(hours);
			}
			if (minutes < 60 && minutes >= 0)
			{
				time = time.AddMinutes(minutes);
			}
			return time;
		}

		/// <summary>
		/// Splits a place on commas, trims each part and joins them with a string-table separator,
		/// with no separator after the last part. Empty parts are kept, so A,,B gives A, an empty
		/// part and B, each followed by the separator except B. Blank input returns an empty
		/// string.
		/// </summary>
		private static string FormatPlace(object place)
		{
			if (IsBlank(place))
			{
				return string.Empty;
			}
			string result = string.Empty;
			string[] parts = (string[])SplitText(place, new char[] { ',' });
			int count = parts.Length;
			for (int index = 0; index < count; index++)
			{
				if (index == count - 1)
				{
					result = (string)ConcatText(result, parts[index].Trim());
				}
				else
				{
					result = (string)ConcatThreeText(result, TrimText(parts[index]), LookupString(39638));
				}
			}
			return result;
		}

		/// <summary>
		/// Makes note text ready for storage: null becomes empty, a table-defined string is
		/// removed, backslashes become newlines and whitespace is collapsed by CollapseWhitespace;
		/// a null result becomes empty.
		/// </summary>
		private static string CleanNoteText(object text)
		{
			if (text == null)
			{
				return string.Empty;
			}
			string cleaned = ((string)text).Replace(StringTable.cwao(20128), string.Empty);
			return (string)ToPlainText(ReplaceChars(cleaned, '\\', '\n')) ?? string.Empty;
		}

		/// <summary>
		/// Resets every static field and the base importer's file state; it runs at the start of
		/// ImportFile and again in its finally block.
		/// </summary>
		private static void ClearImportData()
		{
			personIdMap.Clear();
			ClearTextCache(familyIdMap);
			ClearIndividuals(individuals);
			ClearFamilies(families);
			profile = new FamilyRecords.Profile();
			dataCollection = null;
			ResetFileState();
		}

		/// <summary>
		/// Accepts the current line's tag only when it is known and the line's level lies between
		/// baseLevel plus the definition's level and baseLevel plus its rank. For base 1, level 1
		/// and rank 2, lines at levels 2 and 3 match. A null base level makes both sums null, so
		/// nothing matches.
		/// </summary>
		private static bool TryMatchTag<T>(Dictionary<string, TagDefinition<T>> definitions, int? baseLevel, out TagDefinition<T> definition)
		{
			if (definitions.TryGetValue(GetCurrentRecord().Tag ?? string.Empty, out definition))
			{
				if (baseLevel + definition.GetLevel() <= GetCurrentRecord().Level)
				{
					return baseLevel + definition.GetRank() >= GetCurrentRecord().Level;
				}
			}
			return false;
		}

		/// <summary>
		/// Only runs the library bootstrap; all import state is static.
		/// </summary>
		public GedcomImporter()
		{
			InitializeLibrary();
		}

		/// <summary>
		/// Runs before the first use of any static member, so the dictionaries and profile exist
		/// before ImportFile is called.
		/// </summary>
		static GedcomImporter()
		{
			InitializeLibrary();
			personIdMap = new Dictionary<string, string>();
			familyIdMap = new Dictionary<string, string>();
			profile = new FamilyRecords.Profile();
			individuals = new Dictionary<string, FamilyRecords.Person2>();
			families = new Dictionary<string, FamilyRecords.Family2>();
		}

		/// <summary>
		/// Adds a new GUID string for every id; the map must not already hold any of them, because
		/// Dictionary.Add throws on a repeated key.
		/// </summary>
		internal static void AddIdMappings(IEnumerable<string> ids, Dictionary<string, string> map)
		{
			foreach (string id in ids)
			{
				map.Add(id, AppEnvironment.GuidEncoder.NewGuidString());
			}
		}

		/// <summary>
		/// True when the family has any facts or any notes; LinkFamilies uses this to decide
		/// whether to add a missing spouse.
		/// </summary>
		internal static bool HasFacts(object family)
		{
			if (((FamilyRecords.Family2)family).GetFacts().Any())
			{
				return true;
			}
			return ((FamilyRecords.Family2)family).Notes.Any();
		}

		/// <summary>
		/// Resolves a file key to a person already in the collection: blank keys and keys missing
		/// from personIdMap give null; otherwise the mapped GUID is looked up in PeopleCollection.
		/// </summary>
		internal static Person FindPersonById(object id)
		{
			if (IsBlank(id))
			{
				return null;
			}
			string newId;
			if (!personIdMap.TryGetValue((string)id, out newId))
			{
				return null;
			}
			return ((DataCollection)dataCollection).PeopleCollection.Find(newId, null);
		}

		/// <summary>
		/// Turns each name string into a Name and adds it to the person. A string with no comma
		/// becomes the surname; Smith, John gives surname Smith and given names John; with more
		/// than one comma neither field is set, but the name is still added. An empty list adds one
		/// empty name, and the first name is then marked primary before the names are refreshed.
		/// </summary>
		internal static void ParseNames(List<string> names, object target)
		{
			Person person = (Person)target;
			foreach (string value in names)
			{
				Name name = new Name { IsInitialized = false, IsPrimary = true };
				string[] parts = value.Split(new char[] { ',' });
				// Only split counts 1 and 2 are handled; other counts leave the Name fields at
				// their defaults.
				switch (parts.Length)
				{
					case 1:
						if (StringHelpers.StartsWithChar(value, ','))
						{
							name.Names = parts[0].Trim();
						}
						else
						{
							name.Surname = parts[0].Trim();
						}
						break;
					case 2:
						name.Names = parts[1].Trim();
						name.Surname = parts[0].Trim();
						break;
				}
				name.IsInitialized = true;
				person.Names.Add(name);
			}
			if (!person.Names.Names.Any())
			{
				person.Names.Add(new Name(string.Empty, string.Empty, false));
			}
			person.Names.Names.First().IsPrimary = true;
			person.RefreshNames();
		}

		/// <summary>
		/// Hands the path, encoding, file name and file type to the base importer's ImportFile,
		/// whose result decides whether parsing goes ahead.
		/// </summary>
		internal static bool OpenFile(object filePath, object encoding, object fileName, DatabaseFileType fileType)
		{
			return BaseImporter.ImportFile((string)filePath, (Encoding)encoding, (string)fileName, fileType);
		}

		internal static void RunBuildTree()
		{
			BuildTree();
		}

		internal static void EndFile()
		{
			WriteLog();
		}

		internal static void ResetState()
		{
			ClearImportData();
		}

		internal static bool AtRecordEnd()
		{
			return HasMoreLines();
		}

		internal static void AdvanceRecord()
		{
			ReadNextRecord();
		}

		/// <summary>
		/// ParseRecords passes false before each top-level record so that nested loops can run.
		/// </summary>
		internal static void SetRecordFlag(bool value)
		{
			SetIsTopLevel(value);
		}

		internal static void ParseIndividual()
		{
			ReadIndividual();
		}

		internal static void ParseFamily()
		{
			ReadFamily();
		}

		internal static void ParseHeader()
		{
			ReadHeader();
		}

		internal static void SkipValue()
		{
			ReadRecords();
		}

		internal static object GetLineValue()
		{
			return ReadValue();
		}

		internal static void SetHeaderValue(object header, object value)
		{
			((FamilyRecords.Profile)header).SetLabel((string)value);
		}

		internal static object GetHeaderAddress(object header)
		{
			return ((FamilyRecords.Profile)header).Address;
		}

		internal static void SetAddressPhone(object address, object value)
		{
			((FamilyRecords.Address)address).Phone = (string)value;
		}

		internal static object GetNoteText()
		{
			return ReadFullValue();
		}

		/// <summary>
		/// Returns the same flag that SetRecordFlag writes; the nested parse loops stop once it is
		/// set.
		/// </summary>
		internal static bool HasSubLevel()
		{
			return GetIsTopLevel();
		}

		internal static void SetIndividualId(object individual, object value)
		{
			((FamilyRecords.Person2)individual).Id = (string)value;
		}

		internal static void SetIndividualSex(object individual, object value)
		{
			((FamilyRecords.Person2)individual).SetPrimaryName((string)value);
		}

		internal static object GetIndividualSex(object individual)
		{
			return ((FamilyRecords.Person2)individual).Sex;
		}

		internal static void ParseDateDescriptor(object qualifier)
		{
			ReadDateDescriptor(qualifier);
		}

		internal static object GetBirth(object individual)
		{
			return ((FamilyRecords.Person2)individual).Birth;
		}

		internal static object GetEventTime(object familyEvent)
		{
			return ((FamilyRecords.Event)familyEvent).Time;
		}

		/// <summary>
		/// Sets the flag HasPrimaryName reads; ReadIndividual passes true for every death line.
		/// </summary>
		internal static void SetDeceased(object individual, bool value)
		{
			((FamilyRecords.Person2)individual).SetIsLiving(value);
		}

		internal static void ParseDateValue(object date)
		{
			ReadDateValue(date);
		}

		internal static object GetDeath(object individual)
		{
			return ((FamilyRecords.Person2)individual).Death;
		}

		internal static void ParseTimeValue(object time)
		{
			ReadTimeValue(time);
		}

		internal static void SetEventPlace(object familyEvent, object value)
		{
			((FamilyRecords.Event)familyEvent).Place = (string)value;
		}

		internal static object ParseEvent(bool isFamily)
		{
			return ReadEvent(isFamily);
		}

		internal static object GetRecordTag(object definition)
		{
			return ((TagDefinition<IndividualTag>)definition).Tag;
		}

		internal static object GetRecordValue(object definition)
		{
			return ((TagDefinition<IndividualTag>)definition).GetText();
		}

		internal static object ParseFact(bool isFamily, object tag, object tagType)
		{
			return ReadFact(isFamily, tag, tagType);
		}

		internal static void ParseParentLinks(object link)
		{
			ReadParentLink(link);
		}

		internal static object GetIndividualId(object individual)
		{
			return ((FamilyRecords.Person2)individual).Id;
		}

		internal static void SetFamilyId(object family, object value)
		{
			((FamilyRecords.Family2)family).Id = (string)value;
		}

		internal static object GetValueText()
		{
			return ReadCurrentName();
		}

		internal static void SetHusband(object family, object value)
		{
			((FamilyRecords.Family2)family).Husband = (string)value;
		}

		internal static object GetTextValue()
		{
			return ReadSimpleValue();
		}

		internal static object GetEventDate(object familyEvent)
		{
			return ((FamilyRecords.Event)familyEvent).Date;
		}

		internal static object GetMarriage(object family)
		{
			return ((FamilyRecords.Family2)family).Marriage;
		}

		internal static void SetMarriageFlag(object family, bool value)
		{
			((FamilyRecords.Family2)family).SetIsActive(value);
		}

		internal static object GetDivorce(object family)
		{
			return ((FamilyRecords.Family2)family).Divorce;
		}

		internal static void SetEventType(object familyEvent, object value)
		{
			((FamilyRecords.Event)familyEvent).Type = (string)value;
		}

		internal static object GetFamilyRecordValue(object definition)
		{
			return ((TagDefinition<FamilyTag>)definition).GetText();
		}

		internal static void SetIsFamilyEvent(object familyEvent, bool value)
		{
			((FamilyRecords.Event)familyEvent).IsFamily = value;
		}

		internal static object GetInvariantCulture()
		{
			return CultureInfo.InvariantCulture;
		}

		/// <summary>
		/// Returns the string-table entry for an id as object; callers cast it where a string is
		/// needed.
		/// </summary>
		internal static object LookupString(int id)
		{
			return StringTable.cwao(id);
		}

		internal static object GetEventRecordValue(object definition)
		{
			return ((TagDefinition<EventTag>)definition).GetText();
		}

		/// <summary>
		/// Formats two values into the given format string using the provider passed in.
		/// </summary>
		internal static object FormatText(object provider, object format, object first, object second)
		{
			return string.Format((IFormatProvider)provider, (string)format, first, second);
		}

		internal static object GetDateDescriptor(object familyEvent)
		{
			return ((FamilyRecords.Event)familyEvent).DateDescriptor;
		}

		internal static bool IsBlank(object value)
		{
			return string.IsNullOrWhiteSpace((string)value);
		}

		internal static void SetFactTag(object fact, object value)
		{
			((FamilyRecords.Fact2)fact).Tag = (string)value;
		}

		internal static void SetFactIsFamily(object fact, bool value)
		{
			((FamilyRecords.Fact2)fact).IsFamily = value;
		}

		internal static object GetFactAddress(object fact)
		{
			return ((FamilyRecords.Fact2)fact).Address;
		}

		internal static void SetAddressLine1(object address, object value)
		{
			((FamilyRecords.Address)address).Address1 = (string)value;
		}

		internal static object GetFactDetails(object fact)
		{
			return ((FamilyRecords.Fact2)fact).Details;
		}

		internal static object ConcatText(object first, object second)
		{
			return string.Concat((string)first, (string)second);
		}

		internal static void SetFactDetails(object fact, object value)
		{
			((FamilyRecords.Fact2)fact).Details = (string)value;
		}

		internal static object GetAddressRecordValue(object definition)
		{
			return ((TagDefinition<PlaceTag>)definition).GetText();
		}

		internal static object GetFactDate(object fact)
		{
			return ((FamilyRecords.Fact2)fact).GetStartDate();
		}

		internal static object GetFactEndDate(object fact)
		{
			return ((FamilyRecords.Fact2)fact).EndDate;
		}

		internal static void SetAddressCity(object address, object value)
		{
			((FamilyRecords.Address)address).SetCity((string)value);
		}

		internal static void SetAddressRegion(object address, object value)
		{
			((FamilyRecords.Address)address).SetRegion((string)value);
		}

		internal static void SetAddressCountry(object address, object value)
		{
			((FamilyRecords.Address)address).SetPostalCode((string)value);
		}

		internal static void SetAddressPostalCode(object address, object value)
		{
			((FamilyRecords.Address)address).SetCountry((string)value);
		}

		internal static object GetAddressDate(object address)
		{
			return ((FamilyRecords.Address)address).GetStartDate();
		}

		internal static object GetAddressEndDate(object address)
		{
			return ((FamilyRecords.Address)address).EndDate;
		}

		internal static void SetParentLink(object link, object value)
		{
			((FamilyRecords.ParentLink)link).Parent = (string)value;
		}

		/// <summary>
		/// Returns the description of the current parsed line; ReadParentLink compares it with a
		/// table value to set the link's primary flag.
		/// </summary>
		internal static object GetFileReader(object record)
		{
			return ((ParsedItem)record).GetDescription();
		}

		internal static bool AreEqualStrings(object first, object second)
		{
			return (string)first == (string)second;
		}

		internal static void SetParentFlag(object link, bool value)
		{
			((FamilyRecords.ParentLink)link).SetIsPrimary(value);
		}

		internal static void SetDateDescriptorValue(object qualifier, object value)
		{
			((FamilyRecords.DateQualifier)qualifier).SetQualifier((string)value);
		}

		internal static void SetDateValue(object date, object value)
		{
			((FamilyRecords.Date)date).SetText((string)value);
		}

		internal static void MapIndividualIdsStep()
		{
			MapIndividualIds();
		}

		internal static void AddPeopleStep()
		{
			AddPeople();
		}

		internal static void BuildPeopleStep()
		{
			LinkFamilies();
		}

		internal static void AddAuthorsStep()
		{
			AddAuthors();
		}

		/// <summary>
		/// BuildTree calls this with null, passing it as the collection's home person id.
		/// </summary>
		internal static void SetTreeName(object collection, object value)
		{
			SetHomePersonId((DataCollection)collection, (string)value);
		}

		internal static void SetAuthorName(object author, object value)
		{
			((Author)author).Name = (string)value;
		}

		internal static object GetAuthorNotes(object author)
		{
			return ((Author)author).Notes;
		}

		internal static object GetAuthorAddress(object author)
		{
			return ((Author)author).Address;
		}

		internal static void FillAuthorAddress(object source, object target)
		{
			ConvertAddress(source, target);
		}

		internal static object GetAuthorName(object author)
		{
			return ((Author)author).Name;
		}

		internal static bool IsAddressEmpty(object address)
		{
			return ((Address)address).IsEmpty;
		}

		internal static object GetAuthorCollection(object collection)
		{
			return ((DataCollection)collection).AuthorCollection;
		}

		internal static object GetWife(object family)
		{
			return ((FamilyRecords.Family2)family).Wife;
		}

		internal static bool HasFamilyFacts(object family)
		{
			return HasFacts(family);
		}

		internal static object CreateEmptyPerson()
		{
			return Person.NewPersonWithEmptyName();
		}

		internal static object GetBiology(object person)
		{
			return ((Person)person).Biology;
		}

		internal static void SetBiologySex(object biology, Sex value)
		{
			((Biology)biology).Sex = value;
		}

		internal static object FindPerson(object id)
		{
			return FindPersonById(id);
		}

		internal static object GetParentLink(object individual)
		{
			return ((FamilyRecords.Person2)individual).GetFatherLink();
		}

		internal static object GetParentId(object link)
		{
			return ((FamilyRecords.ParentLink)link).Parent;
		}

		internal static bool IsParentPrimary(object link)
		{
			return ((FamilyRecords.ParentLink)link).GetIsPrimary();
		}

		internal static object CreatePersonFromRecord(object record)
		{
			return CreatePerson(record);
		}

		internal static void SetObjectId(object item, object value)
		{
			((ObjectBase)item).Id = (string)value;
		}

		internal static Sex ParseSexValue(object value)
		{
			return ToSex(value);
		}

		internal static object GetPersonBirth(object person)
		{
			return ((Person)person).Birth;
		}

		internal static void SetFactDate(object fact, object value)
		{
			((Fact)fact).FactDate = (CustomDate)value;
		}

		internal static object GetEventPlaceText(object familyEvent)
		{
			return ((FamilyRecords.Event)familyEvent).Place;
		}

		internal static object FormatPlaceText(object place)
		{
			return FormatPlace(place);
		}

		internal static void SetPlaceDescription(object place, object value)
		{
			((Place)place).Description = (string)value;
		}

		/// <summary>
		/// Returns the flag set by SetDeceased; CreatePerson fills the death data when it is true.
		/// </summary>
		internal static bool HasPrimaryName(object individual)
		{
			return ((FamilyRecords.Person2)individual).GetIsLiving();
		}

		internal static object GetPersonDeath(object person)
		{
			return ((Person)person).Death;
		}

		internal static object GetFactPlace(object fact)
		{
			return ((Fact)fact).PlaceDetails;
		}

		internal static object GetPersonFacts(object person)
		{
			return ((Person)person).Facts;
		}

		/// <summary>
		/// Reads a global format option; when set, CreatePerson moves the first non-blank note into
		/// the person's story.
		/// </summary>
		internal static bool IsSourceLoaded()
		{
			return FormatOptions.GetBlobFlag();
		}

		internal static object GetPersonNotes(object person)
		{
			return ((Person)person).Notes;
		}

		internal static object GetNoteTextValue(object note)
		{
			return ((FlatNote)note).Text;
		}

		internal static object GetPersonStory(object person)
		{
			return ((Person)person).Story;
		}

		internal static void SetNoteText(object note, object value)
		{
			((FlatNote)note).Text = (string)value;
		}

		internal static object GetStoryImport(object story)
		{
			return ((Story)story).Import;
		}

		internal static void SetNoteFormat(object note, object value)
		{
			((FlatNote)note).Format = (string)value;
		}

		/// <summary>
		/// Returns whether the note was in the collection before removal is requested.
		/// </summary>
		internal static bool RemoveNote(object notes, object note)
		{
			bool found = ((NoteCollection)notes).Notes.Contains((Note)note);
			((NoteCollection)notes).Remove((Note)note);
			return found;
		}

		internal static object GetIndividualIdentifier(object individual)
		{
			return ((FamilyRecords.Person2)individual).GetPrimaryName();
		}

		internal static void SetUniqueIdValue(object uniqueId, object value)
		{
			((CustomUniqueId)uniqueId).Id = (string)value;
		}

		internal static void SetUniqueIdKind(object uniqueId, IdKind value)
		{
			((CustomUniqueId)uniqueId).Kind = value;
		}

		internal static void SetUniqueIdType(object uniqueId, object value)
		{
			((CustomUniqueId)uniqueId).Type = (string)value;
		}

		internal static object GetDateText(object date)
		{
			return ((FamilyRecords.Date)date).GetText();
		}

		internal static void SetStartMonth(object date, int value)
		{
			((CustomDate)date).StartMonth = value;
		}

		internal static void SetEndMonth(object date, int value)
		{
			((CustomDate)date).EndMonth = value;
		}

		internal static void SetDateDescriptor(object date, DateDescriptor value)
		{
			((CustomDate)date).DateDescriptor = value;
		}

		internal static object ConvertToText(object date)
		{
			return DateFormatter.FormatDate(date);
		}

		internal static object GetAddressDetails(object address)
		{
			return ((FamilyRecords.Address)address).Details;
		}

		internal static object GetAddressLine1(object address)
		{
			return ((FamilyRecords.Address)address).Address1;
		}

		internal static object GetAddressLine2(object address)
		{
			return ((FamilyRecords.Address)address).Address2;
		}

		internal static object GetAddressCity(object address)
		{
			return ((FamilyRecords.Address)address).GetCity();
		}

		internal static object GetAddressRegion(object address)
		{
			return ((FamilyRecords.Address)address).GetRegion();
		}

		/// <summary>
		/// Returns the postal code; ConvertAddress lists it before the country returned by
		/// GetAddressPostalCode.
		/// </summary>
		internal static object GetAddressCountry(object address)
		{
			return ((FamilyRecords.Address)address).GetPostalCode();
		}

		internal static object GetAddressPostalCode(object address)
		{
			return ((FamilyRecords.Address)address).GetCountry();
		}

		internal static object GetAddressPhone(object address)
		{
			return ((FamilyRecords.Address)address).Phone;
		}

		internal static void SetPhoneText(object address, object value)
		{
			((Address)address).Phone = (string)value;
		}

		internal static int CompareText(object first, object second, StringComparison comparison)
		{
			return string.Compare((string)first, (string)second, comparison);
		}

		internal static object SplitText(object text, object separators)
		{
			return ((string)text).Split((char[])separators);
		}

		internal static object TrimText(object text)
		{
			return ((string)text).Trim();
		}

		internal static object ConcatThreeText(object first, object second, object third)
		{
			return string.Concat((string)first, (string)second, (string)third);
		}

		internal static object ReplaceChars(object text, char oldChar, char newChar)
		{
			return ((string)text).Replace(oldChar, newChar);
		}

		/// <summary>
		/// Collapses whitespace through StringHelpers; CleanNoteText calls it after backslashes
		/// become newlines.
		/// </summary>
		internal static object ToPlainText(object text)
		{
			return StringHelpers.CollapseWhitespace((string)text);
		}

		internal static void ClearTextCache(object map)
		{
			((Dictionary<string, string>)map).Clear();
		}

		internal static void ClearIndividuals(object map)
		{
			((Dictionary<string, FamilyRecords.Person2>)map).Clear();
		}

		internal static void ClearFamilies(object map)
		{
			((Dictionary<string, FamilyRecords.Family2>)map).Clear();
		}

		internal static void ResetFileState()
		{
			ResetImportState();
		}

		/// <summary>
		/// Runs the bootstrapper; both constructors call it before any import state is used.
		/// </summary>
		internal static void InitializeLibrary()
		{
			Bootstrapper.cwdq();
		}
	}
}
