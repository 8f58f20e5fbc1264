namespace Telvozo.MyFamilyTree.Properties {
    using global::FamilyTree.Charts;
    
    internal sealed partial class Settings {
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Light")]
        public AppThemes AppTheme {
            get {
                return ((AppThemes)(this["AppTheme"]));
            }
            set {
                this["AppTheme"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public ChartColorMode Chart_AncestorsColorMode {
            get {
                return ((ChartColorMode)(this["Chart_AncestorsColorMode"]));
            }
            set {
                this["Chart_AncestorsColorMode"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Abbreviations")]
        public ChartDateDescriptionMode Chart_DateDescriptionMode {
            get {
                return ((ChartDateDescriptionMode)(this["Chart_DateDescriptionMode"]));
            }
            set {
                this["Chart_DateDescriptionMode"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Full")]
        public ChartDateDisplayMode Chart_DateDisplayMode {
            get {
                return ((ChartDateDisplayMode)(this["Chart_DateDisplayMode"]));
            }
            set {
                this["Chart_DateDisplayMode"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public ChartColorMode Chart_FanColorMode {
            get {
                return ((ChartColorMode)(this["Chart_FanColorMode"]));
            }
            set {
                this["Chart_FanColorMode"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public FanChartMode Chart_FanMode {
            get {
                return ((FanChartMode)(this["Chart_FanMode"]));
            }
            set {
                this["Chart_FanMode"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("FamilyChart")]
        public global::ChartViews.ChartViewModel.ChartMode Chart_Mode {
            get {
                return ((global::ChartViews.ChartViewModel.ChartMode)(this["Chart_Mode"]));
            }
            set {
                this["Chart_Mode"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("None")]
        public ColorFilters ColorFilter {
            get {
                return ((ColorFilters)(this["ColorFilter"]));
            }
            set {
                this["ColorFilter"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        public global::Telvozo.MyFamilyTree.CalendarDescriptor CurrentCalendarDescriptor {
            get {
                return ((global::Telvozo.MyFamilyTree.CalendarDescriptor)(this["CurrentCalendarDescriptor"]));
            }
            set {
                this["CurrentCalendarDescriptor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        public global::Telvozo.MyFamilyTree.CalendarDescriptor Dates_CurrentCalendarDescriptor {
            get {
                return ((global::Telvozo.MyFamilyTree.CalendarDescriptor)(this["Dates_CurrentCalendarDescriptor"]));
            }
            set {
                this["Dates_CurrentCalendarDescriptor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        public global::Telvozo.MyFamilyTree.CalendarDescriptor Dates_DefaultCalendarDescriptor {
            get {
                return ((global::Telvozo.MyFamilyTree.CalendarDescriptor)(this["Dates_DefaultCalendarDescriptor"]));
            }
            set {
                this["Dates_DefaultCalendarDescriptor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        public global::Telvozo.MyFamilyTree.DateDescriptor Dates_DefaultDateDescriptor {
            get {
                return ((global::Telvozo.MyFamilyTree.DateDescriptor)(this["Dates_DefaultDateDescriptor"]));
            }
            set {
                this["Dates_DefaultDateDescriptor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        public global::Telvozo.MyFamilyTree.CalendarDescriptor DefaultCalendarDescriptor {
            get {
                return ((global::Telvozo.MyFamilyTree.CalendarDescriptor)(this["DefaultCalendarDescriptor"]));
            }
            set {
                this["DefaultCalendarDescriptor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        public global::Telvozo.MyFamilyTree.DateDescriptor DefaultDateDescriptor {
            get {
                return ((global::Telvozo.MyFamilyTree.DateDescriptor)(this["DefaultDateDescriptor"]));
            }
            set {
                this["DefaultDateDescriptor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Light")]
        public AppThemes PreviousAppTheme {
            get {
                return ((AppThemes)(this["PreviousAppTheme"]));
            }
            set {
                this["PreviousAppTheme"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        public global::Telvozo.MyFamilyTree.CalendarDescriptor Reports_CalendarDescriptor {
            get {
                return ((global::Telvozo.MyFamilyTree.CalendarDescriptor)(this["Reports_CalendarDescriptor"]));
            }
            set {
                this["Reports_CalendarDescriptor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public KinshipListColumnSort Reports_KinshipListColumnSortOrder {
            get {
                return ((KinshipListColumnSort)(this["Reports_KinshipListColumnSortOrder"]));
            }
            set {
                this["Reports_KinshipListColumnSortOrder"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("None")]
        public ColorFilters Themes_ColorFilter {
            get {
                return ((ColorFilters)(this["Themes_ColorFilter"]));
            }
            set {
                this["Themes_ColorFilter"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Light")]
        public AppTheme Themes_CurrentTheme {
            get {
                return ((AppTheme)(this["Themes_CurrentTheme"]));
            }
            set {
                this["Themes_CurrentTheme"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Default")]
        public AppFont Themes_Font {
            get {
                return ((AppFont)(this["Themes_Font"]));
            }
            set {
                this["Themes_Font"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("OpenDyslexic")]
        public AppFont Themes_PreviousDyslexicFont {
            get {
                return ((AppFont)(this["Themes_PreviousDyslexicFont"]));
            }
            set {
                this["Themes_PreviousDyslexicFont"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Default")]
        public AppFont Themes_PreviousFont {
            get {
                return ((AppFont)(this["Themes_PreviousFont"]));
            }
            set {
                this["Themes_PreviousFont"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Light")]
        public AppTheme Themes_PreviousTheme {
            get {
                return ((AppTheme)(this["Themes_PreviousTheme"]));
            }
            set {
                this["Themes_PreviousTheme"] = value;
            }
        }
    }
}
