/*
 * Builds a set of string-keyed tables once per process in the static constructor. Each table maps
 * a tag string to a member of one nested enum, and each has a getter that returns the stored
 * dictionary itself. Only recordKinds, individualTags, familyTags and eventDetailTags receive
 * entries, with keys from Localization3.StringTable.cwao; every other table starts empty. The
 * getters hand out the live dictionaries, so an entry one caller adds or removes is seen by all
 * others. Instance, IsInstanceMissing and GetInstance form a separate slot typed object, and none
 * of the tables depend on it.
 */
using System.Collections.Generic;

namespace GedcomTags
{
    internal partial class GedcomTagRegistry
    {
        /// <summary>
        /// Only the static constructor fills these fields. readonly stops a field from being
        /// reassigned, but it does not stop its dictionary from being changed through a getter.
        /// </summary>
        private static readonly Dictionary<string, GedcomTagRegistry.RecordKind> recordKinds;
        private static readonly Dictionary<string, GedcomTagRegistry.IndividualTag> individualTags;
        private static readonly Dictionary<string, GedcomTagRegistry.FamilyTag> familyTags;
        private static readonly Dictionary<string, GedcomTagRegistry.SourceTag> sourceTags;
        private static readonly Dictionary<string, GedcomTagRegistry.RepositoryTag> repositoryTags;
        private static readonly Dictionary<string, GedcomTagRegistry.SubmitterTag> submitterTags;
        private static readonly Dictionary<string, GedcomTagRegistry.HeaderTag> headerTags;
        private static readonly Dictionary<string, GedcomTagRegistry.NoteTag> noteTags;
        private static readonly Dictionary<string, GedcomTagRegistry.LanguageTag> languageTags;
        private static readonly Dictionary<string, GedcomTagRegistry.TaskTag> taskTags;
        private static readonly Dictionary<string, GedcomTagRegistry.AgeTag> ageTags;
        private static readonly Dictionary<string, GedcomTagRegistry.DateTag> dateTags;
        private static readonly Dictionary<string, GedcomTagRegistry.ReferenceTag> referenceTags;
        private static readonly Dictionary<string, GedcomTagRegistry.NameTag> nameTags;
        private static readonly Dictionary<string, GedcomTagRegistry.DateCopyrightTag> dateCopyrightTags;
        private static readonly Dictionary<string, GedcomTagRegistry.ContactTag> contactTags;
        private static readonly Dictionary<string, GedcomTagRegistry.GenericTag> genericTags;
        private static readonly Dictionary<string, GedcomTagRegistry.TagTag> extensionTags;
        private static readonly Dictionary<string, GedcomTagRegistry.ExtraTag> extraTags;
        private static readonly Dictionary<string, GedcomTagRegistry.DatePlaceTag> datePlaceTags;
        private static readonly Dictionary<string, GedcomTagRegistry.SourceLanguageTag> sourceLanguageTags;
        private static readonly Dictionary<string, GedcomTagRegistry.LanguageOnlyTag> languageOnlyTags;
        private static readonly Dictionary<string, GedcomTagRegistry.EventDetailTag> eventDetailTags;
        private static readonly Dictionary<string, GedcomTagRegistry.DateNoteTag> dateNoteTags;
        private static readonly Dictionary<string, GedcomTagRegistry.TypeTag> typeTags;
        private static readonly Dictionary<string, GedcomTagRegistry.EventAgencyTag> eventAgencyTags;
        private static readonly Dictionary<string, GedcomTagRegistry.CallNumberTag> callNumberTags;
        private static readonly Dictionary<string, GedcomTagRegistry.NameDetailTag> nameDetailTags;
        private static readonly Dictionary<string, GedcomTagRegistry.NamePartTag> namePartTags;
        private static readonly Dictionary<string, GedcomTagRegistry.TypeOnlyTag> typeOnlyTags;
        private static readonly Dictionary<string, GedcomTagRegistry.PageTag> pageTags;
        private static readonly Dictionary<string, GedcomTagRegistry.RoleTag> roleTags;
        private static readonly Dictionary<string, GedcomTagRegistry.TextDateTag> textDateTags;
        private static readonly Dictionary<string, GedcomTagRegistry.RoleNoteTag> roleNoteTags;
        private static readonly Dictionary<string, GedcomTagRegistry.TimeTag> timeTags;
        private static readonly Dictionary<string, GedcomTagRegistry.DateOnlyTag> dateOnlyTags;
        private static readonly Dictionary<string, GedcomTagRegistry.TimeOnlyTag> timeOnlyTags;
        private static readonly Dictionary<string, GedcomTagRegistry.StatusTag> statusTags;
        private static readonly Dictionary<string, GedcomTagRegistry.NoteOnlyTag> noteOnlyTags;
        private static readonly Dictionary<string, GedcomTagRegistry.SpatialTag> spatialTags;
        private static readonly Dictionary<string, GedcomTagRegistry.ClockTag> clockTags;
        private static readonly Dictionary<string, GedcomTagRegistry.CoordinateTag> coordinateTags;
        private static readonly Dictionary<string, GedcomTagRegistry.MapTag> mapTags;
        private static readonly Dictionary<string, GedcomTagRegistry.TranslationTag> translationTags;
        private static readonly Dictionary<string, GedcomTagRegistry.TemplateTag> templateTags;
        private static readonly Dictionary<string, GedcomTagRegistry.EventTag> eventTags;
        private static readonly Dictionary<string, GedcomTagRegistry.TitleOnlyTag> titleOnlyTags;
        private static readonly Dictionary<string, GedcomTagRegistry.BoundsTag> boundsTags;
        private static readonly Dictionary<string, GedcomTagRegistry.MediaTag> mediaTags;
        private static readonly Dictionary<string, GedcomTagRegistry.ExternalTag> externalTags;
        private static readonly Dictionary<string, GedcomTagRegistry.FormatTag> formatTags;
        private static readonly Dictionary<string, GedcomTagRegistry.ImportTag> importTags;
        private static readonly Dictionary<string, GedcomTagRegistry.GeneticMarkerTag> geneticMarkerTags;
        private static readonly Dictionary<string, GedcomTagRegistry.GeneticSampleTag> geneticSampleTags;
        /// <summary>
        /// Typed object. GetInstance casts it back, and IsInstanceMissing tests it for null.
        /// </summary>
        internal static object Instance;

