/*
 * Turns parsed GEDCOM records, kept in shared static dictionaries, into objects added to the
 * cachedRoot tree, and reads change-date, date and value sub-records during parsing.
 * ImportIntoTree fixes the order: lookups and the link index first, then packaged files,
 * repositories, sources, people, families, header metadata, tasks and authors, and finally a
 * living-status pass over all people. Families depend on people already being in the people
 * collection, because spouses and children are resolved from it by cross-reference or id.
 * ImportPackagedFiles also fills ValueListsByKey with packaged file ids keyed by file id.
 */
using Telvozo.MyFamilyTree;
using AgeProcessing;
using CollectionUtilities;
using FileIo2;
using Gedcom.Schema;
using Gedcom3;
using StringExtensions;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using CollectionExtensions = CollectionUtilities.CollectionExtensions;

namespace Contacts
{
    internal partial class GedcomImporter : Core.GedcomImporter<Localization.LocalizedTagParser>
    {
        /// <summary>Read the date and time of a change record.</summary>
        private static void ReadChangeDate(object changeDate)
        {
            // The opening record's level is kept so that the loop can return once IsLevelAtOrBelow
            // reports a later record against it.
            byte? level = GetCurrentRecord().Level;
            ((GedcomTree.ChangeDate)changeDate).SetTimestamp(GetLineNumber());
            SetTimestampDate(changeDate, GetImportErrors());
            // Reading stops at the end of input or at a top-level line, even if the level test
            // never ends the loop.
            while (HasMoreLines() && !GetIsTopLevel()) {
                ReadNextRecord();
                if (IsLevelAtOrBelow(level))
                    return;
                // Only a time entry at the matching level sets the time; any other subordinate
                // line goes through ReadRecords.
                if (HasMatchingLevel(TagSchema.GetTimeEntries(), level, out TagSchema.TagEntry<TagSchema.TimeTag> timeEntry)
                    && timeEntry.GetEntryValue() == TagSchema.TimeTag.Time)
                    SetTimestampTime(changeDate, GetImportErrors());
                else
                    ReadRecords();
            }
        }

        /// <summary>
        /// Unlike ReadChangeDate, this reads no subordinate lines: it sets ticks from the current
        /// line number, then the text.
        /// </summary>
        private static void ReadDate(object date)
        {
            _ = GetCurrentRecord().Level;
            SetDateTicks(date, GetLineNumber());
            SetDateText(date, GetImportErrors());
        }

        /// <summary>
        /// Sets the value from the current line number, then its format from the empty date.
        /// </summary>
        private static void ReadGedcomValue(object gedcomValue)
        {
            SetDateValue(gedcomValue, GetLineNumber());
            SetDateFormat(gedcomValue, GetEmptyDate());
        }

        /// <summary>Import all records read from the file.</summary>
        private static void ImportIntoTree()
        {
            // This runs before any record is converted, because later steps read shared id maps
            // such as FamilyIds and IndividualIds.
            BuildLookups();
            IndexLinks();
            ImportPackagedFiles();
            ImportRepositories();
            ImportSources();
            // People go in before families, since ImportPeopleAndFamilies finds spouses and
            // children among the people already added.
            ImportPeople();
            ImportPeopleAndFamilies();
            ImportFileMetadata();
            ImportTasks();
            ImportAuthors();
            // This runs last, so it sees every person and every spouse and child link added above.
            LivingStatusUpdater.MarkNonLiving(((DataCollection)cachedRoot).PeopleCollection);
        }

        /// <summary>Import general info from the file header.</summary>
        private static void ImportFileMetadata()
        {
            // Blank parts are dropped when the converted string and the header notes are joined
            // into the family comment.
            SetFlatNoteText(((FamilyProperties)GetFamilyProperties(cachedRoot)).Comment, StringHelpers.JoinNonBlank((string)ConvertToObject(20128), ((GedcomTree.Header2)contactSource).Notes));
            SetFamilyCopyright(GetFamilyProperties(cachedRoot), GetCopyright(contactSource));
            SetFamilyLanguage(GetFamilyProperties(cachedRoot), ((GedcomTree.Header2)contactSource).Language);
            object fileProperties = GetFileProperties(cachedRoot);
            // If the header date yields no value, CreatedDate gets the default DateTime instead of
            // failing.
            var date = ParseDateTime(GetHeaderDate(contactSource));
            ((FileProperties)fileProperties).CreatedDate = date.GetValueOrDefault();
        }

