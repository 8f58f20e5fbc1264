/*
 * Builds the parts of a GEDCOM individual, family, citation or media record from the lines below
 * the importer's current line. Each reader notes the current line's level and pulls following
 * lines with ReadNextRecord. It stops at the first line that IsLevelAtOrBelow reports against that
 * level, or at the top level. A child line whose tag the TagSchema table for that level knows
 * fills the object being built, and any other child line goes to ReadRecords. Readers nest
 * (ReadEvent calls ReadNote, ReadCitation, ReadPhone and ReadAddress, and ReadNote and
 * ReadCitation call each other), and all of them move the same shared current-line state.
 */
using System.Collections.Generic;
using System.Linq;

using Gedcom.Schema;
using Gedcom3;
using Localization;
using Localization3;

namespace Contacts {
	internal partial class GedcomImporter : Core.GedcomImporter<LocalizedTagParser> {
		/// <summary>
		/// Main name parts go into one Name, which is added to the person's Names after the loop;
		/// married, also-known-as, maiden and religious sub-lines each add their own Name at once,
		/// so for a name with one married sub-line Names gets the married name first and the main
		/// name second.
		/// </summary>
		internal static void ReadName(object person) {
			byte? level = GetCurrentRecord().Level;
			GedcomTree.Name name = new GedcomTree.Name();
			// The line's own value is stored before any sub-line is read, because reading moves
			// the current record away from it.
			SetPersonNames(name, GetImportErrors());

			while (HasMoreLines() && !GetIsTopLevel()) {
				ReadNextRecord();
				// A line at or below the starting level belongs to a sibling or parent, so the
				// loop ends here and the main name is still added below.
				if (IsLevelAtOrBelow(level)) {
					break;
				}

				TagSchema.TagEntry<TagSchema.NameComponentTag> entry;
				// Tags missing from the name-component table at this level go to ReadRecords
				// rather than into the switch.
				if (!HasMatchingLevel(TagSchema.GetNameComponentEntries(), level, out entry)) {
					ReadRecords();
					continue;
				}

				switch (entry.GetEntryValue()) {

				case TagSchema.NameComponentTag.Prefix:
					name.Prefix = (string)GetImportErrors();
					break;

				case TagSchema.NameComponentTag.Given:
					SetGivenNames(name, GetImportErrors());
					break;

				case TagSchema.NameComponentTag.Nickname:
					SetNickname(name, GetImportErrors());
					break;

				case TagSchema.NameComponentTag.Surname:
					SetPersonSurname(name, GetImportErrors());
					break;

				case TagSchema.NameComponentTag.SurnamePrefix:
					name.SurnamePrefix = (string)GetImportErrors();
					break;

				case TagSchema.NameComponentTag.Suffix:
					SetSuffix(name, GetImportErrors());
					break;

				case TagSchema.NameComponentTag.MarriedName: {
					// This extra Name is marked preferred and carries only a surname and a type
					// value, not the given names read into the main name.
					GedcomTree.Name married = new GedcomTree.Name();
					married.SetIsPreferred(true);
					SetPersonSurname(married, GetImportErrors());
					GedcomTree.GedcomValue marriedType = new GedcomTree.GedcomValue();
					marriedType.SetValue(StringTable.cwao(39162));
					SetNameType(married, marriedType);
					((GedcomTree.Individual)person).Names.Add(married);
					break;
				}

				case TagSchema.NameComponentTag.AlsoKnownAs: {
					GedcomTree.Name alias = new GedcomTree.Name();
					alias.SetIsPreferred(true);
					SetPersonSurname(alias, ReadValue());
					GedcomTree.GedcomValue aliasType = new GedcomTree.GedcomValue();
					SetDateFormat(aliasType, ConvertToObject(44694));
					SetNameType(alias, aliasType);
					((GedcomTree.Individual)person).Names.Add(alias);
					break;
				}

				case TagSchema.NameComponentTag.MaidenName: {
					GedcomTree.Name maiden = new GedcomTree.Name();
					// Maiden and religious names go through SetNameIsPrimary, while married and
					// also-known-as names use SetIsPreferred.
					SetNameIsPrimary(maiden, true);
					SetPersonSurname(maiden, GetImportErrors());
					GedcomTree.GedcomValue maidenType = new GedcomTree.GedcomValue();
					SetDateFormat(maidenType, ConvertToObject(45018));
					SetNameType(maiden, maidenType);
					((GedcomTree.Individual)person).Names.Add(maiden);
					break;
				}

				case TagSchema.NameComponentTag.ReligiousName: {
					GedcomTree.Name religious = new GedcomTree.Name();
					SetNameIsPrimary(religious, true);
					SetPersonSurname(religious, ReadValue());
					GedcomTree.GedcomValue religiousType = new GedcomTree.GedcomValue();
					SetDateFormat(religiousType, ConvertToObject(45040));
					SetNameType(religious, religiousType);
					((GedcomTree.Individual)person).Names.Add(religious);
					break;
				}

				case TagSchema.NameComponentTag.Source:
					// CreateFamilyNode's result is cast to Citation2, so any other object type
					// throws InvalidCastException here.
					name.Citations.Add((GedcomTree.Citation2)CreateFamilyNode());
					break;

				case TagSchema.NameComponentTag.Note:
					name.Notes.Add(ReadNote());
					break;

				// An ignored tag stores nothing and does not call ReadRecords.
				case TagSchema.NameComponentTag.Ignored:
					break;

				default:
					ReadRecords();
					break;
				}
			}

			((GedcomTree.Individual)person).Names.Add(name);
		}