        /// <summary>
        /// The runtime runs the static constructor before any static member is first used, so this
        /// getter and the others never return null. This table holds four entries.
        /// </summary>
        internal static Dictionary<string, GedcomTagRegistry.RecordKind> GetRecordKinds() => recordKinds;

        /// <summary>
        /// Holds six entries, mapped to Name, Sex, Event, Death, ResearchTask and Annotation. No
        /// string maps to any other IndividualTag member, for example ChildFamily or SpouseFamily.
        /// </summary>
        internal static Dictionary<string, GedcomTagRegistry.IndividualTag> GetIndividualTags() => individualTags;

        /// <summary>
        /// Holds four entries, mapped to Husband, Wife, Child and Event. Privacy and every member
        /// from Source upward have no key.
        /// </summary>
        internal static Dictionary<string, GedcomTagRegistry.FamilyTag> GetFamilyTags() => familyTags;

        /// <summary>
        /// Empty after the static constructor, like every later getter except GetEventDetailTags.
        /// On these tables TryGetValue returns false and the indexer throws KeyNotFoundException.
        /// </summary>
        internal static Dictionary<string, GedcomTagRegistry.SourceTag> GetSourceTags() => sourceTags;

        internal static Dictionary<string, GedcomTagRegistry.RepositoryTag> GetRepositoryTags() => repositoryTags;

        internal static Dictionary<string, GedcomTagRegistry.SubmitterTag> GetSubmitterTags() => submitterTags;

        internal static Dictionary<string, GedcomTagRegistry.HeaderTag> GetHeaderTags() => headerTags;

        internal static Dictionary<string, GedcomTagRegistry.NoteTag> GetNoteTags() => noteTags;

        internal static Dictionary<string, GedcomTagRegistry.LanguageTag> GetLanguageTags() => languageTags;

        internal static Dictionary<string, GedcomTagRegistry.TaskTag> GetTaskTags() => taskTags;

        internal static Dictionary<string, GedcomTagRegistry.AgeTag> GetAgeTags() => ageTags;

        internal static Dictionary<string, GedcomTagRegistry.DateTag> GetDateTags() => dateTags;

        /// <summary>
        /// Values are ReferenceTag members. The table starts empty, so any address tag lookup here
        /// misses unless a caller adds entries first.
        /// </summary>
        internal static Dictionary<string, GedcomTagRegistry.ReferenceTag> GetReferenceTags() => referenceTags;

        internal static Dictionary<string, GedcomTagRegistry.NameTag> GetNameTags() => nameTags;

        internal static Dictionary<string, GedcomTagRegistry.DateCopyrightTag> GetDateCopyrightTags() => dateCopyrightTags;

        internal static Dictionary<string, GedcomTagRegistry.ContactTag> GetContactTags() => contactTags;

        internal static Dictionary<string, GedcomTagRegistry.GenericTag> GetGenericTags() => genericTags;

        internal static Dictionary<string, GedcomTagRegistry.TagTag> GetExtensionTags() => extensionTags;

        internal static Dictionary<string, GedcomTagRegistry.ExtraTag> GetExtraTags() => extraTags;

        internal static Dictionary<string, GedcomTagRegistry.DatePlaceTag> GetDatePlaceTags() => datePlaceTags;

        internal static Dictionary<string, GedcomTagRegistry.SourceLanguageTag> GetSourceLanguageTags() => sourceLanguageTags;

        internal static Dictionary<string, GedcomTagRegistry.LanguageOnlyTag> GetLanguageOnlyTags() => languageOnlyTags;

