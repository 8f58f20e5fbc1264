/*
 * Builds static lookup tables that each map a string key to a Descriptor, and hands each table out
 * through an internal getter. A Descriptor pairs an enum value with an optional tag, an optional
 * label, a rank and a level. Every key, tag and label string is fetched during type initialization
 * by passing a number to LookupString, so what the tables contain depends on what that string
 * table returns. The static constructor calls Initialize first and then fills the 22 dictionaries
 * one after another through Describe, which creates a Descriptor and overwrites its constructor
 * defaults. Callers look up a string in the table for their context and read the entry's value,
 * tag, label, rank and level.
 */
using System.Collections.Generic;

namespace Genealogy9
{
	/// <summary>
	/// All state is static and the class declares no instance fields, so creating an instance only
	/// calls Initialize.
	/// </summary>
	class GedcomTables
	{
		/// <summary>
		/// Keys for top-level record kinds. Every entry here is built with rank 0 and level 0,
		/// while entries in the other tables mostly keep rank 1 and level 1.
		/// </summary>
		private static readonly Dictionary<string, Descriptor<RecordType>> recordTypes;

		/// <summary>
		/// The largest table, and several keys can map to the same PersonProperty value: Note is
		/// reached by four keys and Event by many. The value alone therefore does not show which
		/// key matched, so read the key itself, or the entry's tag and label, when that matters.
		/// </summary>
		private static readonly Dictionary<string, Descriptor<PersonProperty>> personProperties;

		private static readonly Dictionary<string, Descriptor<FamilyProperty>> familyProperties;

		private static readonly Dictionary<string, Descriptor<SourceProperty>> sourceProperties;

		/// <summary>
		/// Uses the same four LookupString numbers as languageProperties, and its first two also
		/// appear in contactProperties. Each table gives those keys its own meaning, so a key means
		/// whatever the table it is looked up in says.
		/// </summary>
		private static readonly Dictionary<string, Descriptor<LinkProperty>> linkProperties;

		private static readonly Dictionary<string, Descriptor<RepositoryProperty>> repositoryProperties;

		private static readonly Dictionary<string, Descriptor<SubmitterProperty>> submitterProperties;

		private static readonly Dictionary<string, Descriptor<HeaderProperty>> headerProperties;

		/// <summary>
		/// The only table outside recordTypes that has an entry with rank 0.
		/// </summary>
		private static readonly Dictionary<string, Descriptor<ContactProperty>> contactProperties;

		private static readonly Dictionary<string, Descriptor<NameVariant>> nameVariants;

		private static readonly Dictionary<string, Descriptor<ReleaseProperty>> releaseProperties;

		private static readonly Dictionary<string, Descriptor<ContactDetail>> contactDetails;

		private static readonly Dictionary<string, Descriptor<IndividualProperty>> individualProperties;

		private static readonly Dictionary<string, Descriptor<LanguageProperty>> languageProperties;

		private static readonly Dictionary<string, Descriptor<EventDetail>> eventDetails;

		private static readonly Dictionary<string, Descriptor<CitationProperty>> citationProperties;

		private static readonly Dictionary<string, Descriptor<NameComponent>> nameComponents;

		private static readonly Dictionary<string, Descriptor<CitationDetail>> citationDetails;

		private static readonly Dictionary<string, Descriptor<TextProperty2>> textProperties;

		/// <summary>
		/// The only table whose entries set a label without a tag.
		/// </summary>
		private static readonly Dictionary<string, Descriptor<PlaceProperty>> placeProperties;

		private static readonly Dictionary<string, Descriptor<MediaProperty>> mediaProperties;

		private static readonly Dictionary<string, Descriptor<EventCitation>> eventCitations;

		/// <summary>
		/// Returns the shared dictionary itself, not a copy. readonly only stops the field from
		/// being reassigned, so an Add or Remove by any caller changes the table for every other
		/// caller. The same holds for every getter below.
		/// </summary>
		internal static Dictionary<string, Descriptor<RecordType>> GetRecordTypes()
		{
			return recordTypes;
		}

		internal static Dictionary<string, Descriptor<PersonProperty>> GetPersonProperties()
		{
			return personProperties;
		}

		internal static Dictionary<string, Descriptor<FamilyProperty>> GetFamilyProperties()
		{
			return familyProperties;
		}

		internal static Dictionary<string, Descriptor<SourceProperty>> GetSourceProperties()
		{
			return sourceProperties;
		}

