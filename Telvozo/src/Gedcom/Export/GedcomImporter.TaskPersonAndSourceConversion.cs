/*
 * Converts parsed genealogy records (research tasks, individuals, sources, repositories and media
 * records) into the tree's model objects. Each Read method casts the untyped record to its
 * concrete record type and creates a fresh model object. It then resolves the record id through a
 * lookup table, copies scalar fields through setters, and hands repeated sub-structures to the
 * shared helpers ReadNotes, ReadNotesByLink, ReadCustomIds, ImportLinkIds and ImportMediaLinks.
 * Notes arrive either embedded in a record or through links resolved against MultimediaById.
 * ReadNotes and ReadStoryNotes split embedded notes on the same restriction value, so a note
 * becomes a regular note or story text, never both.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using App.MathUtilities;
using Telvozo.MyFamilyTree;
using DateParsing;
using DistanceCalculators;
using Genealogy3;
using Localization3;
using PackagedFileHelpers;

namespace Gedcom.Export
{
    internal partial class GedcomImporter : global::Core.GedcomImporter<global::Core.Contexts.SpacedTextParser>
    {
        /// <summary>
        /// Builds a Task from a research-task record; the cast on the next line throws if the
        /// record is of any other type. The change record is applied last, after every other field
        /// has been set.
        /// </summary>
        private static Task ReadTask(object record)
        {
            var task = (GedcomFile.ResearchTask)record;
            var result = new Task();

            // The id is resolved through LookupOrUnknown against EventTags, so a record id that
            // has no entry there still yields an id.
            SetObjectId(result, LookupOrUnknown(GetTaskId(record), EventTags));
            SetTaskTitle(result, task.Title);
            SetTaskDescription(result, GetTaskDescription(record));
            result.Comments = (string)GetTaskComments(record);
            SetTaskResults(result, GetTaskResults(record));
            SetTaskComments(result, GetTaskComments(record));
            SetTaskLocation(result, GetTaskLocation(record));
            SetTaskCategory(result, GetTaskCategory(record));
            result.Type = (string)GetTaskType(record);
            // The open date is converted with DateParser.ToCustomDate, while the closed and review
            // dates go through GetTaskDateText instead.
            SetTaskOpenDate(result, DateParser.ToCustomDate((Genealogy3.GedcomFile.GedcomDate)GetOpenDate(record)));
            SetTaskClosedDate(result, GetTaskDateText(GetClosedDate(record)));
            SetTaskReviewDate(result, GetTaskDateText(GetTaskReviewDate(record)));

            var (taskStatus, customTaskStatus) = ParseTaskStatus(GetTaskStatus(record));
            SetTaskStatusValue(result, taskStatus);
            SetTaskCustomStatus(result, customTaskStatus);

            var (priority, customPriority) = ParseTaskPriority(GetPriority(record));
            result.Priority = priority;
            result.CustomPriority = customPriority;

            // Referenced ids are translated through personIdMap before they are added to
            // result.People.
            ImportLinkIds(task.SourceReferences, result.People, personIdMap);
            result.SourceId = LookupLink(GetTaskSource(record), PersonTags);
            SetTaskRepositoryId(result, LookupLink(GetTaskRepository(record), FamilyTags));
            ReadCustomIds(task.BranchStatus, result.CustomIds);

            ApplyCreatedDate(task.Submitter, result);
            RunImportChangeRecord(GetTaskLinks(record), result, GetTaskLastSavedNotes(result));

            return result;
        }

        /// <summary>
        /// Builds a Person from an individual record. Facts are gathered in a local list, merged
        /// and pruned, and only then attached to the person.
        /// </summary>
        private static Person ReadPerson(object record)
        {
            var individual = (GedcomFile.IndividualRecord)record;
            var newPerson = (Person)CreateUnnamedPerson();
            ClearFacts(GetPersonFacts(newPerson));

            newPerson.Id = LookupOrUnknown(GetPersonId(record), personIdMap);
            SetBiologySex(GetPersonBiology(newPerson), ParseSex(individual.Sex));
            SetPersonPrivacy(newPerson, RunImportPrivacy(GetFactValue(record)));

            var facts = new List<Fact>();
            ImportNames(individual.Names, newPerson.Names);
            // Both imports pass null for their last two arguments and write into the shared local
            // facts list.
            ImportEvents(individual.Facts, facts, null, null);
            ImportNegatedEvents(individual.Relationships, facts, null, null);
            ImportOrdinances(individual.Living, facts);

            ImportMediaLinks(individual.Multimedia, newPerson.Multimedia, newPerson);

            // map Note
            ReadNotes(individual.Notes, newPerson.Notes);
            ReadNotesByLink(individual.Attribution, GetPersonNotes(newPerson));
            ReadCustomIds(individual.BranchStatus, newPerson.CustomIds);
            AddLinkEntry(GetCitationValue(record), newPerson);
            RunImportChangeRecord(GetMediaValue(record), newPerson, GetPersonLastSavedNotes(newPerson));

            ImportLinkIds(individual.Conversation, newPerson.DescendantInterests, personIdMap);
            ImportLinkIds(individual.Bookmark, newPerson.AncestralInterests, personIdMap);
            ImportLinkIds(individual.UserReferences, newPerson.Aliases, personIdMap);
            ImportLinkIds(individual.GroupMembership, newPerson.Authors, AuthorLookup);
            ImportAssociations(individual.Associations, newPerson.Associations);

            // Merging and removal run on the local list before it is added to the person, so the
            // person never holds the unvalidated facts. The fact types affected come from the
            // string table.
            FactValidator.MergeFacts(facts, StringTable.GetString(37236), true);
            FactValidator.MergeFacts(facts, LookupByIndex(37248), true);
            FactValidator.RemoveFacts(facts, StringTable.GetString(13512));
            FactValidator.RemoveFacts(facts, LookupByIndex(37260));

            ReadStoryNotes(individual.Notes, newPerson);
            ImportDnaTests(individual.Changes, individual.OnDemand, individual.VariationRequest, GetPersonBiology(newPerson));

            SetPersonEndOfTree(newPerson, GetIsEndOfTree(record));
            SetPersonFlag1(newPerson, GetFlag1Value(record));
            SetPersonFlag2(newPerson, individual.IsOk);
            newPerson.Flag3 = GetFlag3Value(record);
            SetPersonFlag4(newPerson, GetFlag4Value(record));
            SetPersonFlag5(newPerson, GetFlag5Value(record));
            newPerson.Flag6 = GetFlag6Value(record);
            SetPersonFlag7(newPerson, individual.ProposeToMergeWithInview);
            SetPersonFlag8(newPerson, individual.CanBeChanged);
            newPerson.Flag9 = individual.IsRoot;

            // This is the single point where the validated facts reach the person.
            CollectionUtilities.CollectionExtensions.AddRange<Fact>((ICollection<Fact>)GetPersonFacts(newPerson), facts);

            // Any value in Colored, whatever it is, marks the person as not living. As the last
            // assignment in the method, it overrides whatever IsLiving was before.
            if (individual.Colored.HasValue)
                newPerson.IsLiving = false;

            return newPerson;
        }

        /// <summary>
        /// Builds a Source. Data-level notes, atomic data events, repository citations, media
        /// links, record-level notes and custom ids are filled in that order.
        /// </summary>
        private static Source ReadSource(object record)
        {
            // map Source
            var sourceRecord = (GedcomFile.SourceRecord)record;
            var result = new Source();

            result.Id = LookupOrUnknown(GetFamilyKey(record), PersonTags);
            SetSourceTitle2(result, GetSourceTitle(record));
            SetSourceAuthor(result, sourceRecord.Author);
            SetSourcePublisher(result, sourceRecord.Publisher);
            SetSourceActualText(result, RunReadFlatNote(GetNoteText(record)));
            result.ResponsibleAgency = (string)GetSourceAgency(GetData(record));

            // map Note
            ReadNotes(((GedcomFile.SourceData)GetData(record)).Notes, GetSourceDataNotes(result));
            ReadNotesByLink(sourceRecord.Data.Attribution, GetSourceDataNotes(result));

            // convert atomic Events in to a collection of DataEvents
            foreach (var dataEvent in ((GedcomFile.SourceData)GetData(record)).Events)
            {
                // The event text is split on commas and each piece is parsed to a TypeCode. For
                // example, a value listing two types separated by a comma yields two
                // SourceDataEvent entries that share the same date and place.
                var eventTypes = ((IEnumerable<string>)SplitText(GetMediaItems(GetSourceEvents(dataEvent)), new[] { ',' }))
                    .Select<string, GedcomFile.TypeCode>(AccessorCache.Instance.ParseDescriptor);

                foreach (var eventType in eventTypes)
                {
                    var sourceEvent = new SourceDataEvent();
                    var type = ReadEventType(eventType).Item1;

                    SetSourceEventDescriptor(sourceEvent, type);
                    // The date and place importers are called once per type, inside the inner
                    // loop.
                    SetSourceEventDatePeriod(sourceEvent, RunImportCustomDate(GetSourceEventDate(dataEvent)));
                    SetSourceEventPlaceDetails(sourceEvent, RunImportPlace(GetSourceEventLocation(dataEvent)));

                    result.DataEvents.Add(sourceEvent);
                }
            }

            // map RepositoryCitations
            foreach (var citation in sourceRecord.RepositoryCitations)
            {
                // One SourceRepositoryCitation is produced per call number. A citation with three
                // call numbers adds three entries, and a citation with none adds nothing.
                foreach (var callNumber in citation.CallNumbers)
                {
                    // map RepositoryCitation
                    var repositoryCitation = new SourceRepositoryCitation();

                    SetRepositoryCitationRepository(repositoryCitation, LookupIdOrNull(GetRepositoryCitationId(citation), FamilyTags));
                    repositoryCitation.CallNumber = (string)GetCallNumber(callNumber);
                    var multimedia = ParseMultimediaType(GetRepositoryType(callNumber));
                    SetRepositoryMultimediaType(repositoryCitation, multimedia.Item1);
                    SetRepositoryCustomMultimediaType(repositoryCitation, multimedia.Item2);

                    // notes
                    ReadNotes(citation.Notes, GetRepositoryCitationNotes(repositoryCitation));
                    ReadNotesByLink(citation.Attribution, repositoryCitation.Notes);

                    result.Repositories.Add(repositoryCitation);
                }
            }

            // Add MultimediaLinks
            ImportMediaLinks(sourceRecord.Multimedia, result.Multimedia, null);

            ReadNotes(sourceRecord.Notes, result.Notes);
            ReadNotesByLink(sourceRecord.Attribution, GetSourceNotes(result));

            // Map Custom IDs
            ReadCustomIds(sourceRecord.BranchStatus, result.CustomIds);

            AddLinkEntry(sourceRecord.Submitter, result);
            RunImportChangeRecord(GetNoteLinks(record), result, GetSourceLastSavedNotes(result));

            return result;
        }

        /// <summary>
        /// Builds a Repository: id, title, a combined address and contact block, notes, custom ids,
        /// links and the change record.
        /// </summary>
        private static Repository ReadRepository(object record)
        {
            var repositoryRecord = (GedcomFile.SubmitterRecord)record;
            var result = new Repository();

            result.Id = LookupOrUnknown(GetRepositoryRecordId(record), FamilyTags);
            SetRepositoryTitle(result, GetRepositoryRecordName(record));
            // Postal address, phone numbers, email addresses and both homepage lists all fill the
            // single address object returned by GetRepositoryAddress.
            ImportAddress(repositoryRecord.Address, repositoryRecord.PhoneNumbers, repositoryRecord.EmailAddresses, repositoryRecord.AlternateHomepages, repositoryRecord.Homepages, GetRepositoryAddress(result));

            ReadNotes(repositoryRecord.Notes, GetRepositoryNotes(result));
            ReadNotesByLink(repositoryRecord.Attribution, GetRepositoryNotes(result));

            ReadCustomIds(repositoryRecord.BranchStatus, result.CustomIds);

            AddLinkEntry(GetRepoLinks(record), result);
            RunImportChangeRecord(GetRepoNotes(record), result, result.LastSavedNotes);

            return result;
        }

        /// <summary>
        /// Turns each file entry of a media record into a PackagedFile. Entries for which
        /// CreatePackagedFile returns null are skipped, so the result may be shorter than the file
        /// list, or empty.
        /// </summary>
        private static List<PackagedFile> ReadPackagedFiles(object record)
        {
            var mediaRecord = (GedcomFile.RepositoryRecord)record;
            var result = new List<PackagedFile>();

            foreach (var multimedia in mediaRecord.Files)
            {
                // A new FileImportState per file holds that file's reference and supplies the
                // warning callback passed to CreatePackagedFile.
                var state = new FileImportState();
                state.FileReference = multimedia;

                var file = PackagedFileUtil.CreatePackagedFile(state.FileReference.Id, dataCollection, PendingLines, null, state.WriteWarning);

                if (file != null)
                {
                    var multimediaKind = ParseMultimediaType(state.FileReference.MediaType);

                    file.Properties.MultimediaType = multimediaKind.Item1;
                    file.Properties.CustomMultimediaType = multimediaKind.Item2;
                    file.Properties.Title = state.FileReference.Title;
                    file.Properties.PlaceDetails.Description = state.FileReference.Location;
                    file.Properties.Date = DateParser.ToCustomDate(state.FileReference.Date);
                    // A missing rating becomes 0 and any value is clamped to the range 0 to 5. For
                    // example, 7 becomes 5 and -2 becomes 0.
                    file.Properties.Rating = MathHelpers.Clamp(state.FileReference.Rating.GetValueOrDefault(), 0, 5);

                    // Add translations if available
                    foreach (var translationMultimedia in state.FileReference.FileLanguages)
                    {
                        var notice = new MediaReferenceNotice();
                        notice.MediaReference = translationMultimedia;

                        // Translations are created through the same factory. Only the ids of
                        // translations that succeed are added to file.Translations, and failed
                        // ones are skipped without a trace in the parent file.
                        var translation = PackagedFileUtil.CreatePackagedFile(notice.MediaReference.LanguageRef, dataCollection, PendingLines, null, notice.WriteNotice);

                        // add Multimedia and register in the relationship list
                        if (translation != null)
                        {
                            translation.IsTranslation = true;

                            var translationMultimediaKind = ParseMultimediaType(notice.MediaReference.MediaType);
                            translation.Properties.MultimediaType = translationMultimediaKind.Item1;
                            translation.Properties.CustomMultimediaType = translationMultimediaKind.Item2;
                            file.Translations.Add(translation.Id);
                        }
                    }

                    // The first file produced from this media record gets its Id from the record
                    // id lookup, which links to the record resolve to; any later file keeps its
                    // own new Id.
                    if (result.Count == 0)
                        file.Id = LookupOrUnknown(mediaRecord.Id, MediaLookup);
                    // Privacy, notes, custom ids and change data come from the media record
                    // itself, so every file produced from this record receives the same values.
                    file.Privacy = ImportPrivacy(mediaRecord.Identifiers);
                    ReadNotes(mediaRecord.Notes, file.Notes);
                    ReadNotesByLink(mediaRecord.Sources, file.Notes);
                    ReadCustomIds(mediaRecord.BranchStatus, file.CustomIds);

                    ApplyCreatedDate(mediaRecord.Submitter, file);
                    ImportChangeRecord(mediaRecord.Modified, file, file.LastSavedNotes);

                    // The id is recorded after the first file's id has been replaced by the
                    // looked-up one, so ParentIds receives the resolved id for that file.
                    mediaRecord.ParentIds.Add(file.Id);

                    result.Add(file);
                }
            }

            return result;
        }

        /// <summary>
        /// Appends one CustomUniqueId per reference, in input order, with no check for duplicates.
        /// </summary>
        private static void ReadCustomIds(List<GedcomFile.ReferenceRecord> references, ObservableCollection<CustomUniqueId> customIds)
        {
            foreach (var external in references)
            {
                IdKind kind;

                // The kind is chosen by comparing the reference's Kind against two string-table
                // entries. Any other value, including null, falls through to Uid.
                if (external.Kind == StringTable.GetString(38608))
                    kind = IdKind.UserReferenceNumber;
                else if (external.Kind == StringTable.GetString(57720))
                    kind = IdKind.ExternalReferenceId;
                else
                    kind = IdKind.Uid;

                var customUniqueId = new CustomUniqueId
                {
                    Id = external.Id,
                    Kind = kind,
                    Type = external.Type
                };

                customIds.Add(customUniqueId);
            }
        }

        /// <summary>
        /// Resolves each link's Href in MultimediaById and appends a Note built from the entry it
        /// finds. Links with no match are skipped without error, and notes must be a NoteCollection
        /// or the cast throws.
        /// </summary>
        private static void ReadNotesByLink(List<GedcomFile.Link> links, object notes)
        {
            foreach (var link in links)
            {
                // The found entry's translations and citations are copied as well, mirroring what
                // ReadNotes does for embedded notes.
                if (MultimediaById.TryGetValue(link.Href, out var note))
                {
                    // Map note
                    var myNote = new Note
                    {
                        Text = note.Text,
                        Format = ResolveNoteFormat(note.Lang),
                        Language = note.Language
                    };

                    // Map translation note
                    foreach (var translation in note.Notes)
                    {
                        var flatTranslation = new FlatNote
                        {
                            Text = translation.Text,
                            Format = ResolveNoteFormat(translation.Lang),
                            Language = translation.Language
                        };

                        myNote.Translations.Add(flatTranslation);
                    }

                    // Map citations
                    ImportCitations(note.Citations, myNote.Citations);

                    ((NoteCollection)notes).Add(myNote);
                }
            }
        }

        /// <summary>
        /// Unlike the other note readers, the format here is taken from the text block as is and is
        /// not passed through ResolveNoteFormat.
        /// </summary>
        private static FlatNote ReadFlatNote(object textBlock)
        {
            // Map note
            var result = new FlatNote
            {
                Text = (string)GetNoteText2(textBlock),
                Format = (string)GetPlaceText(GetNoteParts(textBlock))
            };

            // The cast requires textBlock to be a TextBlock2; any other type throws here.
            SetFlatNoteLanguage(result, ((GedcomFile.TextBlock2)textBlock).Language);

            return result;
        }

        /// <summary>
        /// Each translation goes through ReadFlatNote, so the same format handling applies, and is
        /// appended in input order.
        /// </summary>
        private static void ReadFlatNotes(IEnumerable<GedcomFile.TextBlock2> translations, object notes)
        {
            foreach (var translation in translations)
            {
                var flatTranslation = ReadFlatNote(translation);
                ((FlatNoteCollection)notes).Add(flatTranslation);
            }
        }

        /// <summary>
        /// Appends a Note, with its translations and citations, for each embedded note except those
        /// marked with the story restriction. A null sequence adds nothing.
        /// </summary>
        private static void ReadNotes(IEnumerable<GedcomFile.Note> sourceNotes, object notes)
        {
            if (sourceNotes == null)
                return;

            foreach (var sourceNote in sourceNotes)
            {
                // Map note
                if (!(sourceNote.Restriction.Formal == StringTable.GetString(53458)))
                {
                    // IsChartNote is set when the restriction equals a second string-table entry.
                    // All other non-story notes are regular notes.
                    var note = new Note
                    {
                        Text = sourceNote.Text.Text,
                        Format = ResolveNoteFormat(sourceNote.Text.Lang),
                        Language = sourceNote.Text.Language,
                        IsChartNote = (sourceNote.Restriction.Formal == StringTable.GetString(54178))
                    };

                    // Map translation note
                    foreach (var translation in sourceNote.Langtext)
                    {
                        var flatTranslation = new FlatNote
                        {
                            Text = translation.Text,
                            Format = ResolveNoteFormat(translation.Lang),
                            Language = translation.Language
                        };

                        note.Translations.Add(flatTranslation);
                    }

                    // Map citations
                    ImportCitations(sourceNote.Citations, note.Citations);

                    ((NoteCollection)notes).Add(note);
                }
            }
        }

        /// <summary>
        /// Copies story-restricted notes with non-blank text into the person's imported story. Each
        /// match overwrites the previous one, so with two such notes the second note's text and
        /// format remain.
        /// </summary>
        private static void ReadStoryNotes(IEnumerable<GedcomFile.Note> sourceNotes, object target)
        {
            if (sourceNotes == null)
                return;

            var person = (Person)target;

            foreach (var story in sourceNotes)
            {
                if (story.Restriction.Formal == StringTable.GetString(53458) && string.IsNullOrWhiteSpace(story.Text.Text) == false)
                {
                    person.Story.Import.Text = story.Text.Text;
                    person.Story.Import.Format = ResolveNoteFormat(story.Text.Lang);
                }
            }
        }

        /// <summary>
        /// Reduces any note format to two outcomes: the format equal to table entry 19960 is
        /// returned unchanged, and every other value maps to the value of entry 14472.
        /// </summary>
        private static string ResolveNoteFormat(object format)
        {
            if (AreStringsEqual(format, LookupByIndex(19960)))
                return (string)LookupByIndex(19960);

            return (string)LookupByIndex(14472);
        }
    }
}
