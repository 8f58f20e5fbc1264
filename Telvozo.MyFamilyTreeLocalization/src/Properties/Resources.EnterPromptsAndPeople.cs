/*
 * Exposes named interface strings as static read-only properties. Each getter passes a fixed
 * string key to the class's GetString method and returns the result unchanged. No getter stores or
 * caches a value, so every read calls GetString again and reflects whatever GetString returns at
 * that moment. Each key literal is spelled exactly like its property name, which keeps call sites
 * and lookup keys aligned. The single field holds a US English CultureInfo created once, when the
 * type's static fields are initialized.
 */
namespace Telvozo.MyFamilyTreeLocalization.Properties {
    public partial class Resources {

        /// <summary>
        /// Returns the entry for the key ADOP. Callers asking for Resources.ADOP get the entry with
        /// exactly that key, because the key and the property share one spelling.
        /// </summary>
        public static string ADOP {
            get {
                // The literal, not the property name, decides the lookup. Renaming the property
                // leaves the key ADOP intact, while editing the literal changes which entry is
                // fetched, even if the property name stays the same.
                return GetString("ADOP");
            }
        }

        /// <summary>
        /// ParentAdopted, ChildAdopted and Adopted pass three different keys. Each can therefore
        /// carry its own wording, and editing one entry does not affect the other two.
        /// </summary>
        public static string ParentAdopted {
            get {
                return GetString("ParentAdopted");
            }
        }

        public static string ChildAdopted {
            get {
                return GetString("ChildAdopted");
            }
        }

        public static string Adopted {
            get {
                return GetString("Adopted");
            }
        }

        /// <summary>
        /// Properties_Rating, Reports_Rating and Control_Rating differ only in the prefix before
        /// the underscore. That prefix is part of the key text: no code here splits or interprets
        /// it, so each is a separate lookup.
        /// </summary>
        public static string Properties_Rating {
            get {
                return GetString("Properties_Rating");
            }
        }

        public static string Reports_Rating {
            get {
                return GetString("Reports_Rating");
            }
        }

        /// <summary>
        /// Like every getter in this class, this one adds no null check or fallback text. Whatever
        /// GetString yields, null included, passes straight through to the caller.
        /// </summary>
        public static string MainWindow_RateTheApp {
            get {
                return GetString("MainWindow_RateTheApp");
            }
        }

        /// <summary>
        /// The getter is a single expression with no side effects of its own, so reading it
        /// repeatedly in a binding or a loop only repeats the GetString call.
        /// </summary>
        public static string Estimated {
            get {
                return GetString("Estimated");
            }
        }

        /// <summary>
        /// The prompt keys from here through PersonDetails_EnterMarkerName all follow an Enter
        /// naming pattern. That pattern is only a convention in the key text and is never checked
        /// or relied on by this code.
        /// </summary>
        public static string Sources_EnterMediaType {
            get {
                return GetString("Sources_EnterMediaType");
            }
        }

        /// <summary>
        /// Sources_EnterCallNumber and Sources_EnterPlace sit beside Sources_EnterMediaType as
        /// separate keys. The three prompts are fetched independently, and nothing here orders
        /// them.
        /// </summary>
        public static string Sources_EnterCallNumber {
            get {
                return GetString("Sources_EnterCallNumber");
            }
        }

        public static string Sources_EnterPlace {
            get {
                return GetString("Sources_EnterPlace");
            }
        }

        /// <summary>
        /// The PersonDetails_Enter keys cover several prompt texts. Adding another prompt means
        /// adding both an entry with the new key and a getter whose literal matches it exactly,
        /// including case.
        /// </summary>
        public static string PersonDetails_EnterRSID {
            get {
                return GetString("PersonDetails_EnterRSID");
            }
        }

        public static string PersonDetails_EnterRelationshipStatus {
            get {
                return GetString("PersonDetails_EnterRelationshipStatus");
            }
        }

        public static string PersonDetails_EnterChromosome {
            get {
                return GetString("PersonDetails_EnterChromosome");
            }
        }

