/*
 * Reads several kinds of record (notes, research tasks, submissions, categories and multimedia)
 * from a level-numbered tag stream into Gedcom5 model objects. Each reader first takes the current
 * record's level. It then calls FlushItem and inspects the next record until it reaches one whose
 * level is at or above that start, until items run out, or until a context becomes active. Tags
 * are looked up in the matching TagTables set, and unmatched ones are skipped with AdvanceCursor.
 * Results go to the shared static archive, tasksById and multimediaById.
 */
using System.Collections.Generic;
using Core;
using Core.Contexts;
using Graph;
using Gedcom5 = Gedcom2.Gedcom5;

namespace FamilyTreeExport
{
    /// <summary>
    /// Provides methods for importing family data.
    /// </summary>
    internal partial class RecordReader : GedcomImporter<SpacedTextParser>
    {
        private static void ReadNotes()
        {
            // Child lines carry larger level numbers than their parent, so this level marks where
            // the record ends. If it is null, the lifted comparison below is always false, and
            // only the loop condition can end the loop.
            byte? startLevel = GetCurrentRecord().Level;
            // This runs before any child tag is read, so the archive's reference id is set even
            // when the record has no children.
            SetRecordReferenceId(archive, CreateDefaultSettings());
            while (HasPendingItems() && !HasActiveContext())
            {
                FlushItem();
                // A record at the same or a shallower level belongs to the next structure, so the
                // method returns without consuming it.
                if (GetCurrentRecord().Level <= startLevel)
                {
                    return;
                }

                TagTables.TagDefinition<TagTables.NoteField> definition;
                // The tag must be in the note field table and valid under startLevel; otherwise
                // the cursor moves past it and the loop inspects the next record.
                if (!IsInRangeForCurrentLevel(TagTables.NoteFieldTags, startLevel, out definition))
                {
                    AdvanceCursor();
                    continue;
                }

                switch (definition.Kind)
                {
                    case TagTables.NoteField.Note:
                        ((Gedcom5.RecordLink)archive).Notes.Add(ReadNote());
                        break;
                    case TagTables.NoteField.Reference:
                        RunReadChangeRecord(GetRecordReferenceText(archive));
                        break;
                    case TagTables.NoteField.Object:
                        ((Gedcom5.RecordLink)archive).GetObjectLinks().Add((Gedcom5.ObjectLink)RunReadObjectLink(CreateFromIndex(43326)));
                        break;
                    // Change tags are recognised but not acted on here; the next pass through the
                    // loop moves past them.
                    case TagTables.NoteField.Change:
                        break;
                    default:
                        // Any other recognised kind is handed to ReadRecords.
                        ReadRecords();
                        break;
                }
            }
        }