        private static void ImportAuthors()
        {
            foreach (GedcomTree.Submitter submitter in submitterRecords.Values) {
                var author = (Author)ReadHeaderSourceName(submitter);
                ((Collection<Author>)GetAuthorCollection(cachedRoot)).Add(author);
            }
        }

        private static void ImportPackagedFiles()
        {
            foreach (GedcomTree.MultimediaRecord record in multimediaRecords.Values) {
                // Records for which IsFileValid is true are skipped here.
                if (IsFileValid(record))
                    continue;
                List<PackagedFile> packagedFiles = PackageFiles(record);
                // A record that yields no packaged files adds nothing and gets no ValueListsByKey
                // entry.
                if (!packagedFiles.Any())
                    continue;
                CollectionExtensions.AddRange(((DataCollection)cachedRoot).PackagedFileCollection, packagedFiles);
                // Assigning by key replaces any earlier list stored under the same file id.
                ValueListsByKey[(string)GetFileId(record)] = packagedFiles.Select(DelegateCache.Instance.GetPackagedFileId).ToList();
            }
        }

        private static void ImportRepositories()
        {
            foreach (GedcomTree.Repository2 record in repositoryRecords.Values) {
                var repository = (Repository)GetNoteCollection(record);
                ((DataCollection)cachedRoot).RepositoryCollection.Add(repository);
            }
        }

        private static void ImportSources()
        {
            foreach (GedcomTree.Source2 record in sourceRecords.Values) {
                Source source = BuildSource(record);
                ((DataCollection)cachedRoot).SourceCollection.Add(source);
            }
        }

