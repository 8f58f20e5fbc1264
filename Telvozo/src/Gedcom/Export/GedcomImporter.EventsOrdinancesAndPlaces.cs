/*
 * Reads the nested sub-lines of an imported GEDCOM file into event, family event, ordinance and
 * place objects. Each builder first records the level of the line that opens its block, then
 * advances one line at a time. It stops when a line's level is at or below that opening level, or
 * when its loop condition fails. Each line's tag is looked up in a registry table for that kind of
 * block, and a switch fills the matching part of the object. Parser position is shared through
 * static helpers such as GetCurrentRecord, so a builder must be called while the opening line is
 * still the current record.
 */
using System;
using System.Windows;
using GedcomTags;
using Genealogy3;

namespace Gedcom.Export
{
    /// <summary>
    /// Reads event, date and place sub-records of an imported GEDCOM file.
    /// </summary>
    internal partial class GedcomImporter : Core.GedcomImporter<global::Core.Contexts.SpacedTextParser>
    {
        /// <summary>
        /// Reads an event record with its sub-records.
        /// </summary>
        /// <param name="isFamily">Is it family event</param>
        /// <returns>Event.</returns>
        private static GedcomFile.Event BuildEvent(bool isFamily)
        {
            // The opening line's level is captured before anything advances the reader, because
            // every later line is compared against it to find where this event's block ends.
            byte? level = GetCurrentRecord().Level;
            GedcomFile.Event ev = new GedcomFile.Event();
            SetEventTag(ev, GetCurrentRecord().Tag);
            ev.IsFamily = isFamily;
            string tag = ev.Tag;
            // Two tags carry a number on the opening line, which is parsed instead of being kept
            // as text.
            if (AreStringsEqual(tag, LookupByIndex(43462)) || tag == (string)LookupByIndex(43472))
            {
                ev.Number = ParseGedcomNumber();
            }
            else if (AreStringsEqual(tag, Localization3.StringTable.GetString(38572))
                || tag == (string)LookupByIndex(38584)
                || AreStringsEqual(tag, LookupByIndex(37314)))
            {
                // For these three tags, the whole value of the opening line, including any
                // continuation read by RunReadFullValue, becomes a note on the event.
                AddEventNote(ev, RunReadFullValue());
            }
            else
            {
                string value = (string)RunReadFullValue();
                // For other tags, the value is kept only if it is not blank and its upper-cased
                // form differs from the looked-up marker, so the marker is matched regardless of
                // letter case and is never stored as a note.
                if (!IsBlankString(value) && AreStringsDifferent(ToUpperText(value), LookupByIndex(38596)))
                {
                    AddEventNote(ev, value);
                }
            }

            // Each pass advances one line. The loop ends when input runs out, when HasNextItem
            // reports true, or when a line leaves this block.
            while (HasMoreLines() && !HasNextItem())
            {
                SkipCurrent();
                // A line at or below the opening level belongs to the enclosing structure, so the
                // event is returned as it stands.
                if (IsLevelAtOrBelow(level))
                {
                    return ev;
                }
                GedcomTagRegistry.EventDetailTag detail;
                // Tags missing from the event detail table for this level are logged and skipped,
                // and reading goes on with the next line.
                if (!TryGetCachedRecord(GedcomTagRegistry.GetEventDetailTags(), level, out detail))
                {
                    LogUnsupportedLine();
                    continue;
                }
                switch (detail)
                {
                    case GedcomTagRegistry.EventDetailTag.Type:
                        // Type, agency, religion and cause are set through setters, while notes,
                        // citations, media and associations below are appended, so repeated lines
                        // of those kinds are all kept.
                        SetEventType2(ev, ReadValue());
                        break;
                    case GedcomTagRegistry.EventDetailTag.Date:
                        // The event date and its sort date are read by the same routine, each into
                        // its own date object on the event.
                        RunReadGedcomDate(ev.Date);
                        break;
                    case GedcomTagRegistry.EventDetailTag.SortDate:
                        RunReadGedcomDate(GetEventSortDate(ev));
                        break;
                    case GedcomTagRegistry.EventDetailTag.Place:
                        // The event's place object is handed to ResetPlaceCache; ordinance facts
                        // use ApplyPlaceDetails for their place instead.
                        ResetPlaceCache(GetEventPlace(ev));
                        break;
                    case GedcomTagRegistry.EventDetailTag.ResponsibleAgency:
                        SetEventAgency(ev, GetCurrentValue());
                        break;
                    case GedcomTagRegistry.EventDetailTag.ReligiousAffiliation:
                        SetEventReligion(ev, GetCurrentValue());
                        break;
                    case GedcomTagRegistry.EventDetailTag.Cause:
                        SetEventCause(ev, GetCurrentValue());
                        break;
                    case GedcomTagRegistry.EventDetailTag.Note:
                        ev.Notes.Add((GedcomFile.Note)RunReadNote());
                        break;
                    case GedcomTagRegistry.EventDetailTag.MediaLink:
                        ReadLink(ev.Attribution);
                        break;
                    case GedcomTagRegistry.EventDetailTag.Source:
                        ev.Citations.Add((GedcomFile.Citation)RunReadCitation());
                        break;
                    case GedcomTagRegistry.EventDetailTag.Multimedia:
                        ev.Multimedia.Add((GedcomFile.MultimediaLink)RunReadMultimedia());
                        break;
                    case GedcomTagRegistry.EventDetailTag.Address:
                        ReadAddress(GetEventAddress(ev));
                        break;
                    case GedcomTagRegistry.EventDetailTag.Website:
                        // Website, phone, email and fax values are each added to a string list, so
                        // several lines of one kind are all kept.
                        ev.PartialTags.Add(ReadValue());
                        break;
                    case GedcomTagRegistry.EventDetailTag.Phone:
                        ev.NameTags.Add(ReadValue());
                        break;
                    case GedcomTagRegistry.EventDetailTag.Email:
                        ev.TitleTags.Add(ReadValue());
                        break;
                    case GedcomTagRegistry.EventDetailTag.Fax:
                        ev.PlacePartsTags.Add((string)GetCurrentValue());
                        break;
                    case GedcomTagRegistry.EventDetailTag.Age:
                        // An age line is accepted only on an individual event; on a family event
                        // it is logged as unsupported.
                        if (isFamily)
                        {
                            LogUnsupportedLine();
                        }
                        else
                        {
                            SaveTask(GetEventAge(ev));
                        }
                        break;
                    case GedcomTagRegistry.EventDetailTag.Husband:
                        // Husband and wife lines are accepted only on family events and are logged
                        // as unsupported on individual events.
                        if (isFamily)
                        {
                            ClearEventLinks(ev.Husband);
                        }
                        else
                        {
                            LogUnsupportedLine();
                        }
                        break;
                    case GedcomTagRegistry.EventDetailTag.Wife:
                        if (isFamily)
                        {
                            ClearEventLinks(GetEventNotes(ev));
                        }
                        else
                        {
                            LogUnsupportedLine();
                        }
                        break;
                    case GedcomTagRegistry.EventDetailTag.Child:
                        // A child line is valid only on an individual event, and even then only
                        // for three event tags; any other tag logs the line.
                        if (isFamily)
                        {
                            LogUnsupportedLine();
                        }
                        else
                        {
                            // The tag is read again from the event before the comparison instead
                            // of reusing the local value taken from the opening line.
                            tag = (string)GetEventTag(ev);
                            if (AreStringsEqual(tag, LookupByIndex(37236)) || AreStringsEqual(tag, LookupByIndex(39526)))
                            {
                                // For two of the event tags, the child line's link body is read
                                // into the event's family reference.
                                RunReadLinkBody(GetEventFamily(ev));
                            }
                            else if (AreStringsEqual(GetEventTag(ev), LookupByIndex(39584)))
                            {
                                ClearEventCitations(ev);
                            }
                            else
                            {
                                LogUnsupportedLine();
                            }
                        }
                        break;
                    case GedcomTagRegistry.EventDetailTag.Privacy:
                        WriteNumberPair(GetEventSources(ev));
                        break;
                    case GedcomTagRegistry.EventDetailTag.Association:
                        ev.Associations.Add((GedcomFile.Association)RunReadAssociation());
                        break;
                    case GedcomTagRegistry.EventDetailTag.Description:
                        ev.SourceReferences.Add((string)GetCurrentValue());
                        break;
                    default:
                        LogUnsupportedLine();
                        break;
                }
            }
            // Reached only when input runs out or the loop condition fails, so the event is
            // returned with whatever was read up to then.
            return ev;
        }

