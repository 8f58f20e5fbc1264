/*
 * Gives callers named static string properties on the Resources partial class, so text is fetched
 * through a compile-checked member rather than a raw key. Each getter passes a string literal,
 * spelled the same as its property name, to the static GetString method and returns that result
 * unchanged. None of the getters adds caching, formatting, a fallback or a null check. No getter
 * holds state or depends on another, so they can be read in any order and any number of times, and
 * each read calls GetString afresh.
 */
namespace Telvozo.MyFamilyTreeLocalization.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    public partial class Resources {
        /// <summary>
        /// Reading this property sends the key "PersonDetails_EditFamilyRelationships" to GetString
        /// and hands back whatever comes out. The literal, not the property name, selects the
        /// entry. Renaming the property alone leaves the lookup as it was, but every caller must
        /// then be updated, because the old member name no longer compiles.
        /// </summary>
        public static string PersonDetails_EditFamilyRelationships {
            get {
                // Every getter in this file repeats this one-line shape. A new entry should copy
                // it with the literal matching its resource key character for character. A
                // mistyped literal still compiles without any warning, and what the caller then
                // receives depends only on how GetString treats that key.
                return GetString("PersonDetails_EditFamilyRelationships");
            }
        }
        
        /// <summary>
        /// Tags_EditTagHeader and StoryViewer_Editor use keys separate from
        /// PersonDetails_EditFamilyRelationships above. Each screen's text can therefore be changed
        /// in the resource data without affecting the others.
        /// </summary>
        public static string Tags_EditTagHeader {
            get {
                return GetString("Tags_EditTagHeader");
            }
        }

        public static string StoryViewer_Editor {
            get {
                return GetString("StoryViewer_Editor");
            }
        }
        
        public static string Reports_Region {
            get {
                return GetString("Reports_Region");
            }
        }

        /// <summary>
        /// MARR_RegisteredPartnership and PartnershipRegistered below are two different literals.
        /// Editing the text behind one leaves the other unchanged, so keeping their wording aligned
        /// means editing both entries.
        /// </summary>
        public static string MARR_RegisteredPartnership {
            get {
                return GetString("MARR_RegisteredPartnership");
            }
        }
        
        public static string PartnershipRegistered {
            get {
                return GetString("PartnershipRegistered");
            }
        }
        
        /// <summary>
        /// RELI, Religious, PersonDetails_ReligiousAffiliation, MarriageReligious and, further
        /// down, MARR_Religious each pass their own literal to GetString. These five getters share
        /// nothing beyond that call.
        /// </summary>
        public static string RELI {
            get {
                return GetString("RELI");
            }
        }
        
        public static string Religious {
            get {
                return GetString("Religious");
            }
        }
        
        public static string PersonDetails_ReligiousAffiliation {
            get {
                return GetString("PersonDetails_ReligiousAffiliation");
            }
        }
        
        public static string MarriageReligious {
            get {
                return GetString("MarriageReligious");
            }
        }
        
        /// <summary>
        /// IndividualEvent is an unprefixed key. Its getter passes "IndividualEvent" as written and
        /// returns the result with nothing added.
        /// </summary>
        public static string IndividualEvent {
            get {
                return GetString("IndividualEvent");
            }
        }
        
        /// <summary>
        /// Tasks_Results, Reports_Results and FindReplace_Results use the plural form, while
        /// RelationshipCalculator_Result and DateCalculator_Result use the singular. A caller
        /// choosing one by analogy must match the exact member name; for example, Reports_Result
        /// does not exist here and fails to compile instead of reaching GetString.
        /// </summary>
        public static string Tasks_Results {
            get {
                return GetString("Tasks_Results");
            }
        }
        
        public static string Reports_Results {
            get {
                return GetString("Reports_Results");
            }
        }
        
        public static string FindReplace_Results {
            get {
                return GetString("FindReplace_Results");
            }
        }
        
        /// <summary>
        /// PhoneticCalculator_ResultsForTheAboveSurname is a long key, but it is treated like the
        /// short ones: the whole literal goes to GetString in one piece, and nothing here splits or
        /// trims it.
        /// </summary>
        public static string PhoneticCalculator_ResultsForTheAboveSurname {
            get {
                return GetString("PhoneticCalculator_ResultsForTheAboveSurname");
            }
        }
        
        public static string RelationshipCalculator_Result {
            get {
                return GetString("RelationshipCalculator_Result");
            }
        }
        
        public static string DateCalculator_Result {
            get {
                return GetString("DateCalculator_Result");
            }
        }
        
        /// <summary>
        /// The two NoResultsFound getters differ only by their Reports_ and SearchControl_
        /// prefixes. Reading Resources.SearchControl_NoResultsFound calls
        /// GetString("SearchControl_NoResultsFound") and returns that answer as is.
        /// </summary>
        public static string Reports_NoResultsFound {
            get {
                return GetString("Reports_NoResultsFound");
            }
        }
        
        public static string SearchControl_NoResultsFound {
            get {
                return GetString("SearchControl_NoResultsFound");
            }
        }
        
        public static string DateCalculator_Mode {
            get {
                return GetString("DateCalculator_Mode");
            }
        }

        /// <summary>
        /// The literal keeps the EVEN_ prefix and its casing exactly as the property name has them.
        /// EVEN_Dissolution further down uses the same prefix and the same getter shape.
        /// </summary>
        public static string EVEN_Election {
            get {
                return GetString("EVEN_Election");
            }
        }

        public static string StoryViewer_TextToDisplay {
            get {
                return GetString("StoryViewer_TextToDisplay");
            }
        }
        
        /// <summary>
        /// The run of Show getters starting here mixes the Reports_, Chart_, Options_, Photos_,
        /// SearchControl_ and OnThisDay_ prefixes. Each getter is an independent lookup, so their
        /// order in the file has no effect, and a new option can be declared anywhere inside the
        /// class.
        /// </summary>
        public static string Reports_ShowAge {
            get {
                return GetString("Reports_ShowAge");
            }
        }
        
        public static string Reports_ShowAssociations {
            get {
                return GetString("Reports_ShowAssociations");
            }
        }
        
        public static string Reports_ShowCompletedTasks {
            get {
                return GetString("Reports_ShowCompletedTasks");
            }
        }
        
        /// <summary>
        /// Options_UseNativeCalendar sits among the Show keys but works no differently: it passes
        /// its own literal and returns the result.
        /// </summary>
        public static string Options_UseNativeCalendar {
            get {
                return GetString("Options_UseNativeCalendar");
            }
        }
        
        public static string Reports_ShowDate {
            get {
                return GetString("Reports_ShowDate");
            }
        }
        
        public static string Chart_ShowMultipleBirths {
            get {
                return GetString("Chart_ShowMultipleBirths");
            }
        }
        