        /// <summary>
        /// Holds two entries, mapped to Date (1) and Place (3). Type, SortDate and the other
        /// members have no key.
        /// </summary>
        internal static Dictionary<string, GedcomTagRegistry.EventDetailTag> GetEventDetailTags() => eventDetailTags;

        internal static Dictionary<string, GedcomTagRegistry.DateNoteTag> GetDateNoteTags() => dateNoteTags;

        internal static Dictionary<string, GedcomTagRegistry.TypeTag> GetTypeTags() => typeTags;

        internal static Dictionary<string, GedcomTagRegistry.EventAgencyTag> GetEventAgencyTags() => eventAgencyTags;

        internal static Dictionary<string, GedcomTagRegistry.CallNumberTag> GetCallNumberTags() => callNumberTags;

        internal static Dictionary<string, GedcomTagRegistry.NameDetailTag> GetNameDetailTags() => nameDetailTags;

        internal static Dictionary<string, GedcomTagRegistry.NamePartTag> GetNamePartTags() => namePartTags;

        internal static Dictionary<string, GedcomTagRegistry.TypeOnlyTag> GetTypeOnlyTags() => typeOnlyTags;

        internal static Dictionary<string, GedcomTagRegistry.PageTag> GetPageTags() => pageTags;

        internal static Dictionary<string, GedcomTagRegistry.RoleTag> GetRoleTags() => roleTags;

        internal static Dictionary<string, GedcomTagRegistry.TextDateTag> GetTextDateTags() => textDateTags;

        internal static Dictionary<string, GedcomTagRegistry.RoleNoteTag> GetRoleNoteTags() => roleNoteTags;

        internal static Dictionary<string, GedcomTagRegistry.TimeTag> GetTimeTags() => timeTags;

        internal static Dictionary<string, GedcomTagRegistry.DateOnlyTag> GetDateOnlyTags() => dateOnlyTags;

        internal static Dictionary<string, GedcomTagRegistry.TimeOnlyTag> GetTimeOnlyTags() => timeOnlyTags;

        internal static Dictionary<string, GedcomTagRegistry.StatusTag> GetStatusTags() => statusTags;

        internal static Dictionary<string, GedcomTagRegistry.NoteOnlyTag> GetNoteOnlyTags() => noteOnlyTags;

        internal static Dictionary<string, GedcomTagRegistry.SpatialTag> GetSpatialTags() => spatialTags;

        internal static Dictionary<string, GedcomTagRegistry.ClockTag> GetClockTags() => clockTags;

        internal static Dictionary<string, GedcomTagRegistry.CoordinateTag> GetCoordinateTags() => coordinateTags;

        internal static Dictionary<string, GedcomTagRegistry.MapTag> GetMapTags() => mapTags;

        internal static Dictionary<string, GedcomTagRegistry.TranslationTag> GetTranslationTags() => translationTags;

        internal static Dictionary<string, GedcomTagRegistry.TemplateTag> GetTemplateTags() => templateTags;

        /// <summary>
        /// Values are EventTag members, a different enum from the EventDetailTag values in
        /// GetEventDetailTags. Both start with Type = 0, but Place is 2 here and 3 there.
        /// </summary>
        internal static Dictionary<string, GedcomTagRegistry.EventTag> GetEventTags() => eventTags;

        internal static Dictionary<string, GedcomTagRegistry.TitleOnlyTag> GetTitleOnlyTags() => titleOnlyTags;

        internal static Dictionary<string, GedcomTagRegistry.BoundsTag> GetBoundsTags() => boundsTags;

        internal static Dictionary<string, GedcomTagRegistry.MediaTag> GetMediaTags() => mediaTags;

        internal static Dictionary<string, GedcomTagRegistry.ExternalTag> GetExternalTags() => externalTags;

        internal static Dictionary<string, GedcomTagRegistry.FormatTag> GetFormatTags() => formatTags;

        internal static Dictionary<string, GedcomTagRegistry.ImportTag> GetImportTags() => importTags;

        internal static Dictionary<string, GedcomTagRegistry.GeneticMarkerTag> GetGeneticMarkerTags() => geneticMarkerTags;

        /// <summary>
        /// Like every getter here, returns the same dictionary instance on each call rather than a
        /// copy.
        /// </summary>
        internal static Dictionary<string, GedcomTagRegistry.GeneticSampleTag> GetGeneticSampleTags() => geneticSampleTags;

