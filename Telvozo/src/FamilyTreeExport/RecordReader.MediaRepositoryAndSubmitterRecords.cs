/*
 * Reads three kinds of records (multimedia objects, repositories and submitters) from the line
 * stream into Gedcom5 objects, and files each in its own lookup table by identifier. Every reader
 * follows the same shape. It remembers the opening line's level, creates the object and gives it a
 * key unique within its table. It then consumes the following lines while the parser has items and
 * no context is active, sending each recognised tag to a field setter or a sub-reader. A line at
 * the opening level or above ends the record, and only then is the object stored, so a table holds
 * only fully read records.
 */
using System.Collections.Generic;
using Core;
using Core.Contexts;
using Gedcom2;
using Graph;
using Localization3;

namespace FamilyTreeExport
{
    internal partial class RecordReader : GedcomImporter<SpacedTextParser>
    {
        /// <summary>
        /// Builds one multimedia record from the lines that follow its opening line. Besides its
        /// key, the record gets an ordinal from GetStoreCounter, which the repository and submitter
        /// readers do not set. The local file tracks the MediaFile that Type and Format lines write
        /// to, and it is replaced on each File line.
        /// </summary>
        private static void ReadMultimediaRecord()
        {
            // Level of the opening line; nested lines carry higher levels. Because this is a
            // nullable byte, a null here makes every <= comparison below false, so the loop then
            // ends only through its own condition.
            byte? level = GetCurrentRecord().Level;
            // Until the first File line, this instance is not in record.Files, so a Type or Format
            // line before it writes to an object the record does not hold.
            Gedcom5.MediaFile file = new Gedcom5.MediaFile();
            Gedcom5.MultimediaRecord record = new Gedcom5.MultimediaRecord();
            SetFactOrdinal(record, GetStoreCounter());
            // The identifier is drawn against multimediaById, the same table the record is
            // stored in at the end.
            SetFactId(record, GetUniqueKeyOrDefault<Gedcom5.MultimediaRecord>(multimediaById));

            // Stops when input runs out or a context becomes active, even partway through a
            // record; the record is still stored after the loop.
            while (HasPendingItems() && !HasActiveContext())
            {
                FlushItem();
                // Worked case: a record opened at level 0 has its level-1 and level-2 lines
                // handled, and the next level-0 line ends it.
                if (GetCurrentRecord().Level <= level)
                {
                    break;
                }

                TagTables.TagDefinition<TagTables.ReferenceField> definition;
                // Tags not valid for this level are skipped with AdvanceCursor rather than being
                // handed to the switch's default.
                if (!IsInRangeForCurrentLevel(TagTables.ReferenceFieldTags, level, out definition))
                {
                    AdvanceCursor();
                    continue;
                }

                switch (definition.Kind)
                {
                    case TagTables.ReferenceField.Type:
                        // Type and Privacy hand an existing sub-object to WriteRecord instead of
                        // assigning a value read here.
                        WriteRecord(GetMediaType(file));
                        break;
                    case TagTables.ReferenceField.Title:
                        SetFactTitle(record, ReadNextValue());
                        break;
                    case TagTables.ReferenceField.Text:
                        ReadChangeRecord(GetFactValue(record));
                        break;
                    case TagTables.ReferenceField.Note:
                        {
                            Gedcom5.Note note = (Gedcom5.Note)RunReadNote();
                            record.Notes.Add(note);
                            break;
                        }
                    case TagTables.ReferenceField.Source:
                        {
                            Gedcom5.SourceCitation citation = ReadCitation();
                            record.Citations.Add(citation);
                            break;
                        }
                    case TagTables.ReferenceField.MediaLink:
                        {
                            // MediaLink and ObjectLink both pass index 38608, the first through
                            // CreateFromIndex and the second through StringTable.GetString;
                            // MediaLink also gets a link type set from index 43326.
                            Gedcom5.ObjectLink link = (Gedcom5.ObjectLink)RunReadObjectLink(CreateFromIndex(38608));
                            SetLinkType(link, CreateFromIndex(43326));
                            record.GetObjectLinks().Add(link);
                            break;
                        }
                    case TagTables.ReferenceField.ObjectLink:
                        {
                            Gedcom5.ObjectLink link = (Gedcom5.ObjectLink)RunReadObjectLink(StringTable.GetString(38608));
                            record.GetObjectLinks().Add(link);
                            break;
                        }
                    case TagTables.ReferenceField.Remarks:
                        SetFactNotes(record, ReadTitle());
                        break;
                    case TagTables.ReferenceField.Abstract:
                        SetFactDescription(record, ReadFullValue());
                        break;
                    case TagTables.ReferenceField.File:
                        // Each File line starts a new MediaFile, adds it to record.Files and makes
                        // it the target of later Type and Format lines. Its size is set from
                        // GetLineNumber and its reference from the line value.
                        file = new Gedcom5.MediaFile();
                        record.Files.Add(file);
                        SetMediaSize(file, GetLineNumber());
                        file.Reference = (string)ReadNextValue();
                        break;
                    case TagTables.ReferenceField.SourceLink:
                        {
                            Gedcom5.ObjectLink link = (Gedcom5.ObjectLink)RunReadObjectLink(CreateFromIndex(43368));
                            record.GetObjectLinks().Add(link);
                            break;
                        }
                    case TagTables.ReferenceField.Rating:
                        // Rating and StarRating both write record.Rating, so when both appear, the
                        // value from the later line is kept.
                        record.Rating = ParseDecimalValue(CachedDelegates.Instance.IsZeroToOne, 1d);
                        break;
                    case TagTables.ReferenceField.StarRating:
                        record.Rating = ParseDecimalValue(CachedDelegates.Instance.IsZeroToFive, 5d);
                        break;
                    case TagTables.ReferenceField.Place:
                        SetFactPlace(record, ReadNextValue());
                        break;
                    case TagTables.ReferenceField.Date:
                        SetDateValue(GetFactDate(record), ReadValue3());
                        break;
                    case TagTables.ReferenceField.Custom:
                        {
                            // The extension takes its tag from the current line's hierarchy, its
                            // level from the trimmed title and its data from the current value,
                            // and is then appended in file order.
                            List<Gedcom5.Extension> extensions = record.GetExtensions();
                            Gedcom5.Extension extension = new Gedcom5.Extension();
                            SetExtensionTag(extension, GetHierarchyTag(GetCurrentRecord()));
                            SetExtensionLevel(extension, TrimText(GetCurrentRecord().GetTitle()));
                            SetExtensionData(extension, ReadCurrentValue());
                            extensions.Add(extension);
                            break;
                        }
                    case TagTables.ReferenceField.Description:
                        record.Description = ReadValue();
                        break;
                    case TagTables.ReferenceField.Format:
                        {
                            string format = (string)ReadValue3();
                            // A Format value is written twice: onto the current MediaFile and as
                            // the record's fact value.
                            SetMediaFormat(file, format);
                            SetFactValue(record, format);
                            break;
                        }
                    case TagTables.ReferenceField.Primary:
                        // Primary reads its flag through ReadPrivacyFlag, while Private and
                        // ReadOnly use RunReadPrivacyFlag.
                        SetFactIsPrimary(record, ReadPrivacyFlag());
                        break;
                    case TagTables.ReferenceField.Privacy:
                        WriteRecord(GetFactStatus(record));
                        break;
                    case TagTables.ReferenceField.Private:
                        SetFactIsPrivate(record, RunReadPrivacyFlag());
                        break;
                    case TagTables.ReferenceField.ReadOnly:
                        SetFactIsReadOnly(record, RunReadPrivacyFlag());
                        break;
                    case TagTables.ReferenceField.Ignored:
                        // Ignored tags are recognised, but nothing is read or stored for them
                        // here.
                        break;
                    default:
                        // Recognised kinds with no case of their own are passed to ReadRecords.
                        ReadRecords();
                        break;
                }
            }

            // The record enters the table only after all its lines are read, under the key
            // assigned at the start.
            multimediaById[(string)GetFactId(record)] = record;
        }

