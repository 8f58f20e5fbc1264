namespace Telvozo.MyFamilyTreeLocalization.Properties {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("T4StronglyTypedResourceBuilder", "1.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public partial class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Telvozo.MyFamilyTreeLocalization.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        private static string GetString(string resourceKey) {
            string userString = ResourceManager.GetString(resourceKey, resourceCulture);
            string defaultString = ResourceManager.GetString(resourceKey, _usCultureInfo);
            bool userKeysNotPresent = string.IsNullOrWhiteSpace(userString);
            if (userString == null
                && defaultString == null) {
                return string.Format("*Missing key in translation: {0}*", resourceKey);
            }
            if (userKeysNotPresent) {
                return defaultString;
            }
            if (userString.Contains("****")) {
                return string.Format("*{0}* Key: {1}", defaultString, resourceKey);
            }
            return userString;
        }

        public static string Elderly {
            get {
                return GetString("Elderly");
            }
        }
        
        public static string Relationships_24FA {
            get {
                return GetString("Relationships_24FA");
            }
        }
        
        public static string Relationships_34FD {
            get {
                return GetString("Relationships_34FD");
            }
        }
        
        public static string Relationships_34XA {
            get {
                return GetString("Relationships_34XA");
            }
        }
        
        public static string Sentence_WhoM {
            get {
                return GetString("Sentence_WhoM");
            }
        }
        
        public static string Relationships_40XA {
            get {
                return GetString("Relationships_40XA");
            }
        }
        
        public static string Relationships_21MD {
            get {
                return GetString("Relationships_21MD");
            }
        }
        
        public static string Relationships_30MA {
            get {
                return GetString("Relationships_30MA");
            }
        }
        
        public static string Relationships_32MA {
            get {
                return GetString("Relationships_32MA");
            }
        }
        
        public static string Sentence_OfTheF {
            get {
                return GetString("Sentence_OfTheF");
            }
        }
        
        public static string Relationships_33MA {
            get {
                return GetString("Relationships_33MA");
            }
        }
        
        public static string Relationships_21MA {
            get {
                return GetString("Relationships_21MA");
            }
        }
        
        public static string Relationships_21XD {
            get {
                return GetString("Relationships_21XD");
            }
        }
        
        public static string Relationships_33MD {
            get {
                return GetString("Relationships_33MD");
            }
        }
        
        public static string Relationships_14MD {
            get {
                return GetString("Relationships_14MD");
            }
        }
        
        public static string Relationships_05FA {
            get {
                return GetString("Relationships_05FA");
            }
        }
        
        public static string Relationships_33XA {
            get {
                return GetString("Relationships_33XA");
            }
        }
        
        public static string Relationships_32MD {
            get {
                return GetString("Relationships_32MD");
            }
        }
        
        public static string Sentence_OfM {
            get {
                return GetString("Sentence_OfM");
            }
        }
        
        public static string Relationships_SelfX {
            get {
                return GetString("Relationships_SelfX");
            }
        }
        
        public static string Sentence_IsTheV {
            get {
                return GetString("Sentence_IsTheV");
            }
        }
        
        public static string Relationships_33FA {
            get {
                return GetString("Relationships_33FA");
            }
        }
        
        public static string Relationships_22FD {
            get {
                return GetString("Relationships_22FD");
            }
        }
        
        public static string Relationships_33FD {
            get {
                return GetString("Relationships_33FD");
            }
        }
        
        public static string Relationships_23XD {
            get {
                return GetString("Relationships_23XD");
            }
        }
        
        public static string Sentence_IsTheF {
            get {
                return GetString("Sentence_IsTheF");
            }
        }
        
        public static string Relationships_40FA {
            get {
                return GetString("Relationships_40FA");
            }
        }
        
        public static string Relationships_31XD {
            get {
                return GetString("Relationships_31XD");
            }
        }
        
        public static string Relationships_40MA {
            get {
                return GetString("Relationships_40MA");
            }
        }
        
        public static string Relationships_50FD {
            get {
                return GetString("Relationships_50FD");
            }
        }
        
        public static string Relationships_22FA {
            get {
                return GetString("Relationships_22FA");
            }
        }
        
        public static string Relationships_23FD {
            get {
                return GetString("Relationships_23FD");
            }
        }
        
        public static string Sentence_ToX {
            get {
                return GetString("Sentence_ToX");
            }
        }
        
        public static string Sentence_OfTheV {
            get {
                return GetString("Sentence_OfTheV");
            }
        }
        
        public static string Relationships_24XD {
            get {
                return GetString("Relationships_24XD");
            }
        }
        
        public static string AgeGroupUnknown {
            get {
                return GetString("AgeGroupUnknown");
            }
        }
        
        public static string Relationships_23FA {
            get {
                return GetString("Relationships_23FA");
            }
        }
        
        public static string Sentence_IsAlsoTheF {
            get {
                return GetString("Sentence_IsAlsoTheF");
            }
        }
        
        public static string Relationships_30XA {
            get {
                return GetString("Relationships_30XA");
            }
        }
        
        public static string Relationships_04XD {
            get {
                return GetString("Relationships_04XD");
            }
        }
        
        public static string Relationships_22MA {
            get {
                return GetString("Relationships_22MA");
            }
        }
        
        public static string Relationships_40MD {
            get {
                return GetString("Relationships_40MD");
            }
        }
        
        public static string Relationships_22XA {
            get {
                return GetString("Relationships_22XA");
            }
        }
        
        public static string Relationships_21FD {
            get {
                return GetString("Relationships_21FD");
            }
        }
        
        public static string Relationships_23MD {
            get {
                return GetString("Relationships_23MD");
            }
        }
        
        public static string Relationships_24MD {
            get {
                return GetString("Relationships_24MD");
            }
        }
        
        public static string Sentence_IsAlsoTheM {
            get {
                return GetString("Sentence_IsAlsoTheM");
            }
        }
        
        public static string Relationships_22MD {
            get {
                return GetString("Relationships_22MD");
            }
        }
        
        public static string Sentence_OfF {
            get {
                return GetString("Sentence_OfF");
            }
        }
        
        public static string Relationships_30FA {
            get {
                return GetString("Relationships_30FA");
            }
        }
        
        public static string Relationships_14FA {
            get {
                return GetString("Relationships_14FA");
            }
        }
        
        public static string Relationships_31FA {
            get {
                return GetString("Relationships_31FA");
            }
        }
        
        public static string Relationships_14FD {
            get {
                return GetString("Relationships_14FD");
            }
        }
        
        public static string Sentence_OfX {
            get {
                return GetString("Sentence_OfX");
            }
        }
        
        public static string Relationships_04FD {
            get {
                return GetString("Relationships_04FD");
            }
        }
        
        public static string Relationships_50MD {
            get {
                return GetString("Relationships_50MD");
            }
        }
        
        public static string Relationships_50XA {
            get {
                return GetString("Relationships_50XA");
            }
        }
        
        public static string Relationships_23MA {
            get {
                return GetString("Relationships_23MA");
            }
        }
        
        public static string Relationships_31MA {
            get {
                return GetString("Relationships_31MA");
            }
        }
        
        public static string Relationships_50MA {
            get {
                return GetString("Relationships_50MA");
            }
        }
        
        public static string Relationships_04MD {
            get {
                return GetString("Relationships_04MD");
            }
        }
        
        public static string Sentence_OfTheM {
            get {
                return GetString("Sentence_OfTheM");
            }
        }
        
        public static string Relationships_24MA {
            get {
                return GetString("Relationships_24MA");
            }
        }
        
        public static string Relationships_05XD {
            get {
                return GetString("Relationships_05XD");
            }
        }
        
        public static string Sentence_IsAlsoTheX {
            get {
                return GetString("Sentence_IsAlsoTheX");
            }
        }
        
        public static string Sentence_IsAlsoTheV {
            get {
                return GetString("Sentence_IsAlsoTheV");
            }
        }
        
        public static string Relationships_50FA {
            get {
                return GetString("Relationships_50FA");
            }
        }
        
        public static string Relationships_04MA {
            get {
                return GetString("Relationships_04MA");
            }
        }
        
        public static string Sentence_WhoX {
            get {
                return GetString("Sentence_WhoX");
            }
        }
        
        public static string Sentence_ToM {
            get {
                return GetString("Sentence_ToM");
            }
        }
        
        public static string Relationships_32XA {
            get {
                return GetString("Relationships_32XA");
            }
        }
        
        public static string Relationships_34XD {
            get {
                return GetString("Relationships_34XD");
            }
        }
        
        public static string Sentence_ToF {
            get {
                return GetString("Sentence_ToF");
            }
        }
        
        public static string Relationships_SelfM {
            get {
                return GetString("Relationships_SelfM");
            }
        }
        
        public static string Relationships_34MD {
            get {
                return GetString("Relationships_34MD");
            }
        }
        
        public static string Relationships_04FA {
            get {
                return GetString("Relationships_04FA");
            }
        }
        
        public static string Sentence_OfV {
            get {
                return GetString("Sentence_OfV");
            }
        }
        
        public static string Relationships_40XD {
            get {
                return GetString("Relationships_40XD");
            }
        }
        
        public static string Relationships_24FD {
            get {
                return GetString("Relationships_24FD");
            }
        }
        
        public static string Relationships_05FD {
            get {
                return GetString("Relationships_05FD");
            }
        }
        
        public static string Relationships_30FD {
            get {
                return GetString("Relationships_30FD");
            }
        }
        
        public static string Relationships_34FA {
            get {
                return GetString("Relationships_34FA");
            }
        }
        
        public static string Relationships_31MD {
            get {
                return GetString("Relationships_31MD");
            }
        }
        
        public static string Sentence_OfTheX {
            get {
                return GetString("Sentence_OfTheX");
            }
        }
        
        public static string Relationships_14XD {
            get {
                return GetString("Relationships_14XD");
            }
        }
        
        public static string Relationships_24XA {
            get {
                return GetString("Relationships_24XA");
            }
        }
        
        public static string Relationships_31XA {
            get {
                return GetString("Relationships_31XA");
            }
        }
        
        public static string Relationships_14MA {
            get {
                return GetString("Relationships_14MA");
            }
        }
        
        public static string Relationships_21XA {
            get {
                return GetString("Relationships_21XA");
            }
        }
        
        public static string Relationships_32XD {
            get {
                return GetString("Relationships_32XD");
            }
        }
        
        public static string Relationships_33XD {
            get {
                return GetString("Relationships_33XD");
            }
        }
        
        public static string Relationships_23XA {
            get {
                return GetString("Relationships_23XA");
            }
        }
        
        public static string Relationships_32FA {
            get {
                return GetString("Relationships_32FA");
            }
        }
        
        public static string Relationships_30XD {
            get {
                return GetString("Relationships_30XD");
            }
        }
        
        public static string Relationships_05MD {
            get {
                return GetString("Relationships_05MD");
            }
        }
        
        public static string Relationships_40FD {
            get {
                return GetString("Relationships_40FD");
            }
        }
        
        public static string Relationships_05MA {
            get {
                return GetString("Relationships_05MA");
            }
        }
        
        public static string Sentence_IsTheX {
            get {
                return GetString("Sentence_IsTheX");
            }
        }
        
        public static string Relationships_22XD {
            get {
                return GetString("Relationships_22XD");
            }
        }
        
        public static string Relationships_31FD {
            get {
                return GetString("Relationships_31FD");
            }
        }
        
        public static string Relationships_32FD {
            get {
                return GetString("Relationships_32FD");
            }
        }
        
        public static string Relationships_04XA {
            get {
                return GetString("Relationships_04XA");
            }
        }
        
        public static string Adult {
            get {
                return GetString("Adult");
            }
        }
        
        public static string AgeGroupCentenarian {
            get {
                return GetString("AgeGroupCentenarian");
            }
        }
        
        public static string GreaterThan {
            get {
                return GetString("GreaterThan");
            }
        }
        
        public static string Relationships_SelfF {
            get {
                return GetString("Relationships_SelfF");
            }
        }
        
        public static string AgeGroupAdult {
            get {
                return GetString("AgeGroupAdult");
            }
        }
        
        public static string Sentence_WhoF {
            get {
                return GetString("Sentence_WhoF");
            }
        }
        
        public static string Relationships_30MD {
            get {
                return GetString("Relationships_30MD");
            }
        }
        
        public static string Relationships_34MA {
            get {
                return GetString("Relationships_34MA");
            }
        }
        
        public static string MiddleAge {
            get {
                return GetString("MiddleAge");
            }
        }
        
        public static string AgeGroupMiddleAge {
            get {
                return GetString("AgeGroupMiddleAge");
            }
        }
        
        public static string LessThan {
            get {
                return GetString("LessThan");
            }
        }
        
        public static string Centenarian {
            get {
                return GetString("Centenarian");
            }
        }
        
        public static string Senior {
            get {
                return GetString("Senior");
            }
        }
        
        public static string Relationships_21FA {
            get {
                return GetString("Relationships_21FA");
            }
        }
        
        public static string Relationships_50XD {
            get {
                return GetString("Relationships_50XD");
            }
        }
        
        public static string Ids_Ids {
            get {
                return GetString("Ids_Ids");
            }
        }
        
        public static string AgeGroupElderly {
            get {
                return GetString("AgeGroupElderly");
            }
        }
        
        public static string Relationships_14XA {
            get {
                return GetString("Relationships_14XA");
            }
        }
        
        public static string Sentence_IsTheM {
            get {
                return GetString("Sentence_IsTheM");
            }
        }
        
        public static string AgeGroupYouth {
            get {
                return GetString("AgeGroupYouth");
            }
        }
        
        public static string Youth {
            get {
                return GetString("Youth");
            }
        }
        
        public static string AgeGroupSenior {
            get {
                return GetString("AgeGroupSenior");
            }
        }
        
        public static string Relationships_05XA {
            get {
                return GetString("Relationships_05XA");
            }
        }
        
        public static string BahaiCalendar {
            get {
                return GetString("BahaiCalendar");
            }
        }
        
        public static string Backup_ExportFile {
            get {
                return GetString("Backup_ExportFile");
            }
        }
        
        public static string Backup_Stories {
            get {
                return GetString("Backup_Stories");
            }
        }
        
        public static string Chart_DeletePerson {
            get {
                return GetString("Chart_DeletePerson");
            }
        }
        
        public static string Chart_ShowOccupations {
            get {
                return GetString("Chart_ShowOccupations");
            }
        }
        
        public static string Sentence_OfTheY {
            get {
                return GetString("Sentence_OfTheY");
            }
        }
        
        public static string SpellCheck_NoSuggestion {
            get {
                return GetString("SpellCheck_NoSuggestion");
            }
        }
        
        public static string Type_PlaceTranslation {
            get {
                return GetString("Type_PlaceTranslation");
            }
        }
        
        public static string WelcomeScreen_FindTreeFiles {
            get {
                return GetString("WelcomeScreen_FindTreeFiles");
            }
        }
        
        public static string FindFiles_FamilyTreeFiles {
            get {
                return GetString("FindFiles_FamilyTreeFiles");
            }
        }
        
        public static string Ids_ExternalIdType {
            get {
                return GetString("Ids_ExternalIdType");
            }
        }
        
        public static string FindFiles_FindFamilyTreeFiles {
            get {
                return GetString("FindFiles_FindFamilyTreeFiles");
            }
        }
        
        public static string Dialogs_BrothersKeeperFiles {
            get {
                return GetString("Dialogs_BrothersKeeperFiles");
            }
        }
        
        public static string FindFiles_Find {
            get {
                return GetString("FindFiles_Find");
            }
        }
        
        public static string Qualified {
            get {
                return GetString("Qualified");
            }
        }
        
        public static string Ids_Add {
            get {
                return GetString("Ids_Add");
            }
        }
        
        public static string MainWindow_FindTreeFiles {
            get {
                return GetString("MainWindow_FindTreeFiles");
            }
        }
        
        public static string ExternalReference {
            get {
                return GetString("ExternalReference");
            }
        }
        
        public static string Ids_ExternalReference {
            get {
                return GetString("Ids_ExternalReference");
            }
        }
        
        public static string Ids_Primary {
            get {
                return GetString("Ids_Primary");
            }
        }
        
        public static string FindFiles_Searching {
            get {
                return GetString("FindFiles_Searching");
            }
        }
        
        public static string Ids_SetAsPrimary {
            get {
                return GetString("Ids_SetAsPrimary");
            }
        }
        
        public static string UserReference {
            get {
                return GetString("UserReference");
            }
        }
        
        public static string Ids_UserReference {
            get {
                return GetString("Ids_UserReference");
            }
        }
        
        public static string Ids_Visit {
            get {
                return GetString("Ids_Visit");
            }
        }
        
        public static string Citations_Weblink {
            get {
                return GetString("Citations_Weblink");
            }
        }
        
        public static string Ids_Copy {
            get {
                return GetString("Ids_Copy");
            }
        }
        
        public static string Options_UseRelatedGregorianYearForLunisolarCalendars {
            get {
                return GetString("Options_UseRelatedGregorianYearForLunisolarCalendars");
            }
        }
        
        public static string UniqueIdentifier {
            get {
                return GetString("UniqueIdentifier");
            }
        }
        
        public static string Ids_Uid {
            get {
                return GetString("Ids_Uid");
            }
        }
        
        public static string Ids_Edit {
            get {
                return GetString("Ids_Edit");
            }
        }
        
        public static string FindFiles_ChooseWhereToSearch {
            get {
                return GetString("FindFiles_ChooseWhereToSearch");
            }
        }
        
        public static string Ids_Delete {
            get {
                return GetString("Ids_Delete");
            }
        }
        
        public static string Control_IdEditor {
            get {
                return GetString("Control_IdEditor");
            }
        }
        
        public static string Ids_Type {
            get {
                return GetString("Ids_Type");
            }
        }
        
        public static string Backup_FolderOnThisDevice {
            get {
                return GetString("Backup_FolderOnThisDevice");
            }
        }
        
        public static string Cleared {
            get {
                return GetString("Cleared");
            }
        }
        
        public static string Type_NameTranslation {
            get {
                return GetString("Type_NameTranslation");
            }
        }
        
        public static string Ids_GenerateNewUid {
            get {
                return GetString("Ids_GenerateNewUid");
            }
        }
        
        public static string Ids_Other {
            get {
                return GetString("Ids_Other");
            }
        }
        
        public static string Ids_Fragment {
            get {
                return GetString("Ids_Fragment");
            }
        }
        
        public static string Dialogs_ImportOptions {
            get {
                return GetString("Dialogs_ImportOptions");
            }
        }
        
        public static string Type_NamePart {
            get {
                return GetString("Type_NamePart");
            }
        }
        
        public static string Ids_Id {
            get {
                return GetString("Ids_Id");
            }
        }
        
        public static string ExportPeopleImmediateFamily {
            get {
                return GetString("ExportPeopleImmediateFamily");
            }
        }
        
        public static string ExportPeopleSinglePerson {
            get {
                return GetString("ExportPeopleSinglePerson");
            }
        }
        
        public static string ExportPeopleSameTree {
            get {
                return GetString("ExportPeopleSameTree");
            }
        }
        
        public static string ExportPeopleDirectDescendantsWithSpouse {
            get {
                return GetString("ExportPeopleDirectDescendantsWithSpouse");
            }
        }
        
        public static string ExportPeopleDirectAncestorsWithSpouse {
            get {
                return GetString("ExportPeopleDirectAncestorsWithSpouse");
            }
        }
        
        public static string ExportPeopleDirectDescendants {
            get {
                return GetString("ExportPeopleDirectDescendants");
            }
        }
        
        public static string ExportPeopleDirectAncestors {
            get {
                return GetString("ExportPeopleDirectAncestors");
            }
        }
        
        public static string ExportPeopleAllDescendantsWithSpouse {
            get {
                return GetString("ExportPeopleAllDescendantsWithSpouse");
            }
        }
        
        public static string ExportPeopleAllAncestorsWithSpouse {
            get {
                return GetString("ExportPeopleAllAncestorsWithSpouse");
            }
        }
        
        public static string ExportPeopleAllDescendants {
            get {
                return GetString("ExportPeopleAllDescendants");
            }
        }
        
        public static string ExportPeopleAllAncestors {
            get {
                return GetString("ExportPeopleAllAncestors");
            }
        }
        
        public static string About_UpdateAvailable {
            get {
                return GetString("About_UpdateAvailable");
            }
        }
        
        public static string MissingStrings {
            get {
                return GetString("MissingStrings");
            }
        }
        
        public static string RelationshipCalculator_FirstPerson {
            get {
                return GetString("RelationshipCalculator_FirstPerson");
            }
        }
        
        public static string TwelveHour {
            get {
                return GetString("TwelveHour");
            }
        }
        
        public static string LanguagePackIdentifier {
            get {
                return GetString("LanguagePackIdentifier");
            }
        }
        
        public static string RelationshipCalculator_SecondPerson {
            get {
                return GetString("RelationshipCalculator_SecondPerson");
            }
        }
        
        public static string TwentyFourHour {
            get {
                return GetString("TwentyFourHour");
            }
        }
        
        public static string QuestionMark {
            get {
                return GetString("QuestionMark");
            }
        }
        
        public static string APositive {
            get {
                return GetString("APositive");
            }
        }
        
        public static string ANegative {
            get {
                return GetString("ANegative");
            }
        }
        
        public static string ABNegative {
            get {
                return GetString("ABNegative");
            }
        }
        
        public static string ABPositive {
            get {
                return GetString("ABPositive");
            }
        }
        
        public static string Adys {
            get {
                return GetString("Adys");
            }
        }
        
        public static string Abbreviations {
            get {
                return GetString("Abbreviations");
            }
        }
        
        public static string Statistics_Addresses {
            get {
                return GetString("Statistics_Addresses");
            }
        }
        
        public static string Type_Address {
            get {
                return GetString("Type_Address");
            }
        }
        
        public static string Reports_Address {
            get {
                return GetString("Reports_Address");
            }
        }
        
        public static string PersonDetails_Address {
            get {
                return GetString("PersonDetails_Address");
            }
        }
        
        public static string Sources_Address {
            get {
                return GetString("Sources_Address");
            }
        }
        
        public static string StoryViewer_Address {
            get {
                return GetString("StoryViewer_Address");
            }
        }
        
        public static string Authors_Address {
            get {
                return GetString("Authors_Address");
            }
        }
        
        public static string Addresses_Address {
            get {
                return GetString("Addresses_Address");
            }
        }
        
        public static string Statistics_EyeColors {
            get {
                return GetString("Statistics_EyeColors");
            }
        }
        
        public static string FACT_EyeColor {
            get {
                return GetString("FACT_EyeColor");
            }
        }
        
        public static string FACT_RightEyeColor {
            get {
                return GetString("FACT_RightEyeColor");
            }
        }
        
        public static string FACT_LeftEyeColor {
            get {
                return GetString("FACT_LeftEyeColor");
            }
        }
        
        public static string Albino {
            get {
                return GetString("Albino");
            }
        }
        
        public static string AltF4 {
            get {
                return GetString("AltF4");
            }
        }
        
        public static string Statistics_AgeDifference {
            get {
                return GetString("Statistics_AgeDifference");
            }
        }
        
        public static string Statistics_Ages {
            get {
                return GetString("Statistics_Ages");
            }
        }
        
        public static string Options_Ages {
            get {
                return GetString("Options_Ages");
            }
        }
        
        public static string PersonDetails_Age {
            get {
                return GetString("PersonDetails_Age");
            }
        }
        
        public static string FamilyData_Ages {
            get {
                return GetString("FamilyData_Ages");
            }
        }
        
        public static string Reports_Ages {
            get {
                return GetString("Reports_Ages");
            }
        }
        
        public static string Dates_Age {
            get {
                return GetString("Dates_Age");
            }
        }
        
        public static string FamilyData_Age {
            get {
                return GetString("FamilyData_Age");
            }
        }
        
        public static string Age {
            get {
                return GetString("Age");
            }
        }
        
        public static string Reports_Age {
            get {
                return GetString("Reports_Age");
            }
        }
        
        public static string Statistics_AgeAtFirstMarriage {
            get {
                return GetString("Statistics_AgeAtFirstMarriage");
            }
        }
        
        public static string Statistics_AgeAtFirstDivorce {
            get {
                return GetString("Statistics_AgeAtFirstDivorce");
            }
        }
        
        public static string Statistics_AgeBecameParent {
            get {
                return GetString("Statistics_AgeBecameParent");
            }
        }
        
        public static string Type_AgeAtEvent {
            get {
                return GetString("Type_AgeAtEvent");
            }
        }
        
        public static string AgeAtEvent_AgeAtEvent {
            get {
                return GetString("AgeAtEvent_AgeAtEvent");
            }
        }
        
        public static string PersonDetails_AgeAtEvent {
            get {
                return GetString("PersonDetails_AgeAtEvent");
            }
        }
        
        public static string Dialogs_AncestralQuestFilesVer1to2 {
            get {
                return GetString("Dialogs_AncestralQuestFilesVer1to2");
            }
        }
        
        public static string Dialogs_AncestralQuestFilesVer3Plus {
            get {
                return GetString("Dialogs_AncestralQuestFilesVer3Plus");
            }
        }
        
        public static string Dialogs_AncestryFamilyTreeFilesVer9to10 {
            get {
                return GetString("Dialogs_AncestryFamilyTreeFilesVer9to10");
            }
        }
        
        public static string SlideShow_Previous {
            get {
                return GetString("SlideShow_Previous");
            }
        }
        
        public static string Chart_PreviousPerson {
            get {
                return GetString("Chart_PreviousPerson");
            }
        }
        
        public static string PersonDetails_PreviousPerson {
            get {
                return GetString("PersonDetails_PreviousPerson");
            }
        }
        
        public static string Notes_PreviousNote {
            get {
                return GetString("Notes_PreviousNote");
            }
        }
        
        public static string Statistics_EarliestDeath {
            get {
                return GetString("Statistics_EarliestDeath");
            }
        }
        
        public static string Statistics_EarliestBirth {
            get {
                return GetString("Statistics_EarliestBirth");
            }
        }
        
        public static string Statistics_EarliestEvent {
            get {
                return GetString("Statistics_EarliestEvent");
            }
        }
        
        public static string Reports_Earliest {
            get {
                return GetString("Reports_Earliest");
            }
        }
        
        public static string Tombstone {
            get {
                return GetString("Tombstone");
            }
        }
        
        public static string ChildSealing {
            get {
                return GetString("ChildSealing");
            }
        }
        
        public static string PersonDetails_AnnulmentDate {
            get {
                return GetString("PersonDetails_AnnulmentDate");
            }
        }
        
        public static string ANUL {
            get {
                return GetString("ANUL");
            }
        }
        
        public static string Annulled {
            get {
                return GetString("Annulled");
            }
        }
        
        public static string Reports_GrandChildren {
            get {
                return GetString("Reports_GrandChildren");
            }
        }
        
        public static string GrandSon {
            get {
                return GetString("GrandSon");
            }
        }
        
        public static string GrandChild {
            get {
                return GetString("GrandChild");
            }
        }
        
        public static string GrandDaughter {
            get {
                return GetString("GrandDaughter");
            }
        }
        
        public static string Scroll_Bottom {
            get {
                return GetString("Scroll_Bottom");
            }
        }
        
        public static string About {
            get {
                return GetString("About");
            }
        }
        
        public static string DateDescriptorAbt {
            get {
                return GetString("DateDescriptorAbt");
            }
        }
        
        public static string MainWindow_About {
            get {
                return GetString("MainWindow_About");
            }
        }
        
        public static string Dialogs_AboutProblemReporting {
            get {
                return GetString("Dialogs_AboutProblemReporting");
            }
        }
        
        public static string EVEN_Circumcision {
            get {
                return GetString("EVEN_Circumcision");
            }
        }
        
        public static string Photos_Crop {
            get {
                return GetString("Photos_Crop");
            }
        }
        
        public static string Photos_CropFace {
            get {
                return GetString("Photos_CropFace");
            }
        }
        
        public static string Multimedia_FoldersOnThisDevice {
            get {
                return GetString("Multimedia_FoldersOnThisDevice");
            }
        }
        
        public static string FindFiles_FoldersOnThisDevice {
            get {
                return GetString("FindFiles_FoldersOnThisDevice");
            }
        }
        
        public static string PersonDetails_VisitLink {
            get {
                return GetString("PersonDetails_VisitLink");
            }
        }
        
        public static string PlaceDescription {
            get {
                return GetString("PlaceDescription");
            }
        }
        
        public static string Reports_TestDescription {
            get {
                return GetString("Reports_TestDescription");
            }
        }
        
        public static string Properties_Description {
            get {
                return GetString("Properties_Description");
            }
        }
        
        public static string Reports_Description {
            get {
                return GetString("Reports_Description");
            }
        }
        
        public static string DSCR {
            get {
                return GetString("DSCR");
            }
        }
        
        public static string Places_Description {
            get {
                return GetString("Places_Description");
            }
        }
        
        public static string Tasks_Description {
            get {
                return GetString("Tasks_Description");
            }
        }
        
        public static string PersonDetails_Restriction {
            get {
                return GetString("PersonDetails_Restriction");
            }
        }
        
        public static string MainWindow_EncryptionStatus {
            get {
                return GetString("MainWindow_EncryptionStatus");
            }
        }
        
        public static string Password_Protect {
            get {
                return GetString("Password_Protect");
            }
        }
        
        public static string MainWindow_ProtectFile {
            get {
                return GetString("MainWindow_ProtectFile");
            }
        }
        
        public static string DateCalculator_DurationInstructions {
            get {
                return GetString("DateCalculator_DurationInstructions");
            }
        }
        
        public static string DateCalculator_DayOfWeekInstructions {
            get {
                return GetString("DateCalculator_DayOfWeekInstructions");
            }
        }
        
        public static string Calculated {
            get {
                return GetString("Calculated");
            }
        }
        
        public static string DateDescriptorCal {
            get {
                return GetString("DateDescriptorCal");
            }
        }
        
        public static string Gedcom_InvalidBLOBDetected {
            get {
                return GetString("Gedcom_InvalidBLOBDetected");
            }
        }
        
        public static string Invert {
            get {
                return GetString("Invert");
            }
        }
        
        public static string Photos_Invert {
            get {
                return GetString("Photos_Invert");
            }
        }
        
        public static string Aquatic {
            get {
                return GetString("Aquatic");
            }
        }
        
        public static string FamilyData_IsLiving {
            get {
                return GetString("FamilyData_IsLiving");
            }
        }
        
        public static string Dialogs_DownloadFilesPrompt {
            get {
                return GetString("Dialogs_DownloadFilesPrompt");
            }
        }
        
        public static string Dialogs_ConfirmResetSettingsMessage {
            get {
                return GetString("Dialogs_ConfirmResetSettingsMessage");
            }
        }
        
        public static string Dialogs_NotSavedMessage {
            get {
                return GetString("Dialogs_NotSavedMessage");
            }
        }
        
        public static string Printers_UseTheseSettingsEachTime {
            get {
                return GetString("Printers_UseTheseSettingsEachTime");
            }
        }
        
        public static string Dialogs_DoYouWantToViewTheReport {
            get {
                return GetString("Dialogs_DoYouWantToViewTheReport");
            }
        }
        
        public static string PersonDetails_DidThisNotHappen {
            get {
                return GetString("PersonDetails_DidThisNotHappen");
            }
        }
        
        public static string Dialogs_ConfirmDeleteLink {
            get {
                return GetString("Dialogs_ConfirmDeleteLink");
            }
        }
        
        public static string Dialogs_ConfirmDeleteTask {
            get {
                return GetString("Dialogs_ConfirmDeleteTask");
            }
        }
        
        public static string Dialogs_ConfirmDeleteAllTags {
            get {
                return GetString("Dialogs_ConfirmDeleteAllTags");
            }
        }
        
        public static string Dialogs_ConfirmDeleteUnresolvedFiles {
            get {
                return GetString("Dialogs_ConfirmDeleteUnresolvedFiles");
            }
        }
        
        public static string Dialogs_ConfirmDeleteAllSTRs {
            get {
                return GetString("Dialogs_ConfirmDeleteAllSTRs");
            }
        }
        
        public static string Dialogs_ConfirmDeleteAllSNPs {
            get {
                return GetString("Dialogs_ConfirmDeleteAllSNPs");
            }
        }
        
        public static string Dialogs_ConfirmDeletePlace {
            get {
                return GetString("Dialogs_ConfirmDeletePlace");
            }
        }
        
        public static string Dialogs_ConfirmDeleteFile {
            get {
                return GetString("Dialogs_ConfirmDeleteFile");
            }
        }
        
        public static string Dialogs_ConfirmDeleteAssociation {
            get {
                return GetString("Dialogs_ConfirmDeleteAssociation");
            }
        }
        
        public static string Dialogs_ConfirmDeleteCitation {
            get {
                return GetString("Dialogs_ConfirmDeleteCitation");
            }
        }
    }
}
