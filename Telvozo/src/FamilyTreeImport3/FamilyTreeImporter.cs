/*
 * Loads the tables of a family-tree SQLite database into static dictionaries keyed by row id, and
 * runs the import steps that build the target collection from them. Import resets the format
 * flags, runs the database load first and the other steps in a fixed order, then in its finally
 * block empties each table map and the four key maps and drops the collection. Because all of this
 * state is static, one import must finish before another starts. LoadDatabase reads the settings
 * records first; CheckAccessWindow sets the flags from those records and the format name, and the
 * flags choose query variants and which optional tables are read.
 */
using System.Collections.Generic;
using System.Linq;
using System.Data.SQLite;
using Records;
using Localization3;
namespace FamilyTreeImport3
{
  internal partial class FamilyTreeImporter
  {
    /// <summary>
    /// Row caches, one per table, each keyed by that table's id column and filled by LoadDatabase;
    /// they hold data only between the database step and Import's finally block.
    /// </summary>
    private static Dictionary<long, DataContext.AddressLink> addressLinks;
    private static Dictionary<long, DataContext.Address> addresses;
    private static Dictionary<long, DataContext.Child> children;
    private static Dictionary<long, DataContext.Citation> citations;
    private static Dictionary<long, DataContext.DataRecord> dataRecords;
    private static Dictionary<long, DataContext.Event> events;
    private static Dictionary<long, DataContext.Exclusion> exclusions;
    private static Dictionary<long, DataContext.FactType> factTypes;
    private static Dictionary<long, DataContext.Family> families;
    private static Dictionary<long, DataContext.GroupRange> groupRanges;
    private static Dictionary<long, DataContext.Tag> tags;
    private static Dictionary<long, DataContext.ExternalLink> externalLinks;
    /// <summary>
    /// Holds ExternalRef rows keyed by LinkId, despite the field name.
    /// </summary>
    private static Dictionary<long, DataContext.ExternalRef> SpansById;
    private static Dictionary<long, DataContext.MediaLink> mediaLinks;
    private static Dictionary<long, DataContext.Media2> media;
    private static Dictionary<long, DataContext.Name> names;
    private static Dictionary<long, DataContext.Person> persons;
    private static Dictionary<long, DataContext.Place> places;
    private static Dictionary<long, DataContext.ResearchLog> researchLogs;
    private static Dictionary<long, DataContext.Task> Tasks;
    private static Dictionary<long, DataContext.Role> roles;
    private static Dictionary<long, DataContext.Source> Sources;
    private static Dictionary<long, DataContext.SourceTemplate> sourceTemplates;
    private static Dictionary<long, DataContext.WebLink> webLinks;
    private static Dictionary<long, DataContext.Witness2> witnesses;
    private static Dictionary<long, DataContext.CitationLink> citationLinks;
    /// <summary>
    /// String maps keyed by row id that Import clears after every run, whether it succeeded or not.
    /// </summary>
    private static readonly Dictionary<long, string> RecordKeys =
      new Dictionary<long, string>();
    private static readonly Dictionary<long, string> SourceKeys =
      new Dictionary<long, string>();
    private static readonly Dictionary<long, string> CitationKeys =
      new Dictionary<long, string>();
    private static readonly Dictionary<long, string> RepositoryKeys =
      new Dictionary<long, string>();
    /// <summary>
    /// The collection passed to Import, held for the length of one run and set back to null in
    /// finally.
    /// </summary>
    private static object pendingState;
    private static bool isLegacyFormat;
    private static bool partialLoad;
    private static bool loadWebLinks;
    private static bool loadResearchLogs;
    private static readonly Dictionary<string, string> settingValues =
      new Dictionary<string, string>();
    private static object syncState;

