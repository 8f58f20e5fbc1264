/*
 * Loads a family file's tables into static dictionaries during one import run. Import stores the
 * target collection and path in static fields, resets HeaderFlag and reads it from the file's
 * first block, then picks one of two table loaders based on process bitness, a saved setting and
 * whether a connection opens. LoadTables fills the record dictionaries from the built-in table
 * reader. Any exception inside Import is reported and turns into a false result, and the four
 * string lookup maps are cleared and the collection reference released on every exit.
 */
using Telvozo.MyFamilyTree;
using Encodings;
using hi;
using Localization3;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TableFormat;

namespace Genealogy10
{
	internal partial class RecordTypes
	{
		/// <summary>
		/// Holds the collection passed to Import while an import runs; Import's finally block sets
		/// it back to null on every exit.
		/// </summary>
		private static object LockObject;

		private static IEnumerable<string> SourcePaths;

		/// <summary>
		/// Same value as Import's path argument, which LoadHeaderFile also casts to a string and
		/// opens as a file.
		/// </summary>
		private static object BaseFolder;

		/// <summary>
		/// 0 or 1 here: Import resets it to 0, and LoadHeaderFile raises it to 1 only when the
		/// header byte it checks equals 1.
		/// </summary>
		private static int HeaderFlag;

		private static bool HasPendingChange;

		private static bool IsReady;

		/// <summary>
		/// This map and the next three are readonly, so Import empties them in its finally block
		/// rather than replacing them.
		/// </summary>
		private static readonly Dictionary<int, string> NameById;

		private static readonly Dictionary<Tuple<int, int>, string> NameByPair;

		private static readonly Dictionary<int, string> CitationTitles;

		private static readonly Dictionary<int, string> LabelById;

		private static Dictionary<int, PictureRelationRecord> PictureRelationsById;

		private static Dictionary<int, PersonCategoryRecord> PersonCategoriesById;

		private static Dictionary<int, EventEntry> EventRecords;

		private static Dictionary<int, ChildRecord> ChildrenById;

		private static Dictionary<int, CodeRecord> CodeRecords;

		private static Dictionary<int, EffectRecord> EffectsById;

		private static Dictionary<int, NameRecord2> AssociationRecords;

		private static Dictionary<int, FamilySearchLink> FamilySearchLinks;

		private static Dictionary<int, AddressRecord> AddressRecords;

		private static Dictionary<int, ImagePathRecord> ImagePathsById;

		/// <summary>
		/// Unlike its neighbours, keyed by a string taken from each row, so a null or repeated key
		/// in that table makes the load throw.
		/// </summary>
		private static Dictionary<string, ClassRecord> ClassRecordsByName;

		private static Dictionary<int, PersonRecord> PersonRecords;

		private static Dictionary<int, EventRecord> EventsById;

		private static Dictionary<int, PlaceRecord> PlacesById;

		private static Dictionary<int, FamilyRecord> FamilyUnits;

		private static Dictionary<int, MaritalStatusRecord> MaritalStatusesById;

		private static Dictionary<int, SurnameRecord> SurnamesById;

		private static Dictionary<int, NameRecord> NameRecords;

		private static Dictionary<int, GivenNameRecord> GivenNamesById;

		private static Dictionary<int, RoleRecord> RolesById;

		private static Dictionary<int, SourceRecord> SourcesById;

		private static Dictionary<int, ToDoRecord> ToDosById;

		private static Dictionary<int, LocalityRecord> LocalitiesById;

		private static Dictionary<int, Address3> CodesById;

		private static Dictionary<int, Contact> ItemTypesById;

		private static Dictionary<int, AreaRecord> AreasById;

		private static Dictionary<int, CitationRecord> CitationRecords;

		private static Dictionary<int, CategoryRecord> CategoriesById;

		private static readonly Dictionary<string, string> LocalizedTexts;

		private static readonly Dictionary<string, DNATest> DnaTestsByName;

		private static readonly Dictionary<string, string> AliasesByName;

		internal static object Instance;

