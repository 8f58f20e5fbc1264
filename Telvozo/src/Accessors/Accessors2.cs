/*
 * Loads a family tree database's tables into static dictionaries and lists, then converts their
 * rows into objects in a shared data collection. Import sets the collection, runs its steps in a
 * fixed order and, in its finally block, clears the collection and the id maps. LoadDatabase fills
 * the tables, detects the format version and builds the per-event-type attribute maps. The Copy
 * methods read those tables and record, for each row key, the base id of the object they added.
 * Because all state is static, two imports running at once would share the same tables and maps.
 */
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Telvozo.MyFamilyTree;
using Localization3;
using Root = Data2.FamilyTreeRoot;

namespace Accessors
{
    /// <summary>
    /// Reads the tables of a family tree database and copies their records into the data collection.
    /// </summary>
    internal partial class Accessors2
    {
        /// <summary>
        /// Row tables filled by LoadDatabase; dictionaries are keyed by each row's id or key, and
        /// lists keep file order.
        /// </summary>
        private static Dictionary<int, Root.Person> people;
        private static Dictionary<int, Root.Name> names;
        private static List<Root.EventParticipant> EventRoles;
        private static Dictionary<int, Root.Event> events;
        private static Dictionary<int, Root.Child> children;
        private static List<Root.Citation> citations;
        private static Dictionary<int, Root.Source> sources;
        private static Dictionary<int, Root.Repository> repositories;
        private static List<Root.SourceRepositoryLink> RepositoryLinks;
        private static Dictionary<int, Root.Place> places;
        private static List<Root.TableLock> tableLocks;
        private static Dictionary<int, Root.EventType> eventTypes;
        private static Dictionary<int, Root.Multimedia> MediaById;
        private static List<Root.ResearchTask> researchTasks;
        /// <summary>
        /// For each event type key, the name/value pairs parsed from that type's value by
        /// LoadDatabase; emptied after every import.
        /// </summary>
        private static readonly Dictionary<int, Dictionary<string, string>> AttributeMaps = new Dictionary<int, Dictionary<string, string>>();
        /// <summary>
        /// Row key to a newly created id, filled for every person before any person is converted in
        /// CopyPeople.
        /// </summary>
        private static readonly Dictionary<int, string> PersonIds = new Dictionary<int, string>();
        /// <summary>
        /// Source row key to the base id of the Source added for it by CopySources.
        /// </summary>
        private static readonly Dictionary<int, string> CategoryCodes = new Dictionary<int, string>();
        private static readonly Dictionary<int, string> MediaIds = new Dictionary<int, string>();
        private static readonly Dictionary<int, string> RepositoryIds = new Dictionary<int, string>();
        /// <summary>
        /// Set only while Import runs; every Copy method casts it to DataCollection, so they depend
        /// on Import having set it.
        /// </summary>
        private static object dataCollection;
        private static readonly object groupLock = new object();
        private static readonly object bracketPattern = new object();
        private static readonly object matchInput = new object();
        /// <summary>
        /// Zero means no version detected yet; LoadDatabase raises it to 1.2, 2, 3 or 3.5.
        /// </summary>
        private static double formatVersion = 0;
        private static readonly Dictionary<byte[], string> binaryKeyNames = new Dictionary<byte[], string>();
        private static readonly Dictionary<byte[], string> binaryKeyTitles = new Dictionary<byte[], string>();
        private static readonly Dictionary<byte[], string> binaryKeyPaths = new Dictionary<byte[], string>();
        private static object instance;

        /// <summary>
        /// Reads a TMG project into the collection: the tables first, then repositories, media,
        /// sources, people, the couple and child links and tasks; false when any step fails.
        /// </summary>
        internal static bool Import(object path, object collection)
        {
            // Any exception in the steps below is reported and turned into a false result instead
            // of propagating.
            try
            {
                dataCollection = collection;
                // The version is found again from this project's file name.
                formatVersion = 0;
                ReleaseValue(path);
                ResetPrimary();
                ResetSecondary();
                CopySources();
                ResetFallback();
                ResetIndex();
                ResetCache();
                return true;
            }
            catch (System.Exception ex)
            {
                // The exception is not rethrown, so the caller learns of the failure only through
                // the false return value.
                ErrorReporting.ReportingService.SubmitLog(ex, true, null, null, null, null);
                return false;
            }
            finally
            {
                // Runs after both success and failure, so the next import starts with empty maps;
                // the Copy methods use Add, which throws on a key left over from an earlier run.
                ReleaseEntries(path);
                ClearStringMap(PersonIds);
                ClearStringMap(CategoryCodes);
                ClearStringMap(MediaIds);
                ClearStringMap(RepositoryIds);
                ClearNestedMap(AttributeMaps);
                dataCollection = null;
            }
        }

