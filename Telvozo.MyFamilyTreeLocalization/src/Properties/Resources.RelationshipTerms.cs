/*
 * Gives every localized text entry a read-only static string property on the partial class
 * Resources, so callers write Resources.Filters_Date and never spell the key themselves. Each
 * getter passes one fixed string literal to GetString and returns its result unchanged; in every
 * getter here that literal is the property's own name. No state is kept and nothing is cached, so
 * each read makes a new GetString call, and the properties can be read in any order. The names
 * fall into prefix groups such as Dates_, Filters_, Control_, Sentence_ and Relationships_. The
 * coded Relationships_ keys come in families of six that share a two-character code.
 */
namespace Telvozo.MyFamilyTreeLocalization.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    public partial class Resources {
        
        /// <summary>
        /// Starts the Dates_ keys ending in Abbreviation. The shown ones are Age, Annullment,
        /// Separation, Birth, Born, Living, Death, Died, Deceased, Dissolution, Divorce,
        /// DivorceFiled, Engagement and Marriage, fourteen in all. Each is a separate key, so Birth
        /// and Born, or Death, Died and Deceased, are looked up independently even where the words
        /// are close.
        /// </summary>
        public static string Dates_AgeAbbreviation {
            get {
                // The compiler does not check the literal against the property name. A rename
                // through refactoring tools leaves this string as it was, so the property name and
                // the key have to be kept in step by hand.
                return GetString("Dates_AgeAbbreviation");
            }
        }
        
        /// <summary>
        /// The key is the property name exactly as written. It must stay character for character
        /// the same as the entry it looks up, whatever its spelling.
        /// </summary>
        public static string Dates_AnnullmentAbbreviation {
            get {
                return GetString("Dates_AnnullmentAbbreviation");
            }
        }
        
        /// <summary>
        /// First of seven in-law keys: MotherInLaw, DaughterInLaw, BrotherInLaw, SiblingInLaw,
        /// SisterInLaw, ParentInLaw and FatherInLaw. They are spread through the class, not kept
        /// together.
        /// </summary>
        public static string Relationships_MotherInLaw {
            get {
                return GetString("Relationships_MotherInLaw");
            }
        }
        
        /// <summary>
        /// Starts the coded Relationships_ keys. Each family shares a two-character code and has
        /// exactly six members, ending in MA, MD, FA, FD, XA and XD. For the 02 family these are
        /// 02XD, 02MD, 02FD here, and 02FA, 02XA, 02MA further down.
        /// </summary>
        public static string Relationships_02XD {
            get {
                return GetString("Relationships_02XD");
            }
        }
        
        /// <summary>
        /// Like every getter in the class, this one has no setter. Reading it only calls GetString
        /// with the literal shown, so it has no side effect inside this class.
        /// </summary>
        public static string Relationships_02MD {
            get {
                return GetString("Relationships_02MD");
            }
        }
        
        public static string Relationships_02FD {
            get {
                return GetString("Relationships_02FD");
            }
        }
        
        /// <summary>
        /// Starts the eight Control_ position keys: Bottom, BottomRight, BottomLeft, Right, Left,
        /// Top, TopRight and TopLeft. Scroll_Top is a different key, so changing Control_Top does
        /// not affect it.
        /// </summary>
        public static string Control_Bottom {
            get {
                return GetString("Control_Bottom");
            }
        }
        
        public static string Control_BottomRight {
            get {
                return GetString("Control_BottomRight");
            }
        }
        
        public static string Control_BottomLeft {
            get {
                return GetString("Control_BottomLeft");
            }
        }
        
        /// <summary>
        /// Folder is one of several keys with no area prefix, alongside Day, Year, Month, Twin,
        /// Cousin, Proven, Kilobyte and others. A caller cannot tell from such a name which part of
        /// the program uses it.
        /// </summary>
        public static string Folder {
            get {
                return GetString("Folder");
            }
        }
        
        /// <summary>
        /// Dates_Or is its own key, separate from the three And keys that carry Dates_, Sentence_
        /// and PersonDetails_ prefixes.
        /// </summary>
        public static string Dates_Or {
            get {
                return GetString("Dates_Or");
            }
        }
        
        /// <summary>
        /// Starts the keys ending in Group. Citations_PersonGroup and Places_PersonGroup differ
        /// only in prefix and are separate lookups. Citations_RepositoryGroup and
        /// Places_RepositoryGroup work the same way.
        /// </summary>
        public static string Citations_PersonGroup {
            get {
                return GetString("Citations_PersonGroup");
            }
        }
        
        public static string Places_PersonGroup {
            get {
                return GetString("Places_PersonGroup");
            }
        }
        
        /// <summary>
        /// First of the eight Control_ keys ending in Editor: Association, Attribute, Citation,
        /// Date, Multimedia, Note, Name and Place.
        /// </summary>
        public static string Control_AssociationEditor {
            get {
                return GetString("Control_AssociationEditor");
            }
        }
        
        public static string Control_AttributeEditor {
            get {
                return GetString("Control_AttributeEditor");
            }
        }
        
        /// <summary>
        /// Decuplet belongs to the unprefixed multiple-birth words, shown here as Twin, Triplet,
        /// Quadruplet, Quintuplet, Septuplet, Octuplet, Nonuplet and Decuplet, next to
        /// MultipleBirths. Each is a separate key.
        /// </summary>
        public static string Decuplet {
            get {
                return GetString("Decuplet");
            }
        }
        
        /// <summary>
        /// Dates_SeparationAbbreviation is one of the Abbreviation keys, even though it sits away
        /// from the others.
        /// </summary>
        public static string Dates_SeparationAbbreviation {
            get {
                return GetString("Dates_SeparationAbbreviation");
            }
        }
        
        /// <summary>
        /// Places_AuthorGroup has no Citations_ counterpart in this class.
        /// </summary>
        public static string Places_AuthorGroup {
            get {
                return GetString("Places_AuthorGroup");
            }
        }
        
        /// <summary>
        /// Octuplet follows the same pattern as the other multiple-birth words. Its literal matches
        /// its property name.
        /// </summary>
        public static string Octuplet {
            get {
                return GetString("Octuplet");
            }
        }
        
        /// <summary>
        /// Starts the 10 family. Here are 10MD, 10MA, 10XD and 10XA; 10FD and 10FA appear later,
        /// which makes six. The family members are not next to each other, so search by code to
        /// find all six.
        /// </summary>
        public static string Relationships_10MD {
            get {
                return GetString("Relationships_10MD");
            }
        }
        
        public static string Relationships_10MA {
            get {
                return GetString("Relationships_10MA");
            }
        }
        
        public static string Relationships_10XD {
            get {
                return GetString("Relationships_10XD");
            }
        }
        
        public static string Relationships_10XA {
            get {
                return GetString("Relationships_10XA");
            }
        }
        
        /// <summary>
        /// The Tasks_ Group keys are StatusGroup, TitleGroup, PriorityGroup and StartDateGroup.
        /// </summary>
        public static string Tasks_StatusGroup {
            get {
                return GetString("Tasks_StatusGroup");
            }
        }
        
