/*
 * Writes the record sections of the export (sources, repositories, authors, tasks and a closing
 * line) plus the custom identifiers that those record kinds share. Each Write method walks one
 * collection on this.dataCollection and opens every item with WriteField, passing a key from that
 * kind's xref map. It then writes the item's values as numbered levels, where a larger number
 * nests under the nearest smaller one above it. Links between records (source to repository, task
 * to source, repository or person) look up keys in the same maps used to open those records, so
 * each reference carries the same key as its target. WriteCustomIds writes the identifier lines
 * for sources, repositories, authors and tasks.
 */
namespace FamilyTreeExport2
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using AppEnvironment;
    using Caching;
    using Telvozo.MyFamilyTree;
    using CollectionUtilities;
    using Core.Linq;
    using Localization3;
    using CollectionExtensions = CollectionUtilities.CollectionExtensions;
    using GuidEncoder = AppEnvironment.GuidEncoder;

    internal partial class GedcomWriter : IDisposable
    {
        private void WriteSources()
        {
            foreach (Source source in this.dataCollection.SourceCollection)
            {
                // The key comes from sourceXrefs by source.Id; WriteTasks looks up task source ids
                // in the same map, so a task's reference carries the same key as the source record
                // opened here.
                WriteField(StringTable.GetString(45892), (string)LookupKey(this.sourceXrefs, source.Id));

                // The level 1 data header is written only when there is at least one event, an
                // agency or data notes, so a source with none of these gets no empty header.
                if (source.DataEvents.Any() || !IsBlank(GetResponsibleAgency(source)) || ((NoteCollection)GetDataNotes(source)).Notes.Any())
                {
                    WriteIndentedLine(1, (string)LookupText(46186));

                    // Each data event gets a level 2 line holding its event type as text, with its
                    // date period and place nested at level 3 beneath it.
                    foreach (SourceDataEvent d in source.DataEvents)
                    {
                        WriteNamedValue(2, StringTable.GetString(38572), GetEventType(d).ToString(), true, null);
                        WriteCustomDate(3, (CustomDate)GetDatePeriod(d), null);
                        WritePlace(3, (Place)GetPlaceDetails(d));
                    }

                    WriteNamedValue(2, (string)LookupText(46972), (string)GetResponsibleAgency(source), false, null);
                    WriteNoteCollection(2, (NoteCollection)GetDataNotes(source));
                }
                WriteOptionalValue(1, (string)LookupText(46126), (string)GetSourceAuthor(source), false);
                WriteOptionalValue(1, (string)LookupText(39646), (string)GetSourceTitle(source), false);
                WriteOptionalValue(1, StringTable.GetString(46138), (string)GetAbbreviation(source), false);
                WriteOptionalValue(1, (string)LookupText(46162), source.Publisher, false);
                WriteFormattedText(1, (IFormattedText)GetActualText(source), StringTable.GetString(46174));

                // Citations are grouped by repository id, so a source that cites one repository
                // several times gets a single repository reference with all call numbers and notes
                // under it.
                foreach (var repositoryGroup in source.Repositories.GroupBy(citation => citation.Repository))
                {
                    // A citation whose repository is not in RepositoryCollection is skipped.
                    // WriteRepositories only writes records from that collection, so no reference
                    // is written to a record that has none.
                    if (this.dataCollection.RepositoryCollection.Find(repositoryGroup.Key, null) == null)
                    {
                        continue;
                    }

                    WriteEntry(1, (string)LookupText(45904), (string)LookupKey(this.repositoryXrefs, repositoryGroup.Key));

                    // Notes from every citation in the group are collected here and written once
                    // after the loop, rather than once per citation.
                    List<Note> notes = new List<Note>();

                    foreach (SourceRepositoryCitation r in repositoryGroup)
                    {
                        notes.AddRange(((NoteCollection)GetRepositoryNotes(r)).Notes);

                        // The media type is written only for citations with a call number, since
                        // its lines nest under the call number line at levels 3 and 4.
                        if (!IsBlank(GetCallNumber(r)))
                        {
                            WriteNamedValue(2, StringTable.GetString(46150), (string)GetCallNumber(r), false, null);

                            (string, string) multimediaType = GetMediaTypeLabel(r.MultimediaType, GetRepositoryMultimediaType(r));
                            WriteNamedValue(3, StringTable.GetString(53502), multimediaType.Item1, false, null);
                            WriteNamedValue(4, (string)LookupText(53384), multimediaType.Item2, false, null);
                        }
                    }

                    var notelist = new NoteCollection();

                    // Notes are deduplicated by XmlText, keeping the first of each. For example,
                    // two citations of one repository with the same note text give one note, not
                    // two.
                    CollectionExtensions.AddRange(notelist.Notes, SequenceExtensions.DistinctBy(notes, n => n.XmlText));
                    WriteNoteCollection(2, notelist);
                }

                // All three flags are true, so the object id, external references and file numbers
                // are all written for the source.
                WriteCustomIds(1, (string)GetObjectId(source), source.CustomIds, true, true, true);
                WriteDateWithNotes(1, GetLastSaved(source), (NoteCollection)GetSourceLastSavedNotes(source));
                WriteDateIfPresent(1, GetCreated(source));
                WriteNoteCollection(1, source.Notes);
                WriteMultimediaRefs(1, source.Multimedia);
            }
        }

        private void WriteRepositories()
        {
            foreach (Repository repository in this.dataCollection.RepositoryCollection)
            {
                // Repository records are opened with keys from repositoryXrefs, the same map used
                // for source and task references to repositories.
                WriteField((string)LookupText(45904), (string)LookupKey(this.repositoryXrefs, GetObjectId(repository)));
                WriteNamedValue(1, (string)LookupText(46008), (string)GetRepositoryTitle(repository), false, Telvozo.MyFamilyTreeLocalization.Properties.Resources.Repositories_NoTitle);
                WriteContactInfo(1, (Address)GetRepositoryAddress(repository));
                WriteNoteCollection(1, (NoteCollection)GetRepositoryNotes2(repository));
                WriteCustomIds(1, (string)GetObjectId(repository), repository.CustomIds, true, true, true);
                WriteDateWithNotes(1, GetLastSaved(repository), (NoteCollection)GetRepositoryLastSavedNotes(repository));
                WriteDateIfPresent(1, GetCreated(repository));
            }
        }

        private void WriteAuthors()
        {
            foreach (Author author in (Collection<Author>)GetAuthorCollection(this.dataCollection))
            {
                // Author keys come from authorXrefs through GetOrFormat on the author's object id.
                WriteField((string)LookupText(45974), ((KeyedStringCache)this.authorXrefs).GetOrFormat((string)GetObjectId(author)));

                // A blank author name is replaced by the resource from GetUnknownResource, so
                // every author record still gets a name line.
                string name = IsBlank(GetAuthorName(author)) ? (string)GetUnknownResource() : author.Name;
                WriteNamedValue(1, (string)LookupText(46008), name, false, null);

                WriteContactInfo(1, (Address)GetAuthorAddress(author));
                WriteMultimediaRefs(1, author.Multimedia);

                // Each language is written as a separate level 1 line through WriteNonEmptyText.
                foreach (var lan in author.Languages)
                {
                    WriteNonEmptyText(1, lan);
                }

                WriteCustomIds(1, (string)GetObjectId(author), author.CustomIds, true, true, true);
                WriteNoteCollection(1, (NoteCollection)GetAuthorNotes(author));
                WriteDateWithNotes(1, author.LastSaved, (NoteCollection)GetAuthorLastSavedNotes(author));
                WriteDateIfPresent(1, GetCreated(author));
            }
        }

        /// <summary>
        /// Writes a single level 0 line built from one looked-up text.
        /// </summary>
        private void WriteTrailer()
        {
            WriteIndentedLine(0, (string)LookupText(45938));
        }

        private void WriteTasks()
        {
            // With no tasks the method returns at once and writes nothing.
            if (!this.dataCollection.TaskCollection.Any())
            {
                return;
            }

            foreach (Task task in this.dataCollection.TaskCollection)
            {
                // Task records are keyed through taskXrefs by the task's object id.
                WriteField((string)LookupText(53610), this.taskXrefs.GetOrFormat((string)GetObjectId(task)));
                WriteCustomIds(1, (string)GetObjectId(task), task.CustomIds, true, true, true);
                WriteNamedValue(1, StringTable.GetString(53624), (string)GetTaskDescription(task), false, null);
                WriteNamedValue(1, (string)LookupText(53662), (string)GetTaskTitle(task), false, null);
                WriteNamedValue(1, (string)LookupText(53688), (string)GetTaskComments(task), false, null);
                WriteNamedValue(1, (string)LookupText(53718), (string)GetTaskResults(task), false, null);
                WriteNamedValue(1, (string)LookupText(53746), task.Location, false, null);
                WriteCustomDate(1, (CustomDate)GetTaskOpenDate(task), (string)LookupText(53778));
                WriteCustomDate(1, task.ReviewDate, (string)LookupText(53814));
                WriteCustomDate(1, (CustomDate)GetTaskClosedDate(task), StringTable.GetString(53852));
                WriteTaskStatus(1, GetTaskStatus(task), task.CustomStatus);
                WriteTaskPriority(1, GetTaskPriority(task), (string)GetTaskCustomPriority(task));
                WriteNamedValue(1, (string)LookupText(53890), (string)GetTaskCategory(task), false, null);
                WriteNamedValue(1, StringTable.GetString(53922), task.Type, false, null);

                // The source reference is written only when the task has a source id, so no key is
                // looked up for an empty id.
                if (!IsNullOrEmptyString(GetTaskSourceId(task)))
                {
                    WriteEntry(1, (string)LookupText(45892), (string)LookupKey(this.sourceXrefs, GetTaskSourceId(task)));
                }

                // Likewise, the repository reference is written only for a non-empty repository
                // id.
                if (!string.IsNullOrEmpty((string)GetTaskRepositoryId(task)))
                {
                    WriteEntry(1, (string)LookupText(45904), ((KeyedStringCache)this.repositoryXrefs).GetOrFormat((string)GetTaskRepositoryId(task)));
                }

                if (task.People.Any())
                {
                    // Each linked person gets its own level 1 reference, keyed through
                    // personXrefs.
                    foreach (string person in task.People)
                    {
                        WriteEntry(1, (string)LookupText(45880), (string)LookupKey(this.personXrefs, person));
                    }
                }

                WriteDateIfPresent(1, GetCreated(task));
                WriteDateWithNotes(1, GetLastSaved(task), (NoteCollection)GetTaskLastSavedNotes(task));
            }
        }

        /// <summary>
        /// Writes identifier lines at the given level, with type lines one level deeper. Each flag
        /// turns off one group of lines: includeUid turns off the object id and Uid-kind ids,
        /// includeReferences the external references, and includeFileNumbers the four file-number
        /// kinds.
        /// </summary>
        private void WriteCustomIds(int level, string id, IEnumerable<CustomUniqueId> customIds, bool includeFileNumbers = true, bool includeReferences = true, bool includeUid = true)
        {
            // The object id is written first, after GuidEncoder.FormatLowercase. A blank id, or
            // includeUid false, writes nothing here.
            if (!string.IsNullOrWhiteSpace(id) && includeUid)
            {
                WriteNamedValue(level, StringTable.GetString(43368), AppEnvironment.GuidEncoder.FormatLowercase(id), false, null);
            }

            foreach (CustomUniqueId customId in customIds)
            {
                // Custom ids with a blank Id are skipped, so no line or type line is written for
                // them.
                if (string.IsNullOrWhiteSpace(customId.Id))
                {
                    continue;
                }

                // Kinds not listed in this switch fall through it and write nothing.
                switch (customId.Kind)
                {
                    // An external reference writes its id at the given level and its Type one
                    // level below. For example, at level 1 an id "abc" with type "X" gives "abc"
                    // at level 1 and "X" at level 2.
                    case IdKind.ExternalReferenceId:
                        if (includeReferences)
                        {
                            WriteNamedValue(level, StringTable.GetString(53946), customId.Id, false, null);
                            WriteNamedValue(level + 1, StringTable.GetString(46938), customId.Type, false, null);
                        }

                        break;

                    // All four file-number kinds share one tag, with the Type line below telling
                    // them apart only by the custom id's own Type.
                    case IdKind.PermanentRecordFileNumber:
                    case IdKind.AncestralFileNumber:
                    case IdKind.AutomatedRecordId:
                    case IdKind.UserReferenceNumber:
                        if (includeFileNumbers)
                        {
                            WriteNamedValue(level, StringTable.GetString(53958), customId.Id, false, null);
                            WriteNamedValue(level + 1, StringTable.GetString(46938), customId.Type, false, null);
                        }

                        break;

                    // A Uid-kind custom id is written as given, without the lowercase formatting
                    // applied to the object id, and with no type line.
                    case IdKind.Uid:
                        if (includeUid)
                        {
                            WriteNamedValue(level, StringTable.GetString(43368), customId.Id, false, null);
                        }

                        break;
                }
            }
        }
    }
}
