/*
 * Builds repository, note, task and submitter objects from a stream of leveled tag lines and files
 * each one in a static dictionary. Every reader follows one pattern: it takes the level of the
 * current header line, creates an empty record keyed by GetUniqueKeyOrDefault over its target
 * dictionary, then advances line by line. Each line whose tag is found in the reader's schema
 * table is dispatched to a setter or sub-reader, and unknown tags go to ReadRecords. A reader must
 * be called with the cursor on the record's header line, and it returns with the cursor on the
 * first line that is not nested beneath it. SetLevelBounds runs the same loop only to skip a
 * record.
 */
using Gedcom.Schema;
using Gedcom3;
using Localization;
using Localization3;


namespace Contacts
{
    /// <summary>
    /// Internal class for importing repository, note, task and submitter records
    /// </summary>
    internal partial class GedcomImporter : Core.GedcomImporter<LocalizedTagParser> {

        /// <summary>
        /// Reads one repository record and its sub-tags, then stores it in repositoryRecords under its id.
        /// </summary>
        private static void ReadRepositoryRecord () {
            // Captured before any read, since the loop compares each later line against the
            // header's level. If this is null, the lifted <= comparison is always false, so only
            // the end of input or a top-level line stops the loop.
            byte? level = GetCurrentRecord().Level;

            GedcomTree.Repository2 record = new GedcomTree.Repository2();
            // The key comes from the same dictionary the record is stored into at the end, so the
            // id set here is the one used by that final store.
            SetRepositoryId(record, GetUniqueKeyOrDefault(repositoryRecords));

            while (HasMoreLines() && !GetIsTopLevel()) {
                ReadNextRecord();
                // Example: with a header at level 0, lines at levels 1 and 2 are handled, and the
                // next level 0 line ends the loop. That line has already been read, so it stays
                // current for the caller.
                if (GetCurrentRecord().Level <= level)
                    break;

                TagSchema.TagEntry<TagSchema.RepositoryTag> entry;
                // The schema lookup is given the header level. When no entry matches, the line is
                // passed to ReadRecords and the loop moves on.
                if (!HasMatchingLevel(TagSchema.GetRepositoryTagEntries(), level, out entry)) {
                    ReadRecords();
                    continue;
                }

                switch (entry.GetEntryValue())
                {
                    case TagSchema.RepositoryTag.Name: SetRepositoryName(record, ReadValue()); break;
                    case TagSchema.RepositoryTag.Note: record.Notes.Add(ReadNote()); break;
                    case TagSchema.RepositoryTag.Address: ReadAddress(GetRepositoryAddress(record)); break;
                    case TagSchema.RepositoryTag.Phone: record.GetPhones().Add((GedcomTree.Phone)NewRepository()); break;
                    case TagSchema.RepositoryTag.Fax: record.GetFaxes().Add((string)GetImportErrors()); break;
                    case TagSchema.RepositoryTag.Website: record.GetWebsites().Add((string)GetImportErrors()); break;
                    case TagSchema.RepositoryTag.Email: record.GetEmails().Add((string)GetImportErrors()); break;
                    case TagSchema.RepositoryTag.Change: ReadChangeDate(GetRepositoryNotes(record)); break;
                    // Associate and Link both go through ReadFamily and differ only in the
                    // argument passed, so both kinds end up in the same association list.
                    case TagSchema.RepositoryTag.Associate: record.GetAssociations().Add((GedcomTree.Association2)ReadFamily(ConvertToObject(43326))); break;
                    case TagSchema.RepositoryTag.Link: record.GetAssociations().Add((GedcomTree.Association2)ReadFamily(ConvertToObject(43368))); break;
                    default:
                        ReadRecords(); break;
                }
            }

            repositoryRecords[record.Id] = record;
        }

