/*
 * Reads two kinds of top-level record from a leveled line stream: family records into familiesById
 * and shared note records into sharedNotesById. Each reader notes the level of the line it starts
 * on. It then pulls lines with ReadNextRecord until a line at that level or shallower appears, the
 * input runs out, or HasActiveContext reports true. Each line is dispatched by tag kind to a
 * helper that reads it and adds the result to the object being built, and lines whose tags are not
 * in range are skipped. The object is stored in its dictionary only after the loop ends, so it is
 * registered even when the loop stops early.
 */
using System;
using System.Collections.Generic;

using Core;
using Core.Contexts;
using static Gedcom2.Gedcom5;
using Graph;
using Localization3;

namespace FamilyTreeExport
{
    internal partial class RecordReader : GedcomImporter<SpacedTextParser>
    {
        private static void ReadFamilyRecord()
        {
            // Level is nullable: if it or a later line's level is null, the lifted <= comparison
            // below is false, and that line does not end the record.
            byte? startLevel = GetCurrentRecord().Level;
            Family2 value = new Family2();
            // The id is chosen against the family dictionary before any sublines are read, and the
            // same key is used when the family is stored at the end.
            value.Id = GetUniqueKeyOrDefault<Family2>(familiesById);
            // HasActiveContext becoming true ends this record early, even though deeper lines may
            // remain.
            while (HasPendingItems() && !HasActiveContext())
            {
                ReadNextRecord();
                // A line at or above the record's own level, such as a level-0 line after a
                // level-0 family, starts the next record, so reading stops.
                if (GetCurrentRecord().Level <= startLevel)
                {
                    break;
                }
                Dictionary<string, TagTables.TagDefinition<TagTables.RecordTag>> tags = TagTables.RecordTags;
                TagTables.TagDefinition<TagTables.RecordTag> definition;
                // Tags that are unknown or not valid at this depth relative to startLevel are
                // skipped by advancing the cursor, not treated as errors.
                if (!IsInRangeForCurrentLevel(tags, startLevel, out definition))
                {
                    AdvanceCursor();
                    continue;
                }
                switch (definition.Kind)
                {
                    case TagTables.RecordTag.Reference:
                        // Reference, RecordNumber and UniqueId all add to the same object-link
                        // list; only the label passed to the link reader differs.
                        value.GetObjectLinks().Add((ObjectLink)RunReadObjectLink(StringTable.GetString(43368)));
                        break;
                    case TagTables.RecordTag.Privacy:
                        WriteRole(GetFamilyUnitLabel(value));
                        break;
                    case TagTables.RecordTag.Restriction:
                        SetFamilyIsPrivate(value, ReadPrivacyFlag());
                        break;
                    case TagTables.RecordTag.Locked:
                        SetFamilyIsReadOnly(value, RunReadPrivacyFlag());
                        break;
                    case TagTables.RecordTag.Husband:
                        value.Husband = (string)ReadTitle();
                        break;
                    case TagTables.RecordTag.Wife:
                        value.Wife = ReadCurrentName();
                        break;
                    case TagTables.RecordTag.Child:
                        value.GetChildLinks().Add((ChildLink)RunReadChildLink());
                        break;
                    case TagTables.RecordTag.Event:
                        // Events and ordinances get the wrapper tag from the matched definition,
                        // so one reader serves several tags.
                        value.Facts.Add((Event)RunReadEvent(true, GetWrapperTag(definition), GetWrapperValue(definition)));
                        break;
                    case TagTables.RecordTag.Ordinance:
                        value.GetOrdinances().Add((Ordinance)RunReadOrdinance(true, GetWrapperTag(definition)));
                        break;
                    case TagTables.RecordTag.Submitter:
                        RunReadChangeRecord(GetFamilyUnitKey(value));
                        break;
                    case TagTables.RecordTag.Source:
                        value.Citations.Add(ReadCitation());
                        break;
                    case TagTables.RecordTag.Note:
                        value.Notes.Add((Note)RunReadNote());
                        break;
                    case TagTables.RecordTag.Multimedia:
                        value.Multimedia.Add(ReadMultimediaLink());
                        break;
                    case TagTables.RecordTag.RecordNumber:
                        value.GetObjectLinks().Add((ObjectLink)RunReadObjectLink(StringTable.GetString(43326)));
                        break;
                    case TagTables.RecordTag.UniqueId:
                        value.GetObjectLinks().Add(ReadObjectLink(CreateFromIndex(38608)));
                        break;
                    case TagTables.RecordTag.EventName:
                        value.GetEventNames().Add((string)GetHierarchyName(GetCurrentRecord()));
                        break;
                    case TagTables.RecordTag.ChildCount:
                        // ChildCount is read two ways: when the media source of the current
                        // context's source reference equals a fixed string-table entry, the line
                        // becomes an event with the Nchi label; otherwise it is parsed as an
                        // integer for SetMarriageYear.
                        if (AreStringsEqual(GetMediaSource(GetSourceReference(currentContext)), StringTable.GetString(43438)))
                        {
                            value.Facts.Add(ReadEvent(true, CreateFromIndex(38584), GetNchiLabel()));
                        }
                        else
                        {
                            value.SetMarriageYear(ParseIntegerValue());
                        }
                        break;
                    case TagTables.RecordTag.NotMarried:
                        // The tag's presence alone sets the flag; no value is read.
                        SetFamilyNotMarried(value, true);
                        break;
                    case TagTables.RecordTag.Married:
                        // The flag is stored negated, so a positive answer from RunReadPrivacyFlag marks
                        // the family as married.
                        SetFamilyNotMarried(value, !RunReadPrivacyFlag());
                        break;
                    case TagTables.RecordTag.Status:
                        SetFamilyStatus(value, ReadSimpleValue());
                        break;
                    case TagTables.RecordTag.Address:
                    {
                        // A fresh Address is filled in place by ReadAddress before it is added;
                        // the braces keep the local scoped to this case.
                        Address address = new Address();
                        ReadAddress(address);
                        value.GetAddresses().Add(address);
                        break;
                    }
                    case TagTables.RecordTag.Phone:
                        value.GetEventTypes().Add(ReadValue());
                        break;
                    case TagTables.RecordTag.Fax:
                        value.GetSourceNotes().Add(ReadValue());
                        break;
                    case TagTables.RecordTag.Email:
                        value.GetLabels().Add((string)ReadNextValue());
                        break;
                    case TagTables.RecordTag.Website:
                        value.GetPlaces().Add((string)ReadNextValue());
                        break;
                    // Tags found in the table but not handled above are skipped.
                    default:
                        AdvanceCursor();
                        break;
                }
            }
            // Indexer assignment replaces any family already stored under the same id instead of
            // throwing.
            familiesById[value.Id] = value;
        }