        /// <summary>
        /// Reads a family event record with its sub-records.
        /// </summary>
        /// <param name="isFamily">Is it family event</param>
        /// <returns>Family event record.</returns>
        private static GedcomFile.FamilyEventRecord BuildRecord(bool isFamily)
        {
            // The level is kept for the same block-end check as in BuildEvent.
            byte? level = GetCurrentRecord().Level;
            GedcomFile.FamilyEventRecord record = new GedcomFile.FamilyEventRecord();
            SetFamilyFlag(record, isFamily);
            // The family flag and status are set before any sub-line is read, so they are present
            // even when the block has no sub-lines.
            SaveStatus(GetFamilyType(record));

            // This loop stops on GetIsTopLevel, where BuildEvent and BuildFact stop on
            // HasNextItem.
            while (HasMoreLines() && !GetIsTopLevel())
            {
                ReadNextRecord();
                if (IsLevelAtOrBelow(level))
                {
                    return record;
                }
                GedcomTagRegistry.DateNoteTag detail;
                if (!TryGetCachedRecord(GedcomTagRegistry.GetDateNoteTags(), level, out detail))
                {
                    // When the tag is not in the date and note table, ReadRecords is called
                    // instead of logging the line. Only a recognised tag with no case below is
                    // logged.
                    ReadRecords();
                    continue;
                }
                switch (detail)
                {
                    case GedcomTagRegistry.DateNoteTag.Date:
                        // Only date, note, media link and source lines are handled for this record
                        // kind.
                        RunReadGedcomDate(GetFamilyDate(record));
                        break;
                    case GedcomTagRegistry.DateNoteTag.Note:
                        record.Notes.Add((GedcomFile.Note)RunReadNote());
                        break;
                    case GedcomTagRegistry.DateNoteTag.MediaLink:
                        ReadLink(record.Attribution);
                        break;
                    case GedcomTagRegistry.DateNoteTag.Source:
                        record.Citations.Add((GedcomFile.Citation)RunReadCitation());
                        break;
                    default:
                        LogUnsupportedLine();
                        break;
                }
            }
            return record;
        }