        /// <summary>
        /// Citations_CitationGroup repeats its area name inside the key. The literal keeps that
        /// repetition, and it must match the stored entry as written.
        /// </summary>
        public static string Citations_CitationGroup {
            get {
                return GetString("Citations_CitationGroup");
            }
        }
        
        public static string Control_CitationEditor {
            get {
                return GetString("Control_CitationEditor");
            }
        }
        
        /// <summary>
        /// Day and Filters_Day are different keys, as are Year and Statistics_Year. Editing one
        /// entry leaves the other unchanged.
        /// </summary>
        public static string Day {
            get {
                return GetString("Day");
            }
        }
        
        /// <summary>
        /// First of seven Gedcom_ keys: Date, DatePeriod, Time, Uncertain, Number, Enumeration and
        /// Value. Gedcom_Date, Filters_Date and FileDate are three distinct lookups.
        /// </summary>
        public static string Gedcom_Date {
            get {
                return GetString("Gedcom_Date");
            }
        }
        
        /// <summary>
        /// FileDate, FileName and FileType are unprefixed keys. They are unrelated to
        /// FileOperations_Original or Filters_FileExtension.
        /// </summary>
        public static string FileDate {
            get {
                return GetString("FileDate");
            }
        }
        
        /// <summary>
        /// Starts the Filters_ keys. The shown ones include Date, Day, Birthday, Alive,
        /// GenerationsAway, Sex, Death, Surname, FileExtension, Marriage, Relationship, Status,
        /// Occupation, Names, MarriagesAway and Place.
        /// </summary>
        public static string Filters_Date {
            get {
                return GetString("Filters_Date");
            }
        }
        
        public static string Gedcom_DatePeriod {
            get {
                return GetString("Gedcom_DatePeriod");
            }
        }
        
        public static string Control_DateEditor {
            get {
                return GetString("Control_DateEditor");
            }
        }
        
        /// <summary>
        /// Control_Right sits apart from the other position keys, but it belongs to the same
        /// eight-key set.
        /// </summary>
        public static string Control_Right {
            get {
                return GetString("Control_Right");
            }
        }
        
        public static string Filters_Day {
            get {
                return GetString("Filters_Day");
            }
        }
        
        /// <summary>
        /// Control_DocumentViewer is a single Control_ key with no sibling here.
        /// </summary>
        public static string Control_DocumentViewer {
            get {
                return GetString("Control_DocumentViewer");
            }
        }
        
        /// <summary>
        /// Starts the 11 family. Here are 11FD and 11XD; 11MA, 11MD, 11FA and 11XA come later, six
        /// in all.
        /// </summary>
        public static string Relationships_11FD {
            get {
                return GetString("Relationships_11FD");
            }
        }
        
        public static string Relationships_11XD {
            get {
                return GetString("Relationships_11XD");
            }
        }
        
        /// <summary>
        /// Starts the 01 family: 01FD here, then 01FA, 01MD, 01XA, 01MA and 01XD further down.
        /// </summary>
        public static string Relationships_01FD {
            get {
                return GetString("Relationships_01FD");
            }
        }
        
        /// <summary>
        /// Twin is the first multiple-birth word in file order. It uses the same GetString path as
        /// the rest.
        /// </summary>
        public static string Twin {
            get {
                return GetString("Twin");
            }
        }
        
        public static string Relationships_11MA {
            get {
                return GetString("Relationships_11MA");
            }
        }
        
        /// <summary>
        /// FileName and FileType are adjacent, and each returns its own lookup.
        /// </summary>
        public static string FileName {
            get {
                return GetString("FileName");
            }
        }
        
        public static string FileType {
            get {
                return GetString("FileType");
            }
        }
        
        /// <summary>
        /// The key strings differ even where the names are close: Dates_BirthAbbreviation and
        /// Dates_BornAbbreviation both start with "Dates_B" but are separate lookups.
        /// </summary>
        public static string Dates_BirthAbbreviation {
            get {
                return GetString("Dates_BirthAbbreviation");
            }
        }
        
        public static string Dates_BornAbbreviation {
            get {
                return GetString("Dates_BornAbbreviation");
            }
        }
        
        /// <summary>
        /// Control_FanChartNode and Control_AncestorsChartNode are the two Control_ keys ending in
        /// ChartNode.
        /// </summary>
        public static string Control_FanChartNode {
            get {
                return GetString("Control_FanChartNode");
            }
        }
        
        public static string Filters_Birthday {
            get {
                return GetString("Filters_Birthday");
            }
        }
        
        /// <summary>
        /// Dates_LivingAbbreviation and Filters_Alive are unrelated lookups despite close wording.
        /// </summary>
        public static string Dates_LivingAbbreviation {
            get {
                return GetString("Dates_LivingAbbreviation");
            }
        }
        
        public static string Filters_Alive {
            get {
                return GetString("Filters_Alive");
            }
        }
        
        /// <summary>
        /// Control_Histogram and Control_HistogramBar are separate keys, so one entry can change
        /// without touching the other.
        /// </summary>
        public static string Control_Histogram {
            get {
                return GetString("Control_Histogram");
            }
        }
        
        public static string Control_HistogramBar {
            get {
                return GetString("Control_HistogramBar");
            }
        }
        
        /// <summary>
        /// Starts the Sentence_ keys. OnDateWithoutDay here is paired with OnDateWithDay further
        /// down, and each is its own entry.
        /// </summary>
        public static string Sentence_OnDateWithoutDay {
            get {
                return GetString("Sentence_OnDateWithoutDay");
            }
        }
        
        /// <summary>
        /// Sentence_And, Dates_And and PersonDetails_And are three separate keys. Each can be
        /// edited without changing the other two.
        /// </summary>
        public static string Sentence_And {
            get {
                return GetString("Sentence_And");
            }
        }
        
        public static string Dates_And {
            get {
                return GetString("Dates_And");
            }
        }
        
        public static string PersonDetails_And {
            get {
                return GetString("PersonDetails_And");
            }
        }
        
        /// <summary>
        /// Sentence_OfThe and Sentence_Of are distinct keys. Callers choose between them by
        /// property, not by any logic in this class.
        /// </summary>
        public static string Sentence_OfThe {
            get {
                return GetString("Sentence_OfThe");
            }
        }
        
        public static string Sentence_Of {
            get {
                return GetString("Sentence_Of");
            }
        }
        
        /// <summary>
        /// Places_ResolvedGroup is a Places_ Group key. Reports_IncludeResolvedPlaces is a
        /// different key.
        /// </summary>
        public static string Places_ResolvedGroup {
            get {
                return GetString("Places_ResolvedGroup");
            }
        }
        
        public static string Control_Left {
            get {
                return GetString("Control_Left");
            }
        }
        
        /// <summary>
        /// Filters_GenerationsAway and Filters_MarriagesAway are the two Filters_ keys ending in
        /// Away.
        /// </summary>
        public static string Filters_GenerationsAway {
            get {
                return GetString("Filters_GenerationsAway");
            }
        }
        
        /// <summary>
        /// Sentence_Who has no Of or The suffix. It is a separate key from
        /// Sentence_WhoIsTheParentOfY.
        /// </summary>
        public static string Sentence_Who {
            get {
                return GetString("Sentence_Who");
            }
        }
        