        /// <summary>
        /// Reads one note record into noteRecords. Unlike the other readers, it takes its initial
        /// text from the header line itself, and later lines extend that text.
        /// </summary>
        private static void ReadNoteRecord () {
            byte? level = GetCurrentRecord().Level;

            GedcomTree.Annotation record = new GedcomTree.Annotation();
            SetNoteId(record, GetUniqueKeyOrDefault(noteRecords));
            record.Text = (string)GetNodeData(GetCurrentRecord());

            while (HasMoreLines() && !GetIsTopLevel()) {
                ReadNextRecord();
                if (GetCurrentRecord().Level <= level)
                    break;

                TagSchema.TagEntry<TagSchema.SourceLinkTag> entry;
                if (!HasMatchingLevel(TagSchema.GetSourceLinkTagEntries(), level, out entry)) {
                    ReadRecords();
                    continue;
                }

                switch (entry.GetEntryValue())
                {
                    // A continuation line rebuilds the text through FormatText with the invariant
                    // culture, passing the existing text and a format obtained from
                    // ConvertToObject. The concatenation case below instead appends the current
                    // data with no separator.
                    case TagSchema.SourceLinkTag.Continuation: SetNoteText(record, FormatText(GetInvariantCulture(), ConvertToObject(38552), GetNoteText(record), GetDefaultFormat())); break;
                    case TagSchema.SourceLinkTag.Concatenation: SetNoteText(record, string.Concat((string)GetNoteText(record), GetCurrentData())); break;
                    case TagSchema.SourceLinkTag.Associate: record.GetAssociations().Add((GedcomTree.Association2)ReadFamily(StringTable.GetString(43326))); break;
                    case TagSchema.SourceLinkTag.Reference: SetNoteSource(record, ReadCurrentName()); break;
                    case TagSchema.SourceLinkTag.Link: record.GetAssociations().Add(ReadLink(ConvertToObject(43368))); break;
                    case TagSchema.SourceLinkTag.Source: record.Citations.Add((GedcomTree.Citation2)CreateFamilyNode()); break;
                    // Each restriction line overwrites the private flag, so the last one read
                    // decides.
                    case TagSchema.SourceLinkTag.Restriction: SetNoteIsPrivate(record, HasRestrictionTag()); break;
                    // Change lines are accepted but stored nowhere; unlike the default case,
                    // ReadRecords is not called for them.
                    case TagSchema.SourceLinkTag.Change: break;
                    default:
                        ReadRecords(); break;
                }
            }

            // The note is keyed by the value of GetNoteId cast to string, rather than by an Id
            // property as in the other readers.
            noteRecords[(string)GetNoteId(record)] = record;
        }

        /// <summary>
        /// Reads one task record into taskRecords. It uses the same level rule as the other
        /// readers.
        /// </summary>
        private static void ReadTaskRecord () {
            byte? level = GetCurrentRecord().Level;

            GedcomTree.Task2 record = new GedcomTree.Task2();
            SetTaskId(record, GetUniqueKeyOrDefault(taskRecords));

            while (HasMoreLines() && !GetIsTopLevel()) {
                ReadNextRecord();
                if (GetCurrentRecord().Level <= level)
                    break;

                TagSchema.TagEntry<TagSchema.TaskTag> entry;
                if (!HasMatchingLevel(TagSchema.GetTaskTagEntries(), level, out entry)) {
                    ReadRecords();
                    continue;
                }

                switch (entry.GetEntryValue())
                {
                    case TagSchema.TaskTag.Associate: {
                        // The association is read first and its type is set afterwards with
                        // SetCitationType, so the value passed here wins over any type already on
                        // the object.
                        GedcomTree.Association2 association = (GedcomTree.Association2)ReadFamily(ConvertToObject(38608));
                        SetCitationType(association, ConvertToObject(43326));
                        record.GetAssociations().Add(association);
                        break;
                    }
                    // The person reference is taken from the current line as it stands, with no
                    // sub-tag reading.
                    case TagSchema.TaskTag.Person: record.People.Add((string)GetCurrentLine()); break;
                    case TagSchema.TaskTag.Link: record.GetAssociations().Add((GedcomTree.Association2)ReadFamily(ConvertToObject(43368))); break;
                    case TagSchema.TaskTag.Title: SetTaskTitle(record, GetImportErrors()); break;
                    case TagSchema.TaskTag.Text: SetTaskText(record, GetImportErrors()); break;
                    case TagSchema.TaskTag.Location: record.Location = (string)GetImportErrors(); break;
                    // Status and Priority are filled in place: ReadGedcomValue receives the object
                    // returned by the getter, and no result is assigned back.
                    case TagSchema.TaskTag.Status: ReadGedcomValue(GetTaskStatus(record)); break;
                    case TagSchema.TaskTag.Priority: ReadGedcomValue(GetTaskPriority(record)); break;
                    // Unmatched task tags are read past with ReadRecords.
                    default:
                        ReadRecords(); break;
                }
            }

            taskRecords[record.Id] = record;
        }