        public static string Reports_ShowDetails {
            get {
                return GetString("Reports_ShowDetails");
            }
        }
        
        public static string ZoomBox_Expand {
            get {
                return GetString("ZoomBox_Expand");
            }
        }
        
        public static string Reports_ShowFacts {
            get {
                return GetString("Reports_ShowFacts");
            }
        }
        
        /// <summary>
        /// Reports_ShowBirthDate, Reports_ShowBirthPlace, Reports_ShowDeathDate and
        /// Reports_ShowDeathPlace are four distinct keys. Chart_ShowBirthDeathDates is a single key
        /// of its own, so its text is not built from these four.
        /// </summary>
        public static string Reports_ShowBirthDate {
            get {
                return GetString("Reports_ShowBirthDate");
            }
        }
        
        public static string Chart_ShowBirthDeathDates {
            get {
                return GetString("Chart_ShowBirthDeathDates");
            }
        }
        
        public static string Reports_ShowBirthPlace {
            get {
                return GetString("Reports_ShowBirthPlace");
            }
        }
        
        public static string Reports_ShowRelatives {
            get {
                return GetString("Reports_ShowRelatives");
            }
        }
        
        /// <summary>
        /// Chart_ShowLivingAges and Chart_ShowDeceasedAges below are separate keys from each other
        /// and from Reports_ShowAge above. Changing one of the three resource entries does not
        /// change what the other two getters return.
        /// </summary>
        public static string Chart_ShowLivingAges {
            get {
                return GetString("Chart_ShowLivingAges");
            }
        }
        
        public static string Reports_ShowStory {
            get {
                return GetString("Reports_ShowStory");
            }
        }
        
        /// <summary>
        /// Notes_DisplayAsNoteInTheFamilyChart and Chart_ShowNote further on use different
        /// literals, even though both getters are read the same way.
        /// </summary>
        public static string Notes_DisplayAsNoteInTheFamilyChart {
            get {
                return GetString("Notes_DisplayAsNoteInTheFamilyChart");
            }
        }
        
        public static string Chart_ShowGenerationOutline {
            get {
                return GetString("Chart_ShowGenerationOutline");
            }
        }
        
        public static string Chart_ShowContactDetails {
            get {
                return GetString("Chart_ShowContactDetails");
            }
        }
        
        public static string Reports_ShowDeathDate {
            get {
                return GetString("Reports_ShowDeathDate");
            }
        }
        
        public static string Reports_ShowDeathPlace {
            get {
                return GetString("Reports_ShowDeathPlace");
            }
        }
        
        public static string Chart_ShowDeceasedAges {
            get {
                return GetString("Chart_ShowDeceasedAges");
            }
        }
        
        /// <summary>
        /// The Options_Show keys are spread through the file: Options_ShowMatronymic here, then
        /// Options_ShowSurnamesInCapitals, Options_ShowMainWindowHeader, Options_ShowPatronymic and
        /// Options_ShowCallName. They are grouped by naming only; nothing in the code links them.
        /// </summary>
        public static string Options_ShowMatronymic {
            get {
                return GetString("Options_ShowMatronymic");
            }
        }
        
        /// <summary>
        /// Chart_ShowNonBiologicalRelationships and the Reports_ShowAdoptedFosteredChildren key
        /// that follows are unrelated lookups. Each returns only what GetString gives for its own
        /// literal.
        /// </summary>
        public static string Chart_ShowNonBiologicalRelationships {
            get {
                return GetString("Chart_ShowNonBiologicalRelationships");
            }
        }
        
        public static string Reports_ShowAdoptedFosteredChildren {
            get {
                return GetString("Reports_ShowAdoptedFosteredChildren");
            }
        }
        
        /// <summary>
        /// Two getters can share a suffix and still reach different entries.
        /// Resources.Chart_ShowPhotos calls GetString("Chart_ShowPhotos"), while
        /// Resources.Reports_ShowPhotos below calls GetString("Reports_ShowPhotos").
        /// </summary>
        public static string Chart_ShowPhotos {
            get {
                return GetString("Chart_ShowPhotos");
            }
        }
        
        public static string Reports_ShowPhotos {
            get {
                return GetString("Reports_ShowPhotos");
            }
        }
        
        /// <summary>
        /// Photos_ShowOriginal and, later, Photos_ShowPhotoEditToolbar are the Photos_Show keys.
        /// Photos_Sharpness, Photos_Brightness, Photos_Sepia and Photos_Saturation share the
        /// Photos_ prefix but are not Show keys.
        /// </summary>
        public static string Photos_ShowOriginal {
            get {
                return GetString("Photos_ShowOriginal");
            }
        }
        
        /// <summary>
        /// SearchControl_ShowSearchOptions and SearchControl_ShowSearchResults differ only in their
        /// last word. Callers must pick the exact member, because both compile and both return
        /// text.
        /// </summary>
        public static string SearchControl_ShowSearchOptions {
            get {
                return GetString("SearchControl_ShowSearchOptions");
            }
        }
        
        public static string SearchControl_ShowSearchResults {
            get {
                return GetString("SearchControl_ShowSearchResults");
            }
        }
        
        /// <summary>
        /// Reports_ShowWorldHistory here and OnThisDay_ShowWorldEvents below are separate entries.
        /// OnThisDay_ShowHolidayEvents further down is a third, unrelated lookup.
        /// </summary>
        public static string Reports_ShowWorldHistory {
            get {
                return GetString("Reports_ShowWorldHistory");
            }
        }
        
        public static string OnThisDay_ShowWorldEvents {
            get {
                return GetString("OnThisDay_ShowWorldEvents");
            }
        }
        
        public static string Chart_ShowNote {
            get {
                return GetString("Chart_ShowNote");
            }
        }
        
        /// <summary>
        /// PersonDetails_NamePartOption has no Show in its name, yet it is placed among the Show
        /// getters. Placement has no effect on its lookup.
        /// </summary>
        public static string PersonDetails_NamePartOption {
            get {
                return GetString("PersonDetails_NamePartOption");
            }
        }
        
        public static string Options_ShowSurnamesInCapitals {
            get {
                return GetString("Options_ShowSurnamesInCapitals");
            }
        }
        
        public static string Chart_ShowIcons {
            get {
                return GetString("Chart_ShowIcons");
            }
        }
        
        /// <summary>
        /// Reports_ShowDateOfFirstMarriage and Reports_ShowPlaceOfFirstMarriage are different keys
        /// from Reports_ShowMarriageDate and Reports_ShowMarriagePlace further on. Four similar
        /// names lead to four independent entries.
        /// </summary>
        public static string Reports_ShowDateOfFirstMarriage {
            get {
                return GetString("Reports_ShowDateOfFirstMarriage");
            }
        }
        
