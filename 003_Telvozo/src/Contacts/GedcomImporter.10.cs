using Gedcom.Schema;
using Gedcom3;
using Localization;
using Localization3;

namespace Contacts
{
    internal partial class GedcomImporter : Core.GedcomImporter<LocalizedTagParser>
    {
        /// <summary>
        /// Reads a note line. A pointer line gives a note that only names the shared note; an
        /// inline note takes its text and the source citations below it.
        /// </summary>
        private static GedcomTree.Note ReadNote()
        {
            byte? level = GetCurrentRecord().Level;
            GedcomTree.Note note = new GedcomTree.Note();
            if (GetCurrentRecord().GetIsEnabled())
            {
                SetNoteRecordId(note, ReadCurrentName());
                return note;
            }

            SetNoteRecordText(note, GetImportState());
            while (IsImporting() && !IsEndOfFile())
            {
                StopImport();
                if (IsLevelAtOrBelow(level))
                    break;

                TagSchema.TagEntry<TagSchema.EventSourceTag> entry;
                if (!HasMatchingLevel(TagSchema.GetEventSourceEntries(), level, out entry))
                {
                    FlushImport();
                    continue;
                }

                if (entry.GetEntryValue() == TagSchema.EventSourceTag.Source)
                    note.Citations.Add(ReadCitation());
                else
                    FlushImport();
            }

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
            result.Tag = IsBlank(tag) ? GetCurrentRecord().Tag : (string)tag;
            SetEventTagType(result, IsBlank(tagType) ? string.Empty : tagType);
            SetEventIsFamily(result, isFamily);
            string value = (string)GetImportState();
            if (!IsBlank(value))
                SetEventValue(result, value);

            while (IsImporting() && !IsEndOfFile())
            {
                StopImport();
                if (IsLevelAtOrBelow(level))
                    break;

                TagSchema.TagEntry<TagSchema.EventTag> entry;
                if (!HasMatchingLevel(TagSchema.GetEventEntries(), level, out entry))
                {
                    FlushImport();
                    continue;
                }

                switch (entry.GetEntryValue())
                {
                    case TagSchema.EventTag.Type:
                        SetEventType(result, GetImportErrors());
                        break;
                    case TagSchema.EventTag.Cause:
                        SetEventCause(result, GetImportErrors());
                        break;
                    case TagSchema.EventTag.Date:
                        ReadFileRecord(GetEventDate(result));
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
                            FlushImport();
                        else
                            ImportFileHeader(result.Age);
                        break;
                    case TagSchema.EventTag.Address:
                        ReadAddress(GetEventAddress(result));
                        break;
                    case TagSchema.EventTag.Phone:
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
                        FlushImport();
                        break;
                }
            }

            return result;
        }

        /// <summary>
        /// Reads a source citation. A pointer line cites a source record; an inline citation
        /// gets a source of its own, made from the line's text under a new id.
        /// </summary>
        private static GedcomTree.Citation2 ReadCitation()
        {
            byte? level = GetCurrentRecord().Level;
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
                SetSourceId(source, AppEnvironment.GuidEncoder.NewGuidString());
                SetMediaId(citation, source.Id);
                source.Title = (string)GetImportState();
            }

            while (IsImporting() && !IsEndOfFile())
            {
                StopImport();
                if (IsLevelAtOrBelow(level))
                    break;

                if (isPointer)
                {
                    TagSchema.TagEntry<TagSchema.CitationTag> entry;
                    if (!HasMatchingLevel(TagSchema.GetCitationEntries(), level, out entry))
                    {
                        FlushImport();
                        continue;
                    }

                    switch (entry.GetEntryValue())
                    {
                        case TagSchema.CitationTag.Page:
                            citation.Page = (string)GetImportErrors();
                            break;
                        case TagSchema.CitationTag.Note:
                            citation.Notes.Add(ReadNote());
                            break;
                        case TagSchema.CitationTag.Quality:
                            ImportFileHeader(GetMediaQuality(citation));
                            break;
                        default:
                            FlushImport();
                            break;
                    }
                }
                else
                {
                    TagSchema.TagEntry<TagSchema.CitationDataTag> entry;
                    if (!HasMatchingLevel(TagSchema.GetCitationDataEntries(), level, out entry))
                    {
                        FlushImport();
                        continue;
                    }

                    switch (entry.GetEntryValue())
                    {
                        case TagSchema.CitationDataTag.Text:
                            ((GedcomTree.CitationData)GetMediaData(citation)).GetNotes().Add(new GedcomTree.Note() { Text = (string)GetImportState() });
                            break;
                        case TagSchema.CitationDataTag.Note:
                            citation.Notes.Add(ReadNote());
                            break;
                        case TagSchema.CitationDataTag.Quality:
                            ImportFileHeader(GetMediaQuality(citation));
                            break;
                        case TagSchema.CitationDataTag.Page:
                            citation.Page = (string)GetImportErrors();
                            break;
                        default:
                            FlushImport();
                            break;
                    }
                }
            }

            // The inline source is stored once all its lines are read.
            if (source != null)
                familiesByKey.Add(source.Id, source);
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
            SetCitationId(link, GetImportErrors());
            SetCitationKind(link, kind);
            link.Type = (string)kind;
            while (IsImporting() && !IsEndOfFile())
            {
                StopImport();
                if (IsLevelAtOrBelow(level))
                    break;

                TagSchema.TagEntry<TagSchema.TypeTag> entry;
                if (!HasMatchingLevel(TagSchema.GetTypeEntries(), level, out entry))
                {
                    FlushImport();
                    continue;
                }

                if (entry.GetEntryValue() == TagSchema.TypeTag.Type)
                    link.Type = (string)GetImportErrors();
                else
                    FlushImport();
            }

            return link;
        }

        /// <summary>
        /// Whether a restriction line sets its record private: its value, trimmed and in upper
        /// case, is one of the restriction labels the GEDCOM 5 reader accepts.
        /// </summary>
        private static bool HasRestrictionTag()
        {
            string data = GetCurrentData();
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
            SetPhoneNumber(phone, GetImportErrors());
            while (IsImporting() && !IsEndOfFile())
            {
                StopImport();
                if (IsLevelAtOrBelow(level))
                    break;

                TagSchema.TagEntry<TagSchema.TypeTag> entry;
                if (!HasMatchingLevel(TagSchema.GetTypeEntries(), level, out entry))
                {
                    FlushImport();
                    continue;
                }

                if (entry.GetEntryValue() == TagSchema.TypeTag.Type)
                    SetPhoneType(phone, GetImportErrors());
                else
                    FlushImport();
            }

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
            SetAddressLine1(address, GetImportState());
            while (IsImporting() && !IsEndOfFile())
            {
                StopImport();
                if (IsLevelAtOrBelow(level))
                    break;

                FlushImport();
            }
        }
    }
}