        /// <summary>
        /// Kilobyte is unprefixed. It is looked up like every other key, with no formatting done
        /// here.
        /// </summary>
        public static string Kilobyte {
            get {
                return GetString("Kilobyte");
            }
        }
        
        public static string MultipleBirths {
            get {
                return GetString("MultipleBirths");
            }
        }
        
        public static string Quadruplet {
            get {
                return GetString("Quadruplet");
            }
        }
        
        /// <summary>
        /// Places_ContactsGroup is one of the Places_ Group keys, along with Person, Author,
        /// Resolved, Repository and Place.
        /// </summary>
        public static string Places_ContactsGroup {
            get {
                return GetString("Places_ContactsGroup");
            }
        }
        
        /// <summary>
        /// CopticCalendar is the only unprefixed key here that ends in Calendar.
        /// </summary>
        public static string CopticCalendar {
            get {
                return GetString("CopticCalendar");
            }
        }
        
        /// <summary>
        /// Gedcom_Time is one of the seven Gedcom_ keys.
        /// </summary>
        public static string Gedcom_Time {
            get {
                return GetString("Gedcom_Time");
            }
        }
        
        /// <summary>
        /// Printers_SheetsDown and Printers_SheetsAcross form a pair. Printers_Pages and
        /// Printers_Page are two more Printers_ keys.
        /// </summary>
        public static string Printers_SheetsDown {
            get {
                return GetString("Printers_SheetsDown");
            }
        }
        
        public static string Printers_SheetsAcross {
            get {
                return GetString("Printers_SheetsAcross");
            }
        }
        
        /// <summary>
        /// Filters_Sex sits among the Filters_ keys. Its literal is identical to its property name.
        /// </summary>
        public static string Filters_Sex {
            get {
                return GetString("Filters_Sex");
            }
        }
        
        /// <summary>
        /// Year and Month are unprefixed. They do not share entries with Statistics_Year or
        /// Statistics_Years.
        /// </summary>
        public static string Year {
            get {
                return GetString("Year");
            }
        }
        
        public static string Month {
            get {
                return GetString("Month");
            }
        }
        
        /// <summary>
        /// Dates_DeathAbbreviation and Dates_DiedAbbreviation are adjacent but separate.
        /// Dates_DeceasedAbbreviation follows a little later.
        /// </summary>
        public static string Dates_DeathAbbreviation {
            get {
                return GetString("Dates_DeathAbbreviation");
            }
        }
        
        public static string Dates_DiedAbbreviation {
            get {
                return GetString("Dates_DiedAbbreviation");
            }
        }
        
        public static string CE {
            get {
                return GetString("CE");
            }
        }
        
        /// <summary>
        /// Relationships_DaughterInLaw is the second in-law key in file order.
        /// </summary>
        public static string Relationships_DaughterInLaw {
            get {
                return GetString("Relationships_DaughterInLaw");
            }
        }
        
        public static string Dates_DeceasedAbbreviation {
            get {
                return GetString("Dates_DeceasedAbbreviation");
            }
        }
        
        /// <summary>
        /// Filters_Death and Reports_IncludeDeaths are separate keys that share a word.
        /// </summary>
        public static string Filters_Death {
            get {
                return GetString("Filters_Death");
            }
        }
        
        /// <summary>
        /// Relationships_01FA and Relationships_02FA are adjacent but belong to different families.
        /// Only the shared ending matches.
        /// </summary>
        public static string Relationships_01FA {
            get {
                return GetString("Relationships_01FA");
            }
        }
        
        public static string Relationships_02FA {
            get {
                return GetString("Relationships_02FA");
            }
        }
        
        public static string Statistics_HaplogroupM {
            get {
                return GetString("Statistics_HaplogroupM");
            }
        }
        
        /// <summary>
        /// Control_MultimediaEditor is unrelated to the keys that carry the Multimedia_ prefix.
        /// </summary>
        public static string Control_MultimediaEditor {
            get {
                return GetString("Control_MultimediaEditor");
            }
        }
        
        /// <summary>
        /// Gedcom_Uncertain is one of the seven Gedcom_ keys.
        /// </summary>
        public static string Gedcom_Uncertain {
            get {
                return GetString("Gedcom_Uncertain");
            }
        }
        
        /// <summary>
        /// Nonuplet continues the multiple-birth words. Like them, it is read with no argument.
        /// </summary>
        public static string Nonuplet {
            get {
                return GetString("Nonuplet");
            }
        }
        
        /// <summary>
        /// RelationshipCalculator_NotRelated is the only key with this prefix here.
        /// </summary>
        public static string RelationshipCalculator_NotRelated {
            get {
                return GetString("RelationshipCalculator_NotRelated");
            }
        }
        
        /// <summary>
        /// ExportPeopleDoNotInclude has no underscore. It is unrelated to the four ExportAs keys
        /// further down.
        /// </summary>
        public static string ExportPeopleDoNotInclude {
            get {
                return GetString("ExportPeopleDoNotInclude");
            }
        }
        
        /// <summary>
        /// Reports_DidNotHappen is one of the Reports_ keys, along with Loading and the six Include
        /// keys.
        /// </summary>
        public static string Reports_DidNotHappen {
            get {
                return GetString("Reports_DidNotHappen");
            }
        }
        
        public static string Gedcom_Number {
            get {
                return GetString("Gedcom_Number");
            }
        }
        
        /// <summary>
        /// Dates_DissolutionAbbreviation is one of the fourteen Abbreviation keys.
        /// </summary>
        public static string Dates_DissolutionAbbreviation {
            get {
                return GetString("Dates_DissolutionAbbreviation");
            }
        }
        
        /// <summary>
        /// Sentence_OnDateWithDay pairs with Sentence_OnDateWithoutDay. Each property gives the
        /// lookup for its own key.
        /// </summary>
        public static string Sentence_OnDateWithDay {
            get {
                return GetString("Sentence_OnDateWithDay");
            }
        }
        
        /// <summary>
        /// FileOperations_Original is the only key here with the FileOperations_ prefix.
        /// </summary>
        public static string FileOperations_Original {
            get {
                return GetString("FileOperations_Original");
            }
        }
        
        /// <summary>
        /// Control_Spinner_Increase has a second underscore, which the literal keeps.
        /// Control_Spinner_Decrease pairs with it further down.
        /// </summary>
        public static string Control_Spinner_Increase {
            get {
                return GetString("Control_Spinner_Increase");
            }
        }
        
        /// <summary>
        /// Control_NoteEditor is one of the eight Control_ Editor keys.
        /// </summary>
        public static string Control_NoteEditor {
            get {
                return GetString("Control_NoteEditor");
            }
        }
        
        /// <summary>
        /// Printers_Pages and Printers_Page differ only by the final s. A one-letter slip in either
        /// name selects the other entry or a key that does not exist.
        /// </summary>
        public static string Printers_Pages {
            get {
                return GetString("Printers_Pages");
            }
        }
        
        public static string Tasks_TitleGroup {
            get {
                return GetString("Tasks_TitleGroup");
            }
        }
        