        /// <summary>
        /// Fills the tables the GEDCOM 7 reader looks tags up in, keyed by the string-table lookups the
        /// GEDCOM writers use for the same tags: records, a person's name, sex, birth, death and family
        /// links, a family's spouses, children and marriage, an event's date and place; the other
        /// tables empty. A person's child- and spouse-family links go to the members whose handlers
        /// keep them where the import reads them back (ResearchTask, Annotation).
        /// </summary>
        static GedcomTagRegistry()
        {
          // Keys use the default string comparer, which is ordinal and case-sensitive, so a tag
          // read in another letter case finds nothing. Add throws on a null or already present
          // key. If any two cwao results within one table were equal, the static constructor would
          // fail, and every later use of the class would throw TypeInitializationException.
          recordKinds = new Dictionary<string, GedcomTagRegistry.RecordKind>();
          // Header is value 0, which is also what TryGetValue leaves in its out argument on a
          // miss. Callers must test the returned bool, not the value, to tell a Header tag from an
          // unknown one.
          recordKinds.Add(Localization3.StringTable.cwao(45868), GedcomTagRegistry.RecordKind.Header);
          recordKinds.Add(Localization3.StringTable.cwao(45880), GedcomTagRegistry.RecordKind.Individual);
          recordKinds.Add(Localization3.StringTable.cwao(45916), GedcomTagRegistry.RecordKind.Family);
          recordKinds.Add(Localization3.StringTable.cwao(45938), GedcomTagRegistry.RecordKind.Trailer);
          individualTags = new Dictionary<string, GedcomTagRegistry.IndividualTag>();
          // No key maps to Privacy (0), the value a failed TryGetValue leaves behind. A 0
          // therefore never comes from a successful lookup in this table.
          individualTags.Add(Localization3.StringTable.cwao(46008), GedcomTagRegistry.IndividualTag.Name);
          individualTags.Add(Localization3.StringTable.cwao(45998), GedcomTagRegistry.IndividualTag.Sex);
          individualTags.Add(Localization3.StringTable.cwao(38822), GedcomTagRegistry.IndividualTag.Event);
          individualTags.Add(Localization3.StringTable.cwao(38834), GedcomTagRegistry.IndividualTag.Death);
          individualTags.Add(Localization3.StringTable.cwao(46020), GedcomTagRegistry.IndividualTag.ResearchTask);
          individualTags.Add(Localization3.StringTable.cwao(46032), GedcomTagRegistry.IndividualTag.Annotation);
          familyTags = new Dictionary<string, GedcomTagRegistry.FamilyTag>();
          // Husband, Wife, Child and Event take 1 to 4 by implicit numbering after Privacy = 0.
          // Reordering those enum lines would change the values stored here.
          familyTags.Add(Localization3.StringTable.cwao(43658), GedcomTagRegistry.FamilyTag.Husband);
          familyTags.Add(Localization3.StringTable.cwao(43646), GedcomTagRegistry.FamilyTag.Wife);
          familyTags.Add(Localization3.StringTable.cwao(44630), GedcomTagRegistry.FamilyTag.Child);
          familyTags.Add(Localization3.StringTable.cwao(39118), GedcomTagRegistry.FamilyTag.Event);
          // From here on each table is created with Count 0, never left null. The one exception is
          // eventDetailTags, which gets two entries below.
          sourceTags = new Dictionary<string, GedcomTagRegistry.SourceTag>();
          repositoryTags = new Dictionary<string, GedcomTagRegistry.RepositoryTag>();
          submitterTags = new Dictionary<string, GedcomTagRegistry.SubmitterTag>();
          headerTags = new Dictionary<string, GedcomTagRegistry.HeaderTag>();
          noteTags = new Dictionary<string, GedcomTagRegistry.NoteTag>();
          languageTags = new Dictionary<string, GedcomTagRegistry.LanguageTag>();
          taskTags = new Dictionary<string, GedcomTagRegistry.TaskTag>();
          ageTags = new Dictionary<string, GedcomTagRegistry.AgeTag>();
          dateTags = new Dictionary<string, GedcomTagRegistry.DateTag>();
          referenceTags = new Dictionary<string, GedcomTagRegistry.ReferenceTag>();
          nameTags = new Dictionary<string, GedcomTagRegistry.NameTag>();
          dateCopyrightTags = new Dictionary<string, GedcomTagRegistry.DateCopyrightTag>();
          contactTags = new Dictionary<string, GedcomTagRegistry.ContactTag>();
          genericTags = new Dictionary<string, GedcomTagRegistry.GenericTag>();
          extensionTags = new Dictionary<string, GedcomTagRegistry.TagTag>();
          extraTags = new Dictionary<string, GedcomTagRegistry.ExtraTag>();
          datePlaceTags = new Dictionary<string, GedcomTagRegistry.DatePlaceTag>();
          sourceLanguageTags = new Dictionary<string, GedcomTagRegistry.SourceLanguageTag>();
          languageOnlyTags = new Dictionary<string, GedcomTagRegistry.LanguageOnlyTag>();
          eventDetailTags = new Dictionary<string, GedcomTagRegistry.EventDetailTag>();
          // Type (0) is not mapped here, so the default left by a failed lookup is never a real
          // result of this table.
          eventDetailTags.Add(Localization3.StringTable.cwao(46232), GedcomTagRegistry.EventDetailTag.Date);
          eventDetailTags.Add(Localization3.StringTable.cwao(46430), GedcomTagRegistry.EventDetailTag.Place);
          dateNoteTags = new Dictionary<string, GedcomTagRegistry.DateNoteTag>();
          typeTags = new Dictionary<string, GedcomTagRegistry.TypeTag>();
          eventAgencyTags = new Dictionary<string, GedcomTagRegistry.EventAgencyTag>();
          callNumberTags = new Dictionary<string, GedcomTagRegistry.CallNumberTag>();
          nameDetailTags = new Dictionary<string, GedcomTagRegistry.NameDetailTag>();
          namePartTags = new Dictionary<string, GedcomTagRegistry.NamePartTag>();
          typeOnlyTags = new Dictionary<string, GedcomTagRegistry.TypeOnlyTag>();
          pageTags = new Dictionary<string, GedcomTagRegistry.PageTag>();
          roleTags = new Dictionary<string, GedcomTagRegistry.RoleTag>();
          textDateTags = new Dictionary<string, GedcomTagRegistry.TextDateTag>();
          roleNoteTags = new Dictionary<string, GedcomTagRegistry.RoleNoteTag>();
          timeTags = new Dictionary<string, GedcomTagRegistry.TimeTag>();
          dateOnlyTags = new Dictionary<string, GedcomTagRegistry.DateOnlyTag>();
          timeOnlyTags = new Dictionary<string, GedcomTagRegistry.TimeOnlyTag>();
          statusTags = new Dictionary<string, GedcomTagRegistry.StatusTag>();
          noteOnlyTags = new Dictionary<string, GedcomTagRegistry.NoteOnlyTag>();
          spatialTags = new Dictionary<string, GedcomTagRegistry.SpatialTag>();
          clockTags = new Dictionary<string, GedcomTagRegistry.ClockTag>();
          coordinateTags = new Dictionary<string, GedcomTagRegistry.CoordinateTag>();
          mapTags = new Dictionary<string, GedcomTagRegistry.MapTag>();
          translationTags = new Dictionary<string, GedcomTagRegistry.TranslationTag>();
          templateTags = new Dictionary<string, GedcomTagRegistry.TemplateTag>();
          eventTags = new Dictionary<string, GedcomTagRegistry.EventTag>();
          titleOnlyTags = new Dictionary<string, GedcomTagRegistry.TitleOnlyTag>();
          boundsTags = new Dictionary<string, GedcomTagRegistry.BoundsTag>();
          mediaTags = new Dictionary<string, GedcomTagRegistry.MediaTag>();
          externalTags = new Dictionary<string, GedcomTagRegistry.ExternalTag>();
          formatTags = new Dictionary<string, GedcomTagRegistry.FormatTag>();
          importTags = new Dictionary<string, GedcomTagRegistry.ImportTag>();
          geneticMarkerTags = new Dictionary<string, GedcomTagRegistry.GeneticMarkerTag>();
          geneticSampleTags = new Dictionary<string, GedcomTagRegistry.GeneticSampleTag>();
        }

