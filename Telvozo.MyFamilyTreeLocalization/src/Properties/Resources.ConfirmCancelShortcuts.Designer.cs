namespace Telvozo.MyFamilyTreeLocalization.Properties {
    using System;
    
    
    public partial class Resources {

        #region Dialogs
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure you want to delete the link from this person to the story {0}?.
        /// </summary>
        public static string Dialogs_ConfirmDeleteStory {
            get {
                return GetString("Dialogs_ConfirmDeleteStory");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Are you sure you want to delete the link from the source {0} to the repository {1}?.
        /// </summary>
        public static string Dialogs_ConfirmDeleteRepositoryCitation {
            get {
                return GetString("Dialogs_ConfirmDeleteRepositoryCitation");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure you want to delete this repository?.
        /// </summary>
        public static string Dialogs_ConfirmDeleteRepository {
            get {
                return GetString("Dialogs_ConfirmDeleteRepository");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure you want to delete this tag?.
        /// </summary>
        public static string Dialogs_ConfirmDeleteTag {
            get {
                return GetString("Dialogs_ConfirmDeleteTag");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure you want to delete this DNA test?.
        /// </summary>
        public static string Dialogs_ConfirmDeleteDNATest {
            get {
                return GetString("Dialogs_ConfirmDeleteDNATest");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure you want to delete this ID?.
        /// </summary>
        public static string Dialogs_ConfirmDeleteId {
            get {
                return GetString("Dialogs_ConfirmDeleteId");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure you want to delete this person?.
        /// </summary>
        public static string Dialogs_ConfirmDeletePerson {
            get {
                return GetString("Dialogs_ConfirmDeletePerson");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure you want to delete this author?.
        /// </summary>
        public static string Dialogs_ConfirmDeleteAuthor {
            get {
                return GetString("Dialogs_ConfirmDeleteAuthor");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure you want to delete this event?.
        /// </summary>
        public static string Dialogs_ConfirmDeleteEvent {
            get {
                return GetString("Dialogs_ConfirmDeleteEvent");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure you want to delete this fact?.
        /// </summary>
        public static string Dialogs_ConfirmDeleteFact {
            get {
                return GetString("Dialogs_ConfirmDeleteFact");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure you want to delete this tree?.
        /// </summary>
        public static string Dialogs_ConfirmDeleteTree {
            get {
                return GetString("Dialogs_ConfirmDeleteTree");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure you want to delete this relationship?.
        /// </summary>
        public static string Dialogs_ConfirmDeleteRelationship {
            get {
                return GetString("Dialogs_ConfirmDeleteRelationship");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure you want to delete this STR result?.
        /// </summary>
        public static string Dialogs_ConfirmDeleteSTR {
            get {
                return GetString("Dialogs_ConfirmDeleteSTR");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure you want to delete this note?.
        /// </summary>
        public static string Dialogs_ConfirmDeleteNote {
            get {
                return GetString("Dialogs_ConfirmDeleteNote");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure you want to delete this name?.
        /// </summary>
        public static string Dialogs_ConfirmDeleteName {
            get {
                return GetString("Dialogs_ConfirmDeleteName");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure you want to delete this SNP result?.
        /// </summary>
        public static string Dialogs_ConfirmDeleteSNP {
            get {
                return GetString("Dialogs_ConfirmDeleteSNP");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure you want to delete this source?.
        /// </summary>
        public static string Dialogs_ConfirmDeleteSource {
            get {
                return GetString("Dialogs_ConfirmDeleteSource");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Either.
        /// </summary>
        public static string Dates_Either {
            get {
                return GetString("Dates_Either");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Either/or.
        /// </summary>
        public static string EitherOr {
        get {
                return GetString("EitherOr");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Armenian.
        /// </summary>
        public static string ArmenianCalendar {
            get {
                return GetString("ArmenianCalendar");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Immediate family.
        /// </summary>
        public static string ImmediateFamily {
        get {
                return GetString("ImmediateFamily");
            }
        }

        #endregion

        #region Menu / Type / TreeManager

        /// <summary>
        ///   Looks up a localized string similar to People - {0}.
        /// </summary>
        public static string Reports_PersonReportTitle {
        get {
                return GetString("Reports_PersonReportTitle");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to People.
        /// </summary>
        public static string ReportsPerson {
        get {
                return GetString("ReportsPerson");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to People Display Name.
        /// </summary>
        public static string PersonDisplayName {
        get {
                return GetString("PersonDisplayName");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to People Sort Name.
        /// </summary>
        public static string PersonSortName {
        get {
                return GetString("PersonSortName");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Person.
        /// </summary>
        public static string Type_Person {
            get {
                return GetString("Type_Person");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Individuals - {0}.
        /// </summary>
        public static string Reports_Person {
            get {
                return GetString("Reports_Person");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Individuals.
        /// </summary>
        public static string MainWindow_Person {
            get {
                return GetString("MainWindow_Person");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Choose the person you want to link the source to.
        /// </summary>
        public static string LinkPerson {
        get {
                return GetString("LinkPerson");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Person.
        /// </summary>
        public static string Person {
        get {
                return GetString("Person");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Association.
        /// </summary>
        public static string Type_Association {
            get {
                return GetString("Type_Association");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Choose the fact of a person you want to link the source to.
        /// </summary>
        public static string LinkFactAssociation {
        get {
                return GetString("LinkFactAssociation");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Choose the person, event or family you want to link the source to.
        /// </summary>
        public static string LinkAssociation {
        get {
                return GetString("LinkAssociation");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Associations.
        /// </summary>
        public static string PersonDetails_Associations {
           get {
                return GetString("PersonDetails_Associations");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Associations.
        /// </summary>
        public static string Reports_Associations {
           get {
                return GetString("Reports_Associations");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Associations.
        /// </summary>
        public static string Associations {
        get {
                return GetString("Associations");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Associations - Involving {0} people.
        /// </summary>
        public static string Reports_AssociationsWithPeopleInvolving {
          get {
                return GetString("Reports_AssociationsWithPeopleInvolving");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Associations - Involving {0} events.
        /// </summary>
        public static string Reports_AssociationsWithEventsInvolving {
          get {
                return GetString("Reports_AssociationsWithEventsInvolving");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Associations - Involving {0} relationships.
        /// </summary>
        public static string Reports_AssociationsWithRelationshipsInvolving {
          get {
                return GetString("Reports_AssociationsWithRelationshipsInvolving");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Association Type.
        /// </summary>
        public static string PersonDetails_AssociationType {
        get {
                return GetString("PersonDetails_AssociationType");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Associations.
        /// </summary>
        public static string Reports_AssociationsReportTitle {
          get {
                return GetString("Reports_AssociationsReportTitle");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Report.
        /// </summary>
        public static string Reports_Report {
        get {
                return GetString("Reports_Report");
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Web view 2 required to open Reports window.
        /// </summary>
        public static string Reports_WebView2Required {
        get {
                return GetString("Reports_WebView2Required");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Reports.
        /// </summary>
        public static string MainWindow_Reports {
            get {
                return GetString("MainWindow_Reports");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Report.
        /// </summary>
        public static string Reports_WebReport {
        get {
                return GetString("Reports_WebReport");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Report Options.
        /// </summary>
        public static string Reports_ReportOptions {
        get {
                return GetString("Reports_ReportOptions");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Report Type.
        /// </summary>
        public static string Reports_ReportType {
        get {
                return GetString("Reports_ReportType");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Back.
        /// </summary>
        public static string PersonDetails_Back {
        get {
                return GetString("PersonDetails_Back");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to_Back.
        /// </summary>
        public static string Back {
        get {
                return GetString("Back");
            }
        }
        
        #endregion

        #region Files / Common

        /// <summary>
        ///   Looks up a localized string similar to Open the output file after it is saved.
        /// </summary>
        public static string Backup_OpenFileAfterSave {
          get {
                 return GetString("Backup_OpenFileAfterSave");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Opened.
        /// </summary>
        public static string OpenedDate {
        get {
                return GetString("OpenedDate");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Click here to open an existing file with an extension of ".mftv16"..
        /// </summary>
        public static string WelcomeScreen_OpenFile {
            get {
                return GetString("WelcomeScreen_OpenFile");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Open.
        /// </summary>
        public static string Dialogs_Open {
            get {
                return GetString("Dialogs_Open");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open.
        /// </summary>
        public static string Password_Open {
        get {
                return GetString("Password_Open");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select the archive folder.
        /// </summary>
        public static string Dialogs_OpenFolderPickerDialog {
             get {
                return GetString("Dialogs_OpenFolderPickerDialog");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Focus tree on the latest viewed person when a file is loaded.
        /// </summary>
        public static string Options_FocusTreeOnLastViewedPersonOnLoad {
         get {
                return GetString("Options_FocusTreeOnLastViewedPersonOnLoad");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Click here to open the folder containing this file in Windows Explorer.
        /// </summary>
        public static string WelcomeScreen_OpenFileLocation {
            get {
                return GetString("WelcomeScreen_OpenFileLocation");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open.
        /// </summary>
        public static string Dialogs_OpenFilePickerDialog {
            get {
                return GetString("Dialogs_OpenFilePickerDialog");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Recent.
        /// </summary>
        public static string WelcomeScreen_OpenRecent {
            get {
                return GetString("WelcomeScreen_OpenRecent");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Load the most recent file when My Family Tree Version 16 starts.
        /// </summary>
        public static string Options_LoadMostRecentFileAtStartup {
         get {
                return GetString("Options_LoadMostRecentFileAtStartup");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Open.
        /// </summary>
        public static string WelcomeScreen_Open {
            get {
                return GetString("WelcomeScreen_Open");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Open.
        /// </summary>
        public static string MainWindow_Open {
            get {
                return GetString("MainWindow_Open");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open.
        /// </summary>
        public static string JumpList_Open {
        get {
                return GetString("JumpList_Open");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Postponed.
        /// </summary>
        public static string Postponed {
        get {
                return GetString("Postponed");
            }
        }
        
        #endregion
        
        #region Multimedia / Photos
        
        /// <summary>
        ///   Looks up a localized string similar to Match words or phrases that occur within the words and phrases of the file name instead of starting at the beginning..
        /// </summary>
        public static string Multimedia_MatchOnFileNames {
            get {
                return GetString("Multimedia_MatchOnFileNames");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Restore.
        /// </summary>
        public static string Photos_Restore {
            get {
                return GetString("Photos_Restore");
            }
        }
        
        #endregion
        
        #region Dialogs / Buttons
        
        /// <summary>
        ///   Looks up a localized string similar to Done.
        /// </summary>
        public static string Properties_Done {
            get {
                return GetString("Properties_Done");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Done.
        /// </summary>
        public static string Tags_Done {
            get {
                return GetString("Tags_Done");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Done.
        /// </summary>
        public static string PersonDetails_Done {
            get {
                return GetString("PersonDetails_Done");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Done.
        /// </summary>
        public static string Places_Done {
            get {
                return GetString("Places_Done");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Memorial Service.
        /// </summary>
        public static string EVEN_MemorialService {
            get {
                return GetString("EVEN_MemorialService");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Update.
        /// </summary>
        public static string Options_Updates {
            get {
                return GetString("Options_Updates");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Update.
        /// </summary>
        public static string StoryViewer_Update {
        get {
                return GetString("StoryViewer_Update");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Refresh Printers.
        /// </summary>
        public static string Printers_RefreshPrinters {
        get {
                return GetString("Printers_RefreshPrinters");
            }
        }
        
        #endregion
        
        #region Person Details
        
        /// <summary>
        ///   Looks up a localized string similar to Attribute.
        /// </summary>
        public static string IndividualAttribute {
            get {
                return GetString("IndividualAttribute");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Attribute.
        /// </summary>
        public static string PersonDetails_Attribute {
        get {
                return GetString("PersonDetails_Attribute");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export Selected Tree(s).
        /// </summary>
        public static string ExportPeople_SelectedTrees {
          get {
                return GetString("ExportPeople_SelectedTrees");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Export Selected People.
        /// </summary>
        public static string ExportPeople_SelectedPeople {
         get {
                return GetString("ExportPeople_SelectedPeople");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Responsible Agency.
        /// </summary>
        public static string Reports_ResponsibleAgency {
          get {
                return GetString("Reports_ResponsibleAgency");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Responsible Agency.
        /// </summary>
        public static string PersonDetails_ResponsibleAgency {
         get {
                return GetString("PersonDetails_ResponsibleAgency");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Responsible Agency.
        /// </summary>
        public static string Sources_ResponsibleAgency {
         get {
                return GetString("Sources_ResponsibleAgency");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Backup.
        /// </summary>
        public static string Backup_Header {
         get {
                return GetString("Backup_Header");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unlink.
        /// </summary>
        public static string Citations_Unlink {
            get {
                return GetString("Citations_Unlink");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Download.
        /// </summary>
        public static string Dialogs_Download {
            get {
                return GetString("Dialogs_Download");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Download And Install.
        /// </summary>
        public static string Reports_DownloadAndInstall {
            get {
                return GetString("Reports_DownloadAndInstall");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Excommunication.
        /// </summary>
        public static string EVEN_Excommunication {
            get {
                return GetString("EVEN_Excommunication");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tint.
        /// </summary>
        public static string Photos_Tint {
            get {
                return GetString("Photos_Tint");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hue.
        /// </summary>
        public static string Photos_Hue {
            get {
                return GetString("Photos_Hue");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to HSL.
        /// </summary>
        public static string Photos_HSL {
            get {
                return GetString("Photos_HSL");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Reverse sexes.
        /// </summary>
        public static string Chart_ReverseSexes {
            get {
                return GetString("Chart_ReverseSexes");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Cancelled.
        /// </summary>
        public static string Canceled {
            get {
                return GetString("Canceled");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to _Undo.
        /// </summary>
        public static string Menu_Undo {
            get {
                return GetString("Menu_Undo");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Cancel.
        /// </summary>
        public static string Reports_Cancel {
            get {
                return GetString("Reports_Cancel");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cancel.
        /// </summary>
        public static string Merge_Cancel {
            get {
                return GetString("Merge_Cancel");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cancel.
        /// </summary>
        public static string ExportCSV_Cancel {
            get {
                return GetString("ExportCSV_Cancel");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cancel.
        /// </summary>
        public static string Places_Cancel {
            get {
                return GetString("Places_Cancel");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cancel.
        /// </summary>
        public static string Gedcom_Cancel {
            get {
                return GetString("Gedcom_Cancel");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cancel.
        /// </summary>
        public static string StoryViewer_Cancel {
            get {
                return GetString("StoryViewer_Cancel");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cancel.
        /// </summary>
        public static string SaveACopy_Cancel {
            get {
                return GetString("SaveACopy_Cancel");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Cancel.
        /// </summary>
        public static string Dialogs_Cancel {
            get {
                return GetString("Dialogs_Cancel");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cancel.
        /// </summary>
        public static string Printers_Cancel {
          get {
                return GetString("Printers_Cancel");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cancel.
        /// </summary>
        public static string ExportImage_Cancel {
            get {
                return GetString("ExportImage_Cancel");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Cancel.
        /// </summary>
        public static string PersonDetails_Cancel {
            get {
                return GetString("PersonDetails_Cancel");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cancel.
        /// </summary>
        public static string Photos_Cancel {
            get {
                return GetString("Photos_Cancel");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cancel.
        /// </summary>
        public static string AddFirstPerson_Cancel {
            get {
                return GetString("AddFirstPerson_Cancel");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Cancel.
        /// </summary>
        public static string Multimedia_Cancel {
            get {
                return GetString("Multimedia_Cancel");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Cancel.
        /// </summary>
        public static string Password_Cancel {
        get {
                return GetString("Password_Cancel");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cancel.
        /// </summary>
        public static string ExportPdf_Cancel {
            get {
                return GetString("ExportPdf_Cancel");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unprotect file and remove reminder.
        /// </summary>
        public static string MainWindow_UnprotectFile {
            get {
                return GetString("MainWindow_UnprotectFile");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Cancel rename.
        /// </summary>
        public static string Multimedia_CancelRename {
            get {
                return GetString("Multimedia_CancelRename");
            }
        }
        
        #endregion

        #region Facts
        
        /// <summary>
        ///   Looks up a localized string similar to Audio.
        /// </summary>
        public static string Audio {
            get {
                return GetString("Audio");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Child Foster.
        /// </summary>
        public static string ChildFoster {
            get {
                return GetString("ChildFoster");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to High.
        /// </summary>
        public static string High {
            get {
                return GetString("High");
            }
        }
        
        #endregion

        #region Menu Items / MultimediaManager / PersonDetails
        
        /// <summary>
        ///   Looks up a localized string similar to Auto detect face.
        /// </summary>
        public static string Photos_AutoDetectFace {
            get {
                return GetString("Photos_AutoDetectFace");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Auto detect face.
        /// </summary>
        public static string PersonDetails_AutoDetectFace {
            get {
                return GetString("PersonDetails_AutoDetectFace");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Auto detect all faces in the selected photos.
        /// </summary>
        public static string MainWindow_AutoDetectAllFaces {
            get {
                return GetString("MainWindow_AutoDetectAllFaces");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Auto detect all faces in the selected photos.
        /// </summary>
        public static string Multimedia_AutoDetectAllFaces {
            get {
                return GetString("Multimedia_AutoDetectAllFaces");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Authors.
        /// </summary>
        public static string Authors_Authors {
            get {
                return GetString("Authors_Authors");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Authors.
        /// </summary>
        public static string MainWindow_Authors {
            get {
                return GetString("MainWindow_Authors");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Author.
        /// </summary>
        public static string Type_Author {
            get {
                return GetString("Type_Author");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Author.
        /// </summary>
        public static string Sources_Author {
            get {
                return GetString("Sources_Author");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Author - {0}.
        /// </summary>
        public static string Reports_Author {
           get {
                return GetString("Reports_Author");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Copyright.
        /// </summary>
        public static string Properties_Copyright {
            get {
                return GetString("Properties_Copyright");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Autosomal DNA.
        /// </summary>
        public static string PersonDetails_AutosomalDNA {
            get {
                return GetString("PersonDetails_AutosomalDNA");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Autosomal DNA.
        /// </summary>
        public static string Type_AutosomalDNA {
            get {
                return GetString("Type_AutosomalDNA");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Autosomal DNA - {0}.
        /// </summary>
        public static string Reports_AutosomalDNA {
            get {
                return GetString("Reports_AutosomalDNA");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Aries.
        /// </summary>
        public static string Aries {
            get {
                return GetString("Aries");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Bold.
        /// </summary>
        public static string Bold {
            get {
                return GetString("Bold");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Byte.
        /// </summary>
        public static string Byte {
            get {
                return GetString("Byte");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to B Positive.
        /// </summary>
        public static string BPositive {
            get {
                return GetString("BPositive");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to B Negative.
        /// </summary>
        public static string BNegative {
            get {
                return GetString("BNegative");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Blob Decoding Mode:.
        /// </summary>
        public static string Gedcom_BlobDecodeMode {
            get {
                return GetString("Gedcom_BlobDecodeMode");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Completed {0} iterations. Click Finish to exit.
        /// </summary>
        public static string Completed {
            get {
                return GetString("Completed");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Finish.
        /// </summary>
        public static string Merge_Finish {
          get {
                return GetString("Merge_Finish");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Finish.
        /// </summary>
        public static string SpellCheck_Finish {
            get {
                return GetString("SpellCheck_Finish");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to White.
        /// </summary>
        public static string White {
            get {
                return GetString("White");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Test Name.
        /// </summary>
        public static string PersonDetails_TestName {
            get {
                return GetString("PersonDetails_TestName");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to You have unsaved changes.  Proceed?.
        /// </summary>
        public static string Dialogs_UnsavedChanges {
            get {
                return GetString("Dialogs_UnsavedChanges");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to BARM.
        /// </summary>
        public static string BARM {
            get {
                return GetString("BARM");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to BASM.
        /// </summary>
        public static string BASM {
            get {
                return GetString("BASM");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to General.
        /// </summary>
        public static string Reports_General {
            get {
                return GetString("Reports_General");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Namesake.
        /// </summary>
        public static string FACT_Namesake {
            get {
                return GetString("FACT_Namesake");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Family Event.
        /// </summary>
        public static string FamilyEvent {
        get {
                return GetString("FamilyEvent");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to General.
        /// </summary>
        public static string Options_General {
            get {
                return GetString("Options_General");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Family Attribute.
        /// </summary>
        public static string FamilyAttribute {
        get {
                return GetString("FamilyAttribute");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Family Facts.
        /// </summary>
        public static string FamilyFacts {
        get {
                return GetString("FamilyFacts");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Bestman.
        /// </summary>
        public static string Bestman {
            get {
                return GetString("Bestman");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Any sex.
        /// </summary>
        public static string AnySex {
            get {
                return GetString("AnySex");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Beta.
        /// </summary>
        public static string Beta {
            get {
                return GetString("Beta");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Parent Natural.
        /// </summary>
        public static string ParentNatural {
            get {
                return GetString("ParentNatural");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Natural.
        /// </summary>
        public static string Natural {
            get {
                return GetString("Natural");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Child Natural.
        /// </summary>
        public static string ChildNatural {
            get {
                return GetString("ChildNatural");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to BMP Files (*.bmp)|*.bmp.
        /// </summary>
        public static string Dialogs_BmpFiles {
            get {
                return GetString("Dialogs_BmpFiles");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Brit Milah.
        /// </summary>
        public static string EVEN_BritMilah {
            get {
                return GetString("EVEN_BritMilah");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Brother.
        /// </summary>
        public static string Brother {
            get {
                return GetString("Brother");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Former Surname.
        /// </summary>
        public static string FormerSurname {
            get {
                return GetString("FormerSurname");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Former.
        /// </summary>
        public static string Former {
            get {
                return GetString("Former");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Status.
        /// </summary>
        public static string Status {
            get {
                return GetString("Status");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Status.
        /// </summary>
        public static string Tasks_Status {
            get {
                return GetString("Tasks_Status");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Status - {0}.
        /// </summary>
        public static string Reports_Status {
            get {
                return GetString("Reports_Status");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Status.
        /// </summary>
        public static string PersonDetails_Status {
            get {
                return GetString("PersonDetails_Status");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Caps Lock is on.
        /// </summary>
        public static string Password_CapsLockIsOn {
            get {
                return GetString("Password_CapsLockIsOn");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Caverphone2002.
        /// </summary>
        public static string Reports_Caverphone2002 {
            get {
                return GetString("Reports_Caverphone2002");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Caverphone2004.
        /// </summary>
        public static string Reports_Caverphone2004 {
            get {
                return GetString("Reports_Caverphone2004");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Chromosome.
        /// </summary>
        public static string Reports_Chromosome {
            get {
                return GetString("Reports_Chromosome");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Chromosome.
        /// </summary>
        public static string PersonDetails_Chromosome {
        get {
                return GetString("PersonDetails_Chromosome");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Citation.
        /// </summary>
        public static string Citations_Citation {
            get {
                return GetString("Citations_Citation");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Citation.
        /// </summary>
        public static string Type_Citation {
          get {
                return GetString("Type_Citation");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Citations.
        /// </summary>
        public static string Citations_Header {
            get {
                return GetString("Citations_Header");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Citations.
        /// </summary>
        public static string Reports_Citations {
            get {
                return GetString("Reports_Citations");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Citations.
        /// </summary>
        public static string MainWindow_Citations {
            get {
                return GetString("MainWindow_Citations");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Citations.
        /// </summary>
        public static string Statistics_Citations {
            get {
                return GetString("Statistics_Citations");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Citations.
        /// </summary>
        public static string Citations {
            get {
                return GetString("Citations");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Citations.
        /// </summary>
        public static string Properties_Citations {
            get {
                return GetString("Properties_Citations");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Citations.
        /// </summary>
        public static string FamilyData_Citations {
            get {
                return GetString("FamilyData_Citations");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Citations.
        /// </summary>
        public static string PersonDetails_Citations {
            get {
                return GetString("PersonDetails_Citations");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Citation Details.
        /// </summary>
        public static string Citations_CitationDetails {
         get {
                return GetString("Citations_CitationDetails");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Citations - grouped by {0}.
        /// </summary>
        public static string Citations_CitationsGroupedBy {
        get {
                return GetString("Citations_CitationsGroupedBy");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Civil degree - {0}.
        /// </summary>
        public static string Relationships_CivilDegree {
        get {
                return GetString("Relationships_CivilDegree");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Common Law Marriage.
        /// </summary>
        public static string MarriageCommonLaw {
            get {
                return GetString("MarriageCommonLaw");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Civil Marriage.
        /// </summary>
        public static string MarriageCivil {
            get {
                return GetString("MarriageCivil");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Codicil.
        /// </summary>
        public static string EVEN_Codicil {
            get {
                return GetString("EVEN_Codicil");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Copyright.
        /// </summary>
        public static string About_Copyright {
            get {
                return GetString("About_Copyright");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Credits.
        /// </summary>
        public static string About_Credits {
            get {
                return GetString("About_Credits");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Click on the links below to open a story in your browser..
        /// </summary>
        public static string StoryViewer_LinkHint {
            get {
                return GetString("StoryViewer_LinkHint");
            }
        }
        
        
        /// <summary>
        ///   Looks up a localized string similar to Ctrl +.
        /// </summary>
        public static string CtrlPlus {
            get {
                return GetString("CtrlPlus");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ctrl -.
        /// </summary>
        public static string CtrlMinus {
            get {
                return GetString("CtrlMinus");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Ctrl 0.
        /// </summary>
        public static string Ctrl0 {
            get {
                return GetString("Ctrl0");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Ctrl 1.
        /// </summary>
        public static string Ctrl1 {
            get {
                return GetString("Ctrl1");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Ctrl 2.
        /// </summary>
        public static string Ctrl2 {
            get {
                return GetString("Ctrl2");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ctrl 3.
        /// </summary>
        public static string Ctrl3 {
            get {
                return GetString("Ctrl3");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Ctrl 4.
        /// </summary>
        public static string Ctrl4 {
            get {
                return GetString("Ctrl4");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Ctrl A.
        /// </summary>
        public static string CtrlA {
            get {
                return GetString("CtrlA");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Ctrl C.
        /// </summary>
        public static string CtrlC {
            get {
                return GetString("CtrlC");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Ctrl D.
        /// </summary>
        public static string CtrlD {
            get {
                return GetString("CtrlD");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Ctrl E.
        /// </summary>
        public static string CtrlE {
            get {
                return GetString("CtrlE");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Ctrl F.
        /// </summary>
        public static string CtrlF {
            get {
                return GetString("CtrlF");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ctrl F4.
        /// </summary>
        public static string CtrlF4 {
            get {
                return GetString("CtrlF4");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Ctrl I.
        /// </summary>
        public static string CtrlI {
            get {
                return GetString("CtrlI");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ctrl N.
        /// </summary>
        public static string CtrlN {
            get {
                return GetString("CtrlN");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Ctrl O.
        /// </summary>
        public static string CtrlO {
            get {
                return GetString("CtrlO");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Ctrl P.
        /// </summary>
        public static string CtrlP {
            get {
                return GetString("CtrlP");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Ctrl S.
        /// </summary>
        public static string CtrlS {
            get {
                return GetString("CtrlS");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Citations.
        /// </summary>
        public static string Citations_Citations {
        get {
                return GetString("Citations_Citations");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to DNA.
        /// </summary>
        public static string DNA {
            get {
                return GetString("DNA");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DNA - {0}.
        /// </summary>
        public static string Reports_DNAReportTitle {
         get {
                return GetString("Reports_DNAReportTitle");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to DNA Tests.
        /// </summary>
        public static string PersonDetails_DNATests {
         get {
                return GetString("PersonDetails_DNATests");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Current.
        /// </summary>
        public static string Current {
            get {
                return GetString("Current");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Current Theme.
        /// </summary>
        public static string Options_CurrentTheme {
            get {
                return GetString("Options_CurrentTheme");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Deuteranopia.
        /// </summary>
        public static string Deuteranopia {
            get {
                return GetString("Deuteranopia");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Not yet known.
        /// </summary>
        public static string NotYetKnown {
            get {
                return GetString("NotYetKnown");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to To Do List - {0}.
        /// </summary>
        public static string Reports_ToDoListReportTitle {
        get {
                return GetString("Reports_ToDoListReportTitle");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Date.
        /// </summary>
        public static string Reports_Date {
        get {
                return GetString("Reports_Date");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Date.
        /// </summary>
        public static string Properties_Date {
        get {
                return GetString("Properties_Date");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Date.
        /// </summary>
        public static string Dates_Date {
            get {
                return GetString("Dates_Date");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Date.
        /// </summary>
        public static string Citations_Date {
            get {
                return GetString("Citations_Date");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Date.
        /// </summary>
        public static string Date {
            get {
                return GetString("Date");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Date.
        /// </summary>
        public static string Type_Date {
            get {
                return GetString("Type_Date");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Date.
        /// </summary>
        public static string Sources_Date {
            get {
                return GetString("Sources_Date");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Date.
        /// </summary>
        public static string Multimedia_DateSort {
            get {
                return GetString("Multimedia_DateSort");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Date.
        /// </summary>
        public static string PersonDetails_Date {
            get {
                return GetString("PersonDetails_Date");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Date.
        /// </summary>
        public static string DateCalculator_Date {
            get {
                return GetString("DateCalculator_Date");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Date and time.
        /// </summary>
        public static string Dates_DateAndTime {
            get {
                return GetString("Dates_DateAndTime");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to If no date is entered the date of the Source will be used.
        /// </summary>
        public static string Citations_DateHelpText {
            get {
                return GetString("Citations_DateHelpText");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Dates, Places, and Ages.
        /// </summary>
        public static string Chart_DatesPlacesAges {
            get {
                return GetString("Chart_DatesPlacesAges");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Date description mode:.
        /// </summary>
        public static string Chart_DateDescriptionMode {
            get {
                return GetString("Chart_DateDescriptionMode");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Dates &amp; Ages.
        /// </summary>
        public static string DatesAges {
            get {
                return GetString("DatesAges");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Date Period.
        /// </summary>
        public static string Dates_DatePeriod {
            get {
                return GetString("Dates_DatePeriod");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Displayed Date Calendar.
        /// </summary>
        public static string Options_DateDisplayCalendar {
            get {
                return GetString("Options_DateDisplayCalendar");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Date display mode:.
        /// </summary>
        public static string Chart_DateDisplayMode {
            get {
                return GetString("Chart_DateDisplayMode");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Date Calculator.
        /// </summary>
        public static string MainWindow_DateCalculator {
            get {
                return GetString("MainWindow_DateCalculator");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Dates/Ages - {0}.
        /// </summary>
        public static string Reports_DatesAgesReportTitle {
         get {
                return GetString("Reports_DatesAgesReportTitle");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Date Calculator.
        /// </summary>
        public static string DateCalculator_Header {
        get {
                return GetString("DateCalculator_Header");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Statistics - {0}.
        /// </summary>
        public static string Statistics_MarriedTheMost {
        get {
                return GetString("Statistics_MarriedTheMost");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Multiple Birth.
        /// </summary>
        public static string MultipleBirth {
         get {
                return GetString("MultipleBirth");
            }
        }

        public static string FactShortcut {
            get {
                return GetString("FactShortcut");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Statistics - {0}.
        /// </summary>
        public static string Statistics_CommonFirstNames {
        get {
                return GetString("Statistics_CommonFirstNames");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Frequency.
        /// </summary>
        public static string Frequency {
        get {
                return GetString("Frequency");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Statistics - {0}.
        /// </summary>
        public static string Statistics_CommonLastNames {
        get {
                return GetString("Statistics_CommonLastNames");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Del.
        /// </summary>
        public static string Del {
            get {
                return GetString("Del");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Military Discharge.
        /// </summary>
        public static string EVEN_MilitaryDischarge {
            get {
                return GetString("EVEN_MilitaryDischarge");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Match similar sounds (eg rob, robb, robert).
        /// </summary>
        public static string Filter_MatchSimilarSounds {
         get {
                return GetString("Filter_MatchSimilarSounds");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Desert.
        /// </summary>
        public static string Desert {
            get {
                return GetString("Desert");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Details.
        /// </summary>
        public static string MainWindow_Details {
            get {
                return GetString("MainWindow_Details");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Details.
        /// </summary>
        public static string Multimedia_Details {
            get {
                return GetString("Multimedia_Details");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Details.
        /// </summary>
        public static string Reports_Details {
            get {
                return GetString("Reports_Details");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Details.
        /// </summary>
        public static string PersonDetails_Details {
            get {
                return GetString("PersonDetails_Details");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Details.
        /// </summary>
        public static string Citations_Details {
            get {
                return GetString("Citations_Details");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Details.
        /// </summary>
        public static string Addresses_Details {
            get {
                return GetString("Addresses_Details");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Details.
        /// </summary>
        public static string Multimedia_DetailsButton {
            get {
                return GetString("Multimedia_DetailsButton");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Details.
        /// </summary>
        public static string Sources_SourceDetails {
            get {
                return GetString("Sources_SourceDetails");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Details.
        /// </summary>
        public static string Reports_SourceDetails {
          get {
                return GetString("Reports_SourceDetails");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Decimal Degrees.
        /// </summary>
        public static string Places_DecimalDegrees {
            get {
                return GetString("Places_DecimalDegrees");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Decades to export: .
        /// </summary>
        public static string Reports_DecadesToExport {
          get {
                return GetString("Reports_DecadesToExport");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Scroll to the right edge of the people tree.
        /// </summary>
        public static string Scroll_RightEdge {
            get {
                return GetString("Scroll_RightEdge");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Diagnostic.
        /// </summary>
        public static string ReportsDiagnostic {
            get {
                return GetString("ReportsDiagnostic");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to People visible in the chart.
        /// </summary>
        public static string ExportPeople_PeopleVisibleInTheChart {
         get {
                return GetString("ExportPeople_PeopleVisibleInTheChart");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Charts.
        /// </summary>
        public static string MainWindow_Charts {
            get {
                return GetString("MainWindow_Charts");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Chart Options.
        /// </summary>
        public static string Chart_ChartOptions {
            get {
                return GetString("Chart_ChartOptions");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Chart Options.
        /// </summary>
        public static string Chart_ChartOptionsButton {
            get {
                return GetString("Chart_ChartOptionsButton");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Names Chart.
        /// </summary>
        public static string Options_NamesChart {
        get {
                return GetString("Options_NamesChart");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Range.
        /// </summary>
        public static string Range {
            get {
                return GetString("Range");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Statistics - Siblings Age Difference.
        /// </summary>
        public static string Statistics_SiblingsAgeDifference {
         get {
                return GetString("Statistics_SiblingsAgeDifference");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Maximum sibling age difference:.
        /// </summary>
        public static string Reports_MaxSiblingAgeDifference {
         get {
                return GetString("Reports_MaxSiblingAgeDifference");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Maximum spouse age difference:.
        /// </summary>
        public static string Reports_MaxSpouseAgeDifference {
         get {
                return GetString("Reports_MaxSpouseAgeDifference");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to day.
        /// </summary>
        public static string Dates_Day {
            get {
                return GetString("Dates_Day");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Days.
        /// </summary>
        public static string DateCalculator_Days {
            get {
                return GetString("DateCalculator_Days");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to day month year.
        /// </summary>
        public static string Options_DateDisplayFormatDayMonthYear {
         get {
                return GetString("Options_DateDisplayFormatDayMonthYear");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to day&apos;s.
        /// </summary>
        public static string AgeAtEvent_Days {
         get {
                return GetString("AgeAtEvent_Days");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Degree.
        /// </summary>
        public static string FACT_Degree {
        get {
                return GetString("FACT_Degree");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Friend.
        /// </summary>
        public static string Friend {
            get {
                return GetString("Friend");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Two Pages.
        /// </summary>
        public static string Menu_TwoPages {
            get {
                return GetString("Menu_TwoPages");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Daughter.
        /// </summary>
        public static string Daughter {
            get {
                return GetString("Daughter");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Source Data.
        /// </summary>
        public static string Reports_SourceData {
          get {
                return GetString("Reports_SourceData");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Source Data.
        /// </summary>
        public static string Sources_SourceData {
         get {
                return GetString("Sources_SourceData");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Data.
        /// </summary>
        public static string Gedcom_Data {
            get {
                return GetString("Gedcom_Data");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Source Data Event.
        /// </summary>
        public static string Type_SourceDataEvent {
          get {
                return GetString("Type_SourceDataEvent");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Dusk.
        /// </summary>
        public static string Dusk {
          get {
                return GetString("Dusk");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Clergy.
        /// </summary>
        public static string Clergy {
          get {
                return GetString("Clergy");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Is Dual Dated.
        /// </summary>
        public static string Dates_IsDual {
         get {
                return GetString("Dates_IsDual");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Doublemetaphone.
        /// </summary>
        public static string Reports_Doublemetaphone {
            get {
                return GetString("Reports_Doublemetaphone");
            }
        }

        public static string Gemini {
            get {
                return GetString("Gemini");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Size.
        /// </summary>
        public static string Reports_Size {
            get {
                return GetString("Reports_Size");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Size.
        /// </summary>
        public static string Properties_Size {
            get {
                return GetString("Properties_Size");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Size.
        /// </summary>
        public static string Multimedia_SizeSort {
            get {
                return GetString("Multimedia_SizeSort");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Uncle.
        /// </summary>
        public static string Uncle {
            get {
                return GetString("Uncle");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Egyptian.
        /// </summary>
        public static string EgyptianCalendar {
            get {
                return GetString("EgyptianCalendar");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Line.
        /// </summary>
        public static string Gedcom_Line {
            get {
                return GetString("Gedcom_Line");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The wrong file format chosen - Invalid bytes found.
        /// </summary>
        public static string Gedcom_InvalidBytes {
            get {
                return GetString("Gedcom_InvalidBytes");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Go to Tree.
        /// </summary>
        public static string TreeManager_GoToTree {
            get {
                return GetString("TreeManager_GoToTree");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Select Home Person in Charts.
        /// </summary>
        public static string Chart_SelectHomePerson {
            get {
                return GetString("Chart_SelectHomePerson");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Select your Language.
        /// </summary>
        public static string Options_ChooseTheLanguage {
          get {
                return GetString("Options_ChooseTheLanguage");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Export.
        /// </summary>
        public static string Gedcom_Export {
            get {
                return GetString("Gedcom_Export");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Export.
        /// </summary>
        public static string Dialogs_Export {
            get {
                return GetString("Dialogs_Export");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Export.
        /// </summary>
        public static string ExportPdf_Export {
            get {
                return GetString("ExportPdf_Export");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Exporting.
        /// </summary>
        public static string ExportingStatus {
            get {
                return GetString("ExportingStatus");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export.
        /// </summary>
        public static string ExportImage_Export {
            get {
                return GetString("ExportImage_Export");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Export.
        /// </summary>
        public static string ExportCSV_Export {
            get {
                return GetString("ExportCSV_Export");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Export.
        /// </summary>
        public static string Reports_Export {
            get {
                return GetString("Reports_Export");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Exports the person details to a comma separated file..
        /// </summary>
        public static string ExportCSV_ExportCSV {
          get {
                return GetString("ExportCSV_ExportCSV");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Export to CSV.
        /// </summary>
        public static string FamilyData_ExportToCSV {
          get {
                return GetString("FamilyData_ExportToCSV");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Exports the data to a GEDCOM file..
        /// </summary>
        public static string Gedcom_ExportGedcom {
            get {
                return GetString("Gedcom_ExportGedcom");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Export GEDCOM Files.
        /// </summary>
        public static string Backup_ExportGedcomFiles {
         get {
                return GetString("Backup_ExportGedcomFiles");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Export the tree to a GEDCOM 5.5.1 file..
        /// </summary>
        public static string MainWindow_ExportGedcom {
            get {
                return GetString("MainWindow_ExportGedcom");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Export to GEDCOM.
        /// </summary>
        public static string Chart_ExportGedcom {
            get {
                return GetString("Chart_ExportGedcom");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Export the report to a PDF file.
        /// </summary>
        public static string Reports_ExportPdf {
            get {
                return GetString("Reports_ExportPdf");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Export to PDF.
        /// </summary>
        public static string ExportPdf_ExportPdf {
          get {
                return GetString("ExportPdf_ExportPdf");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Export the chart to a PDF file.
        /// </summary>
        public static string Chart_ExportPdf {
            get {
                return GetString("Chart_ExportPdf");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Export.
        /// </summary>
        public static string Timeline_Export {
            get {
                return GetString("Timeline_Export");
            }
        }
        #endregion
    }
}