		internal static Dictionary<string, Descriptor<LinkProperty>> GetLinkProperties()
		{
			return linkProperties;
		}

		internal static Dictionary<string, Descriptor<RepositoryProperty>> GetRepositoryProperties()
		{
			return repositoryProperties;
		}

		internal static Dictionary<string, Descriptor<SubmitterProperty>> GetSubmitterProperties()
		{
			return submitterProperties;
		}

		internal static Dictionary<string, Descriptor<HeaderProperty>> GetHeaderProperties()
		{
			return headerProperties;
		}

		internal static Dictionary<string, Descriptor<ContactProperty>> GetContactProperties()
		{
			return contactProperties;
		}

		internal static Dictionary<string, Descriptor<NameVariant>> GetNameVariants()
		{
			return nameVariants;
		}

		internal static Dictionary<string, Descriptor<ReleaseProperty>> GetReleaseProperties()
		{
			return releaseProperties;
		}

		internal static Dictionary<string, Descriptor<ContactDetail>> GetContactDetails()
		{
			return contactDetails;
		}

		internal static Dictionary<string, Descriptor<IndividualProperty>> GetIndividualProperties()
		{
			return individualProperties;
		}

		internal static Dictionary<string, Descriptor<LanguageProperty>> GetLanguageProperties()
		{
			return languageProperties;
		}

		internal static Dictionary<string, Descriptor<EventDetail>> GetEventDetails()
		{
			return eventDetails;
		}

		internal static Dictionary<string, Descriptor<CitationProperty>> GetCitationProperties()
		{
			return citationProperties;
		}

		internal static Dictionary<string, Descriptor<NameComponent>> GetNameComponents()
		{
			return nameComponents;
		}

		internal static Dictionary<string, Descriptor<CitationDetail>> GetCitationDetails()
		{
			return citationDetails;
		}

		internal static Dictionary<string, Descriptor<TextProperty2>> GetTextProperties()
		{
			return textProperties;
		}

		internal static Dictionary<string, Descriptor<PlaceProperty>> GetPlaceProperties()
		{
			return placeProperties;
		}

		internal static Dictionary<string, Descriptor<MediaProperty>> GetMediaProperties()
		{
			return mediaProperties;
		}

		/// <summary>
		/// Like the other getters, this does no setup of its own. The language runs the static
		/// constructor before the first access to any static member, so the table already exists
		/// when this returns.
		/// </summary>
		internal static Dictionary<string, Descriptor<EventCitation>> GetEventCitations()
		{
			return eventCitations;
		}

		/// <summary>
		/// The static constructor has already finished by the time this body runs, so the tables
		/// are built; this only calls Initialize once more.
		/// </summary>
		public GedcomTables()
		{
			Initialize();
		}