        /// <summary>
        /// Creating an instance first triggers the static constructor if it has not yet run, so the
        /// tables are built before InitializeCore is called.
        /// </summary>
        public GedcomTagRegistry()
        {
          GedcomTagRegistry.InitializeCore();
        }

        /// <summary>
        /// Makes the same Startup.Bootstrapper.cwdq call as SpouseLinkComparer.InitializeComparer.
        /// </summary>
        internal static void InitializeCore() => Startup.Bootstrapper.cwdq();

        internal static bool IsInstanceMissing() => GedcomTagRegistry.Instance == null;

        /// <summary>
        /// A direct cast. It returns null when Instance is null and throws InvalidCastException if
        /// Instance holds any other type.
        /// </summary>
        internal static GedcomTagRegistry GetInstance() => (GedcomTagRegistry) GedcomTagRegistry.Instance;

        /// <summary>
        /// Runs the same cwao lookup that supplies the static constructor's keys. For example,
        /// ResolveValue(45868) yields the key stored for RecordKind.Header, returned as object, so
        /// callers must cast it.
        /// </summary>
        internal static object ResolveValue(int a) => Localization3.StringTable.cwao(a);

        /// <summary>
        /// Values are set with gaps, and 1, 2, 6 and 8 are unused. Casting one of those ints gives
        /// an unnamed value, for which Enum.IsDefined returns false.
        /// </summary>
        internal enum RecordKind
        {
          Header,
          Source = 3,
          Repository = 4,
          Multimedia = 5,
          Family = 7,
          Task = 9,
          Trailer = 10,
          Individual = 11,
          Submitter = 12,
          Note = 13
        }

        /// <summary>
        /// Unused values are 1, 3, 5, 6 and 11. headerTags is created empty, so no tag string maps
        /// to any member here.
        /// </summary>
        internal enum HeaderTag
        {
          GedcomVersion,
          Source = 2,
          Date = 4,
          Copyright = 7,
          Language = 8,
          Place = 9,
          Note = 10, // 0x0000000A
          Title = 12, // 0x0000000C
          CharacterSet = 13,
          Destination = 14,
          Submitter = 15,
          Submission = 16,
          Schema = 17
        }