        /// <summary>
        /// Filters_Surname differs from Filters_Names, and also from FindReplace_IncludeNames.
        /// </summary>
        public static string Filters_Surname {
            get {
                return GetString("Filters_Surname");
            }
        }
        
        public static string Quintuplet {
            get {
                return GetString("Quintuplet");
            }
        }
        
        /// <summary>
        /// Control_Overflow is a lone Control_ key, not part of the position set.
        /// </summary>
        public static string Control_Overflow {
            get {
                return GetString("Control_Overflow");
            }
        }
        
        public static string Tasks_PriorityGroup {
            get {
                return GetString("Tasks_PriorityGroup");
            }
        }
        
        public static string BC {
            get {
                return GetString("BC");
            }
        }
        
        public static string BCE {
            get {
                return GetString("BCE");
            }
        }
        
        /// <summary>
        /// Tasks_StartDateGroup is the fourth Tasks_ Group key.
        /// </summary>
        public static string Tasks_StartDateGroup {
            get {
                return GetString("Tasks_StartDateGroup");
            }
        }
        
        /// <summary>
        /// Filters_FileExtension, Extension and Dialogs_NotAValidExtension are three separate
        /// lookups that share the word Extension.
        /// </summary>
        public static string Filters_FileExtension {
            get {
                return GetString("Filters_FileExtension");
            }
        }
        
        public static string Extension {
            get {
                return GetString("Extension");
            }
        }
        
        /// <summary>
        /// Starts the 03 family: 03XD here, then 03MD, 03FD, 03MA, 03XA and 03FA, six in all.
        /// </summary>
        public static string Relationships_03XD {
            get {
                return GetString("Relationships_03XD");
            }
        }
        
        /// <summary>
        /// The 12 family begins here with 12MD. Its FD and XD members follow, and MA, FA and XA
        /// appear further down.
        /// </summary>
        public static string Relationships_12MD {
            get {
                return GetString("Relationships_12MD");
            }
        }
        
        public static string Relationships_03MD {
            get {
                return GetString("Relationships_03MD");
            }
        }
        
        public static string Relationships_03FD {
            get {
                return GetString("Relationships_03FD");
            }
        }
        
        public static string Relationships_12FD {
            get {
                return GetString("Relationships_12FD");
            }
        }
        
        public static string Relationships_12XD {
            get {
                return GetString("Relationships_12XD");
            }
        }
        
        /// <summary>
        /// The 13 family has six members: 13MD, 13FD and 13XD here, and 13MA, 13FA and 13XA later.
        /// They are interleaved with the 12 family.
        /// </summary>
        public static string Relationships_13MD {
            get {
                return GetString("Relationships_13MD");
            }
        }
        
        public static string Relationships_13FD {
            get {
                return GetString("Relationships_13FD");
            }
        }
        
        public static string Relationships_13XD {
            get {
                return GetString("Relationships_13XD");
            }
        }
        
        public static string Relationships_03MA {
            get {
                return GetString("Relationships_03MA");
            }
        }
        
        public static string Relationships_03XA {
            get {
                return GetString("Relationships_03XA");
            }
        }
        
        public static string Relationships_03FA {
            get {
                return GetString("Relationships_03FA");
            }
        }
        
        /// <summary>
        /// Control_AncestorsChartNode pairs with Control_FanChartNode as the two ChartNode keys.
        /// </summary>
        public static string Control_AncestorsChartNode {
            get {
                return GetString("Control_AncestorsChartNode");
            }
        }
        
        /// <summary>
        /// Cousin has no Relationships_ prefix, so it is separate from every coded relationship
        /// key.
        /// </summary>
        public static string Cousin {
            get {
                return GetString("Cousin");
            }
        }
        
        /// <summary>
        /// First of three Half keys: HalfBrother, HalfSibling and HalfSister.
        /// </summary>
        public static string Relationships_HalfBrother {
            get {
                return GetString("Relationships_HalfBrother");
            }
        }
        
        /// <summary>
        /// Starts the 20 family: 20XA, 20FD, 20MD, 20MA, 20FA and 20XD, six in all, with the Half
        /// keys interleaved.
        /// </summary>
        public static string Relationships_20XA {
            get {
                return GetString("Relationships_20XA");
            }
        }
        
        public static string Relationships_HalfSibling {
            get {
                return GetString("Relationships_HalfSibling");
            }
        }
        
        public static string Relationships_20FD {
            get {
                return GetString("Relationships_20FD");
            }
        }
        
        public static string Relationships_20MD {
            get {
                return GetString("Relationships_20MD");
            }
        }
        
        public static string Relationships_20MA {
            get {
                return GetString("Relationships_20MA");
            }
        }
        
        public static string Relationships_20FA {
            get {
                return GetString("Relationships_20FA");
            }
        }
        
        public static string Relationships_20XD {
            get {
                return GetString("Relationships_20XD");
            }
        }
        
        /// <summary>
        /// Printers_Page is the singular of the Printers_Pages pair.
        /// </summary>
        public static string Printers_Page {
            get {
                return GetString("Printers_Page");
            }
        }
        
        public static string Relationships_HalfSister {
            get {
                return GetString("Relationships_HalfSister");
            }
        }
        
        /// <summary>
        /// Filters_Marriage differs from Filters_MarriagesAway and from Dates_MarriageAbbreviation.
        /// </summary>
        public static string Filters_Marriage {
            get {
                return GetString("Filters_Marriage");
            }
        }
        
        /// <summary>
        /// Filters_Relationship is not one of the Relationships_ family keys. It has a different
        /// prefix.
        /// </summary>
        public static string Filters_Relationship {
            get {
                return GetString("Filters_Relationship");
            }
        }
        
        /// <summary>
        /// Citations_RepositoryGroup and Places_RepositoryGroup are side by side but look up
        /// different entries.
        /// </summary>
        public static string Citations_RepositoryGroup {
            get {
                return GetString("Citations_RepositoryGroup");
            }
        }
        
        public static string Places_RepositoryGroup {
            get {
                return GetString("Places_RepositoryGroup");
            }
        }
        
        /// <summary>
        /// Completes the 02 family with 02XA, and 02MA follows shortly. The 12 and 13 families' MA,
        /// FA and XA members sit between them.
        /// </summary>
        public static string Relationships_02XA {
            get {
                return GetString("Relationships_02XA");
            }
        }
        
        public static string Relationships_12MA {
            get {
                return GetString("Relationships_12MA");
            }
        }
        
        public static string Relationships_13MA {
            get {
                return GetString("Relationships_13MA");
            }
        }
        
        public static string Relationships_12FA {
            get {
                return GetString("Relationships_12FA");
            }
        }
        
        public static string Relationships_12XA {
            get {
                return GetString("Relationships_12XA");
            }
        }
        
        public static string Relationships_13FA {
            get {
                return GetString("Relationships_13FA");
            }
        }
        
        public static string Relationships_13XA {
            get {
                return GetString("Relationships_13XA");
            }
        }
        
        public static string Relationships_02MA {
            get {
                return GetString("Relationships_02MA");
            }
        }
        
