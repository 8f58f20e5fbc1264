namespace Telvozo.MyFamilyTree.Properties {
    
    
    /// <summary>
    ///   The user settings of the program, kept per user by the settings provider and read
    ///   through Default.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("80")]
        public int Ages_LifeExpectancy {
            get {
                return ((int)(this["Ages_LifeExpectancy"]));
            }
            set {
                this["Ages_LifeExpectancy"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("110")]
        public int Ages_MaxLivingAge {
            get {
                return ((int)(this["Ages_MaxLivingAge"]));
            }
            set {
                this["Ages_MaxLivingAge"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int AppThemeIndex {
            get {
                return ((int)(this["AppThemeIndex"]));
            }
            set {
                this["AppThemeIndex"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        public global::System.Windows.Media.FontFamily ApplicationFont {
            get {
                return ((global::System.Windows.Media.FontFamily)(this["ApplicationFont"]));
            }
            set {
                this["ApplicationFont"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ApplicationUpdateAvailable {
            get {
                return ((bool)(this["ApplicationUpdateAvailable"]));
            }
            set {
                this["ApplicationUpdateAvailable"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ApplyColorFilter {
            get {
                return ((bool)(this["ApplyColorFilter"]));
            }
            set {
                this["ApplyColorFilter"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool CSV_HideLivingPeople {
            get {
                return ((bool)(this["CSV_HideLivingPeople"]));
            }
            set {
                this["CSV_HideLivingPeople"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool CSV_HidePrivateInformation {
            get {
                return ((bool)(this["CSV_HidePrivateInformation"]));
            }
            set {
                this["CSV_HidePrivateInformation"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Chart_AlwaysShowDateDescriptions {
            get {
                return ((bool)(this["Chart_AlwaysShowDateDescriptions"]));
            }
            set {
                this["Chart_AlwaysShowDateDescriptions"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("4")]
        public int Chart_AncestorsGenerations {
            get {
                return ((int)(this["Chart_AncestorsGenerations"]));
            }
            set {
                this["Chart_AncestorsGenerations"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Chart_AncestorsShowChildren {
            get {
                return ((bool)(this["Chart_AncestorsShowChildren"]));
            }
            set {
                this["Chart_AncestorsShowChildren"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Chart_AncestorsShowSpouses {
            get {
                return ((bool)(this["Chart_AncestorsShowSpouses"]));
            }
            set {
                this["Chart_AncestorsShowSpouses"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public double Chart_ConnectorThickness {
            get {
                return ((double)(this["Chart_ConnectorThickness"]));
            }
            set {
                this["Chart_ConnectorThickness"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Chart_DisplayAges {
            get {
                return ((bool)(this["Chart_DisplayAges"]));
            }
            set {
                this["Chart_DisplayAges"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Chart_DisplayAuntsUncles {
            get {
                return ((bool)(this["Chart_DisplayAuntsUncles"]));
            }
            set {
                this["Chart_DisplayAuntsUncles"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Chart_DisplayBirthDeathDates {
            get {
                return ((bool)(this["Chart_DisplayBirthDeathDates"]));
            }
            set {
                this["Chart_DisplayBirthDeathDates"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Chart_DisplayBloodlines {
            get {
                return ((bool)(this["Chart_DisplayBloodlines"]));
            }
            set {
                this["Chart_DisplayBloodlines"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Chart_DisplayContactDetails {
            get {
                return ((bool)(this["Chart_DisplayContactDetails"]));
            }
            set {
                this["Chart_DisplayContactDetails"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Chart_DisplayCurrentSpouse {
            get {
                return ((bool)(this["Chart_DisplayCurrentSpouse"]));
            }
            set {
                this["Chart_DisplayCurrentSpouse"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Chart_DisplayDates {
            get {
                return ((bool)(this["Chart_DisplayDates"]));
            }
            set {
                this["Chart_DisplayDates"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Chart_DisplayFiltered {
            get {
                return ((bool)(this["Chart_DisplayFiltered"]));
            }
            set {
                this["Chart_DisplayFiltered"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Chart_DisplayGenders {
            get {
                return ((bool)(this["Chart_DisplayGenders"]));
            }
            set {
                this["Chart_DisplayGenders"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Chart_DisplayGenerationsAncestors {
            get {
                return ((bool)(this["Chart_DisplayGenerationsAncestors"]));
            }
            set {
                this["Chart_DisplayGenerationsAncestors"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Chart_DisplayHalfSiblings {
            get {
                return ((bool)(this["Chart_DisplayHalfSiblings"]));
            }
            set {
                this["Chart_DisplayHalfSiblings"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Chart_DisplayIcons {
            get {
                return ((bool)(this["Chart_DisplayIcons"]));
            }
            set {
                this["Chart_DisplayIcons"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Chart_DisplayInLaws {
            get {
                return ((bool)(this["Chart_DisplayInLaws"]));
            }
            set {
                this["Chart_DisplayInLaws"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Chart_DisplayMarriageDates {
            get {
                return ((bool)(this["Chart_DisplayMarriageDates"]));
            }
            set {
                this["Chart_DisplayMarriageDates"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Chart_DisplayMultipleBirths {
            get {
                return ((bool)(this["Chart_DisplayMultipleBirths"]));
            }
            set {
                this["Chart_DisplayMultipleBirths"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Chart_DisplayNonBiologicals {
            get {
                return ((bool)(this["Chart_DisplayNonBiologicals"]));
            }
            set {
                this["Chart_DisplayNonBiologicals"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Chart_DisplayNote {
            get {
                return ((bool)(this["Chart_DisplayNote"]));
            }
            set {
                this["Chart_DisplayNote"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Chart_DisplayOccupations {
            get {
                return ((bool)(this["Chart_DisplayOccupations"]));
            }
            set {
                this["Chart_DisplayOccupations"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Chart_DisplayOutline {
            get {
                return ((bool)(this["Chart_DisplayOutline"]));
            }
            set {
                this["Chart_DisplayOutline"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Chart_DisplayPhotos {
            get {
                return ((bool)(this["Chart_DisplayPhotos"]));
            }
            set {
                this["Chart_DisplayPhotos"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Chart_DisplayPlacesWithDates {
            get {
                return ((bool)(this["Chart_DisplayPlacesWithDates"]));
            }
            set {
                this["Chart_DisplayPlacesWithDates"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Chart_DisplayPreviousSpouses {
            get {
                return ((bool)(this["Chart_DisplayPreviousSpouses"]));
            }
            set {
                this["Chart_DisplayPreviousSpouses"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Chart_DisplayRelationship {
            get {
                return ((bool)(this["Chart_DisplayRelationship"]));
            }
            set {
                this["Chart_DisplayRelationship"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Chart_DisplayRelationshipDates {
            get {
                return ((bool)(this["Chart_DisplayRelationshipDates"]));
            }
            set {
                this["Chart_DisplayRelationshipDates"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Chart_DisplaySexes {
            get {
                return ((bool)(this["Chart_DisplaySexes"]));
            }
            set {
                this["Chart_DisplaySexes"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Chart_DisplaySiblings {
            get {
                return ((bool)(this["Chart_DisplaySiblings"]));
            }
            set {
                this["Chart_DisplaySiblings"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Chart_DisplaySimpleTreeLines {
            get {
                return ((bool)(this["Chart_DisplaySimpleTreeLines"]));
            }
            set {
                this["Chart_DisplaySimpleTreeLines"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Chart_DisplaySpouseAncestors {
            get {
                return ((bool)(this["Chart_DisplaySpouseAncestors"]));
            }
            set {
                this["Chart_DisplaySpouseAncestors"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("6")]
        public int Chart_FanGenerations {
            get {
                return ((int)(this["Chart_FanGenerations"]));
            }
            set {
                this["Chart_FanGenerations"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Chart_FanShowChildren {
            get {
                return ((bool)(this["Chart_FanShowChildren"]));
            }
            set {
                this["Chart_FanShowChildren"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Chart_FanShowSpouses {
            get {
                return ((bool)(this["Chart_FanShowSpouses"]));
            }
            set {
                this["Chart_FanShowSpouses"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        public global::System.Windows.Media.FontFamily Chart_FontFamily {
            get {
                return ((global::System.Windows.Media.FontFamily)(this["Chart_FontFamily"]));
            }
            set {
                this["Chart_FontFamily"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("12")]
        public double Chart_FontSize {
            get {
                return ((double)(this["Chart_FontSize"]));
            }
            set {
                this["Chart_FontSize"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("20")]
        public int Chart_MaxChildren {
            get {
                return ((int)(this["Chart_MaxChildren"]));
            }
            set {
                this["Chart_MaxChildren"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("20")]
        public int Chart_MaxSiblings {
            get {
                return ((int)(this["Chart_MaxSiblings"]));
            }
            set {
                this["Chart_MaxSiblings"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("5")]
        public int Chart_MaxSpouses {
            get {
                return ((int)(this["Chart_MaxSpouses"]));
            }
            set {
                this["Chart_MaxSpouses"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Chart_ReverseSexes {
            get {
                return ((bool)(this["Chart_ReverseSexes"]));
            }
            set {
                this["Chart_ReverseSexes"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Chart_ShowChildren {
            get {
                return ((bool)(this["Chart_ShowChildren"]));
            }
            set {
                this["Chart_ShowChildren"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Chart_ShowColorsOnly {
            get {
                return ((bool)(this["Chart_ShowColorsOnly"]));
            }
            set {
                this["Chart_ShowColorsOnly"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Chart_ShowFullDate {
            get {
                return ((bool)(this["Chart_ShowFullDate"]));
            }
            set {
                this["Chart_ShowFullDate"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Chart_ShowSpouses {
            get {
                return ((bool)(this["Chart_ShowSpouses"]));
            }
            set {
                this["Chart_ShowSpouses"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Chart_ShowSubTextInDifferentStyle {
            get {
                return ((bool)(this["Chart_ShowSubTextInDifferentStyle"]));
            }
            set {
                this["Chart_ShowSubTextInDifferentStyle"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public float ColorBrightness {
            get {
                return ((float)(this["ColorBrightness"]));
            }
            set {
                this["ColorBrightness"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public float ColorHue {
            get {
                return ((float)(this["ColorHue"]));
            }
            set {
                this["ColorHue"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public float ColorSaturation {
            get {
                return ((float)(this["ColorSaturation"]));
            }
            set {
                this["ColorSaturation"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Column_TaskDescription {
            get {
                return ((bool)(this["Column_TaskDescription"]));
            }
            set {
                this["Column_TaskDescription"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Column_TaskPriority {
            get {
                return ((bool)(this["Column_TaskPriority"]));
            }
            set {
                this["Column_TaskPriority"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Column_TaskStatus {
            get {
                return ((bool)(this["Column_TaskStatus"]));
            }
            set {
                this["Column_TaskStatus"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Column_TaskSummary {
            get {
                return ((bool)(this["Column_TaskSummary"]));
            }
            set {
                this["Column_TaskSummary"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("en-US")]
        public global::System.Globalization.CultureInfo CurrentDictionary {
            get {
                return ((global::System.Globalization.CultureInfo)(this["CurrentDictionary"]));
            }
            set {
                this["CurrentDictionary"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        public global::System.Collections.ObjectModel.ObservableCollection<string> CustomDictionary {
            get {
                return ((global::System.Collections.ObjectModel.ObservableCollection<string>)(this["CustomDictionary"]));
            }
            set {
                this["CustomDictionary"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("d MMM yyyy")]
        public string DMYFormat {
            get {
                return ((string)(this["DMYFormat"]));
            }
            set {
                this["DMYFormat"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("d MMM yyyy")]
        public string Dates_DMYFormat {
            get {
                return ((string)(this["Dates_DMYFormat"]));
            }
            set {
                this["Dates_DMYFormat"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("d MMM")]
        public string Dates_MDFormat {
            get {
                return ((string)(this["Dates_MDFormat"]));
            }
            set {
                this["Dates_MDFormat"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Default")]
        public TimeFormat Dates_TimeFormat {
            get {
                return ((TimeFormat)(this["Dates_TimeFormat"]));
            }
            set {
                this["Dates_TimeFormat"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Dates_UseAbbreviatedMonthNames {
            get {
                return ((bool)(this["Dates_UseAbbreviatedMonthNames"]));
            }
            set {
                this["Dates_UseAbbreviatedMonthNames"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Dates_UseAltEraNames {
            get {
                return ((bool)(this["Dates_UseAltEraNames"]));
            }
            set {
                this["Dates_UseAltEraNames"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Dates_UseNativeCalendar {
            get {
                return ((bool)(this["Dates_UseNativeCalendar"]));
            }
            set {
                this["Dates_UseNativeCalendar"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Dates_UseRomanizedEraNames {
            get {
                return ((bool)(this["Dates_UseRomanizedEraNames"]));
            }
            set {
                this["Dates_UseRomanizedEraNames"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Dates_UseRomanizedMonthNames {
            get {
                return ((bool)(this["Dates_UseRomanizedMonthNames"]));
            }
            set {
                this["Dates_UseRomanizedMonthNames"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Dates_UseShortDescriptors {
            get {
                return ((bool)(this["Dates_UseShortDescriptors"]));
            }
            set {
                this["Dates_UseShortDescriptors"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("MMM yyyy")]
        public string Dates_YMFormat {
            get {
                return ((string)(this["Dates_YMFormat"]));
            }
            set {
                this["Dates_YMFormat"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int DisplayZoom {
            get {
                return ((int)(this["DisplayZoom"]));
            }
            set {
                this["DisplayZoom"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool EnableLDSEditor {
            get {
                return ((bool)(this["EnableLDSEditor"]));
            }
            set {
                this["EnableLDSEditor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool EnableSpellCheckAsYouType {
            get {
                return ((bool)(this["EnableSpellCheckAsYouType"]));
            }
            set {
                this["EnableSpellCheckAsYouType"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Filter_MatchCase {
            get {
                return ((bool)(this["Filter_MatchCase"]));
            }
            set {
                this["Filter_MatchCase"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Filter_MatchDiacritics {
            get {
                return ((bool)(this["Filter_MatchDiacritics"]));
            }
            set {
                this["Filter_MatchDiacritics"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Filter_MatchKanaType {
            get {
                return ((bool)(this["Filter_MatchKanaType"]));
            }
            set {
                this["Filter_MatchKanaType"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Filter_MatchSimilarSounds {
            get {
                return ((bool)(this["Filter_MatchSimilarSounds"]));
            }
            set {
                this["Filter_MatchSimilarSounds"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Filter_MatchSimilarSpellings {
            get {
                return ((bool)(this["Filter_MatchSimilarSpellings"]));
            }
            set {
                this["Filter_MatchSimilarSpellings"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Filter_MatchSymbols {
            get {
                return ((bool)(this["Filter_MatchSymbols"]));
            }
            set {
                this["Filter_MatchSymbols"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool FixContinuationSpacing {
            get {
                return ((bool)(this["FixContinuationSpacing"]));
            }
            set {
                this["FixContinuationSpacing"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Default")]
        public string Font {
            get {
                return ((string)(this["Font"]));
            }
            set {
                this["Font"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool GedcomExport_Use55EventYFlagBehaviour {
            get {
                return ((bool)(this["GedcomExport_Use55EventYFlagBehaviour"]));
            }
            set {
                this["GedcomExport_Use55EventYFlagBehaviour"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool GedcomExport_UseAncestralFileFeatures {
            get {
                return ((bool)(this["GedcomExport_UseAncestralFileFeatures"]));
            }
            set {
                this["GedcomExport_UseAncestralFileFeatures"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool GedcomExport_UseDepreciatedFeatures {
            get {
                return ((bool)(this["GedcomExport_UseDepreciatedFeatures"]));
            }
            set {
                this["GedcomExport_UseDepreciatedFeatures"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool GedcomExport_UseEvenLineValue {
            get {
                return ((bool)(this["GedcomExport_UseEvenLineValue"]));
            }
            set {
                this["GedcomExport_UseEvenLineValue"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool GedcomExport_UseFileExtensionsForMultimediaFormat {
            get {
                return ((bool)(this["GedcomExport_UseFileExtensionsForMultimediaFormat"]));
            }
            set {
                this["GedcomExport_UseFileExtensionsForMultimediaFormat"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool GedcomExport_UseIndiEvenLineValue {
            get {
                return ((bool)(this["GedcomExport_UseIndiEvenLineValue"]));
            }
            set {
                this["GedcomExport_UseIndiEvenLineValue"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool GedcomExport_UseLDSOrdinances {
            get {
                return ((bool)(this["GedcomExport_UseLDSOrdinances"]));
            }
            set {
                this["GedcomExport_UseLDSOrdinances"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool GedcomExport_UseLongLineValues {
            get {
                return ((bool)(this["GedcomExport_UseLongLineValues"]));
            }
            set {
                this["GedcomExport_UseLongLineValues"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool GedcomExport_UseLongLineValuesForMultimediaFileReference {
            get {
                return ((bool)(this["GedcomExport_UseLongLineValuesForMultimediaFileReference"]));
            }
            set {
                this["GedcomExport_UseLongLineValuesForMultimediaFileReference"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool GedcomExport_UseNSexValue {
            get {
                return ((bool)(this["GedcomExport_UseNSexValue"]));
            }
            set {
                this["GedcomExport_UseNSexValue"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool GedcomExport_UseResiLineValue {
            get {
                return ((bool)(this["GedcomExport_UseResiLineValue"]));
            }
            set {
                this["GedcomExport_UseResiLineValue"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool GedcomExport_UseStructuredOnlyAddresses {
            get {
                return ((bool)(this["GedcomExport_UseStructuredOnlyAddresses"]));
            }
            set {
                this["GedcomExport_UseStructuredOnlyAddresses"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool GedcomExport_UseXSexValue {
            get {
                return ((bool)(this["GedcomExport_UseXSexValue"]));
            }
            set {
                this["GedcomExport_UseXSexValue"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Image_HideLivingPeople {
            get {
                return ((bool)(this["Image_HideLivingPeople"]));
            }
            set {
                this["Image_HideLivingPeople"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Image_HidePrivateInformation {
            get {
                return ((bool)(this["Image_HidePrivateInformation"]));
            }
            set {
                this["Image_HidePrivateInformation"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool LanguagePackUpdateAvailable {
            get {
                return ((bool)(this["LanguagePackUpdateAvailable"]));
            }
            set {
                this["LanguagePackUpdateAvailable"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2000-01-01")]
        public global::System.DateTime LastCheckedForUpdate {
            get {
                return ((global::System.DateTime)(this["LastCheckedForUpdate"]));
            }
            set {
                this["LastCheckedForUpdate"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Legacy_UseMicrosoftJetOLEDBDriver {
            get {
                return ((bool)(this["Legacy_UseMicrosoftJetOLEDBDriver"]));
            }
            set {
                this["Legacy_UseMicrosoftJetOLEDBDriver"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("80")]
        public int LifeExpectancy {
            get {
                return ((int)(this["LifeExpectancy"]));
            }
            set {
                this["LifeExpectancy"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("d MMM")]
        public string MDFormat {
            get {
                return ((string)(this["MDFormat"]));
            }
            set {
                this["MDFormat"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(".mftz")]
        public string MFTZExtension {
            get {
                return ((string)(this["MFTZExtension"]));
            }
            set {
                this["MFTZExtension"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string MapSearch_Country {
            get {
                return ((string)(this["MapSearch_Country"]));
            }
            set {
                this["MapSearch_Country"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string MapSearch_Key {
            get {
                return ((string)(this["MapSearch_Key"]));
            }
            set {
                this["MapSearch_Key"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("10")]
        public int MapSearch_Size {
            get {
                return ((int)(this["MapSearch_Size"]));
            }
            set {
                this["MapSearch_Size"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("110")]
        public int MaxLivingAge {
            get {
                return ((int)(this["MaxLivingAge"]));
            }
            set {
                this["MaxLivingAge"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool OverrideSpellCheckSquiggleColor {
            get {
                return ((bool)(this["OverrideSpellCheckSquiggleColor"]));
            }
            set {
                this["OverrideSpellCheckSquiggleColor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Pdf_HideLivingPeople {
            get {
                return ((bool)(this["Pdf_HideLivingPeople"]));
            }
            set {
                this["Pdf_HideLivingPeople"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Pdf_HidePrivateInformation {
            get {
                return ((bool)(this["Pdf_HidePrivateInformation"]));
            }
            set {
                this["Pdf_HidePrivateInformation"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool PermissionsFirstRun {
            get {
                return ((bool)(this["PermissionsFirstRun"]));
            }
            set {
                this["PermissionsFirstRun"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Permissions_EnableAutoUpdateCheck {
            get {
                return ((bool)(this["Permissions_EnableAutoUpdateCheck"]));
            }
            set {
                this["Permissions_EnableAutoUpdateCheck"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Permissions_EnableCrashReporting {
            get {
                return ((bool)(this["Permissions_EnableCrashReporting"]));
            }
            set {
                this["Permissions_EnableCrashReporting"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Permissions_EnableMapsGeocoding {
            get {
                return ((bool)(this["Permissions_EnableMapsGeocoding"]));
            }
            set {
                this["Permissions_EnableMapsGeocoding"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Permissions_EnableProblemReporting {
            get {
                return ((bool)(this["Permissions_EnableProblemReporting"]));
            }
            set {
                this["Permissions_EnableProblemReporting"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("id")]
        public string PlacesReport_AttributeID {
            get {
                return ((string)(this["PlacesReport_AttributeID"]));
            }
            set {
                this["PlacesReport_AttributeID"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("ff00ff00")]
        public string PlacesReport_ColourLine {
            get {
                return ((string)(this["PlacesReport_ColourLine"]));
            }
            set {
                this["PlacesReport_ColourLine"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("ffff0000")]
        public string PlacesReport_ColourMan {
            get {
                return ((string)(this["PlacesReport_ColourMan"]));
            }
            set {
                this["PlacesReport_ColourMan"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("ff0000ff")]
        public string PlacesReport_ColourWoman {
            get {
                return ((string)(this["PlacesReport_ColourWoman"]));
            }
            set {
                this["PlacesReport_ColourWoman"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public string PlacesReport_DescCloseAtStart {
            get {
                return ((string)(this["PlacesReport_DescCloseAtStart"]));
            }
            set {
                this["PlacesReport_DescCloseAtStart"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public string PlacesReport_DescOpenAtStart {
            get {
                return ((string)(this["PlacesReport_DescOpenAtStart"]));
            }
            set {
                this["PlacesReport_DescOpenAtStart"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("address")]
        public string PlacesReport_ElementAddress {
            get {
                return ((string)(this["PlacesReport_ElementAddress"]));
            }
            set {
                this["PlacesReport_ElementAddress"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("color")]
        public string PlacesReport_ElementColumnColour {
            get {
                return ((string)(this["PlacesReport_ElementColumnColour"]));
            }
            set {
                this["PlacesReport_ElementColumnColour"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Pair")]
        public string PlacesReport_ElementColumnPair {
            get {
                return ((string)(this["PlacesReport_ElementColumnPair"]));
            }
            set {
                this["PlacesReport_ElementColumnPair"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("coordinates")]
        public string PlacesReport_ElementCoords {
            get {
                return ((string)(this["PlacesReport_ElementCoords"]));
            }
            set {
                this["PlacesReport_ElementCoords"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("description")]
        public string PlacesReport_ElementDescription {
            get {
                return ((string)(this["PlacesReport_ElementDescription"]));
            }
            set {
                this["PlacesReport_ElementDescription"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Folder")]
        public string PlacesReport_ElementFolder {
            get {
                return ((string)(this["PlacesReport_ElementFolder"]));
            }
            set {
                this["PlacesReport_ElementFolder"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("href")]
        public string PlacesReport_ElementHREF {
            get {
                return ((string)(this["PlacesReport_ElementHREF"]));
            }
            set {
                this["PlacesReport_ElementHREF"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Icon")]
        public string PlacesReport_ElementIcon {
            get {
                return ((string)(this["PlacesReport_ElementIcon"]));
            }
            set {
                this["PlacesReport_ElementIcon"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("IconStyle")]
        public string PlacesReport_ElementIconStyle {
            get {
                return ((string)(this["PlacesReport_ElementIconStyle"]));
            }
            set {
                this["PlacesReport_ElementIconStyle"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("open")]
        public string PlacesReport_ElementIsFolderOpenedAtStart {
            get {
                return ((string)(this["PlacesReport_ElementIsFolderOpenedAtStart"]));
            }
            set {
                this["PlacesReport_ElementIsFolderOpenedAtStart"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("kml")]
        public string PlacesReport_ElementKML {
            get {
                return ((string)(this["PlacesReport_ElementKML"]));
            }
            set {
                this["PlacesReport_ElementKML"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("key")]
        public string PlacesReport_ElementKey {
            get {
                return ((string)(this["PlacesReport_ElementKey"]));
            }
            set {
                this["PlacesReport_ElementKey"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("LabelStyle")]
        public string PlacesReport_ElementLabelStyle {
            get {
                return ((string)(this["PlacesReport_ElementLabelStyle"]));
            }
            set {
                this["PlacesReport_ElementLabelStyle"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("LineString")]
        public string PlacesReport_ElementLine {
            get {
                return ((string)(this["PlacesReport_ElementLine"]));
            }
            set {
                this["PlacesReport_ElementLine"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("LineStyle")]
        public string PlacesReport_ElementLineStyle {
            get {
                return ((string)(this["PlacesReport_ElementLineStyle"]));
            }
            set {
                this["PlacesReport_ElementLineStyle"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("name")]
        public string PlacesReport_ElementName {
            get {
                return ((string)(this["PlacesReport_ElementName"]));
            }
            set {
                this["PlacesReport_ElementName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Placemark")]
        public string PlacesReport_ElementPlacemark {
            get {
                return ((string)(this["PlacesReport_ElementPlacemark"]));
            }
            set {
                this["PlacesReport_ElementPlacemark"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Point")]
        public string PlacesReport_ElementPointer {
            get {
                return ((string)(this["PlacesReport_ElementPointer"]));
            }
            set {
                this["PlacesReport_ElementPointer"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Document")]
        public string PlacesReport_ElementRoot {
            get {
                return ((string)(this["PlacesReport_ElementRoot"]));
            }
            set {
                this["PlacesReport_ElementRoot"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("scale")]
        public string PlacesReport_ElementScale {
            get {
                return ((string)(this["PlacesReport_ElementScale"]));
            }
            set {
                this["PlacesReport_ElementScale"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Style")]
        public string PlacesReport_ElementStyle {
            get {
                return ((string)(this["PlacesReport_ElementStyle"]));
            }
            set {
                this["PlacesReport_ElementStyle"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("#")]
        public string PlacesReport_ElementStyleHashAdd {
            get {
                return ((string)(this["PlacesReport_ElementStyleHashAdd"]));
            }
            set {
                this["PlacesReport_ElementStyleHashAdd"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("StyleMap")]
        public string PlacesReport_ElementStyleMap {
            get {
                return ((string)(this["PlacesReport_ElementStyleMap"]));
            }
            set {
                this["PlacesReport_ElementStyleMap"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("styleUrl")]
        public string PlacesReport_ElementStyleMapURL {
            get {
                return ((string)(this["PlacesReport_ElementStyleMapURL"]));
            }
            set {
                this["PlacesReport_ElementStyleMapURL"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("tessellate")]
        public string PlacesReport_ElementTessellate {
            get {
                return ((string)(this["PlacesReport_ElementTessellate"]));
            }
            set {
                this["PlacesReport_ElementTessellate"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("TimeSpan")]
        public string PlacesReport_ElementTime {
            get {
                return ((string)(this["PlacesReport_ElementTime"]));
            }
            set {
                this["PlacesReport_ElementTime"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("when")]
        public string PlacesReport_ElementWhen {
            get {
                return ((string)(this["PlacesReport_ElementWhen"]));
            }
            set {
                this["PlacesReport_ElementWhen"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("width")]
        public string PlacesReport_ElementWidth {
            get {
                return ((string)(this["PlacesReport_ElementWidth"]));
            }
            set {
                this["PlacesReport_ElementWidth"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("begin")]
        public string PlacesReport_ElementYear1 {
            get {
                return ((string)(this["PlacesReport_ElementYear1"]));
            }
            set {
                this["PlacesReport_ElementYear1"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("end")]
        public string PlacesReport_ElementYear2 {
            get {
                return ((string)(this["PlacesReport_ElementYear2"]));
            }
            set {
                this["PlacesReport_ElementYear2"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("{0} - {1}")]
        public string PlacesReport_FormatPlace {
            get {
                return ((string)(this["PlacesReport_FormatPlace"]));
            }
            set {
                this["PlacesReport_FormatPlace"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("man")]
        public string PlacesReport_IconNameManId {
            get {
                return ((string)(this["PlacesReport_IconNameManId"]));
            }
            set {
                this["PlacesReport_IconNameManId"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("man_hl")]
        public string PlacesReport_IconNameManIdHighlight {
            get {
                return ((string)(this["PlacesReport_IconNameManIdHighlight"]));
            }
            set {
                this["PlacesReport_IconNameManIdHighlight"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("woman")]
        public string PlacesReport_IconNameWomanId {
            get {
                return ((string)(this["PlacesReport_IconNameWomanId"]));
            }
            set {
                this["PlacesReport_IconNameWomanId"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("woman_hl")]
        public string PlacesReport_IconNameWomanIdHighlight {
            get {
                return ((string)(this["PlacesReport_IconNameWomanIdHighlight"]));
            }
            set {
                this["PlacesReport_IconNameWomanIdHighlight"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("highlight")]
        public string PlacesReport_KeyHighlight {
            get {
                return ((string)(this["PlacesReport_KeyHighlight"]));
            }
            set {
                this["PlacesReport_KeyHighlight"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("normal")]
        public string PlacesReport_KeyNormal {
            get {
                return ((string)(this["PlacesReport_KeyNormal"]));
            }
            set {
                this["PlacesReport_KeyNormal"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public string PlacesReport_LabelScaleShown {
            get {
                return ((string)(this["PlacesReport_LabelScaleShown"]));
            }
            set {
                this["PlacesReport_LabelScaleShown"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public string PlacesReport_LineIconScale {
            get {
                return ((string)(this["PlacesReport_LineIconScale"]));
            }
            set {
                this["PlacesReport_LineIconScale"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1.2")]
        public string PlacesReport_LineIconScaleHighlight {
            get {
                return ((string)(this["PlacesReport_LineIconScaleHighlight"]));
            }
            set {
                this["PlacesReport_LineIconScaleHighlight"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("linestyle")]
        public string PlacesReport_LineStyleId {
            get {
                return ((string)(this["PlacesReport_LineStyleId"]));
            }
            set {
                this["PlacesReport_LineStyleId"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("linestyle_hl")]
        public string PlacesReport_LineStyleIdHighlight {
            get {
                return ((string)(this["PlacesReport_LineStyleIdHighlight"]));
            }
            set {
                this["PlacesReport_LineStyleIdHighlight"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2")]
        public string PlacesReport_LineWidth {
            get {
                return ((string)(this["PlacesReport_LineWidth"]));
            }
            set {
                this["PlacesReport_LineWidth"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("man.png")]
        public string PlacesReport_ManPinFileName {
            get {
                return ((string)(this["PlacesReport_ManPinFileName"]));
            }
            set {
                this["PlacesReport_ManPinFileName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("woman.png")]
        public string PlacesReport_ManPinFileName2 {
            get {
                return ((string)(this["PlacesReport_ManPinFileName2"]));
            }
            set {
                this["PlacesReport_ManPinFileName2"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("images/man.png")]
        public string PlacesReport_PinIconNameMan {
            get {
                return ((string)(this["PlacesReport_PinIconNameMan"]));
            }
            set {
                this["PlacesReport_PinIconNameMan"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://maps.google.com/mapfiles/kml/pushpin/blue-pushpin.png")]
        public string PlacesReport_PinIconNameManURI {
            get {
                return ((string)(this["PlacesReport_PinIconNameManURI"]));
            }
            set {
                this["PlacesReport_PinIconNameManURI"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("images/woman.png")]
        public string PlacesReport_PinIconNameWoman {
            get {
                return ((string)(this["PlacesReport_PinIconNameWoman"]));
            }
            set {
                this["PlacesReport_PinIconNameWoman"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://maps.google.com/mapfiles/kml/pushpin/red-pushpin.png")]
        public string PlacesReport_PinIconNameWomanURI {
            get {
                return ((string)(this["PlacesReport_PinIconNameWomanURI"]));
            }
            set {
                this["PlacesReport_PinIconNameWomanURI"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("images")]
        public string PlacesReport_PinImageFolder {
            get {
                return ((string)(this["PlacesReport_PinImageFolder"]));
            }
            set {
                this["PlacesReport_PinImageFolder"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public string PlacesReport_Scale {
            get {
                return ((string)(this["PlacesReport_Scale"]));
            }
            set {
                this["PlacesReport_Scale"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("mapline")]
        public string PlacesReport_StyleMapLineId {
            get {
                return ((string)(this["PlacesReport_StyleMapLineId"]));
            }
            set {
                this["PlacesReport_StyleMapLineId"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("mapman")]
        public string PlacesReport_StyleMapManId {
            get {
                return ((string)(this["PlacesReport_StyleMapManId"]));
            }
            set {
                this["PlacesReport_StyleMapManId"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("mapwoman")]
        public string PlacesReport_StyleMapWomanId {
            get {
                return ((string)(this["PlacesReport_StyleMapWomanId"]));
            }
            set {
                this["PlacesReport_StyleMapWomanId"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("#mapline")]
        public string PlacesReport_StyleUrlJourney {
            get {
                return ((string)(this["PlacesReport_StyleUrlJourney"]));
            }
            set {
                this["PlacesReport_StyleUrlJourney"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("#mapman")]
        public string PlacesReport_StyleUrlMan {
            get {
                return ((string)(this["PlacesReport_StyleUrlMan"]));
            }
            set {
                this["PlacesReport_StyleUrlMan"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("#mapwoman")]
        public string PlacesReport_StyleUrlWoman {
            get {
                return ((string)(this["PlacesReport_StyleUrlWoman"]));
            }
            set {
                this["PlacesReport_StyleUrlWoman"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://www.opengis.net/kml/2.2")]
        public string PlacesReport_kmlNamespace {
            get {
                return ((string)(this["PlacesReport_kmlNamespace"]));
            }
            set {
                this["PlacesReport_kmlNamespace"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("OpenDyslexic")]
        public string PreviousDyslexicFont {
            get {
                return ((string)(this["PreviousDyslexicFont"]));
            }
            set {
                this["PreviousDyslexicFont"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Default")]
        public string PreviousFont {
            get {
                return ((string)(this["PreviousFont"]));
            }
            set {
                this["PreviousFont"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Printing_HideLivingPeople {
            get {
                return ((bool)(this["Printing_HideLivingPeople"]));
            }
            set {
                this["Printing_HideLivingPeople"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Printing_HidePrivateInformation {
            get {
                return ((bool)(this["Printing_HidePrivateInformation"]));
            }
            set {
                this["Printing_HidePrivateInformation"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Printing_Prompt {
            get {
                return ((bool)(this["Printing_Prompt"]));
            }
            set {
                this["Printing_Prompt"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("10")]
        public int RecentFilesNumber {
            get {
                return ((int)(this["RecentFilesNumber"]));
            }
            set {
                this["RecentFilesNumber"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("5")]
        public int Reports_AhnentafelNumberOfGenerations {
            get {
                return ((int)(this["Reports_AhnentafelNumberOfGenerations"]));
            }
            set {
                this["Reports_AhnentafelNumberOfGenerations"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Reports_AhnentafelShowPhotos {
            get {
                return ((bool)(this["Reports_AhnentafelShowPhotos"]));
            }
            set {
                this["Reports_AhnentafelShowPhotos"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Reports_BirthdayCalendarShowBirthdays {
            get {
                return ((bool)(this["Reports_BirthdayCalendarShowBirthdays"]));
            }
            set {
                this["Reports_BirthdayCalendarShowBirthdays"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Reports_BirthdayCalendarShowDeaths {
            get {
                return ((bool)(this["Reports_BirthdayCalendarShowDeaths"]));
            }
            set {
                this["Reports_BirthdayCalendarShowDeaths"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Reports_BirthdayCalendarShowMarriages {
            get {
                return ((bool)(this["Reports_BirthdayCalendarShowMarriages"]));
            }
            set {
                this["Reports_BirthdayCalendarShowMarriages"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2000")]
        public int Reports_CalendarYear {
            get {
                return ((int)(this["Reports_CalendarYear"]));
            }
            set {
                this["Reports_CalendarYear"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Reports_DiscrepanciesAncestralLoops {
            get {
                return ((bool)(this["Reports_DiscrepanciesAncestralLoops"]));
            }
            set {
                this["Reports_DiscrepanciesAncestralLoops"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Reports_DiscrepanciesChildrenBornAfterMothersDeath {
            get {
                return ((bool)(this["Reports_DiscrepanciesChildrenBornAfterMothersDeath"]));
            }
            set {
                this["Reports_DiscrepanciesChildrenBornAfterMothersDeath"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Reports_DiscrepanciesChildrenBornBeforeMothersBirth {
            get {
                return ((bool)(this["Reports_DiscrepanciesChildrenBornBeforeMothersBirth"]));
            }
            set {
                this["Reports_DiscrepanciesChildrenBornBeforeMothersBirth"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Reports_DiscrepanciesDeathEventsBeforeDeath {
            get {
                return ((bool)(this["Reports_DiscrepanciesDeathEventsBeforeDeath"]));
            }
            set {
                this["Reports_DiscrepanciesDeathEventsBeforeDeath"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Reports_DiscrepanciesDeceasedPeopleWhoseAgeIsTooLarge {
            get {
                return ((bool)(this["Reports_DiscrepanciesDeceasedPeopleWhoseAgeIsTooLarge"]));
            }
            set {
                this["Reports_DiscrepanciesDeceasedPeopleWhoseAgeIsTooLarge"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Reports_DiscrepanciesEventsAfterDeath {
            get {
                return ((bool)(this["Reports_DiscrepanciesEventsAfterDeath"]));
            }
            set {
                this["Reports_DiscrepanciesEventsAfterDeath"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Reports_DiscrepanciesEventsBeforeBirth {
            get {
                return ((bool)(this["Reports_DiscrepanciesEventsBeforeBirth"]));
            }
            set {
                this["Reports_DiscrepanciesEventsBeforeBirth"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Reports_DiscrepanciesLivingPeopleWhoMayBeDeceased {
            get {
                return ((bool)(this["Reports_DiscrepanciesLivingPeopleWhoMayBeDeceased"]));
            }
            set {
                this["Reports_DiscrepanciesLivingPeopleWhoMayBeDeceased"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Reports_DiscrepanciesMothersWhoBoreChildrenTooOld {
            get {
                return ((bool)(this["Reports_DiscrepanciesMothersWhoBoreChildrenTooOld"]));
            }
            set {
                this["Reports_DiscrepanciesMothersWhoBoreChildrenTooOld"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("50")]
        public int Reports_DiscrepanciesMothersWhoBoreChildrenTooOldAge {
            get {
                return ((int)(this["Reports_DiscrepanciesMothersWhoBoreChildrenTooOldAge"]));
            }
            set {
                this["Reports_DiscrepanciesMothersWhoBoreChildrenTooOldAge"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Reports_DiscrepanciesMothersWhoBoreChildrenTooYoung {
            get {
                return ((bool)(this["Reports_DiscrepanciesMothersWhoBoreChildrenTooYoung"]));
            }
            set {
                this["Reports_DiscrepanciesMothersWhoBoreChildrenTooYoung"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Reports_DiscrepanciesMothersWhoDiedBeforeHavingChildren {
            get {
                return ((bool)(this["Reports_DiscrepanciesMothersWhoDiedBeforeHavingChildren"]));
            }
            set {
                this["Reports_DiscrepanciesMothersWhoDiedBeforeHavingChildren"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Reports_DiscrepanciesParentsBornAfterHavingChildren {
            get {
                return ((bool)(this["Reports_DiscrepanciesParentsBornAfterHavingChildren"]));
            }
            set {
                this["Reports_DiscrepanciesParentsBornAfterHavingChildren"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Reports_DiscrepanciesPeopleBornAfterTheyDied {
            get {
                return ((bool)(this["Reports_DiscrepanciesPeopleBornAfterTheyDied"]));
            }
            set {
                this["Reports_DiscrepanciesPeopleBornAfterTheyDied"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Reports_DiscrepanciesPeopleMarriedVeryOld {
            get {
                return ((bool)(this["Reports_DiscrepanciesPeopleMarriedVeryOld"]));
            }
            set {
                this["Reports_DiscrepanciesPeopleMarriedVeryOld"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Reports_DiscrepanciesPeopleMarriedVeryYoung {
            get {
                return ((bool)(this["Reports_DiscrepanciesPeopleMarriedVeryYoung"]));
            }
            set {
                this["Reports_DiscrepanciesPeopleMarriedVeryYoung"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Reports_DiscrepanciesPeopleMuchOlderThanTheirSpouse {
            get {
                return ((bool)(this["Reports_DiscrepanciesPeopleMuchOlderThanTheirSpouse"]));
            }
            set {
                this["Reports_DiscrepanciesPeopleMuchOlderThanTheirSpouse"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Reports_DiscrepanciesPeopleWithDuplicatelyNamedChildren {
            get {
                return ((bool)(this["Reports_DiscrepanciesPeopleWithDuplicatelyNamedChildren"]));
            }
            set {
                this["Reports_DiscrepanciesPeopleWithDuplicatelyNamedChildren"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Reports_DiscrepanciesPeopleWithMoreThan2NaturalParents {
            get {
                return ((bool)(this["Reports_DiscrepanciesPeopleWithMoreThan2NaturalParents"]));
            }
            set {
                this["Reports_DiscrepanciesPeopleWithMoreThan2NaturalParents"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Reports_DiscrepanciesPeopleWithNoParents {
            get {
                return ((bool)(this["Reports_DiscrepanciesPeopleWithNoParents"]));
            }
            set {
                this["Reports_DiscrepanciesPeopleWithNoParents"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Reports_DiscrepanciesPeopleWithOnlyOneParent {
            get {
                return ((bool)(this["Reports_DiscrepanciesPeopleWithOnlyOneParent"]));
            }
            set {
                this["Reports_DiscrepanciesPeopleWithOnlyOneParent"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Reports_DistinctivePeopleDiedOver80 {
            get {
                return ((bool)(this["Reports_DistinctivePeopleDiedOver80"]));
            }
            set {
                this["Reports_DistinctivePeopleDiedOver80"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Reports_DistinctivePeopleDiedUnderTen {
            get {
                return ((bool)(this["Reports_DistinctivePeopleDiedUnderTen"]));
            }
            set {
                this["Reports_DistinctivePeopleDiedUnderTen"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Reports_DistinctivePeopleMarriedOver40 {
            get {
                return ((bool)(this["Reports_DistinctivePeopleMarriedOver40"]));
            }
            set {
                this["Reports_DistinctivePeopleMarriedOver40"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Reports_DistinctivePeopleMarriedUnder18 {
            get {
                return ((bool)(this["Reports_DistinctivePeopleMarriedUnder18"]));
            }
            set {
                this["Reports_DistinctivePeopleMarriedUnder18"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Reports_DistinctivePeopleMoreThanFourChildren {
            get {
                return ((bool)(this["Reports_DistinctivePeopleMoreThanFourChildren"]));
            }
            set {
                this["Reports_DistinctivePeopleMoreThanFourChildren"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Reports_DistinctivePeopleMoreThanTwoSpouses {
            get {
                return ((bool)(this["Reports_DistinctivePeopleMoreThanTwoSpouses"]));
            }
            set {
                this["Reports_DistinctivePeopleMoreThanTwoSpouses"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Reports_DistinctivePeopleParentsOver40 {
            get {
                return ((bool)(this["Reports_DistinctivePeopleParentsOver40"]));
            }
            set {
                this["Reports_DistinctivePeopleParentsOver40"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Reports_DistinctivePeopleParentsUnder18 {
            get {
                return ((bool)(this["Reports_DistinctivePeopleParentsUnder18"]));
            }
            set {
                this["Reports_DistinctivePeopleParentsUnder18"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Reports_DistinctivePeopleTwins {
            get {
                return ((bool)(this["Reports_DistinctivePeopleTwins"]));
            }
            set {
                this["Reports_DistinctivePeopleTwins"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Reports_FamilyIncludeChildren {
            get {
                return ((bool)(this["Reports_FamilyIncludeChildren"]));
            }
            set {
                this["Reports_FamilyIncludeChildren"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Reports_FamilyIncludeFacts {
            get {
                return ((bool)(this["Reports_FamilyIncludeFacts"]));
            }
            set {
                this["Reports_FamilyIncludeFacts"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Reports_FamilyIncludeHusbandWifeDetails {
            get {
                return ((bool)(this["Reports_FamilyIncludeHusbandWifeDetails"]));
            }
            set {
                this["Reports_FamilyIncludeHusbandWifeDetails"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Reports_FamilyIncludeMarriage {
            get {
                return ((bool)(this["Reports_FamilyIncludeMarriage"]));
            }
            set {
                this["Reports_FamilyIncludeMarriage"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Reports_FamilyIncludeNonBiologicalChildren {
            get {
                return ((bool)(this["Reports_FamilyIncludeNonBiologicalChildren"]));
            }
            set {
                this["Reports_FamilyIncludeNonBiologicalChildren"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Reports_FamilyIncludePhotos {
            get {
                return ((bool)(this["Reports_FamilyIncludePhotos"]));
            }
            set {
                this["Reports_FamilyIncludePhotos"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Reports_FamilyIncludeStory {
            get {
                return ((bool)(this["Reports_FamilyIncludeStory"]));
            }
            set {
                this["Reports_FamilyIncludeStory"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Reports_HideLivingPeople {
            get {
                return ((bool)(this["Reports_HideLivingPeople"]));
            }
            set {
                this["Reports_HideLivingPeople"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Reports_HideMapText {
            get {
                return ((bool)(this["Reports_HideMapText"]));
            }
            set {
                this["Reports_HideMapText"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Reports_HidePrivateInformation {
            get {
                return ((bool)(this["Reports_HidePrivateInformation"]));
            }
            set {
                this["Reports_HidePrivateInformation"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Reports_KinshipListSortDescending {
            get {
                return ((bool)(this["Reports_KinshipListSortDescending"]));
            }
            set {
                this["Reports_KinshipListSortDescending"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("80")]
        public int Reports_LifeExpectancy {
            get {
                return ((int)(this["Reports_LifeExpectancy"]));
            }
            set {
                this["Reports_LifeExpectancy"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Reports_MarriageListShowChildren {
            get {
                return ((bool)(this["Reports_MarriageListShowChildren"]));
            }
            set {
                this["Reports_MarriageListShowChildren"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Reports_MarriageListSortDescending {
            get {
                return ((bool)(this["Reports_MarriageListSortDescending"]));
            }
            set {
                this["Reports_MarriageListSortDescending"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Reports_MarriageListSwapOrder {
            get {
                return ((bool)(this["Reports_MarriageListSwapOrder"]));
            }
            set {
                this["Reports_MarriageListSwapOrder"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("60")]
        public int Reports_MaxMarriageAge {
            get {
                return ((int)(this["Reports_MaxMarriageAge"]));
            }
            set {
                this["Reports_MaxMarriageAge"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("60")]
        public int Reports_MaxParentAge {
            get {
                return ((int)(this["Reports_MaxParentAge"]));
            }
            set {
                this["Reports_MaxParentAge"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("20")]
        public int Reports_MaxSiblingAgeDifference {
            get {
                return ((int)(this["Reports_MaxSiblingAgeDifference"]));
            }
            set {
                this["Reports_MaxSiblingAgeDifference"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("20")]
        public int Reports_MaxSpouseAgeDifference {
            get {
                return ((int)(this["Reports_MaxSpouseAgeDifference"]));
            }
            set {
                this["Reports_MaxSpouseAgeDifference"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("16")]
        public int Reports_MinMarriageAge {
            get {
                return ((int)(this["Reports_MinMarriageAge"]));
            }
            set {
                this["Reports_MinMarriageAge"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("15")]
        public int Reports_MinParentAge {
            get {
                return ((int)(this["Reports_MinParentAge"]));
            }
            set {
                this["Reports_MinParentAge"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("PersonSortName")]
        public PeopleListColumnSort Reports_PeopleListColumnSortOrder {
            get {
                return ((PeopleListColumnSort)(this["Reports_PeopleListColumnSortOrder"]));
            }
            set {
                this["Reports_PeopleListColumnSortOrder"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Reports_PeopleListShowBirthDate {
            get {
                return ((bool)(this["Reports_PeopleListShowBirthDate"]));
            }
            set {
                this["Reports_PeopleListShowBirthDate"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Reports_PeopleListShowBirthPlace {
            get {
                return ((bool)(this["Reports_PeopleListShowBirthPlace"]));
            }
            set {
                this["Reports_PeopleListShowBirthPlace"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Reports_PeopleListShowDeathDate {
            get {
                return ((bool)(this["Reports_PeopleListShowDeathDate"]));
            }
            set {
                this["Reports_PeopleListShowDeathDate"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Reports_PeopleListShowDeathPlace {
            get {
                return ((bool)(this["Reports_PeopleListShowDeathPlace"]));
            }
            set {
                this["Reports_PeopleListShowDeathPlace"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Reports_PeopleListShowFirstMarriageDate {
            get {
                return ((bool)(this["Reports_PeopleListShowFirstMarriageDate"]));
            }
            set {
                this["Reports_PeopleListShowFirstMarriageDate"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Reports_PeopleListShowFirstMarriagePlace {
            get {
                return ((bool)(this["Reports_PeopleListShowFirstMarriagePlace"]));
            }
            set {
                this["Reports_PeopleListShowFirstMarriagePlace"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Reports_PeopleListShowPictures {
            get {
                return ((bool)(this["Reports_PeopleListShowPictures"]));
            }
            set {
                this["Reports_PeopleListShowPictures"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Reports_PeopleListSortDescending {
            get {
                return ((bool)(this["Reports_PeopleListSortDescending"]));
            }
            set {
                this["Reports_PeopleListSortDescending"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("PersonSortName")]
        public PeopleListColumnSort Reports_PeopleListSortOrder {
            get {
                return ((PeopleListColumnSort)(this["Reports_PeopleListSortOrder"]));
            }
            set {
                this["Reports_PeopleListSortOrder"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("PersonSortName")]
        public ParentageListColumnSort Reports_ParentageListColumnSortOrder {
            get {
                return ((ParentageListColumnSort)(this["Reports_ParentageListColumnSortOrder"]));
            }
            set {
                this["Reports_ParentageListColumnSortOrder"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Reports_PersonIncludeAssociations {
            get {
                return ((bool)(this["Reports_PersonIncludeAssociations"]));
            }
            set {
                this["Reports_PersonIncludeAssociations"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Reports_PersonIncludeDetails {
            get {
                return ((bool)(this["Reports_PersonIncludeDetails"]));
            }
            set {
                this["Reports_PersonIncludeDetails"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Reports_PersonIncludeFacts {
            get {
                return ((bool)(this["Reports_PersonIncludeFacts"]));
            }
            set {
                this["Reports_PersonIncludeFacts"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Reports_PersonIncludePhotos {
            get {
                return ((bool)(this["Reports_PersonIncludePhotos"]));
            }
            set {
                this["Reports_PersonIncludePhotos"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Reports_PersonIncludeRelatives {
            get {
                return ((bool)(this["Reports_PersonIncludeRelatives"]));
            }
            set {
                this["Reports_PersonIncludeRelatives"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Reports_PersonIncludeStory {
            get {
                return ((bool)(this["Reports_PersonIncludeStory"]));
            }
            set {
                this["Reports_PersonIncludeStory"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Reports_PersonIncludeWitnesses {
            get {
                return ((bool)(this["Reports_PersonIncludeWitnesses"]));
            }
            set {
                this["Reports_PersonIncludeWitnesses"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Reports_PersonIncludeWorldHistory {
            get {
                return ((bool)(this["Reports_PersonIncludeWorldHistory"]));
            }
            set {
                this["Reports_PersonIncludeWorldHistory"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("PlaceDescription")]
        public PlacesGroup Reports_PlacesGroup {
            get {
                return ((PlacesGroup)(this["Reports_PlacesGroup"]));
            }
            set {
                this["Reports_PlacesGroup"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Reports_PlacesResolved {
            get {
                return ((bool)(this["Reports_PlacesResolved"]));
            }
            set {
                this["Reports_PlacesResolved"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Reports_PlacesSortDescending {
            get {
                return ((bool)(this["Reports_PlacesSortDescending"]));
            }
            set {
                this["Reports_PlacesSortDescending"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("PlaceDescription")]
        public PlacesColumnSort Reports_PlacesSortOrder {
            get {
                return ((PlacesColumnSort)(this["Reports_PlacesSortOrder"]));
            }
            set {
                this["Reports_PlacesSortOrder"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Reports_PlacesUnresolved {
            get {
                return ((bool)(this["Reports_PlacesUnresolved"]));
            }
            set {
                this["Reports_PlacesUnresolved"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("280")]
        public int Reports_PregnancyRangeDays {
            get {
                return ((int)(this["Reports_PregnancyRangeDays"]));
            }
            set {
                this["Reports_PregnancyRangeDays"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Reports_RelativesShowBirthDate {
            get {
                return ((bool)(this["Reports_RelativesShowBirthDate"]));
            }
            set {
                this["Reports_RelativesShowBirthDate"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Reports_RelativesShowBirthPlace {
            get {
                return ((bool)(this["Reports_RelativesShowBirthPlace"]));
            }
            set {
                this["Reports_RelativesShowBirthPlace"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Reports_RelativesShowDeathDate {
            get {
                return ((bool)(this["Reports_RelativesShowDeathDate"]));
            }
            set {
                this["Reports_RelativesShowDeathDate"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Reports_RelativesShowDeathPlace {
            get {
                return ((bool)(this["Reports_RelativesShowDeathPlace"]));
            }
            set {
                this["Reports_RelativesShowDeathPlace"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Reports_RelativesShowPictures {
            get {
                return ((bool)(this["Reports_RelativesShowPictures"]));
            }
            set {
                this["Reports_RelativesShowPictures"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Reports_ShowDate {
            get {
                return ((bool)(this["Reports_ShowDate"]));
            }
            set {
                this["Reports_ShowDate"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Reports_ShowFamilyCrest {
            get {
                return ((bool)(this["Reports_ShowFamilyCrest"]));
            }
            set {
                this["Reports_ShowFamilyCrest"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Reports_TimeLineAllDecades {
            get {
                return ((bool)(this["Reports_TimeLineAllDecades"]));
            }
            set {
                this["Reports_TimeLineAllDecades"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("10")]
        public int Reports_TimeLineNumberOfDecades {
            get {
                return ((int)(this["Reports_TimeLineNumberOfDecades"]));
            }
            set {
                this["Reports_TimeLineNumberOfDecades"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Reports_TimeLineSortDescending {
            get {
                return ((bool)(this["Reports_TimeLineSortDescending"]));
            }
            set {
                this["Reports_TimeLineSortDescending"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Status")]
        public ToDoListColumnSort Reports_ToDoListColumnSortOrder {
            get {
                return ((ToDoListColumnSort)(this["Reports_ToDoListColumnSortOrder"]));
            }
            set {
                this["Reports_ToDoListColumnSortOrder"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Reports_ToDoListShowCompletedTasks {
            get {
                return ((bool)(this["Reports_ToDoListShowCompletedTasks"]));
            }
            set {
                this["Reports_ToDoListShowCompletedTasks"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Reports_ToDoListShowNotes {
            get {
                return ((bool)(this["Reports_ToDoListShowNotes"]));
            }
            set {
                this["Reports_ToDoListShowNotes"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Status")]
        public ToDoListColumnSort Reports_ToDoListSortOrder {
            get {
                return ((ToDoListColumnSort)(this["Reports_ToDoListSortOrder"]));
            }
            set {
                this["Reports_ToDoListSortOrder"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string SettingsId {
            get {
                return ((string)(this["SettingsId"]));
            }
            set {
                this["SettingsId"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool SpellCheckCustomDictionaryPath {
            get {
                return ((bool)(this["SpellCheckCustomDictionaryPath"]));
            }
            set {
                this["SpellCheckCustomDictionaryPath"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public double TextSize {
            get {
                return ((double)(this["TextSize"]));
            }
            set {
                this["TextSize"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Themes_ApplyColorFilter {
            get {
                return ((bool)(this["Themes_ApplyColorFilter"]));
            }
            set {
                this["Themes_ApplyColorFilter"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public float Themes_ColorBrightness {
            get {
                return ((float)(this["Themes_ColorBrightness"]));
            }
            set {
                this["Themes_ColorBrightness"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public float Themes_ColorHue {
            get {
                return ((float)(this["Themes_ColorHue"]));
            }
            set {
                this["Themes_ColorHue"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public float Themes_ColorSaturation {
            get {
                return ((float)(this["Themes_ColorSaturation"]));
            }
            set {
                this["Themes_ColorSaturation"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int Themes_DisplayZoom {
            get {
                return ((int)(this["Themes_DisplayZoom"]));
            }
            set {
                this["Themes_DisplayZoom"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int Themes_Index {
            get {
                return ((int)(this["Themes_Index"]));
            }
            set {
                this["Themes_Index"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public double Themes_TextSize {
            get {
                return ((double)(this["Themes_TextSize"]));
            }
            set {
                this["Themes_TextSize"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Thumbprint {
            get {
                return ((string)(this["Thumbprint"]));
            }
            set {
                this["Thumbprint"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("10")]
        public int UI_RecentFilesNumber {
            get {
                return ((int)(this["UI_RecentFilesNumber"]));
            }
            set {
                this["UI_RecentFilesNumber"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool UpdateSettings {
            get {
                return ((bool)(this["UpdateSettings"]));
            }
            set {
                this["UpdateSettings"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Updates_ApplicationUpdateAvailable {
            get {
                return ((bool)(this["Updates_ApplicationUpdateAvailable"]));
            }
            set {
                this["Updates_ApplicationUpdateAvailable"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Updates_LanguagePackUpdateAvailable {
            get {
                return ((bool)(this["Updates_LanguagePackUpdateAvailable"]));
            }
            set {
                this["Updates_LanguagePackUpdateAvailable"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2000-01-01")]
        public global::System.DateTime Updates_LastCheckedForUpdate {
            get {
                return ((global::System.DateTime)(this["Updates_LastCheckedForUpdate"]));
            }
            set {
                this["Updates_LastCheckedForUpdate"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool UseAbbreviatedMonthNames {
            get {
                return ((bool)(this["UseAbbreviatedMonthNames"]));
            }
            set {
                this["UseAbbreviatedMonthNames"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool UseAltEraNames {
            get {
                return ((bool)(this["UseAltEraNames"]));
            }
            set {
                this["UseAltEraNames"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool UseNativeCalendar {
            get {
                return ((bool)(this["UseNativeCalendar"]));
            }
            set {
                this["UseNativeCalendar"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool UseRomanizedEraNames {
            get {
                return ((bool)(this["UseRomanizedEraNames"]));
            }
            set {
                this["UseRomanizedEraNames"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool UseRomanizedMonthNames {
            get {
                return ((bool)(this["UseRomanizedMonthNames"]));
            }
            set {
                this["UseRomanizedMonthNames"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(".xml")]
        public string XMLExtension {
            get {
                return ((string)(this["XMLExtension"]));
            }
            set {
                this["XMLExtension"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("MMM yyyy")]
        public string YMFormat {
            get {
                return ((string)(this["YMFormat"]));
            }
            set {
                this["YMFormat"] = value;
            }
        }
    }
}