        public static string PersonDetails_EnterGenotype {
            get {
                return GetString("PersonDetails_EnterGenotype");
            }
        }

        /// <summary>
        /// The prefix here is PhoneticCalculator rather than PersonDetails, so this prompt text is
        /// kept apart from the person prompts above even though the getters share one shape.
        /// </summary>
        public static string PhoneticCalculator_EnterSurname {
            get {
                return GetString("PhoneticCalculator_EnterSurname");
            }
        }

        public static string PersonDetails_EnterPosition {
            get {
                return GetString("PersonDetails_EnterPosition");
            }
        }

        /// <summary>
        /// No string.Format or substitution happens here. Any placeholder inside the returned text
        /// reaches the caller untouched, so filling in a name is left to whoever uses the string.
        /// </summary>
        public static string Password_EnterPasswordFor {
            get {
                return GetString("Password_EnterPasswordFor");
            }
        }

        public static string PersonDetails_EnterTestName {
            get {
                return GetString("PersonDetails_EnterTestName");
            }
        }

        public static string PersonDetails_EnterAssociationType {
            get {
                return GetString("PersonDetails_EnterAssociationType");
            }
        }

        public static string PersonDetails_EnterAssociationName {
            get {
                return GetString("PersonDetails_EnterAssociationName");
            }
        }

        /// <summary>
        /// PersonDetails_EnterValue is the most generic key in the prompt group. Its text is still
        /// fetched under its own key and is not combined with any other entry.
        /// </summary>
        public static string PersonDetails_EnterValue {
            get {
                return GetString("PersonDetails_EnterValue");
            }
        }

        /// <summary>
        /// The long key is passed as one literal. A typo in either the property or the literal does
        /// not break compilation, but only the literal affects which entry GetString is asked for.
        /// </summary>
        public static string SearchControl_PleaseEnterAPlaceNameOrCoordinatesToNavigate {
            get {
                return GetString("SearchControl_PleaseEnterAPlaceNameOrCoordinatesToNavigate");
            }
        }

        public static string PersonDetails_EnterMarkerName {
            get {
                return GetString("PersonDetails_EnterMarkerName");
            }
        }

        /// <summary>
        /// Reports_Events, Sources_Events and OnThisDay_EventsOn are three distinct keys, so the
        /// same idea can read differently on each screen.
        /// </summary>
        public static string Reports_Events {
            get {
                return GetString("Reports_Events");
            }
        }

        public static string Sources_Events {
            get {
                return GetString("Sources_Events");
            }
        }

        /// <summary>
        /// This getter also does no formatting. If the stored text expects a date after it, the
        /// caller must append or insert that date itself.
        /// </summary>
        public static string OnThisDay_EventsOn {
            get {
                return GetString("OnThisDay_EventsOn");
            }
        }

        public static string Reports_EventsAssociatedWith {
            get {
                return GetString("Reports_EventsAssociatedWith");
            }
        }

        /// <summary>
        /// Citations_Event, PersonDetails_Event and Sources_Event are singular counterparts kept as
        /// separate keys, so renaming one does not rename the others.
        /// </summary>
        public static string Citations_Event {
            get {
                return GetString("Citations_Event");
            }
        }

        public static string PersonDetails_Event {
            get {
                return GetString("PersonDetails_Event");
            }
        }

        public static string Sources_Event {
            get {
                return GetString("Sources_Event");
            }
        }

        /// <summary>
        /// EVEN, ORDN and EVEN_ORDL are used as they stand. Each key is the uppercase property
        /// name, and the code attaches no meaning to the capitals or the underscore.
        /// </summary>
        public static string EVEN {
            get {
                return GetString("EVEN");
            }
        }

        public static string ORDN {
            get {
                return GetString("ORDN");
            }
        }

        public static string EVEN_ORDL {
            get {
                return GetString("EVEN_ORDL");
            }
        }

        /// <summary>
        /// Dates_To and Sentence_To are two keys that may hold similar text. Keeping them apart
        /// lets each context be translated on its own terms.
        /// </summary>
        public static string Dates_To {
            get {
                return GetString("Dates_To");
            }
        }