        private static void ReadTaskRecord()
        {
            // The task is built field by field during the loop and is registered only after the
            // loop ends.
            byte? startLevel = GetCurrentRecord().Level;
            Gedcom5.ResearchTask task = new Gedcom5.ResearchTask();
            // The id comes from GetUniqueKeyOrDefault over tasksById, which is the same collection
            // the task is stored in at the end.
            SetTaskId(task, GetUniqueKeyOrDefault<Gedcom5.ResearchTask>(tasksById));
            while (HasPendingItems() && !HasActiveContext())
            {
                FlushItem();
                if (GetCurrentRecord().Level <= startLevel)
                {
                    break;
                }

                TagTables.TagDefinition<TagTables.IncidentField> definition;
                if (!IsInRangeForCurrentLevel(TagTables.IncidentFieldTags, startLevel, out definition))
                {
                    AdvanceCursor();
                    continue;
                }

                switch (definition.Kind)
                {
                    case TagTables.IncidentField.Description:
                        SetTaskDescription(task, ReadCurrentValue());
                        break;
                    case TagTables.IncidentField.Title:
                        SetTaskTitle(task, ReadNextValue());
                        break;
                    case TagTables.IncidentField.OpenDate:
                        // OpenDate goes through a setter, while ClosedDate is assigned directly,
                        // but both read their text with ReadValue3.
                        SetTaskOpenDate(task, ReadValue3());
                        break;
                    case TagTables.IncidentField.ClosedDate:
                        task.ClosedDate = (string)ReadValue3();
                        break;
                    case TagTables.IncidentField.Status:
                        // Status and Priority differ from the other fields: they pass the task's
                        // current values to WriteRecord and WriteRole and assign nothing to the
                        // task.
                        WriteRecord(GetTaskStatus(task));
                        break;
                    case TagTables.IncidentField.Priority:
                        WriteRole(GetTaskPriority(task));
                        break;
                    case TagTables.IncidentField.Summary:
                        RunReadChangeRecord(GetTaskSummary(task));
                        break;
                    case TagTables.IncidentField.Object:
                        task.GetObjectLinks().Add(ReadObjectLink(CreateFromIndex(43368)));
                        break;
                    case TagTables.IncidentField.ReviewDate:
                        SetTaskReviewDate(task, ReadSimpleValue());
                        break;
                    case TagTables.IncidentField.Location:
                        SetTaskLocation(task, ReadNextValue());
                        break;
                    case TagTables.IncidentField.Category:
                        SetTaskCategory(task, ReadNextValue());
                        break;
                    case TagTables.IncidentField.Type:
                        SetTaskType(task, ReadNextValue());
                        break;
                    case TagTables.IncidentField.Results:
                        SetTaskResults(task, ReadCurrentValue());
                        break;
                    case TagTables.IncidentField.Comments:
                        SetTaskComments(task, ReadCurrentValue());
                        break;
                    case TagTables.IncidentField.Person:
                        // A Person line that HasHierarchyLink accepts is read as a reference
                        // string and added to People; otherwise the whole line goes to
                        // ReadRecords. Source and Repository below follow the same rule.
                        if (HasHierarchyLink(GetCurrentRecord()))
                        {
                            task.People.Add((string)ReadTitle());
                        }
                        else
                        {
                            ReadRecords();
                        }
                        break;
                    case TagTables.IncidentField.Source:
                        if (HasHierarchyLink(GetCurrentRecord()))
                        {
                            SetTaskSource(task, ReadTitle());
                        }
                        else
                        {
                            ReadRecords();
                        }
                        break;
                    case TagTables.IncidentField.Repository:
                        if (HasHierarchyLink(GetCurrentRecord()))
                        {
                            SetTaskRepository(task, ReadTitle());
                        }
                        else
                        {
                            ReadRecords();
                        }
                        break;
                    // Change and Note are listed only for clarity; they take the same ReadRecords
                    // path as unlisted kinds.
                    case TagTables.IncidentField.Change:
                    case TagTables.IncidentField.Note:
                    default:
                        ReadRecords();
                        break;
                }
            }

            // Storing by key after the loop means a task with no recognised fields is still
            // registered under its id.
            tasksById[task.Id] = task;
        }