		/// <summary>
		/// Runs once, before the first use of the type. Collection initializers add entries through
		/// Dictionary.Add, so a key that appears twice in the same table, or a null key from
		/// LookupString, throws. An exception here leaves the type unusable, and every later access
		/// then throws TypeInitializationException.
		/// </summary>
		static GedcomTables()
		{
			// Called before the first LookupString, so whatever Initialize sets up is in place
			// before any key, tag or label text is fetched.
			Initialize();

			// No comparer is passed, so this and every other table uses the default string
			// comparer: lookups are ordinal and case-sensitive. Example: the Note key fetched with
			// 45926 also appears in the person, family, source, repository, submitter, header and
			// citation tables, and each maps it to its own Note value.
			recordTypes = new Dictionary<string, Descriptor<RecordType>>
			{
				{ LookupString(94428), Describe(RecordType.Media, rank: 0, level: 0) },
				{ LookupString(94284), Describe(RecordType.Source, rank: 0, level: 0) },
				{ LookupString(94452), Describe(RecordType.Repository, rank: 0, level: 0) },
				{ LookupString(45926), Describe(RecordType.Note, rank: 0, level: 0) },
				{ LookupString(94476), Describe(RecordType.Xref, rank: 0, level: 0) },
				{ LookupString(94498), Describe(RecordType.Family, rank: 0, level: 0) },
				{ LookupString(94212), Describe(RecordType.Header, rank: 0, level: 0) },
				{ LookupString(94514), Describe(RecordType.Individual, rank: 0, level: 0) }
			};

			// Entries pass the second positional Describe argument as the tag and an optional
			// third as the label. For example, the entry keyed by 95252 gets its tag from 38584
			// and its label from 95268, with rank and level left at 1. Many Event entries share
			// the tag fetched with 38572, and the run of keys from 95852 to 96050 is repeated in
			// familyProperties. Phone entries are the only ones here with level 2.
			personProperties = new Dictionary<string, Descriptor<PersonProperty>>
			{
				{ LookupString(45998), Describe(PersonProperty.Sex) },
				{ LookupString(46008), Describe(PersonProperty.Name) },
				{ LookupString(94532), Describe(PersonProperty.Family) },
				{ LookupString(94546), Describe(PersonProperty.Child) },
				{ LookupString(94574), Describe(PersonProperty.Spouse) },
				{ LookupString(45926), Describe(PersonProperty.Note) },
				{ LookupString(94604), Describe(PersonProperty.Note) },
				{ LookupString(94622), Describe(PersonProperty.Note) },
				{ LookupString(94648), Describe(PersonProperty.Note) },
				{ LookupString(94284), Describe(PersonProperty.Source) },
				{ LookupString(94666), Describe(PersonProperty.Address) },
				{ LookupString(94684), Describe(PersonProperty.Phone, level: 2) },
				{ LookupString(94698), Describe(PersonProperty.Phone, level: 2) },
				{ LookupString(94726), Describe(PersonProperty.NameType, LookupString(57816)) },
				{ LookupString(94752), Describe(PersonProperty.NameType, LookupString(57816)) },
				{ LookupString(94778), Describe(PersonProperty.NameType, LookupString(57828)) },
				{ LookupString(94810), Describe(PersonProperty.NameType, LookupString(57828)) },
				{ LookupString(94846), Describe(PersonProperty.NameType, LookupString(57840)) },
				{ LookupString(94868), Describe(PersonProperty.NameType, LookupString(43582)) },
				{ LookupString(94898), Describe(PersonProperty.NameType, LookupString(86556)) },
				{ LookupString(94930), Describe(PersonProperty.Media) },
				{ LookupString(94952), Describe(PersonProperty.Media) },
				{ LookupString(94988), Describe(PersonProperty.EventType, LookupString(44488)) },
				{ LookupString(41370), Describe(PersonProperty.EventType, LookupString(37302)) },
				{ LookupString(95002), Describe(PersonProperty.EventType, LookupString(44500)) },
				{ LookupString(95024), Describe(PersonProperty.EventType, LookupString(44522)) },
				{ LookupString(95052), Describe(PersonProperty.EventType, LookupString(44534)) },
				{ LookupString(95078), Describe(PersonProperty.EventType, LookupString(13512)) },
				{ LookupString(95102), Describe(PersonProperty.EventType, LookupString(44546)) },
				{ LookupString(95122), Describe(PersonProperty.EventType, LookupString(44558)) },
				{ LookupString(95142), Describe(PersonProperty.EventType, LookupString(37314)) },
				{ LookupString(95164), Describe(PersonProperty.EventType, LookupString(44512)) },
				{ LookupString(52108), Describe(PersonProperty.EventType, LookupString(39646)) },
				{ LookupString(38584), Describe(PersonProperty.EventType) },
				{ LookupString(95212), Describe(PersonProperty.EventType, LookupString(86608)) },
				{ LookupString(95230), Describe(PersonProperty.EventType, LookupString(86578)) },
				{ LookupString(95252), Describe(PersonProperty.EventType, LookupString(38584), LookupString(95268)) },
				{ LookupString(46106), Describe(PersonProperty.EventType, LookupString(37440)) },
				{ LookupString(95284), Describe(PersonProperty.EventType, LookupString(38584), LookupString(95304)) },
				{ LookupString(38934), Describe(PersonProperty.Alias, LookupString(37236)) },
				{ LookupString(39230), Describe(PersonProperty.Association, LookupString(37248)) },
				{ LookupString(39430), Describe(PersonProperty.Reference, LookupString(39608)) },
				{ LookupString(95324), Describe(PersonProperty.Reference, LookupString(43916)) },
				{ LookupString(39322), Describe(PersonProperty.Event, LookupString(39536)) },
				{ LookupString(95346), Describe(PersonProperty.Event, LookupString(39572)) },
				{ LookupString(95372), Describe(PersonProperty.Event, LookupString(39560)) },
				{ LookupString(95398), Describe(PersonProperty.Event, LookupString(44440)) },
				{ LookupString(95418), Describe(PersonProperty.Event, LookupString(39526)) },
				{ LookupString(95444), Describe(PersonProperty.Event, LookupString(44452)) },
				{ LookupString(95482), Describe(PersonProperty.Event, LookupString(39548)) },
				{ LookupString(95510), Describe(PersonProperty.Event, LookupString(44464)) },
				{ LookupString(95544), Describe(PersonProperty.Event, LookupString(44428)) },
				{ LookupString(95576), Describe(PersonProperty.Event, LookupString(43570)) },
				{ LookupString(95600), Describe(PersonProperty.Event, LookupString(43558)) },
				{ LookupString(39414), Describe(PersonProperty.Event, LookupString(39596)) },
				{ LookupString(95626), Describe(PersonProperty.Event, LookupString(44476)) },
				{ LookupString(95650), Describe(PersonProperty.Event, LookupString(44380)) },
				{ LookupString(44416), Describe(PersonProperty.Event, LookupString(44416)) },
				{ LookupString(95668), Describe(PersonProperty.Event, LookupString(44404)) },
				{ LookupString(95692), Describe(PersonProperty.Event, LookupString(44392)) },
				{ LookupString(95716), Describe(PersonProperty.Event, LookupString(38572)) },
				{ LookupString(39394), Describe(PersonProperty.Event, LookupString(39584)) },
				{ LookupString(95730), Describe(PersonProperty.Event, LookupString(86512)) },
				{ LookupString(95768), Describe(PersonProperty.Event, LookupString(95788)) },
				{ LookupString(95818), Describe(PersonProperty.Event, LookupString(86468)) },
				{ LookupString(95852), Describe(PersonProperty.Event, LookupString(38572)) },
				{ LookupString(95868), Describe(PersonProperty.Event, LookupString(38572)) },
				{ LookupString(95884), Describe(PersonProperty.Event, LookupString(38572)) },
				{ LookupString(95900), Describe(PersonProperty.Event, LookupString(38572)) },
				{ LookupString(95916), Describe(PersonProperty.Event, LookupString(38572)) },
				{ LookupString(95932), Describe(PersonProperty.Event, LookupString(38572)) },
				{ LookupString(95948), Describe(PersonProperty.Event, LookupString(38572)) },
				{ LookupString(95964), Describe(PersonProperty.Event, LookupString(38572)) },
				{ LookupString(95980), Describe(PersonProperty.Event, LookupString(38572)) },
				{ LookupString(95996), Describe(PersonProperty.Event, LookupString(38572)) },
				{ LookupString(96014), Describe(PersonProperty.Event, LookupString(38572)) },
				{ LookupString(96032), Describe(PersonProperty.Event, LookupString(38572)) },
				{ LookupString(96050), Describe(PersonProperty.Event, LookupString(38572)) }
			};

			// Follows the same shape as the person table: Event entries carry a tag, and the entry
			// keyed by 96354 is the only one that also has a label. Husband, Wife, Child and
			// Ordinance each come from a single key, and Association and Submitter have no tag.
			familyProperties = new Dictionary<string, Descriptor<FamilyProperty>>
			{
				{ LookupString(96068), Describe(FamilyProperty.Husband) },
				{ LookupString(43646), Describe(FamilyProperty.Wife) },
				{ LookupString(40236), Describe(FamilyProperty.Child) },
				{ LookupString(45926), Describe(FamilyProperty.Note) },
				{ LookupString(94930), Describe(FamilyProperty.Media) },
				{ LookupString(94952), Describe(FamilyProperty.Media) },
				{ LookupString(96086), Describe(FamilyProperty.Event, LookupString(39290)) },
				{ LookupString(96108), Describe(FamilyProperty.Event, LookupString(44570)) },
				{ LookupString(96138), Describe(FamilyProperty.Event, LookupString(39130)) },
				{ LookupString(39414), Describe(FamilyProperty.Event, LookupString(39596)) },
				{ LookupString(96156), Describe(FamilyProperty.Event, LookupString(39278)) },
				{ LookupString(96180), Describe(FamilyProperty.Event, LookupString(44582)) },
				{ LookupString(96210), Describe(FamilyProperty.Event, LookupString(44594)) },
				{ LookupString(96240), Describe(FamilyProperty.Event, LookupString(44606)) },
				{ LookupString(96268), Describe(FamilyProperty.Event, LookupString(44618)) },
				{ LookupString(95716), Describe(FamilyProperty.Event, LookupString(38572)) },
				{ LookupString(95142), Describe(FamilyProperty.Event, LookupString(37314)) },
				{ LookupString(39446), Describe(FamilyProperty.Event, LookupString(39118)) },
				{ LookupString(96302), Describe(FamilyProperty.Ordinance, LookupString(57978)) },
				{ LookupString(55888), Describe(FamilyProperty.Event, LookupString(86634)) },
				{ LookupString(96334), Describe(FamilyProperty.Event, LookupString(38572)) },
				{ LookupString(96354), Describe(FamilyProperty.Event, LookupString(38572), LookupString(96390)) },
				{ LookupString(95852), Describe(FamilyProperty.Event, LookupString(38572)) },
				{ LookupString(95868), Describe(FamilyProperty.Event, LookupString(38572)) },
				{ LookupString(95884), Describe(FamilyProperty.Event, LookupString(38572)) },
				{ LookupString(95900), Describe(FamilyProperty.Event, LookupString(38572)) },
				{ LookupString(95916), Describe(FamilyProperty.Event, LookupString(38572)) },
				{ LookupString(95932), Describe(FamilyProperty.Event, LookupString(38572)) },
				{ LookupString(95948), Describe(FamilyProperty.Event, LookupString(38572)) },
				{ LookupString(95964), Describe(FamilyProperty.Event, LookupString(38572)) },
				{ LookupString(95980), Describe(FamilyProperty.Event, LookupString(38572)) },
				{ LookupString(95996), Describe(FamilyProperty.Event, LookupString(38572)) },
				{ LookupString(96014), Describe(FamilyProperty.Event, LookupString(38572)) },
				{ LookupString(96032), Describe(FamilyProperty.Event, LookupString(38572)) },
				{ LookupString(96050), Describe(FamilyProperty.Event, LookupString(38572)) },
				{ LookupString(96424), Describe(FamilyProperty.Association) },
				{ LookupString(96438), Describe(FamilyProperty.Submitter) }
			};

			// No entry sets a tag, label, rank or level, so every entry reads back a null tag and
			// label, rank 1 and level 1.
			sourceProperties = new Dictionary<string, Descriptor<SourceProperty>>
			{
				{ LookupString(96454), Describe(SourceProperty.Author) },
				{ LookupString(52108), Describe(SourceProperty.Title) },
				{ LookupString(94452), Describe(SourceProperty.Repository) },
				{ LookupString(96470), Describe(SourceProperty.Publisher) },
				{ LookupString(45926), Describe(SourceProperty.Note) }
			};

			// Each value is reached by two different keys, two for Primary and two for Secondary.
			linkProperties = new Dictionary<string, Descriptor<LinkProperty>>
			{
				{ LookupString(93128), Describe(LinkProperty.Primary) },
				{ LookupString(93100), Describe(LinkProperty.Primary) },
				{ LookupString(93180), Describe(LinkProperty.Secondary) },
				{ LookupString(93150), Describe(LinkProperty.Secondary) }
			};

			// Uses the same Name, Note, Address and Phone keys as the submitter table below, and
			// again gives Phone level 2.
			repositoryProperties = new Dictionary<string, Descriptor<RepositoryProperty>>
			{
				{ LookupString(46008), Describe(RepositoryProperty.Name) },
				{ LookupString(45926), Describe(RepositoryProperty.Note) },
				{ LookupString(94666), Describe(RepositoryProperty.Address) },
				{ LookupString(94684), Describe(RepositoryProperty.Phone, level: 2) },
				{ LookupString(94698), Describe(RepositoryProperty.Phone, level: 2) }
			};

			// Differs from the repository table only by the extra Note key fetched with 94604,
			// which personProperties also maps to Note.
			submitterProperties = new Dictionary<string, Descriptor<SubmitterProperty>>
			{
				{ LookupString(46008), Describe(SubmitterProperty.Name) },
				{ LookupString(45926), Describe(SubmitterProperty.Note) },
				{ LookupString(94604), Describe(SubmitterProperty.Note) },
				{ LookupString(94666), Describe(SubmitterProperty.Address) },
				{ LookupString(94684), Describe(SubmitterProperty.Phone, level: 2) },
				{ LookupString(94698), Describe(SubmitterProperty.Phone, level: 2) }
			};

			// Keys here overlap the record keys: 94284 is Source in recordTypes but Title here,
			// and 94476 is Xref there but Repository here. Which table is consulted decides what
			// the key means.
			headerProperties = new Dictionary<string, Descriptor<HeaderProperty>>
			{
				{ LookupString(94284), Describe(HeaderProperty.Title) },
				{ LookupString(94300), Describe(HeaderProperty.Version) },
				{ LookupString(46232), Describe(HeaderProperty.Date) },
				{ LookupString(94476), Describe(HeaderProperty.Repository) },
				{ LookupString(46670), Describe(HeaderProperty.Submitter) },
				{ LookupString(96496), Describe(HeaderProperty.Copyright) },
				{ LookupString(94250), Describe(HeaderProperty.GedcomVersion) },
				{ LookupString(94228), Describe(HeaderProperty.Encoding) },
				{ LookupString(45926), Describe(HeaderProperty.Note) }
			};

			// Phone keeps level 1 here but is set to rank 0. In the person, repository, submitter
			// and contact-detail tables Phone has rank 1 and level 2 instead.
			contactProperties = new Dictionary<string, Descriptor<ContactProperty>>
			{
				{ LookupString(93128), Describe(ContactProperty.Address) },
				{ LookupString(93100), Describe(ContactProperty.Address) },
				{ LookupString(96518), Describe(ContactProperty.City) },
				{ LookupString(96538), Describe(ContactProperty.State) },
				{ LookupString(46834), Describe(ContactProperty.PostalCode) },
				{ LookupString(96558), Describe(ContactProperty.Country) },
				{ LookupString(96572), Describe(ContactProperty.Email) },
				{ LookupString(96598), Describe(ContactProperty.Website) },
				{ LookupString(94684), Describe(ContactProperty.Phone, rank: 0) },
				{ LookupString(94698), Describe(ContactProperty.Phone, rank: 0) }
			};

			// Spouse is reached by two keys. The key fetched with 46186 is also used by
			// citationDetails for its Individual value.
			nameVariants = new Dictionary<string, Descriptor<NameVariant>>
			{
				{ LookupString(94266), Describe(NameVariant.Type) },
				{ LookupString(46008), Describe(NameVariant.Name) },
				{ LookupString(96616), Describe(NameVariant.Spouse) },
				{ LookupString(96642), Describe(NameVariant.Spouse) },
				{ LookupString(46186), Describe(NameVariant.Individual) }
			};

			// The Date key (46232) is shared with headerProperties, eventDetails and
			// eventCitations.
			releaseProperties = new Dictionary<string, Descriptor<ReleaseProperty>>
			{
				{ LookupString(46232), Describe(ReleaseProperty.Date) },
				{ LookupString(96496), Describe(ReleaseProperty.Copyright) }
			};

			// Repeats the Address and Phone rows of the person, repository and submitter tables,
			// including level 2 for Phone.
			contactDetails = new Dictionary<string, Descriptor<ContactDetail>>
			{
				{ LookupString(94666), Describe(ContactDetail.Address) },
				{ LookupString(94684), Describe(ContactDetail.Phone, level: 2) },
				{ LookupString(94698), Describe(ContactDetail.Phone, level: 2) }
			};

			individualProperties = new Dictionary<string, Descriptor<IndividualProperty>>
			{
				{ LookupString(46658), Describe(IndividualProperty.Date) },
				{ LookupString(96664), Describe(IndividualProperty.Date) },
				{ LookupString(94266), Describe(IndividualProperty.Copyright) }
			};

			// Uses the linkProperties keys with different values: the keys linkProperties maps to
			// Secondary map to Optional here, and those it maps to Primary map to Required.
			languageProperties = new Dictionary<string, Descriptor<LanguageProperty>>
			{
				{ LookupString(93150), Describe(LanguageProperty.Optional) },
				{ LookupString(93180), Describe(LanguageProperty.Optional) },
				{ LookupString(93128), Describe(LanguageProperty.Required) },
				{ LookupString(93100), Describe(LanguageProperty.Required) }
			};

			// No entry carries a tag or label, so both read back as null. The Source key is the
			// same one recordTypes maps to RecordType.Source.
			eventDetails = new Dictionary<string, Descriptor<EventDetail>>
			{
				{ LookupString(46938), Describe(EventDetail.Type) },
				{ LookupString(46232), Describe(EventDetail.Date) },
				{ LookupString(96680), Describe(EventDetail.Cause) },
				{ LookupString(96694), Describe(EventDetail.Place) },
				{ LookupString(94284), Describe(EventDetail.Source) }
			};

			// Both entries keep a null tag and label, rank 1 and level 1.
			citationProperties = new Dictionary<string, Descriptor<CitationProperty>>
			{
				{ LookupString(96708), Describe(CitationProperty.CallNumber) },
				{ LookupString(45926), Describe(CitationProperty.Note) }
			};

			// Seven name parts, each under its own key. The last, Source, reuses the key that
			// recordTypes maps to RecordType.Source.
			nameComponents = new Dictionary<string, Descriptor<NameComponent>>
			{
				{ LookupString(96734), Describe(NameComponent.Prefix) },
				{ LookupString(96760), Describe(NameComponent.Given) },
				{ LookupString(96784), Describe(NameComponent.Nickname) },
				{ LookupString(96804), Describe(NameComponent.SurnamePrefix) },
				{ LookupString(96830), Describe(NameComponent.Surname) },
				{ LookupString(96848), Describe(NameComponent.Suffix) },
				{ LookupString(94284), Describe(NameComponent.Source) }
			};

			citationDetails = new Dictionary<string, Descriptor<CitationDetail>>
			{
				{ LookupString(47126), Describe(CitationDetail.Page) },
				{ LookupString(46186), Describe(CitationDetail.Individual) },
				{ LookupString(45926), Describe(CitationDetail.Note) }
			};

			// A single-entry table, as is mediaProperties below.
			textProperties = new Dictionary<string, Descriptor<TextProperty2>>
			{
				{ LookupString(46174), Describe(TextProperty2.Text) }
			};

			// Uses the named label argument, so every tag here stays null and only the label is
			// set. For example, the key from 85892 gets its label from 38948 and the value
			// Reference, while the key from 39394 gets the same label but the value Identifier.
			// Form and Name have neither a tag nor a label.
			placeProperties = new Dictionary<string, Descriptor<PlaceProperty>>
			{
				{ LookupString(96874), Describe(PlaceProperty.Form) },
				{ LookupString(96888), Describe(PlaceProperty.Name) },
				{ LookupString(96902), Describe(PlaceProperty.Reference, label: LookupString(38934)) },
				{ LookupString(85892), Describe(PlaceProperty.Reference, label: LookupString(38948)) },
				{ LookupString(96920), Describe(PlaceProperty.Reference, label: LookupString(44678)) },
				{ LookupString(9522), Describe(PlaceProperty.Reference, label: LookupString(38934)) },
				{ LookupString(96936), Describe(PlaceProperty.Reference, label: LookupString(38934)) },
				{ LookupString(96948), Describe(PlaceProperty.Reference, label: LookupString(38934)) },
				{ LookupString(86444), Describe(PlaceProperty.Reference, label: LookupString(38934)) },
				{ LookupString(39394), Describe(PlaceProperty.Identifier, label: LookupString(38948)) }
			};

			mediaProperties = new Dictionary<string, Descriptor<MediaProperty>>
			{
				{ LookupString(96964), Describe(MediaProperty.Text) }
			};

			// The Source key here is fetched with 45892, not the 94284 used for Source in
			// eventDetails and recordTypes.
			eventCitations = new Dictionary<string, Descriptor<EventCitation>>
			{
				{ LookupString(46232), Describe(EventCitation.Date) },
				{ LookupString(96694), Describe(EventCitation.Place) },
				{ LookupString(45892), Describe(EventCitation.Source) }
			};
		}

