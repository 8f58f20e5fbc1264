namespace Telvozo.MyFamilyTreeLocalization.Properties {
    public partial class Resources {
        public static string Addresses_City {
            get {
                return GetString("Addresses_City");
            }
        }

        public static string Addresses_ContactName {
            get {
                return GetString("Addresses_ContactName");
            }
        }

        public static string Addresses_Country {
            get {
                return GetString("Addresses_Country");
            }
        }

        public static string Addresses_Line1 {
            get {
                return GetString("Addresses_Line1");
            }
        }

        public static string Addresses_Line2 {
            get {
                return GetString("Addresses_Line2");
            }
        }

        public static string Addresses_Line3 {
            get {
                return GetString("Addresses_Line3");
            }
        }

        public static string Addresses_PostalCode {
            get {
                return GetString("Addresses_PostalCode");
            }
        }

        public static string Addresses_State {
            get {
                return GetString("Addresses_State");
            }
        }

        public static string AssociationIsPartOf {
            get {
                return GetString("AssociationIsPartOf");
            }
        }

        public static string Authors_LanguagePreference {
            get {
                return GetString("Authors_LanguagePreference");
            }
        }

        public static string Control_AssociationEditor_AddAssociation {
            get {
                return GetString("Control_AssociationEditor_AddAssociation");
            }
        }

        public static string Control_AssociationEditor_AddEmptyAssociation {
            get {
                return GetString("Control_AssociationEditor_AddEmptyAssociation");
            }
        }

        public static string Control_AssociationEditor_Delete {
            get {
                return GetString("Control_AssociationEditor_Delete");
            }
        }

        public static string CustomMultimediaType_Title {
            get {
                return GetString("CustomMultimediaType_Title");
            }
        }

        public static string Dates_AnnulledAbbreviation {
            get {
                return GetString("Dates_AnnulledAbbreviation");
            }
        }

        public static string Dates_DivorcedAbbreviation {
            get {
                return GetString("Dates_DivorcedAbbreviation");
            }
        }

        public static string Dates_EngagedAbbreviation {
            get {
                return GetString("Dates_EngagedAbbreviation");
            }
        }

        public static string Dates_MarriedAbbreviation {
            get {
                return GetString("Dates_MarriedAbbreviation");
            }
        }

        public static string Dates_SeparatedAbbreviation {
            get {
                return GetString("Dates_SeparatedAbbreviation");
            }
        }

        public static string Dates_Original {
            get {
                return GetString("Dates_Original");
            }
        }

        public static string Dates_TextOnly {
            get {
                return GetString("Dates_TextOnly");
            }
        }

        public static string Definitive_And {
            get {
                return GetString("Definitive_And");
            }
        }

        public static string Definitive_Ascend {
            get {
                return GetString("Definitive_Ascend");
            }
        }

        public static string Definitive_Ascend_Cousin {
            get {
                return GetString("Definitive_Ascend_Cousin");
            }
        }

        public static string Definitive_Ascend_Short {
            get {
                return GetString("Definitive_Ascend_Short");
            }
        }

        public static string Definitive_Cousin_Descend {
            get {
                return GetString("Definitive_Cousin_Descend");
            }
        }

        public static string Definitive_Descend_Ascend_Cousin {
            get {
                return GetString("Definitive_Descend_Ascend_Cousin");
            }
        }

        public static string Definitive_In {
            get {
                return GetString("Definitive_In");
            }
        }

        public static string Definitive_IsThe {
            get {
                return GetString("Definitive_IsThe");
            }
        }

        public static string Definitive_IsTheF {
            get {
                return GetString("Definitive_IsTheF");
            }
        }

        public static string Definitive_IsTheM {
            get {
                return GetString("Definitive_IsTheM");
            }
        }

        public static string Definitive_IsTheX {
            get {
                return GetString("Definitive_IsTheX");
            }
        }

        public static string Definitive_Of {
            get {
                return GetString("Definitive_Of");
            }
        }

        public static string Definitive_OfF {
            get {
                return GetString("Definitive_OfF");
            }
        }

        public static string Definitive_OfM {
            get {
                return GetString("Definitive_OfM");
            }
        }

        public static string Definitive_OfX {
            get {
                return GetString("Definitive_OfX");
            }
        }

        public static string Definitive_On {
            get {
                return GetString("Definitive_On");
            }
        }

        public static string Definitive_Reports_IsTheParentOf {
            get {
                return GetString("Definitive_Reports_IsTheParentOf");
            }
        }

        public static string Definitive_Reports_WhoIsTheParentOf {
            get {
                return GetString("Definitive_Reports_WhoIsTheParentOf");
            }
        }

        public static string Definitive_To {
            get {
                return GetString("Definitive_To");
            }
        }

        public static string Dialogs_CannotAccessFile {
            get {
                return GetString("Dialogs_CannotAccessFile");
            }
        }

        public static string Dialogs_FHSImportFailedMessage {
            get {
                return GetString("Dialogs_FHSImportFailedMessage");
            }
        }

        public static string Dialogs_FileDataIsCorrupt {
            get {
                return GetString("Dialogs_FileDataIsCorrupt");
            }
        }

        public static string Dialogs_GedcomFTWTextWarning {
            get {
                return GetString("Dialogs_GedcomFTWTextWarning");
            }
        }

        public static string Dialogs_GedcomImportFailedMessage {
            get {
                return GetString("Dialogs_GedcomImportFailedMessage");
            }
        }

        public static string Dialogs_GedcomIncompleteFile {
            get {
                return GetString("Dialogs_GedcomIncompleteFile");
            }
        }

        public static string Dialogs_Orphaned {
            get {
                return GetString("Dialogs_Orphaned");
            }
        }

        public static string Dialogs_OrphanedCitation {
            get {
                return GetString("Dialogs_OrphanedCitation");
            }
        }

        public static string Dialogs_PAFFiles {
            get {
                return GetString("Dialogs_PAFFiles");
            }
        }

        public static string Dialogs_PAFImportFailedMessage {
            get {
                return GetString("Dialogs_PAFImportFailedMessage");
            }
        }

        public static string Dialogs_PrintNothingSelected {
            get {
                return GetString("Dialogs_PrintNothingSelected");
            }
        }

        public static string Dialogs_SmartFileUnavailable {
            get {
                return GetString("Dialogs_SmartFileUnavailable");
            }
        }

        public static string Dialogs_StartException {
            get {
                return GetString("Dialogs_StartException");
            }
        }

        public static string Dialogs_UnknownLoadError {
            get {
                return GetString("Dialogs_UnknownLoadError");
            }
        }

        public static string Dialogs_Webcam {
            get {
                return GetString("Dialogs_Webcam");
            }
        }

        public static string Dialogs_XpsFiles {
            get {
                return GetString("Dialogs_XpsFiles");
            }
        }

        public static string Facts_FormatEventWithNoParent {
            get {
                return GetString("Facts_FormatEventWithNoParent");
            }
        }

        public static string FindReplace_IncludeStories {
            get {
                return GetString("FindReplace_IncludeStories");
            }
        }

        public static string FormerHusband {
            get {
                return GetString("FormerHusband");
            }
        }

        public static string GedcomAlsoKnownAs {
            get {
                return GetString("GedcomAlsoKnownAs");
            }
        }

        public static string GedcomBetter {
            get {
                return GetString("GedcomBetter");
            }
        }

        public static string GedcomBirthName {
            get {
                return GetString("GedcomBirthName");
            }
        }

        public static string GedcomConfidential {
            get {
                return GetString("GedcomConfidential");
            }
        }

        public static string GedcomConfidentialLocked {
            get {
                return GetString("GedcomConfidentialLocked");
            }
        }

        public static string GedcomExcellent {
            get {
                return GetString("GedcomExcellent");
            }
        }

        public static string GedcomFair {
            get {
                return GetString("GedcomFair");
            }
        }

        public static string GedcomFemale {
            get {
                return GetString("GedcomFemale");
            }
        }

        public static string GedcomGood {
            get {
                return GetString("GedcomGood");
            }
        }

        public static string GedcomHigh {
            get {
                return GetString("GedcomHigh");
            }
        }

        public static string GedcomImmigrantName {
            get {
                return GetString("GedcomImmigrantName");
            }
        }

        public static string GedcomLocked {
            get {
                return GetString("GedcomLocked");
            }
        }

        public static string GedcomMaidenName {
            get {
                return GetString("GedcomMaidenName");
            }
        }

        public static string GedcomMale {
            get {
                return GetString("GedcomMale");
            }
        }

        public static string GedcomMarriedName {
            get {
                return GetString("GedcomMarriedName");
            }
        }

        public static string GedcomNoPublic {
            get {
                return GetString("GedcomNoPublic");
            }
        }

        public static string GedcomNotYetKnown {
            get {
                return GetString("GedcomNotYetKnown");
            }
        }

        public static string GedcomOther {
            get {
                return GetString("GedcomOther");
            }
        }

        public static string GedcomPoor {
            get {
                return GetString("GedcomPoor");
            }
        }

        public static string GedcomPrivacy {
            get {
                return GetString("GedcomPrivacy");
            }
        }

        public static string GedcomPrivate {
            get {
                return GetString("GedcomPrivate");
            }
        }

        public static string GedcomPrivateLocked {
            get {
                return GetString("GedcomPrivateLocked");
            }
        }

        public static string GedcomReadOnly {
            get {
                return GetString("GedcomReadOnly");
            }
        }

        public static string GedcomSatisfactory {
            get {
                return GetString("GedcomSatisfactory");
            }
        }

        public static string GedcomUnknown {
            get {
                return GetString("GedcomUnknown");
            }
        }

        public static string GedcomWeak {
            get {
                return GetString("GedcomWeak");
            }
        }

        public static string GedcomDialog_IllegalEncoding {
            get {
                return GetString("GedcomDialog_IllegalEncoding");
            }
        }

        public static string GedcomDialog_UnableToDetectEncoding {
            get {
                return GetString("GedcomDialog_UnableToDetectEncoding");
            }
        }

        public static string Gedcom_Alias {
            get {
                return GetString("Gedcom_Alias");
            }
        }

        public static string Gedcom_FileNotFound {
            get {
                return GetString("Gedcom_FileNotFound");
            }
        }

        public static string Gedcom_FileNotSupported {
            get {
                return GetString("Gedcom_FileNotSupported");
            }
        }

        public static string Gedcom_MultipleAddresses {
            get {
                return GetString("Gedcom_MultipleAddresses");
            }
        }

        public static string Gedcom_NoIssuesDetected {
            get {
                return GetString("Gedcom_NoIssuesDetected");
            }
        }

        public static string MainWindow_SaveAnEncryptedCopy {
            get {
                return GetString("MainWindow_SaveAnEncryptedCopy");
            }
        }

        public static string Menu_Edit_Done {
            get {
                return GetString("Menu_Edit_Done");
            }
        }

        public static string Menu_Edit_Edit {
            get {
                return GetString("Menu_Edit_Edit");
            }
        }

        public static string MessageWindowStub {
            get {
                return GetString("MessageWindowStub");
            }
        }

        public static string NameCount_AgeAtFirstChildFromTo {
            get {
                return GetString("NameCount_AgeAtFirstChildFromTo");
            }
        }

        public static string NameCount_ChildrenCountFromTo {
            get {
                return GetString("NameCount_ChildrenCountFromTo");
            }
        }

        public static string NiceDefiniteOnSentence {
            get {
                return GetString("NiceDefiniteOnSentence");
            }
        }

        public static string Of {
            get {
                return GetString("Of");
            }
        }

        public static string Partner {
            get {
                return GetString("Partner");
            }
        }

        public static string Person4 {
            get {
                return GetString("Person4");
            }
        }

        public static string PersonTagLocWithoutDate {
            get {
                return GetString("PersonTagLocWithoutDate");
            }
        }

        public static string PersonTagPersonLocWithoutDate {
            get {
                return GetString("PersonTagPersonLocWithoutDate");
            }
        }

        public static string PlacesReport_Facts {
            get {
                return GetString("PlacesReport_Facts");
            }
        }

        public static string Plus {
            get {
                return GetString("Plus");
            }
        }

        public static string Properties_LanguageOfText {
            get {
                return GetString("Properties_LanguageOfText");
            }
        }

        public static string RelationshipCalculator_Ascend_Cousin {
            get {
                return GetString("RelationshipCalculator_Ascend_Cousin");
            }
        }

        public static string RelationshipCalculator_Ascend_Cousin_2 {
            get {
                return GetString("RelationshipCalculator_Ascend_Cousin_2");
            }
        }

        public static string RelationshipCalculator_Ascend_Cousin_3 {
            get {
                return GetString("RelationshipCalculator_Ascend_Cousin_3");
            }
        }

        public static string RelationshipCalculator_Descend_Ascend {
            get {
                return GetString("RelationshipCalculator_Descend_Ascend");
            }
        }

        public static string RelationshipCalculator_Parentage_6 {
            get {
                return GetString("RelationshipCalculator_Parentage_6");
            }
        }

        public static string RelationshipRelationshipCalculator_Mode_Descendency {
            get {
                return GetString("RelationshipRelationshipCalculator_Mode_Descendency");
            }
        }

        public static string RelationshipRelationshipCalculator_Mode_Descendency_2 {
            get {
                return GetString("RelationshipRelationshipCalculator_Mode_Descendency_2");
            }
        }

        public static string RelationshipRelationshipCalculator_Mode_Descendency_3 {
            get {
                return GetString("RelationshipRelationshipCalculator_Mode_Descendency_3");
            }
        }

        public static string RelationshipRelationshipCalculator_Mode_Descendency_4 {
            get {
                return GetString("RelationshipRelationshipCalculator_Mode_Descendency_4");
            }
        }

        public static string RelationshipRelationshipCalculator_Mode_Parentage {
            get {
                return GetString("RelationshipRelationshipCalculator_Mode_Parentage");
            }
        }

        public static string RelationshipRelationshipCalculator_Mode_Parentage_2 {
            get {
                return GetString("RelationshipRelationshipCalculator_Mode_Parentage_2");
            }
        }

        public static string RelationshipRelationshipCalculator_Mode_Parentage_3 {
            get {
                return GetString("RelationshipRelationshipCalculator_Mode_Parentage_3");
            }
        }

        public static string RelationshipRelationshipCalculator_Mode_Parentage_6 {
            get {
                return GetString("RelationshipRelationshipCalculator_Mode_Parentage_6");
            }
        }

        public static string Relationships_ByMarriage {
            get {
                return GetString("Relationships_ByMarriage");
            }
        }

        public static string Relationships_Concat {
            get {
                return GetString("Relationships_Concat");
            }
        }

        public static string Relationships_Format {
            get {
                return GetString("Relationships_Format");
            }
        }

        public static string Relationships_Step {
            get {
                return GetString("Relationships_Step");
            }
        }

        public static string Relationships_Title {
            get {
                return GetString("Relationships_Title");
            }
        }

        public static string Reports_AhnentafelDescendantOf {
            get {
                return GetString("Reports_AhnentafelDescendantOf");
            }
        }

        public static string Reports_AhnentafelNumberHeader {
            get {
                return GetString("Reports_AhnentafelNumberHeader");
            }
        }

        public static string Reports_AncestralLoopDescendant {
            get {
                return GetString("Reports_AncestralLoopDescendant");
            }
        }

        public static string Reports_Born {
            get {
                return GetString("Reports_Born");
            }
        }

        public static string Reports_CallNumbers {
            get {
                return GetString("Reports_CallNumbers");
            }
        }

        public static string Reports_Died {
            get {
                return GetString("Reports_Died");
            }
        }

        public static string Reports_DuplicateNamesChildren {
            get {
                return GetString("Reports_DuplicateNamesChildren");
            }
        }

        public static string Reports_EventsWitnessedBy {
            get {
                return GetString("Reports_EventsWitnessedBy");
            }
        }

        public static string Reports_FatherMale {
            get {
                return GetString("Reports_FatherMale");
            }
        }

        public static string Reports_Marriage {
            get {
                return GetString("Reports_Marriage");
            }
        }

        public static string Reports_MoreThan4Children {
            get {
                return GetString("Reports_MoreThan4Children");
            }
        }

        public static string Reports_MotherFemale {
            get {
                return GetString("Reports_MotherFemale");
            }
        }

        public static string Reports_Parent {
            get {
                return GetString("Reports_Parent");
            }
        }

        public static string Reports_ParentsMaleSlashFemale {
            get {
                return GetString("Reports_ParentsMaleSlashFemale");
            }
        }

        public static string Reports_PartnerFemale {
            get {
                return GetString("Reports_PartnerFemale");
            }
        }

        public static string Reports_PartnerMale {
            get {
                return GetString("Reports_PartnerMale");
            }
        }

        public static string Reports_PartnerMaleSlashFemale {
            get {
                return GetString("Reports_PartnerMaleSlashFemale");
            }
        }

        public static string Reports_PartnerOther {
            get {
                return GetString("Reports_PartnerOther");
            }
        }

        public static string Reports_PhotoHeader {
            get {
                return GetString("Reports_PhotoHeader");
            }
        }

        public static string Reports_PhotoPerson {
            get {
                return GetString("Reports_PhotoPerson");
            }
        }

        public static string Reports_PlacesHeader {
            get {
                return GetString("Reports_PlacesHeader");
            }
        }

        public static string Reports_Summary {
            get {
                return GetString("Reports_Summary");
            }
        }

        public static string Reports_Witness {
            get {
                return GetString("Reports_Witness");
            }
        }

        public static string Reports_WitnessesToEventsInvolving {
            get {
                return GetString("Reports_WitnessesToEventsInvolving");
            }
        }

        public static string Repositories_NoTitle {
            get {
                return GetString("Repositories_NoTitle");
            }
        }

        public static string Sentence_On {
            get {
                return GetString("Sentence_On");
            }
        }

        public static string Sentence_XIsTheRelationshipOfY {
            get {
                return GetString("Sentence_XIsTheRelationshipOfY");
            }
        }

        public static string Sources_ConfirmDeleteRepository {
            get {
                return GetString("Sources_ConfirmDeleteRepository");
            }
        }

        public static string Sources_NoTitle {
            get {
                return GetString("Sources_NoTitle");
            }
        }

        public static string Statistics_AgeBracket {
            get {
                return GetString("Statistics_AgeBracket");
            }
        }

        public static string Statistics_AgeBracketOpen {
            get {
                return GetString("Statistics_AgeBracketOpen");
            }
        }

        public static string Statistics_AgeExtremeUp {
            get {
                return GetString("Statistics_AgeExtremeUp");
            }
        }

        public static string Statistics_AgeRange {
            get {
                return GetString("Statistics_AgeRange");
            }
        }

        public static string Statistics_BornOnX {
            get {
                return GetString("Statistics_BornOnX");
            }
        }

        public static string Statistics_WithGender {
            get {
                return GetString("Statistics_WithGender");
            }
        }

        public static string Status_NoteFormat {
            get {
                return GetString("Status_NoteFormat");
            }
        }

        public static string Tasks_Summary {
            get {
                return GetString("Tasks_Summary");
            }
        }

        public static string Type_Biology {
            get {
                return GetString("Type_Biology");
            }
        }

        public static string Type_Multimedia {
            get {
                return GetString("Type_Multimedia");
            }
        }

        public static string Unmarried {
            get {
                return GetString("Unmarried");
            }
        }

        public static string Website_Generic {
            get {
                return GetString("Website_Generic");
            }
        }

        public static string Website_MyFamilyTree {
            get {
                return GetString("Website_MyFamilyTree");
            }
        }

        public static string Website_MyFamilyTreeBackupCloudStorage {
            get {
                return GetString("Website_MyFamilyTreeBackupCloudStorage");
            }
        }

        public static string Website_Other {
            get {
                return GetString("Website_Other");
            }
        }

        public static string IcelandicEraName0 {
            get {
                return GetString("IcelandicEraName0");
            }
        }

        public static string IcelandicEraName1 {
            get {
                return GetString("IcelandicEraName1");
            }
        }

        public static string IcelandicEraName2 {
            get {
                return GetString("IcelandicEraName2");
            }
        }

        public static string IcelandicEraName3 {
            get {
                return GetString("IcelandicEraName3");
            }
        }

        public static string CurrentCulture {
            get {
                return GetString("CurrentCulture");
            }
        }

        public static string Reports_Spouse {
            get {
                return GetString("Reports_Spouse");
            }
        }

        public static string Statistics_DiedOnX {
            get {
                return GetString("Statistics_DiedOnX");
            }
        }

        public static global::System.Drawing.Bitmap anniversary_icon {
            get {
                object obj = ResourceManager.GetObject("anniversary_icon", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap female_circle_icon {
            get {
                object obj = ResourceManager.GetObject("female_circle_icon", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap female_circle_icon_deceased {
            get {
                object obj = ResourceManager.GetObject("female_circle_icon_deceased", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap female_icon {
            get {
                object obj = ResourceManager.GetObject("female_icon", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap male_circle_icon {
            get {
                object obj = ResourceManager.GetObject("male_circle_icon", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap male_circle_icon_deceased {
            get {
                object obj = ResourceManager.GetObject("male_circle_icon_deceased", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap male_icon {
            get {
                object obj = ResourceManager.GetObject("male_icon", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap man_icon {
            get {
                object obj = ResourceManager.GetObject("man_icon", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap other_circle_icon {
            get {
                object obj = ResourceManager.GetObject("other_circle_icon", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap other_circle_icon_deceased {
            get {
                object obj = ResourceManager.GetObject("other_circle_icon_deceased", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap other_icon {
            get {
                object obj = ResourceManager.GetObject("other_icon", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap star_icon {
            get {
                object obj = ResourceManager.GetObject("star_icon", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap unknown_circle_icon {
            get {
                object obj = ResourceManager.GetObject("unknown_circle_icon", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
    }
}