		/// <summary>
		/// Only an agency sub-line is kept, as the record's responsible agency, and a later agency
		/// line overwrites an earlier one. Return is used because nothing follows the loop.
		/// </summary>
		internal static void ReadAttributes(object record) {
			byte? level = GetCurrentRecord().Level;

			while (HasMoreLines() && !GetIsTopLevel()) {
				ReadNextRecord();
				if (IsLevelAtOrBelow(level)) {
					return;
				}

				TagSchema.TagEntry<TagSchema.AgencyTag> entry;
				if (HasMatchingLevel(TagSchema.GetAgencyEntries(), level, out entry)
				&& entry.GetEntryValue() == TagSchema.AgencyTag.Agency) {
					SetResponsibleAgency(record, GetImportErrors());
				}
				else {
					ReadRecords();
				}
			}
		}

		/// <summary>
		/// The repository id comes from the current line, and each call-number sub-line is appended
		/// in file order, with duplicates kept.
		/// </summary>
		internal static GedcomTree.RepositoryCitation ReadRepositoryCitation() {
			byte? level = GetCurrentRecord().Level;
			GedcomTree.RepositoryCitation citation = new GedcomTree.RepositoryCitation();
			SetRepositoryId2(citation, GetCurrentLine());

			while (HasMoreLines() && !GetIsTopLevel()) {
				ReadNextRecord();
				if (IsLevelAtOrBelow(level)) {
					break;
				}

				TagSchema.TagEntry<TagSchema.CallNumberTag> entry;
				if (HasMatchingLevel(TagSchema.GetCallNumberEntries(), level, out entry)
				&& entry.GetEntryValue() == TagSchema.CallNumberTag.CallNumber) {
					string callNumber = ReadValue();
					citation.GetCallNumbers().Add(callNumber);
				}
				else {
					ReadRecords();
				}
			}

			return citation;
		}

		/// <summary>
		/// Looks up sub-lines in the address table, keyed by SourceField. Each non-blank Value line
		/// overwrites the result, so the last one wins. Blank Value lines leave the previous
		/// result, and with no Value line string.Empty is returned.
		/// </summary>
		internal static string ReadTagValue() {
			byte? level = GetCurrentRecord().Level;
			string result = string.Empty;

			while (HasMoreLines() && !GetIsTopLevel()) {
				ReadNextRecord();
				if (IsLevelAtOrBelow(level)) {
					break;
				}

				TagSchema.TagEntry<TagSchema.SourceField> entry;
				if (!HasMatchingLevel(TagSchema.GetAddressEntries(), level, out entry)) {
					ReadRecords();
					continue;
				}

				TagSchema.SourceField field = entry.GetEntryValue();
				if (field == TagSchema.SourceField.Ignored) {
					continue;
				}
				if (field != TagSchema.SourceField.Value) {
					ReadRecords();
					continue;
				}

				string text = (string)GetImportState();
				if (!string.IsNullOrWhiteSpace(text)) {
					// The text is cut at ':' and only the last piece, or null from LastOrDefault
					// when there is none, is formatted with the invariant culture.
					result = (string)FormatText(GetInvariantCulture(), ConvertToObject(45854), ((IEnumerable<string>)SplitLine(text, new char[] { ':' })).LastOrDefault());
				}
			}

			return result;
		}

		/// <summary>
		/// Reads no sub-lines: the child link takes only the current line, and any lines below are
		/// left for the caller's loop.
		/// </summary>
		internal static GedcomTree.ChildLink ReadHeader() {
			GedcomTree.ChildLink link = new GedcomTree.ChildLink();
			SetChild(link, GetCurrentLine());
			return link;
		}