    /// <summary>
    /// Reads a RootsMagic database into the collection: the tables first, then repositories,
    /// media, sources, people, families, tasks and the author; false when any step fails.
    /// </summary>
    internal static bool Import(object path, object collection)
    {
      try
      {
        // Any exception from a step skips the remaining steps, is logged in the catch and turns
        // into a false result, and the caches are still cleared.
        pendingState = collection;
        // The flags are static, so they are cleared before CheckAccessWindow sets them again
        // from this file's extension and settings.
        isLegacyFormat = false;
        partialLoad = false;
        loadWebLinks = false;
        loadResearchLogs = false;
        // The database step comes first; the maps it fills are only cleared in finally, so they
        // stay readable through every later step.
        RunLoadDatabase(path);
        RunLoadPackagedFiles();
        RunLoadRepositories();
        RunLoadSources();
        RunLoadPeople();
        LoadFamilies();
        RunLoadTasks();
        RunLoadAuthors();
        return true;
      }
      catch (System.Exception ex)
      {
        ErrorReporting.ReportingService.SubmitLog(ex, true, null, null, null, null);
        return false;
      }
      finally
      {
        ClearStringMap(RecordKeys);
        ClearStringMap(SourceKeys);
        ClearStringMap(CitationKeys);
        ClearStringMap(RepositoryKeys);
        ClearAddressLinkMap(addressLinks);
        ClearAddressMap(addresses);
        ClearChildMap(children);
        ClearCitationMap(citations);
        ClearCitationLinkMap(citationLinks);
        ClearDataRecordMap(dataRecords);
        ClearExclusionMap(exclusions);
        ClearFactTypeMap(factTypes);
        ClearFamilyMap(families);
        ClearGroupRangeMap(groupRanges);
        ClearTagMap(tags);
        ClearMediaLinkMap(mediaLinks);
        ClearMediaMap(media);
        ClearNameMap(names);
        ClearPersonMap(persons);
        ClearPlaceMap(places);
        ClearTaskMap(Tasks);
        ClearRoleMap(roles);
        ClearSourceMap(Sources);
        ClearSourceTemplateMap(sourceTemplates);
        ClearWitnessMap(witnesses);
        ClearResearchLogMap(researchLogs);
        ClearExternalLinkMap(externalLinks);
        events.Clear();
        SpansById.Clear();
        webLinks.Clear();
        pendingState = null;
      }
    }

    private static void LoadDatabase(object databasePath)
    {
      // Formats with the invariant culture, so the connection string for a given path does not
      // depend on the machine's current culture.
      string connectionString =
        (string)FormatWithCulture(GetInvariantCulture(), StringTable.cwao(35408), databasePath);
      // The holder is passed by ref to each query so that they all share this one open connection,
      // which finally disposes even when a query throws.
      ConnectionHolder holder = default(ConnectionHolder);
      holder.Connection = new SQLiteConnection(connectionString);

      try
      {
        holder.Connection.Open();

        // Loaded before anything else because CheckAccessWindow reads its settings record to set
        // the flags; every flag test below runs after this point.
        dataRecords = QueryTable<DataContext.DataRecord>(
          StringTable.cwao(151972), ref holder).ToDictionary(x => x.RecId, x => x);

        ReleaseResource(databasePath);

        // Five tables have two query variants, and the legacy flag picks which one is used; it
        // must already be set by this point.
        object taskQuery = isLegacyFormat ? LookupString(152028) : LookupString(151998);
        object researchLogQuery = isLegacyFormat ? LookupString(152088) : StringTable.cwao(152050);
        object externalLinkQuery = isLegacyFormat ? StringTable.cwao(152156) : LookupString(152118);
        object externalRefQuery = isLegacyFormat ? LookupString(152208) : LookupString(152186);
        object tagQuery = isLegacyFormat ? LookupString(152270) : LookupString(152246);

        // ToDictionary throws on a duplicate or null id, which ends the whole load; the connection
        // is still disposed and Import returns false.
        addressLinks = QueryTable<DataContext.AddressLink>(
          LookupString(152290), ref holder).ToDictionary(x => x.LinkId, x => x);

        addresses = QueryTable<DataContext.Address>(
          LookupString(152326), ref holder).ToDictionary(x => x.AddressId, x => x);

        children = QueryTable<DataContext.Child>(
          LookupString(152354), ref holder).ToDictionary(x => x.RecId, x => x);

        citations = QueryTable<DataContext.Citation>(
          LookupString(152378), ref holder).ToDictionary(x => x.CitationId, x => x);

        events = QueryTable<DataContext.Event>(
          StringTable.cwao(152408), ref holder).ToDictionary(x => x.EventId, x => x);

        exclusions = QueryTable<DataContext.Exclusion>(
          LookupString(152432), ref holder).ToDictionary(x => x.RecId, x => x);

        factTypes = QueryTable<DataContext.FactType>(
          LookupString(152464), ref holder).ToDictionary(x => x.FactTypeId, x => x);

        families = QueryTable<DataContext.Family>(
          LookupString(152494), ref holder).ToDictionary(x => x.FamilyId, x => x);

        groupRanges = QueryTable<DataContext.GroupRange>(
          LookupString(152520), ref holder).ToDictionary(x => x.RecId, x => x);

        tags = QueryTable<DataContext.Tag>(
          tagQuery, ref holder).ToDictionary(x => x.TagId, x => x);

        SpansById = QueryTable<DataContext.ExternalRef>(
          externalRefQuery, ref holder).ToDictionary(x => x.LinkId, x => x);

        mediaLinks = QueryTable<DataContext.MediaLink>(
          LookupString(152544), ref holder).ToDictionary(x => x.LinkId, x => x);

        media = QueryTable<DataContext.Media2>(
          StringTable.cwao(152576), ref holder).ToDictionary(x => x.MediaId, x => x);

        names = QueryTable<DataContext.Name>(
          StringTable.cwao(152610), ref holder).ToDictionary(x => x.NameId, x => x);

        persons = QueryTable<DataContext.Person>(
          LookupString(152632), ref holder).ToDictionary(x => x.PersonId, x => x);

        places = QueryTable<DataContext.Place>(
          LookupString(152658), ref holder).ToDictionary(x => x.PlaceId, x => x);

        Tasks = QueryTable<DataContext.Task>(
          taskQuery, ref holder).ToDictionary(x => x.TaskId, x => x);

        roles = QueryTable<DataContext.Role>(
          LookupString(152682), ref holder).ToDictionary(x => x.RoleId, x => x);

        Sources = QueryTable<DataContext.Source>(
          LookupString(152704), ref holder).ToDictionary(x => x.SourceId, x => x);

        sourceTemplates = QueryTable<DataContext.SourceTemplate>(
          LookupString(152730), ref holder).ToDictionary(x => x.TemplateId, x => x);

        witnesses = QueryTable<DataContext.Witness2>(
          LookupString(152772), ref holder).ToDictionary(x => x.WitnessId, x => x);

        // The optional tables are read only when their flag is set; otherwise these fields are not
        // assigned here at all.
        if (loadResearchLogs)
        {
          researchLogs = QueryTable<DataContext.ResearchLog>(
            researchLogQuery, ref holder).ToDictionary(x => x.ItemId, x => x);
        }

        if (loadWebLinks)
        {
          webLinks = QueryTable<DataContext.WebLink>(
            LookupString(152800), ref holder).ToDictionary(x => x.LinkId, x => x);
        }

        if (partialLoad)
        {
          externalLinks = QueryTable<DataContext.ExternalLink>(
            externalLinkQuery, ref holder).ToDictionary(x => x.LinkId, x => x);
        }

        // The citation link table is read only for the legacy format.
        if (isLegacyFormat)
        {
          citationLinks = QueryTable<DataContext.CitationLink>(
            LookupString(152820), ref holder).ToDictionary(x => x.LinkId, x => x);
        }
      }
      finally
      {
        if (holder.Connection != null)
        {
          DisposeObject(holder.Connection);
        }
      }
    }