        public static string Sentence_To {
            get {
                return GetString("Sentence_To");
            }
        }

        /// <summary>
        /// Sentence_In follows the same Sentence prefix as Sentence_To. The shared prefix creates
        /// no link between them in code, and each is looked up alone.
        /// </summary>
        public static string Sentence_In {
            get {
                return GetString("Sentence_In");
            }
        }

        public static string Control_Rating {
            get {
                return GetString("Control_Rating");
            }
        }

        /// <summary>
        /// The Sources family of keys, from MainWindow_Sources to Sources_Sources, is a group of
        /// six separate lookups. Choosing the wrong one at a call site compiles fine but shows a
        /// different entry.
        /// </summary>
        public static string MainWindow_Sources {
            get {
                return GetString("MainWindow_Sources");
            }
        }

        public static string Reports_Sources {
            get {
                return GetString("Reports_Sources");
            }
        }

        /// <summary>
        /// Sources has no prefix at all. Because the key is the bare word, it is distinct from
        /// Sources_Sources and Statistics_Sources even where their stored texts might match.
        /// </summary>
        public static string Sources {
            get {
                return GetString("Sources");
            }
        }

        public static string Statistics_Sources {
            get {
                return GetString("Statistics_Sources");
            }
        }

        public static string Sources_Header {
            get {
                return GetString("Sources_Header");
            }
        }

        public static string Sources_Sources {
            get {
                return GetString("Sources_Sources");
            }
        }

        /// <summary>
        /// Type_SourceRepositoryCitation is one key even though its name joins three terms. The
        /// code does not assemble it from the Source and Citations entries.
        /// </summary>
        public static string Type_SourceRepositoryCitation {
            get {
                return GetString("Type_SourceRepositoryCitation");
            }
        }

        public static string Dates_SourceText {
            get {
                return GetString("Dates_SourceText");
            }
        }

        public static string Tasks_Source {
            get {
                return GetString("Tasks_Source");
            }
        }

        /// <summary>
        /// Source is the unprefixed singular. Reports_Source, Citations_Source, Type_Source and
        /// Tasks_Source are further separate keys with the same word after the prefix.
        /// </summary>
        public static string Source {
            get {
                return GetString("Source");
            }
        }

        public static string Reports_Source {
            get {
                return GetString("Reports_Source");
            }
        }

        public static string Citations_Source {
            get {
                return GetString("Citations_Source");
            }
        }

        public static string Type_Source {
            get {
                return GetString("Type_Source");
            }
        }

        /// <summary>
        /// Reports_SourcesReport and Reports_SourcesReportTitle are adjacent but independent.
        /// Changing the report title entry leaves the report name entry as it was.
        /// </summary>
        public static string Reports_SourcesReport {
            get {
                return GetString("Reports_SourcesReport");
            }
        }

        public static string Reports_SourcesReportTitle {
            get {
                return GetString("Reports_SourcesReportTitle");
            }
        }

        /// <summary>
        /// The position of a getter in this file has no effect on lookup.
        /// Relationships_CollateralDegree and Sagittarius sit next to each other with no relation
        /// in code.
        /// </summary>
        public static string Relationships_CollateralDegree {
            get {
                return GetString("Relationships_CollateralDegree");
            }
        }

        public static string Sagittarius {
            get {
                return GetString("Sagittarius");
            }
        }

        /// <summary>
        /// The Family keys repeat one word under many prefixes. Family, MainWindow_Family,
        /// PersonDetails_Family and ReportsFamily each reach their own entry.
        /// </summary>
        public static string PersonDetails_Family {
            get {
                return GetString("PersonDetails_Family");
            }
        }

        public static string MainWindow_FamilyChart {
            get {
                return GetString("MainWindow_FamilyChart");
            }
        }

        public static string MainWindow_Family {
            get {
                return GetString("MainWindow_Family");
            }
        }

        public static string Family {
            get {
                return GetString("Family");
            }
        }

        public static string MainWindow_Families {
            get {
                return GetString("MainWindow_Families");
            }
        }