        /// <summary>
        /// Reads one submitter record into submitterRecords. This loop advances with ReadNextRecord
        /// and stops on GetIsTopLevel instead of the end-of-file check.
        /// </summary>
        private static void ReadSubmitterRecord () {
            byte? level = GetCurrentRecord().Level;

            GedcomTree.Submitter record = new GedcomTree.Submitter();
            // The submitter's key comes from submitterRecords and is set through SetPlaceId; it is
            // read back as record.Id when the record is stored.
            SetPlaceId(record, GetUniqueKeyOrDefault(submitterRecords));

            while (HasMoreLines() && !GetIsTopLevel()) {
                ReadNextRecord();
                if (GetCurrentRecord().Level <= level)
                    break;

                TagSchema.TagEntry<TagSchema.SubmitterTag> entry;
                if (!HasMatchingLevel(TagSchema.GetSubmitterTagEntries(), level, out entry)) {
                    ReadRecords();
                    continue;
                }

                switch (entry.GetEntryValue())
                {
                    case TagSchema.SubmitterTag.Name: SetPlaceName(record, ReadValue()); break;
                    case TagSchema.SubmitterTag.Address: ReadAddress(GetPlaceAddress(record)); break;
                    case TagSchema.SubmitterTag.Phone: record.GetPhones().Add((GedcomTree.Phone)NewRepository()); break;
                    case TagSchema.SubmitterTag.Fax: record.GetFaxes().Add((string)GetImportErrors()); break;
                    // Website and Email are read with ReadValue here, while Fax uses
                    // GetImportErrors as in the repository reader.
                    case TagSchema.SubmitterTag.Website: record.GetWebsites().Add(ReadValue()); break;
                    case TagSchema.SubmitterTag.Email: record.GetEmails().Add(ReadValue()); break;
                    case TagSchema.SubmitterTag.Associate: {
                        GedcomTree.Association2 association = (GedcomTree.Association2)ReadFamily(StringTable.GetString(38608));
                        // Unlike the task reader, which calls SetCitationType, this reader assigns
                        // the type directly to the Type property.
                        association.Type = (string)ConvertToObject(43326);
                        record.GetAssociations().Add(association);
                        break;
                    }
                    default:
                        ReadRecords(); break;
                }
            }

            submitterRecords[record.Id] = record;
        }

        /// <summary>
        /// Skips a record by consuming every line nested deeper than the current header and
        /// building nothing. It leaves the first line at the same or a shallower level as the
        /// current line.
        /// </summary>
        private static void SetLevelBounds () {
            byte? level = GetCurrentRecord().Level;

            while (HasMoreLines() && !GetIsTopLevel()) {
                ReadNextRecord();
                // As in the readers, a null header level never satisfies this test, so only the
                // end of input or a top-level line ends the skip.
                if (GetCurrentRecord().Level <= level)
                    break;
            }
        }
    }
}