		/// <summary>
		/// Reads a Legacy family file into the collection: through the Jet OLE DB driver when the
		/// setting asks for it and a 32-bit process can open the file, else through the built-in
		/// table reader; then the settings, authors, media, repositories, sources, people,
		/// families and tasks. False when any step fails.
		/// </summary>
		internal static bool Import(object path, object collection)
		{
			try
			{
				LockObject = collection;
				BaseFolder = path;
				// Called with false as the second argument; the result is kept in a field for
				// later steps and not used in this method.
				SourcePaths = PackagedFileHelpers.PackagedFileUtil.GetDirectoryCandidates(path, false);
				// Reset before reading the header, because LoadHeaderFile only ever sets the flag
				// to 1 and would otherwise keep a 1 left over from an earlier import.
				HeaderFlag = 0;
				RunLoadHeaderFile(path);
				Telvozo.MyFamilyTree.Properties.Settings settings = GetSettingsObject();
				// The driver is tried only in a 32-bit process with the setting on; a 64-bit
				// process always takes the built-in reader, whatever the setting says.
				bool useDriver = !IsProcess64Bit() && GetLegacyJetDriverFlag(settings);
				if (useDriver && !RunTryOpenConnection(path))
				{
					// The driver cannot open the file, so the built-in reader is used from now on.
					SetLegacyJetDriverFlag(settings, false);
					useDriver = false;
				}
				if (useDriver)
				{
					RunLoadReferenceTables(path);
				}
				else
				{
					RunLoadTables(path);
				}
				// Runs after whichever loader was chosen, then RunInitialize; true is returned
				// only if both complete without throwing.
				RunApplyNameFlags();
				RunInitialize();
				return true;
			}
			catch (Exception ex)
			{
				// The exception is submitted with true and four null arguments, and failure is
				// reported through the return value instead of being rethrown.
				ErrorReporting.ReportingService.SubmitLog(ex, true, null, null, null, null);
				return false;
			}
			finally
			{
				// Runs after both success and failure, so these maps are emptied even when the
				// import fails partway.
				ClearStringMap(NameById);
				ClearPairStringMap(NameByPair);
				ClearStringMap(CitationTitles);
				ClearStringMap(LabelById);
				LockObject = null;
			}
		}