        /// <summary>
        /// Values from FamilyCrest (27) to PrivateFlag (56) are consecutive. Below that they skip
        /// 3, 5 to 9, 13 and 15 to 26.
        /// </summary>
        internal enum IndividualTag
        {
          Privacy,
          Name = 1,
          Sex = 2,
          Event = 4,
          Association = 10, // 0x0000000A
          Multimedia = 11, // 0x0000000B
          Note = 12, // 0x0000000C
          Source = 14, // 0x0000000E
          FamilyCrest = 27, // 0x0000001B
          Death = 28,
          Attribute = 29,
          FamilyEvent = 30,
          Ordinance = 31,
          ResearchTask = 32,
          Annotation = 33,
          Submitter = 34,
          MediaReference = 35,
          CitationReference = 36,
          AncestorInterest = 37,
          ChildFamily = 38,
          SpouseFamily = 39,
          UserReference = 40,
          UniqueId = 41,
          ExternalId = 42,
          Alias = 43,
          Creation = 44,
          Change = 45,
          Custom = 46,
          EndOfTree = 47,
          NoDescendants = 48,
          Verified = 49,
          HasChildren = 50,
          Living = 51,
          Disconnected = 52,
          HasSpouse = 53,
          HasParents = 54,
          Favorite = 55,
          PrivateFlag = 56
        }

        /// <summary>
        /// Author to Note take 0 to 7 by position, and 8 is skipped. Inserting a member before Note
        /// would shift every implicit value after it but leave the explicit ones from Multimedia up
        /// unchanged, possibly causing collisions.
        /// </summary>
        internal enum SourceTag
        {
          Author,
          Title,
          Abbreviation,
          Repository,
          CallNumber,
          Publisher,
          Text,
          Note,
          Multimedia = 9,
          Reference = 10,
          Data = 11,
          Change = 12,
          Restriction = 13,
          Uid = 14,
          ExternalId = 15,
          RecordId = 16
        }

        /// <summary>
        /// Value 2 is unused. SubmitterTag below shares the same numbers from Name to Fax but
        /// differs from Multimedia upward, so converting between the two must go by name, not by
        /// int cast.
        /// </summary>
        internal enum RepositoryTag
        {
          Name,
          Note = 1,
          Address = 3,
          Website = 4,
          Phone = 5,
          Email = 6,
          Fax = 7,
          SharedNote = 8,
          Changed = 9,
          Created = 10,
          ReferenceNumber = 11,
          UniqueId = 12,
          ExternalId = 13
        }

        internal enum SubmitterTag
        {
          Name,
          Note = 1,
          Address = 3,
          Website = 4,
          Phone = 5,
          Email = 6,
          Fax = 7,
          Multimedia = 8,
          Language = 9,
          SharedNote = 10,
          Changed = 11,
          Created = 12,
          ReferenceNumber = 13,
          UniqueId = 14,
          ExternalId = 15
        }

        /// <summary>
        /// No member has value 0, so default(NoteTag), and the out value of a failed TryGetValue,
        /// is unnamed, and its ToString() returns "0".
        /// </summary>
        internal enum NoteTag
        {
          Privacy = 1,
          Note = 4,
          Source = 6,
          Name = 7,
          Change = 8,
          Restriction = 9,
          Reference = 10,
          Uid = 11,
          RecordId = 12,
          ExternalId = 13
        }

        /// <summary>
        /// Privacy through Event are numbered 0 to 4 by position, and the rest are explicit from 10
        /// up, skipping 5 to 9, 12 and 14 to 17.
        /// </summary>
        internal enum FamilyTag
        {
          Privacy,
          Husband,
          Wife,
          Child,
          Event,
          Source = 10, // 0x0000000A
          Note = 11, // 0x0000000B
          Multimedia = 13, // 0x0000000D
          Association = 18, // 0x00000012
          Fact = 19,
          FamilyEvent = 20,
          Ordinance = 21,
          Change = 22,
          Restriction = 23,
          Reference = 24,
          Uid = 25,
          ExternalId = 26,
          RecordId = 27,
          Submitter = 28,
          Custom = 29
        }

        /// <summary>
        /// Starts at 1, so 0 is not a named value. 2 and 3 are also unused.
        /// </summary>
        internal enum LanguageTag
        {
          Language = 1,
          Source = 4,
          MediaType = 5,
          Changed = 6,
          Created = 7,
          Translation = 8,
          ReferenceNumber = 9,
          ExternalId = 10,
          UniqueId = 11
        }

        /// <summary>
        /// Description to Priority are 0 to 11 by position. Values 12 to 17 are skipped before
        /// Source = 18.
        /// </summary>
        internal enum TaskTag
        {
          Description,
          Title,
          Comments,
          Results,
          StartDate,
          ReviewDate,
          ClosedDate,
          Location,
          Category,
          Type,
          Status,
          Priority,
          Source = 18, // 0x00000012
          Repository = 19, // 0x00000013
          Multimedia = 20,
          Citation = 21,
          Reference = 22,
          Individual = 23,
          Family = 24
        }