        /// <summary>
        /// Completes the 10 family with 10FD and 10FA.
        /// </summary>
        public static string Relationships_10FD {
            get {
                return GetString("Relationships_10FD");
            }
        }
        
        public static string Relationships_10FA {
            get {
                return GetString("Relationships_10FA");
            }
        }
        
        /// <summary>
        /// Dates_DivorceAbbreviation and Dates_DivorceFiledAbbreviation share a prefix of the key
        /// string but are separate lookups.
        /// </summary>
        public static string Dates_DivorceAbbreviation {
            get {
                return GetString("Dates_DivorceAbbreviation");
            }
        }
        
        public static string Dates_DivorceFiledAbbreviation {
            get {
                return GetString("Dates_DivorceFiledAbbreviation");
            }
        }
        
        /// <summary>
        /// Septuplet is the sixth multiple-birth word in file order.
        /// </summary>
        public static string Septuplet {
            get {
                return GetString("Septuplet");
            }
        }
        
        /// <summary>
        /// Filters_Status and Tasks_StatusGroup are separate keys that share a word.
        /// </summary>
        public static string Filters_Status {
            get {
                return GetString("Filters_Status");
            }
        }
        
        /// <summary>
        /// Control_Spinner_Decrease completes the spinner pair.
        /// </summary>
        public static string Control_Spinner_Decrease {
            get {
                return GetString("Control_Spinner_Decrease");
            }
        }
        
        /// <summary>
        /// Gedcom_Enumeration is one of the seven Gedcom_ keys.
        /// </summary>
        public static string Gedcom_Enumeration {
            get {
                return GetString("Gedcom_Enumeration");
            }
        }
        
        /// <summary>
        /// Dates_EngagementAbbreviation is one of the fourteen Abbreviation keys.
        /// </summary>
        public static string Dates_EngagementAbbreviation {
            get {
                return GetString("Dates_EngagementAbbreviation");
            }
        }
        
        /// <summary>
        /// BrotherInLaw, SiblingInLaw and SisterInLaw are three adjacent in-law keys.
        /// </summary>
        public static string Relationships_BrotherInLaw {
            get {
                return GetString("Relationships_BrotherInLaw");
            }
        }
        
        public static string Relationships_SiblingInLaw {
            get {
                return GetString("Relationships_SiblingInLaw");
            }
        }
        
        public static string Relationships_SisterInLaw {
            get {
                return GetString("Relationships_SisterInLaw");
            }
        }
        
        /// <summary>
        /// Relationships_01MD and Relationships_11MD are adjacent but belong to the 01 and 11
        /// families.
        /// </summary>
        public static string Relationships_01MD {
            get {
                return GetString("Relationships_01MD");
            }
        }
        
        public static string Relationships_11MD {
            get {
                return GetString("Relationships_11MD");
            }
        }
        
        /// <summary>
        /// Sentence_IsAlsoThe is a separate key from Sentence_IsThe. The Also form also appears in
        /// Sentence_XIsAlsoTheParentOfY.
        /// </summary>
        public static string Sentence_IsAlsoThe {
            get {
                return GetString("Sentence_IsAlsoThe");
            }
        }
        
        public static string Relationships_11FA {
            get {
                return GetString("Relationships_11FA");
            }
        }
        
        public static string Relationships_11XA {
            get {
                return GetString("Relationships_11XA");
            }
        }
        
        /// <summary>
        /// Triplet is a multiple-birth word placed apart from the others.
        /// </summary>
        public static string Triplet {
            get {
                return GetString("Triplet");
            }
        }
        
        /// <summary>
        /// First of four StoryViewer_ keys: HasStory, Name, InsertLink and EnableSpellCheck.
        /// </summary>
        public static string StoryViewer_HasStory {
            get {
                return GetString("StoryViewer_HasStory");
            }
        }
        
        public static string Relationships_01XA {
            get {
                return GetString("Relationships_01XA");
            }
        }
        
        public static string Relationships_01MA {
            get {
                return GetString("Relationships_01MA");
            }
        }
        
        /// <summary>
        /// ParentInLaw and FatherInLaw complete the seven in-law keys, with MotherInLaw at the top
        /// of the class.
        /// </summary>
        public static string Relationships_ParentInLaw {
            get {
                return GetString("Relationships_ParentInLaw");
            }
        }
        
        public static string Relationships_FatherInLaw {
            get {
                return GetString("Relationships_FatherInLaw");
            }
        }
        
        public static string Filters_Occupation {
            get {
                return GetString("Filters_Occupation");
            }
        }
        
        /// <summary>
        /// Relationships_01XD is the sixth member of the 01 family.
        /// </summary>
        public static string Relationships_01XD {
            get {
                return GetString("Relationships_01XD");
            }
        }
        
        /// <summary>
        /// Filters_Names and StoryViewer_Name are separate keys.
        /// </summary>
        public static string Filters_Names {
            get {
                return GetString("Filters_Names");
            }
        }
        
        public static string StoryViewer_Name {
            get {
                return GetString("StoryViewer_Name");
            }
        }
        
        public static string Control_NameEditor {
            get {
                return GetString("Control_NameEditor");
            }
        }
        
        /// <summary>
        /// Dates_MarriageAbbreviation is the last of the fourteen Abbreviation keys in file order.
        /// </summary>
        public static string Dates_MarriageAbbreviation {
            get {
                return GetString("Dates_MarriageAbbreviation");
            }
        }
        
        public static string Filters_MarriagesAway {
            get {
                return GetString("Filters_MarriagesAway");
            }
        }
        
        /// <summary>
        /// Control_FaceRectangle is a lone Control_ key.
        /// </summary>
        public static string Control_FaceRectangle {
            get {
                return GetString("Control_FaceRectangle");
            }
        }
        
        /// <summary>
        /// Gedcom_Value is the last of the Gedcom_ keys in file order.
        /// </summary>
        public static string Gedcom_Value {
            get {
                return GetString("Gedcom_Value");
            }
        }
        
        public static string Filters_Place {
            get {
                return GetString("Filters_Place");
            }
        }
        
        public static string Places_PlaceGroup {
            get {
                return GetString("Places_PlaceGroup");
            }
        }
        
        /// <summary>
        /// Control_PlaceEditor is separate from Places_PlaceGroup and Filters_Place.
        /// </summary>
        public static string Control_PlaceEditor {
            get {
                return GetString("Control_PlaceEditor");
            }
        }
        
        /// <summary>
        /// Control_Drag sits just before the Top position keys but is not one of them.
        /// </summary>
        public static string Control_Drag {
            get {
                return GetString("Control_Drag");
            }
        }
        
        public static string Control_Top {
            get {
                return GetString("Control_Top");
            }
        }
        
        public static string Control_TopRight {
            get {
                return GetString("Control_TopRight");
            }
        }
        
        public static string Control_TopLeft {
            get {
                return GetString("Control_TopLeft");
            }
        }
        
        /// <summary>
        /// Sentence_IsThe is the base key next to Sentence_IsAlsoThe.
        /// </summary>
        public static string Sentence_IsThe {
            get {
                return GetString("Sentence_IsThe");
            }
        }
        