		/// <summary>
		/// Appends to the caller's list without clearing it, so identifiers from several calls
		/// accumulate in file order.
		/// </summary>
		internal static void ReadIdentifiers(List<string> identifiers) {
			byte? level = GetCurrentRecord().Level;

			while (HasMoreLines() && !GetIsTopLevel()) {
				ReadNextRecord();
				if (IsLevelAtOrBelow(level)) {
					break;
				}

				TagSchema.TagEntry<TagSchema.IdentifierKind> entry;
				if (HasMatchingLevel(TagSchema.GetPlaceEntries(), level, out entry)
				&& entry.GetEntryValue() == TagSchema.IdentifierKind.Identifier) {
					string identifier = ReadFullValue();
					identifiers.Add(identifier);
				}
				else {
					ReadRecords();
				}
			}
		}

		internal static void ReadLinks(object record) {
			byte? level = GetCurrentRecord().Level;
			// The value is split on spaces into positional fields: for six pieces a through f,
			// role is a, note b, reference c, format d, language e and date f.
			string[] parts = (string[])SplitLine(GetImportState(), new char[] { ' ' });
			// With fewer than five pieces no link is added and the sub-lines are not read here.
			if (parts.Length < 5) {
				return;
			}

			GedcomTree.Link2 link = new GedcomTree.Link2();
			SetFactValue(link, GetFileId(record));
			link.SetRole(parts[0]);
			SetFactNote(link, parts[1]);
			link.SetReference(parts[2]);
			link.SetFormat(parts[3]);
			link.SetLanguage(parts[4]);
			// The date is optional, and pieces beyond the sixth are not used.
			if (parts.Length > 5) {
				SetFactDate(link, parts[5]);
			}

			while (HasMoreLines() && !GetIsTopLevel()) {
				ReadNextRecord();
				if (IsLevelAtOrBelow(level)) {
					break;
				}

				TagSchema.TagEntry<TagSchema.LinkField> entry;
				if (!HasMatchingLevel(TagSchema.GetDateEntries(), level, out entry)) {
					ReadRecords();
					continue;
				}

				TagSchema.LinkField field = entry.GetEntryValue();
				// An Id sub-line sets the link id, ignored tags are skipped, and every other known
				// tag goes to ReadRecords.
				if (field == TagSchema.LinkField.Id) {
					link.Id = (string)GetImportErrors();
				}
				else if (field != TagSchema.LinkField.Ignored) {
					ReadRecords();
				}
			}

			((GedcomTree.MultimediaRecord)record).Links.Add(link);
		}

		/// <summary>
		/// Each Text sub-line becomes a new Note on the citation data, and a Date sub-line is read
		/// into the citation data's existing Date object.
		/// </summary>
		internal static void ReadNotes(object citation) {
			byte? level = GetCurrentRecord().Level;

			while (HasMoreLines() && !GetIsTopLevel()) {
				ReadNextRecord();
				if (IsLevelAtOrBelow(level)) {
					break;
				}

				TagSchema.TagEntry<TagSchema.TextDateTag> entry;
				if (!HasMatchingLevel(TagSchema.GetTextDateEntries(), level, out entry)) {
					ReadRecords();
					continue;
				}

				switch (entry.GetEntryValue()) {

				case TagSchema.TextDateTag.Text:
					GedcomTree.Note note = new GedcomTree.Note() { Text = (string)GetImportState() };
					((GedcomTree.CitationData)citation).GetNotes().Add(note);
					break;

				case TagSchema.TextDateTag.Date:
					ReadDate(((GedcomTree.CitationData)citation).Date);
					break;

				case TagSchema.TextDateTag.Ignored:
					break;

				default:
					ReadRecords();
					break;
				}
			}
		}

		/// <summary>
		/// Checks run in order and stop at the first hit. A family with no facts or notes but a
		/// child count of 0 still returns true, because only HasValue is tested, not the count.
		/// </summary>
		internal static bool HasRecords(object record) {
			GedcomTree.Family2 family = (GedcomTree.Family2)record;

			if (family.Facts.Any()) {
				return true;
			}
			if (family.Notes.Any()) {
				return true;
			}
			if (!IsBlank(GetDateOriginal(ExtractChildren(family)))) {
				return true;
			}
			if (family.GetChildCount().HasValue) {
				return true;
			}

			return family.Citations.Any();
		}

