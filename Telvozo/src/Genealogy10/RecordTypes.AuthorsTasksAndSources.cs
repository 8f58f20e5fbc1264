using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using App.Values;
using Localization3;
using StringExtensions;

namespace Genealogy10
{
    internal partial class RecordTypes
    {
        /// <summary>
        /// Builds one author, marked as primary, from the class records found by name. It adds the
        /// author to the author collection and then sets the family title from a separate class
        /// record.
        /// </summary>
        private static void ImportAuthors()
        {
            ClassRecord firstEntry;
            ClassRecord nameEntry;
            ClassRecord addressLine1;
            ClassRecord addressLine2;
            ClassRecord addressLine3;
            ClassRecord phonePart1;
            ClassRecord phonePart2;
            ClassRecord noteEntry;
            ClassRecord emailEntry;
            ClassRecord websiteEntry;
            ClassRecord titleEntry;

            ClassRecordsByName.TryGetValue(StringTable.GetString(105320), out firstEntry);
            ClassRecordsByName.TryGetValue((string)GetResourceString(105342), out nameEntry);
            ClassRecordsByName.TryGetValue((string)GetResourceString(105364), out addressLine1);
            ClassRecordsByName.TryGetValue((string)GetResourceString(105386), out addressLine2);
            ClassRecordsByName.TryGetValue((string)GetResourceString(105408), out addressLine3);
            ClassRecordsByName.TryGetValue((string)GetResourceString(105430), out phonePart1);
            ClassRecordsByName.TryGetValue((string)GetResourceString(105452), out phonePart2);
            ClassRecordsByName.TryGetValue((string)GetResourceString(105474), out noteEntry);
            ClassRecordsByName.TryGetValue(StringTable.GetString(105496), out emailEntry);
            ClassRecordsByName.TryGetValue((string)GetResourceString(105518), out websiteEntry);

            // Only this one author is created per call; each value comes from a class record's
            // Setting, or null if that record was not found.
            Telvozo.MyFamilyTree.Author author = new Telvozo.MyFamilyTree.Author();
            SetAuthorIsPrimary(author, true);
            SetAuthorName(author, nameEntry?.Setting);

            Telvozo.MyFamilyTree.Address address = author.Address;
            string separator = StringTable.GetString(20150);
            string[] addressLines = new string[] { addressLine1?.Setting, addressLine2?.Setting, addressLine3?.Setting };
            address.Details = StringHelpers.JoinNonBlankValues(separator, addressLines);

            object phoneSeparator = GetResourceString(20150);
            string[] phoneParts = new string[] { phonePart1?.Setting, phonePart2?.Setting };
            // string.Join turns a null part into an empty string, so the separator is still
            // written when only one of the two phone parts exists.
            SetAddressPhone(author.Address, string.Join((string)phoneSeparator, phoneParts));

            // Each field is read through the null-conditional, so a key missing from ClassRecordsByName leaves
            // that field null instead of failing the import.
            SetAddressEmail(GetAuthorAddress(author), emailEntry?.Setting);
            SetAddressWebsite(GetAuthorAddress(author), websiteEntry?.Setting);
            SaveText(author, new TextValue { Value = noteEntry?.Setting });
            ((Collection<Telvozo.MyFamilyTree.Author>)GetAuthorCollection((Telvozo.MyFamilyTree.DataCollection)LockObject)).Add(author);

            ClassRecordsByName.TryGetValue(StringTable.GetString(105540), out titleEntry);
            object familyProperties = GetFamilyProperties((Telvozo.MyFamilyTree.DataCollection)LockObject);
            string title = titleEntry?.Setting;
            // A missing title record stays null; only a found title is passed through TrimText.
            SetFamilyTitle((Telvozo.MyFamilyTree.FamilyProperties)familyProperties, title == null ? null : TrimText(title));
        }