        /// <summary>
        /// Builds one repository from the lines below its opening line, using the contact-field tag
        /// table, and stores it in repositoriesById once its lines end.
        /// </summary>
        private static void ReadRepositoryRecord()
        {
            byte? level = GetCurrentRecord().Level;
            Gedcom5.Repository2 repository = new Gedcom5.Repository2();
            // The key is chosen against repositoriesById, which is also where the repository is stored
            // when its lines end.
            SetContactId(repository, GetUniqueKeyOrDefault<Gedcom5.Repository2>(repositoriesById));

            while (HasPendingItems() && !HasActiveContext())
            {
                FlushItem();
                if (GetCurrentRecord().Level <= level)
                {
                    break;
                }

                TagTables.TagDefinition<TagTables.ContactField> definition;
                if (!IsInRangeForCurrentLevel(TagTables.ContactFieldTags, level, out definition))
                {
                    AdvanceCursor();
                    continue;
                }

                switch (definition.Kind)
                {
                    case TagTables.ContactField.Name:
                        SetContactName(repository, ReadValue());
                        break;
                    case TagTables.ContactField.Note:
                        {
                            Gedcom5.Note note = (Gedcom5.Note)RunReadNote();
                            repository.Notes.Add(note);
                            break;
                        }
                    case TagTables.ContactField.Address:
                        // ReadAddress fills the repository's own address object in place.
                        ReadAddress(GetContactAddress(repository));
                        break;
                    case TagTables.ContactField.Phone:
                        // Phone, fax, website and email lines are appended, so repeated tags
                        // accumulate rather than replace one another.
                        repository.GetPhones().Add((string)ReadNextValue());
                        break;
                    case TagTables.ContactField.Fax:
                        repository.GetFaxes().Add((string)ReadNextValue());
                        break;
                    case TagTables.ContactField.Website:
                        repository.GetWebsites().Add(ReadValue());
                        break;
                    case TagTables.ContactField.Email:
                        repository.GetEmails().Add((string)ReadNextValue());
                        break;
                    case TagTables.ContactField.Summary:
                        ReadChangeRecord(GetContactSummary(repository));
                        break;
                    case TagTables.ContactField.TypedLink:
                        {
                            // The three link kinds here differ only in the index passed to
                            // CreateFromIndex: 43326, 38608 and 43368.
                            Gedcom5.ObjectLink link = (Gedcom5.ObjectLink)RunReadObjectLink(CreateFromIndex(43326));
                            repository.GetObjectLinks().Add(link);
                            break;
                        }
                    case TagTables.ContactField.MediaLink:
                        {
                            Gedcom5.ObjectLink link = (Gedcom5.ObjectLink)RunReadObjectLink(CreateFromIndex(38608));
                            repository.GetObjectLinks().Add(link);
                            break;
                        }
                    case TagTables.ContactField.SourceLink:
                        {
                            Gedcom5.ObjectLink link = (Gedcom5.ObjectLink)RunReadObjectLink(CreateFromIndex(43368));
                            repository.GetObjectLinks().Add(link);
                            break;
                        }
                    default:
                        // Unlike the multimedia and submitter readers, this reader skips unmatched
                        // kinds with AdvanceCursor instead of passing them to ReadRecords.
                        AdvanceCursor();
                        break;
                }
            }

            // Stored under the key chosen at the start, after the loop has consumed every nested
            // line.
            repositoriesById[(string)GetContactId(repository)] = repository;
        }