		/// <summary>
		/// Reads the lines below the current one, up to the next line at or above its level:
		/// each line whose tag the table knows at that level goes to <paramref name="read"/>,
		/// the others are passed over.
		/// </summary>
		private static void ReadSubLines<TTag>(byte? level, Dictionary<string, TagSchema.TagEntry<TTag>> entries, System.Action<TTag> read)
		{
			while (HasMoreLines() && !GetIsTopLevel())
			{
				ReadNextRecord();
				if (IsLevelAtOrBelow(level))
					break;

				TagSchema.TagEntry<TTag> entry;
				// The callback runs while the matched line is current, so it can read that line's
				// value and may itself call another reader.
				if (HasMatchingLevel(entries, level, out entry))
					read(entry.GetEntryValue());
				else
					ReadRecords();
			}
		}

		/// <summary>
		/// Reads a note line. A pointer line gives a note that only names the shared note; an
		/// inline note takes its text and the source citations below it.
		/// </summary>
		private static GedcomTree.Note ReadNote()
		{
			byte? level = GetCurrentRecord().Level;
			GedcomTree.Note note = new GedcomTree.Note();
			// A pointer note returns at once, without reading any sub-lines.
			if (GetCurrentRecord().GetIsEnabled())
			{
				SetNoteRecordId(note, ReadCurrentName());
				return note;
			}

			SetNoteRecordText(note, GetImportState());
			// Only Source sub-lines are kept, each through ReadCitation, which may in turn call
			// ReadNote for its own notes.
			ReadSubLines(level, TagSchema.GetEventSourceEntries(), tag =>
			{
				if (tag == TagSchema.EventSourceTag.Source)
					note.Citations.Add(ReadCitation());
				else
					ReadRecords();
			});

			return note;
		}

		/// <summary>
		/// Reads an event or attribute line with its sub-lines. A blank tag means the event is
		/// named by the line's own tag; a blank type is kept as an empty string.
		/// </summary>
		private static GedcomTree.Event ReadEvent(bool isFamily, object tag, object tagType)
		{
			byte? level = GetCurrentRecord().Level;
			GedcomTree.Event result = new GedcomTree.Event();
			// The tag and tag type are set before sub-lines are read, because GetCurrentRecord
			// changes once reading starts.
			result.Tag = IsBlank(tag) ? GetCurrentRecord().Tag : (string)tag;
			SetEventTagType(result, IsBlank(tagType) ? string.Empty : tagType);
			SetEventIsFamily(result, isFamily);
			string value = (string)GetImportState();
			// A blank value leaves the event value unset instead of storing an empty string.
			if (!IsBlank(value))
				SetEventValue(result, value);

			ReadSubLines(level, TagSchema.GetEventEntries(), tag =>
			{
				switch (tag)
				{
					case TagSchema.EventTag.Type:
						SetEventType(result, GetImportErrors());
						break;
					case TagSchema.EventTag.Cause:
						SetEventCause(result, GetImportErrors());
						break;
					case TagSchema.EventTag.Date:
						ReadDate(GetEventDate(result));
						break;
					case TagSchema.EventTag.Place:
						SetEventPlace(result, GetImportErrors());
						break;
					case TagSchema.EventTag.Note:
						result.Notes.Add(ReadNote());
						break;
					case TagSchema.EventTag.Source:
						result.Citations.Add(ReadCitation());
						break;
					// The age at the event is kept for individual events only.
					case TagSchema.EventTag.Age:
						if (isFamily)
							ReadRecords();
						else
							ReadGedcomValue(result.Age);
						break;
					// The address is written into the event's existing address object rather than
					// a new one.
					case TagSchema.EventTag.Address:
						ReadAddress(GetEventAddress(result));
						break;
					case TagSchema.EventTag.Phone:
						// A phone goes through ReadPhone so its type sub-line is read too, while
						// fax, website and email are stored as plain values.
						result.GetPhones().Add(ReadPhone());
						break;
					case TagSchema.EventTag.Fax:
						result.GetFaxes().Add(ReadValue());
						break;
					case TagSchema.EventTag.Website:
						result.GetWebsites().Add(ReadValue());
						break;
					case TagSchema.EventTag.Email:
						result.GetEmails().Add(ReadValue());
						break;
					default:
						ReadRecords();
						break;
				}
			});

			return result;
		}