        /// <summary>Add the families, their spouses and the links to their children.</summary>
        private static void ImportPeopleAndFamilies()
        {
            foreach (GedcomTree.Family2 family in familyRecords.Values) {
                var familyState = new FamilyRecordState();
                familyState.ReferenceEntry = family;
                // This id names the spouse link and is passed to AddChildToCouple, so children
                // join the same couple link.
                string spouseLinkId = LookupIdOrDefault(family.Id, FamilyIds);
                var husband = (Person)GetPersonByXref(family.Husband);
                var wife = (Person)GetPersonByXref(family.Wife);

                // A placeholder husband is created only when the family has a wife and passes
                // HasRecords, so the spouse link below can still be added; it gets an empty
                // name and male sex.
                if (husband == null && wife != null && HasRecords(family)) {
                    husband = (Person)CreateEmptyNamePerson();
                    ((Biology)GetPersonBiology(husband)).Sex = Sex.Male;
                    ((DataCollection)cachedRoot).PeopleCollection.AddWithoutUpdate(husband);
                }
                if (wife == null && husband != null && HasRecords(family)) {
                    wife = (Person)CreateEmptyNamePerson();
                    wife.Biology.Sex = Sex.Female;
                    ((DataCollection)cachedRoot).PeopleCollection.AddWithoutUpdate(wife);
                }

                // The link is added to the tree only when both spouses exist; with one parent,
                // children are attached to that parent alone.
                var spouseLink = new SpouseLink { Id = spouseLinkId };
                if (husband != null && wife != null) {
                    SetSpouseLinkPrivacy(spouseLink, ConvertPrivacy(family.IsPrivate));
                    CopyCustomIds(family.GetAssociations(), spouseLink.CustomIds);
                    CopyCitations(family.Citations, spouseLink.Citations);
                    CopyNotes(family.Notes, GetRelationshipNotes(spouseLink));
                    // The family's children and the link's saved notes are passed to
                    // SetDateProperty.
                    SetDateProperty(GetFamilyChildren(family), spouseLink, spouseLink.LastSavedNotes);
                    CopyMultimediaFromReference(family.Id, spouseLink.Multimedia);
                    var facts = new List<Fact>();
                    // The events are copied with the husband's and wife's object ids, then added
                    // to the link's facts as one batch.
                    CopyEvents(family.Facts, facts, (string)GetObjectId(husband), (string)GetObjectId(wife));
                    CollectionExtensions.AddRange((ICollection<Fact>)GetSpouseFacts(spouseLink), facts);
                    // For example, a family whose child count is 3 gets one extra family fact with
                    // NumberDetails 3, alongside the copied events.
                    if (family.GetChildCount().HasValue) {
                        object spouseFacts = GetSpouseFacts(spouseLink);
                        var childCountFact = new Fact();
                        SetFactTag(childCountFact, ConvertToObject(43472));
                        childCountFact.IsFamily = true;
                        childCountFact.NumberDetails = family.GetChildCount();
                        ((Collection<Fact>)spouseFacts).Add(childCountFact);
                    }
                    // The status is computed after the child-count fact has been added, so that
                    // fact is part of the facts it reads.
                    FamilyTreeWriter.GetSpouseRelationshipStatus(spouseLink.Facts, IsNotMarried(family), false, GetFamilyStatus(family), out SpouseRelationshipStatus status);
                    FamilyTreeWriter.AddSpouseLink(cachedRoot, husband, wife, status, spouseLink, null, null);
                }

                foreach (GedcomTree.ChildLink childLink in family.GetChildLinks()) {
                    // A child reference that has no entry in IndividualIds, or whose id is not in the
                    // people collection, is skipped instead of failing the import.
                    if (!IndividualIds.TryGetValue((string)GetChildLink(childLink), out string childId))
                        continue;
                    Person child = ((DataCollection)cachedRoot).PeopleCollection.Find(childId, null);
                    if (child == null)
                        continue;
                    // The child's first attribute matching this family's reference supplies the
                    // pedigree; with no match, pedigree is null before it is parsed into modifier
                    // and note.
                    GedcomTree.Attribute2 childAttribute = individualRecords[childLink.Child].GetAttributes().FirstOrDefault(familyState.IsReferenceMatch);
                    var parentChildLink = new ParentChildLink();
                    GedcomTree.GedcomValue pedigree = childAttribute != null ? childAttribute.GetPriority() : null;
                    var (modifier, note) = ParseParentChildModifier(pedigree);

                    // With both parents, the child goes onto the couple link, with the same
                    // modifier and note for each parent and a blank status; with one parent, it
                    // goes to that parent alone; with none, no link is made.
                    if (wife != null && husband != null) {
                        IEnumerable<Note> notes = ((NoteCollection)GetRelationshipNotes(parentChildLink)).Notes;
                        FamilyTreeWriter.AddChildToCouple(cachedRoot, spouseLinkId, husband, wife, child, modifier, modifier, note, note, null, null, FamilyChildStatus.Blank, null, notes);
                    }
                    else if (wife != null)
                        FamilyTreeWriter.AddChildToParent(cachedRoot, wife, child, modifier, note, null, null);
                    else if (husband != null)
                        FamilyTreeWriter.AddChildToParent(cachedRoot, husband, child, modifier, note, null, null);
                }
            }
        }

        /// <summary>
        /// Each individual record becomes one person, added with Add rather than the
        /// AddWithoutUpdate used for placeholder spouses.
        /// </summary>
        private static void ImportPeople()
        {
            foreach (GedcomTree.Individual individual in individualRecords.Values) {
                var person = (Person)GetChildren(individual);
                ((DataCollection)cachedRoot).PeopleCollection.Add(person);
            }
        }

        /// <summary>
        /// Each task record is converted and appended to the task collection.
        /// </summary>
        private static void ImportTasks()
        {
            foreach (GedcomTree.Task2 record in taskRecords.Values) {
                Task task = ConvertTask(record);
                ((DataCollection)cachedRoot).TaskCollection.Add(task);
            }
        }
    }
}