		/// <summary>
		/// Creates a Descriptor and writes all five settings in turn, so its own defaults (null tag
		/// and label, rank 1, level 1) replace whatever the Descriptor constructor set. Example:
		/// Describe(RecordType.Media, rank: 0, level: 0) yields the value Media, a null tag and
		/// label, rank 0 and level 0.
		/// </summary>
		private static Descriptor<T> Describe<T>(T value, string tag = null, string label = null, int rank = 1, int level = 1)
		{
			// The Descriptor constructor calls Startup.Bootstrapper.cwdq, so every Describe call
			// runs it once more.
			Descriptor<T> descriptor = new Descriptor<T>();
			descriptor.SetValue(value);
			descriptor.Tag = tag;
			descriptor.SetLabel(label);
			descriptor.SetRank(rank);
			descriptor.SetLevel(level);
			return descriptor;
		}

		/// <summary>
		/// Passes no arguments to Startup.Bootstrapper.cwdq and returns nothing. Both constructors
		/// of this class call it, and so does every Descriptor constructor.
		/// </summary>
		internal static void Initialize()
		{
			Startup.Bootstrapper.cwdq();
		}

		/// <summary>
		/// Every key, tag and label in the tables comes through here. The number is passed
		/// unchanged to Localization3.StringTable.cwao and its result is returned as is, with no
		/// caching in this class.
		/// </summary>
		internal static string LookupString(int a)
		{
			return Localization3.StringTable.cwao(a);
		}