        /// <summary>
        /// Builds one submitter from the lines below its opening line, using the entity-field tag
        /// table, and stores it in submittersById after the last of its lines.
        /// </summary>
        private static void ReadSubmitterRecord()
        {
            byte? level = GetCurrentRecord().Level;
            Gedcom5.Submitter submitter = new Gedcom5.Submitter();
            // The submitter key is drawn against submittersById, the table it is finally stored in.
            SetAgentId(submitter, GetUniqueKeyOrDefault<Gedcom5.Submitter>(submittersById));

            while (HasPendingItems() && !HasActiveContext())
            {
                FlushItem();
                if (GetCurrentRecord().Level <= level)
                {
                    break;
                }

                TagTables.TagDefinition<TagTables.EntityField> definition;
                if (!IsInRangeForCurrentLevel(TagTables.EntityFieldTags, level, out definition))
                {
                    AdvanceCursor();
                    continue;
                }

                switch (definition.Kind)
                {
                    case TagTables.EntityField.Name:
                        SetAgentName(submitter, ReadNextValue());
                        break;
                    case TagTables.EntityField.Note:
                        {
                            Gedcom5.Note note = (Gedcom5.Note)RunReadNote();
                            submitter.Notes.Add(note);
                            break;
                        }
                    case TagTables.EntityField.Address:
                        // ReadAddress fills the submitter's own address object in place.
                        ReadAddress(GetAgentAddress(submitter));
                        break;
                    case TagTables.EntityField.Phone:
                        submitter.GetPhones().Add((string)ReadNextValue());
                        break;
                    case TagTables.EntityField.Fax:
                        // Fax values come from ReadValue, while phone, website and email values
                        // come from ReadNextValue cast to string.
                        submitter.GetFaxes().Add(ReadValue());
                        break;
                    case TagTables.EntityField.Website:
                        submitter.GetWebsites().Add((string)ReadNextValue());
                        break;
                    case TagTables.EntityField.Email:
                        submitter.GetEmails().Add((string)ReadNextValue());
                        break;
                    case TagTables.EntityField.Multimedia:
                        // Multimedia lines add a link read by ReadMultimediaLink to
                        // submitter.Multimedia rather than to the object-links list.
                        submitter.Multimedia.Add(ReadMultimediaLink());
                        break;
                    case TagTables.EntityField.Language:
                        // Each Language line appends one entry, so a submitter can list several
                        // languages.
                        submitter.Languages.Add((string)ReadValue3());
                        break;
                    case TagTables.EntityField.Summary:
                        // The summary is filled through RunReadChangeRecord, where the other two
                        // readers use ReadChangeRecord.
                        RunReadChangeRecord(GetAgentSummary(submitter));
                        break;
                    case TagTables.EntityField.TypedLink:
                        {
                            Gedcom5.ObjectLink link = (Gedcom5.ObjectLink)RunReadObjectLink(CreateFromIndex(43326));
                            submitter.GetObjectLinks().Add(link);
                            break;
                        }
                    case TagTables.EntityField.EventLink:
                        {
                            // Event links are built through ReadEvent, while the other link kinds
                            // go through RunReadObjectLink.
                            Gedcom5.ObjectLink link = ReadObjectLink(CreateFromIndex(43378));
                            submitter.GetObjectLinks().Add(link);
                            break;
                        }
                    case TagTables.EntityField.ObjectLink:
                        {
                            // ObjectLink passes index 38608 through StringTable.GetString, unlike
                            // the CreateFromIndex calls of the other link kinds.
                            Gedcom5.ObjectLink link = (Gedcom5.ObjectLink)RunReadObjectLink(StringTable.GetString(38608));
                            submitter.GetObjectLinks().Add(link);
                            break;
                        }
                    case TagTables.EntityField.SourceLink:
                        {
                            Gedcom5.ObjectLink link = (Gedcom5.ObjectLink)RunReadObjectLink(CreateFromIndex(43368));
                            submitter.GetObjectLinks().Add(link);
                            break;
                        }
                    default:
                        // Recognised kinds without a case here are passed to ReadRecords, as in
                        // the multimedia reader.
                        ReadRecords();
                        break;
                }
            }

            // Added only after all nested lines are read, under the key assigned before the loop.
            submittersById[(string)GetAgentId(submitter)] = submitter;
        }
    }
}
