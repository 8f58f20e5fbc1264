namespace Telvozo.MyFamilyTreeLocalization.Properties {
    public partial class Resources {
        public static string Dialogs_MyFamilyTreeFile {
            get {
                return GetString("Dialogs_MyFamilyTreeFile");
            }
        }
        
        public static string Dialogs_MyFamilyTreeFileEncrypted {
            get {
                return GetString("Dialogs_MyFamilyTreeFileEncrypted");
            }
        }
        
        public static string Backup_MyFamilyTreeFile {
            get {
                return GetString("Backup_MyFamilyTreeFile");
            }
        }
        
        public static string Dialogs_Permissions {
            get {
                return GetString("Dialogs_Permissions");
            }
        }
        
        public static string Dialogs_UnexpectedProblemClose {
            get {
                return GetString("Dialogs_UnexpectedProblemClose");
            }
        }
        
        public static string Dialogs_UnexpectedProblem {
            get {
                return GetString("Dialogs_UnexpectedProblem");
            }
        }
        
        public static string Options_Blue {
            get {
                return GetString("Options_Blue");
            }
        }
        
        public static string Blue {
            get {
                return GetString("Blue");
            }
        }
        
        public static string DateCalculator_Months {
            get {
                return GetString("DateCalculator_Months");
            }
        }
        
        public static string Options_DateDisplayFormatMonthDay {
            get {
                return GetString("Options_DateDisplayFormatMonthDay");
            }
        }
        
        public static string AgeAtEvent_Months {
            get {
                return GetString("AgeAtEvent_Months");
            }
        }
        
        public static string Options_UseEastAsianAgeReckoningForLunisolarCalendars {
            get {
                return GetString("Options_UseEastAsianAgeReckoningForLunisolarCalendars");
            }
        }
        
        public static string Dates_Month {
            get {
                return GetString("Dates_Month");
            }
        }
        
        public static string AD {
            get {
                return GetString("AD");
            }
        }
        
        public static string Reports_NYSIIS {
            get {
                return GetString("Reports_NYSIIS");
            }
        }
        
        public static string IDNO {
            get {
                return GetString("IDNO");
            }
        }
        
        public static string NATU {
            get {
                return GetString("NATU");
            }
        }
        
        public static string Gedcom_UseGedzip {
            get {
                return GetString("Gedcom_UseGedzip");
            }
        }
        
        public static string Options_UseGenericAvatar {
            get {
                return GetString("Options_UseGenericAvatar");
            }
        }
        
        public static string MainWindow_UseDyslexicFriendlyFont {
            get {
                return GetString("MainWindow_UseDyslexicFriendlyFont");
            }
        }
        
        public static string DateCalculator_Instructions {
            get {
                return GetString("DateCalculator_Instructions");
            }
        }
        
        public static string PhoneticCalculator_Instructions {
            get {
                return GetString("PhoneticCalculator_Instructions");
            }
        }
        
        public static string Options_UseAlternativeEraNames {
            get {
                return GetString("Options_UseAlternativeEraNames");
            }
        }
        
        public static string Chart_UseCompactMode {
            get {
                return GetString("Chart_UseCompactMode");
            }
        }
        
        public static string Options_UseRomanizedMonthNames {
            get {
                return GetString("Options_UseRomanizedMonthNames");
            }
        }
        
        public static string Options_UseSystemTextSize {
            get {
                return GetString("Options_UseSystemTextSize");
            }
        }
        
        public static string Options_UseAbbreviatedMonthNames {
            get {
                return GetString("Options_UseAbbreviatedMonthNames");
            }
        }
        
        public static string Options_UseShortDescriptors {
            get {
                return GetString("Options_UseShortDescriptors");
            }
        }
        
        public static string Notes_UseAsStory {
            get {
                return GetString("Notes_UseAsStory");
            }
        }
        
        public static string RelationshipCalculator_Instructions {
            get {
                return GetString("RelationshipCalculator_Instructions");
            }
        }
        
        public static string Postreform {
            get {
                return GetString("Postreform");
            }
        }
        
        public static string MainWindow_New {
            get {
                return GetString("MainWindow_New");
            }
        }
        
        public static string Password_NewPassword {
            get {
                return GetString("Password_NewPassword");
            }
        }
        
        public static string SpellCheck_NewWord {
            get {
                return GetString("SpellCheck_NewWord");
            }
        }
        
        public static string JumpList_RecentFiles {
            get {
                return GetString("JumpList_RecentFiles");
            }
        }
        
        public static string Reports_MostRecent {
            get {
                return GetString("Reports_MostRecent");
            }
        }
        
        public static string Options_NumberOfRecentFiles {
            get {
                return GetString("Options_NumberOfRecentFiles");
            }
        }
        
        public static string Merge_NewOrDuplicateItems {
            get {
                return GetString("Merge_NewOrDuplicateItems");
            }
        }
        
        public static string Widowed {
            get {
                return GetString("Widowed");
            }
        }
        
        public static string Dialogs_No {
            get {
                return GetString("Dialogs_No");
            }
        }
        
        public static string Printers_Ask {
            get {
                return GetString("Printers_Ask");
            }
        }
        
        public static string Password_Unprotect {
            get {
                return GetString("Password_Unprotect");
            }
        }
        
        public static string Reports_NonBiologicalChildren {
            get {
                return GetString("Reports_NonBiologicalChildren");
            }
        }
        
        public static string Dialogs_YouCannotSaveFilesToThisLocation {
            get {
                return GetString("Dialogs_YouCannotSaveFilesToThisLocation");
            }
        }
        
        public static string Stillborn {
            get {
                return GetString("Stillborn");
            }
        }
        
        public static string UnsavedStatus {
            get {
                return GetString("UnsavedStatus");
            }
        }
        
        public static string Uncleared {
            get {
                return GetString("Uncleared");
            }
        }
        
        public static string Gedcom_UnsupportedValue {
            get {
                return GetString("Gedcom_UnsupportedValue");
            }
        }
        
        public static string Gedcom_UnsupportedLines {
            get {
                return GetString("Gedcom_UnsupportedLines");
            }
        }
        
        public static string Gedcom_UnsupportedValues {
            get {
                return GetString("Gedcom_UnsupportedValues");
            }
        }
        
        public static string Dns {
            get {
                return GetString("Dns");
            }
        }
        
        public static string DnsCan {
            get {
                return GetString("DnsCan");
            }
        }
        
        public static string Dialogs_TheBackupCouldNotBeSaved {
            get {
                return GetString("Dialogs_TheBackupCouldNotBeSaved");
            }
        }
        
        public static string SearchControl_NoConnection {
            get {
                return GetString("SearchControl_NoConnection");
            }
        }
        
        public static string Dialogs_ErrorPrinting {
            get {
                return GetString("Dialogs_ErrorPrinting");
            }
        }
        
        public static string Dialogs_CannotCreateFile {
            get {
                return GetString("Dialogs_CannotCreateFile");
            }
        }
        
        public static string NotStarted {
            get {
                return GetString("NotStarted");
            }
        }
        
        public static string Dialogs_NoScannerConnected {
            get {
                return GetString("Dialogs_NoScannerConnected");
            }
        }
        
        public static string Unrelated {
            get {
                return GetString("Unrelated");
            }
        }
        
        public static string Statistics_NotRelated {
            get {
                return GetString("Statistics_NotRelated");
            }
        }
        
        public static string Gedcom_InvalidLine {
            get {
                return GetString("Gedcom_InvalidLine");
            }
        }
        
        public static string Dialogs_IncorrectPassword {
            get {
                return GetString("Dialogs_IncorrectPassword");
            }
        }
        
        public static string Gedcom_InvalidValue {
            get {
                return GetString("Gedcom_InvalidValue");
            }
        }
        
        public static string Dates_InvalidDate {
            get {
                return GetString("Dates_InvalidDate");
            }
        }
        
        public static string NotMarried {
            get {
                return GetString("NotMarried");
            }
        }
        
        public static string DoNotExport {
            get {
                return GetString("DoNotExport");
            }
        }
        
        public static string Field_Unknown {
            get {
                return GetString("Field_Unknown");
            }
        }
        
        public static string UnknownRelationship {
            get {
                return GetString("UnknownRelationship");
            }
        }
        
        public static string Unknown {
            get {
                return GetString("Unknown");
            }
        }
        
        public static string NightSky {
            get {
                return GetString("NightSky");
            }
        }
        
        public static string Normal {
            get {
                return GetString("Normal");
            }
        }
        
        public static string Options_CustomNameFormatStrings {
            get {
                return GetString("Options_CustomNameFormatStrings");
            }
        }
        
        public static string Dialogs_SendProblemReportMessage {
            get {
                return GetString("Dialogs_SendProblemReportMessage");
            }
        }
        
        public static string EVEN_NULL {
            get {
                return GetString("EVEN_NULL");
            }
        }
        
        public static string EVEN_PRES {
            get {
                return GetString("EVEN_PRES");
            }
        }
        
        public static string DateDescriptorEst {
            get {
                return GetString("DateDescriptorEst");
            }
        }
        
        public static string Options_DefaultDateDescriptor {
            get {
                return GetString("Options_DefaultDateDescriptor");
            }
        }
        
        public static string Options_DefaultDateInputCalendar {
            get {
                return GetString("Options_DefaultDateInputCalendar");
            }
        }
        
        public static string Exact {
            get {
                return GetString("Exact");
            }
        }
        
        public static string Default {
            get {
                return GetString("Default");
            }
        }
        
        public static string StoryViewer_Numbering {
            get {
                return GetString("StoryViewer_Numbering");
            }
        }
        
        public static string Sources_CallNumber {
            get {
                return GetString("Sources_CallNumber");
            }
        }
        
        public static string FromOnly {
            get {
                return GetString("FromOnly");
            }
        }
        
        public static string Dates_From {
            get {
                return GetString("Dates_From");
            }
        }
        
        public static string Citations_LinkButton {
            get {
                return GetString("Citations_LinkButton");
            }
        }
        
        public static string Citations_Link {
            get {
                return GetString("Citations_Link");
            }
        }
        
        public static string Dialogs_InvalidURL {
            get {
                return GetString("Dialogs_InvalidURL");
            }
        }
        
        public static string Reports_References {
            get {
                return GetString("Reports_References");
            }
        }
        
        public static string Citations_Links {
            get {
                return GetString("Citations_Links");
            }
        }
        
        public static string Photo {
            get {
                return GetString("Photo");
            }
        }
        
        public static string Reports_Photos {
            get {
                return GetString("Reports_Photos");
            }
        }
        
        public static string Options_Photos {
            get {
                return GetString("Options_Photos");
            }
        }
        
        public static string Photos_Photos {
            get {
                return GetString("Photos_Photos");
            }
        }
        
        public static string Photos {
            get {
                return GetString("Photos");
            }
        }
        
        public static string Statistics_Photos {
            get {
                return GetString("Statistics_Photos");
            }
        }
        
        public static string MainWindow_PhotosAndStories {
            get {
                return GetString("MainWindow_PhotosAndStories");
            }
        }
        
        public static string PersonDetails_PhotosAndStory {
            get {
                return GetString("PersonDetails_PhotosAndStory");
            }
        }
        
        public static string PersonDetails_PhotosXAndStoryX {
            get {
                return GetString("PersonDetails_PhotosXAndStoryX");
            }
        }
        
        public static string Multimedia_ScanNewFile {
            get {
                return GetString("Multimedia_ScanNewFile");
            }
        }
        
        public static string Photos_ScanNewImage {
            get {
                return GetString("Photos_ScanNewImage");
            }
        }
        
        public static string Photos_ScanImage {
            get {
                return GetString("Photos_ScanImage");
            }
        }
        
        public static string Printers_Settings {
            get {
                return GetString("Printers_Settings");
            }
        }
        
        public static string Merge_Reset {
            get {
                return GetString("Merge_Reset");
            }
        }
        
        public static string FindReplace_Reset {
            get {
                return GetString("FindReplace_Reset");
            }
        }
        
        public static string RelationshipCalculator_Reset {
            get {
                return GetString("RelationshipCalculator_Reset");
            }
        }
        
        public static string TreeManager_SetAsPrimaryTree {
            get {
                return GetString("TreeManager_SetAsPrimaryTree");
            }
        }
        
        public static string Authors_SetAsPrimary {
            get {
                return GetString("Authors_SetAsPrimary");
            }
        }
        
        public static string FamilyData_SetAsPrimaryPerson {
            get {
                return GetString("FamilyData_SetAsPrimaryPerson");
            }
        }
        
        public static string PersonDetails_SetAsPrimaryPerson {
            get {
                return GetString("PersonDetails_SetAsPrimaryPerson");
            }
        }
        
        public static string PersonDetails_SetAsPrimaryFact {
            get {
                return GetString("PersonDetails_SetAsPrimaryFact");
            }
        }
        
        public static string Photos_SetAsPrimaryImageButton {
            get {
                return GetString("Photos_SetAsPrimaryImageButton");
            }
        }
        
        public static string Photos_SetAsPrimaryImage {
            get {
                return GetString("Photos_SetAsPrimaryImage");
            }
        }
        
        public static string PersonDetails_SetAsPrimaryName {
            get {
                return GetString("PersonDetails_SetAsPrimaryName");
            }
        }
        
        public static string Photos_SetAsFamilyCrestImage {
            get {
                return GetString("Photos_SetAsFamilyCrestImage");
            }
        }
        
        public static string Photos_SetAsFamilyCrestImageButton {
            get {
                return GetString("Photos_SetAsFamilyCrestImageButton");
            }
        }
        
        public static string AudioVideoPlayer_Mute {
            get {
                return GetString("AudioVideoPlayer_Mute");
            }
        }
        
        public static string Navigation_ZoomOut {
            get {
                return GetString("Navigation_ZoomOut");
            }
        }
        
        public static string ZoomBox_ZoomOut {
            get {
                return GetString("ZoomBox_ZoomOut");
            }
        }
        
        public static string Timeline_ZoomOut {
            get {
                return GetString("Timeline_ZoomOut");
            }
        }
        
        public static string Multimedia_DropFiles {
            get {
                return GetString("Multimedia_DropFiles");
            }
        }
        
        public static string PersonDetails_DropPhotosHere {
            get {
                return GetString("PersonDetails_DropPhotosHere");
            }
        }
        
        public static string Photos_DropImagesHere {
            get {
                return GetString("Photos_DropImagesHere");
            }
        }
        
        public static string PersonDetails_NoneOfThese {
            get {
                return GetString("PersonDetails_NoneOfThese");
            }
        }
        
        public static string None {
            get {
                return GetString("None");
            }
        }
        
        public static string Merge_None {
            get {
                return GetString("Merge_None");
            }
        }
        
        public static string Reports_NoData {
            get {
                return GetString("Reports_NoData");
            }
        }
        
        public static string Dialogs_CannotPrintMultimediaAlbum {
            get {
                return GetString("Dialogs_CannotPrintMultimediaAlbum");
            }
        }
        
        public static string SpellCheck_NotInDictionary {
            get {
                return GetString("SpellCheck_NotInDictionary");
            }
        }
        
        public static string OPositive {
            get {
                return GetString("OPositive");
            }
        }
        
        public static string ONegative {
            get {
                return GetString("ONegative");
            }
        }
        
        public static string Dialogs_OK {
            get {
                return GetString("Dialogs_OK");
            }
        }
        
        public static string OpenDyslexic {
            get {
                return GetString("OpenDyslexic");
            }
        }
        
        public static string OpenDyslexicAlta {
            get {
                return GetString("OpenDyslexicAlta");
            }
        }
        
        public static string Options_Orange {
            get {
                return GetString("Options_Orange");
            }
        }
        
        public static string Printers_Orientation {
            get {
                return GetString("Printers_Orientation");
            }
        }
        
        public static string Photos_OriginalImage {
            get {
                return GetString("Photos_OriginalImage");
            }
        }
        
        public static string Multimedia_Original {
            get {
                return GetString("Multimedia_Original");
            }
        }
        
        public static string Capricorn {
            get {
                return GetString("Capricorn");
            }
        }
        
        public static string Dialogs_PdfFiles {
            get {
                return GetString("Dialogs_PdfFiles");
            }
        }
        
        public static string Dialogs_PngFiles {
            get {
                return GetString("Dialogs_PngFiles");
            }
        }
        
        public static string DateDescriptorInt {
            get {
                return GetString("DateDescriptorInt");
            }
        }
        
        public static string DateCalculator_EndDate {
            get {
                return GetString("DateCalculator_EndDate");
            }
        }
        
        public static string StoryViewer_Underline {
            get {
                return GetString("StoryViewer_Underline");
            }
        }
        
        public static string PageBoy {
            get {
                return GetString("PageBoy");
            }
        }
        
        public static string DivorceFiled {
            get {
                return GetString("DivorceFiled");
            }
        }
        
        public static string DIVF {
            get {
                return GetString("DIVF");
            }
        }
        
        public static string ZoomBox_Zoom {
            get {
                return GetString("ZoomBox_Zoom");
            }
        }
        
        public static string Photos_Magnify {
            get {
                return GetString("Photos_Magnify");
            }
        }
        
        public static string MainWindow_ZoomIn {
            get {
                return GetString("MainWindow_ZoomIn");
            }
        }
        
        public static string StoryViewer_IncreaseIndentation {
            get {
                return GetString("StoryViewer_IncreaseIndentation");
            }
        }
        
        public static string StoryViewer_GrowFont {
            get {
                return GetString("StoryViewer_GrowFont");
            }
        }
        
        public static string PersonDetails_Position {
            get {
                return GetString("PersonDetails_Position");
            }
        }
        
        public static string Reports_Position {
            get {
                return GetString("Reports_Position");
            }
        }
        
        public static string Menu_FitToWidth {
            get {
                return GetString("Menu_FitToWidth");
            }
        }
        
        public static string MainWindow_Help {
            get {
                return GetString("MainWindow_Help");
            }
        }
        
        public static string WelcomeScreen_Help {
            get {
                return GetString("WelcomeScreen_Help");
            }
        }
        
        public static string MainWindow_Main {
            get {
                return GetString("MainWindow_Main");
            }
        }
        
        public static string BasicInfo {
            get {
                return GetString("BasicInfo");
            }
        }
        
        public static string SearchControl_SearchOptions {
            get {
                return GetString("SearchControl_SearchOptions");
            }
        }
        
        public static string SearchControl_SearchResults {
            get {
                return GetString("SearchControl_SearchResults");
            }
        }
        
        public static string Options_NumberOfSearchResults {
            get {
                return GetString("Options_NumberOfSearchResults");
            }
        }
        
        public static string Options_SearchArea {
            get {
                return GetString("Options_SearchArea");
            }
        }
        
        public static string Citations_ReplacementCitations {
            get {
                return GetString("Citations_ReplacementCitations");
            }
        }
        
        public static string PersonDetails_Replace {
            get {
                return GetString("PersonDetails_Replace");
            }
        }
        
        public static string Citations_Replace {
            get {
                return GetString("Citations_Replace");
            }
        }
        
        public static string Sources_ReplaceButton {
            get {
                return GetString("Sources_ReplaceButton");
            }
        }
        
        public static string PersonDetails_ReplaceThisPerson {
            get {
                return GetString("PersonDetails_ReplaceThisPerson");
            }
        }
        
        public static string PersonDetails_ReplacePerson {
            get {
                return GetString("PersonDetails_ReplacePerson");
            }
        }
        
        public static string PersonDetails_ReplaceCurrentPerson {
            get {
                return GetString("PersonDetails_ReplaceCurrentPerson");
            }
        }
        
        public static string Citations_ReplaceCitation {
            get {
                return GetString("Citations_ReplaceCitation");
            }
        }
        
        public static string Replace {
            get {
                return GetString("Replace");
            }
        }
        
        public static string Multimedia_ReplaceFile {
            get {
                return GetString("Multimedia_ReplaceFile");
            }
        }
        
        public static string FindReplace_ReplaceSelected {
            get {
                return GetString("FindReplace_ReplaceSelected");
            }
        }
        
        public static string Reports_SwapCoupleOrder {
            get {
                return GetString("Reports_SwapCoupleOrder");
            }
        }
        
        public static string Sources_ReplaceRepository {
            get {
                return GetString("Sources_ReplaceRepository");
            }
        }
        
        public static string Password_ChangeThePasswordFor {
            get {
                return GetString("Password_ChangeThePasswordFor");
            }
        }
        
        public static string Photos_ReplaceImage {
            get {
                return GetString("Photos_ReplaceImage");
            }
        }
        
        public static string FindReplace_ReplaceAll {
            get {
                return GetString("FindReplace_ReplaceAll");
            }
        }
        
        public static string PersonDetails_ReplacePersonWith {
            get {
                return GetString("PersonDetails_ReplacePersonWith");
            }
        }
        
        public static string FindReplace_ReplaceWith {
            get {
                return GetString("FindReplace_ReplaceWith");
            }
        }
        
        public static string Sources_Replace {
            get {
                return GetString("Sources_Replace");
            }
        }
        
        public static string PersonDetails_Changes {
            get {
                return GetString("PersonDetails_Changes");
            }
        }
        
        public static string BLES {
            get {
                return GetString("BLES");
            }
        }
        
        public static string EVEN_BLSL {
            get {
                return GetString("EVEN_BLSL");
            }
        }
        
        public static string Dialogs_RestartMyFamilyTree {
            get {
                return GetString("Dialogs_RestartMyFamilyTree");
            }
        }
        
        public static string Photos_TouchshowHeader {
            get {
                return GetString("Photos_TouchshowHeader");
            }
        }
        
        public static string Photos_Touchshow {
            get {
                return GetString("Photos_Touchshow");
            }
        }
        
        public static string WILL {
            get {
                return GetString("WILL");
            }
        }
        
        public static string Keep {
            get {
                return GetString("Keep");
            }
        }
        
        public static string Progeny {
            get {
                return GetString("Progeny");
            }
        }
        
        public static string Reports_ProgenyReportTitle {
            get {
                return GetString("Reports_ProgenyReportTitle");
            }
        }
        
        public static string Chart_DescendantGenerations {
            get {
                return GetString("Chart_DescendantGenerations");
            }
        }
        
        public static string Descendants {
            get {
                return GetString("Descendants");
            }
        }
        
        public static string Bridesmaid {
            get {
                return GetString("Bridesmaid");
            }
        }
        
        public static string FindReplace_UncheckAll {
            get {
                return GetString("FindReplace_UncheckAll");
            }
        }
        
        public static string Disproven {
            get {
                return GetString("Disproven");
            }
        }
        
        public static string Officiator {
            get {
                return GetString("Officiator");
            }
        }
        
        public static string FindReplace_Options {
            get {
                return GetString("FindReplace_Options");
            }
        }
        
        public static string PersonDetails_Options {
            get {
                return GetString("PersonDetails_Options");
            }
        }
        
        public static string FamilyData_Options {
            get {
                return GetString("FamilyData_Options");
            }
        }
        
        public static string ExportPdf_Options {
            get {
                return GetString("ExportPdf_Options");
            }
        }
        
        public static string SaveACopy_Options {
            get {
                return GetString("SaveACopy_Options");
            }
        }
        
        public static string MainWindow_Options {
            get {
                return GetString("MainWindow_Options");
            }
        }
        
        public static string ExportImage_Options {
            get {
                return GetString("ExportImage_Options");
            }
        }
        
        public static string ExportCSV_Options {
            get {
                return GetString("ExportCSV_Options");
            }
        }
        
        public static string Printers_Options {
            get {
                return GetString("Printers_Options");
            }
        }
        
        public static string WelcomeScreen_Options {
            get {
                return GetString("WelcomeScreen_Options");
            }
        }
        
        public static string Reports_Options {
            get {
                return GetString("Reports_Options");
            }
        }
        
        public static string Backup_Options {
            get {
                return GetString("Backup_Options");
            }
        }
        
        public static string Gedcom_Options {
            get {
                return GetString("Gedcom_Options");
            }
        }
        
        public static string Statistics_Options {
            get {
                return GetString("Statistics_Options");
            }
        }
        
        public static string Options_Options {
            get {
                return GetString("Options_Options");
            }
        }
        
        public static string Chart_Options {
            get {
                return GetString("Chart_Options");
            }
        }
        
        public static string SpellCheck_Options {
            get {
                return GetString("SpellCheck_Options");
            }
        }
        
        public static string Chart_ShowBloodlines {
            get {
                return GetString("Chart_ShowBloodlines");
            }
        }
        
        public static string Reports_ShowHusbandAndWifeDetails {
            get {
                return GetString("Reports_ShowHusbandAndWifeDetails");
            }
        }
        
        public static string Chart_Display {
            get {
                return GetString("Chart_Display");
            }
        }
        
        public static string Reports_ShowBirthAndDeath {
            get {
                return GetString("Reports_ShowBirthAndDeath");
            }
        }
        
        public static string Reports_ShowMarriedOver40 {
            get {
                return GetString("Reports_ShowMarriedOver40");
            }
        }
        
        public static string PersonDetails_PartnerAgeAtEvent {
            get {
                return GetString("PersonDetails_PartnerAgeAtEvent");
            }
        }
        
        public static string Relationships_PartnerF {
            get {
                return GetString("Relationships_PartnerF");
            }
        }
        
        public static string PartnerF {
            get {
                return GetString("PartnerF");
            }
        }
        
        public static string Relationships_PartnerM {
            get {
                return GetString("Relationships_PartnerM");
            }
        }
        
        public static string PartnerM {
            get {
                return GetString("PartnerM");
            }
        }
        
        public static string PartnerX {
            get {
                return GetString("PartnerX");
            }
        }
        
        public static string Relationships_PartnerX {
            get {
                return GetString("Relationships_PartnerX");
            }
        }
        
        public static string Partnership {
            get {
                return GetString("Partnership");
            }
        }
        
        public static string MARR_Partnership {
            get {
                return GetString("MARR_Partnership");
            }
        }
        
        public static string Dialogs_TellUsAboutTheProblem {
            get {
                return GetString("Dialogs_TellUsAboutTheProblem");
            }
        }
        
        public static string Reports_WorldHistory {
            get {
                return GetString("Reports_WorldHistory");
            }
        }
        
        public static string World {
            get {
                return GetString("World");
            }
        }
        
        public static string Dialogs_LegacyFiles {
            get {
                return GetString("Dialogs_LegacyFiles");
            }
        }
        
        public static string Dissolved {
            get {
                return GetString("Dissolved");
            }
        }
        
        public static string Reports_Repeats {
            get {
                return GetString("Reports_Repeats");
            }
        }
        
        public static string PersonDetails_Repeats {
            get {
                return GetString("PersonDetails_Repeats");
            }
        }
        
        public static string Merge_SelectAFile {
            get {
                return GetString("Merge_SelectAFile");
            }
        }
        
        public static string Backup_ChooseSaveLocation {
            get {
                return GetString("Backup_ChooseSaveLocation");
            }
        }
        
        public static string Dialogs_ChooseEncoding {
            get {
                return GetString("Dialogs_ChooseEncoding");
            }
        }
        
        public static string Gedcom_ChooseEncoding {
            get {
                return GetString("Gedcom_ChooseEncoding");
            }
        }
        
        public static string RelationshipCalculator_SelectHomePerson {
            get {
                return GetString("RelationshipCalculator_SelectHomePerson");
            }
        }
        
        public static string PersonDetails_WhoIsTheSpouseOfThisParent {
            get {
                return GetString("PersonDetails_WhoIsTheSpouseOfThisParent");
            }
        }
        
        public static string PersonDetails_WhoAreTheParents {
            get {
                return GetString("PersonDetails_WhoAreTheParents");
            }
        }
        
        public static string PersonDetails_WhoAreTheChildrenOf {
            get {
                return GetString("PersonDetails_WhoAreTheChildrenOf");
            }
        }
        
        public static string PersonDetails_WhoAreTheChildrenOfThisSpouse {
            get {
                return GetString("PersonDetails_WhoAreTheChildrenOfThisSpouse");
            }
        }
        
        public static string Menu_SelectAll {
            get {
                return GetString("Menu_SelectAll");
            }
        }
        
        public static string Merge_SelectAll {
            get {
                return GetString("Merge_SelectAll");
            }
        }
        
        public static string Options_ChooseHowNamesAreDisplayed {
            get {
                return GetString("Options_ChooseHowNamesAreDisplayed");
            }
        }
        
        public static string Multimedia_ChooseWhereToSearch {
            get {
                return GetString("Multimedia_ChooseWhereToSearch");
            }
        }
        
        public static string Dialogs_ChooseWhereToSaveYourFile {
            get {
                return GetString("Dialogs_ChooseWhereToSaveYourFile");
            }
        }
        
        public static string Backup_ChooseWhatToSave {
            get {
                return GetString("Backup_ChooseWhatToSave");
            }
        }
        
        public static string ExportPeople_ChooseWhoToSave {
            get {
                return GetString("ExportPeople_ChooseWhoToSave");
            }
        }
        
        public static string PersonDetails_SelectADuplicate {
            get {
                return GetString("PersonDetails_SelectADuplicate");
            }
        }
        
        public static string PersonDetails_SelectAnExistingPerson {
            get {
                return GetString("PersonDetails_SelectAnExistingPerson");
            }
        }
        
        public static string PersonDetails_ChooseTheTypeOfFactToAdd {
            get {
                return GetString("PersonDetails_ChooseTheTypeOfFactToAdd");
            }
        }
        
        public static string Places_SelectCoordinatesFromMap {
            get {
                return GetString("Places_SelectCoordinatesFromMap");
            }
        }
        
        public static string PersonDetails_ChooseANewPhoto {
            get {
                return GetString("PersonDetails_ChooseANewPhoto");
            }
        }
        
        public static string PersonDetails_ChooseAPhoto {
            get {
                return GetString("PersonDetails_ChooseAPhoto");
            }
        }
        
        public static string Photos_ChoosePrimaryImageHeader {
            get {
                return GetString("Photos_ChoosePrimaryImageHeader");
            }
        }
        
        public static string Photos_ChoosePrimaryImageFor {
            get {
                return GetString("Photos_ChoosePrimaryImageFor");
            }
        }
        
        public static string Password_ChooseAPassword {
            get {
                return GetString("Password_ChooseAPassword");
            }
        }
        
        public static string Printers_PrivacyInstruction {
            get {
                return GetString("Printers_PrivacyInstruction");
            }
        }
        
        public static string PersonDetails_ChooseTheSpouse {
            get {
                return GetString("PersonDetails_ChooseTheSpouse");
            }
        }
        
        public static string Photos_ChooseFaceFor {
            get {
                return GetString("Photos_ChooseFaceFor");
            }
        }
        
        public static string Photos_ChooseFaceHeader {
            get {
                return GetString("Photos_ChooseFaceHeader");
            }
        }
        
        public static string PersonDetails_SelectFace {
            get {
                return GetString("PersonDetails_SelectFace");
            }
        }
        
        public static string Photos_SelectFace {
            get {
                return GetString("Photos_SelectFace");
            }
        }
        
        public static string Reports_ChooseWhatToExport {
            get {
                return GetString("Reports_ChooseWhatToExport");
            }
        }
        
        public static string SpellCheck_CustomWords {
            get {
                return GetString("SpellCheck_CustomWords");
            }
        }
        
        public static string Custom {
            get {
                return GetString("Custom");
            }
        }
        
        public static string Choose {
            get {
                return GetString("Choose");
            }
        }
        
        public static string Citations_CustomRole {
            get {
                return GetString("Citations_CustomRole");
            }
        }
        
        public static string Chart_CustomNameDisplayFormat {
            get {
                return GetString("Chart_CustomNameDisplayFormat");
            }
        }
        
        public static string PersonDetails_CustomNameDisplayFormat {
            get {
                return GetString("PersonDetails_CustomNameDisplayFormat");
            }
        }
        
        public static string Citations_CustomEvent {
            get {
                return GetString("Citations_CustomEvent");
            }
        }
        
        public static string Citations_CustomReference {
            get {
                return GetString("Citations_CustomReference");
            }
        }
        
        public static string SpellCheck_Suggestions {
            get {
                return GetString("SpellCheck_Suggestions");
            }
        }
        
        public static string MARB {
            get {
                return GetString("MARB");
            }
        }
        
        public static string DateCalculator_DestinationCalendar {
            get {
                return GetString("DateCalculator_DestinationCalendar");
            }
        }
        
        public static string Statistics_MostRecentBirth {
            get {
                return GetString("Statistics_MostRecentBirth");
            }
        }
        
        public static string Authors_LastSaved {
            get {
                return GetString("Authors_LastSaved");
            }
        }
        
        public static string Statistics_MostRecentEvent {
            get {
                return GetString("Statistics_MostRecentEvent");
            }
        }
        
        public static string Statistics_MostRecentDeath {
            get {
                return GetString("Statistics_MostRecentDeath");
            }
        }
        
        public static string Properties_LastSaved {
            get {
                return GetString("Properties_LastSaved");
            }
        }
        
        public static string Sources_LastSaved {
            get {
                return GetString("Sources_LastSaved");
            }
        }
        
        public static string FamilyData_LastSaved {
            get {
                return GetString("FamilyData_LastSaved");
            }
        }
        
        public static string Chart_HidePreviousSpouses {
            get {
                return GetString("Chart_HidePreviousSpouses");
            }
        }
        
        public static string Chart_HideCurrentSpouse {
            get {
                return GetString("Chart_HideCurrentSpouse");
            }
        }
        
        public static string Notes_Note {
            get {
                return GetString("Notes_Note");
            }
        }
    }
}