		/// <summary>
		/// A mutable holder for one table entry. Describe writes its fields through the setters and
		/// the Tag property right after construction, and callers read them back through the
		/// getters.
		/// </summary>
		internal class Descriptor<T>
		{
			/// <summary>
			/// The enum value the key resolves to.
			/// </summary>
			private T item;

			private string tag;

			private string label;

			/// <summary>
			/// Set to 1 by the constructor and then overwritten by Describe, as is level below.
			/// </summary>
			private int rank;

			private int level;

			internal T GetValue()
			{
				return item;
			}

			internal void SetValue(T a)
			{
				item = a;
			}

			/// <summary>
			/// The only member exposed as a property; the other fields use paired Get and Set
			/// methods.
			/// </summary>
			internal string Tag
			{
				get
				{
					return tag;
				}
				set
				{
					tag = value;
				}
			}

			internal string GetLabel()
			{
				return label;
			}

			internal void SetLabel(string a)
			{
				label = a;
			}

			internal int GetRank()
			{
				return rank;
			}

			internal void SetRank(int a)
			{
				rank = a;
			}

			internal int GetLevel()
			{
				return level;
			}

			internal void SetLevel(int a)
			{
				level = a;
			}

			/// <summary>
			/// Calls Startup.Bootstrapper.cwdq before setting the defaults, so building the tables
			/// runs it once per entry.
			/// </summary>
			public Descriptor()
			{
				Startup.Bootstrapper.cwdq();
				rank = 1;
				level = 1;
			}
		}

