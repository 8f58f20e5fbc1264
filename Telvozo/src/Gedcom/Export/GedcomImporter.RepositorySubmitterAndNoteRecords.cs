/*
 * Reads three kinds of top-level GEDCOM records from the shared parser position into record
 * objects and stores each one under its key in a shared table. Each loader notes the level of the
 * record's opening line and takes a key from its table. It then steps through the following lines
 * until CanAdvance fails, HasNextItem reports the next item, or a line at the same or a shallower
 * level appears. Each consumed line is matched against a per-record tag table. Matched tags fill
 * fields or lists, often through shared sub-readers for notes, addresses, citations and events,
 * and unmatched ones are logged.
 */
using Core;
using GedcomTags;
using Genealogy3;
using Localization3;

namespace Gedcom.Export {
    internal partial class GedcomImporter : Core.GedcomImporter<global::Core.Contexts.SpacedTextParser> {
        private static void LoadRepositoryRecord() {
            // Child lines carry a greater level than the opening line, so a line at this level or
            // lower belongs to something else. If the level is null, the lifted <= comparison is
            // always false, and only CanAdvance or HasNextItem can end the loop.
            byte? level = GetCurrentRecord().Level;
            var record = new GedcomFile.SubmitterRecord();
            // The key is chosen before any child line is read, and the record is stored under that
            // same key once the loop ends.
            SetRepoId(record, GetUniqueKeyOrDefault(RepositoriesById));
            // The loop advances before it tests, so the opening line itself is never dispatched.
            // For a level-0 record, lines at levels 1 and 2 are handled, and the next level-0 line
            // ends the loop and stays the current line.
            while (CanAdvance() && !HasNextItem()) {
                SkipCurrent();
                if (GetCurrentRecord().Level <= level) {
                    break;
                }
                GedcomTagRegistry.RepositoryTag tag;
                // A line with no match in the repository tag table for this level is logged and
                // skipped, and reading continues with the next line of the record.
                if (!TryGetCachedRecord(GedcomTagRegistry.GetRepositoryTags(), level, out tag)) {
                    LogUnsupportedLine();
                    continue;
                }
                switch (tag) {
                    case GedcomTagRegistry.RepositoryTag.Name:
                        SetRepoName(record, GetCurrentValue());
                        break;
                    case GedcomTagRegistry.RepositoryTag.Note:
                        record.Notes.Add((GedcomFile.Note)RunReadNote());
                        break;
                    case GedcomTagRegistry.RepositoryTag.SharedNote:
                        ReadLink(record.Attribution);
                        break;
                    case GedcomTagRegistry.RepositoryTag.Address:
                        RunReadAddress(record.Address);
                        break;
                    case GedcomTagRegistry.RepositoryTag.Website:
                        record.Homepages.Add(ReadValue());
                        break;
                    case GedcomTagRegistry.RepositoryTag.Phone:
                        record.PhoneNumbers.Add((string)GetCurrentValue());
                        break;
                    case GedcomTagRegistry.RepositoryTag.Email:
                        record.EmailAddresses.Add((string)GetCurrentValue());
                        break;
                    case GedcomTagRegistry.RepositoryTag.Fax:
                        record.AlternateHomepages.Add(ReadValue());
                        break;
                    case GedcomTagRegistry.RepositoryTag.Changed:
                        SaveMedia(GetRepoNotes(record));
                        break;
                    case GedcomTagRegistry.RepositoryTag.Created:
                        SaveCitation(GetRepoLinks(record));
                        break;
                    case GedcomTagRegistry.RepositoryTag.ReferenceNumber:
                        // All three identifier tags append to BranchStatus, each read as an event
                        // under its own looked-up label. A record can therefore hold any number of
                        // them, in file order.
                        record.BranchStatus.Add((GedcomFile.ReferenceRecord)RunReadEvent(LookupByIndex(38608)));
                        break;
                    case GedcomTagRegistry.RepositoryTag.UniqueId:
                        record.BranchStatus.Add(ReadEvent(StringTable.GetString(43368)));
                        break;
                    case GedcomTagRegistry.RepositoryTag.ExternalId:
                        record.BranchStatus.Add((GedcomFile.ReferenceRecord)RunReadEvent(LookupByIndex(57720)));
                        break;
                    default:
                        LogUnsupportedLine();
                        break;
                }
            }
            // The record is stored only after its loop ends, so anything that reads this table
            // sees it only once all its lines are read.
            RepositoriesById[record.Id] = record;
        }