        /// <summary>
        /// Reads all tables of the database at the given path, detecting the file format version on the way.
        /// </summary>
        private static void LoadDatabase(object path)
        {
            // Passed by ref to every ReadDbfTable call, so all reads share one value whose root is
            // set here.
            DbfSource source = default;
            // Root is the path without its last five characters; for a 20-character path it is the
            // first 15.
            source.root = (string)Substring6(path, 0, GetLength(path) - 5);
            // The path is compared with looked-up texts to choose 1.2 or 2; a path matching
            // neither leaves the version at 0.
            if (ValuesEqual(path, LookupText(67152)))
            {
                formatVersion = 1.2;
            }
            else if (ValuesEqual(path, LookupText(67140)))
            {
                formatVersion = 2d;
                // A version 2 project is treated as version 3 when a file whose name is formatted
                // from the root exists.
                if (FileExists(string.Format(CultureInfo.InvariantCulture, (string)LookupText(153356), source.root)))
                    formatVersion = 3d;
            }

            // From version 3 the people table and its key selector differ; in every case
            // ToDictionary throws if two rows give the same key.
            if (formatVersion >= 3d)
                people = ReadDbfTable<Root.Person>(LookupText(153376), ref source).ToDictionary(CachedDelegates.Instance.GetPersonKey, CachedDelegates.Instance.IdentityPerson);
            else
                people = ReadDbfTable<Root.Person>(StringTable.cwao(153382), ref source).ToDictionary(CachedDelegates.Instance.GetPersonId, CachedDelegates.Instance.IdentityPersonCopy);
            names = ReadDbfTable<Root.Name>(LookupText(38602), ref source).ToDictionary(CachedDelegates.Instance.GetNameId, CachedDelegates.Instance.IdentityName);
            EventRoles = ReadDbfTable<Root.EventParticipant>(LookupText(85582), ref source).ToList();
            events = ReadDbfTable<Root.Event>(StringTable.cwao(153388), ref source).ToDictionary(CachedDelegates.Instance.GetEventId, CachedDelegates.Instance.IdentityEvent);
            children = ReadDbfTable<Root.Child>(StringTable.cwao(37224), ref source).ToDictionary(CachedDelegates.Instance.GetChildId, CachedDelegates.Instance.IdentityChild);
            citations = ReadDbfTable<Root.Citation>(LookupText(55502), ref source).ToList();
            sources = ReadDbfTable<Root.Source>(LookupText(37218), ref source).ToDictionary(CachedDelegates.Instance.GetSourceKey, CachedDelegates.Instance.IdentitySource);
            repositories = ReadDbfTable<Root.Repository>(LookupText(55508), ref source).ToDictionary(CachedDelegates.Instance.GetRepositoryKey, CachedDelegates.Instance.IdentityRepository);
            RepositoryLinks = ReadDbfTable<Root.SourceRepositoryLink>(StringTable.cwao(40466), ref source).ToList();
            places = ReadDbfTable<Root.Place>(LookupText(75790), ref source).ToDictionary(CachedDelegates.Instance.GetPlaceId, CachedDelegates.Instance.IdentityPlace);
            tableLocks = ReadDbfTable<Root.TableLock>(LookupText(55514), ref source).ToList();
            eventTypes = ReadDbfTable<Root.EventType>(LookupText(75766), ref source).ToDictionary(CachedDelegates.Instance.GetEventTypeKey, CachedDelegates.Instance.IdentityEventType);

            // Media rows carry no key of their own in this step: each is numbered from 1 in file
            // order and stored under that number, so three rows get keys 1, 2 and 3.
            var mediaList = ReadDbfTable<Root.Multimedia>(LookupText(55496), ref source).ToList();
            MediaById = new Dictionary<int, Root.Multimedia>();
            var index = 1;
            foreach (var media in mediaList)
            {
                SetMultimediaIndex(media, index++);
                MediaById[GetMultimediaIndex(media)] = media;
            }

            researchTasks = ReadDbfTable<Root.ResearchTask>(LookupText(85588), ref source).ToList();

            // Version 3.5 is inferred from field widths, not from the file name: a date field
            // whose longest value is exactly 30 characters, or a call number with exactly 29
            // parts, marks the later layout. Max throws on an empty sequence, so an empty person,
            // event or source table is skipped and does not mark the later layout.
            if (formatVersion >= 3d)
            {
                if (people.Count > 0 && people.Values.Max(CachedDelegates.Instance.GetBirthDateLength) == 30
                    || people.Count > 0 && people.Values.Max(CachedDelegates.Instance.GetDeathDateLength) == 30
                    || events.Count > 0 && events.Values.Max(CachedDelegates.Instance.GetEventDateLength) == 30)
                    formatVersion = 3.5;
                // Each check can only raise the version to 3.5 and never lowers it; a version
                // below 3 is never checked.
                if (sources.Count > 0 && sources.Values.Max(CachedDelegates.Instance.GetCallNumberPartCount) == 29)
                    formatVersion = 3.5;
            }

            // Every match in an event type's value adds one pair taken from two named groups; a
            // later match with the same key overwrites the earlier one.
            foreach (var pair in eventTypes)
            {
                var map = new Dictionary<string, string>();
                // A null event type value is matched as empty text.
                var matches = (IEnumerable)MatchRegex(matchInput, GetEventTypeValue(pair.Value) ?? string.Empty);
                foreach (var match in matches.Cast<Match>())
                {
                    var key = ((System.Text.RegularExpressions.GroupCollection)GetMatchGroups(match))[(string)LookupText(153394)].Value;
                    var value = (string)GetCaptureValue(GetGroupByName(GetMatchGroups(match), LookupText(135058)));
                    map[key] = value;
                }
                // Set by indexer, so an entry for an event type key already present is replaced
                // rather than causing a throw.
                AttributeMaps[pair.Key] = map;
            }
        }