		private static void LoadHeaderFile(object path)
		{
			// FileShare.ReadWrite lets the file open even while another process holds it open for
			// reading or writing.
			FileStream stream = new FileStream((string)path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
			try
			{
				// The encoding comes from EncodingLookup.ResolveCodePageEncoding, though only raw
				// bytes are read here.
				BinaryReader reader = new BinaryReader(stream, EncodingLookup.ResolveCodePageEncoding());
				try
				{
					SeekStream(stream, 0L, SeekOrigin.Begin);
					// Reads a 4096-byte block from offset 0 and checks only the byte at index 20;
					// any value other than 1 leaves HeaderFlag unchanged.
					byte flag = ReadBytesFrom(reader, 4096)[20];
					if (flag == 1)
					{
						HeaderFlag = 1;
					}
				}
				finally
				{
					// The reader is disposed before the stream in the outer finally, following the
					// nesting of the two try blocks.
					DisposeObject(reader);
				}
			}
			finally
			{
				DisposeObject(stream);
			}
		}

		private static void LoadTables(object path)
		{
			// Built from the same path string and disposed in the finally, even when a table load
			// throws.
			TableReader reader = new TableReader((string)path);
			try
			{
				// Every table below takes its key and value selectors from this one shared cache
				// instance.
				DelegateCache cache = DelegateCache.FuncParsers;
				// Each assignment builds a new dictionary from all rows of one table named by a
				// resource id; ToDictionary throws on a repeated key, which ends the load and
				// leaves the later fields holding their previous values.
				AddressRecords = reader.GetRows<AddressRecord>((string)GetResourceString(104724), default(MappingMode)).ToDictionary(cache.ReadAddressRecordKey, cache.IdentityAddressRecord);
				ImagePathsById = reader.GetRows<ImagePathRecord>((string)GetResourceString(104738), default(MappingMode)).ToDictionary(cache.ReadImagePathRecordKey, cache.IdentityImagePathRecord);
				// Some table names come from StringTable.GetString and others from
				// GetResourceString cast to string; every call passes default(MappingMode), the
				// zero value of that enum.
				PictureRelationsById = reader.GetRows<PictureRelationRecord>(StringTable.GetString(104752), default(MappingMode)).ToDictionary(cache.ReadPictureRelationRecordKey, cache.IdentityPictureRelationRecord);
				PersonCategoriesById = reader.GetRows<PersonCategoryRecord>((string)GetResourceString(104766), default(MappingMode)).ToDictionary(cache.ReadPersonCategoryRecordKey, cache.IdentityPersonCategoryRecord);
				EventRecords = reader.GetRows<EventEntry>((string)GetResourceString(104780), default(MappingMode)).ToDictionary(cache.ReadEventEntryKey, cache.IdentityEventEntry);
				ChildrenById = reader.GetRows<ChildRecord>((string)GetResourceString(104794), default(MappingMode)).ToDictionary(cache.ReadChildRecordKey, cache.IdentityChildRecord);
				CodeRecords = reader.GetRows<CodeRecord>((string)GetResourceString(104808), default(MappingMode)).ToDictionary(cache.ReadCodeRecordKey, cache.IdentityCodeRecord);
				EffectsById = reader.GetRows<EffectRecord>((string)GetResourceString(104822), default(MappingMode)).ToDictionary(cache.ReadEffectRecordKey, cache.IdentityEffectRecord);
				AssociationRecords = reader.GetRows<NameRecord2>((string)GetResourceString(104836), default(MappingMode)).ToDictionary(cache.ReadPersonKey, cache.IdentityPerson);
				FamilySearchLinks = reader.GetRows<FamilySearchLink>((string)GetResourceString(104850), default(MappingMode)).ToDictionary(cache.ReadLinkKey, cache.IdentityLink);
				ClassRecordsByName = reader.GetRows<ClassRecord>(StringTable.GetString(104864), default(MappingMode)).ToDictionary(cache.ReadLabelText, cache.IdentityLabel);
				PersonRecords = reader.GetRows<PersonRecord>((string)GetResourceString(104878), default(MappingMode)).ToDictionary(cache.ReadPersonRecordKey, cache.IdentityPersonRecord);
				EventsById = reader.GetRows<EventRecord>((string)GetResourceString(104892), default(MappingMode)).ToDictionary(cache.ReadFactValueKey, cache.IdentityFactValue);
				PlacesById = reader.GetRows<PlaceRecord>((string)GetResourceString(104906), default(MappingMode)).ToDictionary(cache.ReadPlaceRecordKey, cache.IdentityPlaceRecord);
				FamilyUnits = reader.GetRows<FamilyRecord>((string)GetResourceString(104920), default(MappingMode)).ToDictionary(cache.ReadFamilyRecordKey, cache.IdentityFamilyRecord);
				MaritalStatusesById = reader.GetRows<MaritalStatusRecord>((string)GetResourceString(104934), default(MappingMode)).ToDictionary(cache.ReadMarriageKey, cache.IdentityMarriage);
				SurnamesById = reader.GetRows<SurnameRecord>(StringTable.GetString(104948), default(MappingMode)).ToDictionary(cache.ReadSurnameRecordKey, cache.IdentitySurnameRecord);
				NameRecords = reader.GetRows<NameRecord>((string)GetResourceString(104962), default(MappingMode)).ToDictionary(cache.ReadNameRecordKey, cache.IdentityNameRecord);
				GivenNamesById = reader.GetRows<GivenNameRecord>((string)GetResourceString(104976), default(MappingMode)).ToDictionary(cache.ReadGivenNameRecordKey, cache.IdentityGivenNameRecord);
				RolesById = reader.GetRows<RoleRecord>(StringTable.GetString(104990), default(MappingMode)).ToDictionary(cache.ReadRoleRecordKey, cache.IdentityRoleRecord);
				SourcesById = reader.GetRows<SourceRecord>((string)GetResourceString(105004), default(MappingMode)).ToDictionary(cache.ReadSourceRecordKey, cache.IdentitySourceRecord);
				CitationRecords = reader.GetRows<CitationRecord>((string)GetResourceString(105018), default(MappingMode)).ToDictionary(cache.ReadCitationRecordKey, cache.IdentityCitationRecord);
				CategoriesById = reader.GetRows<CategoryRecord>(StringTable.GetString(105032), default(MappingMode)).ToDictionary(cache.ReadCategoryRecordKey, cache.IdentityCategoryRecord);
				ToDosById = reader.GetRows<ToDoRecord>((string)GetResourceString(105046), default(MappingMode)).ToDictionary(cache.ReadToDoRecordKey, cache.IdentityToDoRecord);
				LocalitiesById = reader.GetRows<LocalityRecord>((string)GetResourceString(105060), default(MappingMode)).ToDictionary(cache.ReadLocalityRecordKey, cache.IdentityLocalityRecord);
				CodesById = reader.GetRows<Address3>(StringTable.GetString(105074), default(MappingMode)).ToDictionary(cache.ReadAddress3Key, cache.IdentityAddress3);
				ItemTypesById = reader.GetRows<Contact>((string)GetResourceString(105088), default(MappingMode)).ToDictionary(cache.ReadContactKey, cache.IdentityContact);
				// Last table loaded; once this line completes, every dictionary assigned in this
				// method has been replaced.
				AreasById = reader.GetRows<AreaRecord>(StringTable.GetString(105102), default(MappingMode)).ToDictionary(cache.ReadAreaRecordKey, cache.IdentityAreaRecord);
			}
			finally
			{
				DisposeObject(reader);
			}
		}
	}
}