        /// <summary>
        /// Merge_IsMatchedWithExistingItem is the only Merge_ key here.
        /// </summary>
        public static string Merge_IsMatchedWithExistingItem {
            get {
                return GetString("Merge_IsMatchedWithExistingItem");
            }
        }
        
        /// <summary>
        /// Starts the families whose code mixes a digit and N: 2N, 3N, 4N, 5N, N0 to N4, NN, 0N and
        /// 1N, each with six members. The order of the two characters matters, so 3N and N3 are
        /// separate families and swapping them selects other entries.
        /// </summary>
        public static string Relationships_3NFA {
            get {
                return GetString("Relationships_3NFA");
            }
        }
        
        /// <summary>
        /// Relationships_N3XA belongs to the N3 family, not the 3N family whose member comes just
        /// before it.
        /// </summary>
        public static string Relationships_N3XA {
            get {
                return GetString("Relationships_N3XA");
            }
        }
        
        /// <summary>
        /// The 4N family has 4NFD here and 4NMA, 4NMD, 4NXD, 4NFA and 4NXA further down.
        /// </summary>
        public static string Relationships_4NFD {
            get {
                return GetString("Relationships_4NFD");
            }
        }
        
        /// <summary>
        /// The 5N family has 5NFA here and 5NXA, 5NXD, 5NMA, 5NFD and 5NMD later.
        /// </summary>
        public static string Relationships_5NFA {
            get {
                return GetString("Relationships_5NFA");
            }
        }
        
        public static string Relationships_4NMA {
            get {
                return GetString("Relationships_4NMA");
            }
        }
        
        /// <summary>
        /// The N4 family has N4MD, N4XA, N4FD, N4XD, N4MA and N4FA, spread through this block.
        /// </summary>
        public static string Relationships_N4MD {
            get {
                return GetString("Relationships_N4MD");
            }
        }
        
        public static string Relationships_N3MA {
            get {
                return GetString("Relationships_N3MA");
            }
        }
        
        public static string Relationships_N4XA {
            get {
                return GetString("Relationships_N4XA");
            }
        }
        
        public static string Relationships_4NMD {
            get {
                return GetString("Relationships_4NMD");
            }
        }
        
        /// <summary>
        /// The 2N family has 2NXA here and 2NMA, 2NXD, 2NMD, 2NFA and 2NFD later.
        /// </summary>
        public static string Relationships_2NXA {
            get {
                return GetString("Relationships_2NXA");
            }
        }
        
        public static string Relationships_5NXA {
            get {
                return GetString("Relationships_5NXA");
            }
        }
        
        public static string Relationships_5NXD {
            get {
                return GetString("Relationships_5NXD");
            }
        }
        
        public static string Relationships_N3XD {
            get {
                return GetString("Relationships_N3XD");
            }
        }
        
        public static string Relationships_3NFD {
            get {
                return GetString("Relationships_3NFD");
            }
        }
        
        public static string Relationships_N4FD {
            get {
                return GetString("Relationships_N4FD");
            }
        }
        
        public static string Relationships_4NXD {
            get {
                return GetString("Relationships_4NXD");
            }
        }
        
        /// <summary>
        /// The N1 family has N1FD, N1FA, N1MD, N1XD, N1XA and N1MA.
        /// </summary>
        public static string Relationships_N1FD {
            get {
                return GetString("Relationships_N1FD");
            }
        }
        
        public static string Relationships_N3MD {
            get {
                return GetString("Relationships_N3MD");
            }
        }
        
        public static string Relationships_2NMA {
            get {
                return GetString("Relationships_2NMA");
            }
        }
        
        public static string Relationships_3NMD {
            get {
                return GetString("Relationships_3NMD");
            }
        }
        
        public static string Relationships_5NMA {
            get {
                return GetString("Relationships_5NMA");
            }
        }
        
        /// <summary>
        /// The N2 family has N2XD, N2FD, N2MA, N2FA, N2XA and N2MD.
        /// </summary>
        public static string Relationships_N2XD {
            get {
                return GetString("Relationships_N2XD");
            }
        }
        
        public static string Relationships_N1FA {
            get {
                return GetString("Relationships_N1FA");
            }
        }
        
        public static string Relationships_2NXD {
            get {
                return GetString("Relationships_2NXD");
            }
        }
        
        public static string Relationships_N3FD {
            get {
                return GetString("Relationships_N3FD");
            }
        }
        
        public static string Relationships_N2FD {
            get {
                return GetString("Relationships_N2FD");
            }
        }
        
        public static string Relationships_N2MA {
            get {
                return GetString("Relationships_N2MA");
            }
        }
        
        public static string Relationships_N3FA {
            get {
                return GetString("Relationships_N3FA");
            }
        }
        
        public static string Relationships_N1MD {
            get {
                return GetString("Relationships_N1MD");
            }
        }
        
        public static string Relationships_N2FA {
            get {
                return GetString("Relationships_N2FA");
            }
        }
        
        public static string Relationships_4NFA {
            get {
                return GetString("Relationships_4NFA");
            }
        }
        
        public static string Relationships_2NMD {
            get {
                return GetString("Relationships_2NMD");
            }
        }
        
        public static string Relationships_5NFD {
            get {
                return GetString("Relationships_5NFD");
            }
        }
        
        public static string Relationships_N2XA {
            get {
                return GetString("Relationships_N2XA");
            }
        }
        
        public static string Relationships_N1XD {
            get {
                return GetString("Relationships_N1XD");
            }
        }
        
        public static string Relationships_2NFA {
            get {
                return GetString("Relationships_2NFA");
            }
        }
        
        public static string Relationships_N1XA {
            get {
                return GetString("Relationships_N1XA");
            }
        }
        
        /// <summary>
        /// Relationships_3NXD and Relationships_N4XD nearby belong to different families. Check
        /// both characters of the code when editing.
        /// </summary>
        public static string Relationships_3NXD {
            get {
                return GetString("Relationships_3NXD");
            }
        }
        
        public static string Relationships_N4XD {
            get {
                return GetString("Relationships_N4XD");
            }
        }
        
        public static string Relationships_N4MA {
            get {
                return GetString("Relationships_N4MA");
            }
        }
        
        public static string Relationships_2NFD {
            get {
                return GetString("Relationships_2NFD");
            }
        }
        
        public static string Relationships_4NXA {
            get {
                return GetString("Relationships_4NXA");
            }
        }
        
        public static string Relationships_5NMD {
            get {
                return GetString("Relationships_5NMD");
            }
        }
        
        public static string Relationships_N1MA {
            get {
                return GetString("Relationships_N1MA");
            }
        }
        
        public static string Relationships_3NXA {
            get {
                return GetString("Relationships_3NXA");
            }
        }
        
        public static string Relationships_N4FA {
            get {
                return GetString("Relationships_N4FA");
            }
        }
        
        public static string Relationships_3NMA {
            get {
                return GetString("Relationships_3NMA");
            }
        }
        
        public static string Relationships_N2MD {
            get {
                return GetString("Relationships_N2MD");
            }
        }
        