		/// <summary>
		/// Members take implicit values counting up from 0 in declaration order (Header is 0,
		/// Family is 7), which differs from the order of entries in recordTypes. The same numbering
		/// holds for every enum below, so reordering members changes their numbers.
		/// </summary>
		internal enum RecordType
		{
			Header,
			Individual,
			Media,
			Source,
			Repository,
			Note,
			Xref,
			Family
		}

		internal enum HeaderProperty
		{
			Title,
			Version,
			Date,
			Repository,
			Submitter,
			Copyright,
			GedcomVersion,
			Encoding,
			Note
		}

		/// <summary>
		/// Every one of these 16 members is the value of at least one personProperties entry.
		/// </summary>
		internal enum PersonProperty
		{
			Name,
			Sex,
			Event,
			Alias,
			Association,
			Reference,
			EventType,
			NameType,
			Child,
			Spouse,
			Address,
			Phone,
			Note,
			Source,
			Family,
			Media
		}

		internal enum SourceProperty
		{
			Author,
			Title,
			Repository,
			Publisher,
			Note
		}

		internal enum RepositoryProperty
		{
			Name,
			Note,
			Address,
			Phone
		}

		internal enum SubmitterProperty
		{
			Name,
			Note,
			Address,
			Phone
		}

		internal enum LinkProperty
		{
			Primary,
			Secondary
		}