        private static void ClearSession(object a)
        {
        }

        /// <summary>
        /// Adds one Repository per row and maps the row key to its base id.
        /// </summary>
        private static void CopyRepositories()
        {
            foreach (var pair in repositories)
            {
                var repository = (Repository)ResolveObject(pair.Value);
                ((DataCollection)dataCollection).RepositoryCollection.Add(repository);
                RepositoryIds.Add(pair.Key, (string)GetObjectBaseId(repository));
            }
        }

        /// <summary>
        /// Tasks are added in file order, and no id is recorded for them.
        /// </summary>
        private static void CopyTasks()
        {
            foreach (var researchTask in researchTasks)
            {
                var task = (Task)ResolveChild(researchTask);
                ((DataCollection)dataCollection).TaskCollection.Add(task);
            }
        }

        /// <summary>
        /// Walks media in the numbering set by LoadDatabase and adds each converted file to the
        /// collection.
        /// </summary>
        private static void CopyMultimediaFiles()
        {
            foreach (var pair in MediaById)
            {
                var file = (PackagedFile)ResolveCitation(pair.Value);
                // A row whose conversion yields null is skipped and gets no MediaIds entry.
                if (file is null)
                    continue;
                ((DataCollection)dataCollection).PackagedFileCollection.Add(file);
                MediaIds.Add(pair.Key, (string)GetObjectBaseId(file));
            }
        }

        /// <summary>
        /// Adds one Source per row and maps the row key to its base id in CategoryCodes.
        /// </summary>
        private static void CopySources()
        {
            foreach (var pair in sources)
            {
                var sourceItem = (Source)ResolveFact(pair.Value);
                ((DataCollection)dataCollection).SourceCollection.Add(sourceItem);
                CategoryCodes.Add(pair.Key, (string)GetObjectBaseId(sourceItem));
            }
        }

        /// <summary>
        /// Uses two passes: every person receives a new id before the first conversion, and each
        /// converted person is then added with AddWithoutUpdate.
        /// </summary>
        private static void CopyPeople()
        {
            foreach (var pair in people)
                PersonIds.Add(pair.Key, (string)CreateNewId());
            foreach (var pair in people)
                ((DataCollection)dataCollection).PeopleCollection.AddWithoutUpdate((Person)ResolveEvent(pair.Value));
        }
    }
}