        public static string Relationships_Header {
            get {
                return GetString("Relationships_Header");
            }
        }

        public static string Statistics_Families {
            get {
                return GetString("Statistics_Families");
            }
        }

        public static string Reports_FamilyReportTitle {
            get {
                return GetString("Reports_FamilyReportTitle");
            }
        }

        /// <summary>
        /// ReportsFamily has no underscore, unlike Reports_FamilyReportTitle. Because lookup uses
        /// the exact literal, adding an underscore here would ask for a different key.
        /// </summary>
        public static string ReportsFamily {
            get {
                return GetString("ReportsFamily");
            }
        }

        public static string Chart_FamilyChart {
            get {
                return GetString("Chart_FamilyChart");
            }
        }

        /// <summary>
        /// PersonDetails_FamilyData, FamilyData_Header and MainWindow_FamilyData are three keys
        /// that can label the same area from different places.
        /// </summary>
        public static string PersonDetails_FamilyData {
            get {
                return GetString("PersonDetails_FamilyData");
            }
        }

        public static string FamilyData_Header {
            get {
                return GetString("FamilyData_Header");
            }
        }

        public static string MainWindow_FamilyData {
            get {
                return GetString("MainWindow_FamilyData");
            }
        }

        /// <summary>
        /// Type_FamilyProperties shares the Type prefix with Type_Source and Type_Tag. As with
        /// every prefix, only the full literal matters to the lookup.
        /// </summary>
        public static string Type_FamilyProperties {
            get {
                return GetString("Type_FamilyProperties");
            }
        }

        /// <summary>
        /// The Dialogs and Gedcom message keys return whole messages in one call. Any detail such
        /// as a version number or file name is not inserted by these getters.
        /// </summary>
        public static string Dialogs_ThisVersionOfGedcomIsNotSupported {
            get {
                return GetString("Dialogs_ThisVersionOfGedcomIsNotSupported");
            }
        }

        public static string OnThisDay_Today {
            get {
                return GetString("OnThisDay_Today");
            }
        }

        public static string Properties_Encryption {
            get {
                return GetString("Properties_Encryption");
            }
        }

        public static string Dialogs_GedcomVersionNotRecognised {
            get {
                return GetString("Dialogs_GedcomVersionNotRecognised");
            }
        }

        /// <summary>
        /// Gedcom_UnableToDetectEncoding is fetched like any other entry. The getter performs no
        /// encoding detection itself and just supplies the text.
        /// </summary>
        public static string Gedcom_UnableToDetectEncoding {
            get {
                return GetString("Gedcom_UnableToDetectEncoding");
            }
        }

        /// <summary>
        /// The old-version and new-version compatibility messages have separate keys, so each
        /// direction can be worded differently.
        /// </summary>
        public static string Dialogs_OldVersionCompatibilityMessage {
            get {
                return GetString("Dialogs_OldVersionCompatibilityMessage");
            }
        }

        public static string Dialogs_NewVersionCompatibilityMessage {
            get {
                return GetString("Dialogs_NewVersionCompatibilityMessage");
            }
        }

        /// <summary>
        /// This message key is returned as stored. Whether and when it is shown depends on the
        /// caller, since the getter has no condition of its own.
        /// </summary>
        public static string Dialogs_OneDriveFileUnavailable {
            get {
                return GetString("Dialogs_OneDriveFileUnavailable");
            }
        }

        /// <summary>
        /// OnThisDay_Header and MainWindow_OnThisDay are separate. The OnThisDay_Today key above
        /// joins them in that area without any shared code.
        /// </summary>
        public static string OnThisDay_Header {
            get {
                return GetString("OnThisDay_Header");
            }
        }

        public static string MainWindow_OnThisDay {
            get {
                return GetString("MainWindow_OnThisDay");
            }
        }

        /// <summary>
        /// The font keys under StoryViewer, Options and Chart are six independent entries. No
        /// getter checks or applies a font, and each only supplies label text.
        /// </summary>
        public static string StoryViewer_Font {
            get {
                return GetString("StoryViewer_Font");
            }
        }

