namespace Telvozo.MyFamilyTreeLocalization.Properties {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    public partial class Resources {

        /// <summary>
        ///   Looks up a localized string similar to (Dialogs, Compatibility - possibly incompatible but can be selected with compatibility mode).
        /// </summary>
        public static string Dialogs_Compatibility {
            get {
                return GetString("Dialogs_Compatibility");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Gedcom, Compatibility Issues Title).
        /// </summary>
        public static string Gedcom_CompatibilityIssues {
            get {
                return GetString("Gedcom_CompatibilityIssues");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Filter, Match Similar Spellings).
        /// </summary>
        public static string Filter_MatchSimilarSpellings {
            get {
                return GetString("Filter_MatchSimilarSpellings");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Printers, Collate).
        /// </summary>
        public static string Printers_Collate {
            get {
                return GetString("Printers_Collate");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Total number of entries merged).
        /// </summary>
        public static string MergingStatus {
            get {
                return GetString("MergingStatus");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Main Win - Merge).
        /// </summary>
        public static string MainWindow_Merge {
            get {
                return GetString("MainWindow_Merge");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Merge - Title).
        /// </summary>
        public static string Merge_Merge {
            get {
                return GetString("Merge_Merge");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Dialogs, Merge - Windows Title).
        /// </summary>
        public static string Dialogs_Merge {
            get {
                return GetString("Dialogs_Merge");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Merge-Page-Header).
        /// </summary>
        public static string Merge_Header {
            get {
                return GetString("Merge_Header");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Person Details, PDMerge).
        /// </summary>
        public static string PersonDetails_Merge {
            get {
                return GetString("PersonDetails_Merge");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Merge Button Title).
        /// </summary>
        public static string Sources_MergeButton {
            get {
                return GetString("Sources_MergeButton");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Tooltip for the Merge button).
        /// </summary>
        public static string MergeWithExisting {
            get {
                return GetString("MergeWithExisting");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Merge configuration section header).
        /// </summary>
        public static string Merge_MergeAction {
            get {
                return GetString("Merge_MergeAction");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Merge configuration section description).
        /// </summary>
        public static string Merge_MergeInstruction {
            get {
                return GetString("Merge_MergeInstruction");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Spares, Swap Two Selected People).
        /// </summary>
        public static string RelationshipCalculator_Swap {
            get {
                return GetString("RelationshipCalculator_Swap");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Rotate Clockwise).
        /// </summary>
        public static string Photos_RotateClockwise {
            get {
                return GetString("Photos_RotateClockwise");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Rotate Anticlockwise).
        /// </summary>
        public static string Photos_RotateAnticlockwise {
            get {
                return GetString("Photos_RotateAnticlockwise");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Backup, backup description Compress).
        /// </summary>
        public static string Backup_CompressData {
            get {
                return GetString("Backup_CompressData");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Authors, Created on Date and Time).
        /// </summary>
        public static string Authors_Created {
            get {
                return GetString("Authors_Created");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Properties Created Date).
        /// </summary>
        public static string Properties_Created {
            get {
                return GetString("Properties_Created");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Sources, Header).
        /// </summary>
        public static string Sources_Created {
            get {
                return GetString("Sources_Created");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Family Data - Created).
        /// </summary>
        public static string FamilyData_Created {
            get {
                return GetString("FamilyData_Created");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Printing, Printing Footer).
        /// </summary>
        public static string Printing_Footer {
            get {
                return GetString("Printing_Footer");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Minimise).
        /// </summary>
        public static string SlideShow_Minimise {
            get {
                return GetString("SlideShow_Minimise");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Zoom Box).
        /// </summary>
        public static string ZoomBox_Minimise {
            get {
                return GetString("ZoomBox_Minimise");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Main Win - Zoom Out).
        /// </summary>
        public static string MainWindow_ZoomOut {
            get {
                return GetString("MainWindow_ZoomOut");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Decrease Indentation).
        /// </summary>
        public static string StoryViewer_DecreaseIndentation {
            get {
                return GetString("StoryViewer_DecreaseIndentation");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Code for Census, CEN).
        /// </summary>
        public static string CENS {
            get {
                return GetString("CENS");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Options, Change ClearType Settings).
        /// </summary>
        public static string Options_AdjustClearType {
            get {
                return GetString("Options_AdjustClearType");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Sealing, Proxy Sealing).
        /// </summary>
        public static string Sealing {
            get {
                return GetString("Sealing");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Statistics, Related by Marriage Statistic).
        /// </summary>
        public static string Statistics_RelatedByMarriage {
            get {
                return GetString("Statistics_RelatedByMarriage");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Statistics, Related by Adoption Statistic).
        /// </summary>
        public static string Statistics_RelatedByAdoption {
            get {
                return GetString("Statistics_RelatedByAdoption");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Main Win, Action, Contact Us).
        /// </summary>
        public static string MainWindow_ContactUs {
            get {
                return GetString("MainWindow_ContactUs");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Dialogs, Please Contact Support Dialogs).
        /// </summary>
        public static string Dialogs_PleaseContactSupport {
            get {
                return GetString("Dialogs_PleaseContactSupport");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Statistics, Male(Female) married at (age) years of age).
        /// </summary>
        public static string Statistics_MarriedAtXYears {
            get {
                return GetString("Statistics_MarriedAtXYears");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Statistics, Male(Female) married (number) times).
        /// </summary>
        public static string Statistics_MarriedXTimes {
            get {
                return GetString("Statistics_MarriedXTimes");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Engaged).
        /// </summary>
        public static string Engaged {
            get {
                return GetString("Engaged");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Number Selected Changes).
        /// </summary>
        public static string Reports_Count {
            get {
                return GetString("Reports_Count");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Backup).
        /// </summary>
        public static string Dialogs_CompressedBackupFiles {
            get {
                return GetString("Dialogs_CompressedBackupFiles");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Stop).
        /// </summary>
        public static string AudioVideoPlayer_Stop {
            get {
                return GetString("AudioVideoPlayer_Stop");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Reports).
        /// </summary>
        public static string Reports_ReportFocus {
            get {
                return GetString("Reports_ReportFocus");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Shrink Font).
        /// </summary>
        public static string StoryViewer_ShrinkFont {
            get {
                return GetString("StoryViewer_ShrinkFont");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Spouse(s)).
        /// </summary>
        public static string PersonDetails_Spouses {
            get {
                return GetString("PersonDetails_Spouses");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Reports, Spouses).
        /// </summary>
        public static string Reports_Spouses {
            get {
                return GetString("Reports_Spouses");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Spouse Name in Display Order).
        /// </summary>
        public static string SpouseDisplayName {
            get {
                return GetString("SpouseDisplayName");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Spouse Name in Sort Order).
        /// </summary>
        public static string SpouseSortName {
            get {
                return GetString("SpouseSortName");
            }
        }
        
        public static string SLGS {
            get {
                return GetString("SLGS");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Spouses Name, Male/Female/Other).
        /// </summary>
        public static string Spouse {
            get {
                return GetString("Spouse");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Relationships).
        /// </summary>
        public static string Relationships_Spouse {
            get {
                return GetString("Relationships_Spouse");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Reports-Gender Neutral Options Spouse Partner).
        /// </summary>
        public static string Reports_SpousePartner {
            get {
                return GetString("Reports_SpousePartner");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Spouse(s)/Partner(s)).
        /// </summary>
        public static string SpousePartner {
            get {
                return GetString("SpousePartner");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Spouse Relationships).
        /// </summary>
        public static string SpouseRelationships {
            get {
                return GetString("SpouseRelationships");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Reports, Spouse Relationships Report Title).
        /// </summary>
        public static string Reports_SpouseRelationshipsReportTitle {
            get {
                return GetString("Reports_SpouseRelationshipsReportTitle");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Code for Confirmation, CONL).
        /// </summary>
        public static string CONL {
            get {
                return GetString("CONL");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Code for Cancellation, EVEN_CANC).
        /// </summary>
        public static string EVEN_CANC {
            get {
                return GetString("EVEN_CANC");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Code for Reservation, EVEN_RESE).
        /// </summary>
        public static string EVEN_RESE {
            get {
                return GetString("EVEN_RESE");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Person Details, Engagement Date).
        /// </summary>
        public static string PersonDetails_EngagementDate {
            get {
                return GetString("PersonDetails_EngagementDate");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Person Details, Engagement Place).
        /// </summary>
        public static string PersonDetails_EngagementPlace {
            get {
                return GetString("PersonDetails_EngagementPlace");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Code for Engagement, ENGA).
        /// </summary>
        public static string ENGA {
            get {
                return GetString("ENGA");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Password Important).
        /// </summary>
        public static string Password_Important {
            get {
                return GetString("Password_Important");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Libra).
        /// </summary>
        public static string Libra {
            get {
                return GetString("Libra");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Addresses, Website).
        /// </summary>
        public static string Addresses_Website {
            get {
                return GetString("Addresses_Website");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Reports, Web).
        /// </summary>
        public static string Reports_Web {
            get {
                return GetString("Reports_Web");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Code for Weight, FACT_Weight).
        /// </summary>
        public static string FACT_Weight {
            get {
                return GetString("FACT_Weight");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Options, Names List).
        /// </summary>
        public static string Options_NamesList {
            get {
                return GetString("Options_NamesList");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Gender).
        /// </summary>
        public static string Son {
            get {
                return GetString("Son");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Terabyte).
        /// </summary>
        public static string Terabyte {
            get {
                return GetString("Terabyte");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Dialogs, TIFF Files).
        /// </summary>
        public static string Dialogs_TiffFiles {
            get {
                return GetString("Dialogs_TiffFiles");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Dialogs, Text Files).
        /// </summary>
        public static string Dialogs_TxtFiles {
            get {
                return GetString("Dialogs_TxtFiles");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Dialogs, GEDCOM Not A Gedcom File).
        /// </summary>
        public static string Dialogs_GedcomNotAValidGedcomFile {
            get {
                return GetString("Dialogs_GedcomNotAValidGedcomFile");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Dialogs, GEDCOM May Not Be MF1 GEDCOM).
        /// </summary>
        public static string Dialogs_GedcomOlderFileWarning {
            get {
                return GetString("Dialogs_GedcomOlderFileWarning");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Triggered by Ctrl&gt;A).
        /// </summary>
        public static string Merge_ApplyActionsInBulk {
            get {
                return GetString("Merge_ApplyActionsInBulk");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Apply Crop).
        /// </summary>
        public static string Photos_ApplyCrop {
            get {
                return GetString("Photos_ApplyCrop");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Action to Apply To Selected).
        /// </summary>
        public static string Merge_ApplyToSelected {
            get {
                return GetString("Merge_ApplyToSelected");
            }
        }
        
        public static string Merge_ActionToApply {
            get {
                return GetString("Merge_ActionToApply");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (ThaiBuddhist).
        /// </summary>
        public static string ThaiBuddhistCalendar {
            get {
                return GetString("ThaiBuddhistCalendar");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Yes).
        /// </summary>
        public static string Printers_Yes {
            get {
                return GetString("Printers_Yes");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Taiwan).
        /// </summary>
        public static string TaiwanCalendar {
            get {
                return GetString("TaiwanCalendar");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (TaiwanLunisolar).
        /// </summary>
        public static string TaiwanLunisolarCalendar {
            get {
                return GetString("TaiwanLunisolarCalendar");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Options, Dark).
        /// </summary>
        public static string Dark {
            get {
                return GetString("Dark");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Dates, Between x1 and x2).
        /// </summary>
        public static string Dates_Between {
            get {
                return GetString("Dates_Between");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Nationality).
        /// </summary>
        public static string NATI {
            get {
                return GetString("NATI");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Gedcom, Fix CONC Tag Spacing).
        /// </summary>
        public static string Gedcom_FixConcTagSpacing {
            get {
                return GetString("Gedcom_FixConcTagSpacing");
            }
        }

        /// <summary>
        ///   (Gender Dependent) Looks up a localized string similar to (Reports Text).
        /// </summary>
        public static string Reports_Text {
            get {
                return GetString("Reports_Text");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Sources, Text).
        /// </summary>
        public static string Sources_Text {
            get {
                return GetString("Sources_Text");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Dates, Header Text).
        /// </summary>
        public static string Dates_Text {
            get {
                return GetString("Dates_Text");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Notes Text).
        /// </summary>
        public static string Notes_Text {
            get {
                return GetString("Notes_Text");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Citations Text).
        /// </summary>
        public static string Citations_Text {
            get {
                return GetString("Citations_Text");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Citations Reference Help Text).
        /// </summary>
        public static string Citations_ReferenceHelpText {
            get {
                return GetString("Citations_ReferenceHelpText");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Text Size).
        /// </summary>
        public static string Options_TextSize {
            get {
                return GetString("Options_TextSize");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Text Preview - Dialogs).
        /// </summary>
        public static string Dialogs_TextPreview {
            get {
                return GetString("Dialogs_TextPreview");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Text Preview Multimedia).
        /// </summary>
        public static string Multimedia_TextPreview {
            get {
                return GetString("Multimedia_TextPreview");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Addresses, Phone).
        /// </summary>
        public static string Addresses_Phone {
            get {
                return GetString("Addresses_Phone");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Reports, Phone).
        /// </summary>
        public static string Reports_Phone {
            get {
                return GetString("Reports_Phone");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Main Win, Themes).
        /// </summary>
        public static string MainWindow_Themes {
            get {
                return GetString("MainWindow_Themes");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Options, Theme and Appearance).
        /// </summary>
        public static string Options_Themes {
            get {
                return GetString("Options_Themes");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Reports Topic).
        /// </summary>
        public static string ReportsTopic {
            get {
                return GetString("ReportsTopic");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Photos, Temperature).
        /// </summary>
        public static string Photos_Temperature {
            get {
                return GetString("Photos_Temperature");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Photos, Temperature/Tint).
        /// </summary>
        public static string Photos_TemperatureTint {
            get {
                return GetString("Photos_TemperatureTint");
            }
        }
        
        public static string PROB {
            get {
                return GetString("PROB");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Test Description - Person Details genetic tests).
        /// </summary>
        public static string PersonDetails_TestDescription {
            get {
                return GetString("PersonDetails_TestDescription");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Aunt).
        /// </summary>
        public static string Aunt {
            get {
                return GetString("Aunt");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Dialogs, TMG Files).
        /// </summary>
        public static string Dialogs_TmgFiles {
            get {
                return GetString("Dialogs_TmgFiles");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (About, Trademarks).
        /// </summary>
        public static string About_TrademarkWarning {
            get {
                return GetString("About_TrademarkWarning");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (End User Licence Agreement).
        /// </summary>
        public static string About_EULA {
            get {
                return GetString("About_EULA");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (TibetanLunisolar).
        /// </summary>
        public static string TibetanLunisolarCalendar {
            get {
                return GetString("TibetanLunisolarCalendar");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Year Only).
        /// </summary>
        public static string YearOnly {
            get {
                return GetString("YearOnly");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Sources, Read Only).
        /// </summary>
        public static string Sources_ReadOnly {
            get {
                return GetString("Sources_ReadOnly");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Person Details, Read Only).
        /// </summary>
        public static string PersonDetails_ReadOnly {
            get {
                return GetString("PersonDetails_ReadOnly");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Properties, Read Only).
        /// </summary>
        public static string Properties_ReadOnly {
            get {
                return GetString("Properties_ReadOnly");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Read Only).
        /// </summary>
        public static string ReadOnly {
            get {
                return GetString("ReadOnly");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Notes, Read Only).
        /// </summary>
        public static string Notes_ReadOnly {
            get {
                return GetString("Notes_ReadOnly");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Authors, Read Only).
        /// </summary>
        public static string Authors_ReadOnly {
            get {
                return GetString("Authors_ReadOnly");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Citations, Read Only).
        /// </summary>
        public static string Citations_ReadOnly {
            get {
                return GetString("Citations_ReadOnly");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Family Data, Read Only).
        /// </summary>
        public static string FamilyData_ReadOnly {
            get {
                return GetString("FamilyData_ReadOnly");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (TextOnly).
        /// </summary>
        public static string TextOnly {
            get {
                return GetString("TextOnly");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Menu, Actual Size).
        /// </summary>
        public static string Menu_ActualSize {
            get {
                return GetString("Menu_ActualSize");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Citations Text Help Text).
        /// </summary>
        public static string Citations_TextHelpText {
            get {
                return GetString("Citations_TextHelpText");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Story Viewer, Proofing).
        /// </summary>
        public static string StoryViewer_Proofing {
            get {
                return GetString("StoryViewer_Proofing");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (About, Check for Updates).
        /// </summary>
        public static string About_CheckForUpdates {
            get {
                return GetString("About_CheckForUpdates");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Options, Enable Spell Check).
        /// </summary>
        public static string Options_EnableSpellCheck {
            get {
                return GetString("Options_EnableSpellCheck");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Printers, Fit To).
        /// </summary>
        public static string Printers_FitTo {
            get {
                return GetString("Printers_FitTo");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Reports, Customize Your Selected report).
        /// </summary>
        public static string Reports_CustomizeYourSelectedReport {
            get {
                return GetString("Reports_CustomizeYourSelectedReport");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Names Type).
        /// </summary>
        public static string PersonDetails_NameType {
            get {
                return GetString("PersonDetails_NameType");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Dates Type).
        /// </summary>
        public static string Dates_Type {
            get {
                return GetString("Dates_Type");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Type).
        /// </summary>
        public static string Type {
            get {
                return GetString("Type");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Reports, Type).
        /// </summary>
        public static string Reports_Type {
            get {
                return GetString("Reports_Type");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Tasks, Type).
        /// </summary>
        public static string Tasks_Type {
            get {
                return GetString("Tasks_Type");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Person Details, Type).
        /// </summary>
        public static string PersonDetails_Type {
            get {
                return GetString("PersonDetails_Type");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Prereform).
        /// </summary>
        public static string Prereform {
            get {
                return GetString("Prereform");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (PreAndPostreform).
        /// </summary>
        public static string PreAndPostreform {
            get {
                return GetString("PreAndPostreform");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Dialogs, Third Party Notices).
        /// </summary>
        public static string Dialogs_ThirdPartyNotices {
            get {
                return GetString("Dialogs_ThirdPartyNotices");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Tritanopia).
        /// </summary>
        public static string Tritanopia {
            get {
                return GetString("Tritanopia");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Date Calculator, Duration).
        /// </summary>
        public static string DateCalculator_Duration {
            get {
                return GetString("DateCalculator_Duration");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Sources, Short Title).
        /// </summary>
        public static string Sources_ShortTitle {
            get {
                return GetString("Sources_ShortTitle");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Type, Short Tandem Repeats).
        /// </summary>
        public static string Type_ShortTandemRepeats {
            get {
                return GetString("Type_ShortTandemRepeats");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Person Details, Stir).
        /// </summary>
        public static string PersonDetails_ShortTandemRepeats {
            get {
                return GetString("PersonDetails_ShortTandemRepeats");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Reports, Stir).
        /// </summary>
        public static string Reports_ShortTandemRepeats {
            get {
                return GetString("Reports_ShortTandemRepeats");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Options,Names (Gender Dependent)).
        /// </summary>
        public static string Options_NamesShort {
            get {
                return GetString("Options_NamesShort");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Statistics, Shortest Lived Person).
        /// </summary>
        public static string Statistics_ShortestLivedPerson {
            get {
                return GetString("Statistics_ShortestLivedPerson");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Chart, Missing).
        /// </summary>
        public static string Chart_Missing {
            get {
                return GetString("Chart_Missing");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Multimedia, Missing Files).
        /// </summary>
        public static string Multimedia_MissingFiles {
            get {
                return GetString("Multimedia_MissingFiles");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Code for Property, PROP).
        /// </summary>
        public static string PROP {
            get {
                return GetString("PROP");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Main Win - Manage Trees).
        /// </summary>
        public static string MainWindow_TreeManager {
            get {
                return GetString("MainWindow_TreeManager");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Manage Trees).
        /// </summary>
        public static string TreeManager_ManageTrees {
            get {
                return GetString("TreeManager_ManageTrees");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Parents).
        /// </summary>
        public static string Parents {
            get {
                return GetString("Parents");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Reports - parents).
        /// </summary>
        public static string Reports_Parents {
            get {
                return GetString("Reports_Parents");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Person Details - parents).
        /// </summary>
        public static string PersonDetails_Parents {
            get {
                return GetString("PersonDetails_Parents");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Reports, Parents Born).
        /// </summary>
        public static string Reports_ParentsBornAfterHavingChildren {
            get {
                return GetString("Reports_ParentsBornAfterHavingChildren");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Father).
        /// </summary>
        public static string Father {
            get {
                return GetString("Father");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Parent).
        /// </summary>
        public static string Parent {
            get {
                return GetString("Parent");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Statistics, Male X times a Parent).
        /// </summary>
        public static string Statistics_AFatherXTimes {
            get {
                return GetString("Statistics_AFatherXTimes");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Statistics, Male at X years of age).
        /// </summary>
        public static string Statistics_AFatherAtXYears {
            get {
                return GetString("Statistics_AFatherAtXYears");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Family Data Patronymic).
        /// </summary>
        public static string FamilyData_Patronymic {
            get {
                return GetString("FamilyData_Patronymic");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (PersonDetails_Patronymic).
        /// </summary>
        public static string PersonDetails_Patronymic {
            get {
                return GetString("PersonDetails_Patronymic");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Parent-Child Relationships).
        /// </summary>
        public static string ParentChildRelationships {
            get {
                return GetString("ParentChildRelationships");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Reports, Parent-child relationships report).
        /// </summary>
        public static string Reports_ParentChildRelationshipsReportTitle {
            get {
                return GetString("Reports_ParentChildRelationshipsReportTitle");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Parentage List).
        /// </summary>
        public static string ParentageList {
            get {
                return GetString("ParentageList");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Reports, Parentage List Report Title).
        /// </summary>
        public static string Reports_ParentageListReportTitle {
            get {
                return GetString("Reports_ParentageListReportTitle");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Merge Continue Hyperlink).
        /// </summary>
        public static string Merge_Continue {
            get {
                return GetString("Merge_Continue");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Printers, Continue.
        /// </summary>
        public static string Printers_Continue {
            get {
                return GetString("Printers_Continue");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Dialogs, Continue).
        /// </summary>
        public static string Dialogs_Continue {
            get {
                return GetString("Dialogs_Continue");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Underline).
        /// </summary>
        public static string Underline {
            get {
                return GetString("Underline");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Backup, backup description USB).
        /// </summary>
        public static string Backup_USBDrive {
            get {
                return GetString("Backup_USBDrive");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Umm Alqura).
        /// </summary>
        public static string UmmAlQuraCalendar {
            get {
                return GetString("UmmAlQuraCalendar");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Chart, Mouse-over tip). Indicates whether people in a descendant family chart are shown to all their offspring.
        /// </summary>
        public static string Chart_Complete {
            get {
                return GetString("Chart_Complete");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Reports, Closed DateTime).
        /// </summary>
        public static string Reports_ClosedDate {
            get {
                return GetString("Reports_ClosedDate");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Tasks, Closed DateTime).
        /// </summary>
        public static string Tasks_ClosedDate {
            get {
                return GetString("Tasks_ClosedDate");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Closed DateTime).
        /// </summary>
        public static string ClosedDate {
            get {
                return GetString("ClosedDate");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Close Story Viewer).
        /// </summary>
        public static string StoryViewer_Close {
            get {
                return GetString("StoryViewer_Close");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Gedcom, Close).
        /// </summary>
        public static string Gedcom_Close {
            get {
                return GetString("Gedcom_Close");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Main Win - Close).
        /// </summary>
        public static string MainWindow_Close {
            get {
                return GetString("MainWindow_Close");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Dialogs, Close).
        /// </summary>
        public static string Dialogs_Close {
            get {
                return GetString("Dialogs_Close");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Type, Task).
        /// </summary>
        public static string Type_Task {
            get {
                return GetString("Type_Task");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Tasks, Main Window).
        /// </summary>
        public static string MainWindow_Tasks {
            get {
                return GetString("MainWindow_Tasks");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Tasks, Number of Tasks Statistic).
        /// </summary>
        public static string Statistics_Tasks {
            get {
                return GetString("Statistics_Tasks");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Page header on Tasks window.)(Gender dependent).
        /// </summary>
        public static string Tasks_Header {
            get {
                return GetString("Tasks_Header");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Tasks Sorted By Sort Criteria).
        /// </summary>
        public static string Tasks_TasksSortedBy {
            get {
                return GetString("Tasks_TasksSortedBy");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (To Do List).
        /// </summary>
        public static string ToDoList {
            get {
                return GetString("ToDoList");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (FamilyData, Occupations).
        /// </summary>
        public static string FamilyData_Occupations {
            get {
                return GetString("FamilyData_Occupations");
            }
        }
        
        public static string PersonDetails_Occupations {
            get {
                return GetString("PersonDetails_Occupations");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Occupation).
        /// </summary>
        public static string OCCU {
            get {
                return GetString("OCCU");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Person Details, Occupation).
        /// </summary>
        public static string PersonDetails_Occupation {
            get {
                return GetString("PersonDetails_Occupation");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Family Data, Occupation).
        /// </summary>
        public static string FamilyData_Occupation {
            get {
                return GetString("FamilyData_Occupation");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Reports, Role).
        /// </summary>
        public static string Reports_Role {
            get {
                return GetString("Reports_Role");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Citations, Role In Event).
        /// </summary>
        public static string Citations_RoleInEvent {
            get {
                return GetString("Citations_RoleInEvent");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to (Reports, Children).
        /// </summary>
        public static string Reports_Children {
            get {
                return GetString("Reports_Children");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Person Details, Children).
        /// </summary>
        public static string PersonDetails_Children {
            get {
                return GetString("PersonDetails_Children");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Statistics, Children).
        /// </summary>
        public static string Statistics_Children {
            get {
                return GetString("Statistics_Children");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Reports, Children Born Before Mothers Birth).
        /// </summary>
        public static string Reports_ChildrenBornBeforeMothersBirth {
            get {
                return GetString("Reports_ChildrenBornBeforeMothersBirth");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Reports, Children Born After Mothers Death).
        /// </summary>
        public static string Reports_ChildrenBornAfterMothersDeath {
            get {
                return GetString("Reports_ChildrenBornAfterMothersDeath");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Reports, Children Died Under 10).
        /// </summary>
        public static string Reports_ChildrenDiedUnder10 {
            get {
                return GetString("Reports_ChildrenDiedUnder10");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Child).
        /// </summary>
        public static string Child {
            get {
                return GetString("Child");
            }
        }
        
        public static string SLGC {
            get {
                return GetString("SLGC");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Number of Children).
        /// </summary>
        public static string NumberOfChildren {
            get {
                return GetString("NumberOfChildren");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Code for Number of Children, NCHI).
        /// </summary>
        public static string NCHI {
            get {
                return GetString("NCHI");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Statistics, Number of Children).
        /// </summary>
        public static string Statistics_NumberOfChildren {
            get {
                return GetString("Statistics_NumberOfChildren");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Reports, Image).
        /// </summary>
        public static string Reports_Image {
            get {
                return GetString("Reports_Image");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Image URLs Multimedia).
        /// </summary>
        public static string Multimedia_ImageURLs {
            get {
                return GetString("Multimedia_ImageURLs");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Dialogs, Image Files).
        /// </summary>
        public static string Dialogs_ImageFiles {
            get {
                return GetString("Dialogs_ImageFiles");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Image Preview Multimedia).
        /// </summary>
        public static string Multimedia_ImagePreview {
            get {
                return GetString("Multimedia_ImagePreview");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Photos, Image Editor).
        /// </summary>
        public static string Photos_ImageEditor {
            get {
                return GetString("Photos_ImageEditor");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (OnThisDay, Yesterday).
        /// </summary>
        public static string OnThisDay_Yesterday {
            get {
                return GetString("OnThisDay_Yesterday");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Aquarius).
        /// </summary>
        public static string Aquarius {
            get {
                return GetString("Aquarius");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Statistics, Number of Names Statistic).
        /// </summary>
        public static string Statistics_Names {
            get {
                return GetString("Statistics_Names");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (PD_NamesButton).
        /// </summary>
        public static string PersonDetails_NamesButton {
            get {
                return GetString("PersonDetails_NamesButton");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Options, Names).
        /// </summary>
        public static string Options_Names {
            get {
                return GetString("Options_Names");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Chart, Names).
        /// </summary>
        public static string Chart_Names {
            get {
                return GetString("Chart_Names");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Main Window, Names).
        /// </summary>
        public static string MainWindow_Names {
            get {
                return GetString("MainWindow_Names");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Names PDFamily Survey(no abbrev.)).
        /// </summary>
        public static string FamilyData_Names {
            get {
                return GetString("FamilyData_Names");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Names Surname).
        /// </summary>
        public static string NamesSurname {
            get {
                return GetString("NamesSurname");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Names Full Surname).
        /// </summary>
        public static string NamesFullSurname {
            get {
                return GetString("NamesFullSurname");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Options, Names First).
        /// </summary>
        public static string Options_NamesFirst {
            get {
                return GetString("Options_NamesFirst");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (PDName(other places, too)).
        /// </summary>
        public static string PersonDetails_Name {
            get {
                return GetString("PersonDetails_Name");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Authors, Name).
        /// </summary>
        public static string Authors_Name {
            get {
                return GetString("Authors_Name");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Tags Name).
        /// </summary>
        public static string Tags_Name {
            get {
                return GetString("Tags_Name");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Sources, Name).
        /// </summary>
        public static string Sources_Name {
            get {
                return GetString("Sources_Name");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Link Name).
        /// </summary>
        public static string LinkName {
            get {
                return GetString("LinkName");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Type, Name).
        /// </summary>
        public static string Type_Name {
            get {
                return GetString("Type_Name");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (First Name).
        /// </summary>
        public static string FirstName {
            get {
                return GetString("FirstName");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Names Test Name).
        /// </summary>
        public static string Reports_TestName {
            get {
                return GetString("Reports_TestName");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Reports, Name).
        /// </summary>
        public static string Reports_Name {
            get {
                return GetString("Reports_Name");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Dialogs, Name).
        /// </summary>
        public static string Dialogs_Name {
            get {
                return GetString("Dialogs_Name");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (First LastName).
        /// </summary>
        public static string FirstNameSurname {
            get {
                return GetString("FirstNameSurname");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (First Names Middle Initial LastName).
        /// </summary>
        public static string FirstNameMiddleInitialsSurname {
            get {
                return GetString("FirstNameMiddleInitialsSurname");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (List Name).
        /// </summary>
        public static string ListName {
            get {
                return GetString("ListName");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Person Details, Names Survey).
        /// </summary>
        public static string PersonDetails_Names {
            get {
                return GetString("PersonDetails_Names");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Add First Person, Names (no title)).
        /// </summary>
        public static string AddFirstPerson_Names {
            get {
                return GetString("AddFirstPerson_Names");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Chart, NameDisplayFormat).
        /// </summary>
        public static string Chart_NameDisplayFormat {
            get {
                return GetString("Chart_NameDisplayFormat");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Person Details, Name Type Description).
        /// </summary>
        public static string PersonDetails_NameTypeDescription {
            get {
                return GetString("PersonDetails_NameTypeDescription");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Person Details, Dissolution Date).
        /// </summary>
        public static string PersonDetails_DissolutionDate {
            get {
                return GetString("PersonDetails_DissolutionDate");
            }
        }
        
        public static string MARL {
            get {
                return GetString("MARL");
            }
        }
        
        public static string MARC {
            get {
                return GetString("MARC");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Marriage Status - Marital Status).
        /// </summary>
        public static string Married {
            get {
                return GetString("Married");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Merge Action Column Header).
        /// </summary>
        public static string Merge_Action {
            get {
                return GetString("Merge_Action");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Code for Slave, FACT_SLAV).
        /// </summary>
        public static string FACT_Slave {
            get {
                return GetString("FACT_Slave");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Gedcom Version).
        /// </summary>
        public static string Gedcom_Version {
            get {
                return GetString("Gedcom_Version");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (About, Version).
        /// </summary>
        public static string About_Version {
            get {
                return GetString("About_Version");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Photos, Vertical Flip).
        /// </summary>
        public static string Photos_VerticalFlip {
            get {
                return GetString("Photos_VerticalFlip");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Person Details, Value Test).
        /// </summary>
        public static string PersonDetails_Value {
            get {
                return GetString("PersonDetails_Value");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Video, Media for Pedigree Chart, Gen S).
        /// </summary>
        public static string Video {
            get {
                return GetString("Video");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Medium).
        /// </summary>
        public static string Medium {
            get {
                return GetString("Medium");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Multimedia, Medium Icons).
        /// </summary>
        public static string Multimedia_MediumIcons {
            get {
                return GetString("Multimedia_MediumIcons");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Person Details, SNPs).
        /// </summary>
        public static string PersonDetails_SingleNucleotidePolymorphisms {
            get {
                return GetString("PersonDetails_SingleNucleotidePolymorphisms");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Reports SNPs).
        /// </summary>
        public static string Reports_SingleNucleotidePolymorphisms {
            get {
                return GetString("Reports_SingleNucleotidePolymorphisms");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Type SNPs).
        /// </summary>
        public static string Type_SingleNucleotidePolymorphisms {
            get {
                return GetString("Type_SingleNucleotidePolymorphisms");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Options, Monochrome).
        /// </summary>
        public static string Monochrome {
            get {
                return GetString("Monochrome");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Place).
        /// </summary>
        public static string Reports_Place {
            get {
                return GetString("Reports_Place");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Properties, Place).
        /// </summary>
        public static string Properties_Place {
            get {
                return GetString("Properties_Place");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Person Details, Place).
        /// </summary>
        public static string PersonDetails_Place {
            get {
                return GetString("PersonDetails_Place");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Type, Place).
        /// </summary>
        public static string Type_Place {
            get {
                return GetString("Type_Place");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Sources, Place).
        /// </summary>
        public static string Sources_Place {
            get {
                return GetString("Sources_Place");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Tasks, Location).
        /// </summary>
        public static string Tasks_Location {
            get {
                return GetString("Tasks_Location");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Places, Place Local).
        /// </summary>
        public static string Places_Place {
            get {
                return GetString("Places_Place");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Reports, Location).
        /// </summary>
        public static string Reports_Location {
            get {
                return GetString("Reports_Location");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Place, Local).
        /// </summary>
        public static string Places_Local {
            get {
                return GetString("Places_Local");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Dialogs, Vietnamese).
        /// </summary>
        public static string VietnameseLunisolarCalendar {
            get {
                return GetString("VietnameseLunisolarCalendar");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Statistics, Number of Places Statistic).
        /// </summary>
        public static string Statistics_Places {
            get {
                return GetString("Statistics_Places");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Family Data, Places).
        /// </summary>
        public static string FamilyData_Places {
            get {
                return GetString("FamilyData_Places");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Place, Places).
        /// </summary>
        public static string Places_Places {
            get {
                return GetString("Places_Places");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Options,Places).
        /// </summary>
        public static string Options_Places {
            get {
                return GetString("Options_Places");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Main Win,Places).
        /// </summary>
        public static string MainWindow_Places {
            get {
                return GetString("MainWindow_Places");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Places, Header).
        /// </summary>
        public static string Places_Header {
            get {
                return GetString("Places_Header");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Places).
        /// </summary>
        public static string Places {
            get {
                return GetString("Places");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Properties, Place Format).
        /// </summary>
        public static string Properties_PlaceFormat {
            get {
                return GetString("Properties_PlaceFormat");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Reports, Places reports description 2).
        /// </summary>
        public static string Reports_PlacesOption2 {
            get {
                return GetString("Reports_PlacesOption2");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Places, Places grouped by discriminator).
        /// </summary>
        public static string Places_PlacesGroupedBy {
            get {
                return GetString("Places_PlacesGroupedBy");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Reports, Places Report Whole title).
        /// </summary>
        public static string Reports_PlacesReportTitle {
            get {
                return GetString("Reports_PlacesReportTitle");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Reports, Places Report).
        /// </summary>
        public static string Reports_PlacesReport {
            get {
                return GetString("Reports_PlacesReport");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Options, Purple).
        /// </summary>
        public static string Options_Purple {
            get {
                return GetString("Options_Purple");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Story Viewer - Superscript).
        /// </summary>
        public static string StoryViewer_Superscript {
            get {
                return GetString("StoryViewer_Superscript");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Chart, Always Show Date Descriptions).
        /// </summary>
        public static string Chart_AlwaysShowDateDescriptions {
            get {
                return GetString("Chart_AlwaysShowDateDescriptions");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Zoom Box).
        /// </summary>
        public static string ZoomBox_FullScreen {
            get {
                return GetString("ZoomBox_FullScreen");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Whole Page).
        /// </summary>
        public static string Menu_WholePage {
            get {
                return GetString("Menu_WholePage");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Full Names Surname).
        /// </summary>
        public static string FullNamesSurname {
            get {
                return GetString("FullNamesSurname");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Full Names Surname).
        /// </summary>
        public static string FullNamesFullSurname {
            get {
                return GetString("FullNamesFullSurname");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Statistics, All Statistic).
        /// </summary>
        public static string Statistics_All {
            get {
                return GetString("Statistics_All");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Dialogs, All File Types).
        /// </summary>
        public static string Dialogs_AllFiles {
            get {
                return GetString("Dialogs_AllFiles");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Dialogs, All Supported File Types).
        /// </summary>
        public static string Dialogs_AllSupportedFiles {
            get {
                return GetString("Dialogs_AllSupportedFiles");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Export People, All).
        /// </summary>
        public static string ExportPeople_AllPeople {
            get {
                return GetString("ExportPeople_AllPeople");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (All).
        /// </summary>
        public static string All {
            get {
                return GetString("All");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Places report option 1).
        /// </summary>
        public static string Reports_PlacesOption1 {
            get {
                return GetString("Reports_PlacesOption1");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Reports, Places Report Description 3).
        /// </summary>
        public static string Reports_PlacesOption3 {
            get {
                return GetString("Reports_PlacesOption3");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Reports, All Notes Whole title).
        /// </summary>
        public static string Reports_AllNotesReportTitle {
            get {
                return GetString("Reports_AllNotesReportTitle");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Toolbar, Change In Progress Tooltip).
        /// </summary>
        public static string InProgress {
            get {
                return GetString("InProgress");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to (Statistics, Number of Males Statistic).
        /// </summary>
        public static string Statistics_Males {
            get {
                return GetString("Statistics_Males");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Reports, Males).
        /// </summary>
        public static string Reports_Males {
            get {
                return GetString("Reports_Males");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (DatesSex).
        /// </summary>
        public static string Male {
            get {
                return GetString("Male");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Relationships Husband).
        /// </summary>
        public static string Relationships_Husband {
            get {
                return GetString("Relationships_Husband");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Husband).
        /// </summary>
        public static string Husband {
            get {
                return GetString("Husband");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Statistics, Husband is much older than wife).
        /// </summary>
        public static string Statistics_HusbandWifeMuchOlder {
            get {
                return GetString("Statistics_HusbandWifeMuchOlder");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Chart, Fan Chart Descendants).
        /// </summary>
        public static string Chart_FanChartDescendants {
            get {
                return GetString("Chart_FanChartDescendants");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Chart, Fan Chart Ancestors).
        /// </summary>
        public static string Chart_FanChartAncestors {
            get {
                return GetString("Chart_FanChartAncestors");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Main Win - Fan Chart Descendants).
        /// </summary>
        public static string MainWindow_FanChartDescendants {
            get {
                return GetString("MainWindow_FanChartDescendants");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Main Win - Fan Chart Ancestors).
        /// </summary>
        public static string MainWindow_FanChartAncestors {
            get {
                return GetString("MainWindow_FanChartAncestors");
            }
        }
        
        public static string Cancer {
            get {
                return GetString("Cancer");
            }
        }
        
        public static string FACT_WARL {
            get {
                return GetString("FACT_WARL");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Reports Y-Chromosome DNA).
        /// </summary>
        public static string Reports_YChromosomeDNA {
            get {
                return GetString("Reports_YChromosomeDNA");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Type Y-Chromosome DNA).
        /// </summary>
        public static string Type_YChromosomeDNA {
            get {
                return GetString("Type_YChromosomeDNA");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Person Details, Y-Chromosome).
        /// </summary>
        public static string PersonDetails_YChromosomeDNA {
            get {
                return GetString("PersonDetails_YChromosomeDNA");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Statistics, Haplogroup Y).
        /// </summary>
        public static string Statistics_HaplogroupY {
            get {
                return GetString("Statistics_HaplogroupY");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Code for Year of Remembrance).
        /// </summary>
        public static string EVEN_Yahrzeit {
            get {
                return GetString("EVEN_Yahrzeit");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Yes).
        /// </summary>
        public static string Dialogs_Yes {
            get {
                return GetString("Dialogs_Yes");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Statistics, Star Signs Section Title).
        /// </summary>
        public static string Statistics_StarSigns {
            get {
                return GetString("Statistics_StarSigns");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (No name..).
        /// </summary>
        public static string Field_NoName {
            get {
                return GetString("Field_NoName");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (No data..).
        /// </summary>
        public static string Field_NoData {
            get {
                return GetString("Field_NoData");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (No title..).
        /// </summary>
        public static string Field_NoTitle {
            get {
                return GetString("Field_NoTitle");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Blank).
        /// </summary>
        public static string Blank {
            get {
                return GetString("Blank");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (SpellCheckABC).
        /// </summary>
        public static string SpellCheck_ABC {
            get {
                return GetString("SpellCheck_ABC");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Addresses, Place group).
        /// </summary>
        public static string Places_AddressGroup {
            get {
                return GetString("Places_AddressGroup");
            }
        }
        
        public static string Control_AddressEditor {
            get {
                return GetString("Control_AddressEditor");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Filters, Link Name Age).
        /// </summary>
        public static string Filters_Age {
            get {
                return GetString("Filters_Age");
            }
        }
    }
}