        private static void ReadNoteRecord()
        {
            byte? startLevel = GetCurrentRecord().Level;
            SharedNote value = new SharedNote();
            // The id comes from the shared-note dictionary, mirroring the family reader.
            SetNoteId(value, GetUniqueKeyOrDefault<SharedNote>(sharedNotesById));
            // The opening line's own data is the note's initial text; the continuation and
            // concatenation lines below extend it.
            SetNoteText(value, GetCurrentRecord().Data);
            while (HasPendingItems() && !HasActiveContext())
            {
                ReadNextRecord();
                if (GetCurrentRecord().Level <= startLevel)
                {
                    break;
                }
                Dictionary<string, TagTables.TagDefinition<TagTables.FamilyTag>> tags = TagTables.FamilyTags;
                TagTables.TagDefinition<TagTables.FamilyTag> definition;
                if (!IsInRangeForCurrentLevel(tags, startLevel, out definition))
                {
                    AdvanceCursor();
                    continue;
                }
                switch (definition.Kind)
                {
                    case TagTables.FamilyTag.Continuation:
                        // A continuation applies a string-table format string with invariant
                        // culture to the text so far and the next value.
                        SetNoteText(value, string.Format((IFormatProvider)GetInvariantCulture(), StringTable.GetString(38552), GetNoteText(value), GetDefaultStoreKey()));
                        break;
                    case TagTables.FamilyTag.Concatenation:
                        // A concatenation joins the next value directly onto the text, with no
                        // format string.
                        SetNoteText(value, JoinStrings(GetNoteText(value), GetDefaultStoreKey()));
                        break;
                    case TagTables.FamilyTag.Change:
                        // Change data is read against the value GetNoteFormatted returns for this
                        // note.
                        ReadChangeRecord(GetNoteFormatted(value));
                        break;
                    case TagTables.FamilyTag.RecordNumber:
                        value.GetObjectLinks().Add((ObjectLink)RunReadObjectLink(CreateFromIndex(43326)));
                        break;
                    case TagTables.FamilyTag.UniqueId:
                        value.GetObjectLinks().Add((ObjectLink)RunReadObjectLink(CreateFromIndex(38608)));
                        break;
                    case TagTables.FamilyTag.Reference:
                        value.GetObjectLinks().Add((ObjectLink)RunReadObjectLink(CreateFromIndex(43368)));
                        break;
                    case TagTables.FamilyTag.Source:
                        value.Citations.Add((SourceCitation)RunReadCitation());
                        break;
                    default:
                        // Unlike the family reader, unhandled tags here go to ReadRecords instead
                        // of a cursor advance.
                        ReadRecords();
                        break;
                }
            }
            // Stored under its id, replacing any earlier note with the same key.
            sharedNotesById[(string)GetNoteId(value)] = value;
        }
    }
}