        private static void ImportTasks()
        {
            foreach (ToDoRecord record in ToDosById.Values)
            {
                Telvozo.MyFamilyTree.Task task = new Telvozo.MyFamilyTree.Task();
                TextValue text = GetTaskNotesText(record);
                SetTaskTitle(task, (string)LoadTaskById(text.Value));
                // All three dates go through ParseCustomDate with the same second argument, so
                // open, review and closed dates are parsed the same way.
                task.OpenDate = ParseCustomDate(record.OpenedDate, 0);
                SetTaskReviewDate(task, ParseCustomDate(record.ReminderDate, 0));
                SetTaskClosedDate(task, ParseCustomDate(GetTaskClosedDate(record), 0));
                text = GetTaskDescription(record);
                task.Description = (string)LoadTaskById(text.Value);
                text = record.Results;
                task.Results = (string)LoadTaskById(text.Value);
                // The place is built from GetTaskSortIndex; the same index is used for the
                // LocalitiesById lookup below.
                task.Location = GetPlaceDescription((Telvozo.MyFamilyTree.Place)RunBuildPlace(GetTaskSortIndex(record)));

                text = GetTaskNoteText(record);
                // A custom id is added only when the note text is not blank; the text is read
                // again before the replacements are applied.
                if (!IsBlankString(text.Value))
                {
                    Telvozo.MyFamilyTree.CustomUniqueId uniqueId = new Telvozo.MyFamilyTree.CustomUniqueId();
                    text = GetTaskNoteText(record);
                    SetUniqueIdValue(uniqueId, ApplyTextReplacements(text.Value));
                    // The id type comes from resource 78834, the same one ImportSources uses for
                    // its custom ids.
                    SetUniqueIdType(uniqueId, GetResourceString(78834));
                    task.CustomIds.Add(uniqueId);
                }

                // Flag values 0, 1 and 2 each map to a type resource; any other value leaves the
                // task type unset.
                switch (GetTaskFlagByte(record))
                {
                    case 0:
                        task.Type = (string)GetResourceString(105560);
                        break;
                    case 1:
                        SetTaskType(task, GetResourceString(105580));
                        break;
                    case 2:
                        SetTaskType(task, GetResourceString(103202));
                        break;
                }

                // Only a status of 1 gives Closed; 0, 2 or any other value gives Open.
                SetTaskStatus(task, GetTaskStatus(record) == 1
                    ? Telvozo.MyFamilyTree.TaskStatus.Closed
                    : Telvozo.MyFamilyTree.TaskStatus.Open);

                // As with the type, priority values outside 0 to 2 leave the priority at its
                // default.
                switch (GetTaskPriority(record))
                {
                    case 0:
                        task.Priority = Telvozo.MyFamilyTree.TaskPriority.Low;
                        break;
                    case 1:
                        SetTaskPriority(task, Telvozo.MyFamilyTree.TaskPriority.Medium);
                        break;
                    case 2:
                        SetTaskPriority(task, Telvozo.MyFamilyTree.TaskPriority.High);
                        break;
                }

                CategoryRecord category;
                // Category ids with no CategoriesById entry leave the category unset.
                if (CategoriesById.TryGetValue(GetTaskOrder(record), out category))
                {
                    text = GetCategoryText(category);
                    SetTaskCategory(task, (string)LoadTaskById(text.Value));
                }

                LocalityRecord bundle;
                // When a locality exists for the sort index, its text is applied through
                // SetTaskLocation after the place description was assigned to Location above.
                if (LocalitiesById.TryGetValue(GetTaskSortIndex(record), out bundle))
                {
                    text = GetTaskLocationText(bundle);
                    SetTaskLocation(task, (string)LoadTaskById(text.Value));
                }

                string repositoryId;
                // LabelById holds repository object ids added by ImportRepositories, keyed by
                // address id, so this link appears only for repositories it created.
                if (LabelById.TryGetValue(GetTaskRepoIndex(record), out repositoryId))
                {
                    Telvozo.MyFamilyTree.Repository repository = ((Telvozo.MyFamilyTree.DataCollection)LockObject).RepositoryCollection.Find(repositoryId, null);
                    SetTaskRepositoryId(task, repository.Id);
                }

                string person;
                // The person is linked by ItemRecordId through NameById; a record without a name
                // entry gets no people.
                if (NameById.TryGetValue(record.ItemRecordId, out person))
                {
                    task.People.Add(person);
                }

                ((Telvozo.MyFamilyTree.DataCollection)LockObject).TaskCollection.Add(task);
            }
        }

        /// <summary>
        /// Creates one repository for each address id that is referenced by a source or a task and
        /// has an AddressRecord. It maps each id to the new repository's object id in LabelById.
        /// </summary>
        private static void ImportRepositories()
        {
            IEnumerable<int> sourceIds = SourcesById.Values.Select<SourceRecord, int>(DelegateCache.FuncParsers.CompareSourceRecord);
            IEnumerable<int> taskIds = ToDosById.Values.Select<ToDoRecord, int>(DelegateCache.FuncParsers.CompareToDoRecord);
            // Sources and tasks can refer to the same address id. Distinct keeps one of each, so
            // two sources and a task all pointing to id 7 give one repository and one LabelById
            // entry.
            List<int> ids = sourceIds.Concat(taskIds).Distinct().ToList();
            foreach (int id in ids)
            {
                AddressRecord addressRecord;
                // Ids with no AddressRecord produce no repository and no LabelById entry, so later
                // lookups for them find nothing.
                if (!AddressRecords.TryGetValue(id, out addressRecord))
                {
                    continue;
                }
                Telvozo.MyFamilyTree.Repository repository = new Telvozo.MyFamilyTree.Repository();
                string title;
                // LoadContactAddress returns both the address and, through the out parameter, the
                // repository title.
                repository.Address = LoadContactAddress(id, out title);
                repository.Title = title;
                SaveText(repository, GetAddressLine3Text(addressRecord));
                ((Telvozo.MyFamilyTree.DataCollection)LockObject).RepositoryCollection.Add(repository);
                // The mapping is added after the repository is in RepositoryCollection, so Find in
                // the task and source imports can resolve the stored id.
                LabelById.Add(id, (string)GetObjectId(repository));
            }
        }

