/*
 * Converts the tables of a SQLite genealogy database into repositories, packaged media files,
 * sources, people, couples with their children and research tasks in a shared data collection.
 * Import loads every table into static dictionaries keyed by row Id and picks one text language
 * that every language-data lookup uses. It then runs the conversion steps in a fixed order,
 * because later steps look up ids that earlier ones recorded. repositoryIds feeds sources,
 * mediaFileIds feeds every multimedia link, sourceIds feeds citations, and personIds feeds
 * families and tasks. Notes, citations and media are attached to an item by matching its
 * TokenOnItemId against the connection tables. All working state is static, and Import's finally
 * block empties the id maps and row caches so the next run starts from blank maps.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using AppEnvironment;
using Telvozo.MyFamilyTree;
using DataMapping;
using DateParsing2;
using DistanceCalculators;
using FileIo2;
using HtmlText;
using Localization3;
using PackagedFileHelpers;
using RelationshipTagging;
using RowMapping;
using Startup;
using StringExtensions;
using GuidEncoder = AppEnvironment.GuidEncoder;

namespace Importer
{
    using Records = Genealogy.Records.RecordContainer;
    /// <summary>
    /// Imports the tables of a SQLite project database into the family tree data.
    /// </summary>
    internal class DatabaseImporter
    {
        /// <summary>
        /// Maps string-table entries to integer codes; it is filled once by the static constructor
        /// and nothing here writes to it afterwards.
        /// </summary>
        private static readonly Dictionary<string, int> factTypeCodes;
        /// <summary>
        /// Row caches, one per database table, keyed by the row's Id column; LoadTables replaces
        /// each with a fresh dictionary. Lookups into these caches scan Values by a foreign key
        /// rather than using the key, so each lookup is a full pass over its table.
        /// </summary>
        private static Dictionary<long, Records.AlbumLangData> albumLangDataTable = new Dictionary<long, Records.AlbumLangData>();
        private static Dictionary<long, Records.Album> albumTable = new Dictionary<long, Records.Album>();
        private static Dictionary<long, Records.CitationLangData> citationLangDataTable = new Dictionary<long, Records.CitationLangData>();
        private static Dictionary<long, Records.Citation2> citationTable = new Dictionary<long, Records.Citation2>();
        private static Dictionary<long, Records.FamilyFactLang> familyFactLangTable = new Dictionary<long, Records.FamilyFactLang>();
        private static Dictionary<long, Records.FamilyFact> familyFactTable = new Dictionary<long, Records.FamilyFact>();
        private static Dictionary<long, Records.FamilyIndividualConnection> familyIndividualConnectionTable = new Dictionary<long, Records.FamilyIndividualConnection>();
        private static Dictionary<long, Records.Family2> familyTable = new Dictionary<long, Records.Family2>();
        private static Dictionary<long, Records.GedcomExtension> gedcomExtensionTable = new Dictionary<long, Records.GedcomExtension>();
        private static Dictionary<long, Records.GeneEntityType> geneEntityTypeTable = new Dictionary<long, Records.GeneEntityType>();
        private static Dictionary<long, Records.FaceTagging> faceTaggingTable = new Dictionary<long, Records.FaceTagging>();
        private static Dictionary<long, Records.IndividualDataSet> individualDataSetTable = new Dictionary<long, Records.IndividualDataSet>();
        private static Dictionary<long, Records.IndividualFact> individualFactTable = new Dictionary<long, Records.IndividualFact>();
        private static Dictionary<long, Records.IndividualEvent> individualEventTable = new Dictionary<long, Records.IndividualEvent>();
        private static Dictionary<long, Records.IndividualFamilyConnectionOrder> individualFamilyConnectionOrderTable = new Dictionary<long, Records.IndividualFamilyConnectionOrder>();
        private static Dictionary<long, Records.IndividualLangData> individualLangDataTable = new Dictionary<long, Records.IndividualLangData>();
        private static Dictionary<long, Records.Individual> individualTable = new Dictionary<long, Records.Individual>();
        private static Dictionary<long, Records.IntermediateStateData> intermediateStateDataTable = new Dictionary<long, Records.IntermediateStateData>();
        private static Dictionary<long, Records.IntermediateStateIds> intermediateStateIdsTable = new Dictionary<long, Records.IntermediateStateIds>();
        private static Dictionary<long, Records.MediaItemAuxiliaryImage> mediaItemAuxiliaryImageTable = new Dictionary<long, Records.MediaItemAuxiliaryImage>();
        private static Dictionary<long, Records.MediaItemLangData> mediaItemLangDataTable = new Dictionary<long, Records.MediaItemLangData>();
        private static Dictionary<long, Records.MediaItem> mediaItemTable = new Dictionary<long, Records.MediaItem>();
        private static Dictionary<long, Records.MediaItemToItemConnection> mediaItemToItemConnectionTable = new Dictionary<long, Records.MediaItemToItemConnection>();
        private static Dictionary<long, Records.NoteLangData> noteLangDataTable = new Dictionary<long, Records.NoteLangData>();
        private static Dictionary<long, Records.Note2> noteTable = new Dictionary<long, Records.Note2>();
        private static Dictionary<long, Records.NoteToItemConnection> noteToItemConnectionTable = new Dictionary<long, Records.NoteToItemConnection>();
        private static Dictionary<long, Records.PlaceLangData> placeLangDataTable = new Dictionary<long, Records.PlaceLangData>();
        private static Dictionary<long, Records.Place2> placeTable = new Dictionary<long, Records.Place2>();
        private static Dictionary<long, Records.ProjectParameter> projectParameterTable = new Dictionary<long, Records.ProjectParameter>();
        private static Dictionary<long, Records.RepositoryLangData> repositoryLangDataTable = new Dictionary<long, Records.RepositoryLangData>();
        private static Dictionary<long, Records.Repository2> repositoryTable = new Dictionary<long, Records.Repository2>();
        private static Dictionary<long, Records.SourceLangData> sourceLangDataTable = new Dictionary<long, Records.SourceLangData>();
        private static Dictionary<long, Records.Source2> sourceTable = new Dictionary<long, Records.Source2>();
        private static Dictionary<long, Records.ResearchTaskLangData> researchTaskLangDataTable = new Dictionary<long, Records.ResearchTaskLangData>();
        private static Dictionary<long, Records.ResearchTask> researchTaskTable = new Dictionary<long, Records.ResearchTask>();
        private static Dictionary<long, Records.TaskToIndividualConnection> taskToIndividualConnectionTable = new Dictionary<long, Records.TaskToIndividualConnection>();
        private static Dictionary<long, Records.TokenOnItem> tokenOnItemTable = new Dictionary<long, Records.TokenOnItem>();
        /// <summary>
        /// Maps an individual row Id to the person id given to the converted Person; filled by the
        /// first pass of ImportPeople and read by ConvertPerson, FindPerson, ImportFamilies and
        /// ConvertTask.
        /// </summary>
        private static readonly Dictionary<long, string> personIds = new Dictionary<long, string>();
        /// <summary>
        /// Maps a source row Id to the imported Source's Id; ConvertCitation uses it to point a
        /// citation at its source.
        /// </summary>
        private static readonly Dictionary<long, string> sourceIds = new Dictionary<long, string>();
        /// <summary>
        /// Maps a media item row Id to the ids of the packaged files made from it, image first and
        /// thumbnail second; an item that produced no file has no entry.
        /// </summary>
        private static readonly Dictionary<long, List<string>> mediaFileIds = new Dictionary<long, List<string>>();
        /// <summary>
        /// Maps a repository row Id to the imported Repository's Id; ConvertSource uses it to link
        /// a source to its repository.
        /// </summary>
        private static readonly Dictionary<long, string> repositoryIds = new Dictionary<long, string>();
        /// <summary>
        /// The language code that every language-data lookup filters on; Import sets it from the
        /// individual name rows, and it is 0 when there are none.
        /// </summary>
        private static int language;
        /// <summary>
        /// The collection passed to Import, kept as object so it can be handed to FamilyTreeWriter
        /// unchanged; Data gives the typed view, and Import resets it to null when it finishes.
        /// </summary>
        private static object dataCollection;
        /// <summary>
        /// Candidate directories derived from the database path; AddPackagedFile passes them to
        /// PackagedFileUtil when it resolves media files.
        /// </summary>
        private static IEnumerable<string> searchPaths;
        /// <summary>
        /// Base for the stored timestamps; FromUnixSeconds and FromUnixMilliseconds add their
        /// offsets to it.
        /// </summary>
        private static readonly DateTime UnixEpoch = new DateTime(1970, 1, 1);

        /// <summary>
        /// The cast runs on every access: it throws InvalidCastException when Import was given an
        /// object that is not a DataCollection, and it yields null between imports.
        /// </summary>
        private static DataCollection Data => (DataCollection)dataCollection;

        /// <summary>
        /// Instances carry no state of their own; every member of the importer is static.
        /// </summary>
        public DatabaseImporter()
        {
            Bootstrapper.cwdq();
        }

        /// <summary>
        /// Runs the same Bootstrapper call as the instance constructor, then builds factTypeCodes
        /// from keys read out of StringTable when the class is first used.
        /// </summary>
        static DatabaseImporter()
        {
            Bootstrapper.cwdq();
            factTypeCodes = new Dictionary<string, int>
            {
                { StringTable.cwao(37586), 0 },
                { StringTable.cwao(37604), 1 },
                { StringTable.cwao(37620), 2 },
                { StringTable.cwao(37636), 3 },
                { StringTable.cwao(37652), 4 },
                { StringTable.cwao(37670), 6 },
                { StringTable.cwao(37688), 6 },
                { StringTable.cwao(37712), 7 },
                { StringTable.cwao(37730), 8 },
                { StringTable.cwao(37744), 9 },
                { StringTable.cwao(37758), 10 },
                { StringTable.cwao(37776), 11 },
                { StringTable.cwao(37794), 12 },
                { StringTable.cwao(37832), 13 },
                { StringTable.cwao(37854), 14 },
                { StringTable.cwao(37870), 15 },
                { StringTable.cwao(37894), 16 },
                { StringTable.cwao(37910), 17 },
                { StringTable.cwao(37928), 18 },
                { StringTable.cwao(37950), 19 },
                { StringTable.cwao(37972), 20 },
                { StringTable.cwao(37986), 21 },
                { StringTable.cwao(38004), 22 },
                { StringTable.cwao(38026), 23 },
                { StringTable.cwao(38048), 24 },
                { StringTable.cwao(38064), 25 },
                { StringTable.cwao(38084), 26 },
                { StringTable.cwao(38102), 27 },
                { StringTable.cwao(38120), 28 },
                { StringTable.cwao(38140), 29 },
                { StringTable.cwao(38158), 30 },
                { StringTable.cwao(38178), 31 },
                { StringTable.cwao(38198), 32 },
                { StringTable.cwao(38220), 33 },
                { StringTable.cwao(38238), 34 },
                { StringTable.cwao(38254), 35 },
                { StringTable.cwao(38278), 36 },
                { StringTable.cwao(38296), 37 },
                { StringTable.cwao(38314), 38 },
                { StringTable.cwao(38334), 39 },
                { StringTable.cwao(38350), 40 }
            };
        }

        /// <summary>
        /// Reads a Family Tree Builder database into the collection: the tables first, then
        /// repositories, media, sources, people, families and tasks; false when any step fails.
        /// </summary>
        internal static bool Import(object path, object collection)
        {
            // Loading and every conversion step share one try block, so the first exception ends
            // the import, and the finally block still empties the caches.
            try
            {
                // Stored before anything else, because Data and the converters read the collection
                // from this field rather than from a parameter.
                dataCollection = collection;
                // Resolved once, so every AddPackagedFile call during this run searches the same
                // directories.
                searchPaths = PackagedFileUtil.GetDirectoryCandidates(path, false);
                // Must come before the language choice and every conversion step, all of which
                // read the cached tables.
                LoadTables(path);
                // Texts are read in the language most of the names are written in.
                language = individualLangDataTable.Values.GroupBy(x => x.Language).OrderByDescending(x => x.Count()).Select(x => (int)x.Key).FirstOrDefault();
                // The order matters. Sources read repositoryIds; every AddMultimedia call reads
                // mediaFileIds; citations read sourceIds; and families and tasks read personIds
                // and the people already added to the collection.
                RunImportRepositories();
                ImportMultimedia();
                RunImportSources();
                RunImportPeople();
                RunImportFamilies();
                ImportTasks();
                return true;
            }
            catch (Exception ex)
            {
                // Nothing added to the collection before the failure is removed here; the caller
                // only learns of the failure from the false result.
                ErrorReporting.ReportingService.SubmitLog(ex, true, null, null, null, null);
                return false;
            }
            finally
            {
                // Runs on success and on failure alike, so a later import never sees ids or rows
                // left over from this one.
                ClearStringCache(personIds);
                ClearStringCache(sourceIds);
                ClearStringCache(repositoryIds);
                ClearMediaFileCache(mediaFileIds);
                ClearAlbumLangDataTable(albumLangDataTable);
                ClearAlbumTable(albumTable);
                ClearCitationLangDataTable(citationLangDataTable);
                ClearFamilyFactLangTable(familyFactLangTable);
                ClearFamilyIndividualConnectionTable(familyIndividualConnectionTable);
                ClearFamilyTable(familyTable);
                ClearGedcomExtensionTable(gedcomExtensionTable);
                ClearGeneEntityTypeTable(geneEntityTypeTable);
                ClearFaceTaggingTable(faceTaggingTable);
                ClearIndividualDataSetTable(individualDataSetTable);
                ClearIndividualFamilyConnectionOrderTable(individualFamilyConnectionOrderTable);
                ClearIndividualLangDataTable(individualLangDataTable);
                ClearIndividualTable(individualTable);
                ClearIntermediateStateDataTable(intermediateStateDataTable);
                ClearIntermediateStateIdsTable(intermediateStateIdsTable);
                ClearMediaItemAuxiliaryImageTable(mediaItemAuxiliaryImageTable);
                ClearMediaItemLangDataTable(mediaItemLangDataTable);
                ClearMediaItemTable(mediaItemTable);
                ClearMediaItemToItemConnectionTable(mediaItemToItemConnectionTable);
                ClearNoteLangDataTable(noteLangDataTable);
                ClearNoteTable(noteTable);
                ClearNoteToItemConnectionTable(noteToItemConnectionTable);
                ClearPlaceLangDataTable(placeLangDataTable);
                ClearPlaceTable(placeTable);
                ClearRepositoryLangDataTable(repositoryLangDataTable);
                ClearRepositoryTable(repositoryTable);
                ClearSourceTable(sourceTable);
                ClearResearchTaskLangDataTable(researchTaskLangDataTable);
                ClearResearchTaskTable(researchTaskTable);
                ClearTaskToIndividualConnectionTable(taskToIndividualConnectionTable);
                ClearTokenOnItemTable(tokenOnItemTable);
                // Reset last, so Data reads null between imports.
                dataCollection = null;
            }
        }

        private static void LoadTables(object path)
        {
            // The connection string is built from a string-table format with the path inserted,
            // using the invariant culture.
            string connectionString = string.Format(CultureInfo.InvariantCulture, StringTable.cwao(35408), path);
            // The connection is disposed after the last table is read; every later step works from
            // the in-memory dictionaries.
            using (SQLiteConnection connection = new SQLiteConnection(connectionString))
            {
                connection.Open();
                // A missing or unreadable table comes back empty from ReadTable, but two rows with
                // the same Id make ToDictionary throw, and that fails the whole import.
                albumLangDataTable = ReadTable<Records.AlbumLangData>(connection, StringTable.cwao(35438)).ToDictionary(x => x.Id);
                albumTable = ReadTable<Records.Album>(connection, StringTable.cwao(35472)).ToDictionary(x => x.Id);
                citationLangDataTable = ReadTable<Records.CitationLangData>(connection, StringTable.cwao(35506)).ToDictionary(x => x.Id);
                citationTable = ReadTable<Records.Citation2>(connection, StringTable.cwao(35546)).ToDictionary(x => x.Id);
                familyFactLangTable = ReadTable<Records.FamilyFactLang>(connection, StringTable.cwao(35586)).ToDictionary(x => x.Id);
                familyFactTable = ReadTable<Records.FamilyFact>(connection, StringTable.cwao(35632)).ToDictionary(x => x.Id);
                familyIndividualConnectionTable = ReadTable<Records.FamilyIndividualConnection>(connection, StringTable.cwao(35678)).ToDictionary(x => x.Id);
                familyTable = ReadTable<Records.Family2>(connection, StringTable.cwao(35738)).ToDictionary(x => x.Id);
                gedcomExtensionTable = ReadTable<Records.GedcomExtension>(connection, StringTable.cwao(35774)).ToDictionary(x => x.Id);
                geneEntityTypeTable = ReadTable<Records.GeneEntityType>(connection, StringTable.cwao(35812)).ToDictionary(x => x.Id);
                faceTaggingTable = ReadTable<Records.FaceTagging>(connection, StringTable.cwao(35884)).ToDictionary(x => x.Id);
                individualDataSetTable = ReadTable<Records.IndividualDataSet>(connection, StringTable.cwao(35952)).ToDictionary(x => x.Id);
                individualFactTable = ReadTable<Records.IndividualFact>(connection, StringTable.cwao(35994)).ToDictionary(x => x.Id);
                individualEventTable = ReadTable<Records.IndividualEvent>(connection, StringTable.cwao(36048)).ToDictionary(x => x.Id);
                individualFamilyConnectionOrderTable = ReadTable<Records.IndividualFamilyConnectionOrder>(connection, StringTable.cwao(36102)).ToDictionary(x => x.Id);
                individualLangDataTable = ReadTable<Records.IndividualLangData>(connection, StringTable.cwao(36174)).ToDictionary(x => x.Id);
                individualTable = ReadTable<Records.Individual>(connection, StringTable.cwao(36218)).ToDictionary(x => x.Id);
                intermediateStateDataTable = ReadTable<Records.IntermediateStateData>(connection, StringTable.cwao(36262)).ToDictionary(x => x.Id);
                intermediateStateIdsTable = ReadTable<Records.IntermediateStateIds>(connection, StringTable.cwao(36302)).ToDictionary(x => x.Id);
                mediaItemAuxiliaryImageTable = ReadTable<Records.MediaItemAuxiliaryImage>(connection, StringTable.cwao(36350)).ToDictionary(x => x.Id);
                mediaItemLangDataTable = ReadTable<Records.MediaItemLangData>(connection, StringTable.cwao(36408)).ToDictionary(x => x.Id);
                mediaItemTable = ReadTable<Records.MediaItem>(connection, StringTable.cwao(36452)).ToDictionary(x => x.Id);
                mediaItemToItemConnectionTable = ReadTable<Records.MediaItemToItemConnection>(connection, StringTable.cwao(36496)).ToDictionary(x => x.Id);
                noteLangDataTable = ReadTable<Records.NoteLangData>(connection, StringTable.cwao(36558)).ToDictionary(x => x.Id);
                noteTable = ReadTable<Records.Note2>(connection, StringTable.cwao(36590)).ToDictionary(x => x.Id);
                noteToItemConnectionTable = ReadTable<Records.NoteToItemConnection>(connection, StringTable.cwao(36622)).ToDictionary(x => x.Id);
                placeLangDataTable = ReadTable<Records.PlaceLangData>(connection, StringTable.cwao(36672)).ToDictionary(x => x.Id);
                placeTable = ReadTable<Records.Place2>(connection, StringTable.cwao(36708)).ToDictionary(x => x.Id);
                projectParameterTable = ReadTable<Records.ProjectParameter>(connection, StringTable.cwao(36744)).ToDictionary(x => x.Id);
                repositoryLangDataTable = ReadTable<Records.RepositoryLangData>(connection, StringTable.cwao(36784)).ToDictionary(x => x.Id);
                repositoryTable = ReadTable<Records.Repository2>(connection, StringTable.cwao(36828)).ToDictionary(x => x.Id);
                sourceLangDataTable = ReadTable<Records.SourceLangData>(connection, StringTable.cwao(36872)).ToDictionary(x => x.Id);
                sourceTable = ReadTable<Records.Source2>(connection, StringTable.cwao(36908)).ToDictionary(x => x.Id);
                researchTaskLangDataTable = ReadTable<Records.ResearchTaskLangData>(connection, StringTable.cwao(36944)).ToDictionary(x => x.Id);
                researchTaskTable = ReadTable<Records.ResearchTask>(connection, StringTable.cwao(36976)).ToDictionary(x => x.Id);
                taskToIndividualConnectionTable = ReadTable<Records.TaskToIndividualConnection>(connection, StringTable.cwao(37008)).ToDictionary(x => x.Id);
                tokenOnItemTable = ReadTable<Records.TokenOnItem>(connection, StringTable.cwao(37070)).ToDictionary(x => x.Id);
            }
        }

        /// <summary>
        /// Each repository row becomes one Repository. Add on repositoryIds meets no duplicate key,
        /// because the keys come from repositoryTable itself and the map was cleared at the end of
        /// the previous run.
        /// </summary>
        private static void ImportRepositories()
        {
            foreach (KeyValuePair<long, Records.Repository2> entry in repositoryTable)
            {
                Repository repository = ConvertRepository(entry.Value);
                Data.RepositoryCollection.Add(repository);
                repositoryIds.Add(entry.Key, repository.Id);
            }
        }

        /// <summary>
        /// Runs last, so ConvertTask can resolve its linked individuals through personIds.
        /// </summary>
        private static void ImportTasks()
        {
            foreach (KeyValuePair<long, Records.ResearchTask> entry in researchTaskTable)
            {
                Task task = ConvertTask(entry.Value);
                Data.TaskCollection.Add(task);
            }
        }

        /// <summary>
        /// Runs before any converter calls AddMultimedia, because that method finds files only
        /// through mediaFileIds.
        /// </summary>
        private static void ImportMultimedia()
        {
            foreach (KeyValuePair<long, Records.MediaItem> entry in mediaItemTable)
            {
                List<PackagedFile> files = CreatePackagedFiles(entry.Value);
                // An item with neither an image row nor a thumbnail row, or whose files could not
                // be created, gets no mediaFileIds entry, so later links to it are dropped.
                if (!files.Any())
                {
                    continue;
                }

                CollectionUtilities.CollectionExtensions.AddRange<PackagedFile>(Data.PackagedFileCollection, files);
                // The ids keep the order CreatePackagedFiles produced: the full image first, then
                // the thumbnail.
                mediaFileIds[entry.Key] = files.Select(x => x.Id).ToList();
            }
        }

        /// <summary>
        /// Runs after repositories and media, because ConvertSource reads both repositoryIds and
        /// mediaFileIds.
        /// </summary>
        private static void ImportSources()
        {
            foreach (KeyValuePair<long, Records.Source2> entry in sourceTable)
            {
                Source source = ConvertSource(entry.Value);
                Data.SourceCollection.Add(source);
                sourceIds.Add(entry.Key, source.Id);
            }
        }

        private static void ImportPeople()
        {
            // The first pass gives every individual row an id before any person is converted;
            // ConvertPerson reads its own id with the indexer, which throws KeyNotFoundException
            // when the entry is missing.
            foreach (KeyValuePair<long, Records.Individual> entry in individualTable)
            {
                string personId = (string)AppEnvironment.GuidEncoder.ToCompactStringOrEmpty(entry.Value.Guid);
                // A row whose Guid gives a blank compact string gets a newly generated id instead.
                if (string.IsNullOrWhiteSpace(personId))
                {
                    personId = (string)AppEnvironment.GuidEncoder.NewGuidString();
                }

                personIds.Add(entry.Key, personId);
            }

            // The second pass builds each Person, with names, facts, media, citations and notes,
            // and adds it to the collection.
            foreach (KeyValuePair<long, Records.Individual> entry in individualTable)
            {
                Person person = ConvertPerson(entry.Value);
                Data.PeopleCollection.AddWithoutUpdate(person);
            }
        }

        /// <summary>
        /// Families are rebuilt from the connection rows rather than from familyTable, so a family
        /// that has no connection rows is never imported.
        /// </summary>
        private static void ImportFamilies()
        {
            foreach (IGrouping<long, Records.FamilyIndividualConnection> group in familyIndividualConnectionTable.Values.GroupBy(x => x.FamilyId))
            {
                long familyId = group.Key;
                // Role types 5 and above count as children, and roles 2 and 3 fill the father and
                // mother connections. When several rows share a parent role, only the first is
                // used.
                List<Records.FamilyIndividualConnection> children = group.Where(x => x.IndividualRoleType >= 5).ToList();
                Records.FamilyIndividualConnection fatherConnection = group.FirstOrDefault(x => x.IndividualRoleType == 2);
                Records.FamilyIndividualConnection motherConnection = group.FirstOrDefault(x => x.IndividualRoleType == 3);

                // If the connection rows point to a family id that has no family row, this is
                // null, and reading its token id below throws on it.
                Records.Family2 family = familyTable.Values.FirstOrDefault(x => x.Id == familyId);
                // Facts, media, notes and citations are gathered on the link before the parents
                // are resolved, because they decide whether placeholder parents are created.
                SpouseLink link = new SpouseLink();
                AddFamilyFacts(familyId, (IList<Fact>)link.Facts);
                AddMultimedia(family.TokenOnItemId, link);
                AddNotes(family.TokenOnItemId, link.Notes);
                AddCitations(family.TokenOnItemId, link.Citations);
                // Family creation times are stored in milliseconds.
                link.Created = FromUnixMilliseconds(family.CreateTimestamp);

                // Parents are found only among people already converted, so a connection to an
                // unknown individual is treated the same as a missing parent.
                Person father = FindPerson(fatherConnection);
                Person mother = FindPerson(motherConnection);

                // A family counts as having content when it has any fact, child, media file,
                // citation or note.
                bool hasContent = link.Facts.Any()
                    || children.Any()
                    || link.Multimedia.Any()
                    || link.Citations.Citations.Any()
                    || link.Notes.Notes.Any();

                // A missing parent is replaced by an unnamed person of the matching sex only when
                // the family has content. For example, a family with only a father connection and
                // nothing else is skipped, while the same family with one child gets an
                // empty-named female as its mother.
                if (father == null && hasContent)
                {
                    father = Person.NewPersonWithEmptyName();
                    father.Biology.Sex = Sex.Male;
                    Data.PeopleCollection.AddWithoutUpdate(father);
                }

                if (mother == null && hasContent)
                {
                    mother = Person.NewPersonWithEmptyName();
                    mother.Biology.Sex = Sex.Female;
                    Data.PeopleCollection.AddWithoutUpdate(mother);
                }

                // A parent can still be missing here only when the family has no content, so such
                // families are dropped without creating anyone.
                if (mother == null || father == null)
                {
                    continue;
                }

                // Statuses outside 1 to 10 keep Marriage and an empty status name. Only status 1
                // sets a type name, and statuses 2 and 5 to 8 only supply a status name.
                SpouseRelationshipType relationshipType = SpouseRelationshipType.Marriage;
                string statusName = string.Empty;
                string typeName = string.Empty;
                switch (family.Status)
                {
                    case 1:
                        relationshipType = SpouseRelationshipType.OtherRelationship;
                        typeName = StringTable.cwao(37100);
                        break;
                    case 2:
                        statusName = StringTable.cwao(37118);
                        break;
                    case 3:
                        relationshipType = SpouseRelationshipType.Marriage;
                        break;
                    case 4:
                        relationshipType = SpouseRelationshipType.Partnership;
                        break;
                    case 5:
                        statusName = StringTable.cwao(37136);
                        break;
                    case 6:
                        statusName = StringTable.cwao(37156);
                        break;
                    case 7:
                        statusName = StringTable.cwao(37178);
                        break;
                    case 8:
                        statusName = StringTable.cwao(37198);
                        break;
                    case 9:
                        relationshipType = SpouseRelationshipType.UnknownRelationship;
                        break;
                    case 10:
                        relationshipType = SpouseRelationshipType.OtherRelationship;
                        break;
                }

                SpouseRelationshipStatus status;
                // The spouse status is derived from the collected facts together with the status
                // name chosen above.
                FamilyTreeWriter.DeriveSpouseStatus((IList<Fact>)link.Facts, false, false, statusName, out status);
                // The fact carrying the relationship tag, if there is one, is retagged with the
                // label of the chosen relationship type and given the type name; when no such fact
                // exists, the type is kept on no fact.
                Fact relationshipFact = link.Facts.FirstOrDefault(x => x.Tag == StringTable.cwao(39118));
                if (relationshipFact != null)
                {
                    relationshipFact.Tag = (string)SpouseRelationships2.GetRelationshipTypeLabel(relationshipType);
                    relationshipFact.TagType = typeName;
                }

                // Both parents are non-null at this point, either real people or placeholders.
                FamilyTreeWriter.AddCouple(dataCollection, father, mother, status, link, null, null);

                // Children are linked in ChildOrderInFamily order. Rows with IndividualId 0, ids
                // without a person id, and people missing from the collection are skipped.
                foreach (Records.FamilyIndividualConnection child in children.OrderBy(x => x.ChildOrderInFamily))
                {
                    if (child.IndividualId == 0L)
                    {
                        continue;
                    }

                    string childId;
                    if (!personIds.TryGetValue(child.IndividualId, out childId))
                    {
                        continue;
                    }

                    Person childPerson = Data.PeopleCollection.Find(childId, null);
                    if (childPerson == null)
                    {
                        continue;
                    }

                    // Role 6 gives Adopted and role 7 gives Foster; role 5 and any role above 7
                    // give Natural.
                    ParentChildModifier modifier = ParentChildModifier.Natural;
                    switch (child.IndividualRoleType)
                    {
                        case 6:
                            modifier = ParentChildModifier.Adopted;
                            break;
                        case 7:
                            modifier = ParentChildModifier.Foster;
                            break;
                    }

                    // Both parent links carry the creation time of the child's connection row,
                    // read as milliseconds.
                    DateTime created = FromUnixMilliseconds(child.CreateTimestamp);
                    FamilyTreeWriter.LinkChildToParent(dataCollection, father, childPerson, modifier, null, null, created);
                    FamilyTreeWriter.LinkChildToParent(dataCollection, mother, childPerson, modifier, null, null, created);
                }
            }
        }

        /// <summary>
        /// Returns null for a missing connection, an IndividualId of 0, an id without an entry in
        /// personIds, or a person not found in the collection.
        /// </summary>
        private static Person FindPerson(Records.FamilyIndividualConnection connection)
        {
            if (connection == null || connection.IndividualId == 0L)
            {
                return null;
            }

            string personId;
            return personIds.TryGetValue(connection.IndividualId, out personId) ? Data.PeopleCollection.Find(personId, null) : null;
        }

        /// <summary>
        /// Builds one Person from an individual row and the rows linked to it; personIds must
        /// already hold this row's id.
        /// </summary>
        private static Person ConvertPerson(Records.Individual individual)
        {
            Person person = Person.NewPersonWithEmptyName();
            person.Id = personIds[individual.Id];

            // Gender text equal to either string-table value sets the sex; anything else,
            // including null, gives Unknown.
            string gender = individual.Gender;
            if (gender == StringTable.cwao(37218))
            {
                person.Biology.Sex = Sex.Male;
            }
            else if (gender == StringTable.cwao(37224))
            {
                person.Biology.Sex = Sex.Female;
            }
            else
            {
                person.Biology.Sex = Sex.Unknown;
            }

            // Only the values 2 and 3 set IsLiving; any other value keeps whatever
            // NewPersonWithEmptyName gave.
            byte isAlive = individual.IsAlive;
            if (isAlive == 2)
            {
                person.IsLiving = false;
            }
            else if (isAlive == 3)
            {
                person.IsLiving = true;
            }

            // Only the individual's first data set is used. With none, dataSet?.Id is null, no
            // name row matches, and the person keeps its empty name.
            Records.IndividualDataSet dataSet = individualDataSetTable.Values.FirstOrDefault(x => x.IndividualId == individual.Id);
            List<Records.IndividualLangData> nameRows = individualLangDataTable.Values
                .Where(x => x.IndividualDataSetId == dataSet?.Id && x.Language == language)
                .ToList();
            // The first matching row fills the primary name and the rest become extra names.
            // primaryRow is never null inside the loop, because the loop only runs when rows
            // exist.
            Records.IndividualLangData primaryRow = nameRows.FirstOrDefault();
            foreach (Records.IndividualLangData row in nameRows)
            {
                if (row.Id == primaryRow.Id)
                {
                    ConvertNames(row, person.PrimaryName, person);
                }
                else
                {
                    Name name = new Name();
                    ConvertNames(row, name, person);
                    person.Names.Add(name);
                }
            }

            // Facts are built in a separate list, a primary is chosen for each of three tags, and
            // the result then replaces the person's facts in one step.
            List<Fact> facts = new List<Fact>();
            AddIndividualFacts(individual.Id, facts);
            FactValidator.ChoosePrimaryFact(facts, StringTable.cwao(37236), true);
            FactValidator.ChoosePrimaryFact(facts, StringTable.cwao(37248), true);
            FactValidator.ChoosePrimaryFact(facts, StringTable.cwao(13512));
            CollectionUtilities.CollectionExtensions.ReplaceAll<Fact>((ICollection<Fact>)person.Facts, facts);
            person.ResetState();
            // Multimedia, citations and notes are all looked up by TokenOnItemId.
            AddMultimedia(individual.TokenOnItemId, person);
            AddCitations(individual.TokenOnItemId, person.Citations);
            AddNotes(individual.TokenOnItemId, person.Notes);

            // The portrait is set only when the face row's media item produced files and the first
            // of them is already among the person's media. That first file is the full image when
            // one exists, and AddMultimedia has just filled the person's media.
            Records.FaceTagging face = faceTaggingTable.Values.FirstOrDefault(x => x.IndividualId == individual.Id && x.IsPersonalPhoto);
            List<string> photoIds;
            if (face != null
                && mediaFileIds.TryGetValue(face.PersonalPhotoMediaItem, out photoIds)
                && person.Multimedia.Contains(photoIds.FirstOrDefault()))
            {
                person.PrimaryImageId = photoIds.FirstOrDefault();
                person.HasFace = true;
                // The face box copies the tag's stored coordinates unchanged.
                person.Face = new FaceBox
                {
                    X = face.X,
                    Y = face.Y,
                    Width = face.Width,
                    Height = face.Height
                };
            }

            // LastUpdate is stored in seconds while CreateTimestamp is stored in milliseconds,
            // which is why two different converters are used.
            person.LastSaved = FromUnixSeconds(individual.LastUpdate);
            person.Created = FromUnixMilliseconds(individual.CreateTimestamp);
            return person;
        }

        /// <summary>
        /// Text fields come from the source's language row in the chosen language; when there is no
        /// such row, they all stay null.
        /// </summary>
        private static Source ConvertSource(Records.Source2 record)
        {
            Records.SourceLangData langData = sourceLangDataTable.Values.FirstOrDefault(x => x.SourceId == record.Id && x.Language == language);
            Source source = new Source
            {
                Title = langData?.Title,
                Abbreviation = langData?.Abbreviation,
                ResponsibleAgency = langData?.Agency,
                Publisher = langData?.Publisher,
                Author = langData?.Author
            };
            AddMultimedia(record.TokenOnItemId, source);
            AddNotes(record.TokenOnItemId, source.Notes);

            string repositoryId;
            // A repository link is added only when the source's RepositoryId was imported; an
            // unknown id leaves Repositories untouched.
            if (repositoryIds.TryGetValue(record.RepositoryId, out repositoryId))
            {
                source.Repositories.Add(new SourceRepositoryCitation { Repository = repositoryId });
            }

            source.Created = FromUnixMilliseconds(record.CreateTimestamp);
            return source;
        }

        /// <summary>
        /// The name and address come from the language row, while phones, fax, email and website
        /// come from the repository row itself.
        /// </summary>
        private static Repository ConvertRepository(Records.Repository2 record)
        {
            Records.RepositoryLangData langData = repositoryLangDataTable.Values.FirstOrDefault(x => x.RepositoryId == record.Id && x.Language == language);
            Repository repository = new Repository();
            repository.Title = langData?.Name;

            // ReadStrings gives up to six address slots, with unset slots null, or a single string
            // when the blob is not tagged; the result is joined with the shared separator.
            string[] addressLines = ReadStrings(langData?.Address, 6);
            repository.Address.Details = StringHelpers.JoinDistinct(StringTable.cwao(20150), addressLines);
            // Both phone columns go into one Phone value through the separator.
            repository.Address.Phone = StringHelpers.JoinNonBlankValues(StringTable.cwao(20150), record.Phone1, record.Phone2);
            repository.Address.Fax = record.Fax;
            repository.Address.Email = record.Email;
            repository.Address.Website = record.Website;
            AddNotes(record.TokenOnItemId, repository.Notes);
            return repository;
        }

        private static Citation ConvertCitation(Records.Citation2 record)
        {
            Records.CitationLangData langData = citationLangDataTable.Values.FirstOrDefault(x => x.CitationId == record.Id && x.Language == language);
            // The date comes from the first slot of the Date blob, and Confidence is mapped
            // through ConvertQuality.
            Citation citation = new Citation { Page = record.Page };
            citation.Date = ParseDate(record.Date);
            citation.Quality = ConvertQuality(record.Confidence);

            // The description becomes an actual-text entry only when it holds non-blank text.
            if (!string.IsNullOrWhiteSpace(langData?.Description))
            {
                citation.ActualTexts.Add(new FlatNote { Text = langData.Description });
            }

            string sourceId;
            // A citation whose SourceId was not imported keeps no Source.
            if (sourceIds.TryGetValue(record.SourceId, out sourceId))
            {
                citation.Source = sourceId;
            }

            AddNotes(record.TokenOnItemId, citation.Notes);
            return citation;
        }

        /// <summary>
        /// Family facts take their privacy from PrivacyLevel, whereas individual facts use
        /// DeleteState.
        /// </summary>
        private static Fact ConvertFamilyFact(Records.FamilyFact record)
        {
            Fact fact = new Fact();
            fact.Tag = record.Token;
            fact.TagType = record.FactType;
            fact.FactDate = ParseDate(record.Date);
            fact.IsFamily = true;
            fact.Privacy.IsPrivate = record.PrivacyLevel > 0;
            // Marked primary only when the record is current and the fact allows a primary.
            fact.IsPrimary = fact.CanSetAsPrimary && record.IsCurrent;
            fact.PlaceDetails = ConvertPlace(record.PlaceId);

            // Details are looked up in individualFactTable by this family fact's Id together with
            // the chosen language.
            Records.IndividualFact details = individualFactTable.Values.FirstOrDefault(x => x.IndividualFactId == record.Id && x.Language == language);
            // The whole header blob is decoded as UTF-8, without the slot splitting that
            // ReadStrings does.
            if (details?.Header != null && details.Header.Length != 0)
            {
                fact.Details = Encoding.UTF8.GetString(details.Header);
            }

            fact.Cause = details?.CauseOfDeath;
            AddMultimedia(record.TokenOnItemId, fact);
            AddCitations(record.TokenOnItemId, fact.Citations);
            AddNotes(record.TokenOnItemId, fact.Notes);
            FactValidator.PrepareImportedFact(fact, true);
            return fact;
        }

        /// <summary>
        /// Produces at most two files: one from the auxiliary image of type 1, then one from type 2
        /// marked as a thumbnail. A missing row adds nothing.
        /// </summary>
        private static List<PackagedFile> CreatePackagedFiles(Records.MediaItem item)
        {
            List<PackagedFile> files = new List<PackagedFile>();
            Records.MediaItemLangData langData = mediaItemLangDataTable.Values.FirstOrDefault(x => x.MediaItemId == item.Id && x.Language == language);
            Records.MediaItemAuxiliaryImage image = mediaItemAuxiliaryImageTable.Values.FirstOrDefault(x => x.MediaItemId == item.Id && x.ItemType == 1);
            Records.MediaItemAuxiliaryImage thumbnail = mediaItemAuxiliaryImageTable.Values.FirstOrDefault(x => x.MediaItemId == item.Id && x.ItemType == 2);
            AddPackagedFile(files, item, image, langData, false);
            AddPackagedFile(files, item, thumbnail, langData, true);
            return files;
        }

        private static Task ConvertTask(Records.ResearchTask record)
        {
            // FirstOrDefault over the dictionary yields a default pair when nothing matches, and
            // its Value is null, so langData is null and the text fields stay null.
            Records.ResearchTaskLangData langData = researchTaskLangDataTable
                .FirstOrDefault(x => x.Value.TaskId == record.Id && x.Value.Language == language)
                .Value;
            Task task = new Task
            {
                Title = langData?.Title,
                Description = langData?.Description,
                Location = langData?.Location
            };

            // Priorities outside 0 to 2, and statuses outside 0 to 4 below, leave the Task's
            // defaults in place.
            switch (record.Priority)
            {
                case 0:
                    task.Priority = TaskPriority.Low;
                    break;
                case 1:
                    task.Priority = TaskPriority.Medium;
                    break;
                case 2:
                    task.Priority = TaskPriority.High;
                    break;
            }

            switch (record.Status)
            {
                case 0:
                    task.Status = TaskStatus.NotStarted;
                    break;
                case 1:
                    task.Status = TaskStatus.InProgress;
                    break;
                case 2:
                    task.Status = TaskStatus.Completed;
                    break;
                case 3:
                    task.Status = TaskStatus.Postponed;
                    break;
                case 4:
                    task.Status = TaskStatus.Canceled;
                    break;
            }

            // Only individuals that have a person id are linked; the rest are dropped.
            IEnumerable<long> individualIds = taskToIndividualConnectionTable.Values
                .Where(x => x.TaskId == record.Id)
                .Select(x => x.IndividualId);
            foreach (long individualId in individualIds)
            {
                string personId;
                if (personIds.TryGetValue(individualId, out personId))
                {
                    task.People.Add(personId);
                }
            }

            task.Created = FromUnixMilliseconds(record.CreateTimestamp);
            return task;
        }

        private static Note ConvertNote(Records.Note2 record)
        {
            Records.NoteLangData langData = noteLangDataTable.Values.FirstOrDefault(x => x.NoteId == record.Id && x.Language == language);
            Note note = new Note();
            // The note text is converted from HTML to plain text; with no language row, an empty
            // string is converted.
            note.Text = (string)HtmlToText.ToPlainText(langData?.NoteText ?? string.Empty);
            AddCitations(record.TokenOnItemId, note.Citations);
            return note;
        }

        /// <summary>
        /// Only the first of up to three slots is parsed; for example, an untagged blob is parsed
        /// whole as a single string.
        /// </summary>
        private static CustomDate ParseDate(object value)
        {
            bool isValid;
            return DateParser.ParseDateText(ReadStrings(value, 3).FirstOrDefault(), out isValid);
        }

        /// <summary>
        /// Always returns a new Place, with a null Description when the place has no row in the
        /// chosen language.
        /// </summary>
        private static Place ConvertPlace(long placeId)
        {
            Records.PlaceLangData langData = placeLangDataTable.Values.FirstOrDefault(x => x.PlaceId == placeId && x.Language == language);
            return new Place { Description = langData?.Place };
        }

        /// <summary>
        /// Decodes a text blob. A null or empty blob gives an empty array, and a blob not starting
        /// with byte 10 is taken whole as one UTF-8 string. Otherwise the blob is a run of entries,
        /// each made of a tag byte, a one-byte length and that many UTF-8 bytes. The tag shifted
        /// right by 3, minus 1, gives the slot in an array of count slots, and unset slots stay
        /// null.
        /// </summary>
        private static string[] ReadStrings(object data, int count)
        {
            // The cast throws InvalidCastException when data is not a byte array.
            if (data == null || ((byte[])data).Length == 0)
            {
                return Array.Empty<string>();
            }

            byte[] bytes = (byte[])data;
            // Example: the bytes 10, 2, 'a', 'b', 18, 1, 'c' put "ab" in slot 0 (10 >> 3 is 1) and
            // "c" in slot 1 (18 >> 3 is 2).
            if (bytes[0] != 10)
            {
                return new[] { Encoding.UTF8.GetString(bytes) };
            }

            // Callers compare Length with count to tell a tagged blob from the empty or
            // single-string results above.
            string[] values = new string[count];
            using (MemoryStream stream = new MemoryStream(bytes))
            using (BinaryReader reader = new BinaryReader(stream))
            {
                while (stream.Position < bytes.Length)
                {
                    int index = (reader.ReadByte() >> 3) - 1;
                    // A tag outside the slot range stops decoding and keeps the slots filled so
                    // far; a later tag for the same slot overwrites the earlier value.
                    if (index < 0 || index >= count)
                    {
                        break;
                    }

                    // The length is a single byte, so each value holds at most 255 bytes.
                    byte length = reader.ReadByte();
                    values[index] = Encoding.UTF8.GetString(reader.ReadBytes(length));
                }
            }

            return values;
        }

        /// <summary>
        /// Turns the individual's event rows into facts. Contact events are merged into one shared
        /// address fact, which is appended last and only if it holds anything.
        /// </summary>
        private static void AddIndividualFacts(long individualId, List<Fact> facts)
        {
            IEnumerable<Records.IndividualEvent> events = individualEventTable.Values.Where(x => x.IndividualId == individualId);
            // The merged address fact starts out marked primary. It collects only the first
            // address event, plus every website, phone and email event.
            Fact addressFact = new Fact { Tag = StringTable.cwao(37260), IsPrimary = true };
            int addressCount = 0;
            foreach (Records.IndividualEvent individualEvent in events)
            {
                // The detail row is found by the event's Id and the chosen language; when it is
                // null, ReadStrings sees no header and returns an empty array.
                Records.IndividualFact details = individualFactTable.Values.FirstOrDefault(x => x.IndividualFactId == individualEvent.Id && x.Language == language);
                string token = individualEvent.Token;
                // Events with this token are split into six slots, and each non-blank slot becomes
                // its own fact with a slot-specific tag. A blob that is not tagged yields fewer
                // than six entries, so the event is skipped.
                if (token == StringTable.cwao(37302))
                {
                    string[] parts = ReadStrings(details?.Header, 6);
                    if (parts.Length != 6)
                    {
                        continue;
                    }

                    if (!string.IsNullOrWhiteSpace(parts[0]))
                    {
                        facts.Add(new Fact { Tag = StringTable.cwao(37326), Details = parts[0] });
                    }

                    if (!string.IsNullOrWhiteSpace(parts[1]))
                    {
                        facts.Add(new Fact { Tag = StringTable.cwao(37352), Details = parts[1] });
                    }

                    if (!string.IsNullOrWhiteSpace(parts[2]))
                    {
                        facts.Add(new Fact { Tag = StringTable.cwao(37378), Details = parts[2] });
                    }

                    if (!string.IsNullOrWhiteSpace(parts[3]))
                    {
                        facts.Add(new Fact { Tag = StringTable.cwao(37410), Details = parts[3] });
                    }

                    if (!string.IsNullOrWhiteSpace(parts[4]))
                    {
                        facts.Add(new Fact { Tag = StringTable.cwao(37302), Details = parts[4] });
                    }

                    if (!string.IsNullOrWhiteSpace(parts[5]))
                    {
                        facts.Add(new Fact { Tag = StringTable.cwao(37440), Details = parts[5] });
                    }

                    continue;
                }

                // Events with this token are routed by FactType into the merged address fact; a
                // FactType that matches none of the four branches falls through to an ordinary
                // fact.
                if (token == StringTable.cwao(37314))
                {
                    // Only the first address event fills the merged fact, from seven address slots
                    // and the event's date; later ones become separate facts further down.
                    if (individualEvent.FactType == StringTable.cwao(37490) && addressCount == 0)
                    {
                        string[] addressLines = ReadStrings(details?.Header, 7);
                        addressFact.Address.Details = StringHelpers.JoinDistinct(StringTable.cwao(20150), addressLines);
                        addressFact.FactDate = ParseDate(individualEvent.Date);
                        addressCount++;
                        continue;
                    }

                    if (individualEvent.FactType == StringTable.cwao(37502))
                    {
                        // Only the third of the three slots holds the website, which is appended
                        // to any website already collected.
                        string[] websiteParts = ReadStrings(details?.Header, 3);
                        if (websiteParts.Length != 3)
                        {
                            continue;
                        }

                        addressFact.Address.Website = StringHelpers.JoinNonBlankValues(StringTable.cwao(20150), addressFact.Address.Website, websiteParts[2]);
                        continue;
                    }

                    if (individualEvent.FactType == StringTable.cwao(37512))
                    {
                        string[] phoneParts = ReadStrings(details?.Header, 1);
                        if (phoneParts.Length != 1)
                        {
                            continue;
                        }

                        // The header is non-empty here, because ReadStrings returned one entry, so
                        // Last reads its final byte as the phone kind.
                        byte? phoneKind = details == null ? (byte?)null : details.Header.Last();
                        string phoneLabel = string.Empty;
                        // Kinds 1 to 3 choose a label that is placed in front of the number; any
                        // other kind gives no label.
                        if (phoneKind.HasValue)
                        {
                            switch (phoneKind.GetValueOrDefault())
                            {
                                case 1:
                                    phoneLabel = StringTable.cwao(37524);
                                    break;
                                case 2:
                                    phoneLabel = StringTable.cwao(37536);
                                    break;
                                case 3:
                                    phoneLabel = StringTable.cwao(37548);
                                    break;
                            }
                        }

                        // Kind 4 sends the number to Fax instead of Phone. For example, a header
                        // ending in byte 4 appends the number to Fax and adds no phone line.
                        if (phoneKind == 4)
                        {
                            addressFact.Address.Fax = StringHelpers.JoinNonBlankValues(StringTable.cwao(20150), addressFact.Address.Fax, phoneParts[0]);
                            continue;
                        }

                        // Each phone line joins its label and number with a second separator, and
                        // is then appended to the phone lines collected earlier.
                        addressFact.Address.Phone = StringHelpers.JoinNonBlankValues(
                            StringTable.cwao(20150),
                            addressFact.Address.Phone,
                            StringHelpers.JoinNonBlankValues(StringTable.cwao(37564), phoneLabel, phoneParts[0]));
                        continue;
                    }

                    if (individualEvent.FactType == StringTable.cwao(37572))
                    {
                        string[] emailParts = ReadStrings(details?.Header, 1);
                        if (emailParts.Length != 1)
                        {
                            continue;
                        }

                        // Each email is appended to those collected from earlier email events.
                        addressFact.Address.Email = StringHelpers.JoinNonBlankValues(StringTable.cwao(20150), addressFact.Address.Email, emailParts[0]);
                        continue;
                    }
                }

                // Every other event becomes an ordinary fact carrying its own token and type.
                Fact fact = new Fact
                {
                    Tag = individualEvent.Token,
                    TagType = individualEvent.FactType,
                    FactDate = ParseDate(individualEvent.Date),
                    IsFamily = false
                };
                // Privacy here comes from DeleteState being positive.
                fact.Privacy.IsPrivate = individualEvent.DeleteState > 0;
                fact.IsPrimary = fact.CanSetAsPrimary && individualEvent.IsCurrent;
                // The age is kept only as the stored text.
                fact.AgeAtEvent.Kind = AgeAtEventKind.TextOnly;
                fact.AgeAtEvent.Text = individualEvent.Age;
                fact.PlaceDetails = ConvertPlace(individualEvent.PlaceId);
                fact.Cause = details?.CauseOfDeath;

                // Address events after the first become separate facts with an address, an empty
                // TagType and no Details text.
                if (individualEvent.Token == StringTable.cwao(37314) && individualEvent.FactType == StringTable.cwao(37490) && addressCount > 0)
                {
                    string[] addressLines = ReadStrings(details?.Header, 7);
                    fact.TagType = string.Empty;
                    fact.Address.Details = StringHelpers.JoinDistinct(StringTable.cwao(20150), addressLines);
                    fact.FactDate = ParseDate(individualEvent.Date);
                }
                else if (details?.Header != null && details.Header.Length != 0)
                {
                    // Otherwise the raw header is decoded as UTF-8 into Details.
                    fact.Details = Encoding.UTF8.GetString(details.Header);
                }

                AddMultimedia(individualEvent.TokenOnItemId, fact);
                AddCitations(individualEvent.TokenOnItemId, fact.Citations);
                AddNotes(individualEvent.TokenOnItemId, fact.Notes);
                FactValidator.PrepareImportedFact(fact, true);
                facts.Add(fact);
            }

            // The merged fact joins the list only when something was written to its address, and
            // it always comes after the other facts.
            if (!addressFact.Address.IsEmpty)
            {
                facts.Add(addressFact);
            }
        }

        private static void AddFamilyFacts(long familyId, IList<Fact> facts)
        {
            // Family facts are matched on FamilyId by scanning the whole fact table.
            foreach (Records.FamilyFact record in familyFactTable.Values.Where(x => x.FamilyId == familyId))
            {
                Fact fact = ConvertFamilyFact(record);
                if (fact != null)
                {
                    facts.Add(fact);
                }
            }
        }

        /// <summary>
        /// A citation belongs to an item when its ExternalTokenOnItemId equals the item's token id;
        /// the citations argument must be a CitationCollection or the cast throws.
        /// </summary>
        private static void AddCitations(long tokenId, object citations)
        {
            List<Records.Citation2> records = citationTable.Values.Where(x => x.ExternalTokenOnItemId == tokenId).ToList();
            foreach (Records.Citation2 record in records)
            {
                Citation citation = ConvertCitation(record);
                ((CitationCollection)citations).Add(citation);
            }
        }

        private static void AddNotes(long tokenId, object notes)
        {
            // Each note connection is resolved to its note row, and connections whose note row is
            // missing are skipped.
            List<Records.NoteToItemConnection> connections = noteToItemConnectionTable.Values.Where(x => x.ExternalTokenOnItemId == tokenId).ToList();
            foreach (Records.NoteToItemConnection connection in connections)
            {
                Records.Note2 record = noteTable.Values.FirstOrDefault(x => x.Id == connection.NoteId);
                if (record != null)
                {
                    Note note = ConvertNote(record);
                    ((NoteCollection)notes).Add(note);
                }
            }
        }

        /// <summary>
        /// The target must implement IMultimedia; media items that produced no files add nothing.
        /// </summary>
        private static void AddMultimedia(long tokenId, object target)
        {
            foreach (Records.MediaItemToItemConnection connection in mediaItemToItemConnectionTable.Values.Where(x => x.ExternalTokenOnItemId == tokenId))
            {
                List<string> fileIds;
                if (mediaFileIds.TryGetValue(connection.MediaItemId, out fileIds))
                {
                    CollectionUtilities.CollectionExtensions.AddRange<string>(((IMultimedia)target).Multimedia, fileIds);
                }
            }
        }

        /// <summary>
        /// Example: 90 seconds gives the epoch plus one and a half minutes.
        /// </summary>
        private static DateTime FromUnixSeconds(long seconds)
        {
            return UnixEpoch.AddSeconds((double)seconds);
        }

        /// <summary>
        /// Example: 1500 milliseconds gives the epoch plus 1.5 seconds.
        /// </summary>
        private static DateTime FromUnixMilliseconds(long milliseconds)
        {
            return UnixEpoch.AddMilliseconds((double)milliseconds);
        }

        /// <summary>
        /// Selects T's mapped columns from the named table and returns them as a list; any failure,
        /// such as a missing table or column, gives an empty sequence instead of an exception.
        /// </summary>
        private static IEnumerable<T> ReadTable<T>(SQLiteConnection connection, string tableName) where T : class, new()
        {
            try
            {
                // The column list comes from T's field names, so a record type that names a column
                // the table lacks makes the whole table come back empty.
                string columns = RowMapper.JoinFieldNames(typeof(T));

                // The query text is a string-table format filled with the column list and the
                // table name.
                using (SQLiteCommand command = new SQLiteCommand(string.Format(CultureInfo.InvariantCulture, StringTable.cwao(38376), columns, tableName), connection))
                {
                    using (SQLiteDataReader reader = command.ExecuteReader())
                    {
                        var table = new System.Data.DataTable();
                        table.Load(reader);
                        // ToList runs the mapping inside the try, so mapping errors are also
                        // turned into an empty result.
                        return EntityMapper<T>.Map(table).ToList();
                    }
                }
            }
            catch
            {
                return Enumerable.Empty<T>();
            }
        }

        /// <summary>
        /// Copies the name parts of one language row into target as a Birth name, and appends an
        /// extra name to the person for each non-blank alternate-name field.
        /// </summary>
        internal static void ConvertNames(object langData, object name, object person)
        {
            Records.IndividualLangData row = (Records.IndividualLangData)langData;
            Name target = (Name)name;
            var names = ((Person)person).Names;

            target.Names = row.FirstName;
            target.Surname = row.LastName;
            target.Suffix = row.Suffix;
            target.Prefix = row.Prefix;
            target.Nickname = row.Nickname;
            target.IsInitialized = true;
            target.NameType = NameType.Birth;

            // Both Aka and AliasName become Aka names, and they go into the person's Names list
            // whichever row is being converted.
            if (!string.IsNullOrWhiteSpace(row.Aka))
            {
                names.Add(new Name { NameType = NameType.Aka, Names = row.Aka });
            }

            if (!string.IsNullOrWhiteSpace(row.AliasName))
            {
                names.Add(new Name { NameType = NameType.Aka, Names = row.AliasName });
            }

            if (!string.IsNullOrWhiteSpace(row.FormerName))
            {
                names.Add(new Name { NameType = NameType.FormerSurname, Names = row.FormerName });
            }

            if (!string.IsNullOrWhiteSpace(row.MarriedSurname))
            {
                names.Add(new Name { NameType = NameType.Married, Names = row.MarriedSurname });
            }

            if (!string.IsNullOrWhiteSpace(row.ReligiousName))
            {
                names.Add(new Name { NameType = NameType.Religious, Names = row.ReligiousName });
            }
        }

        internal static Quality ConvertQuality(byte confidence)
        {
            // Confidence values 1 to 4 map to Weak through Excellent; 0 and anything above 4 give
            // Blank.
            switch (confidence)
            {
                case 1:
                    return Quality.Weak;
                case 2:
                    return Quality.Satisfactory;
                case 3:
                    return Quality.Good;
                case 4:
                    return Quality.Excellent;
                default:
                    return Quality.Blank;
            }
        }

        internal static void AddPackagedFile(List<PackagedFile> files, object mediaItem, object image, object langData, bool isThumbnail)
        {
            // Adds nothing when image is null, or further down when CreatePackagedFile returns
            // null.
            if (image == null)
            {
                return;
            }

            Records.MediaItem item = (Records.MediaItem)mediaItem;
            Records.MediaItemAuxiliaryImage auxiliaryImage = (Records.MediaItemAuxiliaryImage)image;
            long width = auxiliaryImage.Width;
            long height = auxiliaryImage.Height;
            string extension = auxiliaryImage.Extension;
            // With either dimension non-zero, the name holds the id, width, height and extension,
            // in the thumbnail or the image format; when both are zero, only the id and extension
            // are used. For example, a 0 by 0 image picks the short format.
            string fileName = width != 0L || height != 0L
                ? isThumbnail
                    ? string.Format(CultureInfo.InvariantCulture, StringTable.cwao(38476), item.Id, width, height, extension)
                    : string.Format(CultureInfo.InvariantCulture, StringTable.cwao(38440), item.Id, width, height, extension)
                : string.Format(CultureInfo.InvariantCulture, StringTable.cwao(38420), item.Id, extension);
            // The file name is prefixed with a string-table value before it is looked up through
            // searchPaths.
            PackagedFile file = PackagedFileUtil.CreatePackagedFile(StringTable.cwao(38528) + fileName, dataCollection, searchPaths, null, null);
            if (file != null)
            {
                if (!file.IsResolved)
                {
                    // An unresolved file keeps the bare file name as its ResolveInfo.
                    file.ResolveInfo = fileName;
                }

                file.Properties.Date = ParseDate(item.Date);
                file.Properties.PlaceDetails = ConvertPlace(item.PlaceId);
                file.Properties.Title = ((Records.MediaItemLangData)langData)?.Title;
                file.Properties.Date = ParseDate(item.Date);
                AddNotes(item.TokenOnItemId, file.Notes);
                files.Add(file);
            }
        }

        /// <summary>
        /// Splits text on any of the given characters; both arguments are cast, so passing other
        /// types throws InvalidCastException.
        /// </summary>
        internal static object SplitString(object text, object separators) => ((string)text).Split((char[])separators);

        /// <summary>
        /// Thin entry points that run the private import steps; Import calls these rather than the
        /// private methods.
        /// </summary>
        internal static void RunImportRepositories()
        {
            ImportRepositories();
        }

        internal static void RunImportSources()
        {
            ImportSources();
        }

        internal static void RunImportPeople()
        {
            ImportPeople();
        }

        internal static void RunImportFamilies()
        {
            ImportFamilies();
        }

        /// <summary>
        /// Each clear helper casts to the exact dictionary type of its table, so passing a
        /// different table throws InvalidCastException.
        /// </summary>
        internal static void ClearStringCache(object table)
        {
            ((Dictionary<long, string>)table).Clear();
        }

        internal static void ClearMediaFileCache(object table)
        {
            ((Dictionary<long, List<string>>)table).Clear();
        }

        internal static void ClearAlbumLangDataTable(object table)
        {
            ((Dictionary<long, Records.AlbumLangData>)table).Clear();
        }

        internal static void ClearAlbumTable(object table)
        {
            ((Dictionary<long, Records.Album>)table).Clear();
        }

        internal static void ClearCitationLangDataTable(object table)
        {
            ((Dictionary<long, Records.CitationLangData>)table).Clear();
        }

        internal static void ClearFamilyFactLangTable(object table)
        {
            ((Dictionary<long, Records.FamilyFactLang>)table).Clear();
        }

        internal static void ClearFamilyIndividualConnectionTable(object table)
        {
            ((Dictionary<long, Records.FamilyIndividualConnection>)table).Clear();
        }

        internal static void ClearFamilyTable(object table)
        {
            ((Dictionary<long, Records.Family2>)table).Clear();
        }

        internal static void ClearGedcomExtensionTable(object table)
        {
            ((Dictionary<long, Records.GedcomExtension>)table).Clear();
        }

        internal static void ClearGeneEntityTypeTable(object table)
        {
            ((Dictionary<long, Records.GeneEntityType>)table).Clear();
        }

        internal static void ClearFaceTaggingTable(object table)
        {
            ((Dictionary<long, Records.FaceTagging>)table).Clear();
        }

        internal static void ClearIndividualDataSetTable(object table)
        {
            ((Dictionary<long, Records.IndividualDataSet>)table).Clear();
        }

        internal static void ClearIndividualFamilyConnectionOrderTable(object table)
        {
            ((Dictionary<long, Records.IndividualFamilyConnectionOrder>)table).Clear();
        }

        internal static void ClearIndividualLangDataTable(object table)
        {
            ((Dictionary<long, Records.IndividualLangData>)table).Clear();
        }

        internal static void ClearIndividualTable(object table)
        {
            ((Dictionary<long, Records.Individual>)table).Clear();
        }

        internal static void ClearIntermediateStateDataTable(object table)
        {
            ((Dictionary<long, Records.IntermediateStateData>)table).Clear();
        }

        internal static void ClearIntermediateStateIdsTable(object table)
        {
            ((Dictionary<long, Records.IntermediateStateIds>)table).Clear();
        }

        internal static void ClearMediaItemAuxiliaryImageTable(object table)
        {
            ((Dictionary<long, Records.MediaItemAuxiliaryImage>)table).Clear();
        }

        internal static void ClearMediaItemLangDataTable(object table)
        {
            ((Dictionary<long, Records.MediaItemLangData>)table).Clear();
        }

        internal static void ClearMediaItemTable(object table)
        {
            ((Dictionary<long, Records.MediaItem>)table).Clear();
        }

        internal static void ClearMediaItemToItemConnectionTable(object table)
        {
            ((Dictionary<long, Records.MediaItemToItemConnection>)table).Clear();
        }

        internal static void ClearNoteLangDataTable(object table)
        {
            ((Dictionary<long, Records.NoteLangData>)table).Clear();
        }

        internal static void ClearNoteTable(object table)
        {
            ((Dictionary<long, Records.Note2>)table).Clear();
        }

        internal static void ClearNoteToItemConnectionTable(object table)
        {
            ((Dictionary<long, Records.NoteToItemConnection>)table).Clear();
        }

        internal static void ClearPlaceLangDataTable(object table)
        {
            ((Dictionary<long, Records.PlaceLangData>)table).Clear();
        }

        internal static void ClearPlaceTable(object table)
        {
            ((Dictionary<long, Records.Place2>)table).Clear();
        }

        internal static void ClearRepositoryLangDataTable(object table)
        {
            ((Dictionary<long, Records.RepositoryLangData>)table).Clear();
        }

        internal static void ClearRepositoryTable(object table)
        {
            ((Dictionary<long, Records.Repository2>)table).Clear();
        }

        internal static void ClearSourceTable(object table)
        {
            ((Dictionary<long, Records.Source2>)table).Clear();
        }

        internal static void ClearResearchTaskLangDataTable(object table)
        {
            ((Dictionary<long, Records.ResearchTaskLangData>)table).Clear();
        }

        internal static void ClearResearchTaskTable(object table)
        {
            ((Dictionary<long, Records.ResearchTask>)table).Clear();
        }

        internal static void ClearTaskToIndividualConnectionTable(object table)
        {
            ((Dictionary<long, Records.TaskToIndividualConnection>)table).Clear();
        }

        /// <summary>
        /// Clearing keeps the dictionary instance, which the next LoadTables call replaces with a
        /// newly read one.
        /// </summary>
        internal static void ClearTokenOnItemTable(object table)
        {
            ((Dictionary<long, Records.TokenOnItem>)table).Clear();
        }
    }
}