        public static string Reports_ShowPlaceOfFirstMarriage {
            get {
                return GetString("Reports_ShowPlaceOfFirstMarriage");
            }
        }
        
        /// <summary>
        /// Chart_ShowSubTextInDifferentStyle, Chart_ShowHalfSiblings and
        /// Chart_ShowPlaceHolderPhotos use mixed capitalisation inside the key. The literal must
        /// keep it exactly as written for the lookup key to stay the same.
        /// </summary>
        public static string Chart_ShowSubTextInDifferentStyle {
            get {
                return GetString("Chart_ShowSubTextInDifferentStyle");
            }
        }
        
        public static string Chart_ShowHalfSiblings {
            get {
                return GetString("Chart_ShowHalfSiblings");
            }
        }
        
        public static string Chart_ShowPlaceHolderPhotos {
            get {
                return GetString("Chart_ShowPlaceHolderPhotos");
            }
        }
        
        /// <summary>
        /// Reports_ShowMarriage and the Date, Status, Type and Place variants make five keys that
        /// begin the same way. A text search for "Reports_ShowMarriage" matches all five literals,
        /// so a search-based edit should include the full key.
        /// </summary>
        public static string Reports_ShowMarriageDate {
            get {
                return GetString("Reports_ShowMarriageDate");
            }
        }
        
        public static string Reports_ShowMarriageStatus {
            get {
                return GetString("Reports_ShowMarriageStatus");
            }
        }
        
        public static string Reports_ShowMarriageType {
            get {
                return GetString("Reports_ShowMarriageType");
            }
        }
        
        public static string Reports_ShowMarriagePlace {
            get {
                return GetString("Reports_ShowMarriagePlace");
            }
        }
        
        public static string Reports_ShowMarriage {
            get {
                return GetString("Reports_ShowMarriage");
            }
        }
        
        /// <summary>
        /// A search for Chart_ShowRelationship also matches Chart_ShowRelationshipDates, whose
        /// literal extends this one. Only the exact literal decides which entry GetString receives.
        /// </summary>
        public static string Chart_ShowRelationship {
            get {
                return GetString("Chart_ShowRelationship");
            }
        }
        
        public static string Chart_ShowRelationshipDates {
            get {
                return GetString("Chart_ShowRelationshipDates");
            }
        }
        
        public static string Multimedia_ShowProperties {
            get {
                return GetString("Multimedia_ShowProperties");
            }
        }
        
        /// <summary>
        /// Chart_ShowSpouseAncestors and Chart_ShowSpouses below are separate keys despite their
        /// shared start.
        /// </summary>
        public static string Chart_ShowSpouseAncestors {
            get {
                return GetString("Chart_ShowSpouseAncestors");
            }
        }
        
        public static string Chart_ShowSpouses {
            get {
                return GetString("Chart_ShowSpouses");
            }
        }
        
        public static string Options_ShowMainWindowHeader {
            get {
                return GetString("Options_ShowMainWindowHeader");
            }
        }
        
        /// <summary>
        /// Chart_ShowSexes and Chart_ShowColors below are plain lookups with nothing shared beyond
        /// the Chart_Show prefix. Chart_ColorMode further down is not a Show key.
        /// </summary>
        public static string Chart_ShowSexes {
            get {
                return GetString("Chart_ShowSexes");
            }
        }
        
        public static string Chart_ShowColors {
            get {
                return GetString("Chart_ShowColors");
            }
        }
        
        public static string Options_ShowPatronymic {
            get {
                return GetString("Options_ShowPatronymic");
            }
        }
        
        public static string Reports_ShowNotes {
            get {
                return GetString("Reports_ShowNotes");
            }
        }
        
        /// <summary>
        /// Chart_ShowChildren, Reports_ShowChildren and Reports_ShowChildrenDiedUnder10 are three
        /// entries. The last extends the second's literal, so matching by prefix would pick up
        /// both.
        /// </summary>
        public static string Chart_ShowChildren {
            get {
                return GetString("Chart_ShowChildren");
            }
        }
        
        public static string Reports_ShowChildren {
            get {
                return GetString("Reports_ShowChildren");
            }
        }
        
        public static string Reports_ShowChildrenDiedUnder10 {
            get {
                return GetString("Reports_ShowChildrenDiedUnder10");
            }
        }
        
        public static string Photos_ShowPhotoEditToolbar {
            get {
                return GetString("Photos_ShowPhotoEditToolbar");
            }
        }
        
        public static string Chart_ShowPlacesWithDates {
            get {
                return GetString("Chart_ShowPlacesWithDates");
            }
        }
        
        public static string PersonDetails_ShowAllPeople {
            get {
                return GetString("PersonDetails_ShowAllPeople");
            }
        }
        
        public static string Options_ShowCallName {
            get {
                return GetString("Options_ShowCallName");
            }
        }
        
        /// <summary>
        /// Reports_ShowFamilyCrest and the Printers_DisplayFamilyCrest key that follows use
        /// different verbs and different prefixes. Both are looked up on their own.
        /// </summary>
        public static string Reports_ShowFamilyCrest {
            get {
                return GetString("Reports_ShowFamilyCrest");
            }
        }
        
        public static string Printers_DisplayFamilyCrest {
            get {
                return GetString("Printers_DisplayFamilyCrest");
            }
        }
        
        public static string OnThisDay_ShowHolidayEvents {
            get {
                return GetString("OnThisDay_ShowHolidayEvents");
            }
        }
        
        /// <summary>
        /// The numbers inside these keys, such as 18 in Reports_ShowMarriedUnder18 or 80 in
        /// Reports_ShowPeopleDiedOver80, are only characters of the literal. Nothing here computes
        /// with them, and changing one means renaming both the property and its key.
        /// </summary>
        public static string Reports_ShowPeopleBornOnSameDayAsASibling {
            get {
                return GetString("Reports_ShowPeopleBornOnSameDayAsASibling");
            }
        }
        
        public static string Reports_ShowPeopleDiedOver80 {
            get {
                return GetString("Reports_ShowPeopleDiedOver80");
            }
        }
        
        public static string Reports_ShowMarriedUnder18 {
            get {
                return GetString("Reports_ShowMarriedUnder18");
            }
        }
        
        public static string Reports_ShowParentsUnder18 {
            get {
                return GetString("Reports_ShowParentsUnder18");
            }
        }
        
        public static string Reports_ShowParentsOver40 {
            get {
                return GetString("Reports_ShowParentsOver40");
            }
        }
        
        public static string Reports_ShowMoreThan2Spouses {
            get {
                return GetString("Reports_ShowMoreThan2Spouses");
            }
        }
        