		/// <summary>
		/// Reads a source citation. A pointer line cites a source record; an inline citation
		/// gets a source of its own, made from the line's text under a new id.
		/// </summary>
		private static GedcomTree.Citation2 ReadCitation()
		{
			byte? level = GetCurrentRecord().Level;
			// The pointer flag is captured before any sub-line is read, since ReadSubLines moves
			// the current record.
			bool isPointer = GetCurrentRecord().GetIsEnabled();
			GedcomTree.Citation2 citation = new GedcomTree.Citation2();
			GedcomTree.Source2 source = null;
			if (isPointer)
			{
				SetMediaId(citation, ReadCurrentName());
			}
			else
			{
				source = new GedcomTree.Source2();
				// The new source gets a fresh GUID string id, and the citation's media id points
				// to it.
				SetSourceId(source, AppEnvironment.GuidEncoder.NewGuidString());
				SetMediaId(citation, source.Id);
				source.Title = (string)GetImportState();
			}

			// Pointer and inline citations use different tables, and only inline ones take Text
			// lines, which become notes on the citation's data.
			if (isPointer)
			{
				ReadSubLines(level, TagSchema.GetCitationEntries(), tag =>
				{
					switch (tag)
					{
						case TagSchema.CitationTag.Page:
							citation.Page = (string)GetImportErrors();
							break;
						case TagSchema.CitationTag.Note:
							citation.Notes.Add(ReadNote());
							break;
						case TagSchema.CitationTag.Quality:
							ReadGedcomValue(GetMediaQuality(citation));
							break;
						default:
							ReadRecords();
							break;
					}
				});
			}
			else
			{
				ReadSubLines(level, TagSchema.GetCitationDataEntries(), tag =>
				{
					switch (tag)
					{
						case TagSchema.CitationDataTag.Text:
							((GedcomTree.CitationData)GetMediaData(citation)).GetNotes().Add(new GedcomTree.Note() { Text = (string)GetImportState() });
							break;
						case TagSchema.CitationDataTag.Note:
							citation.Notes.Add(ReadNote());
							break;
						case TagSchema.CitationDataTag.Quality:
							ReadGedcomValue(GetMediaQuality(citation));
							break;
						case TagSchema.CitationDataTag.Page:
							citation.Page = (string)GetImportErrors();
							break;
						default:
							ReadRecords();
							break;
					}
				});
			}

			// The inline source is stored once all its lines are read.
			if (source != null)
				sourceRecords.Add(source.Id, source);
			return citation;
		}

		/// <summary>
		/// Reads a reference or unique-id line: the value is the id, the kind passed in names
		/// the link, and a type sub-line gives its type.
		/// </summary>
		private static GedcomTree.Association2 ReadLink(object kind)
		{
			byte? level = GetCurrentRecord().Level;
			GedcomTree.Association2 link = new GedcomTree.Association2();
			// The id comes from the line's value. The type starts as the kind, and each Type
			// sub-line overwrites it, so the last one wins.
			SetCitationId(link, GetImportErrors());
			SetCitationKind(link, kind);
			link.Type = (string)kind;
			ReadSubLines(level, TagSchema.GetTypeEntries(), tag =>
			{
				if (tag == TagSchema.TypeTag.Type)
					link.Type = (string)GetImportErrors();
				else
					ReadRecords();
			});

			return link;
		}

		/// <summary>
		/// Whether a restriction line sets its record private: its value, trimmed and in upper
		/// case, is one of the restriction labels the GEDCOM 5 reader accepts.
		/// </summary>
		private static bool HasRestrictionTag()
		{
			string data = GetCurrentData();
			// Trimming and upper-casing first means case and surrounding spaces do not affect the
			// match.
			string value = data == null ? null : StringExtensions.StringHelpers.TrimUpper(data);
			return value == StringTable.GetString(38596)
				|| value == StringTable.GetString(43594)
				|| value == StringTable.GetString(43604);
		}

		/// <summary>
		/// Reads a phone line and the type below it.
		/// </summary>
		private static GedcomTree.Phone ReadPhone()
		{
			byte? level = GetCurrentRecord().Level;
			GedcomTree.Phone phone = new GedcomTree.Phone();
			// The number comes from the line's value, and a later Type sub-line overwrites an
			// earlier one.
			SetPhoneNumber(phone, GetImportErrors());
			ReadSubLines(level, TagSchema.GetTypeEntries(), tag =>
			{
				if (tag == TagSchema.TypeTag.Type)
					SetPhoneType(phone, GetImportErrors());
				else
					ReadRecords();
			});

			return phone;
		}

		/// <summary>
		/// Reads an address line into the given address: its text, continuation lines included,
		/// is the first address line. The tag schema has no table for the address parts, so
		/// the lines below it are passed over.
		/// </summary>
		private static void ReadAddress(object address)
		{
			byte? level = GetCurrentRecord().Level;
			// Every sub-line goes straight to ReadRecords without a table lookup, so only the
			// first address line is filled.
			SetAddressLine1(address, GetImportState());
			while (HasMoreLines() && !GetIsTopLevel())
			{
				ReadNextRecord();
				if (IsLevelAtOrBelow(level))
					break;

				ReadRecords();
			}
		}
	}
}