        /// <summary>
        /// Starts the Statistics_ keys: AgeDifferenceOfX, Year, Years and AgedXYears. The getter
        /// returns the looked-up text as it is and applies no formatting arguments.
        /// </summary>
        public static string Statistics_AgeDifferenceOfX {
            get {
                return GetString("Statistics_AgeDifferenceOfX");
            }
        }
        
        public static string Statistics_Year {
            get {
                return GetString("Statistics_Year");
            }
        }
        
        /// <summary>
        /// Statistics_Year and Statistics_Years are separate keys. The caller picks one; nothing
        /// here chooses by count.
        /// </summary>
        public static string Statistics_Years {
            get {
                return GetString("Statistics_Years");
            }
        }
        
        public static string Statistics_AgedXYears {
            get {
                return GetString("Statistics_AgedXYears");
            }
        }
        
        /// <summary>
        /// Dialogs_NotAValidExtension is one of the Dialogs_ keys, along with
        /// EnableAutoUpdateCheck, EnableMapsAndGeocoding, ErrorLoadingPrinterProperties and
        /// IncludeAScreenshot.
        /// </summary>
        public static string Dialogs_NotAValidExtension {
            get {
                return GetString("Dialogs_NotAValidExtension");
            }
        }
        
        /// <summary>
        /// Starts the N0 family: N0FA, N0XA, N0MD, N0FD, N0XD and N0MA.
        /// </summary>
        public static string Relationships_N0FA {
            get {
                return GetString("Relationships_N0FA");
            }
        }
        
        public static string Relationships_N0XA {
            get {
                return GetString("Relationships_N0XA");
            }
        }
        
        public static string Relationships_N0MD {
            get {
                return GetString("Relationships_N0MD");
            }
        }
        
        public static string Relationships_N0FD {
            get {
                return GetString("Relationships_N0FD");
            }
        }
        
        public static string Relationships_N0XD {
            get {
                return GetString("Relationships_N0XD");
            }
        }
        
        public static string Relationships_N0MA {
            get {
                return GetString("Relationships_N0MA");
            }
        }
        
        /// <summary>
        /// The NN family has no digit in its code. It has six members: NNMD, NNXA, NNMA, NNFA, NNFD
        /// and NNXD.
        /// </summary>
        public static string Relationships_NNMD {
            get {
                return GetString("Relationships_NNMD");
            }
        }
        
        public static string Relationships_NNXA {
            get {
                return GetString("Relationships_NNXA");
            }
        }
        
        public static string Relationships_NNMA {
            get {
                return GetString("Relationships_NNMA");
            }
        }
        
        public static string Relationships_NNFA {
            get {
                return GetString("Relationships_NNFA");
            }
        }
        
        public static string Relationships_NNFD {
            get {
                return GetString("Relationships_NNFD");
            }
        }
        
        public static string Relationships_NNXD {
            get {
                return GetString("Relationships_NNXD");
            }
        }
        
        /// <summary>
        /// Sentence_XIsAlsoTheParentOfY, Sentence_WhoIsTheParentOfY and Sentence_XIsTheParentOfY
        /// are three separate keys. Any placeholders in the text are left for the caller, since
        /// this getter substitutes nothing.
        /// </summary>
        public static string Sentence_XIsAlsoTheParentOfY {
            get {
                return GetString("Sentence_XIsAlsoTheParentOfY");
            }
        }
        
        public static string Sentence_WhoIsTheParentOfY {
            get {
                return GetString("Sentence_WhoIsTheParentOfY");
            }
        }
        
        public static string Sentence_XIsTheParentOfY {
            get {
                return GetString("Sentence_XIsTheParentOfY");
            }
        }
        
        /// <summary>
        /// Sentence_XIsTheYOfTheZ is returned as stored, with no arguments applied here.
        /// </summary>
        public static string Sentence_XIsTheYOfTheZ {
            get {
                return GetString("Sentence_XIsTheYOfTheZ");
            }
        }
        
        /// <summary>
        /// Sentence_RelationshipText is a lone Sentence_ key with no pair.
        /// </summary>
        public static string Sentence_RelationshipText {
            get {
                return GetString("Sentence_RelationshipText");
            }
        }
        
        /// <summary>
        /// Starts the 0N and 1N families, interleaved. 0N has XD, MD, FD, XA, MA and FA; 1N has MD,
        /// FD, XD, MA, FA and XA.
        /// </summary>
        public static string Relationships_0NXD {
            get {
                return GetString("Relationships_0NXD");
            }
        }
        
        public static string Relationships_1NMD {
            get {
                return GetString("Relationships_1NMD");
            }
        }
        
        public static string Relationships_0NMD {
            get {
                return GetString("Relationships_0NMD");
            }
        }
        
        public static string Relationships_1NFD {
            get {
                return GetString("Relationships_1NFD");
            }
        }
        
        public static string Relationships_0NFD {
            get {
                return GetString("Relationships_0NFD");
            }
        }
        
        public static string Relationships_1NXD {
            get {
                return GetString("Relationships_1NXD");
            }
        }
        
        public static string Relationships_0NXA {
            get {
                return GetString("Relationships_0NXA");
            }
        }
        
        public static string Relationships_0NMA {
            get {
                return GetString("Relationships_0NMA");
            }
        }
        
        public static string Relationships_0NFA {
            get {
                return GetString("Relationships_0NFA");
            }
        }
        
        public static string Relationships_1NMA {
            get {
                return GetString("Relationships_1NMA");
            }
        }
        
        public static string Relationships_1NFA {
            get {
                return GetString("Relationships_1NFA");
            }
        }
        
        public static string Relationships_1NXA {
            get {
                return GetString("Relationships_1NXA");
            }
        }
        
        /// <summary>
        /// Printing_Copyright uses the Printing_ prefix, not Printers_, so it is a separate area of
        /// keys.
        /// </summary>
        public static string Printing_Copyright {
            get {
                return GetString("Printing_Copyright");
            }
        }
        
        /// <summary>
        /// DateDescriptorTo has no underscore and no Dates_ prefix.
        /// </summary>
        public static string DateDescriptorTo {
            get {
                return GetString("DateDescriptorTo");
            }
        }
        
        /// <summary>
        /// Scroll_Top is the only Scroll_ key and is separate from Control_Top.
        /// </summary>
        public static string Scroll_Top {
            get {
                return GetString("Scroll_Top");
            }
        }
        
        /// <summary>
        /// Dialogs_EnableAutoUpdateCheck and Options_CheckForUpdates are separate keys with close
        /// meanings.
        /// </summary>
        public static string Dialogs_EnableAutoUpdateCheck {
            get {
                return GetString("Dialogs_EnableAutoUpdateCheck");
            }
        }
        
        public static string Options_CheckForUpdates {
            get {
                return GetString("Options_CheckForUpdates");
            }
        }
        
        /// <summary>
        /// Options_EnablePlaceAutocomplete is one of three Options_ keys, with CheckForUpdates and
        /// EnableMapping.
        /// </summary>
        public static string Options_EnablePlaceAutocomplete {
            get {
                return GetString("Options_EnablePlaceAutocomplete");
            }
        }
        