        /// <summary>
        /// Reads an ordinance event with its sub-records.
        /// </summary>
        /// <param name="isFamily">Is it family event</param>
        /// <returns>Ordinance event.</returns>
        private static GedcomFile.OrdinanceEvent BuildFact(bool isFamily)
        {
            // The ordinance's tag comes from the opening line and is set before the loop, because
            // the child case below compares against it.
            byte? level = GetCurrentRecord().Level;
            GedcomFile.OrdinanceEvent fact = new GedcomFile.OrdinanceEvent();
            SetPersonTag(fact, GetTaggedItemTag(GetCurrentRecord()));
            SetPersonFamilyFlag(fact, isFamily);

            // This loop checks CanAdvance rather than HasMoreLines, but otherwise follows the same
            // pattern as BuildEvent.
            while (CanAdvance() && !HasNextItem())
            {
                SkipCurrent();
                if (IsLevelAtOrBelow(level))
                {
                    return fact;
                }
                GedcomTagRegistry.EventTag detail;
                if (!TryGetCachedRecord(GedcomTagRegistry.GetEventTags(), level, out detail))
                {
                    LogUnsupportedLine();
                    continue;
                }
                switch (detail)
                {
                    case GedcomTagRegistry.EventTag.Date:
                        RunReadGedcomDate(GetPersonDate(fact));
                        break;
                    case GedcomTagRegistry.EventTag.Place:
                        // Unlike BuildEvent, the place line is parsed in full here, including its
                        // sub-lines, by ApplyPlaceDetails.
                        ApplyPlaceDetails(GetPersonPlace(fact));
                        break;
                    case GedcomTagRegistry.EventTag.Note:
                        // Notes are taken from ReadNote directly, while the other builders cast
                        // the result of RunReadNote.
                        fact.Notes.Add(ReadNote());
                        break;
                    case GedcomTagRegistry.EventTag.MediaLink:
                        ReadLink(fact.Attribution);
                        break;
                    case GedcomTagRegistry.EventTag.Source:
                        fact.Citations.Add((GedcomFile.Citation)RunReadCitation());
                        break;
                    case GedcomTagRegistry.EventTag.Child:
                        // A child line is read as a family link only when the ordinance tag
                        // matches one looked-up entry; under any other tag it is logged as
                        // unsupported.
                        if (AreStringsEqual(fact.Tag, LookupByIndex(43582)))
                        {
                            ReadLinkBody(GetPersonFamily(fact));
                        }
                        else
                        {
                            LogUnsupportedLine();
                        }
                        break;
                    case GedcomTagRegistry.EventTag.Temple:
                        SetPersonTemple(fact, GetCurrentValue());
                        break;
                    case GedcomTagRegistry.EventTag.DateStatus:
                        ClearPersonLinks(fact);
                        break;
                    default:
                        LogUnsupportedLine();
                        break;
                }
            }
            return fact;
        }