        /// <summary>
        /// Two members numbered 0 and 1 by position. AgeAtEvent is the default.
        /// </summary>
        internal enum AgeTag
        {
          AgeAtEvent,
          Age
        }

        /// <summary>
        /// Its single member Date is 0, so default(DateTag) is Date.
        /// </summary>
        internal enum DateTag
        {
          Date,
        }

        /// <summary>
        /// No member has value 0, so default(NameTag) is unnamed.
        /// </summary>
        internal enum NameTag
        {
          Name = 1,
          Version = 2,
          Corporation = 3,
          Data = 4
        }

        internal enum DateCopyrightTag
        {
          Date,
          Copyright = 1,
        }

        /// <summary>
        /// Consecutive from 0 to 4, so any int in that range casts to a named member.
        /// </summary>
        internal enum ContactTag
        {
          Address,
          Phone = 1,
          Fax = 2,
          Email = 3,
          Website = 4,
        }

        /// <summary>
        /// The value type of the extensionTags table, read through GetExtensionTags. Tag is 0 and
        /// Contributor is 1.
        /// </summary>
        internal enum TagTag
        {
          Tag,
          Contributor
        }

        internal enum DatePlaceTag
        {
          Date,
          Place = 1,
        }

        /// <summary>
        /// No member has value 0, and value 2 is unused.
        /// </summary>
        internal enum SourceLanguageTag
        {
          Source = 1,
          Language = 3,
          Continuation = 4,
          Link = 5,
          Text = 6,
          Reference = 7
        }

        /// <summary>
        /// Starts at 2, so 0 and 1 are unnamed. The same member names carry one lower value here
        /// than in SourceLanguageTag; for example, Language is 2 here and 3 there.
        /// </summary>
        internal enum LanguageOnlyTag
        {
          Language = 2,
          Continuation = 3,
          Link = 4
        }

        /// <summary>
        /// 0 to 7 are consecutive, 8 is skipped, and 9 to 23 are consecutive. Date (1) and Place
        /// (3) are the only members that eventDetailTags maps.
        /// </summary>
        internal enum EventDetailTag
        {
          Type,
          Date = 1,
          SortDate = 2,
          Place = 3,
          ResponsibleAgency = 4,
          ReligiousAffiliation = 5,
          Cause = 6,
          Note = 7,
          Source = 9,
          Multimedia = 10, // 0x0000000A
          Address = 11, // 0x0000000B
          Website = 12, // 0x0000000C
          Phone = 13, // 0x0000000D
          Email = 14, // 0x0000000E
          Fax = 15, // 0x0000000F
          Age = 16, // 0x00000010
          Husband = 17, // 0x00000011
          Wife = 18, // 0x00000012
          Child = 19, // 0x00000013
          Privacy = 20, // 0x00000014
          Association = 21, // 0x00000015
          MediaLink = 22,
          Description = 23
        }

        /// <summary>
        /// Value 2 is unused. Source is 3 and MediaLink is 4.
        /// </summary>
        internal enum DateNoteTag
        {
          Date,
          Note = 1,
          Source = 3,
          MediaLink = 4
        }

        internal enum TypeTag
        {
          Type,
        }

        /// <summary>
        /// Consecutive from 0 to 3.
        /// </summary>
        internal enum EventAgencyTag
        {
          Event,
          ResponsibleAgency = 1,
          Note = 2,
          Multimedia = 3
        }

        internal enum CallNumberTag
        {
          CallNumber,
          Note = 1,
          Multimedia = 2
        }

        /// <summary>
        /// Unused values are 1, 4, 6 and 7. NamePartTag shares member names with different numbers,
        /// for example Prefix 5 here against 0 there and Surname 9 against 4, so converting between
        /// them must go by name.
        /// </summary>
        internal enum NameDetailTag
        {
          Note,
          Source = 2,
          Type = 3,
          Prefix = 5,
          SurnamePrefix = 8,
          Surname = 9,
          Suffix = 10, // 0x0000000A
          Privacy = 11, // 0x0000000B
          SharedNote = 12,
          Translation = 13,
          Given = 14,
          Nickname = 15
        }

        /// <summary>
        /// Value 1 and 2 are unused. Surname is 4 and Given is 7.
        /// </summary>
        internal enum NamePartTag
        {
          Prefix,
          SurnamePrefix = 3,
          Surname = 4,
          Suffix = 5,
          Language = 6,
          Given = 7,
          Nickname = 8
        }

        internal enum TypeOnlyTag
        {
          Type,
        }

        /// <summary>
        /// Values 2 and 3 are unused. From Quality (4) to Data (9) the values are consecutive.
        /// </summary>
        internal enum PageTag
        {
          Page,
          Note = 1,
          Quality = 4,
          Multimedia = 5,
          Event = 6,
          Reference = 7,
          Text = 8,
          Data = 9
        }

        internal enum RoleTag
        {
          Role,
        }

        internal enum TextDateTag
        {
          Text,
          Date = 1,
        }