        /// <summary>
        /// Follows the repository loader's loop, but uses the submitter tag table and an agent
        /// record, and it also accepts multimedia and language lines.
        /// </summary>
        private static void LoadSubmitterRecord() {
            byte? level = GetCurrentRecord().Level;
            var record = new GedcomFile.AgentRecord();
            SetPlaceId(record, GetUniqueKeyOrDefault(sources));
            while (CanAdvance() && !HasNextItem()) {
                SkipCurrent();
                if (GetCurrentRecord().Level <= level) {
                    break;
                }
                GedcomTagRegistry.SubmitterTag tag;
                if (!TryGetCachedRecord(GedcomTagRegistry.GetSubmitterTags(), level, out tag)) {
                    LogUnsupportedLine();
                    continue;
                }
                switch (tag) {
                    case GedcomTagRegistry.SubmitterTag.Name:
                        SetPlaceName(record, ReadValue());
                        break;
                    case GedcomTagRegistry.SubmitterTag.Note:
                        record.Notes.Add((GedcomFile.Note)RunReadNote());
                        break;
                    case GedcomTagRegistry.SubmitterTag.SharedNote:
                        ReadLink(record.Attribution);
                        break;
                    case GedcomTagRegistry.SubmitterTag.Address:
                        RunReadAddress(GetPlaceAddress(record));
                        break;
                    case GedcomTagRegistry.SubmitterTag.Website:
                        // Website, phone, email and fax values are added as raw strings to
                        // OrganizedNames, AlternateNames, SameAs and Jurisdictions respectively,
                        // with one entry per line.
                        record.OrganizedNames.Add((string)GetCurrentValue());
                        break;
                    case GedcomTagRegistry.SubmitterTag.Phone:
                        record.AlternateNames.Add((string)GetCurrentValue());
                        break;
                    case GedcomTagRegistry.SubmitterTag.Email:
                        record.SameAs.Add((string)GetCurrentValue());
                        break;
                    case GedcomTagRegistry.SubmitterTag.Fax:
                        record.Jurisdictions.Add((string)GetCurrentValue());
                        break;
                    case GedcomTagRegistry.SubmitterTag.Multimedia:
                        record.Multimedia.Add((GedcomFile.MultimediaLink)RunReadMultimedia());
                        break;
                    case GedcomTagRegistry.SubmitterTag.Language:
                        record.Languages.Add((string)GetCurrentValue());
                        break;
                    case GedcomTagRegistry.SubmitterTag.Changed:
                        // Change lines go through SaveMedia with a target from GetPlaceLinks.
                        // Creation lines go through WriteKind with the record's Submitter.
                        SaveMedia(GetPlaceLinks(record));
                        break;
                    case GedcomTagRegistry.SubmitterTag.Created:
                        WriteKind(record.Submitter);
                        break;
                    case GedcomTagRegistry.SubmitterTag.ReferenceNumber:
                        record.BranchStatus.Add((GedcomFile.ReferenceRecord)RunReadEvent(LookupByIndex(38608)));
                        break;
                    case GedcomTagRegistry.SubmitterTag.UniqueId:
                        record.BranchStatus.Add((GedcomFile.ReferenceRecord)RunReadEvent(StringTable.GetString(43368)));
                        break;
                    case GedcomTagRegistry.SubmitterTag.ExternalId:
                        record.BranchStatus.Add((GedcomFile.ReferenceRecord)RunReadEvent(LookupByIndex(57720)));
                        break;
                    default:
                        LogUnsupportedLine();
                        break;
                }
            }
            // The record is stored under the key chosen at the start, once all of its child lines
            // have been consumed.
            SourcesById[record.Id] = record;
        }

        /// <summary>
        /// Differs from the other two loaders in two ways. The opening line's own value becomes the
        /// text before any child is read, and the loop advances with ReadNextRecord instead of
        /// SkipCurrent.
        /// </summary>
        private static void LoadNoteRecord() {
            byte? level = GetCurrentRecord().Level;
            var record = new GedcomFile.TextRecord();
            record.Id = GetUniqueKeyOrDefault(MultimediaById);
            // This has to run before the loop, because the loop's first step moves the parser off
            // the opening line that holds the text.
            SetTextValue(record, GetCurrentValue());
            while (CanAdvance() && !HasNextItem()) {
                ReadNextRecord();
                if (GetCurrentRecord().Level <= level) {
                    break;
                }
                GedcomTagRegistry.LanguageTag tag;
                if (!TryGetCachedRecord(GedcomTagRegistry.GetLanguageTags(), level, out tag)) {
                    LogUnsupportedLine();
                    continue;
                }
                switch (tag) {
                    case GedcomTagRegistry.LanguageTag.MediaType:
                        // The MediaType tag sets the record's Lang string directly, while the
                        // Language tag goes through SetTextLanguage.
                        record.Lang = (string)GetCurrentValue();
                        break;
                    case GedcomTagRegistry.LanguageTag.Language:
                        SetTextLanguage(record, GetCurrentValue());
                        break;
                    case GedcomTagRegistry.LanguageTag.Changed:
                        WriteRecord(GetTextLinks(record));
                        break;
                    case GedcomTagRegistry.LanguageTag.Created:
                        WriteKind(GetTextRefs(record));
                        break;
                    case GedcomTagRegistry.LanguageTag.Source:
                        record.Citations.Add((GedcomFile.Citation)RunReadCitation());
                        break;
                    case GedcomTagRegistry.LanguageTag.Translation:
                        // Each translation line gets a fresh block that RunReadNoteText fills, so
                        // several translations produce separate entries in Notes.
                        var translation = new GedcomFile.TextBlock2();
                        RunReadNoteText(translation);
                        record.Notes.Add(translation);
                        break;
                    case GedcomTagRegistry.LanguageTag.ReferenceNumber:
                        // Reference, external and unique identifiers all append to BranchStatus,
                        // each under its own looked-up label.
                        record.BranchStatus.Add(ReadEvent(LookupByIndex(38608)));
                        break;
                    case GedcomTagRegistry.LanguageTag.ExternalId:
                        record.BranchStatus.Add((GedcomFile.ReferenceRecord)RunReadEvent(LookupByIndex(57720)));
                        break;
                    case GedcomTagRegistry.LanguageTag.UniqueId:
                        record.BranchStatus.Add((GedcomFile.ReferenceRecord)RunReadEvent(LookupByIndex(43368)));
                        break;
                    default:
                        LogUnsupportedLine();
                        break;
                }
            }
            // The record is stored under the key taken from this same table at the start, after
            // every child line has been handled.
            MultimediaById[record.Id] = record;
        }
    }
}