        public static string Dialogs_RootsMagicFiles {
            get {
                return GetString("Dialogs_RootsMagicFiles");
            }
        }
        
        /// <summary>
        /// Unprefixed keys such as Hazel and Brown here, or Sister, Symbols and Digital further
        /// down, are single words. C# rejects a second property named Brown in the same class, but
        /// it would not stop two differently named properties from passing the same literal.
        /// </summary>
        public static string Hazel {
            get {
                return GetString("Hazel");
            }
        }
        
        public static string Brown {
            get {
                return GetString("Brown");
            }
        }
        
        public static string Printers_PreparingPrint {
            get {
                return GetString("Printers_PreparingPrint");
            }
        }
        
        /// <summary>
        /// OnThisDay_Tomorrow is a fixed key. The getter performs no date arithmetic and returns
        /// only the text GetString supplies.
        /// </summary>
        public static string OnThisDay_Tomorrow {
            get {
                return GetString("OnThisDay_Tomorrow");
            }
        }
        
        public static string Photos_Sharpness {
            get {
                return GetString("Photos_Sharpness");
            }
        }
        
        public static string Photos_Brightness {
            get {
                return GetString("Photos_Brightness");
            }
        }
        
        public static string Citations_Reference {
            get {
                return GetString("Citations_Reference");
            }
        }
        
        /// <summary>
        /// Sponsor is an unprefixed key, read the same way as every other getter here.
        /// </summary>
        public static string Sponsor {
            get {
                return GetString("Sponsor");
            }
        }
        
        /// <summary>
        /// The sort keys differ in word order: PersonDetails_SortDate, Multimedia_Sort,
        /// Reports_SortDescending, Reports_SortBy, Options_NamesSort and the unprefixed SortName.
        /// Each of the six is its own lookup.
        /// </summary>
        public static string PersonDetails_SortDate {
            get {
                return GetString("PersonDetails_SortDate");
            }
        }
        
        public static string Multimedia_Sort {
            get {
                return GetString("Multimedia_Sort");
            }
        }
        
        public static string Reports_SortDescending {
            get {
                return GetString("Reports_SortDescending");
            }
        }
        
        public static string Reports_SortBy {
            get {
                return GetString("Reports_SortBy");
            }
        }
        
        public static string Options_NamesSort {
            get {
                return GetString("Options_NamesSort");
            }
        }
        
        public static string SortName {
            get {
                return GetString("SortName");
            }
        }
        
        /// <summary>
        /// Statistics_Summary and Merge_Summary below share a suffix but reach different entries.
        /// </summary>
        public static string Statistics_Summary {
            get {
                return GetString("Statistics_Summary");
            }
        }
        
        public static string Merge_Summary {
            get {
                return GetString("Merge_Summary");
            }
        }
        
        /// <summary>
        /// Marriage and MARR below are different literals, and the code treats them as unrelated.
        /// Neither getter derives its value from the other.
        /// </summary>
        public static string Marriage {
            get {
                return GetString("Marriage");
            }
        }
        
        public static string MARR {
            get {
                return GetString("MARR");
            }
        }
        
        /// <summary>
        /// MARR_CommonLaw, MARR_Civil, MARR_OtherMarriage and MARR_Religious here, and MARR_Other,
        /// MARR_NotMarried, MARR_Unknown, MARR_LivingTogetherApart and MARR_RegisteredPartnership
        /// elsewhere, all keep the MARR_ prefix. MARR_Other and MARR_OtherMarriage are distinct
        /// keys.
        /// </summary>
        public static string MARR_CommonLaw {
            get {
                return GetString("MARR_CommonLaw");
            }
        }
        
        public static string MARR_Civil {
            get {
                return GetString("MARR_Civil");
            }
        }
        
        public static string MARR_OtherMarriage {
            get {
                return GetString("MARR_OtherMarriage");
            }
        }
        
        public static string MARR_Religious {
            get {
                return GetString("MARR_Religious");
            }
        }
        
        /// <summary>
        /// Statistics_Marriages, Timeline_Marriages and FamilyData_Marriages are three keys with a
        /// shared suffix. Editing one resource entry leaves the other two getters unaffected.
        /// </summary>
        public static string Statistics_Marriages {
            get {
                return GetString("Statistics_Marriages");
            }
        }
        
        public static string Timeline_Marriages {
            get {
                return GetString("Timeline_Marriages");
            }
        }
        
        /// <summary>
        /// PersonDetails_MarriageDate, Reports_MarriageDate and the unprefixed MarriageDate are
        /// separate lookups. Each getter returns only the value for its own literal.
        /// </summary>
        public static string PersonDetails_MarriageDate {
            get {
                return GetString("PersonDetails_MarriageDate");
            }
        }
        
        public static string Reports_MarriageDate {
            get {
                return GetString("Reports_MarriageDate");
            }
        }
        
        public static string MarriageDate {
            get {
                return GetString("MarriageDate");
            }
        }
        
        public static string EVEN_Dissolution {
            get {
                return GetString("EVEN_Dissolution");
            }
        }
        
        /// <summary>
        /// MARS is passed exactly as written, in upper case like MARR and DIV. Nothing here expands
        /// or alters it.
        /// </summary>
        public static string MARS {
            get {
                return GetString("MARS");
            }
        }
        
        public static string Statistics_MarriagesAway {
            get {
                return GetString("Statistics_MarriagesAway");
            }
        }
        
        public static string FamilyData_Marriages {
            get {
                return GetString("FamilyData_Marriages");
            }
        }
        
        /// <summary>
        /// Reports_MarriagePlace, MarriagePlace and PersonDetails_MarriagePlace form another group
        /// of three keys that share a suffix.
        /// </summary>
        public static string Reports_MarriagePlace {
            get {
                return GetString("Reports_MarriagePlace");
            }
        }
        
        public static string MarriagePlace {
            get {
                return GetString("MarriagePlace");
            }
        }
        
        public static string PersonDetails_MarriagePlace {
            get {
                return GetString("PersonDetails_MarriagePlace");
            }
        }
        
        /// <summary>
        /// Statistics_NumberOfMarriages and NMR below are separate literals. The getters do no
        /// counting and return text only.
        /// </summary>
        public static string Statistics_NumberOfMarriages {
            get {
                return GetString("Statistics_NumberOfMarriages");
            }
        }
        
        public static string NMR {
            get {
                return GetString("NMR");
            }
        }
        
        /// <summary>
        /// MarriageList and Reports_MarriageListReportTitle below are distinct keys; the second
        /// only extends the first's wording.
        /// </summary>
        public static string MarriageList {
            get {
                return GetString("MarriageList");
            }
        }
        
        public static string Reports_MarriageListReportTitle {
            get {
                return GetString("Reports_MarriageListReportTitle");
            }
        }
        