        public static string Options_Font {
            get {
                return GetString("Options_Font");
            }
        }

        public static string StoryViewer_FontSize {
            get {
                return GetString("StoryViewer_FontSize");
            }
        }

        public static string Chart_FontSize {
            get {
                return GetString("Chart_FontSize");
            }
        }

        public static string StoryViewer_FontColor {
            get {
                return GetString("StoryViewer_FontColor");
            }
        }

        public static string Chart_Font {
            get {
                return GetString("Chart_Font");
            }
        }

        /// <summary>
        /// SwedishCalendar is an unprefixed key. The getter supplies only the name text and
        /// performs no calendar conversion.
        /// </summary>
        public static string SwedishCalendar {
            get {
                return GetString("SwedishCalendar");
            }
        }

        public static string PersonDetails_Temple {
            get {
                return GetString("PersonDetails_Temple");
            }
        }

        /// <summary>
        /// Light and Photos_Lightness are distinct keys despite the shared stem. Neither getter
        /// computes a lightness value.
        /// </summary>
        public static string Light {
            get {
                return GetString("Light");
            }
        }

        public static string Photos_Lightness {
            get {
                return GetString("Photos_Lightness");
            }
        }

        public static string Blond {
            get {
                return GetString("Blond");
            }
        }

        public static string Citations_SourceGroup {
            get {
                return GetString("Citations_SourceGroup");
            }
        }

        public static string Control_FamilyChartNode {
            get {
                return GetString("Control_FamilyChartNode");
            }
        }

        /// <summary>
        /// Sextuplet and FACT_Height continue the flat list of keys. FACT_Height keeps its
        /// uppercase prefix exactly as written in the literal.
        /// </summary>
        public static string Sextuplet {
            get {
                return GetString("Sextuplet");
            }
        }

        public static string FACT_Height {
            get {
                return GetString("FACT_Height");
            }
        }

        /// <summary>
        /// Green and Options_Green are two keys, so the colour name can differ between general use
        /// and the options screen.
        /// </summary>
        public static string Green {
            get {
                return GetString("Green");
            }
        }

        public static string Options_Green {
            get {
                return GetString("Options_Green");
            }
        }

        public static string Low {
            get {
                return GetString("Low");
            }
        }

        /// <summary>
        /// Options_Maps and Map differ in both prefix and plural, so they are two unrelated
        /// lookups.
        /// </summary>
        public static string Options_Maps {
            get {
                return GetString("Options_Maps");
            }
        }

        public static string Map {
            get {
                return GetString("Map");
            }
        }

        public static string StoryViewer_Bullets {
            get {
                return GetString("StoryViewer_Bullets");
            }
        }

        /// <summary>
        /// RelationshipCalculator_Steps, FamilyData_Steps and Statistics_StepsAway are separate
        /// step labels. None computes a step count: each returns only the text.
        /// </summary>
        public static string RelationshipCalculator_Steps {
            get {
                return GetString("RelationshipCalculator_Steps");
            }
        }

        public static string FamilyData_Steps {
            get {
                return GetString("FamilyData_Steps");
            }
        }

        public static string Statistics_StepsAway {
            get {
                return GetString("Statistics_StepsAway");
            }
        }

        /// <summary>
        /// ChildStep and Step are unprefixed keys. ChildStep is not built from Step plus another
        /// entry, and it is fetched as written.
        /// </summary>
        public static string ChildStep {
            get {
                return GetString("ChildStep");
            }
        }

        public static string Step {
            get {
                return GetString("Step");
            }
        }

        /// <summary>
        /// The media type keys across Multimedia, Sources, Properties, Filters and the bare
        /// MediaType are all separate entries for the same idea.
        /// </summary>
        public static string Multimedia_MediaTypeSort {
            get {
                return GetString("Multimedia_MediaTypeSort");
            }
        }

        public static string Sources_MediaType {
            get {
                return GetString("Sources_MediaType");
            }
        }

        public static string Properties_MediaType {
            get {
                return GetString("Properties_MediaType");
            }
        }

