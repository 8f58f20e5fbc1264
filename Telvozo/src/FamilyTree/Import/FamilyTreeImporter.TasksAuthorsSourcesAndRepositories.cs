/*
 * Converts records from a parsed GEDCOM-style file into objects in the shared data collection:
 * tasks, one author, sources, repositories and packaged media files. Repositories, sources and
 * media register their new object ids in RepositoryIds, SourceIds and MediaIds, keyed by the
 * record's 1-based position in its input list. Sources look up repositories, and tasks look up
 * repositories, sources and PersonIds. So ImportRepositories must run before ImportSources, and
 * both before ImportTasks; otherwise the TryGetValue lookups fail and the links are silently left
 * out.
 */
using Telvozo.MyFamilyTree;
using Genealogy7;
using Localization3;
using PackagedFileHelpers;
using StringExtensions;
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace FamilyTree.Import
{
    internal partial class FamilyTreeImporter
    {
        /// <summary>
        /// Chargement des tâches dans MFT
        /// </summary>
        private static void ImportTasks()
        {
            // Each task record with a positive id becomes one Task, which is added to
            // TaskCollection at the end of the loop body.
            foreach (GedcomFile.TaskRecord record in TaskRows)
            {
                // A fresh filter is made for each task; its TargetCode is set further down from
                // the task's owning association.
                PersonFilter filter = new PersonFilter();

                // Task ids are 1-based positions into Associations; zero or negative means the task has
                // no owning person and is skipped entirely.
                if (GetTaskId(record) <= 0)
                {
                    continue;
                }

                // The record's title, dates, description, results and location are copied onto the
                // new task before ids, status and links are attached.
                Task task = new Task();
                SetTaskTitle(task, BoxIntValue(GetTaskItem(record)));
                task.OpenDate = (CustomDate)WrapValue(record.Date);
                SetTaskReviewDate(task, WrapValue(GetTaskValue(record)));
                task.ClosedDate = (CustomDate)WrapValue(GetTaskDetail(record));
                SetTaskDescription(task, ConvertIntToValue(record.Note));
                task.Results = (string)ConvertIntToValue(GetTaskComment(record));
                task.Location = GetNoteText(GetTaskLocation(record));

                // A custom unique id is attached only when the text is not blank, so empty fields
                // add no entry to CustomIds.
                string customId = (string)BoxIntValue(GetTaskField(record));
                if (!IsBlankString(customId))
                {
                    CustomUniqueId uniqueId = new CustomUniqueId();
                    SetUniqueId(uniqueId, customId);
                    SetUniqueIdType(uniqueId, GetConstantText(78834));
                    task.CustomIds.Add(uniqueId);
                }

                // Status is either Completed or Open, depending on the record's completion flag.
                SetTaskStatus(task, IsTaskCompleted(record) ? TaskStatus.Completed : TaskStatus.Open);
                SetTaskPriority(task, TaskPriority.Custom);

                // Priority is always set to Custom, and the record's numeric level is kept as text
                // formatted with the invariant culture, so a byte of 3 is stored as "3" whatever
                // the current culture.
                byte priority = GetTaskPriorityLevel(record);
                task.CustomPriority = priority.ToString((IFormatProvider)GetInvariantCulture());

                // The category is a 1-based index into Categories, and zero means none; for
                // example, a category of 2 reads Categories[1].
                if (GetTaskCategory(record) > 0)
                {
                    task.Category = (string)BoxIntValue(GetCategoryCode(Categories[GetTaskCategory(record) - 1]));
                }

                // The association at the task's 1-based id supplies the marker, and every
                // association matching it is linked, so one task can reference several people;
                // associations whose person id is not in PersonIds are dropped.
                filter.TargetCode = Associations[GetTaskId(record) - 1].GetMarker();
                foreach (GedcomFile.AssociationRecord person in Associations.Where(filter.Matches))
                {
                    if (PersonIds.TryGetValue(GetPersonLinkId(person), out string personId))
                    {
                        task.People.Add(personId);
                    }
                }

                // The repository is linked only if its position was registered by
                // ImportRepositories; skipped or missing repositories leave the task without one.
                if (RepositoryIds.TryGetValue(GetTaskRepository(record), out string repositoryId))
                {
                    GetRepositoryTitle(((DataCollection)dataCollection).RepositoryCollection.Find(repositoryId, null));
                    SetTaskRepositoryId(task, repositoryId);
                }

                // Likewise, the source link depends on SourceIds having been filled by
                // ImportSources.
                if (SourceIds.TryGetValue(GetTaskSource(record), out string sourceId))
                {
                    GetSourceHeading(((DataCollection)dataCollection).SourceCollection.Find(sourceId, null));
                    task.SourceId = sourceId;
                }

                ((DataCollection)dataCollection).TaskCollection.Add(task);
            }
        }

        /// <summary>
        /// Chargement de l'auteur dans MFT
        /// </summary>
        private static void ImportAuthors()
        {
            // Exactly one author is created per import and marked as primary.
            Author author = new Author();
            SetAuthorIsPrimary(author, true);

            author.Name = (string)ComposeName(GetAuthorField1(AuthorSource), GetAuthorSurname(AuthorSource), 0);

            // The four address parts are joined with the separator text from string 20150, leaving
            // out blank parts.
            SetAddressDetails(author.Address, StringHelpers.JoinNonBlankValues(StringTable.GetString(20150), new string[]
            {
                (string)BoxIntValue(GetAuthorAddressLine1(AuthorSource)),
                (string)BoxIntValue(GetAuthorAddressLine2(AuthorSource)),
                (string)BoxIntValue(GetAuthorField2(AuthorSource)),
                (string)BoxIntValue(GetAuthorField3(AuthorSource))
            }));

            ((Address)GetAuthorAddress(author)).Phone = (string)BoxIntValue(GetAuthorPhone(AuthorSource));
            ((Address)GetAuthorAddress(author)).Email = (string)BoxIntValue(GetAuthorEmail(AuthorSource));

            // An ancestral file number is attached as a typed custom id only when it holds
            // non-whitespace text.
            string afn = (string)BoxIntValue(GetAuthorAfn(AuthorSource));
            if (!string.IsNullOrWhiteSpace(afn))
            {
                CustomUniqueId uniqueId = new CustomUniqueId();
                SetUniqueId(uniqueId, afn);
                SetUniqueIdType(uniqueId, GetConstantText(39072));
                SetUniqueIdKind(uniqueId, IdKind.AncestralFileNumber);

                author.CustomIds.Add(uniqueId);
            }

            ((Collection<Author>)GetAuthorCollection(dataCollection)).Add(author);
        }

        /// <summary>
        /// Chargement des sources dans MFT
        /// </summary>
        private static void ImportSources()
        {
            // The index counts every record, including skipped ones, so SourceIds keys match
            // positions in Sources; if the second record is flagged, the third is still registered
            // under 3.
            int index = 0;

            foreach (GedcomFile.SourceRecord record in Sources)
            {
                index++;

                if (HasSourceFlag(record))
                {
                    continue;
                }

                Source source = new Source();
                // The id is registered as soon as the source is created, before its fields are
                // filled.
                SourceIds.Add(index, (string)GetObjectId(source));

                SetSourceAuthor(source, BoxIntValue(GetSourceRecordAuthor(record)));
                source.Title = GetNoteText(GetSourceRecordTitle(record));
                SetSourcePublisher(source, BoxIntValue(GetSourceRecordPublisher(record)));
                SetSourceAbbreviation(source, BoxIntValue(GetSourceRecordShortTitle(record)));
                SetSourceNoteText(source, BuildFlatNote(GetSourceRecordActualText(record)));
                AddNoteToCollection(GetSourceNotes(source), CreateNoteCollection(record.Comments));

                // A repository citation with its call number is added only when the record's
                // repository position was registered by ImportRepositories.
                if (RepositoryIds.TryGetValue(record.Repository, out string repositoryId))
                {
                    SourceRepositoryCitation citation = new SourceRepositoryCitation();
                    citation.Repository = repositoryId;
                    SetRepositoryCitationCallNumber(citation, GetNoteText(record.CallNumber));

                    source.Repositories.Add(citation);
                }

                ApplyConfiguredStep(record.Multimedia, source);

                ((DataCollection)dataCollection).SourceCollection.Add(source);
            }
        }

        /// <summary>
        /// Chargement des référentiels dans MFT
        /// </summary>
        private static void ImportRepositories()
        {
            // As with sources, the index advances for every record so that RepositoryIds keys
            // equal 1-based positions in Repositories.
            int index = 0;

            foreach (GedcomFile.PlaceRecord record in Repositories)
            {
                Repository repository = new Repository();
                index++;

                // A flagged record is skipped after its index is consumed, and the Repository
                // already created for it is discarded.
                if (IsAddressFlagSet(record))
                {
                    continue;
                }

                RepositoryIds.Add(index, repository.Id);

                SetRepositoryTitle(repository, BoxIntValue(GetAddressName(record)));

                // The address lines are joined the same way as the author's, omitting blank parts.
                SetAddressDetails(repository.Address, StringHelpers.JoinNonBlankValues((string)GetConstantText(20150), new string[]
                {
                    (string)BoxIntValue(GetAddressLine1(record)),
                    (string)BoxIntValue(GetAddressLine2(record)),
                    (string)BoxIntValue(GetAddressField1(record)),
                    (string)BoxIntValue(GetAddressField2(record))
                }));

                SetAddressPhone(GetRepositoryAddress(repository), GetNoteText(GetAddressPhone(record)));
                AddNoteToCollection(GetRepositoryNotes(repository), CreateNoteCollection(GetAddressNote(record)));

                ((DataCollection)dataCollection).RepositoryCollection.Add(repository);
            }
        }

        /// <summary>
        /// Chargement des médias dans MFT
        /// </summary>
        private static void ImportPackagedFiles()
        {
            // The index also advances when a file cannot be created, so MediaIds keys stay aligned
            // with positions in PackagedFiles and have gaps where creation failed.
            int index = 0;

            foreach (GedcomFile.MediaFile media in PackagedFiles)
            {
                index++;

                PackagedFile file = PackagedFileUtil.CreatePackagedFile(GetNoteText(GetMediaFileName(media)), dataCollection, SearchPaths, null, null);

                // A null result from CreatePackagedFile means nothing is registered or added for
                // that media record.
                if (file != null)
                {
                    SetPackagedFilePropertiesTitle(GetPackagedFileProperties(file), GetNoteText(GetMediaFileCaption(media)));
                    SetPackagedFilePropertiesDescription(GetPackagedFileProperties(file), GetFlatNoteText(BuildNote(GetMediaFileDescription(media))));

                    MediaIds.Add(index, (string)GetObjectId(file));

                    ((DataCollection)dataCollection).PackagedFileCollection.Add(file);
                }

                // A null file gives a null photo, so frame and field data are forwarded only for
                // files created as photos.
                Photo photo = (object)file as Photo;
                if (photo != null)
                {
                    ForwardToExternalHandler(photo, media.GetFrames(), GetMediaFileField1(media), GetMediaFileField2(media), GetMediaFileField3(media), IsMediaFileFlagSet1(media), IsMediaFileFlagSet2(media), GetMediaFileField4(media));
                }
            }
        }
    }
}