        /// <summary>
        /// FamilyData_Relationships, Statistics_Relationships, MainWindow_Relationships,
        /// Relationships and PersonDetails_Relationships are five lookups of the plural form.
        /// Relationships_Self further down uses Relationships as a prefix rather than as the key.
        /// </summary>
        public static string FamilyData_Relationships {
            get {
                return GetString("FamilyData_Relationships");
            }
        }
        
        /// <summary>
        /// PersonDetails_Relationship differs from PersonDetails_Relationships by one final letter.
        /// Because both compile, a caller can pick the wrong one without any warning.
        /// </summary>
        public static string PersonDetails_Relationship {
            get {
                return GetString("PersonDetails_Relationship");
            }
        }
        
        public static string LinkRelationship {
            get {
                return GetString("LinkRelationship");
            }
        }
        
        public static string Statistics_Relationships {
            get {
                return GetString("Statistics_Relationships");
            }
        }
        
        public static string MainWindow_Relationships {
            get {
                return GetString("MainWindow_Relationships");
            }
        }
        
        public static string Type_Relationship {
            get {
                return GetString("Type_Relationship");
            }
        }
        
        public static string Relationships {
            get {
                return GetString("Relationships");
            }
        }
        
        public static string PersonDetails_Relationships {
            get {
                return GetString("PersonDetails_Relationships");
            }
        }
        
        public static string MARR_Other {
            get {
                return GetString("MARR_Other");
            }
        }
        
        public static string MARR_NotMarried {
            get {
                return GetString("MARR_NotMarried");
            }
        }
        
        public static string MARR_Unknown {
            get {
                return GetString("MARR_Unknown");
            }
        }
        
        /// <summary>
        /// Reports_RelationshipToCurrentPerson and the unprefixed RelationshipToCurrentPerson below
        /// are two entries. Neither getter falls back to the other.
        /// </summary>
        public static string Reports_RelationshipToCurrentPerson {
            get {
                return GetString("Reports_RelationshipToCurrentPerson");
            }
        }
        
        public static string RelationshipToCurrentPerson {
            get {
                return GetString("RelationshipToCurrentPerson");
            }
        }
        
        public static string Reports_RelationshipsAssociatedWith {
            get {
                return GetString("Reports_RelationshipsAssociatedWith");
            }
        }
        
        /// <summary>
        /// MARR_LivingTogetherApart and LivingTogetherApart below form another prefixed and
        /// unprefixed pair with separate keys.
        /// </summary>
        public static string MARR_LivingTogetherApart {
            get {
                return GetString("MARR_LivingTogetherApart");
            }
        }
        
        public static string LivingTogetherApart {
            get {
                return GetString("LivingTogetherApart");
            }
        }
        
        /// <summary>
        /// The PersonDetails_Relationship getters for Date, Details, Status, Type and Place are
        /// spread through this stretch. Statistics_RelationshipStatus is a separate key with the
        /// same suffix.
        /// </summary>
        public static string PersonDetails_RelationshipDate {
            get {
                return GetString("PersonDetails_RelationshipDate");
            }
        }
        
        public static string PersonDetails_RelationshipDetails {
            get {
                return GetString("PersonDetails_RelationshipDetails");
            }
        }
        
        /// <summary>
        /// MainWindow_RelationshipCalculator, RelationshipCalculator_Header and the earlier
        /// RelationshipCalculator_Result are three keys. The calculator name appears as a suffix in
        /// the first and as a prefix in the other two.
        /// </summary>
        public static string MainWindow_RelationshipCalculator {
            get {
                return GetString("MainWindow_RelationshipCalculator");
            }
        }
        
        public static string RelationshipCalculator_Header {
            get {
                return GetString("RelationshipCalculator_Header");
            }
        }

        public static string PersonDetails_RelationshipStatus {
            get {
                return GetString("PersonDetails_RelationshipStatus");
            }
        }
        
        public static string Statistics_RelationshipStatus {
            get {
                return GetString("Statistics_RelationshipStatus");
            }
        }
        
        public static string PersonDetails_RelationshipType {
            get {
                return GetString("PersonDetails_RelationshipType");
            }
        }
        
        public static string PersonDetails_RelationshipPlace {
            get {
                return GetString("PersonDetails_RelationshipPlace");
            }
        }
        
        /// <summary>
        /// Reports_Repository, Sources_Repository, Type_Repository, Tasks_Repository and Repository
        /// are five singular keys. The plural and compound forms that follow are each looked up
        /// separately.
        /// </summary>
        public static string Reports_Repository {
            get {
                return GetString("Reports_Repository");
            }
        }
        
        public static string Sources_Repository {
            get {
                return GetString("Sources_Repository");
            }
        }
        
        public static string Type_Repository {
            get {
                return GetString("Type_Repository");
            }
        }
        
        public static string Tasks_Repository {
            get {
                return GetString("Tasks_Repository");
            }
        }
        
        public static string Repository {
            get {
                return GetString("Repository");
            }
        }
        
        public static string Reports_Repositories {
            get {
                return GetString("Reports_Repositories");
            }
        }
        
        /// <summary>
        /// Reports_SourceRepositories and Sources_SourceRepositories repeat the word Source, once
        /// as a prefix and once inside the key. Only the exact literal matters to GetString.
        /// </summary>
        public static string Reports_SourceRepositories {
            get {
                return GetString("Reports_SourceRepositories");
            }
        }
        
        public static string Sources_SourceRepositories {
            get {
                return GetString("Sources_SourceRepositories");
            }
        }
        
        public static string Sources_Repositories {
            get {
                return GetString("Sources_Repositories");
            }
        }
        
        public static string Statistics_Repositories {
            get {
                return GetString("Statistics_Repositories");
            }
        }
        
        public static string Sources_RepositoryCitations {
            get {
                return GetString("Sources_RepositoryCitations");
            }
        }
        
        /// <summary>
        /// Sources_ReplacementRepositories is a fixed key like the rest. Nothing here performs a
        /// replacement.
        /// </summary>
        public static string Sources_ReplacementRepositories {
            get {
                return GetString("Sources_ReplacementRepositories");
            }
        }
        
        /// <summary>
        /// Dates_Week, DateCalculator_Weeks, DateCalculator_DayOfWeek and AgeAtEvent_Weeks are four
        /// independent keys. No getter here calculates weeks or days; each returns only looked-up
        /// text.
        /// </summary>
        public static string Dates_Week {
            get {
                return GetString("Dates_Week");
            }
        }
        
        public static string DateCalculator_Weeks {
            get {
                return GetString("DateCalculator_Weeks");
            }
        }
        
        public static string DateCalculator_DayOfWeek {
            get {
                return GetString("DateCalculator_DayOfWeek");
            }
        }
        
