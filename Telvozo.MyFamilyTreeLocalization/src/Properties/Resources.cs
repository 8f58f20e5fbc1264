/*
 * Exposes a set of read-only static string properties, each of which passes one fixed key to the
 * class's GetString method and returns the result unchanged. In every getter the key is a string
 * literal spelled exactly like the property name. That gives callers compile-time names, while the
 * lookup itself still goes by text. None of these properties caches, trims or formats the value,
 * so each read makes a fresh GetString call. The class holds no fields in this part, and callers
 * read the properties directly off the type without creating an instance.
 */
namespace Telvozo.MyFamilyTreeLocalization.Properties {


    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    public partial class Resources {
        
	    /// <summary>
	    /// Only a getter is declared, so callers cannot assign new text here. A different result
	    /// for this property can only come from what GetString returns for the key
	    /// "TreeManager_Delete".
	    /// </summary>
	    public static string TreeManager_Delete {
			get {
				// The literal, not the property name, decides what GetString receives. Renaming
				// the property leaves the key "TreeManager_Delete" as it is. Editing only the
				// literal changes the text every caller sees, and nothing fails to compile.
				return GetString("TreeManager_Delete");
			}
		}
			
	    /// <summary>
	    /// Each PersonDetails_Delete property passes its own distinct key. Two of them return equal
	    /// text only when GetString yields equal values for both keys; nothing in this class links
	    /// them.
	    /// </summary>
	    public static string PersonDetails_DeleteChildRelationship {
			get {
				return GetString("PersonDetails_DeleteChildRelationship");
			}
		}
			
	    public static string PersonDetails_DeleteDNATestResult {
			get {
				return GetString("PersonDetails_DeleteDNATestResult");
			}
		}
			
	    /// <summary>
	    /// This key and the one in PersonDetails_DeleteSTR differ only in their last two letters,
	    /// "NP" against "TR". A slip in either literal would point that property at a different key
	    /// with no compile error.
	    /// </summary>
	    public static string PersonDetails_DeleteSNP {
			get {
				return GetString("PersonDetails_DeleteSNP");
			}
		}
			
	    public static string PersonDetails_DeleteSTR {
			get {
				return GetString("PersonDetails_DeleteSTR");
			}
		}
			
	    /// <summary>
	    /// The key is "PersonDetails_DeleteAssociation" in full. The underscore and prefix are just
	    /// characters in the literal, passed in one piece; nothing here splits the key into a group
	    /// and a name.
	    /// </summary>
	    public static string PersonDetails_DeleteAssociation {
			get {
				return GetString("PersonDetails_DeleteAssociation");
			}
		}
			
	    public static string Authors_Delete {
			get {
				return GetString("Authors_Delete");
			}
		}
			
	    public static string PersonDetails_DeleteCurrentPerson {
			get {
				return GetString("PersonDetails_DeleteCurrentPerson");
			}
		}
			
	    public static string PersonDetails_DeleteFact {
			get {
				return GetString("PersonDetails_DeleteFact");
			}
		}
			
	    public static string FamilyData_Delete {
			get {
				return GetString("FamilyData_Delete");
			}
		}
			
	    public static string Notes_DeleteNote {
			get {
				return GetString("Notes_DeleteNote");
			}
		}
			
	    public static string PersonDetails_DeleteRelationship {
			get {
				return GetString("PersonDetails_DeleteRelationship");
			}
		}
			
	    public static string Sources_DeleteRepositoryCitation {
			get {
				return GetString("Sources_DeleteRepositoryCitation");
			}
		}
			
	    public static string Sources_DeleteRepository {
			get {
				return GetString("Sources_DeleteRepository");
			}
		}
			
	    public static string PersonDetails_DeleteSpouseRelationship {
			get {
				return GetString("PersonDetails_DeleteSpouseRelationship");
			}
		}
			
	    public static string PersonDetails_DeleteSpouse {
			get {
				return GetString("PersonDetails_DeleteSpouse");
			}
		}
			
	    public static string Tasks_Delete {
			get {
				return GetString("Tasks_Delete");
			}
		}
			
	    public static string PersonDetails_DeleteChild {
			get {
				return GetString("PersonDetails_DeleteChild");
			}
		}
			
	    public static string PersonDetails_DeleteName {
			get {
				return GetString("PersonDetails_DeleteName");
			}
		}
			
	    public static string Places_DeletePlace {
			get {
				return GetString("Places_DeletePlace");
			}
		}
			
	    /// <summary>
	    /// Tags_DeleteAllTags and Properties_DeleteAllTags share the same suffix but are separate
	    /// keys with separate GetString calls. Changing the text behind one has no effect on the
	    /// other through this code.
	    /// </summary>
	    public static string Tags_DeleteAllTags {
			get {
				return GetString("Tags_DeleteAllTags");
			}
		}
			
	    public static string Properties_DeleteAllTags {
			get {
				return GetString("Properties_DeleteAllTags");
			}
		}
			
	    public static string Sources_DeleteEvent {
			get {
				return GetString("Sources_DeleteEvent");
			}
		}
			
	    public static string Sources_Delete {
			get {
				return GetString("Sources_Delete");
			}
		}
			
	    public static string Tags_DeleteTag {
			get {
				return GetString("Tags_DeleteTag");
			}
		}
			
	    public static string Properties_DeleteTag {
			get {
				return GetString("Properties_DeleteTag");
			}
		}
			
	    /// <summary>
	    /// Citations_DeleteCitation and Citations_DeleteCitationButton differ only by the trailing
	    /// "Button". They are two separate entries, so callers must pick the right property for the
	    /// control they fill.
	    /// </summary>
	    public static string Citations_DeleteCitation {
			get {
				return GetString("Citations_DeleteCitation");
			}
		}
			
	    public static string Citations_DeleteCitationButton {
			get {
				return GetString("Citations_DeleteCitationButton");
			}
		}
			
	    /// <summary>
	    /// The Clear properties from Filter_ClearFilterText down to SearchControl_ClearResults each
	    /// forward their own literal. SearchControl_ClearSearchText and SearchControl_ClearResults
	    /// share a prefix but are still looked up one at a time.
	    /// </summary>
	    public static string Filter_ClearFilterText {
			get {
				return GetString("Filter_ClearFilterText");
			}
		}
			
	    public static string StoryViewer_ClearFormatting {
			get {
				return GetString("StoryViewer_ClearFormatting");
			}
		}
			
	    public static string MainWindow_ClearRecentFiles {
			get {
				return GetString("MainWindow_ClearRecentFiles");
			}
		}
			
	    public static string SearchControl_ClearSearchText {
			get {
				return GetString("SearchControl_ClearSearchText");
			}
		}
			
	    public static string Merge_ClearSelection {
			get {
				return GetString("Merge_ClearSelection");
			}
		}
			
	    public static string SearchControl_ClearResults {
			get {
				return GetString("SearchControl_ClearResults");
			}
		}
			
	    /// <summary>
	    /// The key is passed exactly as the four capital letters of the property name, with no
	    /// prefix. It sits in the same flat set of keys as the prefixed ones.
	    /// </summary>
	    public static string RETI {
			get {
				return GetString("RETI");
			}
		}
			
	    public static string Dialogs_JpegXRFiles {
			get {
				return GetString("Dialogs_JpegXRFiles");
			}
		}
			
	    public static string Dialogs_JpgFiles {
			get {
				return GetString("Dialogs_JpgFiles");
			}
		}
			
	    /// <summary>
	    /// JapaneseCalendar and JapaneseLunisolarCalendar are distinct keys. The second is not
	    /// built from the first, so each must exist separately for its property to return anything
	    /// GetString maps to it.
	    /// </summary>
	    public static string JapaneseCalendar {
			get {
				return GetString("JapaneseCalendar");
			}
		}
			
	    public static string JapaneseLunisolarCalendar {
			get {
				return GetString("JapaneseLunisolarCalendar");
			}
		}
			
	    public static string Statistics_YoungestLivingPerson {
			get {
				return GetString("Statistics_YoungestLivingPerson");
			}
		}
			
	    public static string Statistics_YoungestParents {
			get {
				return GetString("Statistics_YoungestParents");
			}
		}
			
	    public static string Statistics_YoungestWhenFirstDivorced {
			get {
				return GetString("Statistics_YoungestWhenFirstDivorced");
			}
		}
			
	    public static string Statistics_YoungestWhenFirstMarried {
			get {
				return GetString("Statistics_YoungestWhenFirstMarried");
			}
		}
			
	    /// <summary>
	    /// An unprefixed key is passed as written, the same as the prefixed ones; this property
	    /// does nothing different from the grouped properties.
	    /// </summary>
	    public static string Taurus {
			get {
				return GetString("Taurus");
			}
		}
			
	    public static string Password_ProtectionWarning {
			get {
				return GetString("Password_ProtectionWarning");
			}
		}
			
	    public static string Password_EncryptionWarning {
			get {
				return GetString("Password_EncryptionWarning");
			}
		}
			
	    /// <summary>
	    /// The property only fetches text under this key. No behaviour in this class depends on
	    /// what the returned text says.
	    /// </summary>
	    public static string NoAction {
			get {
				return GetString("NoAction");
			}
		}
			
	    public static string Anniversaries {
			get {
				return GetString("Anniversaries");
			}
		}
			
	    /// <summary>
	    /// Anniversaries, Reports_AnniversariesReportTitle, AnniversariesCalendar and
	    /// Reports_AnniversariesCalendarReportTitle are four independent keys. Sharing a stem does
	    /// not make one fall back to another here.
	    /// </summary>
	    public static string Reports_AnniversariesReportTitle {
			get {
				return GetString("Reports_AnniversariesReportTitle");
			}
		}
			
	    public static string AnniversariesCalendar {
			get {
				return GetString("AnniversariesCalendar");
			}
		}
			
	    public static string Reports_AnniversariesCalendarReportTitle {
			get {
				return GetString("Reports_AnniversariesCalendarReportTitle");
			}
		}
			
	    public static string PersonDetails_MoveUp {
			get {
				return GetString("PersonDetails_MoveUp");
			}
		}
			
	    public static string PersonDetails_MoveDown {
			get {
				return GetString("PersonDetails_MoveDown");
			}
		}
			
	    public static string JulianCalendar {
			get {
				return GetString("JulianCalendar");
			}
		}
			
	    public static string Black {
			get {
				return GetString("Black");
			}
		}
			
	    public static string Statistics_YourBloodRelatives {
			get {
				return GetString("Statistics_YourBloodRelatives");
			}
		}
			
	    public static string Statistics_YourDescendants {
			get {
				return GetString("Statistics_YourDescendants");
			}
		}
			
	    public static string Statistics_YourAncestors {
			get {
				return GetString("Statistics_YourAncestors");
			}
		}
			
	    public static string Statistics_YourDirectAncestors {
			get {
				return GetString("Statistics_YourDirectAncestors");
			}
		}
			
	    public static string Dialogs_KmlFiles {
			get {
				return GetString("Dialogs_KmlFiles");
			}
		}
			
	    public static string Dialogs_KmzFiles {
			get {
				return GetString("Dialogs_KmzFiles");
			}
		}
			
	    public static string Dialogs_CsvFiles {
			get {
				return GetString("Dialogs_CsvFiles");
			}
		}
			
	    public static string Statistics_WhenPeopleWereBornDecades {
			get {
				return GetString("Statistics_WhenPeopleWereBornDecades");
			}
		}
			
	    public static string Statistics_WhenPeopleWereBornMonths {
			get {
				return GetString("Statistics_WhenPeopleWereBornMonths");
			}
		}
			
	    public static string Statistics_WhenPeopleDiedDecades {
			get {
				return GetString("Statistics_WhenPeopleDiedDecades");
			}
		}
			
	    public static string Statistics_WhenPeopleDiedMonths {
			get {
				return GetString("Statistics_WhenPeopleDiedMonths");
			}
		}
			
	    public static string Statistics_WhenPeopleMarriedDecades {
			get {
				return GetString("Statistics_WhenPeopleMarriedDecades");
			}
		}
			
	    public static string Statistics_WhenPeopleMarriedMonths {
			get {
				return GetString("Statistics_WhenPeopleMarriedMonths");
			}
		}
			
	    /// <summary>
	    /// The text is returned as-is. This getter does no formatting, so if the entry contains
	    /// placeholders, filling them in is up to the caller.
	    /// </summary>
	    public static string Error_AnExceptionOfTypeOccurredInMethod {
			get {
				return GetString("Error_AnExceptionOfTypeOccurredInMethod");
			}
		}
			
	    public static string Dialogs_PermissionsMessage {
			get {
				return GetString("Dialogs_PermissionsMessage");
			}
		}
			
	    public static string Statistics_WhenPeopleDivorcedDecades {
			get {
				return GetString("Statistics_WhenPeopleDivorcedDecades");
			}
		}
			
	    public static string Neighbor {
			get {
				return GetString("Neighbor");
			}
		}
			
	    public static string Scroll_LeftEdge {
			get {
				return GetString("Scroll_LeftEdge");
			}
		}
			
	    public static string Properties_Language {
			get {
				return GetString("Properties_Language");
			}
		}
			
	    public static string Places_Language {
			get {
				return GetString("Places_Language");
			}
		}
			
	    public static string Notes_Language {
			get {
				return GetString("Notes_Language");
			}
		}
			
	    public static string Authors_Languages {
			get {
				return GetString("Authors_Languages");
			}
		}
			
	    public static string About_LanguagePack {
			get {
				return GetString("About_LanguagePack");
			}
		}
			
	    public static string Reports_CalendarYear {
			get {
				return GetString("Reports_CalendarYear");
			}
		}
			
	    public static string Dates_Calendar {
			get {
				return GetString("Dates_Calendar");
			}
		}
			
	    public static string Reports_Calendar {
			get {
				return GetString("Reports_Calendar");
			}
		}
			
	    /// <summary>
	    /// Like every getter in this class, this one has no branch. The same key is sent on every
	    /// read whatever the caller or current state.
	    /// </summary>
	    public static string Relationships_CanonDegree {
			get {
				return GetString("Relationships_CanonDegree");
			}
		}
			
	    public static string FACT_MilitarySerialNumber {
			get {
				return GetString("FACT_MilitarySerialNumber");
			}
		}
			
	    public static string EVEN_MilitaryEnlistment {
			get {
				return GetString("EVEN_MilitaryEnlistment");
			}
		}
			
	    public static string EVEN_MilitaryService {
			get {
				return GetString("EVEN_MilitaryService");
			}
		}
			
	    /// <summary>
	    /// Generation, Reports_Generation, Statistics_Generations, Statistics_GenerationsAway,
	    /// FamilyData_Generations, Chart_Generations and Reports_NumberOfGenerations are seven
	    /// separate keys. The singular and plural spellings are kept exactly as written in each
	    /// literal.
	    /// </summary>
	    public static string Generation {
			get {
				return GetString("Generation");
			}
		}
			
	    public static string Reports_Generation {
			get {
				return GetString("Reports_Generation");
			}
		}
			
	    public static string Statistics_Generations {
			get {
				return GetString("Statistics_Generations");
			}
		}
			
	    public static string Statistics_GenerationsAway {
			get {
				return GetString("Statistics_GenerationsAway");
			}
		}
			
	    public static string FamilyData_Generations {
			get {
				return GetString("FamilyData_Generations");
			}
		}
			
	    public static string Chart_Generations {
			get {
				return GetString("Chart_Generations");
			}
		}
			
	    public static string Reports_NumberOfGenerations {
			get {
				return GetString("Reports_NumberOfGenerations");
			}
		}
			
	    public static string EVEN_Coronation {
			get {
				return GetString("EVEN_Coronation");
			}
		}
			
	    /// <summary>
	    /// The key is passed in capitals exactly as shown. Any change to its letters changes which
	    /// entry GetString is asked for.
	    /// </summary>
	    public static string CAST {
			get {
				return GetString("CAST");
			}
		}
			
	    public static string Category {
			get {
				return GetString("Category");
			}
		}
			
	    public static string Tasks_Category {
			get {
				return GetString("Tasks_Category");
			}
		}
			
	    public static string Reports_Category {
			get {
				return GetString("Reports_Category");
			}
		}
			
	    public static string Auburn {
			get {
				return GetString("Auburn");
			}
		}
			
	    public static string SpellCheck_Change {
			get {
				return GetString("SpellCheck_Change");
			}
		}
			
	    public static string MainWindow_ChangePassword {
			get {
				return GetString("MainWindow_ChangePassword");
			}
		}
			
	    public static string MainWindow_ChangeTheme {
			get {
				return GetString("MainWindow_ChangeTheme");
			}
		}
			
	    public static string SpellCheck_ChangeAll {
			get {
				return GetString("SpellCheck_ChangeAll");
			}
		}
			
	    public static string SpellCheck_ChangeTo {
			get {
				return GetString("SpellCheck_ChangeTo");
			}
		}
			
	    public static string PersonDetails_SwapOrder {
			get {
				return GetString("PersonDetails_SwapOrder");
			}
		}
			
	    /// <summary>
	    /// The property is a plain pass-through. Callers get whatever string GetString returns for
	    /// "Sources_ReplacementSources", with no default supplied here.
	    /// </summary>
	    public static string Sources_ReplacementSources {
			get {
				return GetString("Sources_ReplacementSources");
			}
		}
			
	    public static string Dates_IsLeapMonth {
			get {
				return GetString("Dates_IsLeapMonth");
			}
		}
			
	    public static string Dates_IsLeapDay {
			get {
				return GetString("Dates_IsLeapDay");
			}
		}
			
	    public static string PlacesReport_Journey {
			get {
				return GetString("PlacesReport_Journey");
			}
		}
			
	    public static string Ahnentafel {
			get {
				return GetString("Ahnentafel");
			}
		}
			
	    public static string ChineseLunisolarCalendar {
			get {
				return GetString("ChineseLunisolarCalendar");
			}
		}
			
	    /// <summary>
	    /// Other, OtherRelationship and MarriageOther are three unrelated keys as far as this code
	    /// goes. The shared word does not make them fall back to each other.
	    /// </summary>
	    public static string Other {
			get {
				return GetString("Other");
			}
		}
			
	    public static string OtherRelationship {
			get {
				return GetString("OtherRelationship");
			}
		}
			
	    public static string MarriageOther {
			get {
				return GetString("MarriageOther");
			}
		}
			
	    public static string SlideShow_Next {
			get {
				return GetString("SlideShow_Next");
			}
		}
			
	    public static string Notes_NextNote {
			get {
				return GetString("Notes_NextNote");
			}
		}
			
	    public static string Timeline_OtherEvents {
			get {
				return GetString("Timeline_OtherEvents");
			}
		}
			
	    public static string Dialogs_Error {
			get {
				return GetString("Dialogs_Error");
			}
		}
			
	    public static string Book {
			get {
				return GetString("Book");
			}
		}
			
	    public static string Gedcom_Encoding {
			get {
				return GetString("Gedcom_Encoding");
			}
		}
			
	    public static string Reports_CodingRegion {
			get {
				return GetString("Reports_CodingRegion");
			}
		}
			
	    public static string Dialogs_WhatInformationDoesThisProblemReportContain {
			get {
				return GetString("Dialogs_WhatInformationDoesThisProblemReportContain");
			}
		}
			
	    public static string Citations_Quality {
			get {
				return GetString("Citations_Quality");
			}
		}
			
	    public static string Tasks_Comments {
			get {
				return GetString("Tasks_Comments");
			}
		}
			
	    public static string Reports_Comments {
			get {
				return GetString("Reports_Comments");
			}
		}
			
	    public static string FACT_ContactAddress {
			get {
				return GetString("FACT_ContactAddress");
			}
		}
			
	    public static string FamilyData_ContactAddress {
			get {
				return GetString("FamilyData_ContactAddress");
			}
		}
			
	    public static string PersonDetails_ContactAddress {
			get {
				return GetString("PersonDetails_ContactAddress");
			}
		}
			
	    public static string Reports_ContactAddressListReportTitle {
			get {
				return GetString("Reports_ContactAddressListReportTitle");
			}
		}
			
	    public static string ContactAddressList {
			get {
				return GetString("ContactAddressList");
			}
		}
			
	    public static string Photos_Contrast {
			get {
				return GetString("Photos_Contrast");
			}
		}
			
	    public static string Photos_ContrastBrightness {
			get {
				return GetString("Photos_ContrastBrightness");
			}
		}
			
	    public static string DateCalculator_Convert {
			get {
				return GetString("DateCalculator_Convert");
			}
		}
			
	    public static string DateCalculator_ConvertADate {
			get {
				return GetString("DateCalculator_ConvertADate");
			}
		}
			
	    public static string Printers_Copies {
			get {
				return GetString("Printers_Copies");
			}
		}
			
	    public static string Menu_Copy {
			get {
				return GetString("Menu_Copy");
			}
		}
			
	    public static string Places_CopyCoordinatesAs {
			get {
				return GetString("Places_CopyCoordinatesAs");
			}
		}
			
	    public static string PersonDetails_CopyName {
			get {
				return GetString("PersonDetails_CopyName");
			}
		}
			
	    public static string Dialogs_CheckTextForIssues {
			get {
				return GetString("Dialogs_CheckTextForIssues");
			}
		}
			
	    public static string Gedcom_CheckTextForIssues {
			get {
				return GetString("Gedcom_CheckTextForIssues");
			}
		}
			
	    public static string Card {
			get {
				return GetString("Card");
			}
		}
			
	    public static string KoreanCalendar {
			get {
				return GetString("KoreanCalendar");
			}
		}
			
	    public static string KoreanLunisolarCalendar {
			get {
				return GetString("KoreanLunisolarCalendar");
			}
		}
			
	    public static string FACT_BloodGroup {
			get {
				return GetString("FACT_BloodGroup");
			}
		}
			
	    public static string Statistics_BloodGroups {
			get {
				return GetString("Statistics_BloodGroups");
			}
		}
			
	    public static string PersonDetails_CallName {
			get {
				return GetString("PersonDetails_CallName");
			}
		}
			
	    /// <summary>
	    /// CREM, BAPM, BAPL, CHR, BURI and DEAT follow the same pattern as RETI and CAST: the key
	    /// equals the property name in capitals with no prefix.
	    /// </summary>
	    public static string CREM {
			get {
				return GetString("CREM");
			}
		}
			
	    public static string BAPM {
			get {
				return GetString("BAPM");
			}
		}
			
	    public static string BAPL {
			get {
				return GetString("BAPL");
			}
		}
			
	    public static string GodParent {
			get {
				return GetString("GodParent");
			}
		}
			
	    public static string CHR {
			get {
				return GetString("CHR");
			}
		}
			
	    public static string StoryViewer_Italic {
			get {
				return GetString("StoryViewer_Italic");
			}
		}
			
	    public static string MainWindow_BackupAndShare {
			get {
				return GetString("MainWindow_BackupAndShare");
			}
		}
			
	    public static string PersonDetails_CreateRelationship {
			get {
				return GetString("PersonDetails_CreateRelationship");
			}
		}
			
	    public static string QuakerCalendar {
			get {
				return GetString("QuakerCalendar");
			}
		}
			
	    public static string Multimedia_AscendingSort {
			get {
				return GetString("Multimedia_AscendingSort");
			}
		}
			
	    public static string EVEN_BabyNaming {
			get {
				return GetString("EVEN_BabyNaming");
			}
		}
			
	    public static string Infant {
			get {
				return GetString("Infant");
			}
		}
			
	    public static string Statistics_DivorcedTheMost {
			get {
				return GetString("Statistics_DivorcedTheMost");
			}
		}
			
	    public static string EVEN_Interment {
			get {
				return GetString("EVEN_Interment");
			}
		}
			
	    public static string BurialList {
			get {
				return GetString("BurialList");
			}
		}
			
	    public static string Reports_BurialListReportTitle {
			get {
				return GetString("Reports_BurialListReportTitle");
			}
		}
			
	    public static string Reports_BurialDate {
			get {
				return GetString("Reports_BurialDate");
			}
		}
			
	    public static string Reports_BurialPlace {
			get {
				return GetString("Reports_BurialPlace");
			}
		}
			
	    public static string BURI {
			get {
				return GetString("BURI");
			}
		}
			
	    public static string EVEN_Funeral {
			get {
				return GetString("EVEN_Funeral");
			}
		}
			
	    public static string Dates_Time {
			get {
				return GetString("Dates_Time");
			}
		}
			
	    public static string Options_DateDisplayTimeFormat {
			get {
				return GetString("Options_DateDisplayTimeFormat");
			}
		}
			
	    public static string MainWindow_Timeline {
			get {
				return GetString("MainWindow_Timeline");
			}
		}
			
	    public static string FamilyTimeline {
			get {
				return GetString("FamilyTimeline");
			}
		}
			
	    public static string PersonTimeline {
			get {
				return GetString("PersonTimeline");
			}
		}
			
	    public static string TreeTimeline {
			get {
				return GetString("TreeTimeline");
			}
		}
			
	    /// <summary>
	    /// Timeline, Reports_Timeline, Timeline_Header, Timeline_Timeline, Reports_TimelineReport
	    /// and Reports_TimelineReportTitle are all distinct. In Timeline_Timeline the word repeats
	    /// because the literal is the property name verbatim.
	    /// </summary>
	    public static string Timeline {
			get {
				return GetString("Timeline");
			}
		}
			
	    public static string Reports_Timeline {
			get {
				return GetString("Reports_Timeline");
			}
		}
			
	    public static string Timeline_Header {
			get {
				return GetString("Timeline_Header");
			}
		}
			
	    public static string Timeline_Timeline {
			get {
				return GetString("Timeline_Timeline");
			}
		}
			
	    public static string Reports_TimelineReport {
			get {
				return GetString("Reports_TimelineReport");
			}
		}
			
	    public static string Reports_TimelineReportTitle {
			get {
				return GetString("Reports_TimelineReportTitle");
			}
		}
			
	    public static string Newspaper {
			get {
				return GetString("Newspaper");
			}
		}
			
	    public static string Dialogs_KeepUpgradeBackupFile {
			get {
				return GetString("Dialogs_KeepUpgradeBackupFile");
			}
		}
			
	    public static string Places_DegreesDecimalMinutes {
			get {
				return GetString("Places_DegreesDecimalMinutes");
			}
		}
			
	    public static string Places_DegreesMinutesSeconds {
			get {
				return GetString("Places_DegreesMinutesSeconds");
			}
		}
			
	    public static string EVEN_LegalNameChange {
			get {
				return GetString("EVEN_LegalNameChange");
			}
		}
			
	    public static string Sources_PublicationFacts {
			get {
				return GetString("Sources_PublicationFacts");
			}
		}
			
	    public static string Reports_PublicationFacts {
			get {
				return GetString("Reports_PublicationFacts");
			}
		}
			
	    public static string Sources_Publisher {
			get {
				return GetString("Sources_Publisher");
			}
		}
			
	    public static string Dialogs_AllowUsToContactYou {
			get {
				return GetString("Dialogs_AllowUsToContactYou");
			}
		}
			
	    /// <summary>
	    /// This key is spelled "Licence", while About_PersonalLicense and
	    /// About_OrganizationalLicense use "License". Each literal must keep its own spelling, or
	    /// GetString is asked for a different key.
	    /// </summary>
	    public static string About_Licence {
			get {
				return GetString("About_Licence");
			}
		}
			
	    public static string About_PersonalLicense {
			get {
				return GetString("About_PersonalLicense");
			}
		}
			
	    public static string About_OrganizationalLicense {
			get {
				return GetString("About_OrganizationalLicense");
			}
		}
			
	    public static string Witness {
			get {
				return GetString("Witness");
			}
		}
			
	    public static string Leo {
			get {
				return GetString("Leo");
			}
		}
			
	    public static string Options_Language {
			get {
				return GetString("Options_Language");
			}
		}
			
	    public static string Gedcom_Level {
			get {
				return GetString("Gedcom_Level");
			}
		}
			
	    public static string StoryViewer_AlignCenter {
			get {
				return GetString("StoryViewer_AlignCenter");
			}
		}
			
	    public static string StoryViewer_AlignJustify {
			get {
				return GetString("StoryViewer_AlignJustify");
			}
		}
			
	    public static string StoryViewer_AlignRight {
			get {
				return GetString("StoryViewer_AlignRight");
			}
		}
			
	    public static string StoryViewer_AlignLeft {
			get {
				return GetString("StoryViewer_AlignLeft");
			}
		}
			
	    public static string FamilyData_Sex {
			get {
				return GetString("FamilyData_Sex");
			}
		}
			
	    public static string PersonDetails_Sex {
			get {
				return GetString("PersonDetails_Sex");
			}
		}
			
	    /// <summary>
	    /// Sex, FamilyData_Sex, PersonDetails_Sex and AddFirstPerson_Sex each make their own call.
	    /// FamilyData_SexDistributions and Statistics_Sexes are further separate keys, not derived
	    /// from Sex.
	    /// </summary>
	    public static string Sex {
			get {
				return GetString("Sex");
			}
		}
			
	    public static string AddFirstPerson_Sex {
			get {
				return GetString("AddFirstPerson_Sex");
			}
		}
			
	    public static string FamilyData_SexDistributions {
			get {
				return GetString("FamilyData_SexDistributions");
			}
		}
			
	    public static string Statistics_Sexes {
			get {
				return GetString("Statistics_Sexes");
			}
		}
			
	    public static string Reports_MaxLivingAge {
			get {
				return GetString("Reports_MaxLivingAge");
			}
		}
			
	    public static string Reports_MaxMarriageAge {
			get {
				return GetString("Reports_MaxMarriageAge");
			}
		}
			
	    public static string Reports_MaxParentAge {
			get {
				return GetString("Reports_MaxParentAge");
			}
		}
			
	    public static string Printers_Scaling {
			get {
				return GetString("Printers_Scaling");
			}
		}
			
	    public static string Options_Zoom {
			get {
				return GetString("Options_Zoom");
			}
		}
			
	    public static string FindReplace_MatchCase {
			get {
				return GetString("FindReplace_MatchCase");
			}
		}
			
	    public static string FindReplace_MatchWholeWordsOnly {
			get {
				return GetString("FindReplace_MatchWholeWordsOnly");
			}
		}
			
	    public static string FindReplace_MatchWildcards {
			get {
				return GetString("FindReplace_MatchWildcards");
			}
		}
			
	    public static string Reports_Dimensions {
			get {
				return GetString("Reports_Dimensions");
			}
		}
			
	    public static string FamilyData_Matronymic {
			get {
				return GetString("FamilyData_Matronymic");
			}
		}
			
	    public static string PersonDetails_Matronymic {
			get {
				return GetString("PersonDetails_Matronymic");
			}
		}
			
	    public static string LCLight {
			get {
				return GetString("LCLight");
			}
		}
			
	    public static string Multimedia_SmallIcons {
			get {
				return GetString("Multimedia_SmallIcons");
			}
		}
			
	    public static string Multimedia_SmallIconsButton {
			get {
				return GetString("Multimedia_SmallIconsButton");
			}
		}
			
	    public static string Multimedia_DescendingSort {
			get {
				return GetString("Multimedia_DescendingSort");
			}
		}
			
	    public static string Megabyte {
			get {
				return GetString("Megabyte");
			}
		}
			
	    public static string FACT_MedicalCondition {
			get {
				return GetString("FACT_MedicalCondition");
			}
		}
			
	    public static string FACT_MedicalInformation {
			get {
				return GetString("FACT_MedicalInformation");
			}
		}
			
	    public static string Reports_Tree {
			get {
				return GetString("Reports_Tree");
			}
		}
			
	    public static string PersonDetails_Tree {
			get {
				return GetString("PersonDetails_Tree");
			}
		}
			
	    public static string FamilyData_Tree {
			get {
				return GetString("FamilyData_Tree");
			}
		}
			
	    public static string Multimedia_MediumIconsButton {
			get {
				return GetString("Multimedia_MediumIconsButton");
			}
		}
			
	    public static string TreeManager_Trees {
			get {
				return GetString("TreeManager_Trees");
			}
		}
			
	    public static string Chart_TreeLineThickness {
			get {
				return GetString("Chart_TreeLineThickness");
			}
		}
			
	    public static string Reports_TreeListReportTitle {
			get {
				return GetString("Reports_TreeListReportTitle");
			}
		}
			
	    public static string TreeList {
			get {
				return GetString("TreeList");
			}
		}
			
	    public static string Maiden {
			get {
				return GetString("Maiden");
			}
		}
			
	    public static string Virgo {
			get {
				return GetString("Virgo");
			}
		}
			
	    public static string Dates_Year {
			get {
				return GetString("Dates_Year");
			}
		}
			
	    public static string DateCalculator_Years {
			get {
				return GetString("DateCalculator_Years");
			}
		}
			
	    public static string Reports_YearsSinceEvent {
			get {
				return GetString("Reports_YearsSinceEvent");
			}
		}
			
	    public static string Reports_Metaphone {
			get {
				return GetString("Reports_Metaphone");
			}
		}
			
	    /// <summary>
	    /// The key ends in a digit ("Reports_Metaphone3"). It is still one literal passed whole,
	    /// separate from "Reports_Metaphone" above.
	    /// </summary>
	    public static string Reports_Metaphone3 {
			get {
				return GetString("Reports_Metaphone3");
			}
		}
			
	    public static string AgeAtEvent_Years {
			get {
				return GetString("AgeAtEvent_Years");
			}
		}
			
	    public static string Options_DateDisplayFormatYearMonth {
			get {
				return GetString("Options_DateDisplayFormatYearMonth");
			}
		}
			
	    public static string Reports_MinMarriageAge {
			get {
				return GetString("Reports_MinMarriageAge");
			}
		}
			
	    public static string Reports_MinParentAge {
			get {
				return GetString("Reports_MinParentAge");
			}
		}
			
	    public static string Photos_Softness {
			get {
				return GetString("Photos_Softness");
			}
		}
			
	    public static string Reports_DeathDate {
			get {
				return GetString("Reports_DeathDate");
			}
		}
			
	    public static string FamilyData_DeathDate {
			get {
				return GetString("FamilyData_DeathDate");
			}
		}
			
	    /// <summary>
	    /// DeathDate, Reports_DeathDate, FamilyData_DeathDate and PersonDetails_DeathDate make four
	    /// lookups with four keys. The death place properties that follow repeat the same four-way
	    /// split.
	    /// </summary>
	    public static string DeathDate {
			get {
				return GetString("DeathDate");
			}
		}
			
	    public static string PersonDetails_DeathDate {
			get {
				return GetString("PersonDetails_DeathDate");
			}
		}
			
	    public static string Reports_DeathPlace {
			get {
				return GetString("Reports_DeathPlace");
			}
		}
			
	    public static string DeathPlace {
			get {
				return GetString("DeathPlace");
			}
		}
			
	    public static string PersonDetails_DeathPlace {
			get {
				return GetString("PersonDetails_DeathPlace");
			}
		}
			
	    public static string FamilyData_DeathPlace {
			get {
				return GetString("FamilyData_DeathPlace");
			}
		}
			
	    public static string Dates_Death {
			get {
				return GetString("Dates_Death");
			}
		}
			
	    public static string DEAT {
			get {
				return GetString("DEAT");
			}
		}
			
	    public static string PersonDetails_Death {
			get {
				return GetString("PersonDetails_Death");
			}
		}
			
	    public static string Timeline_Deaths {
			get {
				return GetString("Timeline_Deaths");
			}
		}
			
	    public static string Statistics_Deaths {
			get {
				return GetString("Statistics_Deaths");
			}
		}
			
	    public static string PersonDetails_Died {
			get {
				return GetString("PersonDetails_Died");
			}
		}
			
	    public static string Dates_Died {
			get {
				return GetString("Dates_Died");
			}
		}
			
	    /// <summary>
	    /// Dates_DiedF and Dates_DiedM differ only by their final letter. This class makes no
	    /// choice between them; the caller decides which property to read.
	    /// </summary>
	    public static string Dates_DiedF {
			get {
				return GetString("Dates_DiedF");
			}
		}
			
	    public static string Dates_DiedM {
			get {
				return GetString("Dates_DiedM");
			}
		}
			
	    /// <summary>
	    /// The same one-letter split applies to Dates_DeceasedF and Dates_DeceasedM. Deceased and
	    /// Dates_Deceased below are two more separate keys.
	    /// </summary>
	    public static string Dates_DeceasedF {
			get {
				return GetString("Dates_DeceasedF");
			}
		}
			
	    public static string Dates_DeceasedM {
			get {
				return GetString("Dates_DeceasedM");
			}
		}
			
	    public static string Deceased {
			get {
				return GetString("Deceased");
			}
		}
			
	    public static string Dates_Deceased {
			get {
				return GetString("Dates_Deceased");
			}
		}
			
	    /// <summary>
	    /// The key mixes the EVEN_ prefix with a capitalised suffix and is passed verbatim, like
	    /// the other EVEN_ keys.
	    /// </summary>
	    public static string EVEN_MISN {
			get {
				return GetString("EVEN_MISN");
			}
		}
			
	    public static string Reports_MitochondrialDNA {
			get {
				return GetString("Reports_MitochondrialDNA");
			}
		}
			
	    public static string Type_MitochondrialDNA {
			get {
				return GetString("Type_MitochondrialDNA");
			}
		}
			
	    public static string PersonDetails_MitochondrialDNA {
			get {
				return GetString("PersonDetails_MitochondrialDNA");
			}
		}
			
	    public static string Photos_ModifiedImage {
			get {
				return GetString("Photos_ModifiedImage");
			}
		}
			
	    public static string Female {
			get {
				return GetString("Female");
			}
		}
			
	    public static string Reports_Females {
			get {
				return GetString("Reports_Females");
			}
		}
			
	    public static string Statistics_Females {
			get {
				return GetString("Statistics_Females");
			}
		}
			
	    public static string Mother {
			get {
				return GetString("Mother");
			}
		}
			
	    /// <summary>
	    /// As with the error text above, the value is returned unformatted. Any number the caller
	    /// means to show must be inserted after the read.
	    /// </summary>
	    public static string Statistics_AMotherXTimes {
			get {
				return GetString("Statistics_AMotherXTimes");
			}
		}
			
	    public static string Statistics_AMotherAtXYears {
			get {
				return GetString("Statistics_AMotherAtXYears");
			}
		}
			
	    public static string Reports_MothersWhoDiedBeforeHavingChildren {
			get {
				return GetString("Reports_MothersWhoDiedBeforeHavingChildren");
			}
		}
			
	    public static string Reports_MothersWhoBoreChildrenTooYoung {
			get {
				return GetString("Reports_MothersWhoBoreChildrenTooYoung");
			}
		}
			
	    public static string Reports_MothersWhoBoreChildrenTooOld {
			get {
				return GetString("Reports_MothersWhoBoreChildrenTooOld");
			}
		}
			
	    public static string GrandMother {
			get {
				return GetString("GrandMother");
			}
		}
			
	    /// <summary>
	    /// The Multimedia properties from here to Reports_MultimediaListReportTitle each use their
	    /// own key. Ten of them end in or contain "Multimedia", but nothing here groups or orders
	    /// them.
	    /// </summary>
	    public static string Authors_Multimedia {
			get {
				return GetString("Authors_Multimedia");
			}
		}
			
	    public static string Multimedia_Header {
			get {
				return GetString("Multimedia_Header");
			}
		}
			
	    public static string Statistics_Multimedia {
			get {
				return GetString("Statistics_Multimedia");
			}
		}
			
	    public static string PersonDetails_Multimedia {
			get {
				return GetString("PersonDetails_Multimedia");
			}
		}
			
	    public static string Backup_Multimedia {
			get {
				return GetString("Backup_Multimedia");
			}
		}
			
	    public static string Sources_Multimedia {
			get {
				return GetString("Sources_Multimedia");
			}
		}
			
	    public static string FileOperations_MultimediaFolderName {
			get {
				return GetString("FileOperations_MultimediaFolderName");
			}
		}
			
	    public static string MainWindow_Multimedia {
			get {
				return GetString("MainWindow_Multimedia");
			}
		}
			
	    public static string Citations_Multimedia {
			get {
				return GetString("Citations_Multimedia");
			}
		}
			
	    public static string ExportPeople_ExportMultimedia {
			get {
				return GetString("ExportPeople_ExportMultimedia");
			}
		}
			
	    public static string Backup_MultimediaFiles {
			get {
				return GetString("Backup_MultimediaFiles");
			}
		}
			
	    public static string Dialogs_MultimediaFiles {
			get {
				return GetString("Dialogs_MultimediaFiles");
			}
		}
			
	    public static string MultimediaList {
			get {
				return GetString("MultimediaList");
			}
		}
			
	    public static string Reports_MultimediaListReportTitle {
			get {
				return GetString("Reports_MultimediaListReportTitle");
			}
		}
			
	    public static string MyFamilyTree {
			get {
				return GetString("MyFamilyTree");
			}
		}
			
	    public static string Dialogs_MftDSRFiles {
			get {
				return GetString("Dialogs_MftDSRFiles");
			}
		}
			
	    /// <summary>
	    /// Each read of this property, like every other in the class, calls GetString again. Code
	    /// that reads it many times in a loop repeats the lookup unless it stores the result in a
	    /// local.
	    /// </summary>
	    public static string AudioVideoPlayer_MediaFailedMessage {
			get {
				return GetString("AudioVideoPlayer_MediaFailedMessage");
			}
		}
    }
}
