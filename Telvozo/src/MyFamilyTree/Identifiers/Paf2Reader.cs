/*
 * Imports a family tree stored as five binary tables of fixed-size records into a DataCollection.
 * ImportPaf2 builds the five table paths from the folder of the given file and reads names and
 * notes first, because the family and individual readers turn 16-bit indices into text through
 * those two tables as they read. Addresses, families and individuals follow, each into a static
 * list. CalculateParameter then turns addresses into authors, individuals into Person objects
 * numbered by record position, and families into spouse and parent-child links, in that order. All
 * state is static, is shared by every call, and is cleared in ImportPaf2's finally block.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text;
using Telvozo.Mocks;
using Telvozo.MyFamilyTree;
using Telvozo.MyFamilyTreeLocalization;
using MyFamilyTree.Classes;
using MyFamilyTree.Factories;
using MyFamilyTree.Properties;
using MyFamilyTree.Workers;

namespace MyFamilyTree.Identifiers
{
	internal partial class Paf2Reader
	{
		/// <summary>
		/// Name table, read from 21-byte records. CreateParameter resolves the one-based name
		/// indices found in family and individual records against this list, so it must be filled
		/// before those tables are read.
		/// </summary>
		private static List<NameEntry> m_GlobalService;
		/// <summary>
		/// Individual table, read from 92-byte records. A record's list position plus one is the
		/// individual number that family records and child chains use, so the list order must
		/// follow the file order.
		/// </summary>
		private static List<IndividualEntry> composerService;
		/// <summary>
		/// Note table, read from 256-byte records. CreateParameter follows each note's link field
		/// through this list to join continuation records into one text.
		/// </summary>
		private static List<NoteEntry> m_WrapperService;
		/// <summary>
		/// Family table, read from 28-byte records. InstantiateParameter turns it into spouse and
		/// parent-child relationships.
		/// </summary>
		private static List<MarriageEntry> _RequestService;
		/// <summary>
		/// Address table, read from 224-byte records. CollectParameter turns it into Author
		/// entries.
		/// </summary>
		private static List<AddressEntry> m_CandidateService;
		/// <summary>
		/// Maps an individual's zero-based record position to the Id of the Person created for it.
		/// ReadParameter fills it and InstantiateParameter reads it, so it is only valid between
		/// those two steps of one import.
		/// </summary>
		private static Dictionary<int, string> m_MethodService;
		/// <summary>
		/// The DataCollection passed to ImportPaf2. It is set at the start of one import and set
		/// back to null in the finally block, so the conversion steps can reach it only while an
		/// import runs.
		/// </summary>
		private static object m_UtilsService;
		/// <summary>
		/// Encoding for every BinaryReader and every byte-to-text decode. It holds ASCII, set by
		/// the static constructor and again by each import.
		/// </summary>
		private static object m_QueueService;
		/// <summary>
		/// Carriage return and line feed. CreateParameter strips these from the start of joined
		/// note text.
		/// </summary>
		private static readonly object _StateService;

		/// <summary>
		/// Returns true only when all five tables were read and converted. It returns false when no
		/// folder can be taken from config, when a table path fails the check, or when any step
		/// throws; a thrown exception is logged first.
		/// </summary>
		public static bool ImportPaf2(object config, object connection)
		{
			try
			{
				// The five tables are expected in the same directory as the given file.
				// Path.GetDirectoryName returns null for a null or root path, and that ends the
				// import before anything is read.
				string info = (string) ListSupportedCreator(config);
				if (info == null)
				{
					return false;
				}
				
				// The array order fixes which reader gets which path: index 0 goes to the name
				// reader, 1 to notes, 2 to addresses, 3 to families and 4 to individuals, as the
				// calls below show.
				string[] resProduct = new string[]{(string) PopSupportedCreator(info, DestroySupportedCreator(73364)), (string) PopSupportedCreator(info, DestroySupportedCreator(73386)), (string) PopSupportedCreator(info, DestroySupportedCreator(73410)), (string) PopSupportedCreator(info, DestroySupportedCreator(73436)), (string) PopSupportedCreator(info, DestroySupportedCreator(73458))};
	            foreach (string init in resProduct)
	            {
	                // Every path must pass this check before anything is read. The first path that
	                // fails returns false at once, and the finally block still runs.
	                if (!ExcludeSupportedCreator(init))
		            {
		            	return false;
		            }
	            }
	            
	            // Kept in a static field so every conversion step can reach the target collection
	            // without passing it along.
	            m_UtilsService = connection;
				// Set again to ASCII for each import, before any reader opens a file.
				m_QueueService = CustomizeSupportedCreator();
				
				// Names and notes must come first. The family and individual readers resolve name
				// and note indices while reading, and with empty tables every such field would
				// silently become an empty string.
				ViewSupportedCreator(resProduct[0]);
				// Note table; its links are followed only when an individual's note field is
				// resolved.
				InitSupportedCreator(resProduct[1]);
				FindSupportedCreator(resProduct[2]);
				// Families are read before individuals, but the two tables are not combined until
				// conversion, so this order between them does not matter.
				UpdateSupportedCreator(resProduct[3]);
				ValidateSupportedCreator(resProduct[4]);
				
				// Conversion starts only after all five tables are in memory.
				ReflectSupportedCreator();
			}
			catch (Exception exception)
			{
				// Any failure while reading or converting is logged and reported as false. People
				// and authors already added to the connection before the failure stay there; only
				// the static tables are cleared.
				global::Telvozo.MyFamilyTree.Logger.Log(exception, true);
				return false;
			}
			finally
			{
				// Runs on every exit path, including the early false returns, so no table from
				// this import is left over for the next one.
				ResetSupportedCreator(m_GlobalService);
				IncludeSupportedCreator(m_WrapperService);
				QuerySupportedCreator(m_CandidateService);
				ConnectSupportedCreator(_RequestService);
				TestSupportedCreator(composerService);
				DisableSupportedCreator(m_MethodService);
				// Drops the reference to the caller's collection. The encoding in m_QueueService
				// is left as it is.
				m_UtilsService = null;
			}
			return true;
		}

		/// <summary>
		/// The order is required. ReadParameter fills m_MethodService, and InstantiateParameter
		/// needs it to find spouses and children. Authors from addresses depend on neither step.
		/// </summary>
		private static void CalculateParameter()
		{
			CollectSupportedCreator();
			FlushSupportedCreator();
			SortSupportedCreator();
		}

		/// <summary>
		/// Each address record becomes one Author that is added to the connection's
		/// AuthorCollection. An empty address table adds nothing.
		/// </summary>
		private static void CollectParameter()
		{
			foreach (AddressEntry today in m_CandidateService)
			{
				Author author = new Author();
				// Every imported author is marked as primary, whatever its position in the table.
				VisitSupportedCreator(author, true);
				// The author name is the text at offset 0 of the address record.
				SearchSupportedCreator(author, GetSupportedCreator(today));
				// The three address lines come from offsets 41, 82 and 123 of the record and are
				// written into the author's FullAddress object.
				PushSupportedCreator(SetupSupportedCreator(author), ComputeSupportedCreator(today));
				FillSupportedCreator(SetupSupportedCreator(author), RunSupportedCreator(today));
				SelectSupportedCreator(SetupSupportedCreator(author), PrintSupportedCreator(today));
				// The phone comes from offset 164. The fields at offsets 190 and 216 are stored on
				// the AddressEntry but not copied to the Author.
				SetSupportedCreator(SetupSupportedCreator(author), LogoutSupportedCreator(today));
				((Collection<Author>) StartSupportedCreator(m_UtilsService)).Add(author);
			}
		}

		/// <summary>
		/// Builds one Person per individual record in file order. Each Person gets names, sex,
		/// birth and death facts, up to two more individual events, up to three LDS facts and note
		/// text. It is then added to the connection unless its sex value marks it for exclusion. At
		/// the end, the first numbered person becomes both the home and the current person.
		/// </summary>
		private static void ReadParameter()
		{
			// The capacity is only a sizing hint. A new map replaces the old one on every import.
			m_MethodService = new Dictionary<int, string>(ResolveSupportedCreator(composerService) * 4);
			int index = 0;
			
			foreach (IndividualEntry composer in composerService)
			{
				// Set only by the third sex value below. A flagged person still gets a number but
				// is never added to the collection.
				bool deleted = false;
				// Names start empty and are filled in below from the record.
				Person person = new Person(string.Empty, string.Empty);
				// Every record is numbered, flagged or not, so key n-1 always refers to the record
				// that family data calls individual n. Example: the third record read gets key 2
				// and is found by the family number 3.
				m_MethodService.Add(index, (string) NewSupportedCreator(person));
				index++;
				ReadSupportedCreator(person, new Story());
				MapSupportedCreator(person, new Biology());
				
				// The custom identifier comes from offset 80 and has already been trimmed of
				// whitespace and NUL padding. A blank value adds no CustomUniqueId.
				if (!RemoveSupportedCreator(ManageSupportedCreator(composer)))
				{
					ObservableCollection<CustomUniqueId> ids = person.CustomIds;
					CustomUniqueId id = new CustomUniqueId();
					VerifySupportedCreator(id, ManageSupportedCreator(composer));
					// The identifier type is a fixed text taken from DestroySupportedCreator, the
					// same for every person.
					LoginSupportedCreator(id, DestroySupportedCreator(73482));
					ids.Add(id);
				}
				
				// The surname is the name-table entry whose index is stored at offset 0.
				RateSupportedCreator(WriteSupportedCreator(person), CheckSupportedCreator(composer));
				// The given names are the name-table entries from offsets 2, 4 and 6. They are
				// joined in that order with a separator text from DestroySupportedCreator, then
				// trimmed of whitespace at both ends.
				RegisterSupportedCreator(WriteSupportedCreator(person), CountSupportedCreator(InvokeSupportedCreator(DestroySupportedCreator(35294), new string[]{(string) InstantiateSupportedCreator(composer), (string) ForgotSupportedCreator(composer), (string) CalculateSupportedCreator(composer)})));
				// The title from offset 8 becomes the name prefix.
				AssetSupportedIdentifier(WriteSupportedCreator(person), RevertSupportedCreator(composer));
				
				// Sex is the single character at offset 10, trimmed of whitespace and NUL padding.
				// The comparisons below are ordinal and case-sensitive.
				string sex = (string) PrepareSupportedIdentifier(composer);
				// The first value sets Male and the second sets Female. The third flags the record
				// for exclusion and leaves Gender unchanged. Anything else, including an empty
				// field, gives NotYetKnown.
				if (ChangeSupportedIdentifier(sex, DestroySupportedCreator(25446)))
				{
					DeleteSupportedIdentifier(DefineSupportedIdentifier(person), Gender.Male);
				}
				else if (ChangeSupportedIdentifier(sex, DestroySupportedCreator(42798)))
				{
					DeleteSupportedIdentifier(DefineSupportedIdentifier(person), Gender.Female);
				}
				else if (ChangeSupportedIdentifier(sex, DestroySupportedCreator(71532)))
				{
					deleted = true;
				}
				else
				{
					DeleteSupportedIdentifier(DefineSupportedIdentifier(person), Gender.NotYetKnown);
				}
				
				// The birth fact always gets a date object, even when the stored date is all
				// zeros. InsertParameter then leaves the year and day unset.
				PostSupportedIdentifier(PatchSupportedIdentifier(person), ConcatSupportedIdentifier(StopSupportedIdentifier(composer)));
				// The birth place is built from the four name entries at offsets 15, 17, 19 and
				// 21, joined with the place separator used throughout this class. Commas and
				// spaces are then trimmed from both ends of the result.
				InsertSupportedIdentifier(CompareSupportedIdentifier(PatchSupportedIdentifier(person)), AddSupportedIdentifier(InvokeSupportedCreator(DestroySupportedCreator(38380), new string[]{(string) CallSupportedIdentifier(composer), (string) CreateSupportedIdentifier(composer), (string) InterruptSupportedIdentifier(composer), (string) PublishSupportedIdentifier(composer)}), new char[]{',', ' '}));
				
				// The death fact uses the packed date at offset 35 in the same way.
				PostSupportedIdentifier(CalcSupportedIdentifier(person), ConcatSupportedIdentifier(OrderSupportedIdentifier(composer)));
				// The death place is built from offsets 39, 41, 43 and 45, with the same joining
				// and trimming as the birth place.
				InsertSupportedIdentifier(CompareSupportedIdentifier(CalcSupportedIdentifier(person)), AddSupportedIdentifier(InvokeSupportedCreator(DestroySupportedCreator(38380), new string[]{(string) CancelSupportedIdentifier(composer), (string) CloneSupportedIdentifier(composer), (string) EnableSupportedIdentifier(composer), (string) RestartSupportedIdentifier(composer)}), new char[]{',', ' '}));
				
				// The person is marked as not living when the death fields, or the event at offset
				// 47 with places at 51 to 57, hold any place text or a positive month or year.
				// Otherwise IsLiving keeps the value the Person constructor gave it.
				if (UpdateParameter(OrderSupportedIdentifier(composer), new string[]{(string) CancelSupportedIdentifier(composer), (string) CloneSupportedIdentifier(composer), (string) EnableSupportedIdentifier(composer), (string) RestartSupportedIdentifier(composer)})
					|| UpdateParameter(AwakeSupportedIdentifier(composer), new string[]{(string) MoveSupportedIdentifier(composer), (string) ListSupportedIdentifier(composer), (string) DestroySupportedIdentifier(composer), (string) PopSupportedIdentifier(composer)}))
				{
					ExcludeSupportedIdentifier(person, false);
				}
				
				// This extra individual fact is added only when its date (offset 23) or its places
				// (offsets 27 to 33) hold data. Its tag is a text from DestroySupportedCreator.
				if (UpdateParameter(CustomizeSupportedIdentifier(composer), new string[]{(string) ViewSupportedIdentifier(composer), (string) InitSupportedIdentifier(composer), (string) FindSupportedIdentifier(composer), (string) UpdateSupportedIdentifier(composer)}))
				{
					Fact fact = new Fact();
					// Individual events go into Facts; the LDS facts further down go into the
					// separate LDSFacts collection.
					ValidateSupportedIdentifier(fact, FactType.Individual);
					ReflectSupportedIdentifier(fact, DestroySupportedCreator(53478));
					// Every individual fact created here is marked as primary.
					ResetSupportedIdentifier(fact, true);
					PostSupportedIdentifier(fact, ConcatSupportedIdentifier(CustomizeSupportedIdentifier(composer)));
					InsertSupportedIdentifier(CompareSupportedIdentifier(fact), AddSupportedIdentifier(InvokeSupportedCreator(DestroySupportedCreator(38380), new string[]{(string) ViewSupportedIdentifier(composer), (string) InitSupportedIdentifier(composer), (string) FindSupportedIdentifier(composer), (string) UpdateSupportedIdentifier(composer)}), new char[]{',', ' '}));
					((Collection<Fact>) IncludeSupportedIdentifier(person)).Add(fact);
				}
				
				// The same pattern for the event at offset 47 with places at 51 to 57, under a
				// different tag. This is the same data that can also mark the person as not living
				// above.
				if (UpdateParameter(AwakeSupportedIdentifier(composer), new string[]{(string) MoveSupportedIdentifier(composer), (string) ListSupportedIdentifier(composer), (string) DestroySupportedIdentifier(composer), (string) PopSupportedIdentifier(composer)}))
				{
					Fact fact2 = new Fact();
					ValidateSupportedIdentifier(fact2, FactType.Individual);
					ReflectSupportedIdentifier(fact2, DestroySupportedCreator(53560));
					ResetSupportedIdentifier(fact2, true);
					PostSupportedIdentifier(fact2, ConcatSupportedIdentifier(AwakeSupportedIdentifier(composer)));
					InsertSupportedIdentifier(CompareSupportedIdentifier(fact2), AddSupportedIdentifier(InvokeSupportedCreator(DestroySupportedCreator(38380), new string[]{(string) MoveSupportedIdentifier(composer), (string) ListSupportedIdentifier(composer), (string) DestroySupportedIdentifier(composer), (string) PopSupportedIdentifier(composer)}), new char[]{',', ' '}));
					((Collection<Fact>) IncludeSupportedIdentifier(person)).Add(fact2);
				}
				
				// Endowment uses the date at offset 64 and the temple text at offset 67. The
				// temple text is passed as the only place, so a temple entry alone is enough to
				// create the fact.
				if (UpdateParameter(QuerySupportedIdentifier(composer), new string[]{(string) ConnectSupportedIdentifier(composer)}))
				{
					LDSEndowmentFact m = new LDSEndowmentFact();
					ValidateSupportedIdentifier(m, FactType.LDS);
					ReflectSupportedIdentifier(m, DestroySupportedCreator(59184));
					ResetSupportedIdentifier(m, true);
					PostSupportedIdentifier(m, ConcatSupportedIdentifier(QuerySupportedIdentifier(composer)));
					// The temple text is parsed case-insensitively as an LDSTempleCode name. Text
					// that does not parse gives BLANK.
					TestSupportedIdentifier(m, CallParameter<LDSTempleCode>(ConnectSupportedIdentifier(composer), LDSTempleCode.BLANK));
					// The status comes from the month field. IncludeParameter maps months 14 to 24
					// to status names for the endowment status type, and other months give Blank.
					// InsertParameter returns an empty date for months of 13 and above, so a
					// status-coded field carries no calendar date.
					FlushSupportedIdentifier(m, (LDSEndowmentDateStatus) CollectSupportedIdentifier(DisableSupportedIdentifier(QuerySupportedIdentifier(composer)), LDSEndowmentDateStatus.Blank));
					((Collection<Fact>) SortSupportedIdentifier(person)).Add(m);
				}
				
				// Baptism follows the same steps, using the date at offset 59 and the temple text
				// at offset 62.
				if (UpdateParameter(VisitSupportedIdentifier(composer), new string[]{(string) GetSupportedIdentifier(composer)}))
				{
					LDSBaptismFact bd = new LDSBaptismFact();
					ValidateSupportedIdentifier(bd, FactType.LDS);
					ReflectSupportedIdentifier(bd, DestroySupportedCreator(59140));
					ResetSupportedIdentifier(bd, true);
					PostSupportedIdentifier(bd, ConcatSupportedIdentifier(VisitSupportedIdentifier(composer)));
					TestSupportedIdentifier(bd, CallParameter<LDSTempleCode>(GetSupportedIdentifier(composer), LDSTempleCode.BLANK));
					SearchSupportedIdentifier(bd, (LDSBaptismDateStatus) CollectSupportedIdentifier(DisableSupportedIdentifier(VisitSupportedIdentifier(composer)), LDSBaptismDateStatus.Blank));
					((Collection<Fact>) SortSupportedIdentifier(person)).Add(bd);
				}
				
				// Child sealing follows the same steps, using the date at offset 69 and the temple
				// text at offset 72.
				if (UpdateParameter(SetupSupportedIdentifier(composer), new string[]{(string) ComputeSupportedIdentifier(composer)}))
				{
					LDSChildSealingFact o = new LDSChildSealingFact();
					ValidateSupportedIdentifier(o, FactType.LDS);
					ReflectSupportedIdentifier(o, DestroySupportedCreator(59196));
					ResetSupportedIdentifier(o, true);
					PostSupportedIdentifier(o, ConcatSupportedIdentifier(SetupSupportedIdentifier(composer)));
					TestSupportedIdentifier(o, CallParameter<LDSTempleCode>(ComputeSupportedIdentifier(composer), LDSTempleCode.BLANK));
					PushSupportedIdentifier(o, (LDSChildSealingDateStatus) CollectSupportedIdentifier(DisableSupportedIdentifier(SetupSupportedIdentifier(composer)), LDSChildSealingDateStatus.Blank));
					((Collection<Fact>) SortSupportedIdentifier(person)).Add(o);
				}
				
				// The note text from offset 90 becomes the story's import text. It has already
				// been joined across linked note records, and a missing note gives an empty
				// string.
				PrintSupportedIdentifier(RunSupportedIdentifier(person), FillSupportedIdentifier(composer));
				
				// Flagged records are left out here but keep their key in m_MethodService.
				if (!deleted)
				{
					((DataCollection) m_UtilsService).PeopleCollection.Add(person);
				}
			}
			
			// On an empty map FirstOrDefault returns a default pair, so with no individuals the
			// home person Id becomes null.
			LogoutSupportedIdentifier(SelectSupportedIdentifier(m_UtilsService), System.Linq.Enumerable.FirstOrDefault<System.Collections.Generic.KeyValuePair<int, string>>(m_MethodService).Value);
			// The current person is set to the home person Id that was just stored.
			StartSupportedIdentifier(SelectSupportedIdentifier(m_UtilsService), SetSupportedIdentifier(SelectSupportedIdentifier(m_UtilsService)));
		}

		/// <summary>
		/// Turns each family record into relationships. It finds father and mother through the
		/// position map, builds the family event and spouse sealing facts, creates placeholder
		/// parents for missing ones, and links the spouses in both directions. It then walks the
		/// child chain and links each child to both parents.
		/// </summary>
		private static void InstantiateParameter()
		{
			foreach (MarriageEntry search in _RequestService)
			{
				// A record with neither parent number has no one to link and is skipped, even if
				// it lists children.
				if (ResolveSupportedIdentifier(search) == 0 && NewSupportedIdentifier(search) == 0)
				{
					continue;
				}
				
				// File numbers are one-based, so individual n is looked up under key n-1. A number
				// of 0, or one with no key, gives null here and a placeholder below.
				Person father = !m_MethodService.ContainsKey(ResolveSupportedIdentifier(search) - 1) || ResolveSupportedIdentifier(search) == 0 ? null : ((DataCollection) m_UtilsService).PeopleCollection.Find(m_MethodService[ResolveSupportedIdentifier(search) - 1], null);
				// The mother is resolved the same way from the number at offset 2.
				Person mother = !m_MethodService.ContainsKey(NewSupportedIdentifier(search) - 1) || NewSupportedIdentifier(search) == 0 ? null : ((DataCollection) m_UtilsService).PeopleCollection.Find(m_MethodService[NewSupportedIdentifier(search) - 1], null);
				// The same two lists are passed to both spouses below, so both spouse
				// relationships receive the same Fact objects.
				List<Fact> facts = new List<Fact>();
				List<LDSFact> ldsFacts = new List<LDSFact>();
				
				// The family event uses the date at offset 6 and the four place parts at offsets
				// 10, 12, 14 and 16. It is created only when one of them holds data.
				if (UpdateParameter(ReadSupportedIdentifier(search), new string[]{(string) MapSupportedIdentifier(search), (string) ManageSupportedIdentifier(search), (string) RemoveSupportedIdentifier(search), (string) VerifySupportedIdentifier(search)}))
				{
					Fact f = new Fact();
					ValidateSupportedIdentifier(f, FactType.Family);
					ReflectSupportedIdentifier(f, DestroySupportedCreator(52838));
					ResetSupportedIdentifier(f, true);
					
					PostSupportedIdentifier(f, ConcatSupportedIdentifier(ReadSupportedIdentifier(search)));
					// The place text is built the same way as for individual events: joined with
					// the place separator, then trimmed of commas and spaces at both ends.
					InsertSupportedIdentifier(CompareSupportedIdentifier(f), AddSupportedIdentifier(InvokeSupportedCreator(DestroySupportedCreator(38380), new string[]{(string) MapSupportedIdentifier(search), (string) ManageSupportedIdentifier(search), (string) RemoveSupportedIdentifier(search), (string) VerifySupportedIdentifier(search)}), new char[]{',', ' '}));
					facts.Add(f);
				}
				
				// The spouse sealing uses the date at offset 18 and the temple text at offset 21.
				if (UpdateParameter(LoginSupportedIdentifier(search), new string[]{(string) WriteSupportedIdentifier(search)}))
				{
					LDSSpouseSealingFact l = new LDSSpouseSealingFact();
					ValidateSupportedIdentifier(l, FactType.FamilyLDS);
					ReflectSupportedIdentifier(l, DestroySupportedCreator(29274));
					
					PostSupportedIdentifier(l, ConcatSupportedIdentifier(LoginSupportedIdentifier(search)));
					// Unlike the individual LDS facts, this temple text is resolved by
					// PushParameter, which tries aliases and name prefixes instead of parsing an
					// enum name.
					TestSupportedIdentifier(l, CheckSupportedIdentifier(WriteSupportedIdentifier(search)));
					// The sealing status comes from the month field through IncludeParameter, as
					// for the other LDS facts.
					RateSupportedIdentifier(l, (LDSSpouseSealingDateStatus) CollectSupportedIdentifier(DisableSupportedIdentifier(LoginSupportedIdentifier(search)), LDSSpouseSealingDateStatus.Blank));
					ldsFacts.Add(l);
				}
				
				// A missing father is replaced by an empty Male person, which is added to the
				// collection so the relationships below have two ends.
				if (father == null)
				{
					father = new Person(string.Empty, string.Empty);
					DeleteSupportedIdentifier(DefineSupportedIdentifier(father), Gender.Male);
					((DataCollection) m_UtilsService).PeopleCollection.Add(father);
					// Flags the record. The flag makes the couple former spouses in the modifier
					// choice below.
					InstantiateSupportedIdentifier(search, true);
				}
				
				if (mother == null)
				{
					// A missing mother is replaced the same way by an empty Female person.
					mother = new Person(string.Empty, string.Empty);
					DeleteSupportedIdentifier(DefineSupportedIdentifier(mother), Gender.Female);
					((DataCollection) m_UtilsService).PeopleCollection.Add(mother);
					InstantiateSupportedIdentifier(search, true);
				}
				
				// The modifier is Current by default and Former when either parent is a
				// placeholder.
				SpouseModifier modifier = ForgotSupportedIdentifier(search) ? SpouseModifier.Former : SpouseModifier.Current;
				
				// Divorced overrides both when the one-character field at offset 27 equals the
				// value from DestroySupportedCreator.
				if (ChangeSupportedIdentifier(CalculateSupportedIdentifier(search), DestroySupportedCreator(51194)))
				{
					modifier = SpouseModifier.Divorced;
				}
				
				// Called once for each spouse with a different tag. The tag marks that spouse's
				// age entry in the shared family facts, so each spouse gets an entry of its own.
				InterruptParameter(father, mother, facts, ldsFacts, modifier, DestroySupportedCreator(53702));
				InterruptParameter(mother, father, facts, ldsFacts, modifier, DestroySupportedCreator(53714));
				List<Person> children = new List<Person>();
				// The family record holds the first child's number at offset 4. Each individual's
				// field at offset 74 holds the next child's number, and 0 ends the chain. Example:
				// first child 7, record 7 holding 12 and record 12 holding 0 give children 7 and
				// 12.
				int index = InvokeSupportedIdentifier(search);
				
				while (index != 0)
				{
					// Find can return null when the number belongs to a person who was not added.
					// CheckParameter ignores a null child.
					children.Add(((DataCollection) m_UtilsService).PeopleCollection.Find(m_MethodService[index - 1], null));
					index = CountSupportedIdentifier(composerService[index - 1]);
				}
				
				foreach (Person s in children)
				{
					// Both parents, including placeholders, are linked to every child as Natural
					// parents.
					RegisterSupportedIdentifier(father, s, ParentChildModifier.Natural);
					RegisterSupportedIdentifier(mother, s, ParentChildModifier.Natural);
				}
			}
		}

		/// <summary>
		/// Adds one spouse's side of a marriage. For each Family-type fact, the first age entry
		/// whose PersonId equals tag is pointed at person; if there is none, a new age entry for
		/// person is added. A SpouseRelationship to spouse is then added unless one already exists.
		/// </summary>
		private static void InterruptParameter(object person, object spouse, IEnumerable<Fact> facts, IEnumerable<Fact> ldsFacts, SpouseModifier modifier, object tag)
		{
			StubIterator iterator = new StubIterator();
			// The tag is stored on the helper object so its ExcludeModel predicate can compare
			// each age entry's PersonId with it.
			iterator.m_ParamIterator = (string) tag;
			// Made into an array once, because the facts are enumerated here and copied into the
			// relationship below.
			Fact[] factArray = facts as Fact[] ?? facts.ToArray();
			
			// The filter is created on first use and cached in a static field, so later calls
			// reuse it. It keeps only facts whose FactType is Family.
			foreach (Fact searchModel in factArray.Where(ClientProcessException.m_ServiceIterator ?? (ClientProcessException.m_ServiceIterator = new Func<Fact, bool>(ClientProcessException.schemaIterator.SearchModel))))
			{
				// The predicate delegate is cached on this call's helper object, so it is built at
				// most once per call.
				AgeAtEvent criteria = searchModel.Ages.FirstOrDefault(iterator._BridgeIterator ?? (iterator._BridgeIterator = new Func<AgeAtEvent, bool>(iterator.ExcludeModel)));
				
				// An entry can only be found when its PersonId already equals the tag, so a found
				// entry is pointed at this person instead of being added a second time.
				if (criteria != null && criteria.PersonId == iterator.m_ParamIterator)
				{
					criteria.PersonId = ((ObjectBase) person).Id;
					continue;
				}
				
				// Example: the father's call adds an entry for the father to a family fact that
				// has no ages. The mother's call then finds no entry with her tag and adds a
				// second one, so each family fact ends with one entry per spouse.
				searchModel.Ages.Add(new AgeAtEvent{PersonId = ((ObjectBase) person).Id});
			}
			
			// If a relationship to this spouse already exists, a second family record for the same
			// pair adds neither the relationship nor its facts.
			if (((Person) person).GetSpouseRelationship((Person) spouse) == null)
			{
				SpouseRelationship r = new SpouseRelationship((Person) spouse, modifier);
				((Person) person).Relationships.Add(r);
				// Only the family-type facts are in this array; the sealing facts go to the
				// separate LDSFacts list.
				CollectionHelpers.AddItems<Fact>(r.Facts, factArray);
				CollectionHelpers.AddItems<Fact>(r.LDSFacts, ldsFacts);
			}
		}

		/// <summary>
		/// Links parent task and child cust in both directions: a ChildRelationship on the parent
		/// and a ParentRelationship on the child, both with the given modifier. Nothing is added
		/// when either side is null or both sides are the same object.
		/// </summary>
		private static void CheckParameter(object task, object cust, ParentChildModifier filter)
		{
			if (task == null || cust == null || task == cust)
			{
				return;
			}
			
			((Person) task).Relationships.Add(new ChildRelationship((Person) cust, filter));
			ParentRelationship r = new ParentRelationship((Person) task, filter);
			((Person) cust).Relationships.Add(r);
		}

		/// <summary>
		/// Turns a packed month value into an LDS status of the same enum type as status; status is
		/// used only for its type. Months 14 to 24 each choose a status name from
		/// DestroySupportedCreator. Any other month gives an empty name, which fails to parse and
		/// yields that type's Blank.
		/// </summary>
		private static Enum IncludeParameter(int month, object status)
		{
			string modifier;
			
			switch (month)
			{
				case 14:
					modifier = (string) DestroySupportedCreator(71510);
					break;
				case 15:
					modifier = (string) DestroySupportedCreator(71388);
					break;
				case 16:
					modifier = (string) DestroySupportedCreator(71366);
					break;
				case 17:
					modifier = (string) DestroySupportedCreator(71344);
					break;
				case 18:
					modifier = (string) DestroySupportedCreator(71488);
					break;
				case 19:
					modifier = (string) DestroySupportedCreator(71466);
					break;
				case 20:
					modifier = (string) DestroySupportedCreator(71450);
					break;
				case 21:
					modifier = (string) DestroySupportedCreator(73348);
					break;
				case 22:
					modifier = (string) DestroySupportedCreator(73164);
					break;
				case 23:
					modifier = (string) DestroySupportedCreator(73154);
					break;
				case 24:
					modifier = (string) DestroySupportedCreator(29332);
					break;
				default:
					// An empty name can never parse, so a month outside 14 to 24 always ends as
					// Blank.
					modifier = string.Empty;
					break;
			}
			
			// Types are checked in order. A status of any other type reaches the last line and
			// gets LDSBaptismDateStatus.Blank.
			if (status is LDSBaptismDateStatus)
			{
				return CallParameter<LDSBaptismDateStatus>(modifier, LDSBaptismDateStatus.Blank);
			}
			
			if (status is LDSEndowmentDateStatus)
			{
				return CallParameter<LDSEndowmentDateStatus>(modifier, LDSEndowmentDateStatus.Blank);
			}
			
			if (status is LDSChildSealingDateStatus)
			{
				return CallParameter<LDSChildSealingDateStatus>(modifier, LDSChildSealingDateStatus.Blank);
			}
			
			if (status is LDSSpouseSealingDateStatus)
			{
				return CallParameter<LDSSpouseSealingDateStatus>(modifier, LDSSpouseSealingDateStatus.Blank);
			}
			
			return LDSBaptismDateStatus.Blank;
		}

		/// <summary>
		/// Tells whether a group of fields holds data. It returns true as soon as one place text is
		/// not blank; otherwise it returns true when the date's month or year is positive. A day
		/// alone does not count. Example: empty places with year 0 and month 3 give true; all zeros
		/// give false.
		/// </summary>
		private static bool UpdateParameter(object date, params string[] places)
		{
			for (int n = 0; n < places.Length; n++)
			{
				if (!RemoveSupportedCreator(places[n]))
				{
					return true;
				}
			}
			
			// The month test also passes for the status codes 14 to 24, so a status alone is
			// enough to create an LDS fact.
			return DisableSupportedIdentifier(date) > 0 || RevertSupportedIdentifier(date) > 0;
		}

		/// <summary>
		/// Parses text as a name or number of T, ignoring case. Null, empty or unknown text returns
		/// fallback. Numeric text such as "5" parses even when T defines no such value.
		/// </summary>
		private static T CallParameter<T>(object text, T fallback) where T : struct
		{
			T val;
			
			if (Enum.TryParse<T>((string) text, true, out val))
			{
				return val;
			}
			
			return fallback;
		}

		/// <summary>
		/// Finds the LDSTempleCode for a family record's temple text in three steps: exact alias, a
		/// length check, then the first temple name that starts with the text.
		/// </summary>
		private static LDSTempleCode PushParameter(object ident)
		{
			FilterStubMap map = new FilterStubMap();
			// The text is trimmed and upper-cased with invariant rules, so the alias lookup does
			// not depend on padding or on the current culture. It comes from the name lookup,
			// which gives a name or an empty string.
			map._ErrorIterator = (string) AssetSupportedConnection(CountSupportedCreator(ident));
			
			// An exact alias match wins over everything else.
			if (Telvozo.Dispatcher.FamilySearchTempleCodes.GetTempleAliases().ContainsKey(map._ErrorIterator))
			{
				return Telvozo.Dispatcher.FamilySearchTempleCodes.GetTempleAliases()[map._ErrorIterator];
			}
			
			// Texts of five characters or fewer that are not aliases give BLANK and never take
			// part in the prefix search. Example: an unknown 4-letter text returns BLANK, while a
			// 6-letter text goes on to the search.
			if (PrepareSupportedConnection(map._ErrorIterator) <= 5)
			{
				return LDSTempleCode.BLANK;
			}
			
			// Takes the first key, in the dictionary's enumeration order, that starts with the
			// text. The comparison ignores case, so the upper-casing above does not stop
			// mixed-case keys from matching.
			string match = Telvozo.Dispatcher.FamilySearchTempleCodes.GetTempleCodesByName().Keys.FirstOrDefault(new Func<string, bool>(map.SortModel));
			
			// FirstOrDefault gives null when no key matches, and a blank match returns BLANK.
			if (RemoveSupportedCreator(match))
			{
				return LDSTempleCode.BLANK;
			}
			
			return Telvozo.Dispatcher.FamilySearchTempleCodes.GetTempleCodesByName()[match];
		}

		/// <summary>
		/// Converts an unpacked DateEntry into a CustomDate. A positive year and day become
		/// StartYear and StartDay, the month becomes StartMonth, and the two descriptor bits choose
		/// Before, About or After.
		/// </summary>
		private static CustomDate InsertParameter(object setup)
		{
			CustomDate date = new CustomDate();
			// Zero or negative values count as absent. Example: year 1850 and day 0 give StartYear
			// 1850 and no StartDay.
			date.StartYear = RevertSupportedIdentifier(setup) <= 0 ? null : new int?(RevertSupportedIdentifier(setup));
			date.StartDay = ChangeSupportedConnection(setup) <= 0 ? null : new int?(ChangeSupportedConnection(setup));
			
			// Months of 13 and above hold LDS status codes rather than calendar months (see
			// IncludeParameter). Such fields convert to a fresh, empty CustomDate, and the year
			// and day read above are dropped.
			if (DisableSupportedIdentifier(setup) >= 13)
			{
				return new CustomDate();
			}
			
			// Month 0 is stored as it is.
			DefineSupportedConnection(date, DisableSupportedIdentifier(setup));
			
			// Descriptor value 2 matches no case, so the date keeps the descriptor a new
			// CustomDate starts with.
			switch (DeleteSupportedConnection(setup))
			{
				case 0:
					PatchSupportedConnection(date, DateDescriptor.Before);
					break;
				case 1:
					PatchSupportedConnection(date, DateDescriptor.About);
					break;
				case 3:
					PatchSupportedConnection(date, DateDescriptor.After);
					break;
			}
			
			// A positive span turns the date into a year range written as text. Example: start
			// year 1850 with span 5 gives an end year of 1855.
			if (StopSupportedConnection(setup) <= 0)
			{
				return date;
			}
			
			int? year = date.StartYear;
			// A missing start year gives a null end year, which string.Concat writes as nothing.
			int? endYear = year.HasValue ? new int?(year.Value + StopSupportedConnection(setup)) : null;
			
			// The range text is the formatted single date, then a fixed text from
			// DestroySupportedCreator, then the end year.
			CompareSupportedConnection(date, PostSupportedConnection(ConcatSupportedConnection(date), DestroySupportedCreator(71538), endYear));
			// The text is lower-cased first and then title-cased in the current UI culture, so the
			// result does not depend on the case that GedcomDateFormatter.Write produced.
			CompareSupportedConnection(date, AddSupportedConnection(CreateSupportedConnection(CallSupportedConnection()), PublishSupportedConnection(InterruptSupportedConnection(date))));
			// Day, month and year are cleared only after the text was built from this same object,
			// and TextOnly then makes the text the only part of the date in use.
			date.StartDay = null;
			DefineSupportedConnection(date, 0);
			date.StartYear = null;
			PatchSupportedConnection(date, DateDescriptor.TextOnly);
			return date;
		}

		/// <summary>
		/// Reads the family table: 28-byte records after one leading 28-byte block that is skipped.
		/// Each record is unpacked into a MarriageEntry and appended to _RequestService. The stream
		/// is opened read-only and shared for reading and writing, and it is disposed in the
		/// finally block.
		/// </summary>
		private static void TestParameter(object spec)
		{
			FileStream input = new FileStream((string) spec, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
			
			try
			{
				BinaryReader b = new BinaryReader(input, (Encoding) m_QueueService);
				// Skips exactly one record-sized block, so the first record read is the second
				// 28-byte block of the file.
				InsertSupportedConnection(input, 28L, SeekOrigin.Begin);
				long length = CalcSupportedConnection(input);
				// The capacity is length divided by the record size, which counts the skipped
				// block too; it is only a sizing hint.
				_RequestService = new List<MarriageEntry>((int) (length / 28L));
				
				// Reads until the position reaches the end of the stream.
				while (UpdateSupportedConnection(input) < length)
				{
					// Each loop reads one full record and then works only on that buffer, so every
					// offset below is relative to the record start.
					byte[] buffer = (byte[]) OrderSupportedConnection(b, 28);
					MarriageEntry record = new MarriageEntry();
					// Offset 0 holds the father's individual number and offset 2 the mother's; 0
					// means none.
					CancelSupportedConnection(record, (int) CreateParameter(buffer, 0, 0));
					CloneSupportedConnection(record, (int) CreateParameter(buffer, 2, 0));
					// Offset 4 holds the number of the first child, where the child chain starts.
					EnableSupportedConnection(record, (int) CreateParameter(buffer, 4, 0));
					// Offset 6 holds the 4-byte packed date of the family event.
					RestartSupportedConnection(record, LogoutParameter(buffer, 6, 4));
					// Offsets 10, 12, 14 and 16 are name indices for the four place parts of the
					// family event, resolved to text at once.
					AwakeSupportedConnection(record, (string) CreateParameter(buffer, 10, 1));
					MoveSupportedConnection(record, (string) CreateParameter(buffer, 12, 1));
					ListSupportedConnection(record, (string) CreateParameter(buffer, 14, 1));
					DestroySupportedConnection(record, (string) CreateParameter(buffer, 16, 1));
					// The 3-byte sealing date at offset 18 and the temple name index at offset 21.
					PopSupportedConnection(record, LogoutParameter(buffer, 18, 3));
					ExcludeSupportedConnection(record, (string) CreateParameter(buffer, 21, 1));
					// The 16-bit values at offsets 23 and 25 are stored on the record as plain
					// numbers.
					CustomizeSupportedConnection(record, (int) CreateParameter(buffer, 23, 0));
					ViewSupportedConnection(record, (int) CreateParameter(buffer, 25, 0));
					// Byte 27 is decoded as one ASCII character, trimmed of whitespace and then of
					// NUL. InstantiateParameter compares it with the divorce value.
					FindSupportedConnection(record, AddSupportedIdentifier(CountSupportedCreator(InitSupportedConnection(m_QueueService, buffer, 27, 1)), new char[1]));
					_RequestService.Add(record);
				}
			}
			finally
			{
				if (input != null)
				{
					// Disposing the stream closes the file even when a record fails to unpack.
					ValidateSupportedConnection(input);
				}
			}
		}

		/// <summary>
		/// Reads the address table with 224-byte records after one skipped block. The seven
		/// fixed-width ASCII fields are 41, 41, 41, 41, 26, 26 and 8 bytes long, which fill the
		/// record exactly, and each is trimmed of whitespace and then of NUL padding.
		/// </summary>
		private static void ListParameter(object spec)
		{
			FileStream input = new FileStream((string) spec, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
			try	
			{
				BinaryReader b = new BinaryReader(input, (Encoding) m_QueueService);
				// Skips the first 224 bytes, one record's size.
				InsertSupportedConnection(input, 224L, SeekOrigin.Begin);
				long length = CalcSupportedConnection(input);
				m_CandidateService = new List<AddressEntry>((int) (length / 224L));
				
				while (UpdateSupportedConnection(input) < length)
				{
					byte[] buffer = (byte[]) OrderSupportedConnection(b, 224);
					AddressEntry record = new AddressEntry();
					// Offset 0, 41 bytes: the name that becomes the author name.
					ReflectSupportedConnection(record, AddSupportedIdentifier(CountSupportedCreator(InitSupportedConnection(m_QueueService, buffer, 0, 41)), new char[1]));
					// Offsets 41, 82 and 123: the three address lines.
					ResetSupportedConnection(record, AddSupportedIdentifier(CountSupportedCreator(InitSupportedConnection(m_QueueService, buffer, 41, 41)), new char[1]));
					IncludeSupportedConnection(record, AddSupportedIdentifier(CountSupportedCreator(InitSupportedConnection(m_QueueService, buffer, 82, 41)), new char[1]));
					QuerySupportedConnection(record, AddSupportedIdentifier(CountSupportedCreator(InitSupportedConnection(m_QueueService, buffer, 123, 41)), new char[1]));
					// Offset 164, 26 bytes: the text that becomes the author's phone.
					ConnectSupportedConnection(record, AddSupportedIdentifier(CountSupportedCreator(InitSupportedConnection(m_QueueService, buffer, 164, 26)), new char[1]));
					// Offset 190 (26 bytes) and offset 216 (8 bytes) are stored on the entry as
					// they are.
					TestSupportedConnection(record, AddSupportedIdentifier(CountSupportedCreator(InitSupportedConnection(m_QueueService, buffer, 190, 26)), new char[1]));
					DisableSupportedConnection(record, AddSupportedIdentifier(CountSupportedCreator(InitSupportedConnection(m_QueueService, buffer, 216, 8)), new char[1]));
					m_CandidateService.Add(record);
				}
			}
			finally
			{
				if (input != null)
				{
					ValidateSupportedConnection(input);
				}
			}
		}

		/// <summary>
		/// Reads the note table with 256-byte records after one skipped block. Each record holds a
		/// 16-bit link at offset 0 and text bytes 2 to 253, which are decoded one byte at a time;
		/// bytes 254 and 255 are not read.
		/// </summary>
		private static void DeleteParameter(object key)
		{
			FileStream input = new FileStream((string) key, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
			
			try	
			{
				BinaryReader b = new BinaryReader(input, (Encoding) m_QueueService);
				InsertSupportedConnection(input, 256L, SeekOrigin.Begin);
				long length = CalcSupportedConnection(input);
				m_WrapperService = new List<NoteEntry>((int) (length / 256L));
				
				while (UpdateSupportedConnection(input) < length)
				{
					byte[] buffer = (byte[]) OrderSupportedConnection(b, 256);
					NoteEntry record = new NoteEntry();
					// The link is the one-based number of the continuation note, followed by
					// CreateParameter.
					CollectSupportedConnection(record, (int) CreateParameter(buffer, 0, 0));
					
					// Each byte is handled alone, so no multi-byte sequence is ever decoded here.
					for (int n = 2; n < 254; n++)
					{
						byte m = buffer[n];
						
						// Zero bytes are padding and are skipped wherever they appear, not only at
						// the end.
						if (m == 0)
						{
							continue;
						}
						
						if (m == 1)
						{
							// Byte 1 is replaced by a fixed text from DestroySupportedCreator.
							VisitSupportedConnection(record, SortSupportedConnection(FlushSupportedConnection(record), DestroySupportedCreator(57972)));
						}
						else
						{
							// Every other byte is decoded as ASCII, where bytes above 127 become
							// '?', and appended to the note text.
							VisitSupportedConnection(record, SortSupportedConnection(FlushSupportedConnection(record), GetSupportedConnection(m_QueueService, new byte[]{m})));
						}
					}
					
					m_WrapperService.Add(record);
				}
			}
			finally
			{
				if (input != null)
				{
					ValidateSupportedConnection(input);
				}
			}
		}

		/// <summary>
		/// Reads the name table with 21-byte records after one skipped block. Each record holds
		/// 16-bit values at offsets 0 and 19 and a 17-byte ASCII name at offset 2, trimmed of
		/// whitespace and then of NUL padding. Name indices elsewhere are one-based positions in
		/// this list.
		/// </summary>
		private static void FindParameter(object key)
		{
			FileStream input = new FileStream((string) key, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
			
			try
			{
				BinaryReader b = new BinaryReader(input, (Encoding) m_QueueService);
				InsertSupportedConnection(input, 21L, SeekOrigin.Begin);
				long length = CalcSupportedConnection(input);
				m_GlobalService = new List<NameEntry>((int) (length / 21L));
				
				while (UpdateSupportedConnection(input) < length)
				{
					byte[] buffer = (byte[]) OrderSupportedConnection(b, 21);
					NameEntry record = new NameEntry();
					SearchSupportedConnection(record, (int) CreateParameter(buffer, 0, 0));
					SetupSupportedConnection(record, (int) CreateParameter(buffer, 19, 0));
					// 2 + 17 = 19, so the name ends where the second number starts and the record
					// ends at 21.
					ComputeSupportedConnection(record, AddSupportedIdentifier(CountSupportedCreator(InitSupportedConnection(m_QueueService, buffer, 2, 17)), new char[1]));
					m_GlobalService.Add(record);
				}
			}
			finally {
				if (input != null)
				{
					ValidateSupportedConnection(input);
				}
			}
		}

		/// <summary>
		/// Reads the individual table with 92-byte records after one skipped block. Name indices
		/// are resolved to text at once and the note index to joined note text, which is why names
		/// and notes must be loaded first. The 4-byte and 3-byte fields are packed dates, and
		/// offsets 74, 76 and 78 are plain numbers.
		/// </summary>
		private static void CompareParameter(object init)
		{
			FileStream input = new FileStream((string) init, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
			try
			{
				BinaryReader b = new BinaryReader(input, (Encoding) m_QueueService);
				InsertSupportedConnection(input, 92L, SeekOrigin.Begin);
				long length = CalcSupportedConnection(input);
				composerService = new List<IndividualEntry>((int) (length / 92L));
				
				while (UpdateSupportedConnection(input) < length)
				{
					byte[] buffer = (byte[]) OrderSupportedConnection(b, 92);
					IndividualEntry record = new IndividualEntry();
					// Offsets 0 to 8 are name indices for the surname, three given-name parts and
					// the title.
					PushSupportedConnection(record, (string) CreateParameter(buffer, 0, 1));
					RunSupportedConnection(record, (string) CreateParameter(buffer, 2, 1));
					FillSupportedConnection(record, (string) CreateParameter(buffer, 4, 1));
					PrintSupportedConnection(record, (string) CreateParameter(buffer, 6, 1));
					SelectSupportedConnection(record, (string) CreateParameter(buffer, 8, 1));
					// Offset 10 is the single sex character, trimmed of whitespace and NUL.
					LogoutSupportedConnection(record, AddSupportedIdentifier(CountSupportedCreator(InitSupportedConnection(m_QueueService, buffer, 10, 1)), new char[1]));
					// The birth date is at offset 11, with birth place parts at offsets 15 to 21.
					SetSupportedConnection(record, LogoutParameter(buffer, 11, 4));
					StartSupportedConnection(record, (string) CreateParameter(buffer, 15, 1));
					ResolveSupportedConnection(record, (string) CreateParameter(buffer, 17, 1));
					NewSupportedConnection(record, (string) CreateParameter(buffer, 19, 1));
					ReadSupportedConnection(record, (string) CreateParameter(buffer, 21, 1));
					// A date at offset 23 with place parts at offsets 27 to 33, used by
					// ReadParameter for an extra individual fact.
					MapSupportedConnection(record, LogoutParameter(buffer, 23, 4));
					ManageSupportedConnection(record, (string) CreateParameter(buffer, 27, 1));
					RemoveSupportedConnection(record, (string) CreateParameter(buffer, 29, 1));
					VerifySupportedConnection(record, (string) CreateParameter(buffer, 31, 1));
					LoginSupportedConnection(record, (string) CreateParameter(buffer, 33, 1));
					// The death date is at offset 35, with place parts at offsets 39 to 45.
					WriteSupportedConnection(record, LogoutParameter(buffer, 35, 4));
					CheckSupportedConnection(record, (string) CreateParameter(buffer, 39, 1));
					RateSupportedConnection(record, (string) CreateParameter(buffer, 41, 1));
					InstantiateSupportedConnection(record, (string) CreateParameter(buffer, 43, 1));
					ForgotSupportedConnection(record, (string) CreateParameter(buffer, 45, 1));
					// A date at offset 47 with place parts at offsets 51 to 57, used for a second
					// extra fact and for the living test.
					CalculateSupportedConnection(record, LogoutParameter(buffer, 47, 4));
					InvokeSupportedConnection(record, (string) CreateParameter(buffer, 51, 1));
					CountSupportedConnection(record, (string) CreateParameter(buffer, 53, 1));
					RegisterSupportedConnection(record, (string) CreateParameter(buffer, 55, 1));
					RevertSupportedConnection(record, (string) CreateParameter(buffer, 57, 1));
					// The baptism date (3 bytes) is at offset 59 and its temple name index at
					// offset 62.
					AssetSupportedReader(record, LogoutParameter(buffer, 59, 3));
					PrepareSupportedReader(record, (string) CreateParameter(buffer, 62, 1));
					// The endowment date is at offset 64 and its temple name index at offset 67.
					ChangeSupportedReader(record, LogoutParameter(buffer, 64, 3));
					DefineSupportedReader(record, (string) CreateParameter(buffer, 67, 1));
					// The child sealing date is at offset 69 and its temple name index at offset
					// 72.
					DeleteSupportedReader(record, LogoutParameter(buffer, 69, 3));
					PatchSupportedReader(record, (string) CreateParameter(buffer, 72, 1));
					// Offset 74 is the next child's individual number in a family's child chain.
					// Offsets 76 and 78 are stored as plain numbers.
					StopSupportedReader(record, (int) CreateParameter(buffer, 74, 0));
					ConcatSupportedReader(record, (int) CreateParameter(buffer, 76, 0));
					PostSupportedReader(record, (int) CreateParameter(buffer, 78, 0));
					// The ten ASCII bytes at offset 80 form the custom identifier.
					CompareSupportedReader(record, AddSupportedIdentifier(CountSupportedCreator(InitSupportedConnection(m_QueueService, buffer, 80, 10)), new char[1]));
					// Offset 90 is a note index. Template 2 follows its link chain and returns the
					// joined, trimmed text.
					CallSupportedReader(record, (string) CreateParameter(buffer, 90, 2));
					composerService.Add(record);
				}
			}
			finally {
				if (input != null)
				{
					ValidateSupportedConnection(input);
				}
			}
		}

		/// <summary>
		/// Unpacks a 3-byte or 4-byte packed date that starts at offset into year, month, day,
		/// descriptor and year span.
		/// </summary>
		private static DateEntry LogoutParameter(IList<byte> bytes, int offset, int size)
		{
			DateEntry date = new DateEntry();
			// The year uses 12 bits: all of the first byte and the high nibble of the second.
			// Example: bytes 0x73 0xA3 0x0C give (0x73 << 4) + 0xA = 1850.
			date.Year = (bytes[offset] << 4) + ((bytes[offset + 1] & 240) >> 4);
			// The month uses 5 bits: the low nibble of the second byte shifted left once, plus the
			// top bit of the third byte. Same example: (0x3 << 1) + 0 = 6. Values up to 31 can
			// occur, and those of 13 and above are treated as status codes elsewhere.
			date.Month = ((bytes[offset + 1] & 15) << 1) + ((bytes[offset + 2] & 128) >> 7);
			// The day is bits 6 to 2 of the third byte. Same example: (0x0C & 0x7C) >> 2 = 3, so
			// the date is day 3 of month 6 in 1850.
			date.Day = (bytes[offset + 2] & 124) >> 2;
			// The low two bits are the date descriptor, kept by InvokeSerializer. The year span
			// read in InsertParameter starts at zero.
			int modifier = bytes[offset + 2] & 3;
			date.MapSerializer(0);
			// In the example the descriptor is 0x0C & 3 = 0, which InsertParameter turns into
			// Before.
			date.WriteSerializer(modifier);
			
			// For 4-byte fields the fourth byte replaces the span set just above. For 3-byte
			// fields the span stays zero.
			if (size == 4)
			{
				// Example: a fourth byte of 5 gives a span of 5, which InsertParameter writes as a
				// range from the start year to five years later.
				date.MapSerializer(bytes[offset + 3]);
			}
			
			return date;
		}

		/// <summary>
		/// Reads a little-endian unsigned 16-bit value at offset and reads it according to
		/// template_offset: 0 returns the number, 1 the name with that one-based index, and 2 the
		/// joined note text.
		/// </summary>
		private static object CreateParameter(object spec, int offset, int template_offset = 0)
		{
			byte[] buffer = (byte[]) spec;
			// Example: bytes 0x34 0x12 give 0x1234 = 4660. The value is never negative and never
			// above 65535.
			int i = (buffer[offset + 1] << 8) + buffer[offset];
			
			switch (template_offset)
			{
				case 0:
					return i;
				case 1:
					// Index 0, or any index past the end of the name table, gives an empty string
					// instead of throwing.
					if (i < 1 || i > CreateSupportedReader(m_GlobalService))
					{
						return string.Empty;
					}
					// One-based index: value 1 is the first name in the list.
					return InterruptSupportedReader(m_GlobalService[i - 1]);
				case 2:
					if (i < 1 || i > PublishSupportedReader(m_WrapperService))
					{
						// Index 0 or an index past the end of the note table gives an empty
						// string.
						return string.Empty;
					}
					
					NoteEntry note = m_WrapperService[i - 1];
					string l = (string) FlushSupportedConnection(note);
					// Each note's link field names its continuation note.
					int last = AddSupportedReader(note);
					
					// A link of 0 or 1, or one past the end of the table, ends the chain. Example:
					// note 5 linking to 9, with note 9 linking to 0, gives the text of 5 followed
					// by that of 9.
					while (last > 1 && last <= PublishSupportedReader(m_WrapperService))
					{
						note = m_WrapperService[last - 1];
						l = (string) SortSupportedConnection(l, FlushSupportedConnection(note));
						last = AddSupportedReader(note);
					}
					
					// The joined text is trimmed of whitespace, then any leading carriage return
					// or line feed is stripped.
					return InsertSupportedReader(CountSupportedCreator(l), _StateService);
			}
			
			// Any other template value returns null.
			return null;
		}

		public Paf2Reader()
		{
			// All reading and conversion members are static; the instance constructor only makes
			// the same CalcSupportedReader call as the static one.
			CalcSupportedReader();
			OrderSupportedReader(this);
		}

		internal static void OrderSupportedReader(object instance)
		{
		}

		/// <summary>
		/// The static tables start empty, so the finally block in ImportPaf2 can clear them
		/// even when reading fails early.
		/// </summary>
		static Paf2Reader()
		{
			CalcSupportedReader();
			m_GlobalService = new List<NameEntry>();
			composerService = new List<IndividualEntry>();
			m_WrapperService = new List<NoteEntry>();
			_RequestService = new List<MarriageEntry>();
			m_CandidateService = new List<AddressEntry>();
			m_MethodService = new Dictionary<int, string>();
			// The encoding is ASCII even before the first import sets it again.
			m_QueueService = CustomizeSupportedCreator();
			// A readonly field can only be set here; CreateParameter reads it for every note it
			// resolves.
			_StateService = new char[]{'\r', '\n'};
		}

		internal static object ListSupportedCreator(object item) {
			// The directory part of the given path. It is null for a null or root path, and
			// ImportPaf2 then stops.
			return Path.GetDirectoryName((string) item);
		}

		internal static object DestroySupportedCreator(int info_Y) {
			// Callers cast the result to string and use it as a table file name, separator, tag,
			// status name or comparison value, chosen by the number.
			return CustomerCustomer.DeleteGenericInitializer(info_Y);
		}

		internal static object PopSupportedCreator(object item, object value) {
			// Joins the folder and a table file name. If the second part is a rooted path,
			// Path.Combine returns it unchanged.
			return Path.Combine((string) item, (string) value);
		}

		internal static bool ExcludeSupportedCreator(object item) {
			// ImportPaf2 goes on only when this returns true for every table path.
			return MockServiceFactory.SearchValue(item);
		}

		internal static object CustomizeSupportedCreator() {
			// With ASCII decoding, bytes above 127 become '?'.
			return Encoding.ASCII;
		}

		/// <summary>
		/// This helper and the next four each pass one path to one table reader: names, notes,
		/// addresses, families and individuals, in ImportPaf2's call order.
		/// </summary>
		internal static void ViewSupportedCreator(object item) {
			FindParameter(item);
		}

		internal static void InitSupportedCreator(object item) {
			DeleteParameter(item);
		}

		internal static void FindSupportedCreator(object item) {
			ListParameter(item);
		}

		internal static void UpdateSupportedCreator(object item) {
			TestParameter(item);
		}

		internal static void ValidateSupportedCreator(object item) {
			CompareParameter(item);
		}

		/// <summary>
		/// Starts the conversion steps once all tables are read.
		/// </summary>
		internal static void ReflectSupportedCreator() {
			CalculateParameter();
		}

		/// <summary>
		/// This Clear helper and the next five each take one static table. None of them is null,
		/// because the static constructor creates them and the readers replace them only with new
		/// lists.
		/// </summary>
		internal static void ResetSupportedCreator(object item) {
			((List<NameEntry>) item).Clear();
		}

		internal static void IncludeSupportedCreator(object item) {
			((List<NoteEntry>) item).Clear();
		}

		internal static void QuerySupportedCreator(object item) {
			((List<AddressEntry>) item).Clear();
		}

		internal static void ConnectSupportedCreator(object item) {
			((List<MarriageEntry>) item).Clear();
		}

		internal static void TestSupportedCreator(object item) {
			((List<IndividualEntry>) item).Clear();
		}

		/// <summary>
		/// Clears the position map that links record numbers to Person Ids.
		/// </summary>
		internal static void DisableSupportedCreator(object item) {
			((Dictionary<int, string>) item).Clear();
		}

		internal static bool AwakeSupportedCreator() {
			return true;
		}

		internal static bool MoveSupportedCreator() {
			return false;
		}

		/// <summary>
		/// Address-to-author step.
		/// </summary>
		internal static void CollectSupportedCreator() {
			CollectParameter();
		}

		/// <summary>
		/// Individual-to-person step; it must run before the family step.
		/// </summary>
		internal static void FlushSupportedCreator() {
			ReadParameter();
		}

		/// <summary>
		/// Family step; it needs the position map filled by the individual step.
		/// </summary>
		internal static void SortSupportedCreator() {
			InstantiateParameter();
		}

		internal static void VisitSupportedCreator(object item, bool value) {
			((Author) item).IsPrimary = value;
		}

		/// <summary>
		/// The address name from offset 0.
		/// </summary>
		internal static object GetSupportedCreator(object item)	{
			return ((AddressEntry) item).Name;
		}

		internal static void SearchSupportedCreator(object item, object value) {
			((Author) item).Name = (string) value;
		}

		/// <summary>
		/// The Author's address object, which receives the lines and the phone.
		/// </summary>
		internal static object SetupSupportedCreator(object item) {
			return ((Author) item).FullAddress;
		}

		internal static object ComputeSupportedCreator(object item) {
			return ((AddressEntry) item).InitModel();
		}

		internal static void PushSupportedCreator(object item, object value) {
			((Address) item).Line1 = (string) value;
		}

		internal static object RunSupportedCreator(object item)	{
			return ((AddressEntry) item).ReflectModel();
		}

		internal static void FillSupportedCreator(object item, object value) {
			((Address) item).Line2 = (string) value;
		}

		internal static object PrintSupportedCreator(object item)	{
			return ((AddressEntry) item).CalcModel();
		}

		internal static void SelectSupportedCreator(object item, object value) {
			((Address) item).Line3 = (string) value;
		}

		/// <summary>
		/// The field from offset 164, which becomes the author's phone.
		/// </summary>
		internal static object LogoutSupportedCreator(object item) {
			return ((AddressEntry) item).RestartModel();
		}

		internal static void SetSupportedCreator(object item, object value) {
			((Address) item).Phone = (string) value;
		}

		/// <summary>
		/// Authors are added straight to the connection's collection as each address is read.
		/// </summary>
		internal static object StartSupportedCreator(object item) {
			return ((DataCollection) item).AuthorCollection;
		}

		/// <summary>
		/// Number of individual records; the map capacity is four times this.
		/// </summary>
		internal static int ResolveSupportedCreator(object item) {
			return ((List<IndividualEntry>) item).Count;
		}

		/// <summary>
		/// The Person's Id, recorded in m_MethodService and later used with Find to locate the same
		/// Person.
		/// </summary>
		internal static object NewSupportedCreator(object item) {
			return ((ObjectBase) item).Id;
		}

		internal static void ReadSupportedCreator(object item, object value) {
			((Person) item).Story = (Story) value;
		}

		internal static void MapSupportedCreator(object item, object value) {
			((Person) item).Biology = (Biology) value;
		}

		/// <summary>
		/// The custom identifier text from offset 80.
		/// </summary>
		internal static object ManageSupportedCreator(object item)	{
			return ((IndividualEntry) item).InvokeInstance();
		}

		/// <summary>
		/// Treats null, empty and whitespace-only text the same. It is used for identifiers, place
		/// parts and the temple prefix match.
		/// </summary>
		internal static bool RemoveSupportedCreator(object item) {
			return string.IsNullOrWhiteSpace((string) item);
		}

		internal static void VerifySupportedCreator(object item, object value)	{
			((CustomUniqueId) item).Id = (string) value;
		}

		internal static void LoginSupportedCreator(object item, object value) {
			((CustomUniqueId) item).Type = (string) value;
		}

		internal static object WriteSupportedCreator(object item) {
			return ((Person) item).PrimaryName;
		}

		/// <summary>
		/// Surname text already resolved from the name table.
		/// </summary>
		internal static object CheckSupportedCreator(object item) {
			return ((IndividualEntry) item).Surname;
		}

		internal static void RateSupportedCreator(object item, object value) {
			((Name) item).Surname = (string) value;
		}

		/// <summary>
		/// Given-name part from offset 2; the next two helpers return the parts from offsets 4 and
		/// 6.
		/// </summary>
		internal static object InstantiateSupportedCreator(object item) {
			return ((IndividualEntry) item).UpdateSpecification();
		}

		internal static object ForgotSupportedCreator(object item) {
			return ((IndividualEntry) item).InsertSpecification();
		}

		internal static object CalculateSupportedCreator(object item) {
			return ((IndividualEntry) item).DeleteSpecification();
		}

		/// <summary>
		/// string.Join writes null entries as empty strings, so missing parts still add their
		/// separators.
		/// </summary>
		internal static object InvokeSupportedCreator(object item, object value) {
			return string.Join((string) item, (string[]) value);
		}

		/// <summary>
		/// Trim with no arguments removes only leading and trailing whitespace.
		/// </summary>
		internal static object CountSupportedCreator(object item) {
			return ((string) item).Trim();
		}

		internal static void RegisterSupportedCreator(object item, object value) {
			((Name) item).Names = (string) value;
		}

		/// <summary>
		/// Title text from offset 8, which becomes the name prefix.
		/// </summary>
		internal static object RevertSupportedCreator(object item) {
			return ((IndividualEntry) item).Title;
		}

		internal static void AssetSupportedIdentifier(object item, object value) {
			((Name) item).Prefix = (string) value;
		}

		/// <summary>
		/// The sex character from offset 10.
		/// </summary>
		internal static object PrepareSupportedIdentifier(object item) {
			return ((IndividualEntry) item).DestroySpecification();
		}

		/// <summary>
		/// Ordinal, case-sensitive equality; two nulls count as equal.
		/// </summary>
		internal static bool ChangeSupportedIdentifier(object item, object value) {
			return (string) item == (string) value;
		}

		internal static object DefineSupportedIdentifier(object item) {
			return ((Person) item).Biology;
		}

		internal static void DeleteSupportedIdentifier(object item, Gender res) {
			((Biology) item).Gender = res;
		}

		internal static object PatchSupportedIdentifier(object item) {
			return ((Person) item).Birth;
		}

		/// <summary>
		/// Packed birth date from offset 11.
		/// </summary>
		internal static object StopSupportedIdentifier(object item) {
			return ((IndividualEntry) item).BirthDate;
		}

		/// <summary>
		/// Every fact date in this class goes through InsertParameter.
		/// </summary>
		internal static object ConcatSupportedIdentifier(object item) {
			return InsertParameter(item);
		}

		internal static void PostSupportedIdentifier(object item, object value) {
			((Fact) item).FactDate = (CustomDate) value;
		}

		internal static object CompareSupportedIdentifier(object item)	{
			return ((Fact) item).PlaceDetails;
		}

		/// <summary>
		/// Birth place part from offset 15; the next three helpers return those from offsets 17, 19
		/// and 21.
		/// </summary>
		internal static object CallSupportedIdentifier(object item) {
			return ((IndividualEntry) item).ResetSpecification();
		}

		internal static object CreateSupportedIdentifier(object item) {
			return ((IndividualEntry) item).VisitSpecification();
		}

		internal static object InterruptSupportedIdentifier(object item) {
			return ((IndividualEntry) item).StartSpecification();
		}

		internal static object PublishSupportedIdentifier(object item)	{
			return ((IndividualEntry) item).InvokeSpecification();
		}

		/// <summary>
		/// Removes only the given characters from both ends; other whitespace stays. With new
		/// char[1] the only character removed is NUL.
		/// </summary>
		internal static object AddSupportedIdentifier(object item, object value) {
			return ((string) item).Trim((char[]) value);
		}

		internal static void InsertSupportedIdentifier(object item, object value) {
			((Place) item).Description = (string) value;
		}

		internal static object CalcSupportedIdentifier(object item) {
			return ((Person) item).Death;
		}

		/// <summary>
		/// Packed death date from offset 35.
		/// </summary>
		internal static object OrderSupportedIdentifier(object item) {
			return ((IndividualEntry) item).DeathDate;
		}

		/// <summary>
		/// Death place part from offset 39; the next three helpers return those from offsets 41, 43
		/// and 45.
		/// </summary>
		internal static object CancelSupportedIdentifier(object item) {
			return ((IndividualEntry) item).CalcInstance();
		}

		internal static object CloneSupportedIdentifier(object item) {
			return ((IndividualEntry) item).RestartInstance();
		}

		internal static object EnableSupportedIdentifier(object item) {
			return ((IndividualEntry) item).NewInstance();
		}

		internal static object RestartSupportedIdentifier(object item) {
			return ((IndividualEntry) item).DefineInstance();
		}

		/// <summary>
		/// Packed date from offset 47, used for the second extra fact and the living test.
		/// </summary>
		internal static object AwakeSupportedIdentifier(object item) {
			return ((IndividualEntry) item).ExcludeInstance();
		}

		/// <summary>
		/// Place part from offset 51; the next three helpers return those from offsets 53, 55 and
		/// 57.
		/// </summary>
		internal static object MoveSupportedIdentifier(object item)	{
			return ((IndividualEntry) item).ManageInstance();
		}

		internal static object ListSupportedIdentifier(object item) {
			return ((IndividualEntry) item).VerifyInstance();
		}

		internal static object DestroySupportedIdentifier(object item)	{
			return ((IndividualEntry) item).RemoveInstance();
		}

		internal static object PopSupportedIdentifier(object item) {
			return ((IndividualEntry) item).CollectInstance();
		}

		internal static void ExcludeSupportedIdentifier(object item, bool value) {
			((Person) item).IsLiving = value;
		}

		/// <summary>
		/// Packed date from offset 23, used for the first extra fact.
		/// </summary>
		internal static object CustomizeSupportedIdentifier(object item) {
			return ((IndividualEntry) item).RateSpecification();
		}

		/// <summary>
		/// Place part from offset 27; the next three helpers return those from offsets 29, 31 and
		/// 33.
		/// </summary>
		internal static object ViewSupportedIdentifier(object item) {
			return ((IndividualEntry) item).CloneSpecification();
		}
		
		internal static object InitSupportedIdentifier(object item) {
			return ((IndividualEntry) item).ComputeSpecification();
		}

		internal static object FindSupportedIdentifier(object item) {
			return ((IndividualEntry) item).SetupInstance();
		}

		internal static object UpdateSupportedIdentifier(object item) {
			return ((IndividualEntry) item).AwakeInstance();
		}

		internal static void ValidateSupportedIdentifier(object item, FactType last)	{
			((Fact) item).FactType = last;
		}

		internal static void ReflectSupportedIdentifier(object item, object value)	{
			((Fact) item).Tag = (string) value;
		}

		internal static void ResetSupportedIdentifier(object item, bool isvalue) {
			((Fact) item).IsPrimary = isvalue;
		}

		internal static object IncludeSupportedIdentifier(object item) {
			return ((Person) item).Facts;
		}

		/// <summary>
		/// Endowment date from offset 64.
		/// </summary>
		internal static object QuerySupportedIdentifier(object item) {
			return ((IndividualEntry) item).LogoutInstance();
		}

		/// <summary>
		/// Endowment temple text from offset 67.
		/// </summary>
		internal static object ConnectSupportedIdentifier(object item) {
			return ((IndividualEntry) item).AssetInstance();
		}

		internal static void TestSupportedIdentifier(object item, LDSTempleCode first)	{
			((LDSFact) item).TempleCode = first;
		}

		/// <summary>
		/// The month field. It serves both the data-present test and the LDS status lookup.
		/// </summary>
		internal static int DisableSupportedIdentifier(object item) {
			return ((DateEntry) item).Month;
		}

		/// <summary>
		/// The boxed status value only picks the enum type of the result.
		/// </summary>
		internal static Enum CollectSupportedIdentifier(int sum_def, object item) {
			return IncludeParameter(sum_def, item);
		}

		internal static void FlushSupportedIdentifier(object item, LDSEndowmentDateStatus param) {
			((LDSEndowmentFact) item).EndowmentDateStatus = param;
		}

		internal static object SortSupportedIdentifier(object item) {
			return ((Person) item).LDSFacts;
		}

		/// <summary>
		/// Baptism date from offset 59.
		/// </summary>
		internal static object VisitSupportedIdentifier(object item)	{
			return ((IndividualEntry) item).InterruptInstance();
		}

		/// <summary>
		/// Baptism temple text from offset 62.
		/// </summary>
		internal static object GetSupportedIdentifier(object item) {
			return ((IndividualEntry) item).UpdateInstance();
		}

		internal static void SearchSupportedIdentifier(object item, LDSBaptismDateStatus key)	{
			((LDSBaptismFact) item).BaptismDateStatus = key;
		}

		/// <summary>
		/// Child sealing date from offset 69.
		/// </summary>
		internal static object SetupSupportedIdentifier(object item) {
			return ((IndividualEntry) item).InsertInstance();
		}

		/// <summary>
		/// Child sealing temple text from offset 72.
		/// </summary>
		internal static object ComputeSupportedIdentifier(object item) {
			return ((IndividualEntry) item).DeleteInstance();
		}

		internal static void PushSupportedIdentifier(object item, LDSChildSealingDateStatus value) {
			((LDSChildSealingFact) item).ChildSealingDateStatus = value;
		}

		internal static object RunSupportedIdentifier(object item) {
			return ((Person) item).Story;
		}

		/// <summary>
		/// Joined note text from offset 90.
		/// </summary>
		internal static object FillSupportedIdentifier(object item) {
			return ((IndividualEntry) item).RateInstance();
		}

		internal static void PrintSupportedIdentifier(object item, object value) {
			((Story) item).ImportText = (string) value;
		}

		internal static object SelectSupportedIdentifier(object item) {
			return ((DataCollection) item).FamilyProperties;
		}

		/// <summary>
		/// ReadParameter passes the first mapped Person Id here, or null when there were no
		/// individuals.
		/// </summary>
		internal static void LogoutSupportedIdentifier(object item, object value) {
			((FamilyProperties) item).HomePersonId = (string) value;
		}

		internal static object SetSupportedIdentifier(object item)	{
			return ((FamilyProperties) item).HomePersonId;
		}

		internal static void StartSupportedIdentifier(object item, object value) {
			((FamilyProperties) item).CurrentPersonId = (string) value;
		}

		/// <summary>
		/// Family offset 0: the father's one-based individual number.
		/// </summary>
		internal static int ResolveSupportedIdentifier(object item) {
			return ((MarriageEntry) item).CloneSerializer();
		}

		/// <summary>
		/// Family offset 2: the mother's one-based individual number.
		/// </summary>
		internal static int NewSupportedIdentifier(object item) {
			return ((MarriageEntry) item).ComputeSerializer();
		}

		/// <summary>
		/// Family event date from offset 6.
		/// </summary>
		internal static object ReadSupportedIdentifier(object item) {
			return ((MarriageEntry) item).AwakeSpecification();
		}

		/// <summary>
		/// Family place part from offset 10; the next three helpers return those from offsets 12,
		/// 14 and 16.
		/// </summary>
		internal static object MapSupportedIdentifier(object item) {
			return ((MarriageEntry) item).PostSpecification();
		}

		internal static object ManageSupportedIdentifier(object item) {
			return ((MarriageEntry) item).ResolveSpecification();
		}

		internal static object RemoveSupportedIdentifier(object item) {
			return ((MarriageEntry) item).AddSpecification();
		}

		internal static object VerifySupportedIdentifier(object item) {
			return ((MarriageEntry) item).MoveSpecification();
		}

		/// <summary>
		/// Spouse sealing date from offset 18.
		/// </summary>
		internal static object LoginSupportedIdentifier(object item) {
			return ((MarriageEntry) item).RegisterSpecification();
		}

		/// <summary>
		/// Sealing temple text from offset 21.
		/// </summary>
		internal static object WriteSupportedIdentifier(object item) {
			return ((MarriageEntry) item).SearchSpecification();
		}

		internal static LDSTempleCode CheckSupportedIdentifier(object item) {
			return PushParameter(item);
		}

		internal static void RateSupportedIdentifier(object item, LDSSpouseSealingDateStatus value) {
			((LDSSpouseSealingFact) item).SpouseSealingDateStatus = value;
		}

		/// <summary>
		/// Set to true only when a placeholder parent was created for this family.
		/// </summary>
		internal static void InstantiateSupportedIdentifier(object item, bool writespec) {
			((MarriageEntry) item).InstantiateSpecification(writespec);
		}

		/// <summary>
		/// True makes the spouse modifier Former, unless the divorce value overrides it.
		/// </summary>
		internal static bool ForgotSupportedIdentifier(object item) {
			return ((MarriageEntry) item).ReadSpecification();
		}

		/// <summary>
		/// The one-character field from offset 27, compared with the divorce value.
		/// </summary>
		internal static object CalculateSupportedIdentifier(object item) {
			return ((MarriageEntry) item).CancelSpecification();
		}

		/// <summary>
		/// Family offset 4: the first child's number, where the chain starts.
		/// </summary>
		internal static int InvokeSupportedIdentifier(object item)	{
			return ((MarriageEntry) item).SetupSpecification();
		}

		/// <summary>
		/// Individual offset 74: the next child's number, or 0 at the end of the chain.
		/// </summary>
		internal static int CountSupportedIdentifier(object item) {
			return ((IndividualEntry) item).ResetInstance();
		}

		internal static void RegisterSupportedIdentifier(object item, object value, ParentChildModifier filter) {
			CheckParameter(item, value, filter);
		}

		/// <summary>
		/// The 12-bit year, 0 when absent.
		/// </summary>
		internal static int RevertSupportedIdentifier(object item)	{
			return ((DateEntry) item).Year;
		}

		/// <summary>
		/// Invariant upper-casing, so the result does not depend on the current culture.
		/// </summary>
		internal static object AssetSupportedConnection(object item) {
			return ((string) item).ToUpperInvariant();
		}
		
		internal static int PrepareSupportedConnection(object item) {
			return ((string) item).Length;
		}

		/// <summary>
		/// The 5-bit day, 0 when absent.
		/// </summary>
		internal static int ChangeSupportedConnection(object item)	{
			return ((DateEntry) item).Day;
		}

		internal static void DefineSupportedConnection(object item, int v_start) {
			((CustomDate) item).StartMonth = v_start;
		}

		/// <summary>
		/// The two descriptor bits, 0 to 3.
		/// </summary>
		internal static int DeleteSupportedConnection(object item)	{
			return ((DateEntry) item).InvokeSerializer();
		}
		
		internal static void PatchSupportedConnection(object item, DateDescriptor param) {
			((CustomDate) item).DateDescriptor = param;
		}
		
		/// <summary>
		/// The year span, nonzero only for 4-byte dates.
		/// </summary>
		internal static int StopSupportedConnection(object item) {
			return ((DateEntry) item).RateSerializer();
		}

		internal static object ConcatSupportedConnection(object item) {
			return GedcomDateFormatter.Write(item);
		}
		
		internal static object PostSupportedConnection(object first, object second, object third) {
			return string.Concat(first, second, third);
		}

		internal static void CompareSupportedConnection(object item, object value)	{
			((CustomDate) item).Text = (string) value;
		}

		/// <summary>
		/// The UI culture used when title-casing the range text.
		/// </summary>
		internal static object CallSupportedConnection() {
			return LocalizationManager.CurrentUICulture;
		}
		
		internal static object CreateSupportedConnection(object item) {
			return ((System.Globalization.CultureInfo) item).TextInfo;
		}
		
		internal static object InterruptSupportedConnection(object item)	{
			return ((CustomDate) item).Text;
		}
		
		internal static object PublishSupportedConnection(object item)	{
			return ((string) item).ToLowerInvariant();
		}
		
		/// <summary>
		/// TextInfo.ToTitleCase capitalises the first letter of each word but leaves words written
		/// wholly in capitals as they are; lower-casing first is what makes every word come out the
		/// same way.
		/// </summary>
		internal static object AddSupportedConnection(object item, object value) {
			return ((System.Globalization.TextInfo) item).ToTitleCase((string) value);
		}

		/// <summary>
		/// Moves past the leading block of each table before the read loop starts.
		/// </summary>
		internal static long InsertSupportedConnection(object stream, long offset, SeekOrigin origin) {
			return ((Stream) stream).Seek(offset, origin);
		}

		internal static long CalcSupportedConnection(object item) {
			return ((Stream) item).Length;
		}

		/// <summary>
		/// ReadBytes returns fewer bytes than count only at the end of the stream.
		/// </summary>
		internal static object OrderSupportedConnection(object item, int count) {
			return ((BinaryReader) item).ReadBytes(count);
		}

		internal static void CancelSupportedConnection(object item, int def) {
			((MarriageEntry) item).DisableSerializer(def);
		}

		internal static void CloneSupportedConnection(object item, int index) {
			((MarriageEntry) item).RevertSerializer(index);
		}

		internal static void EnableSupportedConnection(object item, int firstsize) {
			((MarriageEntry) item).SetSpecification(firstsize);
		}

		internal static void RestartSupportedConnection(object item, object value) {
			((MarriageEntry) item).RunSpecification((DateEntry) value);
		}

		internal static void AwakeSupportedConnection(object item, object value) {
			((MarriageEntry) item).PopSpecification((string) value);
		}

		internal static void MoveSupportedConnection(object item, object value) {
			((MarriageEntry) item).ConnectSpecification((string) value);
		}

		internal static void ListSupportedConnection(object item, object value) {
			((MarriageEntry) item).PrintSpecification((string) value);
		}

		internal static void DestroySupportedConnection(object item, object value) {
			((MarriageEntry) item).PrepareSpecification((string) value);
		}

		internal static void PopSupportedConnection(object item, object value) {
			((MarriageEntry) item).PublishSpecification((DateEntry) value);
		}

		internal static void ExcludeSupportedConnection(object item, object value) {
			((MarriageEntry) item).SortSpecification((string) value);
		}

		internal static void CustomizeSupportedConnection(object item, int instance) {
			((MarriageEntry) item).CustomizeSpecification(instance);
		}

		internal static void ViewSupportedConnection(object item, int column_key) {
			((MarriageEntry) item).FillSpecification(column_key);
		}

		/// <summary>
		/// Decodes a fixed-width field of count bytes starting at index.
		/// </summary>
		internal static object InitSupportedConnection(object encoding, object bytes, int index, int count) {
			return ((Encoding) encoding).GetString((byte[]) bytes, index, count);
		}

		internal static void FindSupportedConnection(object item, object value) {
			((MarriageEntry) item).CalculateSpecification((string) value);
		}
		
		/// <summary>
		/// The current position, compared with the length to end each read loop.
		/// </summary>
		internal static long UpdateSupportedConnection(object item) {
			return ((Stream) item).Position;
		}
		
		/// <summary>
		/// Disposes the file stream, which releases the file.
		/// </summary>
		internal static void ValidateSupportedConnection(object item) {
			((IDisposable) item).Dispose();
		}

		internal static void ReflectSupportedConnection(object item, object value) {
			((AddressEntry) item).Name = (string) value;
		}

		internal static void ResetSupportedConnection(object item, object value) {
			((AddressEntry) item).AwakeModel((string) value);
		}

		internal static void IncludeSupportedConnection(object item, object value) {	
			((AddressEntry) item).PostModel((string) value);
		}

		internal static void QuerySupportedConnection(object item, object value) {
			((AddressEntry) item).ResolveModel((string) value);
		}

		internal static void ConnectSupportedConnection(object item, object value)	{
			((AddressEntry) item).AddModel((string) value);
		}

		internal static void TestSupportedConnection(object item, object value) {
			((AddressEntry) item).MoveModel((string) value);
		}
		
		internal static void DisableSupportedConnection(object item, object value) {
			((AddressEntry) item).RegisterModel((string) value);
		}

		/// <summary>
		/// The note link, taken from offset 0 of the note record.
		/// </summary>
		internal static void CollectSupportedConnection(object item, int ID_asset) {
			((NoteEntry) item).DisableInstance(ID_asset);
		}

		internal static object FlushSupportedConnection(object item) {	
			return ((NoteEntry) item).ComputeInstance();
		}

		/// <summary>
		/// string.Concat writes null as empty, so a note whose text was never set can still be
		/// appended to.
		/// </summary>
		internal static object SortSupportedConnection(object item, object value) {
			return string.Concat((string) item, (string) value);
		}

		internal static void VisitSupportedConnection(object item, object value) {
			((NoteEntry) item).RevertInstance((string) value);
		}

		/// <summary>
		/// Decodes one byte as one ASCII character.
		/// </summary>
		internal static object GetSupportedConnection(object item, object value) {
			return ((Encoding) item).GetString((byte[]) value);
		}

		/// <summary>
		/// Name record offset 0.
		/// </summary>
		internal static void SearchSupportedConnection(object item, int instance_high) {
			((NameEntry) item).ViewSerializer(instance_high);
		}

		/// <summary>
		/// Name record offset 19.
		/// </summary>
		internal static void SetupSupportedConnection(object item, int asset_amount) {
			((NameEntry) item).StopSerializer(asset_amount);
		}

		internal static void ComputeSupportedConnection(object item, object value) {
			((NameEntry) item).Name = (string) value;
		}

		internal static void PushSupportedConnection(object item, object value) {
			((IndividualEntry) item).Surname = (string) value;
		}

		internal static void RunSupportedConnection(object item, object value) {	
			((IndividualEntry) item).CallSpecification((string) value);
		}

		internal static void FillSupportedConnection(object item, object value) {
			((IndividualEntry) item).TestSpecification((string) value);
		}

		internal static void PrintSupportedConnection(object item, object value) {
			((IndividualEntry) item).FindSpecification((string) value);
		}

		internal static void SelectSupportedConnection(object item, object value) {
			((IndividualEntry) item).Title = (string) value;
		}

		internal static void LogoutSupportedConnection(object item, object value) {
			((IndividualEntry) item).ViewSpecification((string) value);
		}

		internal static void SetSupportedConnection(object item, object value)	{
			((IndividualEntry) item).BirthDate = (DateEntry) value;
		}

		internal static void StartSupportedConnection(object item, object value) {
			((IndividualEntry) item).LoginSpecification((string) value);
		}

		internal static void ResolveSupportedConnection(object item, object value) {
			((IndividualEntry) item).ValidateSpecification((string) value);
		}

		internal static void NewSupportedConnection(object item, object value) {
			((IndividualEntry) item).QuerySpecification((string) value);
		}

		internal static void ReadSupportedConnection(object item, object value) {
			((IndividualEntry) item).WriteSpecification((string) value);
		}

		internal static void MapSupportedConnection(object item, object value) {
			((IndividualEntry) item).MapSpecification((DateEntry) value);
		}

		internal static void ManageSupportedConnection(object item, object value) {
			((IndividualEntry) item).DisableSpecification((string) value);
		}

		internal static void RemoveSupportedConnection(object item, object value) {
			((IndividualEntry) item).RevertSpecification((string) value);
		}

		internal static void VerifySupportedConnection(object item, object value) {
			((IndividualEntry) item).SetInstance((string) value);
		}

		internal static void LoginSupportedConnection(object item, object value) {
			((IndividualEntry) item).RunInstance((string) value);
		}

		internal static void WriteSupportedConnection(object item, object value) {
			((IndividualEntry) item).DeathDate = (DateEntry) value;
		}

		internal static void CheckSupportedConnection(object item, object value) {
			((IndividualEntry) item).ResolveInstance((string) value);
		}

		internal static void RateSupportedConnection(object item, object value) {
			((IndividualEntry) item).AddInstance((string) value);
		}

		internal static void InstantiateSupportedConnection(object item, object value)	{
			((IndividualEntry) item).MoveInstance((string) value);
		}
		
		internal static void ForgotSupportedConnection(object item, object value) {
			((IndividualEntry) item).RegisterInstance((string) value);
		}

		internal static void CalculateSupportedConnection(object item, object value)	{
			((IndividualEntry) item).SearchInstance((DateEntry) value);
		}

		internal static void InvokeSupportedConnection(object item, object value) {
			((IndividualEntry) item).GetInstance((string) value);
		}

		internal static void CountSupportedConnection(object item, object value) {
			((IndividualEntry) item).FlushInstance((string) value);
		}

		internal static void RegisterSupportedConnection(object item, object value) {
			((IndividualEntry) item).CancelInstance((string) value);
		}

		internal static void RevertSupportedConnection(object item, object value) {
			((IndividualEntry) item).ReadInstance((string) value);
		}

		internal static void AssetSupportedReader(object item, object value)	{
			((IndividualEntry) item).CheckInstance((DateEntry) value);
		}
		
		internal static void PrepareSupportedReader(object item, object value) {
			((IndividualEntry) item).CallInstance((string) value);
		}
		
		internal static void ChangeSupportedReader(object item, object value)	{
			((IndividualEntry) item).DestroyInstance((DateEntry) value);
		}

		internal static void DefineSupportedReader(object item, object value) {
			((IndividualEntry) item).SelectInstance((string) value);
		}
		
		internal static void DeleteSupportedReader(object item, object value) {
			((IndividualEntry) item).TestInstance((DateEntry) value);
		}

		internal static void PatchSupportedReader(object item, object value) {
			((IndividualEntry) item).FindInstance((string) value);
		}

		internal static void StopSupportedReader(object item, int minident) {
			((IndividualEntry) item).LoginInstance(minident);
		}

		internal static void ConcatSupportedReader(object item, int minsetup) {
			((IndividualEntry) item).ValidateInstance(minsetup);
		}
		
		internal static void PostSupportedReader(object item, int indexOf_first) {
			((IndividualEntry) item).QueryInstance(indexOf_first);
		}

		internal static void CompareSupportedReader(object item, object value) {	
			((IndividualEntry) item).WriteInstance((string) value);
		}

		internal static void CallSupportedReader(object item, object value) {
			((IndividualEntry) item).MapInstance((string) value);
		}

		/// <summary>
		/// Upper bound for one-based name indices.
		/// </summary>
		internal static int CreateSupportedReader(object item) {
			return ((List<NameEntry>) item).Count;
		}

		internal static object InterruptSupportedReader(object item) {
			return ((NameEntry) item).Name;
		}

		/// <summary>
		/// Upper bound for note numbers and note links.
		/// </summary>
		internal static int PublishSupportedReader(object item) {
			return ((List<NoteEntry>) item).Count;
		}
		
		/// <summary>
		/// The note's link to its continuation note.
		/// </summary>
		internal static int AddSupportedReader(object item) {
			return ((NoteEntry) item).CloneInstance();
		}

		/// <summary>
		/// Strips only leading carriage returns and line feeds; trailing ones are left for the
		/// caller's trim.
		/// </summary>
		internal static object InsertSupportedReader(object item, object value) {	
			return ((string) item).TrimStart((char[]) value);
		}

		internal static void CalcSupportedReader() {
			Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
		}

		private partial class NameEntry {
			/// <summary>
			/// A name record holds two 16-bit values, from offsets 0 and 19, and the decoded name
			/// text. Each field is read and written through one accessor pair.
			/// </summary>
			private int regDispatcher;
			private int _ReaderDispatcher;
			private string _MerchantDispatcher;
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public int DestroySerializer()
			{
				return regDispatcher;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public void ViewSerializer(int instance_high) {
				regDispatcher = instance_high;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public int SelectSerializer()
			{
				return _ReaderDispatcher;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public void StopSerializer(int asset_amount) {
				_ReaderDispatcher = asset_amount;
			}
			
			public string Name {

				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				get {
					return _MerchantDispatcher;
				}
				
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				set {
					_MerchantDispatcher = value;
				}
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public NameEntry()	{
				CancelFailureObserver();
				CloneFailureObserver(this);
			}

			internal static void CloneFailureObserver(object instance)
			{
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static bool CalcFailureObserver() {
				return true;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static bool OrderFailureObserver() {
				return false;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static void CancelFailureObserver() {
				Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
			}
		}
		
		private partial class DateEntry {
			/// <summary>
			/// Holds an unpacked date filled by LogoutParameter: year, month, day, a two-bit
			/// descriptor and a year span. The month can exceed 12, where it carries an LDS status
			/// code.
			/// </summary>
			private int _RuleDispatcher;
			private int m_IndexerDispatcher;
			private int reponseDispatcher;
			/// <summary>
			/// The descriptor, 0 to 3; InsertParameter maps 0, 1 and 3.
			/// </summary>
			private int m_ParserDispatcher;
			/// <summary>
			/// The year span. It is always set to 0 first and replaced by the fourth byte only for
			/// 4-byte dates.
			/// </summary>
			private int m_MapperDispatcher;

			/// <summary>
			/// The 12-bit year; 0 means no year.
			/// </summary>
			public int Year {

				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				get {
					return _RuleDispatcher;
				}
				
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				set {
					_RuleDispatcher = value;
				}
			}
			
			/// <summary>
			/// The 5-bit month, 0 to 31; values 13 and above are status codes.
			/// </summary>
			public int Month {

				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				get {
					return m_IndexerDispatcher;
				}
				
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				set {
					m_IndexerDispatcher = value;
				}
			}

			/// <summary>
			/// The 5-bit day, 0 to 31; 0 means no day.
			/// </summary>
			public int Day {

				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				get {
					return reponseDispatcher;
				}

				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				set {
					reponseDispatcher = value;
				}
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public int InvokeSerializer()
			{
				return m_ParserDispatcher;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			internal void WriteSerializer(int end_res) {
				m_ParserDispatcher = end_res;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public int RateSerializer()
			{
				return m_MapperDispatcher;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public void MapSerializer(int spec_amount) {
				m_MapperDispatcher = spec_amount;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public DateEntry()	{
				AwakeFailureObserver();
				MoveFailureObserver(this);
			}

			internal static void MoveFailureObserver(object instance)
			{
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static bool EnableFailureObserver() {
				return true;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static bool RestartFailureObserver() {
				return false;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static void AwakeFailureObserver() {
				Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
			}
		}
		
		private partial class MarriageEntry {
			/// <summary>
			/// A family record, with one field per record field. The father's number from offset 0.
			/// </summary>
			private int tagDispatcher;
			/// <summary>
			/// The mother's number from offset 2.
			/// </summary>
			private int m_ContextDispatcher;
			/// <summary>
			/// The first child's number from offset 4.
			/// </summary>
			private int _ContainerDispatcher;
			/// <summary>
			/// The family event date from offset 6.
			/// </summary>
			private DateEntry _ExporterDispatcher;
			/// <summary>
			/// The family place parts from offsets 10, 12, 14 and 16 are held in this field and the
			/// next three.
			/// </summary>
			private string m_PageDispatcher;
			private string m_AttrDispatcher;
			private string callbackDispatcher;
			private string _InterpreterDispatcher;
			/// <summary>
			/// The spouse sealing date from offset 18.
			/// </summary>
			private DateEntry _InfoDispatcher;
			/// <summary>
			/// The sealing temple text from offset 21.
			/// </summary>
			private string m_IdentifierDispatcher;
			/// <summary>
			/// The plain numbers from offsets 23 and 25 are held in this field and the next one.
			/// </summary>
			private int m_ServerDispatcher;
			private int databaseDispatcher;
			/// <summary>
			/// The one-character field from offset 27, checked for the divorce value.
			/// </summary>
			private string advisorDispatcher;
			/// <summary>
			/// False until InstantiateParameter creates a placeholder parent for this family.
			/// </summary>
			private bool _MockDispatcher;

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public int CloneSerializer()
			{
				return tagDispatcher;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public void DisableSerializer(int def) {
				tagDispatcher = def;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public int ComputeSerializer()
			{
				return m_ContextDispatcher;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public void RevertSerializer(int index) {
				m_ContextDispatcher = index;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public int SetupSpecification()
			{
				return _ContainerDispatcher;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public void SetSpecification(int firstsize) {
				_ContainerDispatcher = firstsize;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public DateEntry AwakeSpecification()
			{
				return _ExporterDispatcher;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public void RunSpecification(DateEntry config) {
				_ExporterDispatcher = config;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public string PostSpecification()
			{
				return m_PageDispatcher;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public void PopSpecification(string setup) {
				m_PageDispatcher = setup;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public string ResolveSpecification()
			{
				return m_AttrDispatcher;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public void ConnectSpecification(string setup) {
				m_AttrDispatcher = setup;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public string AddSpecification()
			{
				return callbackDispatcher;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public void PrintSpecification(string setup) {
				callbackDispatcher = setup;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public string MoveSpecification()
			{
				return _InterpreterDispatcher;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public void PrepareSpecification(string info) {
				_InterpreterDispatcher = info;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public DateEntry RegisterSpecification()
			{
				return _InfoDispatcher;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public void PublishSpecification(DateEntry key) {
				_InfoDispatcher = key;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public string SearchSpecification()
			{
				return m_IdentifierDispatcher;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public void SortSpecification(string def) {
				m_IdentifierDispatcher = def;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public int GetSpecification()
			{
				return m_ServerDispatcher;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public void CustomizeSpecification(int instance) {
				m_ServerDispatcher = instance;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public int FlushSpecification()
			{
				return databaseDispatcher;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public void FillSpecification(int column_key) {
				databaseDispatcher = column_key;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public string CancelSpecification()
			{
				return advisorDispatcher;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public void CalculateSpecification(string info) {
				advisorDispatcher = info;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public bool ReadSpecification()
			{
				return _MockDispatcher;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			internal void InstantiateSpecification(bool writespec) {
				_MockDispatcher = writespec;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public MarriageEntry() {
				PopFailureObserver();
				ExcludeFailureObserver(this);
			}

			internal static void ExcludeFailureObserver(object instance)
			{
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static bool ListFailureObserver()
			{
				return true;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static bool DestroyFailureObserver()
			{
				return false;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static void PopFailureObserver() {
				Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
			}
		}
		
		private partial class IndividualEntry {
			/// <summary>
			/// An individual record, with name indices already turned into text and packed dates
			/// already unpacked. This field is the surname from offset 0.
			/// </summary>
			private string _ConfigDispatcher;
			private string m_BaseDispatcher;
			private string refDispatcher;
			private string m_FacadeDispatcher;
			private string m_ProductDispatcher;
			private string m_ManagerDispatcher;
			/// <summary>
			/// The birth date from offset 11.
			/// </summary>
			private DateEntry m_WatcherDispatcher;
			private string _ValDispatcher;
			private string _TokenDispatcher;
			private string _StatusDispatcher;
			private string m_WorkerDispatcher;
			/// <summary>
			/// The date from offset 23, used for the first extra individual fact.
			/// </summary>
			private DateEntry mappingDispatcher;
			private string serializerDispatcher;
			private string specificationDispatcher;
			private string instanceDispatcher;
			private string m_ModelDispatcher;
			/// <summary>
			/// The death date from offset 35.
			/// </summary>
			private DateEntry _GlobalDispatcher;
			private string composerDispatcher;
			private string _WrapperDispatcher;
			private string _RequestDispatcher;
			private string _CandidateDispatcher;
			/// <summary>
			/// The date from offset 47, used for the second extra fact and the living test.
			/// </summary>
			private DateEntry m_MethodDispatcher;
			private string _UtilsDispatcher;
			private string _QueueDispatcher;
			private string m_StateDispatcher;
			private string paramsDispatcher;
			/// <summary>
			/// The baptism date from offset 59.
			/// </summary>
			private DateEntry _ConfigurationDispatcher;
			private string visitorDispatcher;
			/// <summary>
			/// The child sealing date from offset 69.
			/// </summary>
			private DateEntry propertyDispatcher;
			private string m_MessageDispatcher;
			/// <summary>
			/// The endowment date from offset 64.
			/// </summary>
			private DateEntry m_ConsumerDispatcher;
			private string _ClassDispatcher;
			/// <summary>
			/// The next child's number from offset 74, where 0 ends a family's child chain.
			/// </summary>
			private int _ResolverDispatcher;
			private int m_DescriptorDispatcher;
			private int roleDispatcher;
			/// <summary>
			/// The custom identifier text from offset 80.
			/// </summary>
			private string _TestsDispatcher;
			/// <summary>
			/// The joined note text from offset 90.
			/// </summary>
			private string _ExceptionDispatcher;

			public string Surname {
				
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				get {
					return _ConfigDispatcher;
				}

				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				set {
					_ConfigDispatcher = value;
				}
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public string UpdateSpecification()
			{
				return m_BaseDispatcher;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public void CallSpecification(string task) {
				m_BaseDispatcher = task;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public string InsertSpecification()
			{
				return refDispatcher;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public void TestSpecification(string init) {
				refDispatcher = init;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public string DeleteSpecification()
			{
				return m_FacadeDispatcher;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public void FindSpecification(string key) {
				m_FacadeDispatcher = key;
			}

			public string Title {

				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				get {
					return m_ProductDispatcher;
				}

				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				set {
					m_ProductDispatcher = value;
				}
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public string DestroySpecification()
			{
				return m_ManagerDispatcher;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public void ViewSpecification(string def) {
				m_ManagerDispatcher = def;
			}

			public DateEntry BirthDate {

				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				get {
					return m_WatcherDispatcher;
				}
				
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				set {
					m_WatcherDispatcher = value;
				}
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public string ResetSpecification()
			{
				return _ValDispatcher;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public void LoginSpecification(string reference) {
				_ValDispatcher = reference;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public string VisitSpecification()
			{
				return _TokenDispatcher;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public void ValidateSpecification(string res) {
				_TokenDispatcher = res;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public string StartSpecification()
			{
				return _StatusDispatcher;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public void QuerySpecification(string instance) {
				_StatusDispatcher = instance;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public string InvokeSpecification()
			{
				return m_WorkerDispatcher;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public void WriteSpecification(string ident) {
				m_WorkerDispatcher = ident;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public DateEntry RateSpecification()
			{
				return mappingDispatcher;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public void MapSpecification(DateEntry param) {
				mappingDispatcher = param;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public string CloneSpecification()
			{
				return serializerDispatcher;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public void DisableSpecification(string param) {
				serializerDispatcher = param;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public string ComputeSpecification()
			{
				return specificationDispatcher;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public void RevertSpecification(string res) {
				specificationDispatcher = res;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public string SetupInstance()
			{
				return instanceDispatcher;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public void SetInstance(string instance) {
				instanceDispatcher = instance;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public string AwakeInstance()
			{
				return m_ModelDispatcher;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public void RunInstance(string def) {
				m_ModelDispatcher = def;
			}

			public DateEntry DeathDate {

				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				get {
					return _GlobalDispatcher;
				}
				
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				set {
					_GlobalDispatcher = value;
				}
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public string CalcInstance()
			{
				return composerDispatcher;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public void ResolveInstance(string item) {
				composerDispatcher = item;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public string RestartInstance()
			{
				return _WrapperDispatcher;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public void AddInstance(string instance) {
				_WrapperDispatcher = instance;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public string NewInstance()
			{
				return _RequestDispatcher;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public void MoveInstance(string value) {
				_RequestDispatcher = value;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public string DefineInstance()
			{
				return _CandidateDispatcher;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public void RegisterInstance(string first) {
				_CandidateDispatcher = first;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public DateEntry ExcludeInstance()
			{
				return m_MethodDispatcher;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public void SearchInstance(DateEntry res) {
				m_MethodDispatcher = res;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public string ManageInstance()
			{
				return _UtilsDispatcher;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public void GetInstance(string param) {
				_UtilsDispatcher = param;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public string VerifyInstance()
			{
				return _QueueDispatcher;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public void FlushInstance(string instance) {
				_QueueDispatcher = instance;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public string RemoveInstance()
			{
				return m_StateDispatcher;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public void CancelInstance(string item) {
				m_StateDispatcher = item;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public string CollectInstance()
			{
				return paramsDispatcher;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public void ReadInstance(string info) {
				paramsDispatcher = info;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public DateEntry InterruptInstance()
			{
				return _ConfigurationDispatcher;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public void CheckInstance(DateEntry task) {
				_ConfigurationDispatcher = task;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public string UpdateInstance()
			{
				return visitorDispatcher;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public void CallInstance(string key) {
				visitorDispatcher = key;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public DateEntry InsertInstance()
			{
				return propertyDispatcher;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public void TestInstance(DateEntry setup) {
				propertyDispatcher = setup;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public string DeleteInstance()
			{
				return m_MessageDispatcher;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public void FindInstance(string ident) {
				m_MessageDispatcher = ident;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public DateEntry LogoutInstance()
			{
				return m_ConsumerDispatcher;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public void DestroyInstance(DateEntry spec) {
				m_ConsumerDispatcher = spec;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public string AssetInstance()
			{
				return _ClassDispatcher;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public void SelectInstance(string spec) {
				_ClassDispatcher = spec;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public int ResetInstance()
			{
				return _ResolverDispatcher;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public void LoginInstance(int minident) {
				_ResolverDispatcher = minident;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public int VisitInstance()
			{
				return m_DescriptorDispatcher;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public void ValidateInstance(int minsetup) {
				m_DescriptorDispatcher = minsetup;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public int StartInstance()
			{
				return roleDispatcher;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public void QueryInstance(int indexOf_first) {
				roleDispatcher = indexOf_first;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public string InvokeInstance()
			{
				return _TestsDispatcher;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public void WriteInstance(string value) {
				_TestsDispatcher = value;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public string RateInstance()
			{
				return _ExceptionDispatcher;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public void MapInstance(string ident) {
				_ExceptionDispatcher = ident;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public IndividualEntry()
			{
				InitFailureObserver();
				FindFailureObserver(this);
			}

			internal static void FindFailureObserver(object instance)
			{
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static bool CustomizeFailureObserver() {
				return true;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static bool ViewFailureObserver() {
				return false;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static void InitFailureObserver() {
				Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
			}
		}
		
		private partial class NoteEntry {
			/// <summary>
			/// A note record. The link from offset 0 names the continuation note; 0 or 1 ends the
			/// chain.
			/// </summary>
			private int _RepositoryDispatcher;
			/// <summary>
			/// The note text, built one decoded byte at a time.
			/// </summary>
			private string _ObjectDispatcher;

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public int CloneInstance()
			{
				return _RepositoryDispatcher;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public void DisableInstance(int ID_asset) {
				_RepositoryDispatcher = ID_asset;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public string ComputeInstance()
			{
				return _ObjectDispatcher;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public void RevertInstance(string instance) {
				_ObjectDispatcher = instance;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public NoteEntry()	{
				ReflectFailureObserver();
				ResetFailureObserver(this);
			}

			internal static void ResetFailureObserver(object instance)
			{
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static bool UpdateFailureObserver()
			{
				return true;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static bool ValidateFailureObserver()
			{
				return false;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static void ReflectFailureObserver() {
				Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
			}
		}
		
		private partial class AddressEntry {
			/// <summary>
			/// An address record holding seven trimmed text fields. This one is the name from
			/// offset 0.
			/// </summary>
			private string m_ProcDispatcher;
			private string m_FieldIterator;
			private string m_SystemIterator;
			private string m_InitializerIterator;
			/// <summary>
			/// The field from offset 164 that becomes the author's phone.
			/// </summary>
			private string m_PublisherIterator;
			private string m_CodeIterator;
			private string m_AnnotationIterator;
			
			public string Name {

				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				get {
					return m_ProcDispatcher;
				}

				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				set {
					m_ProcDispatcher = value;
				}
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public string InitModel()
			{
				return m_FieldIterator;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public void AwakeModel(string reference) {
				m_FieldIterator = reference;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public string ReflectModel()
			{
				return m_SystemIterator;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public void PostModel(string first) {
				m_SystemIterator = first;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public string CalcModel()
			{
				return m_InitializerIterator;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public void ResolveModel(string reference) {
				m_InitializerIterator = reference;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public string RestartModel()
			{
				return m_PublisherIterator;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public void AddModel(string value) {
				m_PublisherIterator = value;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public string NewModel()
			{
				return m_CodeIterator;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public void MoveModel(string item) {
				m_CodeIterator = item;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public string DefineModel() {
				return m_AnnotationIterator;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public void RegisterModel(string first) {
				m_AnnotationIterator = first;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public AddressEntry() {
				ConnectFailureObserver();
				TestFailureObserver(this);
			}

			internal static void TestFailureObserver(object instance)
			{
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static bool IncludeFailureObserver() {
				return true;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static bool QueryFailureObserver() {
				return false;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static void ConnectFailureObserver() {
				Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
			}
		}
		
		private sealed partial class StubIterator {
			/// <summary>
			/// The tag for one InterruptParameter call. ExcludeModel matches age entries whose
			/// PersonId equals it.
			/// </summary>
			public string m_ParamIterator;
			/// <summary>
			/// The cached predicate. A new helper object is made for each call, so it is built once
			/// per call.
			/// </summary>
			public Func<AgeAtEvent, bool> _BridgeIterator;

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public StubIterator() {
				FlushFailureObserver();
				SortFailureObserver(this);
			}

			internal static void SortFailureObserver(object instance)
			{
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal bool ExcludeModel(AgeAtEvent instance) {
				// Ordinal comparison of the entry's PersonId with the stored tag.
				return GetFailureObserver(VisitFailureObserver(instance), m_ParamIterator);
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static void FlushFailureObserver() {
				Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static bool DisableFailureObserver()
			{
				return true;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static bool CollectFailureObserver()
			{
				return false;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static object VisitFailureObserver(object item) {
				return ((AgeAtEvent) item).PersonId;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static bool GetFailureObserver(object item, object other)
			{
				return (string) item == (string) other;
			}
		}
		
		[Serializable]
		private sealed partial class ClientProcessException {
			/// <summary>
			/// The single shared instance whose SearchModel method serves as the Family-type filter
			/// in InterruptParameter.
			/// </summary>
			public static readonly ClientProcessException schemaIterator;
			/// <summary>
			/// Holds that filter delegate once InterruptParameter first creates it.
			/// </summary>
			public static Func<Fact, bool> m_ServiceIterator;

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			static ClientProcessException() {
				ComputeFailureObserver();
				schemaIterator = new ClientProcessException();
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public ClientProcessException() {
				ComputeFailureObserver();
				PushFailureObserver(this);
			}

			internal static void PushFailureObserver(object instance)
			{
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal bool SearchModel(Fact instance) {
				// True only for facts of FactType.Family.
				return RunFailureObserver(instance) == FactType.Family;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static void ComputeFailureObserver() {
				Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static bool SearchFailureObserver()
			{
				return true;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static bool SetupFailureObserver()
			{
				return false;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static FactType RunFailureObserver(object item) {
				return ((Fact) item).FactType;
			}
		}
		
		private sealed partial class FilterStubMap {
			/// <summary>
			/// The trimmed, upper-cased temple text that PushParameter searches for as a prefix.
			/// </summary>
			public string _ErrorIterator;

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public FilterStubMap() {
				SelectFailureObserver();
				LogoutFailureObserver(this);
			}

			internal static void LogoutFailureObserver(object instance)
			{
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal bool SortModel(string value) {
				// True when a temple name starts with the stored text, compared ordinally and
				// ignoring case. PushParameter only gets here with text longer than five
				// characters.
				return SetFailureObserver(value, _ErrorIterator, StringComparison.OrdinalIgnoreCase);
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static void SelectFailureObserver() {
				Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static bool FillFailureObserver()
			{
				return true;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static bool PrintFailureObserver()
			{
				return false;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static bool SetFailureObserver(object text, object prefix, StringComparison comparison) {
				// string.StartsWith with the given comparison.
				return ((string) text).StartsWith((string) prefix, comparison);
			}
		}
	}
}