        /// <summary>
        /// Builds one source per SourcesById record, together with its notes, multimedia, custom id,
        /// cleaned note text and an optional repository citation.
        /// </summary>
        private static void ImportSources()
        {
            foreach (SourceRecord record in SourcesById.Values)
            {
                Telvozo.MyFamilyTree.Source source = new Telvozo.MyFamilyTree.Source();
                // The source's object id is recorded before its fields are filled, keyed by
                // GetSourceIndex, so the index maps to this source.
                CitationTitles.Add(GetSourceIndex(record), (string)GetObjectId(source));

                TextValue text = GetSourceFirstText(record);
                source.Author = (string)LoadTaskById(text.Value);
                text = GetSourceSecondText(record);
                // The title and the abbreviation come from the same second text. The title goes
                // through ApplyTextReplacements, while the abbreviation goes through LoadTaskById.
                source.Title = ApplyTextReplacements(text.Value);
                text = GetSourceSecondText(record);
                source.Abbreviation = (string)LoadTaskById(text.Value);
                text = GetSourceThirdText(record);
                SetSourcePublisher(source, (string)LoadTaskById(text.Value));
                text = GetSourceFourthText(record);
                SetSourceText(source, (Telvozo.MyFamilyTree.FlatNote)LoadSourceById(text.Value));

                text = GetSourceFifthText(record);
                if (!IsBlankString(text.Value))
                {
                    // ukládá id custom elementu
                    Telvozo.MyFamilyTree.CustomUniqueId uniqueId = new Telvozo.MyFamilyTree.CustomUniqueId();
                    text = GetSourceFifthText(record);
                    SetUniqueIdValue(uniqueId, ApplyTextReplacements(text.Value));
                    SetUniqueIdType(uniqueId, GetResourceString(78834));
                    source.CustomIds.Add(uniqueId);
                }

                // Notes come from the sixth text. Multimedia is attached by SourceId with the
                // fixed argument 40.
                AddNotes(source, GetSourceSixthText(record));
                AddMultimedia(source, record.SourceId, 40);

                text = GetSourceSeventhText(record);
                string value = text.Value;
                string cleaned = null;
                // Three ordinal replacements run in sequence, each on the result of the previous
                // one: first, then second, then removal of the third string. The result is
                // trimmed; a null seventh text saves null text.
                if (value != null)
                {
                    object step = ReplaceWith(value, StringTable.GetString(105612), GetResourceString(37564), StringComparison.Ordinal);
                    if (step != null)
                    {
                        step = ReplaceWith((string)step, GetResourceString(105620), GetResourceString(105628), StringComparison.Ordinal);
                    }
                    if (step != null)
                    {
                        step = ReplaceWith((string)step, GetResourceString(105636), string.Empty, StringComparison.Ordinal);
                    }
                    if (step != null)
                    {
                        cleaned = ((string)step).Trim();
                    }
                }
                SaveText(source, new TextValue { Value = cleaned });

                string repositoryId;
                // GetSourceCount gives the address id of the repository; a citation is built only
                // when ImportRepositories mapped that id.
                if (LabelById.TryGetValue(GetSourceCount(record), out repositoryId))
                {
                    Telvozo.MyFamilyTree.Repository repository = ((Telvozo.MyFamilyTree.DataCollection)LockObject).RepositoryCollection.Find(repositoryId, null);
                    Telvozo.MyFamilyTree.SourceRepositoryCitation citation = new Telvozo.MyFamilyTree.SourceRepositoryCitation
                    {
                        Repository = (string)GetObjectId(repository),
                    };
                    text = GetSourceEighthText(record);
                    // The call number is taken from the eighth text after ApplyTextReplacements.
                    SetCitationCallNumber(citation, ApplyTextReplacements(text.Value));
                    source.Repositories.Add(citation);
                }

                ((Telvozo.MyFamilyTree.DataCollection)LockObject).SourceCollection.Add(source);
            }
        }
    }
}