        /// <summary>
        /// Consumes the lines of a submission record without storing anything, and stops at the
        /// first line that is not deeper than the start.
        /// </summary>
        private static void SkipSubmissionRecord()
        {
            byte? startLevel = GetCurrentRecord().Level;
            while (HasPendingItems() && !HasActiveContext())
            {
                FlushItem();
                if (GetCurrentRecord().Level <= startLevel)
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Walks a category record. It keeps nothing itself and only passes some fields on to
        /// ReadRecords.
        /// </summary>
        private static void ReadCategories()
        {
            byte? startLevel = GetCurrentRecord().Level;
            while (HasPendingItems() && !HasActiveContext())
            {
                FlushItem();
                if (IsLevelAtOrBelow(startLevel))
                {
                    return;
                }

                TagTables.TagDefinition<TagTables.ContactField2> definition;
                if (!IsInRangeForCurrentLevel(TagTables.ContactField2Tags, startLevel, out definition))
                {
                    AdvanceCursor();
                    continue;
                }

                TagTables.ContactField2 field = definition.Kind;
                // The range test compares underlying enum values, so it depends on the declaration
                // order of ContactField2. Kinds from Address to Phone inclusive get no action, and
                // the loop moves on; kinds outside that range go to ReadRecords.
                if (field < TagTables.ContactField2.Address || field > TagTables.ContactField2.Phone)
                {
                    ReadRecords();
                }
            }
        }

        private static string ReadMultimediaLink()
        {
            byte? startLevel = GetCurrentRecord().Level;
            // When GetIsEnabled is true, the line is read as a title string and returned at once,
            // and no multimedia record is created or stored.
            if (GetCurrentRecord().GetIsEnabled())
            {
                return (string)ReadTitle();
            }

            // The placeholder file receives any Type or Format seen before the first File tag; it
            // is not added to the record's Files.
            Gedcom5.MediaFile file = new Gedcom5.MediaFile();
            Gedcom5.MultimediaRecord record = new Gedcom5.MultimediaRecord();
            // The line number is taken before any child is flushed, so it belongs to the opening
            // line of the record.
            SetFactOrdinal(record, GetLineNumber());
            SetFactId(record, LoadDefaultTemplate());
            while (HasPendingItems() && !HasActiveContext())
            {
                FlushItem();
                if (IsLevelAtOrBelow(startLevel))
                {
                    break;
                }

                TagTables.TagDefinition<TagTables.RecordField> definition;
                if (!IsInRangeForCurrentLevel(TagTables.RecordFieldTags, startLevel, out definition))
                {
                    AdvanceCursor();
                    continue;
                }

                switch (definition.Kind)
                {
                    case TagTables.RecordField.Type:
                        // This passes the current file's MediaType to WriteRecord and assigns
                        // nothing.
                        WriteRecord(file.MediaType);
                        break;
                    case TagTables.RecordField.Title:
                        SetFactTitle(record, ReadNextValue());
                        break;
                    case TagTables.RecordField.Note:
                        record.Notes.Add(ReadNote());
                        break;
                    case TagTables.RecordField.Link:
                    {
                        Gedcom5.ObjectLink link = (Gedcom5.ObjectLink)RunReadObjectLink(CreateFromIndex(38608));
                        // The link's type is set before it is added, so every link in the list
                        // already carries its type.
                        SetLinkType(link, CreateFromIndex(43326));
                        record.GetObjectLinks().Add(link);
                        break;
                    }
                    case TagTables.RecordField.File:
                        // Each File tag starts a fresh MediaFile and adds it to the record. Later
                        // Format tags then apply to this newest file.
                        file = new Gedcom5.MediaFile();
                        file.SetFileSize(GetLineNumber());
                        file.Reference = (string)ReadNextValue();
                        record.Files.Add(file);
                        break;
                    case TagTables.RecordField.Object:
                        record.GetObjectLinks().Add((Gedcom5.ObjectLink)RunReadObjectLink(CreateFromIndex(43368)));
                        break;
                    case TagTables.RecordField.Quality:
                        // Quality and Rating both assign record.Rating, using different check
                        // delegates and limits (1 and 5). If both appear, the one read later wins.
                        record.Rating = ParseDecimalValue(CachedDelegates.Instance.IsZeroToOneChecked, 1);
                        break;
                    case TagTables.RecordField.Rating:
                        record.Rating = ParseDecimalValue(CachedDelegates.Instance.IsZeroToFiveChecked, 5);
                        break;
                    case TagTables.RecordField.Place:
                        record.Place = (string)ReadNextValue();
                        break;
                    case TagTables.RecordField.Date:
                        record.Date.SetDateText((string)ReadValue3());
                        break;
                    case TagTables.RecordField.Custom:
                    {
                        List<Gedcom5.Extension> extensions = record.GetExtensions();
                        // The extension keeps the raw tag, the trimmed hierarchy path as its
                        // level, and the current value as data, so tags without a dedicated case
                        // are still kept.
                        Gedcom5.Extension extension = new Gedcom5.Extension { Tag = (string)GetHierarchyTag(GetCurrentRecord()) };
                        SetExtensionLevel(extension, TrimText(GetHierarchyPath(GetCurrentRecord())));
                        extension.Data = (string)ReadCurrentValue();
                        extensions.Add(extension);
                        break;
                    }
                    case TagTables.RecordField.Format:
                        file.Format = (string)ReadValue3();
                        break;
                    case TagTables.RecordField.Clip:
                        RunReadCrop(record);
                        break;
                    case TagTables.RecordField.Primary:
                        WriteRecord(GetFactDisplayText(record));
                        break;
                    case TagTables.RecordField.SortOrder:
                        WriteRole(GetFactSortKey(record));
                        break;
                    // Private is recognised but needs no action; the next loop pass moves past it.
                    case TagTables.RecordField.Private:
                        break;
                    case TagTables.RecordField.Blob:
                    case TagTables.RecordField.Source:
                    case TagTables.RecordField.RecordId:
                    case TagTables.RecordField.Refn:
                    case TagTables.RecordField.Change:
                    case TagTables.RecordField.Description:
                    // The listed kinds and any unlisted ones are skipped with AdvanceCursor, not
                    // parsed.
                    default:
                        AdvanceCursor();
                        break;
                }
            }

            // The record is registered only after all its child lines are consumed. The returned
            // id is read from the record itself, not from the earlier setter argument.
            multimediaById.Add(record.Id, record);
            return (string)GetFactId(record);
        }
    }
}