        public static string AgeAtEvent_Weeks {
            get {
                return GetString("AgeAtEvent_Weeks");
            }
        }
        
        public static string Relationships_Self {
            get {
                return GetString("Relationships_Self");
            }
        }
        
        /// <summary>
        /// Reports_Properties, Printers_PrinterProperties, Properties_Properties and
        /// MainWindow_Properties are separate entries, and Multimedia_ShowProperties is another.
        /// Properties_Properties repeats its word by name only; nothing here nests one lookup
        /// inside another.
        /// </summary>
        public static string Reports_Properties {
            get {
                return GetString("Reports_Properties");
            }
        }
        
        public static string Printers_PrinterProperties {
            get {
                return GetString("Printers_PrinterProperties");
            }
        }
        
        public static string Properties_Properties {
            get {
                return GetString("Properties_Properties");
            }
        }
        
        public static string MainWindow_Properties {
            get {
                return GetString("MainWindow_Properties");
            }
        }
        
        public static string Dialogs_ScionPCFiles {
            get {
                return GetString("Dialogs_ScionPCFiles");
            }
        }
        
        /// <summary>
        /// ParentSealing and, further on, ParentStep share a leading word but are unrelated
        /// lookups.
        /// </summary>
        public static string ParentSealing {
            get {
                return GetString("ParentSealing");
            }
        }
        
        /// <summary>
        /// Backup_Next, Chart_NextPerson and PersonDetails_NextPerson are text lookups only. None
        /// of these getters moves to any person or page.
        /// </summary>
        public static string Backup_Next {
            get {
                return GetString("Backup_Next");
            }
        }
        
        public static string Chart_NextPerson {
            get {
                return GetString("Chart_NextPerson");
            }
        }
        
        public static string PersonDetails_NextPerson {
            get {
                return GetString("PersonDetails_NextPerson");
            }
        }
        
        /// <summary>
        /// Password_OldPassword returns display text for its key. Like the other Password_ getters,
        /// it reads and stores no password.
        /// </summary>
        public static string Password_OldPassword {
            get {
                return GetString("Password_OldPassword");
            }
        }
        
        /// <summary>
        /// GrandParent and GrandFather keep a capital letter inside the word. The literal must
        /// match that casing exactly for the key to stay the same.
        /// </summary>
        public static string GrandParent {
            get {
                return GetString("GrandParent");
            }
        }
        
        public static string GrandFather {
            get {
                return GetString("GrandFather");
            }
        }
        
        /// <summary>
        /// The Statistics_Oldest keys return labels only. No age or date is computed in this file.
        /// </summary>
        public static string Statistics_OldestLivingPerson {
            get {
                return GetString("Statistics_OldestLivingPerson");
            }
        }
        
        public static string Statistics_OldestParents {
            get {
                return GetString("Statistics_OldestParents");
            }
        }
        
        public static string Statistics_OldestWhenFirstDivorced {
            get {
                return GetString("Statistics_OldestWhenFirstDivorced");
            }
        }
        
        public static string Statistics_OldestWhenFirstMarried {
            get {
                return GetString("Statistics_OldestWhenFirstMarried");
            }
        }
        
        public static string Photos_Sepia {
            get {
                return GetString("Photos_Sepia");
            }
        }
        
        public static string Sister {
            get {
                return GetString("Sister");
            }
        }
        
        /// <summary>
        /// ShiftDel is passed as written, and nothing here binds or handles any key press.
        /// </summary>
        public static string ShiftDel {
            get {
                return GetString("ShiftDel");
            }
        }
        
        public static string Weak {
            get {
                return GetString("Weak");
            }
        }
        
        /// <summary>
        /// Symbols and MainWindow_CharacterMap below are unrelated keys that happen to sit next to
        /// each other.
        /// </summary>
        public static string Symbols {
            get {
                return GetString("Symbols");
            }
        }
        
        public static string MainWindow_CharacterMap {
            get {
                return GetString("MainWindow_CharacterMap");
            }
        }
        
        public static string Places_SuggestedPlaces {
            get {
                return GetString("Places_SuggestedPlaces");
            }
        }
        
        public static string Photos_Slideshow {
            get {
                return GetString("Photos_Slideshow");
            }
        }
        
        /// <summary>
        /// Digital and Dialogs_Scanner below are plain lookups. Dialogs_Print and Dialogs_Password
        /// elsewhere use the same Dialogs_ prefix.
        /// </summary>
        public static string Digital {
            get {
                return GetString("Digital");
            }
        }
        
        public static string Dialogs_Scanner {
            get {
                return GetString("Dialogs_Scanner");
            }
        }
        
        public static string Reports_CallNumber {
            get {
                return GetString("Reports_CallNumber");
            }
        }
        
        public static string Reports_DifferencesFrom {
            get {
                return GetString("Reports_DifferencesFrom");
            }
        }
        
        /// <summary>
        /// Scorpio is an unprefixed key with the same getter shape as every other.
        /// </summary>
        public static string Scorpio {
            get {
                return GetString("Scorpio");
            }
        }
        
        /// <summary>
        /// DIV, Statistics_Divorces, PersonDetails_DivorceDate,
        /// Statistics_WhenPeopleDivorcedMonths, PersonDetails_DivorceFiledDate and
        /// Statistics_NumberOfDivorces are six separate keys. PersonDetails_DivorceDate and
        /// PersonDetails_DivorceFiledDate differ only by the word Filed.
        /// </summary>
        public static string DIV {
            get {
                return GetString("DIV");
            }
        }
        
        public static string Statistics_Divorces {
            get {
                return GetString("Statistics_Divorces");
            }
        }
        
        public static string PersonDetails_DivorceDate {
            get {
                return GetString("PersonDetails_DivorceDate");
            }
        }
        
        public static string Statistics_WhenPeopleDivorcedMonths {
            get {
                return GetString("Statistics_WhenPeopleDivorcedMonths");
            }
        }
        
        public static string PersonDetails_DivorceFiledDate {
            get {
                return GetString("PersonDetails_DivorceFiledDate");
            }
        }
        
        public static string Statistics_NumberOfDivorces {
            get {
                return GetString("Statistics_NumberOfDivorces");
            }
        }
        
        /// <summary>
        /// Dialogs_Password, Password_Header, Password_Password and Password_PasswordsDoNotMatch
        /// are text lookups only. Nothing here compares or checks passwords.
        /// </summary>
        public static string Dialogs_Password {
            get {
                return GetString("Dialogs_Password");
            }
        }
        
        public static string Password_Header {
            get {
                return GetString("Password_Header");
            }
        }
        
        public static string Password_Password {
            get {
                return GetString("Password_Password");
            }
        }
        
