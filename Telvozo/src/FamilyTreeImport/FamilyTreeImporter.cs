/*
 * Converts a genealogy database, stored as DBF tables next to the given file plus a binary header
 * in the file itself, into the program's DataCollection. Import loads every table into static
 * collections keyed by legacy id, then converts repositories, media files, sources, people,
 * families, tasks and the author in that order, because later steps look up the new ids that
 * earlier steps recorded in the translator dictionaries. Events, citations and media are never
 * converted on their own: they are pulled in per owner while people and families are built.
 * Import's finally block empties the working state so it does not carry into the next call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Telvozo.MyFamilyTree;
using DataMapping;
using DistanceCalculators;
using FileIo2;
using hi;
using Localization2;
using Localization3;
using PackagedFileHelpers;
using RelationshipTagging;
using RowMapping;
using StringExtensions;
using Legacy = Genealogy8.FamilyTreeContext;

namespace FamilyTreeImport
{
    /// <summary>
    /// All state is static, so the class holds one import at a time, and every method reads the
    /// fields that LoadTables and the earlier steps filled.
    /// </summary>
    internal class FamilyTreeImporter
    {
        /// <summary>
        /// Legacy rows keyed by their own id column; duplicate ids in a table make ToDictionary
        /// throw inside LoadTables, which ends the import with false.
        /// </summary>
        private static Dictionary<decimal, Legacy.Person> people;
        private static Dictionary<decimal, Legacy.Family> families;
        private static Dictionary<decimal, Legacy.Event> events;
        /// <summary>
        /// Child rows have no usable key of their own, so LoadTables keys them by row position (0,
        /// 1, 2, ...) and ImportFamilies scans the values by FamilyId.
        /// </summary>
        private static Dictionary<decimal, Legacy.Child> children;
        private static Dictionary<decimal, Legacy.EventType> eventTypes;
        private static Dictionary<decimal, Legacy.Address> addresses;
        private static Dictionary<decimal, Legacy.Place> places;
        private static Dictionary<decimal, Legacy.Source> sources;
        /// <summary>
        /// Citations, tasks and media are plain lists because they are only ever filtered by owner,
        /// never looked up by id.
        /// </summary>
        private static List<Legacy.Citation> citations;
        private static List<Legacy.Task> tasks;
        private static Dictionary<decimal, Legacy.Repository> repositories;
        private static Dictionary<decimal, Legacy.Temple> temples;
        private static List<Legacy.Multimedia> multimediaFiles;
        /// <summary>
        /// Translators from legacy ids to the ids of the new objects; each is filled by one import
        /// step and read by the steps after it.
        /// </summary>
        private static readonly Dictionary<decimal, string> peopleIdTranslator;
        private static readonly Dictionary<decimal, string> sourceIdTranslator;
        private static readonly Dictionary<decimal, string> repositoryIdTranslator;
        /// <summary>
        /// Maps a media row's whole FileName field, description part included, to the id of the
        /// PackagedFile created for it.
        /// </summary>
        private static readonly Dictionary<string, string> fileIdTranslator;
        /// <summary>
        /// Filled by ImportEvent with a key formatted from a child's owner id and a family id, and
        /// read by ImportFamilies to choose the parent-child modifier.
        /// </summary>
        private static readonly Dictionary<string, string> eventTypeMap;
        private static DataCollection dataCollection;

        /// <summary>
        /// Only the translators are readonly; the table fields are replaced with new collections by
        /// each LoadTables call.
        /// </summary>
        static FamilyTreeImporter() {
            people = new Dictionary<decimal, Legacy.Person>();
            families = new Dictionary<decimal, Legacy.Family>();
            events = new Dictionary<decimal, Legacy.Event>();
            children = new Dictionary<decimal, Legacy.Child>();
            eventTypes = new Dictionary<decimal, Legacy.EventType>();
            addresses = new Dictionary<decimal, Legacy.Address>();
            places = new Dictionary<decimal, Legacy.Place>();
            sources = new Dictionary<decimal, Legacy.Source>();
            citations = new List<Legacy.Citation>();
            tasks = new List<Legacy.Task>();
            repositories = new Dictionary<decimal, Legacy.Repository>();
            temples = new Dictionary<decimal, Legacy.Temple>();
            multimediaFiles = new List<Legacy.Multimedia>();
            peopleIdTranslator = new Dictionary<decimal, string>();
            sourceIdTranslator = new Dictionary<decimal, string>();
            repositoryIdTranslator = new Dictionary<decimal, string>();
            fileIdTranslator = new Dictionary<string, string>();
            eventTypeMap = new Dictionary<string, string>();
        }

        /// <summary>
        /// Reads a Family Origins file into the collection: the tables beside it first, then
        /// repositories, media, sources, people, families, tasks and the author; false when any
        /// step fails.
        /// </summary>
        internal static bool Import(object path, object collection) {
            // The cast fails with InvalidCastException for anything other than a DataCollection,
            // which the catch below turns into false.
            try {
                dataCollection = (DataCollection)collection;
                LoadTables(path);
                // The order is required: sources need repository ids, people need file and source
                // ids (media and citations), families and tasks need people ids, families also
                // need the eventTypeMap entries written while people's events are converted, and
                // the author step needs people ids for the home person.
                RunRepositoryStep();
                RunPackagedFileStep();
                ImportSources();
                ImportPeople();
                RunFamilyStep();
                ImportTasks();
                RunAuthorStep(path);
                return true;
            }
            catch (Exception ex) {
                // Any exception from a step is logged and reported as false, but objects already
                // added to the collection by earlier steps stay there.
                ErrorReporting.ReportingService.SubmitLog(ex, true, null, null, null, null);
                return false;
            }
            finally {
                // Runs on success and failure alike so no ids or rows leak into the next import;
                // sources, temples and media rows are not cleared here but are replaced by
                // LoadTables on the next call.
                ResetIdTextMap(peopleIdTranslator);
                ResetIdTextMap(sourceIdTranslator);
                ResetIdTextMap(repositoryIdTranslator);
                ResetKeyTextMap(fileIdTranslator);
                ResetKeyTextMap(eventTypeMap);
                ResetAddressMap(addresses);
                ResetChildMap(children);
                ResetEventMap(events);
                ResetEventTypeMap(eventTypes);
                ResetFamilyMap(families);
                ResetPersonMap(people);
                ResetPlaceMap(places);
                ResetCitationList(citations);
                ResetTaskList(tasks);
                ResetRepositoryMap(repositories);
                dataCollection = null;
            }
        }

        #region Reading

        /// <summary>
        /// Reads fixed-width fields from the file's own header: a 64-bit home person id at offset
        /// 3, five 41-character fields from offset 15, and everything after them as the email.
        /// </summary>
        private static void ImportAuthor(object path) {
            using (FileStream stream = File.OpenRead((string)path)) {
                // Code page 1252 is single-byte, so each character read is one byte and the
                // 41-character fields are also 41 bytes wide.
                using (BinaryReader reader = new BinaryReader(stream, Encoding.GetEncoding(1252))) {
                    string ReadField() {
                        // Trims only NUL padding, so spaces inside or around the text are kept.
                        return new string(reader.ReadChars(41)).Trim(new char[1]);
                    }

                    stream.Seek(3L, SeekOrigin.Begin);
                    ulong homePersonId = reader.ReadUInt64();
                    stream.Seek(15L, SeekOrigin.Begin);
                    // Five fields of 41 bytes start at offsets 15, 56, 97, 138 and 179, leaving
                    // the email to begin at offset 220 and run to the end of the file.
                    string name = ReadField();
                    string line1 = ReadField();
                    string line2 = ReadField();
                    string line3 = ReadField();
                    string phone = ReadField();
                    // The remaining length is computed from the current position, so the email
                    // takes every byte left, however long.
                    string email = new string(reader.ReadChars((int)(stream.Length - stream.Position))).Trim(new char[1]);

                    Author author = new Author();
                    author.IsPrimary = true;
                    author.Name = name;
                    author.Address = new Address {
                        Details = StringHelpers.JoinNonBlankValues(StringTable.cwao(20150), new string[] { line1, line2, line3 }),
                        Phone = phone,
                        Email = email
                    };
                    dataCollection.AuthorCollection.Add(author);

                    // The ulong id widens to decimal for the lookup; when the home person was not
                    // imported, both person properties are left as they were.
                    if (peopleIdTranslator.TryGetValue(homePersonId, out string personId)) {
                        dataCollection.FamilyProperties.LastSavedPersonId = personId;
                        dataCollection.FamilyProperties.HomePersonId = personId;
                    }
                }
            }
        }

        /// <summary>
        /// Opens each table by its name formatted onto the source path, returning the rows as typed
        /// objects; a table that is missing or fails to read yields no rows rather than an error.
        /// </summary>
        private static void LoadTables(object path) {
            // Drops the last four characters of the path, such as a dot and a three-letter
            // extension, so the table names can be appended to the same base.
            string root = ((string)path).Substring(0, ((string)path).Length - 4);

            IEnumerable<T> Import<T>(object table) where T : class, new() {
                try {
                    using (NDbfReader.Table dbf = NDbfReader.Table.Open(string.Format(CultureInfo.InvariantCulture, StringTable.cwao(85624), root, table))) {
                        using (DataTable dataTable = NDbfReader.TableExtensions.ToDataTable(dbf, false)) {
                            // ToList forces the mapping while the DBF table and DataTable are
                            // still open; a lazy sequence would be read after both are disposed.
                            return EntityMapper<T>.Map(dataTable, default(MappingMode)).ToList();
                        }
                    }
                }
                catch {
                    // Swallowing the error lets an import go on without optional tables such as
                    // tasks or temples; the steps that follow simply see empty collections.
                    return Enumerable.Empty<T>();
                }
            }

            addresses = Import<Legacy.Address>(StringTable.cwao(55508)).ToDictionary(a => a.AddressId, a => a);
            // The index from Select becomes the key, so two child rows with the same person and
            // family both survive.
            children = Import<Legacy.Child>(StringTable.cwao(55514)).Select((c, i) => new { c, i }).ToDictionary(x => (decimal)x.i, x => x.c);
            events = Import<Legacy.Event>(StringTable.cwao(85582)).ToDictionary(e => e.EventId, e => e);
            eventTypes = Import<Legacy.EventType>(StringTable.cwao(75766)).ToDictionary(e => e.TagId, e => e);
            families = Import<Legacy.Family>(StringTable.cwao(37218)).ToDictionary(f => f.FamilyId, f => f);
            multimediaFiles = Import<Legacy.Multimedia>(StringTable.cwao(55496)).ToList();
            people = Import<Legacy.Person>(StringTable.cwao(75790)).ToDictionary(p => p.PersonId, p => p);
            places = Import<Legacy.Place>(StringTable.cwao(85588)).ToDictionary(p => p.PlaceId, p => p);
            temples = Import<Legacy.Temple>(StringTable.cwao(54240)).ToDictionary(t => t.TempleId, t => t);
            citations = Import<Legacy.Citation>(StringTable.cwao(75152)).ToList();
            sources = Import<Legacy.Source>(StringTable.cwao(55502)).ToDictionary(s => s.SourceId, s => s);
            tasks = Import<Legacy.Task>(StringTable.cwao(40406)).ToList();
            repositories = Import<Legacy.Repository>(StringTable.cwao(38596)).ToDictionary(r => r.RepositoryId, r => r);
        }

        #endregion

        #region Import steps

        /// <summary>
        /// Records every repository's new id so ImportSource and ImportTask can point at it.
        /// </summary>
        private static void ImportRepositories() {
            foreach (KeyValuePair<decimal, Legacy.Repository> pair in repositories) {
                Repository repository = ImportRepository(pair.Value);
                dataCollection.RepositoryCollection.Add(repository);
                repositoryIdTranslator.Add(pair.Key, repository.Id);
            }
        }

        private static void ImportTasks() {
            foreach (Legacy.Task task in tasks) {
                dataCollection.TaskCollection.Add(ImportTask(task));
            }
        }

        /// <summary>
        /// Packages each distinct media file once, before people are built, so AddMedia can attach
        /// files by id.
        /// </summary>
        private static void ImportPackagedFiles() {
            foreach (Legacy.Multimedia multimediaFile in multimediaFiles) {
                // Skips a file name that was already packaged, so two media rows naming the same
                // file share one PackagedFile.
                if (fileIdTranslator.ContainsKey(multimediaFile.FileName)) {
                    continue;
                }
                PackagedFile packagedFile = ImportMultimedia(multimediaFile);
                if (packagedFile != null) {
                    dataCollection.PackagedFileCollection.Add(packagedFile);
                    // Only files that were actually packaged are recorded, so AddMedia skips media
                    // whose file could not be created. A repeated file name is packaged only once.
                    fileIdTranslator.Add(multimediaFile.FileName, packagedFile.Id);
                }
            }
        }

        /// <summary>
        /// Must run before ImportPeople, since ImportCitation resolves citation sources through
        /// sourceIdTranslator.
        /// </summary>
        private static void ImportSources() {
            foreach (KeyValuePair<decimal, Legacy.Source> pair in sources) {
                Source source = ImportSource(pair.Value);
                dataCollection.SourceCollection.Add(source);
                sourceIdTranslator.Add(pair.Key, source.Id);
            }
        }

        private static void ImportPeople() {
            foreach (KeyValuePair<decimal, Legacy.Person> pair in people) {
                Person person = ImportPerson(pair.Value);
                // AddWithoutUpdate is used while people are bulk-added; each new id is recorded so
                // families, tasks and the author can find them.
                dataCollection.PeopleCollection.AddWithoutUpdate(person);
                peopleIdTranslator.Add(pair.Key, person.Id);
            }
        }

        /// <summary>
        /// Builds one couple per family row, filling a missing spouse with a blank placeholder when
        /// the family holds anything worth keeping, then links its children to both parents.
        /// </summary>
        private static void ImportFamilies() {
            foreach (KeyValuePair<decimal, Legacy.Family> pair in families) {
                Legacy.Family family = pair.Value;
                List<Fact> facts = new List<Fact>();
                AddFacts(family.FamilyId, StringTable.cwao(37218), facts);

                Person father = null;
                // A zero id means no parent; an id that was not imported is treated the same way.
                if (family.FatherId != decimal.Zero && peopleIdTranslator.TryGetValue(family.FatherId, out string fatherId)) {
                    father = dataCollection.PeopleCollection.Find(fatherId, null);
                }
                Person mother = null;
                if (family.MotherId != decimal.Zero && peopleIdTranslator.TryGetValue(family.MotherId, out string motherId)) {
                    mother = dataCollection.PeopleCollection.Find(motherId, null);
                }

                List<Legacy.Child> familyChildren = children.Values.Where(c => c.FamilyId == family.FamilyId).ToList();
                CitationCollection familyCitations = new CitationCollection();
                AddCitations(family.FamilyId, StringTable.cwao(37218), familyCitations);
                // A family counts as having content when it has facts, children, citations or a
                // note; an empty family with a missing spouse is dropped.
                bool hasContent = facts.Any() || familyChildren.Any() || familyCitations.Citations.Any() || !string.IsNullOrEmpty(family.Note);

                // With content, a missing father or mother gets a nameless person of that sex so
                // the facts and children still have a couple to hang on; if both are missing, both
                // are created.
                if (father == null && hasContent) {
                    father = Person.NewPersonWithEmptyName();
                    father.Biology.Sex = Sex.Male;
                    dataCollection.PeopleCollection.AddWithoutUpdate(father);
                }
                if (mother == null && hasContent) {
                    mother = Person.NewPersonWithEmptyName();
                    mother.Biology.Sex = Sex.Female;
                    dataCollection.PeopleCollection.AddWithoutUpdate(mother);
                }
                // Reached only when a spouse is missing and the family has no content, so nothing
                // is written for it.
                if (mother == null || father == null) {
                    continue;
                }

                SpouseRelationshipType relationshipType = SpouseRelationshipType.Marriage;
                FamilyTreeWriter.DeriveSpouseStatus(facts, false, false, null, out SpouseRelationshipStatus status);
                // The first fact whose tag matches the marriage tag is relabelled with the label
                // of the Marriage relationship type; further matching facts keep their tag.
                Fact marriage = facts.FirstOrDefault(x => x.Tag == StringTable.cwao(39118));
                if (marriage != null) {
                    marriage.Tag = SpouseRelationships2.GetRelationshipTypeLabel(relationshipType);
                }
                FamilyTreeWriter.BuildAndAddCouple(dataCollection, father, mother, status, facts, null, null, null, null, null, null, default(DateTime?), null, default(DateTime?), null, null, null, null);

                // Birth order is copied only when every child has a non-zero order: orders 1, 2, 3
                // are copied, while 1, 0, 2 copy nothing, although the children are still linked
                // in sorted order.
                bool hasSiblingOrder = familyChildren.All(c => c.SiblingOrder != decimal.Zero);
                foreach (Legacy.Child child in familyChildren.OrderBy(c => c.SiblingOrder)) {
                    // Children whose person row was not imported are skipped, so no link is made
                    // for them.
                    if (child.ChildId == decimal.Zero || !peopleIdTranslator.TryGetValue(child.ChildId, out string childId)) {
                        continue;
                    }
                    Person person = dataCollection.PeopleCollection.Find(childId, null);
                    if (person == null) {
                        continue;
                    }
                    if (hasSiblingOrder) {
                        person.BirthOrder = (int)child.SiblingOrder;
                    }
                    ParentChildModifier modifier = ParentChildModifier.Natural;
                    // This key must be formatted the same way as the one ImportEvent writes, from
                    // the child's id and the family id, or the lookup never matches.
                    string key = string.Format(CultureInfo.InvariantCulture, StringTable.cwao(85594), child.ChildId, family.FamilyId);
                    // Without an entry the link stays Natural; an entry maps to Adopted or Sealing
                    // by the marker ImportEvent stored.
                    if (eventTypeMap.TryGetValue(key, out string relationship)) {
                        if (relationship == StringTable.cwao(75074)) {
                            modifier = ParentChildModifier.Adopted;
                        }
                        else if (relationship == StringTable.cwao(55502)) {
                            modifier = ParentChildModifier.Sealing;
                        }
                    }
                    // The same modifier is used for both parents, since the legacy data gives one
                    // relationship per child and family.
                    FamilyTreeWriter.LinkChildToParent(dataCollection, father, person, modifier, null, default(DateTime?), default(DateTime?));
                    FamilyTreeWriter.LinkChildToParent(dataCollection, mother, person, modifier, null, default(DateTime?), default(DateTime?));
                }
            }
        }

        #endregion

        #region Conversion

        /// <summary>
        /// Builds a person from the legacy row, then gathers the person's events, note, media,
        /// citations and home address through the owner-filtered helpers.
        /// </summary>
        private static Person ImportPerson(object g) {
            Legacy.Person data = (Legacy.Person)g;
            Person person = Person.NewPersonWithEmptyName();
            string sex = data.Sex;
            // Any sex value other than the two recognised codes, including null, becomes Unknown.
            if (sex == StringTable.cwao(37218)) {
                person.Biology.Sex = Sex.Male;
            }
            else if (sex == StringTable.cwao(37224)) {
                person.Biology.Sex = Sex.Female;
            }
            else {
                person.Biology.Sex = Sex.Unknown;
            }
            person.PrimaryName.Names = data.GivenName;
            person.PrimaryName.Surname = data.Surname;
            person.PrimaryName.Suffix = data.Suffix;
            person.PrimaryName.Prefix = data.Prefix;

            List<Fact> facts = new List<Fact>();
            AddFacts(data.PersonId, StringTable.cwao(55496), facts);
            // IsLiving is only ever set to false here; without an end-of-life fact the default
            // from NewPersonWithEmptyName stands.
            if (facts.Any(FactValidator.IsEndOfLifeFact)) {
                person.IsLiving = false;
            }
            FactValidator.ChoosePrimaryFact(facts, StringTable.cwao(37236), true);
            FactValidator.ChoosePrimaryFact(facts, StringTable.cwao(37248), true);
            FactValidator.ChoosePrimaryFact(facts, StringTable.cwao(13512));
            // Facts are replaced in one call after the primary facts are chosen, and ResetState
            // follows so the bulk assignment is not tracked as an edit.
            CollectionUtilities.CollectionExtensions.ReplaceAll<Fact>(person.Facts, facts);
            person.ResetState();

            person.Story.Import.Text = data.Note;
            person.Story.Import.Format = StringTable.cwao(14472);
            AddMedia(data.PersonId, StringTable.cwao(55496), person);
            AddCitations(data.PersonId, StringTable.cwao(55496), person.Citations);

            // FindAddress returns an empty Address for an unknown id, so the fact is added only
            // when the legacy address row exists and yields some content.
            Address address = FindAddress(data.AddressId);
            if (!address.IsEmpty) {
                person.Facts.Add(new Fact {
                    Tag = StringTable.cwao(37260),
                    Address = address,
                    IsPrimary = true
                });
            }
            // LastSaved is set last so it keeps the legacy edit time after the changes above.
            person.LastSaved = data.LastEdit;
            return person;
        }

        /// <summary>
        /// Decodes a legacy date string: a leading 'T' means free text follows, a leading 'D' means
        /// fixed-width fields, and anything else gives an empty date.
        /// </summary>
        private static CustomDate ImportCustomDate(object g) {
            CustomDate customDate = new CustomDate();
            // A null date gives an empty CustomDate rather than an error.
            if (g == null) {
                return customDate;
            }
            string text = (string)g;
            switch (text[0]) {
            case 'D':
                break;
            case 'T':
                customDate.DateDescriptor = DateDescriptor.TextOnly;
                customDate.Text = text.Substring(1, text.Length - 1);
                return customDate;
            default:
                return customDate;
            }

            // Fixed layout after the 'D': start era at 1, year at 2 to 5, month at 6 to 7, day at
            // 8 to 9, descriptor at 10, then end era, year, month and day at 11 to 19 and a second
            // descriptor at 20. For "D119050315..." the start is year 1905, month 3, day 15.
            customDate.StartEra = ParseEra(text, 1);
            customDate.StartYear = ParseOptionalInt(text, 2, 4);
            // Months have no null state here, so a missing or zero month becomes 0, while missing
            // years and days stay null.
            customDate.StartMonth = ParseOptionalInt(text, 6, 2).GetValueOrDefault();
            customDate.StartDay = ParseOptionalInt(text, 8, 2);
            customDate.DateDescriptor = ParseDateDescriptor(text, 10);
            customDate.EndEra = ParseEra(text, 11);
            customDate.EndYear = ParseOptionalInt(text, 12, 4);
            customDate.EndMonth = ParseOptionalInt(text, 16, 2).GetValueOrDefault();
            customDate.EndDay = ParseOptionalInt(text, 18, 2);

            DateDescriptor descriptor = customDate.DateDescriptor;
            // When the descriptor at index 10 parses to the enum's default value, the one at index
            // 20 is used instead.
            if (descriptor == default(DateDescriptor)) {
                customDate.DateDescriptor = ParseDateDescriptor(text, 20);
            }
            else if (descriptor == DateDescriptor.FromOnly && (customDate.EndDay > 0 || customDate.EndMonth > 0 || customDate.EndYear > 0)) {
                customDate.DateDescriptor = DateDescriptor.Span;
            }
            return customDate;
        }

        private static Place ImportPlace(object g) {
            // Only the description is carried over from the legacy place.
            return new Place { Description = ((Legacy.Place)g).Description };
        }

        private static Source ImportSource(object g) {
            Legacy.Source data = (Legacy.Source)g;
            // The source text holds six delimited fields: title, author, publisher, actual text,
            // note and call number, in that order.
            string[] records = SplitFields(data.SourceText, 6);
            Source source = new Source {
                Abbreviation = data.Name,
                Title = records[0],
                Author = records[1],
                Publisher = records[2]
            };
            source.ActualText.Text = records[3];
            // A blank note field adds no Note object.
            if (!string.IsNullOrWhiteSpace(records[4])) {
                source.Notes.Add(new Note {
                    Text = records[4]
                });
            }
            // The repository link, and with it the call number, is kept only when the legacy
            // repository was imported.
            if (repositoryIdTranslator.TryGetValue(data.RepositoryId, out string repositoryId)) {
                source.Repositories.Add(new SourceRepositoryCitation {
                    Repository = repositoryId,
                    CallNumber = records[5]
                });
            }
            return source;
        }

        private static Address ImportAddress(object g) {
            Legacy.Address data = (Legacy.Address)g;
            Address address = new Address();
            // Blank parts are left out of the joined details, so a missing line does not leave an
            // empty gap.
            address.Details = StringHelpers.JoinNonBlankValues(StringTable.cwao(20150), new string[] { data.Name, data.Address1, data.Address2, data.State, data.ZipCode, data.Country });
            address.Phone = data.Phone;
            address.Email = data.Email;
            return address;
        }

        private static Repository ImportRepository(object g) {
            Legacy.Repository data = (Legacy.Repository)g;
            // The legacy address holds three fields: the address lines, the phone and a note.
            string[] records = SplitFields(data.Address, 3);
            // The first field is split again into up to six lines, which are joined back with
            // blanks dropped.
            string[] items = RowMapper.SplitDelimitedText(records[0], 6, StringTable.cwao(20128));
            Address address = new Address {
                Details = StringHelpers.JoinNonBlankValues(StringTable.cwao(20150), items),
                Phone = records[1]
            };
            Repository repository = new Repository {
                Title = data.Name,
                Address = address
            };
            if (!string.IsNullOrWhiteSpace(records[2])) {
                repository.Notes.Add(new Note {
                    Text = records[2]
                });
            }
            return repository;
        }

        private static Task ImportTask(object g) {
            Legacy.Task data = (Legacy.Task)g;
            Task task = new Task {
                Description = data.Description,
                Results = data.Note
            };
            task.OpenDate = ImportCustomDate(data.OpenDate);
            // Priority is always Custom, carrying the raw FlagTwo value as its text.
            task.Priority = TaskPriority.Custom;
            task.CustomPriority = data.FlagTwo;
            // Status starts from FlagOne, then FlagTwo overrides it when it holds one of two
            // recognised values; any other FlagTwo leaves the FlagOne result.
            task.Status = data.FlagOne == StringTable.cwao(75152) ? TaskStatus.Completed : TaskStatus.InProgress;
            if (data.FlagTwo == StringTable.cwao(85612)) {
                task.Status = TaskStatus.InProgress;
            }
            else if (data.FlagTwo == StringTable.cwao(75152)) {
                task.Status = TaskStatus.Completed;
            }
            if (repositoryIdTranslator.TryGetValue(data.RepositoryId, out string repositoryId)) {
                task.RepositoryId = repositoryId;
            }
            // Only the owner is linked, and only when that person was imported.
            if (peopleIdTranslator.TryGetValue(data.OwnerId, out string personId)) {
                task.People.Add(personId);
            }
            return task;
        }

        private static Citation ImportCitation(object g) {
            Legacy.Citation data = (Legacy.Citation)g;
            Citation citation = new Citation {
                Page = data.Details
            };
            // A quality value matching none of the four codes leaves Quality at its default.
            string quality = data.Quality;
            if (quality == StringTable.cwao(19392)) {
                citation.Quality = Quality.Weak;
            }
            else if (quality == StringTable.cwao(43604)) {
                citation.Quality = Quality.Satisfactory;
            }
            else if (quality == StringTable.cwao(44226)) {
                citation.Quality = Quality.Good;
            }
            else if (quality == StringTable.cwao(44232)) {
                citation.Quality = Quality.Excellent;
            }
            // A citation whose source was not imported keeps no source reference but is still
            // returned.
            if (sourceIdTranslator.TryGetValue(data.SourceId, out string sourceId)) {
                citation.Source = sourceId;
            }
            return citation;
        }

        /// <summary>
        /// Converts one event into a fact, or returns null when its event type is unknown; AddFacts
        /// drops those nulls.
        /// </summary>
        private static Fact ImportEvent(object g) {
            Legacy.Event data = (Legacy.Event)g;
            if (!eventTypes.TryGetValue(data.EventType, out Legacy.EventType eventType)) {
                return null;
            }
            Fact fact = new Fact();
            fact.Tag = eventType.GedcomTag;
            fact.FactDate = ImportCustomDate(data.Date);

            // For two particular tags on events tied to a family, records a marker under the owner
            // and family key so ImportFamilies can later pick Adopted or Sealing for that child; a
            // later event with the same key overwrites the marker.
            if (eventType.GedcomTag == StringTable.cwao(39584) && data.FamilyId != decimal.Zero) {
                eventTypeMap[string.Format(CultureInfo.InvariantCulture, StringTable.cwao(85594), data.OwnerId, data.FamilyId)] = StringTable.cwao(75074);
            }
            if (eventType.GedcomTag == StringTable.cwao(43582) && data.FamilyId != decimal.Zero) {
                eventTypeMap[string.Format(CultureInfo.InvariantCulture, StringTable.cwao(85594), data.OwnerId, data.FamilyId)] = StringTable.cwao(55502);
            }

            if (places.TryGetValue(data.PlaceId, out Legacy.Place place)) {
                fact.PlaceDetails = ImportPlace(place);
            }
            // Temples share the place id column, so for LDS events the same PlaceId is also tried
            // as a temple id.
            if (eventType.IsLds && temples.TryGetValue(data.PlaceId, out Legacy.Temple temple)) {
                fact.Temple = TextMap.Translate(temple.Abbreviation);
            }
            // An LDS event with a positive status turns its date into text and appends the status
            // label; a date that was already text gets a separator first so the label does not run
            // into it.
            if (eventType.IsLds && data.Status > decimal.Zero) {
                CustomDate factDate = fact.FactDate;
                if (factDate.DateDescriptor == DateDescriptor.TextOnly) {
                    factDate.Text = factDate.Text + StringTable.cwao(19724);
                }
                factDate.DateDescriptor = DateDescriptor.TextOnly;
                factDate.Text = factDate.Text + GetEventLabel(eventType.GedcomTag, data.Status);
            }

            AddCitations(data.EventId, StringTable.cwao(85582), fact.Citations);
            string ownerType = eventType.OwnerType;
            if (ownerType == StringTable.cwao(37218)) {
                fact.IsFamily = true;
            }
            else if (ownerType == StringTable.cwao(55496) && eventType.HasValue) {
                fact.Details = data.Value;
            }
            FactValidator.PrepareImportedFact(fact, true);
            // CanSetAsPrimary is read after PrepareImportedFact has run, and both it and the
            // legacy flag must be true.
            fact.IsPrimary = fact.CanSetAsPrimary && data.IsPrimary;
            if (!string.IsNullOrWhiteSpace(data.Note)) {
                fact.Notes.Add(new Note {
                    Text = data.Note
                });
            }
            return fact;
        }

        private static PackagedFile ImportMultimedia(object g) {
            Legacy.Multimedia data = (Legacy.Multimedia)g;
            // The FileName field holds two delimited parts: the path handed to CreatePackagedFile
            // and a description.
            string[] strings = SplitFields(data.FileName, 2);
            PackagedFile packagedFile = PackagedFileUtil.CreatePackagedFile(strings[0], dataCollection, null, null, null);
            // A null result means the file could not be packaged; the caller then records no id,
            // so the media is skipped wherever it is attached.
            if (packagedFile == null) {
                return null;
            }
            packagedFile.Properties.Description = strings[1];
            packagedFile.Properties.Title = data.Caption;
            return packagedFile;
        }

        private static Address FindAddress(decimal addressId) {
            if (addresses.TryGetValue(addressId, out Legacy.Address address)) {
                return ImportAddress(address);
            }
            return new Address();
        }

        /// <summary>
        /// Scans every event for the given owner id and type, so the same id under a different
        /// owner type is never mixed in.
        /// </summary>
        private static void AddFacts(decimal ownerId, object ownerType, List<Fact> facts) {
            string type = (string)ownerType;
            foreach (KeyValuePair<decimal, Legacy.Event> pair in events.Where(e => e.Value.OwnerId == ownerId && e.Value.OwnerType == type)) {
                Fact fact = ImportEvent(pair.Value);
                if (fact != null) {
                    facts.Add(fact);
                }
            }
        }

        /// <summary>
        /// target must be a CitationCollection; each matching legacy citation becomes a new
        /// Citation in it.
        /// </summary>
        private static void AddCitations(decimal ownerId, object ownerType, object target) {
            string type = (string)ownerType;
            foreach (Legacy.Citation citation in citations.Where(c => c.OwnerId == ownerId && c.OwnerType == type).ToList()) {
                ((CitationCollection)target).Add(ImportCitation(citation));
            }
        }

        /// <summary>
        /// Attaches each media row of the owner that was packaged, and makes it the person's
        /// primary image when the row is marked primary and the file is a Photo.
        /// </summary>
        private static void AddMedia(decimal ownerId, object ownerType, object owner) {
            string type = (string)ownerType;
            foreach (Legacy.Multimedia media in multimediaFiles.Where(m => m.OwnerId == ownerId && m.OwnerType == type).ToList()) {
                if (!fileIdTranslator.TryGetValue(media.FileName, out string fileId)) {
                    continue;
                }
                ((IMultimedia)owner).Multimedia.Add(fileId);
                // First cannot fail here, since every id in fileIdTranslator was added only after
                // its file joined PackagedFileCollection.
                PackagedFile file = dataCollection.PackagedFileCollection.First(f => f.Id == fileId);
                if (!media.IsPrimary) {
                    continue;
                }
                // For a person with several primary photos, the last one processed wins.
                if (owner is Person person && file is Photo) {
                    person.PrimaryImageId = fileId;
                }
            }
        }

        /// <summary>
        /// Splits on the importer's field delimiter into count parts, the shape every multi-field
        /// legacy column above relies on.
        /// </summary>
        private static string[] SplitFields(object value, int count) {
            return RowMapper.SplitDelimitedText(value, count, StringTable.cwao(85618));
        }

        #endregion

        #region Utilities

        /// <summary>
        /// Returns the number in the given slice, or null when it does not parse or is zero or
        /// less; for example "1905" gives 1905 and "00" gives null.
        /// </summary>
        internal static int? ParseOptionalInt(object value, int start, int length) {
            if (int.TryParse(((string)value).Substring(start, length), out var result) && result > 0) {
                return new int?(result);
            }
            return null;
        }

        internal static int ParseEra(object value, int index) {
            // Only '0' gives era 0; any other character, including a space, gives era 1.
            return ((string)value)[index] == '0' ? 0 : 1;
        }

        /// <summary>
        /// Maps one digit of the date string to a descriptor; '2' and any unknown character give
        /// Exact.
        /// </summary>
        internal static DateDescriptor ParseDateDescriptor(object value, int index) {
            switch (((string)value)[index]) {
            case '1':
                return DateDescriptor.Before;
            case '3':
                return DateDescriptor.About;
            case '4':
                return DateDescriptor.Estimated;
            case '5':
                return DateDescriptor.Range;
            case '6':
                return DateDescriptor.EitherOr;
            case '7':
                return DateDescriptor.FromOnly;
            case '8':
                return DateDescriptor.After;
            case '9':
                return DateDescriptor.Span;
            case '2':
            default:
                return DateDescriptor.Exact;
            }
        }

        /// <summary>
        /// Returns the label for an LDS status from 1 to 9 under one of four tags; statuses 1, 2,
        /// 7, 8 and 9 give the same labels under every tag, and any other tag or status gives an
        /// empty string.
        /// </summary>
        internal static string GetEventLabel(object type, decimal value) {
            string tag = (string)type;
            if (tag == StringTable.cwao(57816) || tag == StringTable.cwao(57840)) {
                switch (value) {
                case 1m:
                    return StringTable.cwao(40014);
                case 2m:
                    return StringTable.cwao(40192);
                case 3m:
                    return StringTable.cwao(39922);
                case 4m:
                    return StringTable.cwao(40150);
                case 5m:
                    return StringTable.cwao(40136);
                case 6m:
                    return StringTable.cwao(40120);
                case 7m:
                    return StringTable.cwao(85648);
                case 8m:
                    return StringTable.cwao(40058);
                case 9m:
                    return StringTable.cwao(40036);
                }
            }
            else if (tag == StringTable.cwao(43582)) {
                switch (value) {
                case 1m:
                    return StringTable.cwao(40014);
                case 2m:
                    return StringTable.cwao(40192);
                case 3m:
                    return StringTable.cwao(44742);
                case 4m:
                    return StringTable.cwao(85670);
                case 5m:
                    return StringTable.cwao(39922);
                case 6m:
                    return StringTable.cwao(40150);
                case 7m:
                    return StringTable.cwao(85648);
                case 8m:
                    return StringTable.cwao(40058);
                case 9m:
                    return StringTable.cwao(40036);
                }
            }
            else if (tag == StringTable.cwao(57978)) {
                switch (value) {
                case 1m:
                    return StringTable.cwao(40014);
                case 2m:
                    return StringTable.cwao(40192);
                case 3m:
                    return StringTable.cwao(44856);
                case 4m:
                    return StringTable.cwao(39922);
                case 5m:
                    return StringTable.cwao(40172);
                case 6m:
                    return StringTable.cwao(44866);
                case 7m:
                    return StringTable.cwao(85648);
                case 8m:
                    return StringTable.cwao(40058);
                case 9m:
                    return StringTable.cwao(40036);
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Thin wrappers used by Import: the Run methods call the steps and the Reset methods clear
        /// one working collection each, casting it back to its exact type.
        /// </summary>
        internal static void RunPackagedFileStep() => ImportPackagedFiles();
        internal static void RunRepositoryStep() => ImportRepositories();
        internal static void RunFamilyStep() => ImportFamilies();
        internal static void RunAuthorStep(object path) => ImportAuthor(path);
        internal static void ResetIdTextMap(object idTranslator) => ((Dictionary<decimal, string>)idTranslator).Clear();
        internal static void ResetKeyTextMap(object idTranslator) => ((Dictionary<string, string>)idTranslator).Clear();
        internal static void ResetAddressMap(object map) => ((Dictionary<decimal, Legacy.Address>)map).Clear();
        internal static void ResetChildMap(object map) => ((Dictionary<decimal, Legacy.Child>)map).Clear();
        internal static void ResetEventMap(object map) => ((Dictionary<decimal, Legacy.Event>)map).Clear();
        internal static void ResetEventTypeMap(object map) => ((Dictionary<decimal, Legacy.EventType>)map).Clear();
        internal static void ResetFamilyMap(object map) => ((Dictionary<decimal, Legacy.Family>)map).Clear();
        internal static void ResetPersonMap(object map) => ((Dictionary<decimal, Legacy.Person>)map).Clear();
        internal static void ResetPlaceMap(object map) => ((Dictionary<decimal, Legacy.Place>)map).Clear();
        internal static void ResetCitationList(object list) => ((List<Legacy.Citation>)list).Clear();
        internal static void ResetTaskList(object list) => ((List<Legacy.Task>)list).Clear();
        internal static void ResetRepositoryMap(object map) => ((Dictionary<decimal, Legacy.Repository>)map).Clear();

        #endregion
    }
}