        /// <summary>
        /// Dialogs_WebPFiles returns its text as one string. If a caller needs a file-dialog
        /// filter, any required pattern must already be in the stored text, because nothing is
        /// added here.
        /// </summary>
        public static string Dialogs_WebPFiles {
            get {
                return GetString("Dialogs_WebPFiles");
            }
        }

        public static string Aka {
            get {
                return GetString("Aka");
            }
        }

        /// <summary>
        /// StoryViewer_Viewer, Multimedia_View and Photos_View are three view labels with
        /// independent keys. MainWindow_ViewHelp is a fourth, unrelated one.
        /// </summary>
        public static string StoryViewer_Viewer {
            get {
                return GetString("StoryViewer_Viewer");
            }
        }

        public static string Multimedia_View {
            get {
                return GetString("Multimedia_View");
            }
        }

        public static string Photos_View {
            get {
                return GetString("Photos_View");
            }
        }

        public static string MainWindow_ViewHelp {
            get {
                return GetString("MainWindow_ViewHelp");
            }
        }

        /// <summary>
        /// Wife and Relationships_Wife are separate, so the bare word and the relationship-screen
        /// word can be localized differently.
        /// </summary>
        public static string Wife {
            get {
                return GetString("Wife");
            }
        }

        public static string Relationships_Wife {
            get {
                return GetString("Relationships_Wife");
            }
        }

        public static string Reports_PeopleReportTitle {
            get {
                return GetString("Reports_PeopleReportTitle");
            }
        }

        /// <summary>
        /// Reports_PlacesOption4 contains a digit in its key. The digit is plain key text, and
        /// nothing here indexes a list of options by it.
        /// </summary>
        public static string Reports_PlacesOption4 {
            get {
                return GetString("Reports_PlacesOption4");
            }
        }

        /// <summary>
        /// The People keys under many prefixes each reach their own entry. PeopleList and People
        /// differ in the full literal, so they are distinct.
        /// </summary>
        public static string PeopleList {
            get {
                return GetString("PeopleList");
            }
        }

        public static string PlacesReport_People {
            get {
                return GetString("PlacesReport_People");
            }
        }

        public static string Chart_People {
            get {
                return GetString("Chart_People");
            }
        }

        public static string People {
            get {
                return GetString("People");
            }
        }

        public static string Options_People {
            get {
                return GetString("Options_People");
            }
        }

        public static string PersonDetails_People {
            get {
                return GetString("PersonDetails_People");
            }
        }

        public static string Tags_People {
            get {
                return GetString("Tags_People");
            }
        }

        public static string Statistics_People {
            get {
                return GetString("Statistics_People");
            }
        }

        /// <summary>
        /// The Reports_People keys name report texts only. None of these getters runs a check on
        /// any person's data: each returns just the title or label text.
        /// </summary>
        public static string Reports_PeopleWithNoParents {
            get {
                return GetString("Reports_PeopleWithNoParents");
            }
        }

        public static string Reports_PeopleWithEventsAfterDeath {
            get {
                return GetString("Reports_PeopleWithEventsAfterDeath");
            }
        }

        public static string Reports_PeopleWithEventsBeforeBirth {
            get {
                return GetString("Reports_PeopleWithEventsBeforeBirth");
            }
        }

        /// <summary>
        /// The 10 in this key is part of the text only. Nothing in this getter compares a count,
        /// and changing the stored wording does not change any threshold.
        /// </summary>
        public static string Reports_MoreThan10Children {
            get {
                return GetString("Reports_MoreThan10Children");
            }
        }

        public static string Reports_PeopleMuchOlderThanTheirSpouse {
            get {
                return GetString("Reports_PeopleMuchOlderThanTheirSpouse");
            }
        }

        public static string Reports_PeopleBornAfterTheyDied {
            get {
                return GetString("Reports_PeopleBornAfterTheyDied");
            }
        }

        public static string Reports_PeopleBornAfterTheirSpouseDied {
            get {
                return GetString("Reports_PeopleBornAfterTheirSpouseDied");
            }
        }