        public static string Password_PasswordsDoNotMatch {
            get {
                return GetString("Password_PasswordsDoNotMatch");
            }
        }
        
        /// <summary>
        /// Nick, PersonDetails_Nickname and FamilyData_Nickname are three separate keys.
        /// </summary>
        public static string Nick {
            get {
                return GetString("Nick");
            }
        }
        
        public static string PersonDetails_Nickname {
            get {
                return GetString("PersonDetails_Nickname");
            }
        }
        
        public static string FamilyData_Nickname {
            get {
                return GetString("FamilyData_Nickname");
            }
        }
        
        /// <summary>
        /// Scroll_Up, Scroll_Right, Scroll_Left, Scroll_Here and Scroll_Down are five keys; for
        /// example, Resources.Scroll_Left calls GetString("Scroll_Left"). No scrolling happens
        /// here.
        /// </summary>
        public static string Scroll_Up {
            get {
                return GetString("Scroll_Up");
            }
        }
        
        public static string Scroll_Right {
            get {
                return GetString("Scroll_Right");
            }
        }
        
        public static string Scroll_Left {
            get {
                return GetString("Scroll_Left");
            }
        }
        
        public static string Scroll_Here {
            get {
                return GetString("Scroll_Here");
            }
        }
        
        public static string Scroll_Down {
            get {
                return GetString("Scroll_Down");
            }
        }
        
        /// <summary>
        /// Places_Hide and the Chart_Hide keys that follow are independent of one another.
        /// </summary>
        public static string Places_Hide {
            get {
                return GetString("Places_Hide");
            }
        }
        
        public static string Chart_HideSiblings {
            get {
                return GetString("Chart_HideSiblings");
            }
        }
        
        public static string PersonDetails_HideBuiltInFact {
            get {
                return GetString("PersonDetails_HideBuiltInFact");
            }
        }
        
        /// <summary>
        /// HideLivingPeople appears under seven prefixes: ExportImage_, Reports_, Backup_,
        /// ExportPeople_, Printers_, ExportPdf_ and ExportCSV_. Each is a distinct key, so one
        /// export screen's wording can change without affecting the others.
        /// </summary>
        public static string ExportImage_HideLivingPeople {
            get {
                return GetString("ExportImage_HideLivingPeople");
            }
        }
        
        public static string Reports_HideLivingPeople {
            get {
                return GetString("Reports_HideLivingPeople");
            }
        }
        
        public static string Backup_HideLivingPeople {
            get {
                return GetString("Backup_HideLivingPeople");
            }
        }
        
        public static string ExportPeople_HideLivingPeople {
            get {
                return GetString("ExportPeople_HideLivingPeople");
            }
        }
        
        public static string Printers_HideLivingPeople {
            get {
                return GetString("Printers_HideLivingPeople");
            }
        }
        
        public static string ExportPdf_HideLivingPeople {
            get {
                return GetString("ExportPdf_HideLivingPeople");
            }
        }
        
        public static string ExportCSV_HideLivingPeople {
            get {
                return GetString("ExportCSV_HideLivingPeople");
            }
        }
        
        /// <summary>
        /// HidePrivateInformation likewise appears under seven prefixes, ExportPeople_, ExportCSV_,
        /// ExportPdf_, ExportImage_, Backup_, Reports_ and Printers_. Each getter passes only its
        /// own literal, and none hides anything itself.
        /// </summary>
        public static string ExportPeople_HidePrivateInformation {
            get {
                return GetString("ExportPeople_HidePrivateInformation");
            }
        }
        
        public static string ExportCSV_HidePrivateInformation {
            get {
                return GetString("ExportCSV_HidePrivateInformation");
            }
        }
        
        public static string ExportPdf_HidePrivateInformation {
            get {
                return GetString("ExportPdf_HidePrivateInformation");
            }
        }
        
        public static string ExportImage_HidePrivateInformation {
            get {
                return GetString("ExportImage_HidePrivateInformation");
            }
        }
        
        public static string Backup_HidePrivateInformation {
            get {
                return GetString("Backup_HidePrivateInformation");
            }
        }
        
        public static string Reports_HidePrivateInformation {
            get {
                return GetString("Reports_HidePrivateInformation");
            }
        }
        
        public static string Printers_HidePrivateInformation {
            get {
                return GetString("Printers_HidePrivateInformation");
            }
        }
        
        /// <summary>
        /// Chart_HideAuntsAndUncles, Chart_HideInLaws and Chart_HideSiblings are separate lookups.
        /// </summary>
        public static string Chart_HideAuntsAndUncles {
            get {
                return GetString("Chart_HideAuntsAndUncles");
            }
        }
        
        public static string Chart_HideInLaws {
            get {
                return GetString("Chart_HideInLaws");
            }
        }
        
        public static string Reports_HideMapText {
            get {
                return GetString("Reports_HideMapText");
            }
        }
        
        /// <summary>
        /// SSN is passed exactly as written. The getter neither reads nor formats any number.
        /// </summary>
        public static string SSN {
            get {
                return GetString("SSN");
            }
        }
        
        public static string Photos_Saturation {
            get {
                return GetString("Photos_Saturation");
            }
        }
        
        /// <summary>
        /// Reports_Soundex returns label text only. No phonetic encoding is done here.
        /// </summary>
        public static string Reports_Soundex {
            get {
                return GetString("Reports_Soundex");
            }
        }
        
        /// <summary>
        /// Printers_Color, Color, Options_ColorBoost, Options_ColorFilter and Chart_ColorMode share
        /// the word Color. Only Color itself is unprefixed.
        /// </summary>
        public static string Printers_Color {
            get {
                return GetString("Printers_Color");
            }
        }
        
        public static string Color {
            get {
                return GetString("Color");
            }
        }
        
        public static string Options_ColorBoost {
            get {
                return GetString("Options_ColorBoost");
            }
        }
        
        public static string Options_ColorFilter {
            get {
                return GetString("Options_ColorFilter");
            }
        }
        
        public static string Chart_ColorMode {
            get {
                return GetString("Chart_ColorMode");
            }
        }
        
        /// <summary>
        /// Printers_Printing and Options_Printing are distinct from the Print keys that follow.
        /// None of these getters starts any printing.
        /// </summary>
        public static string Printers_Printing {
            get {
                return GetString("Printers_Printing");
            }
        }
        
        public static string Options_Printing {
            get {
                return GetString("Options_Printing");
            }
        }
        
        /// <summary>
        /// Printers_Print, Dialogs_Print, Reports_Print, StoryViewer_Print, Statistics_Print and
        /// Chart_Print are six keys ending in _Print. Photos_PrintAlbum and Multimedia_PrintAlbum
        /// form a separate pair.
        /// </summary>
        public static string Printers_Print {
            get {
                return GetString("Printers_Print");
            }
        }
        