		/// <summary>
		/// Ordinance appears only once in familyProperties, with a tag fetched with 57978.
		/// </summary>
		internal enum FamilyProperty
		{
			Husband,
			Wife,
			Child,
			Event,
			Ordinance,
			Note,
			Association,
			Submitter,
			Media
		}

		internal enum ContactProperty
		{
			Address,
			City,
			State,
			PostalCode,
			Country,
			Email,
			Website,
			Phone
		}

		internal enum NameVariant
		{
			Spouse,
			Individual,
			Type,
			Name
		}

		internal enum ReleaseProperty
		{
			Date,
			Copyright
		}

		internal enum ContactDetail
		{
			Address,
			Phone
		}

		internal enum IndividualProperty
		{
			Copyright,
			Date
		}

		/// <summary>
		/// Required is declared first, so it is 0 and Optional is 1.
		/// </summary>
		internal enum LanguageProperty
		{
			Required,
			Optional
		}

		internal enum EventDetail
		{
			Date,
			Place,
			Source,
			Type,
			Cause
		}

		internal enum CitationProperty
		{
			CallNumber,
			Note
		}

		internal enum NameComponent
		{
			Prefix,
			Given,
			Nickname,
			Surname,
			SurnamePrefix,
			Suffix,
			Source
		}

		internal enum CitationDetail
		{
			Page,
			Individual,
			Note
		}

		internal enum TextProperty2
		{
			Text
		}

		internal enum PlaceProperty
		{
			Name,
			Form,
			Reference,
			Identifier
		}

		internal enum MediaProperty
		{
			Text
		}

		internal enum EventCitation
		{
			Date,
			Place,
			Source
		}
	}
}
