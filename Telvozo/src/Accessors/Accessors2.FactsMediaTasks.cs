/*
 * Converts records from an imported family-tree data set into model objects: events become facts,
 * multimedia records become packaged files, and research tasks become tasks. Each builder casts
 * its untyped argument to the matching record type and reads fields through accessor helpers. It
 * resolves cross-references through shared lookup tables: event types, places, repository,
 * category and person ids. Results are registered with StoreEntry, StoreLink and ImportCitations
 * so that later steps can attach citations and links. BuildFact and ExtractMediaFile return null
 * when a record cannot be mapped, so callers must handle a missing result.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Text;
using Telvozo.MyFamilyTree;

namespace Accessors
{
    internal partial class Accessors2
    {
        /// <summary>
        /// Builds a fact from an event record and returns null when the event's type number is not
        /// in eventTypes. No fact is created or stored in that case.
        /// </summary>
        private static Fact BuildFact(object eventRecord, object ownerKind)
        {
            Data2.FamilyTreeRoot.EventType eventType;
            if (!eventTypes.TryGetValue(GetEventType(eventRecord), out eventType))
            {
                return null;
            }

            Fact fact = new Fact();
            // The tag is set to the raw type name before the mapping below because the next lines
            // read fact.Tag to decide whether tagType starts as the type's description.
            SetFactTag(fact, GetEventTypeName(eventType));
            SetFactDate(fact, ReadCustomDate(GetEventDate(eventRecord)));

            string tag = (string)GetEventTypeName(eventType);
            // tagType starts as the event type's description only when the raw name equals
            // LookupText(38572); otherwise it starts empty.
            string tagType = fact.Tag == (string)LookupText(38572)
                ? (string)GetEventTypeDescription(eventType)
                : String.Empty;
            string typeName = (string)GetEventTypeName(eventType);

            // The chain maps a type name to a tag and sometimes a tagType, and only the first
            // matching branch applies. A branch that sets only tag keeps the tagType chosen above.
            // A name that matches no branch keeps its own name as the tag.
            if (StringEquals(typeName, LookupText(98454)))
            {
                tag = Localization3.StringTable.cwao(98466);
            }
            else if (StringEquals(typeName, LookupText(100770)))
            {
                tag = (String)LookupText(38572);
                tagType = (String)LookupText(100782);
            }
            else if (StringEquals(typeName, Localization3.StringTable.cwao(100642)))
            {
                tag = (String)LookupText(100654);
            }
            else if (typeName == Localization3.StringTable.cwao(100598))
            {
                tag = Localization3.StringTable.cwao(38572);
                tagType = Localization3.StringTable.cwao(100610);
            }
            else if (StringEquals(typeName, LookupText(98522)))
            {
                tag = (String)LookupText(98534);
            }
            else if (StringEquals(typeName, LookupText(98420)))
            {
                tag = Localization3.StringTable.cwao(98432);
            }
            else if (typeName == (String)LookupText(98318))
            {
                tag = (String)LookupText(98330);
            }
            else if (typeName == Localization3.StringTable.cwao(100894))
            {
                tag = (String)LookupText(38572);
                tagType = Localization3.StringTable.cwao(155372);
            }
            else if (StringEquals(typeName, LookupText(100718)))
            {
                tag = Localization3.StringTable.cwao(37236);
                tagType = (String)LookupText(100730);
            }
            else if (StringEquals(typeName, LookupText(98280)))
            {
                tag = Localization3.StringTable.cwao(43582);
            }
            else if (StringEquals(typeName, Localization3.StringTable.cwao(100882)))
            {
                tag = Localization3.StringTable.cwao(38572);
            }
            else if (StringEquals(typeName, LookupText(98922)))
            {
                tag = (String)LookupText(86578);
            }
            else if (StringEquals(typeName, LookupText(99648)))
            {
                tag = (String)LookupText(38584);
                tagType = Localization3.StringTable.cwao(99660);
            }
            else if (StringEquals(typeName, LookupText(99392)))
            {
                tag = (String)LookupText(37302);
            }
            else if (typeName == (String)LookupText(98556))
            {
                tag = (String)LookupText(98568);
            }
            else if (StringEquals(typeName, LookupText(155324)))
            {
                tag = (String)LookupText(98398);
            }
            else if (StringEquals(typeName, LookupText(99816)))
            {
                tag = (String)LookupText(86468);
            }
            else if (StringEquals(typeName, Localization3.StringTable.cwao(100808)))
            {
                tag = (String)LookupText(38572);
                tagType = (String)LookupText(100820);
            }
            else if (typeName == (String)LookupText(46256))
            {
                tag = (String)LookupText(38572);
            }
            else if (StringEquals(typeName, LookupText(99680)))
            {
                tag = (String)LookupText(38584);
            }
            else if (typeName == (String)LookupText(98352))
            {
                tag = Localization3.StringTable.cwao(98364);
            }
            else if (StringEquals(typeName, Localization3.StringTable.cwao(100758)))
            {
                tag = (String)LookupText(37236);
                tagType = (String)LookupText(79134);
            }
            else if (typeName == (String)LookupText(44742))
            {
                tag = (String)LookupText(37236);
                tagType = (String)LookupText(155336);
            }
            else if (StringEquals(typeName, LookupText(100848)))
            {
                tag = (String)LookupText(38572);
                tagType = Localization3.StringTable.cwao(100860);
            }
            else if (StringEquals(typeName, LookupText(99142)))
            {
                tag = (String)LookupText(13512);
            }

            // The final tag replaces the provisional one set earlier, and tagType is written even
            // when it is empty.
            SetFactTag(fact, tag);
            SetFactTagType(fact, tagType);

            Data2.FamilyTreeRoot.Place place;
            // Place data is attached only when the event's PlaceNumber is in places. The place
            // details are stored under the event's sort key, and citations for the event's record
            // number go to the fact's place.
            if (places.TryGetValue(((Data2.FamilyTreeRoot.Event)eventRecord).PlaceNumber, out place))
            {
                SetFactPlace(fact, ResolveEventOrFact(place));
                fact.Address = (Address)ResolveRepository(place);
                StoreEntry(GetEventSortKey(eventRecord), fact.PlaceDetails, fact);
                ImportCitations(((Data2.FamilyTreeRoot.Event)eventRecord).RecordNumber, GetFactPlace(fact), GetFactCitations(fact));
            }

            // The fact is registered under the event's sequence value, and the same key is used to
            // import its citations. StoreLink then ties the fact to the source event and its type.
            StoreEntry(GetEventSequence(eventRecord), fact, fact);
            ImportCitations(GetEventSequence(eventRecord), fact, fact.Citations);
            StoreLink(eventRecord, fact, eventType);

            // The fact is flagged as a family fact only when ownerKind matches this table text.
            // The cast assumes ownerKind is a string.
            if ((String)ownerKind == Localization3.StringTable.cwao(37224))
            {
                SetFactIsFamily(fact, true);
            }

            // Validation runs after tag, date, place and family flag are set and before notes are
            // imported.
            DistanceCalculators.FactValidator.PrepareImportedFact(fact, true);
            ImportNotes(GetEventNote(eventRecord), fact);
            return fact;
        }

        /// <summary>
        /// Turns a multimedia record into a packaged file. Embedded content is written to a
        /// resolved path on disk, or a path held in the record is used. Conditions are tested in
        /// order, and the first match supplies the path.
        /// </summary>
        private static PackagedFile ExtractMediaFile(object media)
        {
            Data2.FamilyTreeRoot.Multimedia multimedia = (Data2.FamilyTreeRoot.Multimedia)media;
            String path = String.Empty;

            // The three write-to-disk branches pair a media type of 1, 2 or 3 with a second field
            // equal to 2 and require non-blank content.
            if (GetMultimediaType(media) == 1
                && GetMultimediaSize(media) == 2
                && !IsBlank(GetMultimediaHash(media)))
            {
                path = (String)ResolveMediaPathAlias(null, GetMultimediaFileName(media), 1);
                File.WriteAllText(path, (String)GetMultimediaHash(media));
            }
            else if (GetMultimediaType(media) == 2
                && GetMultimediaOrder(media) == 2
                && !String.IsNullOrWhiteSpace((String)GetMultimediaExtra(media)))
            {
                // The extra text is converted with the encoding obtained for 1252 before the path
                // is resolved, because the resolver receives the same bytes that are then written.
                Byte[] extraBytes = (Byte[])EncodeText(GetEncoding(1252), GetMultimediaExtra(media));
                path = (String)ResolveMediaPathAlias(extraBytes, GetMultimediaFileName(media), 2);
                File.WriteAllBytes(path, extraBytes);
            }
            else if (GetMultimediaType(media) == 3
                && GetMultimediaHeight(media) == 2
                && !String.IsNullOrWhiteSpace((String)GetMultimediaSecondary(media)))
            {
                Byte[] audioBytes = ((Encoding)GetEncoding(1252)).GetBytes(multimedia.Audio);
                path = ResolveMediaPath(audioBytes, GetMultimediaFileName(media), 3);
                File.WriteAllBytes(path, audioBytes);
            }
            else if (GetMultimediaType(media) == 1
                && multimedia.TextLocation == 3
                && !IsBlank(multimedia.ThumbnailFileName))
            {
                path = (String)GetMultimediaTertiary(media);
            }
            else if (GetMultimediaType(media) == 2
                && GetMultimediaSize(media) == 3
                && !IsBlank(GetMultimediaReference(media)))
            {
                path = (String)GetMultimediaReference(media);
            }
            else if (multimedia.Type == 3
                && GetMultimediaSize(media) == 3
                && !String.IsNullOrWhiteSpace(multimedia.AudioFileName))
            {
                path = (String)GetMultimediaLocator(media);
            }

            // When no branch matched, path is still String.Empty and CreatePackagedFile decides
            // the outcome. A null result ends the method with null before any properties are set.
            PackagedFile file = PackagedFileHelpers.PackagedFileUtil.CreatePackagedFile(path, dataCollection, null, null, null);
            if (file == null)
            {
                return null;
            }

            ((PackagedFileProperties)GetFileProperties(file)).Description = multimedia.Description;
            SetPropertiesTitle(GetFileProperties(file), GetMultimediaCaption(media));

            // A user reference id is added only when Reference is non-blank, and its value is read
            // through GetMultimediaDescriptor.
            if (!String.IsNullOrWhiteSpace(multimedia.Reference))
            {
                ObservableCollection<CustomUniqueId> customIds = file.CustomIds;
                CustomUniqueId customId = new CustomUniqueId();
                SetCustomUniqueIdValue(customId, GetMultimediaDescriptor(media));
                SetCustomUniqueIdType(customId, LookupText(38608));
                SetCustomUniqueIdKind(customId, IdKind.UserReferenceNumber);
                customIds.Add(customId);
            }

            return file;
        }

        /// <summary>
        /// Builds a task from a research task record: text and dates, an optional user reference
        /// id, resolved repository, source and people, and a formatted note holding fields the task
        /// model has no place for.
        /// </summary>
        private static Telvozo.MyFamilyTree.Task BuildTask(object source)
        {
            Data2.FamilyTreeRoot.ResearchTask researchTask = (Data2.FamilyTreeRoot.ResearchTask)source;

            Telvozo.MyFamilyTree.Task task = new Telvozo.MyFamilyTree.Task();
            SetTaskDescription(task, GetTaskDescription(source));
            SetTaskResults(task, GetTaskNote(source));
            SetTaskOpenDate(task, ResolveTask(GetTaskReference(source)));
            SetTaskReviewDate(task, ResolveTask(GetTaskStatus(source)));
            SetTaskClosedDate(task, ResolveTask(GetTaskPriority(source)));

            // The condition tests GetTaskCategory, while the id's value comes from
            // researchTask.Reference.
            if (!IsBlank(GetTaskCategory(source)))
            {
                ObservableCollection<CustomUniqueId> customIds = task.CustomIds;
                CustomUniqueId customId = new CustomUniqueId();
                SetCustomUniqueIdValue(customId, researchTask.Reference);
                customId.Type = Localization3.StringTable.cwao(38608);
                SetCustomUniqueIdKind(customId, IdKind.UserReferenceNumber);
                customIds.Add(customId);
            }

            String repositoryId;
            // Each id lookup is optional. An unknown key leaves the field unset or adds no person.
            if (RepositoryIds.TryGetValue(researchTask.RepositoryId, out repositoryId))
            {
                task.RepositoryId = repositoryId;
            }

            String sourceId;
            if (CategoryCodes.TryGetValue(GetTaskSourceId(source), out sourceId))
            {
                SetTaskSourceId(task, sourceId);
            }

            String person;
            // Up to three people can be added from three separate fields, with no check for
            // duplicates.
            if (PersonIds.TryGetValue(GetTaskPersonId(source), out person))
            {
                task.People.Add(person);
            }

            String linkedPerson;
            if (PersonIds.TryGetValue(researchTask.LinkedPersonId1, out linkedPerson))
            {
                task.People.Add(linkedPerson);
            }

            String sequencePerson;
            if (PersonIds.TryGetValue(GetTaskSequence(source), out sequencePerson))
            {
                task.People.Add(sequencePerson);
            }

            // The comments are split into five values, and comments[0] through [4] are indexed
            // below, one per dated line of the note.
            String[] comments = SplitValues(researchTask.Comments, 5, null);
            CustomDate linkEdited = (CustomDate)ResolveTask(researchTask.LinkEdited);
            CustomDate labelDate = ReadCustomDate(GetTaskLabel(source));
            CustomDate plannedDate = ReadCustomDate(researchTask.Planned);
            // Stored expenses are divided by 100, so 1250 becomes 12.50.
            Decimal expenses = DivideDecimal(GetTaskExpenses(source), new Decimal(100));
            String keywords = researchTask.Keywords;

            // The note is formatted with the invariant culture, so dates and the expense amount do
            // not depend on the machine's locale. The arguments come in label, date-summary and
            // comment triples, followed by label/value pairs for last edit, expenses and keywords.
            String note = (String)FormatText(GetInvariantCulture(), LookupText(155398), new Object[]
            {
                LookupText(155608), GetDateSummary(labelDate), comments[0],
                LookupText(155630), GetDateSummary(GetTaskOpenDate(task)), comments[1],
                LookupText(155644), GetDateSummary(GetTaskReviewDate(task)), comments[2],
                LookupText(79078), GetDateSummary(GetTaskClosedDate(task)), comments[3],
                LookupText(155664), GetDateSummary(plannedDate), comments[4],
                LookupText(155682), GetDateSummary(linkEdited),
                Localization3.StringTable.cwao(155708), expenses,
                Localization3.StringTable.cwao(155728), keywords
            });

            // The trimmed note is saved through SetObsoleteNote, and results are set from the
            // task's note again before returning.
            SetObsoleteNote(task, note.Trim());
            SetTaskResults(task, GetTaskNote(source));
            return task;
        }
    }
}
