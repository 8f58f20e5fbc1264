/*
 * Reads a set of lookup tables from an OLE DB database file into static dictionaries on
 * RecordTypes, then derives two flags from the loaded settings and runs a fixed sequence of import
 * steps. Both methods that touch the database build the connection string from the same format
 * template with the file path, so a successful probe by TryOpenConnection means
 * LoadReferenceTables uses the same connection string. LoadReferenceTables opens one connection,
 * lists the database's tables once, and hands that connection and the table list to LoadTableRows
 * for each table in turn. ApplyNameFlags reads ClassRecordsByName, which only LoadReferenceTables
 * fills here, so it has to run after a load.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using Localization3;

namespace Genealogy10
{
  internal partial class RecordTypes
  {
    /// <summary>
    /// Returns true only if a connection to path can be opened and closed.
    /// InvalidOperationException and OleDbException become false, and any other exception, such as
    /// one from formatting, reaches the caller.
    /// </summary>
    private static bool TryOpenConnection(object path)
    {
      try
      {
        // The constructor sits inside the outer try, so an OleDbException or
        // InvalidOperationException it throws also gives false.
        OleDbConnection connection = new OleDbConnection(string.Format(GetInvariantCulture(), StringTable.cwao(105116), path));
        try
        {
          OpenConnection(connection);
          CloseConnection(connection);
        }
        finally
        {
          // The finally disposes the connection even when Open throws, before the catch clauses
          // below turn the failure into false.
          if (connection != null)
            DisposeObject(connection);
        }
        return true;
      }
      catch (InvalidOperationException)
      {
        return false;
      }
      catch (OleDbException)
      {
        return false;
      }
    }

    private static void LoadReferenceTables(object path)
    {
      // This uses the same template as TryOpenConnection, and FormatWithProvider receives the
      // invariant culture in the same way.
      string connectionString = FormatWithProvider(GetInvariantCulture(), StringTable.cwao(105116), path);
      // Both holders start as default values and only have their fields set, which works because
      // they are value types. They go to LoadTableRows by ref, so every call shares this one open
      // connection and this one table list instead of getting copies.
      ConnectionHolder connection = default(ConnectionHolder);
      LineHolder tables = default(LineHolder);
      connection.Connection = new OleDbConnection(connectionString);
      try
      {
        OpenConnection(connection.Connection);
        // For OleDbSchemaGuid.Tables the restrictions are catalog, schema, table name and table
        // type. Only the fourth is set, so the schema lists every table of that one type.
        DataTable dataTable = GetOleDbSchema(connection.Connection, OleDbSchemaGuid.Tables, new object[4]
        {
          null,
          null,
          null,
          GetResourceString(105216)
        });
        // A null schema result leaves tables.Lines null instead of an empty list. LoadTableRows
        // then receives null for every table.
        tables.Lines = dataTable == null ? null : dataTable.Rows.OfType<DataRow>().Select<DataRow, string>(DelegateCache.FuncParsers.RowLabelOf).ToList<string>();
        // Each line replaces one static dictionary. ToDictionary throws ArgumentException on a
        // duplicate key, and ClassRecordsByName also throws on a null label. In that case the
        // dictionaries assigned on earlier lines keep their new contents, the later ones keep
        // their previous contents, and the finally below still disposes the connection.
        AddressRecords = LoadTableRows<AddressRecord>(GetResourceString(104724), ref connection, ref tables).ToDictionary<AddressRecord, int, AddressRecord>(DelegateCache.FuncParsers.ReadAddressRecordKeyAlt, DelegateCache.FuncParsers.IdentityAddressRecordAlt);
        ImagePathsById = LoadTableRows<ImagePathRecord>(StringTable.cwao(104738), ref connection, ref tables).ToDictionary<ImagePathRecord, int, ImagePathRecord>(DelegateCache.FuncParsers.ReadImagePathRecordKeyAlt, DelegateCache.FuncParsers.IdentityImagePathRecordAlt);
        PictureRelationsById = LoadTableRows<PictureRelationRecord>(GetResourceString(104752), ref connection, ref tables).ToDictionary<PictureRelationRecord, int, PictureRelationRecord>(DelegateCache.FuncParsers.ReadPictureRelationRecordKeyAlt, DelegateCache.FuncParsers.IdentityPictureRelationRecordAlt);
        PersonCategoriesById = LoadTableRows<PersonCategoryRecord>(StringTable.cwao(104766), ref connection, ref tables).ToDictionary<PersonCategoryRecord, int, PersonCategoryRecord>(DelegateCache.FuncParsers.ReadPersonCategoryRecordKeyAlt, DelegateCache.FuncParsers.IdentityPersonCategoryRecordAlt);
        EventRecords = LoadTableRows<EventEntry>(GetResourceString(104780), ref connection, ref tables).ToDictionary<EventEntry, int, EventEntry>(DelegateCache.FuncParsers.ReadEventEntryKeyAlt, DelegateCache.FuncParsers.IdentityEventEntryAlt);
        ChildrenById = LoadTableRows<ChildRecord>(GetResourceString(104794), ref connection, ref tables).ToDictionary<ChildRecord, int, ChildRecord>(DelegateCache.FuncParsers.ReadChildRecordKeyAlt, DelegateCache.FuncParsers.IdentityChildRecordAlt);
        CodeRecords = LoadTableRows<CodeRecord>(GetResourceString(104808), ref connection, ref tables).ToDictionary<CodeRecord, int, CodeRecord>(DelegateCache.FuncParsers.ReadCodeRecordKeyAlt, DelegateCache.FuncParsers.IdentityCodeRecordAlt);
        EffectsById = LoadTableRows<EffectRecord>(GetResourceString(104822), ref connection, ref tables).ToDictionary<EffectRecord, int, EffectRecord>(DelegateCache.FuncParsers.ReadEffectRecordKeyAlt, DelegateCache.FuncParsers.IdentityEffectRecordAlt);
        AssociationRecords = LoadTableRows<NameRecord2>(GetResourceString(104836), ref connection, ref tables).ToDictionary<NameRecord2, int, NameRecord2>(DelegateCache.FuncParsers.ReadPersonKeyAlt, DelegateCache.FuncParsers.IdentityPersonAlt);
        FamilySearchLinks = LoadTableRows<FamilySearchLink>(GetResourceString(104850), ref connection, ref tables).ToDictionary<FamilySearchLink, int, FamilySearchLink>(DelegateCache.FuncParsers.ReadLinkKeyAlt, DelegateCache.FuncParsers.IdentityLinkAlt);
        // This is the only table keyed by a string label rather than an int. ApplyNameFlags looks
        // its entries up by name.
        ClassRecordsByName = LoadTableRows<ClassRecord>(GetResourceString(104864), ref connection, ref tables).ToDictionary<ClassRecord, string, ClassRecord>(DelegateCache.FuncParsers.ReadLabelTextAlt, DelegateCache.FuncParsers.IdentityLabelAlt);
        PersonRecords = LoadTableRows<PersonRecord>(StringTable.cwao(104878), ref connection, ref tables).ToDictionary<PersonRecord, int, PersonRecord>(DelegateCache.FuncParsers.ReadPersonRecordKeyAlt, DelegateCache.FuncParsers.IdentityPersonRecordAlt);
        EventsById = LoadTableRows<EventRecord>(GetResourceString(104892), ref connection, ref tables).ToDictionary<EventRecord, int, EventRecord>(DelegateCache.FuncParsers.ReadFactValueKeyAlt, DelegateCache.FuncParsers.IdentityFactValueAlt);
        PlacesById = LoadTableRows<PlaceRecord>(StringTable.cwao(104906), ref connection, ref tables).ToDictionary<PlaceRecord, int, PlaceRecord>(DelegateCache.FuncParsers.ReadPlaceRecordKeyAlt, DelegateCache.FuncParsers.IdentityPlaceRecordAlt);
        FamilyUnits = LoadTableRows<FamilyRecord>(GetResourceString(104920), ref connection, ref tables).ToDictionary<FamilyRecord, int, FamilyRecord>(DelegateCache.FuncParsers.ReadFamilyRecordKeyAlt, DelegateCache.FuncParsers.IdentityFamilyRecordAlt);
        MaritalStatusesById = LoadTableRows<MaritalStatusRecord>(GetResourceString(104934), ref connection, ref tables).ToDictionary<MaritalStatusRecord, int, MaritalStatusRecord>(DelegateCache.FuncParsers.ReadMarriageKeyAlt, DelegateCache.FuncParsers.IdentityMarriageAlt);
        SurnamesById = LoadTableRows<SurnameRecord>(GetResourceString(104948), ref connection, ref tables).ToDictionary<SurnameRecord, int, SurnameRecord>(DelegateCache.FuncParsers.ReadSurnameRecordKeyAlt, DelegateCache.FuncParsers.IdentitySurnameRecordAlt);
        NameRecords = LoadTableRows<NameRecord>(StringTable.cwao(104962), ref connection, ref tables).ToDictionary<NameRecord, int, NameRecord>(DelegateCache.FuncParsers.ReadNameRecordKeyAlt, DelegateCache.FuncParsers.IdentityNameRecordAlt);
        GivenNamesById = LoadTableRows<GivenNameRecord>(GetResourceString(104976), ref connection, ref tables).ToDictionary<GivenNameRecord, int, GivenNameRecord>(DelegateCache.FuncParsers.ReadGivenNameRecordKeyAlt, DelegateCache.FuncParsers.IdentityGivenNameRecordAlt);
        RolesById = LoadTableRows<RoleRecord>(GetResourceString(104990), ref connection, ref tables).ToDictionary<RoleRecord, int, RoleRecord>(DelegateCache.FuncParsers.ReadRoleRecordKeyAlt, DelegateCache.FuncParsers.IdentityRoleRecordAlt);
        SourcesById = LoadTableRows<SourceRecord>(StringTable.cwao(105004), ref connection, ref tables).ToDictionary<SourceRecord, int, SourceRecord>(DelegateCache.FuncParsers.ReadSourceRecordKeyAlt, DelegateCache.FuncParsers.IdentitySourceRecordAlt);
        CitationRecords = LoadTableRows<CitationRecord>(StringTable.cwao(105018), ref connection, ref tables).ToDictionary<CitationRecord, int, CitationRecord>(DelegateCache.FuncParsers.ReadCitationRecordKeyAlt, DelegateCache.FuncParsers.IdentityCitationRecordAlt);
        CategoriesById = LoadTableRows<CategoryRecord>(GetResourceString(105032), ref connection, ref tables).ToDictionary<CategoryRecord, int, CategoryRecord>(DelegateCache.FuncParsers.ReadCategoryRecordKeyAlt, DelegateCache.FuncParsers.IdentityCategoryRecordAlt);
        ToDosById = LoadTableRows<ToDoRecord>(StringTable.cwao(105046), ref connection, ref tables).ToDictionary<ToDoRecord, int, ToDoRecord>(DelegateCache.FuncParsers.ReadToDoRecordKeyAlt, DelegateCache.FuncParsers.IdentityToDoRecordAlt);
        LocalitiesById = LoadTableRows<LocalityRecord>(GetResourceString(105060), ref connection, ref tables).ToDictionary<LocalityRecord, int, LocalityRecord>(DelegateCache.FuncParsers.ReadLocalityRecordKeyAlt, DelegateCache.FuncParsers.IdentityLocalityRecordAlt);
        CodesById = LoadTableRows<Address3>(GetResourceString(105074), ref connection, ref tables).ToDictionary<Address3, int, Address3>(DelegateCache.FuncParsers.ReadAddress3KeyAlt, DelegateCache.FuncParsers.IdentityAddress3Alt);
        ItemTypesById = LoadTableRows<Contact>(GetResourceString(105088), ref connection, ref tables).ToDictionary<Contact, int, Contact>(DelegateCache.FuncParsers.ReadContactKeyAlt, DelegateCache.FuncParsers.IdentityContactAlt);
        AreasById = LoadTableRows<AreaRecord>(GetResourceString(105102), ref connection, ref tables).ToDictionary<AreaRecord, int, AreaRecord>(DelegateCache.FuncParsers.ReadAreaRecordKeyAlt, DelegateCache.FuncParsers.IdentityAreaRecordAlt);
        // The explicit Close runs only when every table loaded. On an exception only the Dispose
        // in the finally runs.
        connection.Connection.Close();
      }
      finally
      {
        if (connection.Connection != null)
          connection.Connection.Dispose();
      }
    }

    /// <summary>
    /// This sets IsReady and HasPendingChange from two ClassRecordsByName entries. TryGetValue
    /// leaves a missing entry null, so an absent setting counts the same as a record that was never
    /// stored.
    /// </summary>
    private static void ApplyNameFlags()
    {
      ClassRecord nameSetting;
      ClassRecordsByName.TryGetValue((string) GetResourceString(105274), out nameSetting);
      ClassRecord formatSetting;
      ClassRecordsByName.TryGetValue((string) GetResourceString(105294), out formatSetting);
      // Only the first character of the format setting matters. A Setting of "3x" gives '3', and a
      // missing record gives a char? with no value.
      char? formatCode = formatSetting != null ? new char?(GetCharAt(formatSetting.Setting, 0)) : new char?();
      if (formatCode.HasValue)
      {
        char code = formatCode.GetValueOrDefault();
        // Codes '1' and '3' clear IsReady, and any other first character sets it. For example, '2'
        // gives true and '1' gives false. With no format record the else branch also gives true.
        IsReady = code != '1' && code != '3';
      }
      else
        IsReady = true;
      string setting = nameSetting != null ? nameSetting.Setting : null;
      // HasPendingChange depends only on the name record existing with a non-null Setting. An
      // empty string still counts as present and gives true.
      HasPendingChange = setting != null;
    }

    /// <summary>
    /// The seven import steps run in this fixed order with no error handling here. An exception
    /// from one step stops all the steps after it and passes to the caller of Initialize.
    /// </summary>
    private static void Initialize()
    {
      RunImportAuthors();
      RunImportMediaFiles();
      ImportRepositories();
      ImportSources();
      ImportPeople();
      RunImportFamilies();
      RunImportTasks();
    }
  }
}