        public static string Reports_PeopleBornOnSameDayAsASibling {
            get {
                return GetString("Reports_PeopleBornOnSameDayAsASibling");
            }
        }

        /// <summary>
        /// The numbers in Reports_PeopleDiedOver80, Reports_MarriedOver40, Reports_ParentsUnder18
        /// and similar keys are also key text. The getters never parse them.
        /// </summary>
        public static string Reports_PeopleDiedOver80 {
            get {
                return GetString("Reports_PeopleDiedOver80");
            }
        }

        public static string Reports_MarriedOver40 {
            get {
                return GetString("Reports_MarriedOver40");
            }
        }

        public static string Reports_PeopleMarriedVeryYoung {
            get {
                return GetString("Reports_PeopleMarriedVeryYoung");
            }
        }

        public static string Reports_ParentsUnder18 {
            get {
                return GetString("Reports_ParentsUnder18");
            }
        }

        public static string Reports_ParentsOver40 {
            get {
                return GetString("Reports_ParentsOver40");
            }
        }

        public static string Reports_PeopleMarriedVeryOld {
            get {
                return GetString("Reports_PeopleMarriedVeryOld");
            }
        }

        public static string Reports_DeceasedPeopleWhoseAgeIsTooLarge {
            get {
                return GetString("Reports_DeceasedPeopleWhoseAgeIsTooLarge");
            }
        }

        public static string Reports_PeopleWithDeceasedEventsBeforeDeath {
            get {
                return GetString("Reports_PeopleWithDeceasedEventsBeforeDeath");
            }
        }

        public static string Reports_PeopleAssociatedWith {
            get {
                return GetString("Reports_PeopleAssociatedWith");
            }
        }

        public static string Reports_MarriedUnder18 {
            get {
                return GetString("Reports_MarriedUnder18");
            }
        }

        /// <summary>
        /// Reports_PeopleWithMoreThan2NaturalParents and Reports_MoreThan2Spouses embed the digit 2
        /// in their literals. Writing "Two" instead would ask for a different entry.
        /// </summary>
        public static string Reports_PeopleWithMoreThan2NaturalParents {
            get {
                return GetString("Reports_PeopleWithMoreThan2NaturalParents");
            }
        }

        public static string Reports_MoreThan2Spouses {
            get {
                return GetString("Reports_MoreThan2Spouses");
            }
        }

        /// <summary>
        /// Statistics_PeopleWithMostChildren is the one Statistics key in this people group. It is
        /// looked up the same way, with no sorting or counting here.
        /// </summary>
        public static string Statistics_PeopleWithMostChildren {
            get {
                return GetString("Statistics_PeopleWithMostChildren");
            }
        }

        public static string Reports_PeopleWithOnlyOneParent {
            get {
                return GetString("Reports_PeopleWithOnlyOneParent");
            }
        }

        /// <summary>
        /// Reports_PeopleWithDuplicatelyNamedChildren closes the people reports. Its spelling must
        /// match the stored key exactly for the lookup to target the intended entry.
        /// </summary>
        public static string Reports_PeopleWithDuplicatelyNamedChildren {
            get {
                return GetString("Reports_PeopleWithDuplicatelyNamedChildren");
            }
        }

        /// <summary>
        /// SpellCheck_Dictionary, Words and Magazine are unrelated neighbours. This getter does no
        /// spell checking and only returns the label.
        /// </summary>
        public static string SpellCheck_Dictionary {
            get {
                return GetString("SpellCheck_Dictionary");
            }
        }

        public static string Words {
            get {
                return GetString("Words");
            }
        }

        public static string Magazine {
            get {
                return GetString("Magazine");
            }
        }

        public static string Pisces {
            get {
                return GetString("Pisces");
            }
        }

        /// <summary>
        /// The tag keys, from Multimedia_TagSort through Properties_Tags, are independent entries
        /// that reuse the word Tag or Tags under different prefixes.
        /// </summary>
        public static string Multimedia_TagSort {
            get {
                return GetString("Multimedia_TagSort");
            }
        }

