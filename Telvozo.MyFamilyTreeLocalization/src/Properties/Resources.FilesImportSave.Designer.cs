namespace Telvozo.MyFamilyTreeLocalization.Properties {
    using System;
    
    
    public partial class Resources {
        public static string Dialogs_ExportResult {
            get {
                return GetString("Dialogs_ExportResult");
            }
        }

        public static string ExportImage_ExportImage {
            get {
                return GetString("ExportImage_ExportImage");
            }
        }

        public static string Chart_ExportImage {
            get {
                return GetString("Chart_ExportImage");
            }
        }

        public static string Places_ExportButton {
            get {
                return GetString("Places_ExportButton");
            }
        }

        public static string Places_Export {
            get {
                return GetString("Places_Export");
            }
        }

        public static string Reports_ExportAllDecades {
            get {
                return GetString("Reports_ExportAllDecades");
            }
        }

        public static string Sources_ExportButton {
            get {
                return GetString("Sources_ExportButton");
            }
        }

        public static string Sources_Export {
            get {
                return GetString("Sources_Export");
            }
        }

        public static string Addresses_Email {
            get {
                return GetString("Addresses_Email");
            }
        }

        public static string Reports_Email {
            get {
                return GetString("Reports_Email");
            }
        }

        public static string Dialogs_Email {
            get {
                return GetString("Dialogs_Email");
            }
        }

        public static string Electronic {
            get {
                return GetString("Electronic");
            }
        }

        public static string EMIG {
            get {
                return GetString("EMIG");
            }
        }

        public static string IMMI {
            get {
                return GetString("IMMI");
            }
        }

        public static string Immigrant {
            get {
                return GetString("Immigrant");
            }
        }

        public static string ENDL {
            get {
                return GetString("ENDL");
            }
        }

        public static string Dates_Era {
            get {
                return GetString("Dates_Era");
            }
        }

        public static string PersonDetails_ReferenceSample {
            get {
                return GetString("PersonDetails_ReferenceSample");
            }
        }

        public static string EthiopicCalendar {
            get {
                return GetString("EthiopicCalendar");
            }
        }

        public static string F1 {
            get {
                return GetString("F1");
            }
        }

        public static string F12 {
            get {
                return GetString("F12");
            }
        }

        public static string F5 {
            get {
                return GetString("F5");
            }
        }

        public static string F7 {
            get {
                return GetString("F7");
            }
        }

        public static string FACT {
            get {
                return GetString("FACT");
            }
        }

        public static string Multimedia_Files {
            get {
                return GetString("Multimedia_Files");
            }
        }

        public static string Multimedia_MultimediaGroupedBy {
            get {
                return GetString("Multimedia_MultimediaGroupedBy");
            }
        }

        public static string Photos_File {
            get {
                return GetString("Photos_File");
            }
        }

        public static string Type_PackagedFile {
            get {
                return GetString("Type_PackagedFile");
            }
        }

        public static string MainWindow_File {
            get {
                return GetString("MainWindow_File");
            }
        }

        public static string LinkPackagedFile {
            get {
                return GetString("LinkPackagedFile");
            }
        }

        public static string Multimedia_File {
            get {
                return GetString("Multimedia_File");
            }
        }

        public static string Dialogs_RepairMessage {
            get {
                return GetString("Dialogs_RepairMessage");
            }
        }

        public static string Merge_MergeComplete {
            get {
                return GetString("Merge_MergeComplete");
            }
        }

        public static string Dialogs_TheFileHasBeenDeletedOrMoved {
            get {
                return GetString("Dialogs_TheFileHasBeenDeletedOrMoved");
            }
        }

        public static string Dialogs_UnsupportedFile {
            get {
                return GetString("Dialogs_UnsupportedFile");
            }
        }

        public static string Dialogs_OldVersionHeader {
            get {
                return GetString("Dialogs_OldVersionHeader");
            }
        }

        public static string Gedcom_FileInformation {
            get {
                return GetString("Gedcom_FileInformation");
            }
        }

        public static string Dialogs_TheFileCouldNotBeSaved {
            get {
                return GetString("Dialogs_TheFileCouldNotBeSaved");
            }
        }

        public static string Dialogs_CannotPrintMultimedia {
            get {
                return GetString("Dialogs_CannotPrintMultimedia");
            }
        }

        public static string Dialogs_GedcomExportFailedMessage {
            get {
                return GetString("Dialogs_GedcomExportFailedMessage");
            }
        }

        public static string Dialogs_UnknownMergeError {
            get {
                return GetString("Dialogs_UnknownMergeError");
            }
        }

        public static string Gedcom_FileReferenceNotSupported {
            get {
                return GetString("Gedcom_FileReferenceNotSupported");
            }
        }

        public static string Properties_FileName {
            get {
                return GetString("Properties_FileName");
            }
        }

        public static string Multimedia_FilenameSort {
            get {
                return GetString("Multimedia_FilenameSort");
            }
        }

        public static string Reports_FileName {
            get {
                return GetString("Reports_FileName");
            }
        }

        public static string Gedcom_FileName {
            get {
                return GetString("Gedcom_FileName");
            }
        }

        public static string Multimedia_FileTypeSort {
            get {
                return GetString("Multimedia_FileTypeSort");
            }
        }

        public static string Dialogs_FileVersionUnrecognized {
            get {
                return GetString("Dialogs_FileVersionUnrecognized");
            }
        }

        public static string Type_FileProperties {
            get {
                return GetString("Type_FileProperties");
            }
        }

        public static string Dialogs_TheFileCouldNotBeLoaded {
            get {
                return GetString("Dialogs_TheFileCouldNotBeLoaded");
            }
        }

        public static string Dialogs_ImportFailedMessage {
            get {
                return GetString("Dialogs_ImportFailedMessage");
            }
        }

        public static string Dialogs_FileRepair {
            get {
                return GetString("Dialogs_FileRepair");
            }
        }

        public static string Reports_Fax {
            get {
                return GetString("Reports_Fax");
            }
        }

        public static string Addresses_Fax {
            get {
                return GetString("Addresses_Fax");
            }
        }

        public static string PersonDetails_Facts {
            get {
                return GetString("PersonDetails_Facts");
            }
        }

        public static string Facts {
            get {
                return GetString("Facts");
            }
        }

        public static string Reports_Facts {
            get {
                return GetString("Reports_Facts");
            }
        }

        public static string IndividualFacts {
            get {
                return GetString("IndividualFacts");
            }
        }

        public static string MainWindow_Facts {
            get {
                return GetString("MainWindow_Facts");
            }
        }

        public static string Type_Fact {
            get {
                return GetString("Type_Fact");
            }
        }

        public static string Reports_Fact {
            get {
                return GetString("Reports_Fact");
            }
        }

        public static string LinkFact {
            get {
                return GetString("LinkFact");
            }
        }

        public static string PersonDetails_FactTypes {
            get {
                return GetString("PersonDetails_FactTypes");
            }
        }

        public static string Dialogs_FHSFiles {
            get {
                return GetString("Dialogs_FHSFiles");
            }
        }

        public static string Dialogs_FamilyOrigins4to7Files {
            get {
                return GetString("Dialogs_FamilyOrigins4to7Files");
            }
        }

        public static string Dialogs_FamilyTreeBuilderFiles {
            get {
                return GetString("Dialogs_FamilyTreeBuilderFiles");
            }
        }

        public static string Dialogs_FTWFiles {
            get {
                return GetString("Dialogs_FTWFiles");
            }
        }

        public static string Dialogs_FamilyShowFiles {
            get {
                return GetString("Dialogs_FamilyShowFiles");
            }
        }

        public static string Fiche {
            get {
                return GetString("Fiche");
            }
        }

        public static string Film {
            get {
                return GetString("Film");
            }
        }

        public static string Merge_FilterTheView {
            get {
                return GetString("Merge_FilterTheView");
            }
        }

        public static string Filter_FilterText {
            get {
                return GetString("Filter_FilterText");
            }
        }

        public static string MainWindow_PhoneticsCalculator {
            get {
                return GetString("MainWindow_PhoneticsCalculator");
            }
        }

        public static string PhoneticCalculator_Header {
            get {
                return GetString("PhoneticCalculator_Header");
            }
        }

        public static string Reports_PhoneticSurnameListReportTitle {
            get {
                return GetString("Reports_PhoneticSurnameListReportTitle");
            }
        }

        public static string PhoneticSurnameList {
            get {
                return GetString("PhoneticSurnameList");
            }
        }

        public static string Places_Format {
            get {
                return GetString("Places_Format");
            }
        }

        public static string Gigabyte {
            get {
                return GetString("Gigabyte");
            }
        }

        public static string Places_GEDCOM {
            get {
                return GetString("Places_GEDCOM");
            }
        }

        public static string Gedcom551 {
            get {
                return GetString("Gedcom551");
            }
        }

        public static string Gedcom70 {
            get {
                return GetString("Gedcom70");
            }
        }

        public static string Backup_GedcomFile {
            get {
                return GetString("Backup_GedcomFile");
            }
        }

        public static string Dialogs_GedcomFiles {
            get {
                return GetString("Dialogs_GedcomFiles");
            }
        }

        public static string Gedcom_GedcomVersion {
            get {
                return GetString("Gedcom_GedcomVersion");
            }
        }

        public static string Dialogs_GifFiles {
            get {
                return GetString("Dialogs_GifFiles");
            }
        }

        public static string Dialogs_GaiaFamilyTreeFiles {
            get {
                return GetString("Dialogs_GaiaFamilyTreeFiles");
            }
        }

        public static string Multimedia_GalleryButton {
            get {
                return GetString("Multimedia_GalleryButton");
            }
        }

        public static string Multimedia_Gallery {
            get {
                return GetString("Multimedia_Gallery");
            }
        }

        public static string Merge_PossibleMatchesWithExistingItems {
            get {
                return GetString("Merge_PossibleMatchesWithExistingItems");
            }
        }

        public static string ExportPeople_AvailableTrees {
            get {
                return GetString("ExportPeople_AvailableTrees");
            }
        }

        public static string Sources_AvailableSources {
            get {
                return GetString("Sources_AvailableSources");
            }
        }

        public static string ExportPeople_AvailablePeople {
            get {
                return GetString("ExportPeople_AvailablePeople");
            }
        }

        public static string Citations_AvailableLinks {
            get {
                return GetString("Citations_AvailableLinks");
            }
        }

        public static string Sources_AvailableRepositories {
            get {
                return GetString("Sources_AvailableRepositories");
            }
        }

        public static string AudioVideoPlayer_Volume {
            get {
                return GetString("AudioVideoPlayer_Volume");
            }
        }

        public static string Multimedia_AudioVideoPreview {
            get {
                return GetString("Multimedia_AudioVideoPreview");
            }
        }

        public static string SearchControl_InvalidData {
            get {
                return GetString("SearchControl_InvalidData");
            }
        }

        public static string Options_Yellow {
            get {
                return GetString("Options_Yellow");
            }
        }

        public static string MainWindow_Genetics {
            get {
                return GetString("MainWindow_Genetics");
            }
        }

        public static string PersonDetails_Genetics {
            get {
                return GetString("PersonDetails_Genetics");
            }
        }

        public static string Statistics_Genetics {
            get {
                return GetString("Statistics_Genetics");
            }
        }

        public static string PersonDetails_Genotype {
            get {
                return GetString("PersonDetails_Genotype");
            }
        }

        public static string Reports_Genotype {
            get {
                return GetString("Reports_Genotype");
            }
        }

        public static string Good {
            get {
                return GetString("Good");
            }
        }

        public static string Timeline_Births {
            get {
                return GetString("Timeline_Births");
            }
        }

        public static string PersonDetails_Birth {
            get {
                return GetString("PersonDetails_Birth");
            }
        }

        public static string Dates_Birth {
            get {
                return GetString("Dates_Birth");
            }
        }

        public static string BIRT {
            get {
                return GetString("BIRT");
            }
        }

        public static string Birth {
            get {
                return GetString("Birth");
            }
        }

        public static string AddFirstPerson_BirthDate {
            get {
                return GetString("AddFirstPerson_BirthDate");
            }
        }

        public static string BirthDate {
            get {
                return GetString("BirthDate");
            }
        }

        public static string PersonDetails_BirthDate {
            get {
                return GetString("PersonDetails_BirthDate");
            }
        }

        public static string FamilyData_BirthDate {
            get {
                return GetString("FamilyData_BirthDate");
            }
        }

        public static string Reports_BirthDate {
            get {
                return GetString("Reports_BirthDate");
            }
        }

        public static string FamilyData_Birthdays {
            get {
                return GetString("FamilyData_Birthdays");
            }
        }

        public static string FamilyData_BirthPlace {
            get {
                return GetString("FamilyData_BirthPlace");
            }
        }

        public static string Reports_BirthPlace {
            get {
                return GetString("Reports_BirthPlace");
            }
        }

        public static string AddFirstPerson_BirthPlace {
            get {
                return GetString("AddFirstPerson_BirthPlace");
            }
        }

        public static string BirthPlace {
            get {
                return GetString("BirthPlace");
            }
        }

        public static string PersonDetails_BirthPlace {
            get {
                return GetString("PersonDetails_BirthPlace");
            }
        }

        public static string Relative {
            get {
                return GetString("Relative");
            }
        }

        public static string Relatives {
            get {
                return GetString("Relatives");
            }
        }

        public static string Reports_RelativesReportTitle {
            get {
                return GetString("Reports_RelativesReportTitle");
            }
        }

        public static string Kinship {
            get {
                return GetString("Kinship");
            }
        }

        public static string Reports_KinshipReportTitle {
            get {
                return GetString("Reports_KinshipReportTitle");
            }
        }

        public static string Reports_Relatives {
            get {
                return GetString("Reports_Relatives");
            }
        }

        public static string Statistics_Births {
            get {
                return GetString("Statistics_Births");
            }
        }

        public static string Sibling {
            get {
                return GetString("Sibling");
            }
        }

        public static string Dates_BornF {
            get {
                return GetString("Dates_BornF");
            }
        }

        public static string Dates_Born {
            get {
                return GetString("Dates_Born");
            }
        }

        public static string PersonDetails_Born {
            get {
                return GetString("PersonDetails_Born");
            }
        }

        public static string Dates_BornM {
            get {
                return GetString("Dates_BornM");
            }
        }

        public static string PersonDetails_BornOnTheSameDay {
            get {
                return GetString("PersonDetails_BornOnTheSameDay");
            }
        }

        public static string Bic {
            get {
                return GetString("Bic");
            }
        }

        public static string Amber {
            get {
                return GetString("Amber");
            }
        }

        public static string Challenged {
            get {
                return GetString("Challenged");
            }
        }

        public static string ChildGuardian {
            get {
                return GetString("ChildGuardian");
            }
        }

        public static string Foster {
            get {
                return GetString("Foster");
            }
        }

        public static string ParentGuardian {
            get {
                return GetString("ParentGuardian");
            }
        }

        public static string Guardian {
            get {
                return GetString("Guardian");
            }
        }

        public static string GregorianCalendar {
            get {
                return GetString("GregorianCalendar");
            }
        }

        public static string AudioVideoPlayer_Play {
            get {
                return GetString("AudioVideoPlayer_Play");
            }
        }

        public static string AudioVideoPlayer_PlayPause {
            get {
                return GetString("AudioVideoPlayer_PlayPause");
            }
        }

        public static string Reports_GroupBy {
            get {
                return GetString("Reports_GroupBy");
            }
        }

        public static string Options_RevertAllSettingsToDefault {
            get {
                return GetString("Options_RevertAllSettingsToDefault");
            }
        }

        public static string Living {
            get {
                return GetString("Living");
            }
        }

        public static string Statistics_LivingVsDeceased {
            get {
                return GetString("Statistics_LivingVsDeceased");
            }
        }

        public static string Dates_Living {
            get {
                return GetString("Dates_Living");
            }
        }

        public static string PersonDetails_Living {
            get {
                return GetString("PersonDetails_Living");
            }
        }

        public static string EVEN_Separation {
            get {
                return GetString("EVEN_Separation");
            }
        }

        public static string RESI {
            get {
                return GetString("RESI");
            }
        }

        public static string MARR_LivingTogether {
            get {
                return GetString("MARR_LivingTogether");
            }
        }

        public static string LivingTogether {
            get {
                return GetString("LivingTogether");
            }
        }

        public static string FamilyData_LivingStatus {
            get {
                return GetString("FamilyData_LivingStatus");
            }
        }

        public static string Statistics_LifeExpectancy {
            get {
                return GetString("Statistics_LifeExpectancy");
            }
        }

        public static string Options_MaximumLivingAge {
            get {
                return GetString("Options_MaximumLivingAge");
            }
        }

        public static string Reports_LivingPeopleWhoMayBeDeceased {
            get {
                return GetString("Reports_LivingPeopleWhoMayBeDeceased");
            }
        }

        public static string Statistics_AgeOfLivingPeople {
            get {
                return GetString("Statistics_AgeOfLivingPeople");
            }
        }

        public static string Dialogs_HeicFiles {
            get {
                return GetString("Dialogs_HeicFiles");
            }
        }

        public static string Dialogs_HtmlFiles {
            get {
                return GetString("Dialogs_HtmlFiles");
            }
        }

        public static string Reports_HVR1 {
            get {
                return GetString("Reports_HVR1");
            }
        }

        public static string Reports_HVR2 {
            get {
                return GetString("Reports_HVR2");
            }
        }

        public static string PersonDetails_Haplogroup {
            get {
                return GetString("PersonDetails_Haplogroup");
            }
        }

        public static string Reports_Haplogroup {
            get {
                return GetString("Reports_Haplogroup");
            }
        }

        public static string HebrewCalendar {
            get {
                return GetString("HebrewCalendar");
            }
        }

        public static string Photos_HorizontalFlip {
            get {
                return GetString("Photos_HorizontalFlip");
            }
        }

        public static string Italic {
            get {
                return GetString("Italic");
            }
        }

        public static string PersonDetails_ID {
            get {
                return GetString("PersonDetails_ID");
            }
        }

        public static string Id {
            get {
                return GetString("Id");
            }
        }

        public static string FamilyData_ID {
            get {
                return GetString("FamilyData_ID");
            }
        }

        public static string IsoCalendar {
            get {
                return GetString("IsoCalendar");
            }
        }

        public static string SearchControl_Searching {
            get {
                return GetString("SearchControl_Searching");
            }
        }

        public static string Multimedia_Searching {
            get {
                return GetString("Multimedia_Searching");
            }
        }

        public static string SearchControl_Search {
            get {
                return GetString("SearchControl_Search");
            }
        }

        public static string SpellCheck_Ignore {
            get {
                return GetString("SpellCheck_Ignore");
            }
        }

        public static string Filter_MatchDiacritics {
            get {
                return GetString("Filter_MatchDiacritics");
            }
        }

        public static string Filter_MatchCase {
            get {
                return GetString("Filter_MatchCase");
            }
        }

        public static string Filter_MatchKanaType {
            get {
                return GetString("Filter_MatchKanaType");
            }
        }

        public static string SpellCheck_IgnoreOriginalText {
            get {
                return GetString("SpellCheck_IgnoreOriginalText");
            }
        }

        public static string SpellCheck_IgnoreProperNouns {
            get {
                return GetString("SpellCheck_IgnoreProperNouns");
            }
        }

        public static string SpellCheck_IgnoreSingleLetters {
            get {
                return GetString("SpellCheck_IgnoreSingleLetters");
            }
        }

        public static string Filter_MatchSymbols {
            get {
                return GetString("Filter_MatchSymbols");
            }
        }

        public static string SpellCheck_IgnoreAll {
            get {
                return GetString("SpellCheck_IgnoreAll");
            }
        }

        public static string SpellCheck_IgnoreWordsWithMixedCase {
            get {
                return GetString("SpellCheck_IgnoreWordsWithMixedCase");
            }
        }

        public static string SpellCheck_IgnoreWordsWithNumbers {
            get {
                return GetString("SpellCheck_IgnoreWordsWithNumbers");
            }
        }

        public static string SpellCheck_IgnoreWordsWithAllCapitals {
            get {
                return GetString("SpellCheck_IgnoreWordsWithAllCapitals");
            }
        }

        public static string SpellCheck_IgnoreWordsBeginningWithACapital {
            get {
                return GetString("SpellCheck_IgnoreWordsBeginningWithACapital");
            }
        }

        public static string ToOnly {
            get {
                return GetString("ToOnly");
            }
        }

        public static string Pre1970 {
            get {
                return GetString("Pre1970");
            }
        }

        public static string Options_NamesLong {
            get {
                return GetString("Options_NamesLong");
            }
        }

        public static string Statistics_LongestMarriageEndingInDivorce {
            get {
                return GetString("Statistics_LongestMarriageEndingInDivorce");
            }
        }

        public static string Statistics_LongestLivedPerson {
            get {
                return GetString("Statistics_LongestLivedPerson");
            }
        }

        public static string Places_Longitude {
            get {
                return GetString("Places_Longitude");
            }
        }

        public static string ImportingStatus {
            get {
                return GetString("ImportingStatus");
            }
        }

        public static string Dialogs_Import {
            get {
                return GetString("Dialogs_Import");
            }
        }

        public static string Gedcom_Import {
            get {
                return GetString("Gedcom_Import");
            }
        }

        public static string Gedcom_ImportGedcom {
            get {
                return GetString("Gedcom_ImportGedcom");
            }
        }

        public static string JumpList_ImportGedcom {
            get {
                return GetString("JumpList_ImportGedcom");
            }
        }

        public static string MainWindow_ImportGedcom {
            get {
                return GetString("MainWindow_ImportGedcom");
            }
        }

        public static string WelcomeScreen_ImportGedcom {
            get {
                return GetString("WelcomeScreen_ImportGedcom");
            }
        }

        public static string PersonDetails_ImportSNP {
            get {
                return GetString("PersonDetails_ImportSNP");
            }
        }

        public static string PersonDetails_ImportSTR {
            get {
                return GetString("PersonDetails_ImportSTR");
            }
        }

        public static string Gedcom_ImportLog {
            get {
                return GetString("Gedcom_ImportLog");
            }
        }

        public static string StoryViewer_Subscript {
            get {
                return GetString("StoryViewer_Subscript");
            }
        }

        public static string HinduSolarCalendar {
            get {
                return GetString("HinduSolarCalendar");
            }
        }

        public static string HinduLunisolarCalendar {
            get {
                return GetString("HinduLunisolarCalendar");
            }
        }

        public static string Authors_AuthorInformation {
            get {
                return GetString("Authors_AuthorInformation");
            }
        }

        public static string Statistics_SummaryOfInformation {
            get {
                return GetString("Statistics_SummaryOfInformation");
            }
        }

        public static string Citations_DetailsHelpText {
            get {
                return GetString("Citations_DetailsHelpText");
            }
        }

        public static string INIL {
            get {
                return GetString("INIL");
            }
        }

        public static string MainWindow_Tools {
            get {
                return GetString("MainWindow_Tools");
            }
        }

        public static string Options_Intensity {
            get {
                return GetString("Options_Intensity");
            }
        }

        public static string EVEN_Internment {
            get {
                return GetString("EVEN_Internment");
            }
        }

        public static string FACT_Weblink {
            get {
                return GetString("FACT_Weblink");
            }
        }

        public static string Interpreted {
            get {
                return GetString("Interpreted");
            }
        }

        public static string Span {
            get {
                return GetString("Span");
            }
        }

        public static string LunarHijriCalendar {
            get {
                return GetString("LunarHijriCalendar");
            }
        }

        public static string IcelandicCalendar {
            get {
                return GetString("IcelandicCalendar");
            }
        }

        public static string Story {
            get {
                return GetString("Story");
            }
        }

        public static string Type_Story {
            get {
                return GetString("Type_Story");
            }
        }

        public static string StoryViewer_Story {
            get {
                return GetString("StoryViewer_Story");
            }
        }

        public static string Reports_Story {
            get {
                return GetString("Reports_Story");
            }
        }

        public static string MainWindow_Stories {
            get {
                return GetString("MainWindow_Stories");
            }
        }

        public static string Statistics_Stories {
            get {
                return GetString("Statistics_Stories");
            }
        }

        public static string Stories {
            get {
                return GetString("Stories");
            }
        }

        public static string StoryViewer_Stories {
            get {
                return GetString("StoryViewer_Stories");
            }
        }

        public static string Reports_StoryReportTitle {
            get {
                return GetString("Reports_StoryReportTitle");
            }
        }

        public static string Dialogs_CannotPrintStory {
            get {
                return GetString("Dialogs_CannotPrintStory");
            }
        }

        public static string StoryViewer_StoriesSortedBy {
            get {
                return GetString("StoryViewer_StoriesSortedBy");
            }
        }

        public static string DateDescriptorFrom {
            get {
                return GetString("DateDescriptorFrom");
            }
        }

        public static string StoryViewer_Rtl {
            get {
                return GetString("StoryViewer_Rtl");
            }
        }

        public static string StoryViewer_Ltr {
            get {
                return GetString("StoryViewer_Ltr");
            }
        }

        public static string PersonDetails_ResetBuiltInFacts {
            get {
                return GetString("PersonDetails_ResetBuiltInFacts");
            }
        }

        public static string PersonDetails_ResetBirthOrder {
            get {
                return GetString("PersonDetails_ResetBirthOrder");
            }
        }

        public static string MainWindow_ResetZoom {
            get {
                return GetString("MainWindow_ResetZoom");
            }
        }

        public static string PersonDetails_ResetSpouseOrder {
            get {
                return GetString("PersonDetails_ResetSpouseOrder");
            }
        }

        public static string PersonDetails_ResetFirstName {
            get {
                return GetString("PersonDetails_ResetFirstName");
            }
        }

        public static string Photos_ResetFace {
            get {
                return GetString("Photos_ResetFace");
            }
        }

        public static string PersonDetails_ResetFace {
            get {
                return GetString("PersonDetails_ResetFace");
            }
        }

        public static string Statistics_TotalRecordedEvents {
            get {
                return GetString("Statistics_TotalRecordedEvents");
            }
        }

        public static string Photos_Retouch {
            get {
                return GetString("Photos_Retouch");
            }
        }

        public static string MainWindow_Exit {
            get {
                return GetString("MainWindow_Exit");
            }
        }

        public static string MainWindow_SnippingTool {
            get {
                return GetString("MainWindow_SnippingTool");
            }
        }

        public static string Menu_Cut {
            get {
                return GetString("Menu_Cut");
            }
        }

        public static string Backup_ExternalHardDisk {
            get {
                return GetString("Backup_ExternalHardDisk");
            }
        }

        public static string Backup_ExternalStorageDevice {
            get {
                return GetString("Backup_ExternalStorageDevice");
            }
        }

        public static string Options_Advanced {
            get {
                return GetString("Options_Advanced");
            }
        }

        public static string ExportPdf_Instructions {
            get {
                return GetString("ExportPdf_Instructions");
            }
        }

        public static string ExportImage_Instructions {
            get {
                return GetString("ExportImage_Instructions");
            }
        }

        public static string ExportCSV_Instructions {
            get {
                return GetString("ExportCSV_Instructions");
            }
        }

        public static string Gedcom_Instructions {
            get {
                return GetString("Gedcom_Instructions");
            }
        }

        public static string Backup_LocationInstruction {
            get {
                return GetString("Backup_LocationInstruction");
            }
        }

        public static string SavingStatus {
            get {
                return GetString("SavingStatus");
            }
        }

        public static string Reports_Saving {
            get {
                return GetString("Reports_Saving");
            }
        }

        public static string MainWindow_Save {
            get {
                return GetString("MainWindow_Save");
            }
        }

        public static string Photos_Save {
            get {
                return GetString("Photos_Save");
            }
        }

        public static string SaveACopy_Save {
            get {
                return GetString("SaveACopy_Save");
            }
        }

        public static string Password_Save {
            get {
                return GetString("Password_Save");
            }
        }

        public static string Reports_Save {
            get {
                return GetString("Reports_Save");
            }
        }

        public static string Gedcom_Save {
            get {
                return GetString("Gedcom_Save");
            }
        }

        public static string Dialogs_Save {
            get {
                return GetString("Dialogs_Save");
            }
        }

        public static string Backup_Save {
            get {
                return GetString("Backup_Save");
            }
        }

        public static string SaveACopy_Instructions {
            get {
                return GetString("SaveACopy_Instructions");
            }
        }

        public static string Dialogs_SaveAs {
            get {
                return GetString("Dialogs_SaveAs");
            }
        }

        public static string MainWindow_SaveAs {
            get {
                return GetString("MainWindow_SaveAs");
            }
        }

        public static string Dialogs_SaveACopy {
            get {
                return GetString("Dialogs_SaveACopy");
            }
        }

        public static string SaveACopy_Header {
            get {
                return GetString("SaveACopy_Header");
            }
        }

        public static string MainWindow_SaveACopy {
            get {
                return GetString("MainWindow_SaveACopy");
            }
        }

        public static string Chart_SaveACopy {
            get {
                return GetString("Chart_SaveACopy");
            }
        }

        public static string Reports_SaveAll {
            get {
                return GetString("Reports_SaveAll");
            }
        }

        public static string GRAD {
            get {
                return GetString("GRAD");
            }
        }

        public static string EDUC {
            get {
                return GetString("EDUC");
            }
        }

        public static string PersonDetails_SeparationDate {
            get {
                return GetString("PersonDetails_SeparationDate");
            }
        }

        public static string Divorced {
            get {
                return GetString("Divorced");
            }
        }

        public static string Separated {
            get {
                return GetString("Separated");
            }
        }

        public static string Statistics_DivorcedAtXYears {
            get {
                return GetString("Statistics_DivorcedAtXYears");
            }
        }

        public static string Statistics_DivorcedAfterXYears {
            get {
                return GetString("Statistics_DivorcedAfterXYears");
            }
        }

        public static string Statistics_DivorcedXTimes {
            get {
                return GetString("Statistics_DivorcedXTimes");
            }
        }

        public static string Excluded {
            get {
                return GetString("Excluded");
            }
        }

        public static string DistinctivePeople {
            get {
                return GetString("DistinctivePeople");
            }
        }

        public static string Reports_DistinctivePeopleReportTitle {
            get {
                return GetString("Reports_DistinctivePeopleReportTitle");
            }
        }

        public static string Photos_ResolveAllFiles {
            get {
                return GetString("Photos_ResolveAllFiles");
            }
        }

        public static string MainWindow_ResolveAllFiles {
            get {
                return GetString("MainWindow_ResolveAllFiles");
            }
        }

        public static string Multimedia_ResolveFile {
            get {
                return GetString("Multimedia_ResolveFile");
            }
        }

        public static string Multimedia_ResolveMissingMultimediaFiles {
            get {
                return GetString("Multimedia_ResolveMissingMultimediaFiles");
            }
        }

        public static string Multimedia_ResolveAllFiles {
            get {
                return GetString("Multimedia_ResolveAllFiles");
            }
        }

        public static string Photos_ResolveFile {
            get {
                return GetString("Photos_ResolveFile");
            }
        }

        public static string Multimedia_Resolve {
            get {
                return GetString("Multimedia_Resolve");
            }
        }

        public static string Places_Resolve {
            get {
                return GetString("Places_Resolve");
            }
        }

        public static string Places_ResolvePlaceName {
            get {
                return GetString("Places_ResolvePlaceName");
            }
        }

        public static string PersonDetails_DeleteAllSNPs {
            get {
                return GetString("PersonDetails_DeleteAllSNPs");
            }
        }

        public static string PersonDetails_DeleteAllSTRs {
            get {
                return GetString("PersonDetails_DeleteAllSTRs");
            }
        }

        public static string Multimedia_DeletePlaceHolderFiles {
            get {
                return GetString("Multimedia_DeletePlaceHolderFiles");
            }
        }

        public static string Multimedia_Delete {
            get {
                return GetString("Multimedia_Delete");
            }
        }

        public static string Photos_Delete {
            get {
                return GetString("Photos_Delete");
            }
        }

        public static string StoryViewer_Delete {
            get {
                return GetString("StoryViewer_Delete");
            }
        }

        public static string Dialogs_Delete {
            get {
                return GetString("Dialogs_Delete");
            }
        }
    }
}