    private static void CheckAccessWindow(object formatName)
    {
      string memoryText;
      string versionText;
      int memory;
      int version;

      // Takes the record whose RecId matches the fixed settings id and splits its text into
      // key/value pairs on the looked-up separator.
      Dictionary<string, string> settings = pb.ConfigReader.SplitKeyValueLines(
        dataRecords.Values.FirstOrDefault(x => x.RecId == (long)DataContext.eyc.avcu).DataRec,
        StringTable.cwao(152858));

      // A missing key leaves the text null, and the parse below then fails.
      settings.TryGetValue((string)LookupString(105294), out memoryText);
      settings.TryGetValue((string)LookupString(152870), out versionText);

      // A failed parse leaves the value at 0, so a missing setting behaves like the lowest value
      // and sets no threshold flag.
      int.TryParse(memoryText, out memory);
      int.TryParse(versionText, out version);

      // The flags are only ever set to true here, which is why Import clears them first. For
      // example, memory 6000 with version 650 sets research logs and web links but not
      // partialLoad, while memory 4999 sets neither.
      if (memory >= 5000)
      {
        loadResearchLogs = true;
      }

      if (memory >= 6000)
      {
        // This also holds when the version is missing, since a failed parse yields 0; so at memory
        // 6000 or more, web links load unless the version is negative.
        if (version >= 0)
        {
          loadWebLinks = true;
        }

        if (version >= 700)
        {
          partialLoad = true;
        }
      }

      // The legacy flag depends only on the format name matching one looked-up string, not on the
      // settings values.
      if (AreEqualValues(formatName, LookupString(67062)))
      {
        isLegacyFormat = true;
      }
    }
  }
}