        public static string Gedcom_Tag {
            get {
                return GetString("Gedcom_Tag");
            }
        }

        public static string Type_Tag {
            get {
                return GetString("Type_Tag");
            }
        }

        public static string PersonDetails_Marker {
            get {
                return GetString("PersonDetails_Marker");
            }
        }

        public static string Reports_Marker {
            get {
                return GetString("Reports_Marker");
            }
        }

        /// <summary>
        /// Gedcom_MultipleLines is returned as stored. If the stored text contains line breaks,
        /// they pass through unchanged, since the getter neither splits nor trims.
        /// </summary>
        public static string Gedcom_MultipleLines {
            get {
                return GetString("Gedcom_MultipleLines");
            }
        }

        public static string MainWindow_Tags {
            get {
                return GetString("MainWindow_Tags");
            }
        }

        public static string Tags_Tags {
            get {
                return GetString("Tags_Tags");
            }
        }

        public static string Statistics_Tags {
            get {
                return GetString("Statistics_Tags");
            }
        }

        public static string PersonDetails_Tags {
            get {
                return GetString("PersonDetails_Tags");
            }
        }

        public static string Tags_Header {
            get {
                return GetString("Tags_Header");
            }
        }

        public static string FamilyData_Tags {
            get {
                return GetString("FamilyData_Tags");
            }
        }

        public static string Reports_Tags {
            get {
                return GetString("Reports_Tags");
            }
        }

        public static string Properties_Tags {
            get {
                return GetString("Properties_Tags");
            }
        }

        /// <summary>
        /// Relationships_SonInLaw and Relationships_ChildInLaw are separate keys, so the specific
        /// and general forms can be chosen by the caller.
        /// </summary>
        public static string Relationships_SonInLaw {
            get {
                return GetString("Relationships_SonInLaw");
            }
        }

        public static string Relationships_ChildInLaw {
            get {
                return GetString("Relationships_ChildInLaw");
            }
        }

        /// <summary>
        /// The Filters keys mirror names found earlier, such as StepsAway, MediaType and Tag, but
        /// with their own prefix. Filter labels can therefore change without affecting the others.
        /// </summary>
        public static string Filters_StepsAway {
            get {
                return GetString("Filters_StepsAway");
            }
        }

        public static string Filters_MediaType {
            get {
                return GetString("Filters_MediaType");
            }
        }

        public static string MediaType {
            get {
                return GetString("MediaType");
            }
        }

        /// <summary>
        /// The Control keys, such as Control_Star, Control_TagCloudItem and Control_TagCloud, are
        /// ordinary lookups like the rest. The Control prefix triggers no special handling.
        /// </summary>
        public static string Control_Star {
            get {
                return GetString("Control_Star");
            }
        }

        public static string Filters_Tag {
            get {
                return GetString("Filters_Tag");
            }
        }

        public static string Tag {
            get {
                return GetString("Tag");
            }
        }

        public static string Control_TagCloudItem {
            get {
                return GetString("Control_TagCloudItem");
            }
        }

        public static string Control_TagCloud {
            get {
                return GetString("Control_TagCloud");
            }
        }

        /// <summary>
        /// The overwrite prompt is returned without a file name inserted. Any file name the message
        /// needs must be added by the caller.
        /// </summary>
        public static string Dialogs_PromptOverwriteFile {
            get {
                return GetString("Dialogs_PromptOverwriteFile");
            }
        }

        /// <summary>
        /// Options_DisableScreenCapture supplies only the option's text. The getter itself neither
        /// reads nor changes any capture setting.
        /// </summary>
        public static string Options_DisableScreenCapture {
            get {
                return GetString("Options_DisableScreenCapture");
            }
        }

        /// <summary>
        /// Holds the specific culture for en-US, created once by CreateSpecificCulture during
        /// static initialization. The field is private and not readonly, so code inside Resources
        /// could still replace it after initialization.
        /// </summary>
        private static global::System.Globalization.CultureInfo _usCultureInfo = global::System.Globalization.CultureInfo.CreateSpecificCulture("en-US");
    }
}