        /// <summary>
        /// Value 2 is unused.
        /// </summary>
        internal enum RoleNoteTag
        {
          Role,
          Note = 1,
          Source = 3,
          NId = 4
        }

        /// <summary>
        /// Date is 0 and Time is 1, the reverse of TimeOnlyTag, where Time is 0 and Date is 1.
        /// Casting TimeTag.Date to TimeOnlyTag therefore gives Time.
        /// </summary>
        internal enum TimeTag
        {
          Date,
          Time = 1,
          Note = 2,
          OffsetToUTC = 3
        }

        internal enum TimeOnlyTag
        {
          Time,
          Date
        }

        /// <summary>
        /// Date is 0 and therefore the default.
        /// </summary>
        internal enum DateOnlyTag
        {
          Date,
          HighDate
        }

        /// <summary>
        /// Starts at 1, so default(StatusTag) is unnamed.
        /// </summary>
        internal enum StatusTag
        {
          Status = 1,
          Note = 2,
          Value = 3,
          Multimedia = 4
        }

        internal enum NoteOnlyTag
        {
          Note,
          Multimedia
        }

        /// <summary>
        /// No member has value 0. Time is 1 and Date is 2, which differs from both TimeTag and
        /// TimeOnlyTag.
        /// </summary>
        internal enum ClockTag
        {
          Time = 1,
          Date = 2,
          Calendar = 3
        }

        /// <summary>
        /// Longitude is 0 and Latitude is 1, so a default value reads as Longitude.
        /// </summary>
        internal enum CoordinateTag
        {
          Longitude,
          Latitude = 1,
        }

        /// <summary>
        /// Values 1 to 3 are unused. Map through MediaLink are 4 to 9.
        /// </summary>
        internal enum MapTag
        {
          Language,
          Map = 4,
          Note = 5,
          Name = 6,
          Text = 7,
          Reference = 8,
          MediaLink = 9
        }

        internal enum TranslationTag
        {
          Language,
        }

        /// <summary>
        /// Date is 1 as in EventDetailTag, but Place is 2 here. Casting EventTag.Place to
        /// EventDetailTag gives SortDate, not Place.
        /// </summary>
        internal enum EventTag
        {
          Type,
          Date = 1,
          Place = 2,
          Note = 3,
          Source = 5,
          Child = 6,
          DateStatus = 8,
          MediaLink = 9,
          Temple = 10
        }

        /// <summary>
        /// Starts at 1, so 0 is unnamed.
        /// </summary>
        internal enum TitleOnlyTag
        {
          Title = 1,
          File = 2,
          Note = 3
        }

        /// <summary>
        /// Consecutive from 0 to 3.
        /// </summary>
        internal enum BoundsTag
        {
          Top,
          Left = 1,
          Width = 2,
          Height = 3,
        }

        /// <summary>
        /// Value 2 is unused.
        /// </summary>
        internal enum MediaTag
        {
          Title,
          Format = 1,
          Date = 3,
          Rating = 4,
          Location = 5,
        }

        internal enum FormatTag
        {
          Format,
        }

        /// <summary>
        /// Value 3 is unused. Chromosome through Rsid are 4 to 7.
        /// </summary>
        internal enum GeneticMarkerTag
        {
          Marker,
          Repeats = 1,
          Difference = 2,
          Chromosome = 4,
          Position = 5,
          Genotype = 6,
          Rsid = 7
        }

        /// <summary>
        /// Values 5 and 6 are unused. Note is 7, Snps is 8 and Strs is 9.
        /// </summary>
        internal enum GeneticSampleTag
        {
          Description,
          Name = 1,
          Haplogroup = 2,
          FullSequence = 3,
          ReferenceSample = 4,
          Note = 7,
          Snps = 8,
          Strs = 9
        }

        /// <summary>
        /// The lines of an address: the numbered address lines, city, state, postal code and
        /// country.
        /// </summary>
        internal enum ReferenceTag
        {
          /// <summary>
          /// Numbered by position, so City is 2 and Address3 is 3. Moving Address3 up beside
          /// Address2 would shift City and every later member.
          /// </summary>
          Address1,
          Address2,
          City,
          Address3,
          State,
          Country,
          Postal
        }

        /// <summary>
        /// Its single member Version is 0.
        /// </summary>
        internal enum GenericTag
        {
          Version
        }

        /// <summary>
        /// Its single member Entry is 0.
        /// </summary>
        internal enum ExtraTag
        {
          Entry
        }

        /// <summary>
        /// No members, so only a cast such as (SpatialTag)0 can produce a value. The spatialTags
        /// table starts empty.
        /// </summary>
        internal enum SpatialTag
        {
        }

        internal enum TemplateTag
        {
        }

        internal enum ExternalTag
        {
        }

        /// <summary>
        /// Like SpatialTag, TemplateTag and ExternalTag, this declares no members, and importTags
        /// is created empty with nothing added to it in the static constructor.
        /// </summary>
        internal enum ImportTag
        {
        }
    }
}