        public static string Dialogs_Print {
            get {
                return GetString("Dialogs_Print");
            }
        }
        
        public static string Reports_Print {
            get {
                return GetString("Reports_Print");
            }
        }
        
        public static string Photos_PrintAlbum {
            get {
                return GetString("Photos_PrintAlbum");
            }
        }
        
        public static string Multimedia_PrintAlbum {
            get {
                return GetString("Multimedia_PrintAlbum");
            }
        }
        
        public static string Multimedia_PrintFile {
            get {
                return GetString("Multimedia_PrintFile");
            }
        }
        
        public static string Photos_PrintImage {
            get {
                return GetString("Photos_PrintImage");
            }
        }
        
        public static string StoryViewer_Print {
            get {
                return GetString("StoryViewer_Print");
            }
        }
        
        public static string Statistics_Print {
            get {
                return GetString("Statistics_Print");
            }
        }
        
        public static string Chart_Print {
            get {
                return GetString("Chart_Print");
            }
        }
        
        public static string Printers_Printer {
            get {
                return GetString("Printers_Printer");
            }
        }
        
        /// <summary>
        /// StoryViewer_ClickToStartANewStory and Places_ClickToSelectLocation are separate from the
        /// ClickToAddTheFirst keys that follow.
        /// </summary>
        public static string StoryViewer_ClickToStartANewStory {
            get {
                return GetString("StoryViewer_ClickToStartANewStory");
            }
        }
        
        public static string Places_ClickToSelectLocation {
            get {
                return GetString("Places_ClickToSelectLocation");
            }
        }
        
        /// <summary>
        /// The ClickToAddTheFirst keys run through Citations_ClickToAddTheFirstCitation.
        /// Sources_ClickToAddTheFirstSourceRepositoryCitation extends the wording of
        /// Sources_ClickToAddTheFirstSource, so searching for the shorter literal also finds the
        /// longer one.
        /// </summary>
        public static string Sources_ClickToAddTheFirstSourceRepositoryCitation {
            get {
                return GetString("Sources_ClickToAddTheFirstSourceRepositoryCitation");
            }
        }
        
        public static string Sources_ClickToAddTheFirstRepository {
            get {
                return GetString("Sources_ClickToAddTheFirstRepository");
            }
        }
        
        public static string Tasks_ClickToAddTheFirstTask {
            get {
                return GetString("Tasks_ClickToAddTheFirstTask");
            }
        }
        
        public static string Tags_ClickToAddTheFirstTag {
            get {
                return GetString("Tags_ClickToAddTheFirstTag");
            }
        }
        
        /// <summary>
        /// PersonDetails_ClickToAddTheFirstSNP and PersonDetails_ClickToAddTheFirstSTR differ only
        /// in their last letters. Each passes its own literal.
        /// </summary>
        public static string PersonDetails_ClickToAddTheFirstSNP {
            get {
                return GetString("PersonDetails_ClickToAddTheFirstSNP");
            }
        }
        
        public static string PersonDetails_ClickToAddTheFirstSTR {
            get {
                return GetString("PersonDetails_ClickToAddTheFirstSTR");
            }
        }
        
        public static string PersonDetails_ClickToAddTheFirstFact {
            get {
                return GetString("PersonDetails_ClickToAddTheFirstFact");
            }
        }
        
        public static string Sources_ClickToAddTheFirstEvent {
            get {
                return GetString("Sources_ClickToAddTheFirstEvent");
            }
        }
        
        public static string Sources_ClickToAddTheFirstSource {
            get {
                return GetString("Sources_ClickToAddTheFirstSource");
            }
        }
        
        public static string Citations_ClickToAddTheFirstCitation {
            get {
                return GetString("Citations_ClickToAddTheFirstCitation");
            }
        }
        
        /// <summary>
        /// FACT_STAL keeps both upper-case parts and the underscore exactly as the property name
        /// has them.
        /// </summary>
        public static string FACT_STAL {
            get {
                return GetString("FACT_STAL");
            }
        }
        
        /// <summary>
        /// StoryViewer_Standard joins StoryViewer_Editor, StoryViewer_TextToDisplay,
        /// StoryViewer_Print and StoryViewer_ClickToStartANewStory as keys that share the
        /// StoryViewer_ prefix.
        /// </summary>
        public static string StoryViewer_Standard {
            get {
                return GetString("StoryViewer_Standard");
            }
        }
        
        /// <summary>
        /// Statistics_Header, FamilyData_FamilyStatistics, MainWindow_Statistics and
        /// Statistics_StatisticsReport are four text lookups. No statistics are gathered in this
        /// file.
        /// </summary>
        public static string Statistics_Header {
            get {
                return GetString("Statistics_Header");
            }
        }
        
        public static string FamilyData_FamilyStatistics {
            get {
                return GetString("FamilyData_FamilyStatistics");
            }
        }
        
        public static string MainWindow_Statistics {
            get {
                return GetString("MainWindow_Statistics");
            }
        }
        
        public static string Statistics_StatisticsReport {
            get {
                return GetString("Statistics_StatisticsReport");
            }
        }
        
        /// <summary>
        /// PersonDetails_StatusDate is a separate key from PersonDetails_RelationshipStatus and the
        /// other PersonDetails_ entries.
        /// </summary>
        public static string PersonDetails_StatusDate {
            get {
                return GetString("PersonDetails_StatusDate");
            }
        }
        
        public static string ParentStep {
            get {
                return GetString("ParentStep");
            }
        }
        
        /// <summary>
        /// Statistics_RelatedToYou returns text for its key. Nothing here works out how anyone is
        /// related.
        /// </summary>
        public static string Statistics_RelatedToYou {
            get {
                return GetString("Statistics_RelatedToYou");
            }
        }
        
        /// <summary>
        /// PersonDetails_WithTheCurrentPersonAndSelectedSpouse extends the literal of
        /// PersonDetails_WithTheCurrentPerson below. Both are kept as distinct keys, and a prefix
        /// search matches both.
        /// </summary>
        public static string PersonDetails_WithTheCurrentPersonAndSelectedSpouse {
            get {
                return GetString("PersonDetails_WithTheCurrentPersonAndSelectedSpouse");
            }
        }
        
        public static string PersonDetails_WithTheCurrentPerson {
            get {
                return GetString("PersonDetails_WithTheCurrentPerson");
            }
        }
        
        /// <summary>
        /// The last getter follows the same shape as every one before it, passing CHRA unchanged
        /// and returning GetString's result. A new getter can follow it inside the class braces.
        /// </summary>
        public static string CHRA {
            get {
                return GetString("CHRA");
            }
        }
    }
}