        /// <summary>
        /// Multimedia_EnableDocumentPreview and Multimedia_Loading are the two Multimedia_ keys.
        /// </summary>
        public static string Multimedia_EnableDocumentPreview {
            get {
                return GetString("Multimedia_EnableDocumentPreview");
            }
        }
        
        public static string StoryViewer_EnableSpellCheck {
            get {
                return GetString("StoryViewer_EnableSpellCheck");
            }
        }
        
        /// <summary>
        /// Options_EnableMapping and Dialogs_EnableMapsAndGeocoding are adjacent but separate
        /// lookups.
        /// </summary>
        public static string Options_EnableMapping {
            get {
                return GetString("Options_EnableMapping");
            }
        }
        
        public static string Dialogs_EnableMapsAndGeocoding {
            get {
                return GetString("Dialogs_EnableMapsAndGeocoding");
            }
        }
        
        /// <summary>
        /// AudioVideoPlayer_Unmute is the only AudioVideoPlayer_ key here.
        /// </summary>
        public static string AudioVideoPlayer_Unmute {
            get {
                return GetString("AudioVideoPlayer_Unmute");
            }
        }
        
        /// <summary>
        /// LoadingStatus, Reports_Loading and Multimedia_Loading are three separate keys, so
        /// loading text can differ by area.
        /// </summary>
        public static string LoadingStatus {
            get {
                return GetString("LoadingStatus");
            }
        }
        
        public static string Reports_Loading {
            get {
                return GetString("Reports_Loading");
            }
        }
        
        public static string Multimedia_Loading {
            get {
                return GetString("Multimedia_Loading");
            }
        }
        
        /// <summary>
        /// Dialogs_ErrorLoadingPrinterProperties is unrelated to the Printers_ keys despite the
        /// shared word.
        /// </summary>
        public static string Dialogs_ErrorLoadingPrinterProperties {
            get {
                return GetString("Dialogs_ErrorLoadingPrinterProperties");
            }
        }
        
        /// <summary>
        /// Menu_Paste is the only Menu_ key here.
        /// </summary>
        public static string Menu_Paste {
            get {
                return GetString("Menu_Paste");
            }
        }
        
        /// <summary>
        /// Proven is an unprefixed single word, read like the others.
        /// </summary>
        public static string Proven {
            get {
                return GetString("Proven");
            }
        }
        
        public static string StoryViewer_InsertLink {
            get {
                return GetString("StoryViewer_InsertLink");
            }
        }
        
        /// <summary>
        /// Dialogs_IncludeAScreenshot is not part of the FindReplace_ or Reports_ Include sets.
        /// </summary>
        public static string Dialogs_IncludeAScreenshot {
            get {
                return GetString("Dialogs_IncludeAScreenshot");
            }
        }
        
        /// <summary>
        /// Starts the fourteen FindReplace_Include keys: Addresses, Authors, Biology, Citations,
        /// Facts, Multimedia, Notes, Relationships, Repositories, Tasks, Names, Sources,
        /// FamilyProperties and Tags. They are interleaved with other keys.
        /// </summary>
        public static string FindReplace_IncludeAddresses {
            get {
                return GetString("FindReplace_IncludeAddresses");
            }
        }
        
        public static string FindReplace_IncludeAuthors {
            get {
                return GetString("FindReplace_IncludeAuthors");
            }
        }
        
        public static string FindReplace_IncludeBiology {
            get {
                return GetString("FindReplace_IncludeBiology");
            }
        }
        
        public static string FindReplace_IncludeCitations {
            get {
                return GetString("FindReplace_IncludeCitations");
            }
        }
        
        public static string FindReplace_IncludeFacts {
            get {
                return GetString("FindReplace_IncludeFacts");
            }
        }
        
        /// <summary>
        /// First of six Reports_Include keys: Birthdays, ResolvedPlaces, Deaths, Deceased,
        /// UnresolvedPlaces and Marriages.
        /// </summary>
        public static string Reports_IncludeBirthdays {
            get {
                return GetString("Reports_IncludeBirthdays");
            }
        }
        
        public static string Reports_IncludeResolvedPlaces {
            get {
                return GetString("Reports_IncludeResolvedPlaces");
            }
        }
        
        /// <summary>
        /// First of four ExportAs keys: PlainText, FormattedText, PlaceHolders and Files. They have
        /// no area prefix.
        /// </summary>
        public static string ExportAsPlainText {
            get {
                return GetString("ExportAsPlainText");
            }
        }
        
        public static string ExportAsFormattedText {
            get {
                return GetString("ExportAsFormattedText");
            }
        }
        
        public static string ExportAsPlaceHolders {
            get {
                return GetString("ExportAsPlaceHolders");
            }
        }
        
        public static string Reports_IncludeDeaths {
            get {
                return GetString("Reports_IncludeDeaths");
            }
        }
        
        public static string Reports_IncludeDeceased {
            get {
                return GetString("Reports_IncludeDeceased");
            }
        }
        
        public static string FindReplace_IncludeMultimedia {
            get {
                return GetString("FindReplace_IncludeMultimedia");
            }
        }
        
        /// <summary>
        /// Reports_IncludeUnresolvedPlaces pairs with Reports_IncludeResolvedPlaces as two separate
        /// keys.
        /// </summary>
        public static string Reports_IncludeUnresolvedPlaces {
            get {
                return GetString("Reports_IncludeUnresolvedPlaces");
            }
        }
        
        public static string FindReplace_IncludeNotes {
            get {
                return GetString("FindReplace_IncludeNotes");
            }
        }
        
        public static string Reports_IncludeMarriages {
            get {
                return GetString("Reports_IncludeMarriages");
            }
        }
        
        public static string FindReplace_IncludeRelationships {
            get {
                return GetString("FindReplace_IncludeRelationships");
            }
        }
        
        public static string FindReplace_IncludeRepositories {
            get {
                return GetString("FindReplace_IncludeRepositories");
            }
        }
        
        public static string FindReplace_IncludeTasks {
            get {
                return GetString("FindReplace_IncludeTasks");
            }
        }
        
        public static string FindReplace_IncludeNames {
            get {
                return GetString("FindReplace_IncludeNames");
            }
        }
        
        public static string ExportAsFiles {
            get {
                return GetString("ExportAsFiles");
            }
        }
        
        public static string FindReplace_IncludeSources {
            get {
                return GetString("FindReplace_IncludeSources");
            }
        }
        
        /// <summary>
        /// FindReplace_IncludeFamilyProperties is the only multi-word item in the
        /// FindReplace_Include set.
        /// </summary>
        public static string FindReplace_IncludeFamilyProperties {
            get {
                return GetString("FindReplace_IncludeFamilyProperties");
            }
        }
        
        public static string FindReplace_IncludeTags {
            get {
                return GetString("FindReplace_IncludeTags");
            }
        }
        
        /// <summary>
        /// ParentFoster is the last property and follows the same pattern: a read-only static
        /// getter passing its own name to GetString. It is unprefixed, so it is separate from the
        /// Relationships_ in-law keys.
        /// </summary>
        public static string ParentFoster {
            get {
                return GetString("ParentFoster");
            }
        }
    }
}