        /// <summary>
        /// Reads the details of a place.
        /// </summary>
        /// <param name="place">Place.</param>
        private static void ApplyPlaceDetails(object place)
        {
            // The place line's own value becomes the place name before its sub-lines are read.
            byte? level = GetCurrentRecord().Level;
            SetPlaceName2(place, GetCurrentValue());

            // The loop ends on a top-level line, when CanAdvance fails, or when a line's level is
            // at or below the place line.
            while (CanAdvance() && !GetIsTopLevel())
            {
                SkipCurrent();
                if (IsLevelAtOrBelow(level))
                {
                    return;
                }
                GedcomTagRegistry.MapTag detail;
                // Tags missing from the map table for this level are logged and skipped.
                if (!TryGetCachedRecord(GedcomTagRegistry.GetMapTags(), level, out detail))
                {
                    LogUnsupportedLine();
                    continue;
                }
                switch (detail)
                {
                    case GedcomTagRegistry.MapTag.Language:
                        ((GedcomFile.Place)place).Language = ReadValue();
                        break;
                    case GedcomTagRegistry.MapTag.Name:
                        ((GedcomFile.Place)place).ValueLanguageTag.Add((GedcomFile.PlaceName)RunReadPlaceName());
                        break;
                    case GedcomTagRegistry.MapTag.Text:
                        AddPlaceNote(place, ReadValue());
                        break;
                    case GedcomTagRegistry.MapTag.Reference:
                        ((GedcomFile.Place)place).BranchStatus.Add((GedcomFile.ReferenceRecord)RunReadEvent(LookupByIndex(57720)));
                        break;
                    case GedcomTagRegistry.MapTag.Map:
                        // The map line and its coordinates are read by ProcessPlaceLatitude, which
                        // works on the place object directly.
                        ProcessPlaceLatitude(place);
                        break;
                    case GedcomTagRegistry.MapTag.Note:
                        ((GedcomFile.Place)place).Notes.Add((GedcomFile.Note)RunReadNote());
                        break;
                    case GedcomTagRegistry.MapTag.MediaLink:
                        ReadLink(((GedcomFile.Place)place).Attribution);
                        break;
                    default:
                        // A recognised map tag with no case above goes to ReadRecords instead of
                        // being logged, which is the reverse of the handling of unknown tags
                        // above.
                        ReadRecords();
                        break;
                }
            }
        }
    }
}
