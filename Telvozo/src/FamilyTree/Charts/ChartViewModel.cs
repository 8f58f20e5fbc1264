/*
 * Keeps the family-chart display options and drawing resources in static state, which chart
 * drawing code reads through static getters. One lazily created instance raises property-change
 * notifications for the few options that can be set. The static constructor fills this state in a
 * fixed order: default generation options, a reflected window property and arrow symbols, the
 * stored user settings, the theme pens and brushes, and then the control-template table. After
 * that, theme-change and refresh events rebuild pens, brushes, fonts and sizes, the hub's searched
 * event re-reads every stored setting, and its filtered event rebuilds the styles. Toggling full
 * screen restyles the application's main window in place.
 */
using App.MathUtilities;
using App.Theming;
using Telvozo.MyFamilyTree;
using Telvozo.MyFamilyTree.Properties;
using FontCatalogs;
using Genealogy.Shell;
using Localization3;
using Startup;
using SystemInfo;
using Theming2;
using ThemeChangedEventArgs = Theming2.ThemeChangedEventArgs;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using ThemeManager = App.Theming.ThemeManager;

namespace FamilyTree.Charts
{
    /// <summary>
    /// Every option lives in a static field, so no instance holds state of its own. Properties read
    /// through any instance return the shared values, and a set through one instance is seen by
    /// all.
    /// </summary>
    internal class ChartViewModel : PropertyChangedBase
    {
        /// <summary>
        /// Starts as Custom. ApplyGenerationLimit also moves it back to Custom when its numeric
        /// value is 0, 1 or 2.
        /// </summary>
        private static FamilyChartGenerationOption _GenerationDisplayOption;
        private static bool _IsFullScreen;
        /// <summary>
        /// Both generation counts start at 6. They are bounded to 1..6 only by
        /// ApplyGenerationLimit, and only when its limit is 1024 or more.
        /// </summary>
        private static int _MaxAncestorGenerations;
        private static int _MaxDescendantGenerations;
        /// <summary>
        /// A non-public instance property of Window, found by reflection under a name from the
        /// string table. It stays null when Window has no such property, and IsFullScreen then
        /// skips the check that uses it.
        /// </summary>
        private static readonly PropertyInfo _WindowInternalProperty;
        /// <summary>
        /// Backing field for the shared instance, which Instance creates on first access.
        /// </summary>
        private static ChartViewModel _Instance;

        /// <summary>
        /// A fixed literal symbol, unlike the arrow symbols below, which depend on the operating
        /// system.
        /// </summary>
        public const string PlusSymbol = "➕";
        /// <summary>
        /// Both arrow symbols are set once in the static constructor. Each picks one of two
        /// string-table entries according to OsInfo.RunningOnWin10.
        /// </summary>
        private static readonly string _LeftArrowSymbol;
        private static readonly string _RightArrowSymbol;

        /// <summary>
        /// LoadChartSettings copies these display flags from Settings.Default, and outside code can
        /// only read them through the static getters. A change to a stored setting reaches them
        /// only when LoadChartSettings runs again, which happens at type initialization or on the
        /// hub's searched event.
        /// </summary>
        private static bool _Chart_DisplayOutline;
        private static bool _Chart_DisplaySimpleTreeLines;
        private static bool _Chart_DisplaySexes;
        private static bool _Chart_DisplaySpouseAncestors;
        private static bool _Chart_DisplaySiblings;
        private static bool _Chart_DisplayHalfSiblings;
        private static bool _Chart_DisplayCurrentSpouse;
        private static bool _Chart_DisplayPreviousSpouses;
        private static bool _Chart_DisplayAuntsUncles;
        private static bool _Chart_DisplayBloodlines;
        private static bool _Chart_DisplayRelationship;
        private static bool _Chart_DisplayBirthDeathDates;
        private static bool _Chart_DisplayRelationshipDates;
        private static bool _Chart_DisplayHeadings;
        private static bool _Chart_DisplayPhotos;
        private static bool _Chart_DisplayInLaws;
        private static bool _Chart_DisplayIcons;
        private static bool _Chart_DisplayNonBiologicals;
        private static bool _Chart_DisplayContactDetails;
        private static bool _Chart_DisplayNote;
        private static bool _Chart_DisplayMultipleBirths;
        private static bool _Chart_DisplayAges;
        private static bool _Chart_DisplayOccupations;
        private static bool _Chart_DisplayTitles;
        /// <summary>
        /// Both date modes are enum values copied as stored. No range check is applied here.
        /// </summary>
        private static ChartDateDisplayMode _Chart_DisplayDates;
        private static ChartDateDescriptionMode _Chart_DateDescriptionMode;
        private static bool _Chart_DisplayPlacesWithDates;
        private static bool _Chart_AlwaysShowDateDescriptions;
        private static bool _Chart_AncestorsShowChildren;
        private static bool _Chart_AncestorsShowSpouses;
        private static bool _Chart_ShowColorsOnly;
        private static bool _Chart_ReverseSexes;
        /// <summary>
        /// Font family, typeface, text sizes and connector thickness are written by both
        /// LoadChartSettings and RefreshChartStyles. A theme change therefore recomputes them
        /// without re-reading the display flags.
        /// </summary>
        private static FontFamily _Chart_FontFamily;
        private static Typeface _ChartTypeface;
        /// <summary>
        /// The stored font size multiplied by the theme text scale, passed to Clamp with bounds 9
        /// and 30.
        /// </summary>
        private static double _ChartTextSize;
        private static bool _Chart_ShowSubTextInDifferentStyle;
        private static double _ChartSubTextSize;
        private static double _Chart_ConnectorThickness;
        /// <summary>
        /// These three limits are copied from settings with no bounds applied here, unlike the fan
        /// and ancestor generation counts.
        /// </summary>
        private static int _Chart_MaxSiblings;
        private static int _Chart_MaxChildren;
        private static int _Chart_MaxSpouses;
        /// <summary>
        /// Passed to Clamp with bounds 4 and 10 when loaded. The ancestor generation count uses
        /// bounds 4 and 8.
        /// </summary>
        private static int _ChartFanGenerations;
        private static bool _Chart_FanShowSpouses;
        private static bool _Chart_FanShowChildren;
        private static ChartColorMode _Chart_FanColorMode;
        private static ChartColorMode _Chart_AncestorsColorMode;
        private static FanChartMode _Chart_FanMode;
        private static int _ChartAncestorsGenerations;
        /// <summary>
        /// RefreshChartStyles replaces this with a new dictionary, clearing the previous one first.
        /// A reference taken from GetPenDictionary before a refresh therefore ends up empty rather
        /// than holding the old pens. It stays null until a refresh runs while an Application
        /// exists.
        /// </summary>
        private static Dictionary<string, Pen> _ThemePens;
        /// <summary>
        /// Has the same lifetime as the pen table. Several names in it map to one shared resource,
        /// so some values are the same brush object.
        /// </summary>
        private static Dictionary<string, Brush> _ThemeBrushes;
        /// <summary>
        /// Built once in the static constructor and never rebuilt on a theme change. Each value is
        /// whatever TryFindResource returned at that moment, which is null for a key with no
        /// resource.
        /// </summary>
        private static readonly Dictionary<string, ControlTemplate> _Theme_Templates;

        /// <summary>
        /// Both arrow accessors return the values fixed during type initialization.
        /// </summary>
        public static string GetLeftArrowSymbol() => _LeftArrowSymbol;

        public static string RightArrowSymbol => _RightArrowSymbol;

        /// <summary>
        /// The generation setters announce the change on the shared Instance rather than on the
        /// object whose setter ran. Because the field is static, every instance still reads the new
        /// value. Each set also calls RaiseSorted on the hub, even when the value did not change.
        /// </summary>
        public FamilyChartGenerationOption GenerationDisplayOption
        {
            get => _GenerationDisplayOption;
            set
            {
                _GenerationDisplayOption = value;
                Instance.OnPropertyChanged(LookupString(67312));
                ApplicationHub.Instance.RaiseSorted();
            }
        }

        /// <summary>
        /// No bounds check happens here; any int is stored. Only ApplyGenerationLimit narrows the
        /// value.
        /// </summary>
        public int MaxAncestorGenerations
        {
            get => _MaxAncestorGenerations;
            set
            {
                _MaxAncestorGenerations = value;
                Instance.OnPropertyChanged(LookupString(67362));
                ApplicationHub.Instance.RaiseSorted();
            }
        }

        public int MaxDescendantGenerations
        {
            get => _MaxDescendantGenerations;
            set
            {
                _MaxDescendantGenerations = value;
                Instance.OnPropertyChanged(LookupString(67410));
                ApplicationHub.Instance.RaiseSorted();
            }
        }

        /// <summary>
        /// Unlike the generation options, this setter does nothing when the value is unchanged, and
        /// it announces the change on this object.
        /// </summary>
        public bool IsFullScreen
        {
            get => _IsFullScreen;
            set
            {
                if (_IsFullScreen != value)
                {
                    _IsFullScreen = value;

                    // The notification is raised before the window is inspected, so it fires even
                    // when the checks below stop the restyling.
                    this.OnPropertyChanged(LookupString(67462));

                    // The window chrome changes only for a loaded main window that is already
                    // maximized. In every other case only the flag and the notification change,
                    // and the window keeps its current style.
                    var mainWindow = Application.Current.MainWindow;
                    if (mainWindow == null || mainWindow.WindowState != WindowState.Maximized || !mainWindow.IsLoaded)
                        return;
                    // When the reflected internal property reads true, the window is left as it
                    // is; a property not found counts as false.
                    if (_WindowInternalProperty != null && (bool)_WindowInternalProperty.GetValue(mainWindow, null))
                        return;

                    // The window is hidden while its style and resize mode change, then set
                    // maximized and shown again. Entering full screen removes the border and
                    // resizing; leaving it restores a single border and resizing.
                    mainWindow.Hide();
                    mainWindow.WindowStyle = _IsFullScreen ? WindowStyle.None : WindowStyle.SingleBorderWindow;
                    mainWindow.ResizeMode = _IsFullScreen ? ResizeMode.NoResize : ResizeMode.CanResize;
                    mainWindow.WindowState = WindowState.Maximized;
                    mainWindow.Show();
                }
            }
        }

        /// <summary>
        /// Every getter below is a plain read of a static field. The values change only when
        /// LoadChartSettings or RefreshChartStyles runs.
        /// </summary>
        internal static bool GetDisplayOutline() => _Chart_DisplayOutline;

        internal static bool GetDisplaySimpleTreeLines() => _Chart_DisplaySimpleTreeLines;

        internal static bool GetDisplaySexes() => _Chart_DisplaySexes;

        internal static bool GetDisplaySpouseAncestors() => _Chart_DisplaySpouseAncestors;

        internal static bool GetDisplaySiblings() => _Chart_DisplaySiblings;

        internal static bool GetDisplayHalfSiblings() => _Chart_DisplayHalfSiblings;

        internal static bool GetDisplayCurrentSpouse() => _Chart_DisplayCurrentSpouse;

        internal static bool GetDisplayPreviousSpouses() => _Chart_DisplayPreviousSpouses;

        internal static bool GetDisplayAuntsUncles() => _Chart_DisplayAuntsUncles;

        internal static bool GetDisplayBloodlines() => _Chart_DisplayBloodlines;

        internal static bool GetDisplayRelationship() => _Chart_DisplayRelationship;

        internal static bool GetDisplayBirthDeathDates() => _Chart_DisplayBirthDeathDates;

        internal static bool GetDisplayRelationshipDates() => _Chart_DisplayRelationshipDates;

        internal static bool GetDisplayHeadings() => _Chart_DisplayHeadings;

        internal static bool GetDisplayPhotos() => _Chart_DisplayPhotos;

        internal static bool GetDisplayInLaws() => _Chart_DisplayInLaws;

        internal static bool GetDisplayIcons() => _Chart_DisplayIcons;

        internal static bool GetDisplayNonBiologicals() => _Chart_DisplayNonBiologicals;

        internal static bool GetDisplayContactDetails() => _Chart_DisplayContactDetails;

        internal static bool GetDisplayNote() => _Chart_DisplayNote;

        internal static bool GetDisplayMultipleBirths() => _Chart_DisplayMultipleBirths;

        internal static bool GetDisplayAges() => _Chart_DisplayAges;

        internal static bool GetDisplayOccupations() => _Chart_DisplayOccupations;

        internal static bool GetDisplayTitles() => _Chart_DisplayTitles;

        internal static ChartDateDisplayMode GetDateDisplayMode() => _Chart_DisplayDates;

        internal static ChartDateDescriptionMode GetDateDescriptionMode() => _Chart_DateDescriptionMode;

        internal static bool GetDisplayPlacesWithDates() => _Chart_DisplayPlacesWithDates;

        internal static bool GetAlwaysShowDateDescriptions() => _Chart_AlwaysShowDateDescriptions;

        internal static bool GetAncestorsShowChildren() => _Chart_AncestorsShowChildren;

        internal static bool GetAncestorsShowSpouses() => _Chart_AncestorsShowSpouses;

        internal static bool GetShowColorsOnly() => _Chart_ShowColorsOnly;

        internal static bool GetReverseSexes() => _Chart_ReverseSexes;

        public static FontFamily GetChartFontFamily() => _Chart_FontFamily;

        public static Typeface GetChartTypeface() => _ChartTypeface;

        /// <summary>
        /// The private setter means only LoadChartSettings and RefreshChartStyles write this size.
        /// </summary>
        public static double ChartTextSize
        {
            get => _ChartTextSize;
            private set => _ChartTextSize = value;
        }

        internal static bool GetShowSubTextInDifferentStyle() => _Chart_ShowSubTextInDifferentStyle;

        /// <summary>
        /// Equal to ChartTextSize, or 94% of it when sub-text is shown in a different style; for
        /// example, a text size of 15 gives 14.1.
        /// </summary>
        public static double ChartSubTextSize
        {
            get => _ChartSubTextSize;
            private set => _ChartSubTextSize = value;
        }

        // Thickness of joining lines between boxes
        public static double GetConnectorThickness() => _Chart_ConnectorThickness;

        internal static int GetMaxSiblings() => _Chart_MaxSiblings;

        internal static int GetMaxChildren() => _Chart_MaxChildren;

        internal static int GetMaxSpouses() => _Chart_MaxSpouses;

        /// <summary>
        /// Returns the bounded value set when settings were loaded, not the raw stored count.
        /// </summary>
        internal static int GetFanGenerations() => _ChartFanGenerations;

        internal static bool GetFanShowSpouses() => _Chart_FanShowSpouses;

        internal static bool GetFanShowChildren() => _Chart_FanShowChildren;

        internal static ChartColorMode GetFanColorMode() => _Chart_FanColorMode;

        internal static ChartColorMode GetAncestorsColorMode() => _Chart_AncestorsColorMode;

        internal static FanChartMode GetFanMode() => _Chart_FanMode;

        internal static int GetAncestorsGenerations() => _ChartAncestorsGenerations;

        /// <summary>
        /// Returns the dictionary object current at the time of the call. A later refresh clears
        /// that object and installs a new one, so callers that keep the reference across a theme
        /// change see an empty table.
        /// </summary>
        internal static Dictionary<string, Pen> GetPenDictionary() => _ThemePens;

        internal static Dictionary<string, Brush> GetBrushDictionary() => _ThemeBrushes;

        internal static Dictionary<string, ControlTemplate> GetControlTemplateDictionary() => _Theme_Templates;

        /// <summary>
        /// Runs once, before the type is first used. Settings are loaded before styles are built,
        /// and event handlers are registered only at the end, once every table exists.
        /// </summary>
        static ChartViewModel()
        {
            Bootstrapper.cwdq();

            // With these defaults, Custom and 6/6 generations are in place before any setting or
            // event handler can touch them.
            _GenerationDisplayOption = FamilyChartGenerationOption.Custom;
            _MaxAncestorGenerations = 6;
            _MaxDescendantGenerations = 6;
            // NonPublic together with Instance restricts the lookup to non-public instance
            // properties. A public or static property of the same name is not matched, and the
            // result is null.
            _WindowInternalProperty = typeof(Window).GetProperty(LookupString(67490), BindingFlags.Instance | BindingFlags.NonPublic);

            _LeftArrowSymbol = OsInfo.RunningOnWin10 ? LookupString(67520) : LookupString(67514);
            _RightArrowSymbol = OsInfo.RunningOnWin10 ? LookupString(67532) : LookupString(67526);

            // RefreshChartStyles returns early when there is no Application. In that case the pen
            // and brush tables are still null after this constructor finishes.
            LoadChartSettings();
            RefreshChartStyles();

            // Each template is stored under the same string used to look it up. The collection
            // initializer calls Add, so a repeated key would throw here, and any exception in a
            // static constructor surfaces as a TypeInitializationException that leaves the type
            // unusable.
            _Theme_Templates = new Dictionary<string, ControlTemplate>()
            {
                { LookupString(67538), FindResource<ControlTemplate>(LookupString(67538)) },
                { LookupString(67594), FindResource<ControlTemplate>(LookupString(67594)) },
                { LookupString(67640), FindResource<ControlTemplate>(LookupString(67640)) },
                { LookupString(67700), FindResource<ControlTemplate>(LookupString(67700)) },
                { LookupString(67756), FindResource<ControlTemplate>(LookupString(67756)) },
                { LookupString(67822), FindResource<ControlTemplate>(LookupString(67822)) },
                { LookupString(67874), FindResource<ControlTemplate>(LookupString(67874)) },
                { LookupString(67936), FindResource<ControlTemplate>(LookupString(67936)) },
                { LookupString(67994), FindResource<ControlTemplate>(LookupString(67994)) },
                { LookupString(68058), FindResource<ControlTemplate>(LookupString(68058)) },
                { LookupString(68126), FindResource<ControlTemplate>(LookupString(68126)) },
                { LookupString(68164), FindResource<ControlTemplate>(LookupString(68164)) },
                { LookupString(68206), FindResource<ControlTemplate>(LookupString(68206)) },
                { LookupString(68246), FindResource<ControlTemplate>(LookupString(68246)) }
            };

            // Theme changes and refresh requests rebuild the styles. The hub's searched event
            // re-reads all settings, while its filtered event only rebuilds the styles.
            ThemeManager.AddThemeChangedHandler(new EventHandler<ThemeChangedEventArgs>(OnThemeChanged));
            ThemeManager.AddRefreshRequestedHandler(new EventHandler<EventArgs>(OnRefreshRequested));
            ApplicationHub.Instance.AddSearched(new EventHandler(OnHubSearched));
            ApplicationHub.Instance.AddFiltered(new EventHandler(OnHubFiltered));
        }

        // This is the main instance to store settings variables.
        public static ChartViewModel Instance => _Instance ?? (_Instance = new ChartViewModel());

        private static void OnThemeChanged(object sender, ThemeChangedEventArgs e)
        {
            RefreshChartStyles();
        }

        private static void OnRefreshRequested(object sender, EventArgs e)
        {
            RefreshChartStyles();
        }

        /// <summary>
        /// Reloads every stored flag, mode, limit and size, not just the styles. LoadChartSettings
        /// then ends by calling RaiseSorted.
        /// </summary>
        private static void OnHubSearched(object sender, EventArgs e)
        {
            LoadChartSettings();
        }

        private static void OnHubFiltered(object sender, EventArgs e)
        {
            RefreshChartStyles();
        }

        /// <summary>
        /// Does nothing when the limit is below 1024. At 1024 or more it bounds both generation
        /// counts to 1..6 and moves an option with numeric value 0, 1 or 2 to Custom. For example,
        /// with limit 2048 and MaxAncestorGenerations 9, the value 9 goes to Clamp with bounds 1
        /// and 6. Each assignment goes through a property setter, so up to three notifications and
        /// three RaiseSorted calls follow.
        /// </summary>
        internal static void ApplyGenerationLimit(int limit)
        {
            if (limit < 1024)
                return;

            Instance.MaxAncestorGenerations = MathHelpers.Clamp(Instance.MaxAncestorGenerations, 1, 6);
            Instance.MaxDescendantGenerations = MathHelpers.Clamp(Instance.MaxDescendantGenerations, 1, 6);

            FamilyChartGenerationOption option = Instance.GenerationDisplayOption;
            // Comparing the enum with the constant 0, together with the int cast, selects numeric
            // values 0 through 2. Any other value, Custom included, is left as it is.
            if (option >= 0 && (int)option <= 2)
                Instance.GenerationDisplayOption = FamilyChartGenerationOption.Custom;
        }

        internal void ToggleFullScreen()
        {
            // Goes through the property so that the equality check, the notification and the
            // window restyling all run.
            IsFullScreen = !_IsFullScreen;
        }

        // Loads the chart settings so that the user may change settings and view them
        // immediately without having to save the chart first.
        private static void LoadChartSettings()
        {
            // Flags, modes and counts are copied from Settings.Default unchanged. The font, the
            // text sizes and the bounded numbers are derived below.
            Settings settings = Settings.Default;

            _Chart_DisplayOutline = settings.Chart_DisplayOutline;
            _Chart_DisplaySimpleTreeLines = settings.Chart_DisplaySimpleTreeLines;
            _Chart_DisplaySexes = settings.Chart_DisplaySexes;
            _Chart_DisplaySpouseAncestors = settings.Chart_DisplaySpouseAncestors;
            _Chart_DisplaySiblings = settings.Chart_DisplaySiblings;
            _Chart_DisplayHalfSiblings = settings.Chart_DisplayHalfSiblings;
            _Chart_DisplayCurrentSpouse = settings.Chart_DisplayCurrentSpouse;
            _Chart_DisplayPreviousSpouses = settings.Chart_DisplayPreviousSpouses;
            _Chart_DisplayAuntsUncles = settings.Chart_DisplayAuntsUncles;
            _Chart_DisplayBloodlines = settings.Chart_DisplayBloodlines;
            _Chart_DisplayRelationship = settings.Chart_DisplayRelationship;
            _Chart_DisplayBirthDeathDates = settings.Chart_DisplayBirthDeathDates;
            _Chart_DisplayRelationshipDates = settings.Chart_DisplayRelationshipDates;
            _Chart_DisplayPlacesWithDates = settings.Chart_DisplayPlacesWithDates;
            _Chart_DisplayDates = settings.Chart_DateDisplayMode;
            _Chart_AlwaysShowDateDescriptions = settings.Chart_AlwaysShowDateDescriptions;
            _Chart_DateDescriptionMode = settings.Chart_DateDescriptionMode;
            _Chart_DisplayPhotos = settings.Chart_DisplayPhotos;
            _Chart_DisplayInLaws = settings.Chart_DisplayInLaws;
            _Chart_DisplayIcons = settings.Chart_DisplayIcons;
            _Chart_DisplayNonBiologicals = settings.Chart_DisplayNonBiologicals;
            _Chart_DisplayContactDetails = settings.Chart_DisplayContactDetails;
            _Chart_DisplayNote = settings.Chart_DisplayNote;
            _Chart_DisplayMultipleBirths = settings.Chart_DisplayMultipleBirths;
            _Chart_DisplayAges = settings.Chart_DisplayAges;
            _Chart_DisplayOccupations = settings.Chart_DisplayOccupations;
            _Chart_AncestorsShowChildren = settings.Chart_AncestorsShowChildren;
            _Chart_AncestorsShowSpouses = settings.Chart_AncestorsShowSpouses;
            _Chart_FanShowChildren = settings.Chart_FanShowChildren;
            _Chart_FanShowSpouses = settings.Chart_FanShowSpouses;
            _Chart_FanMode = settings.Chart_FanMode;
            _Chart_MaxSiblings = settings.Chart_MaxSiblings;
            _Chart_MaxChildren = settings.Chart_MaxChildren;
            _Chart_MaxSpouses = settings.Chart_MaxSpouses;
            _Chart_ReverseSexes = settings.Chart_ReverseSexes;
            _Chart_ShowColorsOnly = settings.Chart_ShowColorsOnly;
            _Chart_FanColorMode = settings.Chart_FanColorMode;
            _Chart_AncestorsColorMode = settings.Chart_AncestorsColorMode;
            _Chart_ShowSubTextInDifferentStyle = settings.Chart_ShowSubTextInDifferentStyle;

            object fontFamily;
            // The app font is used when the stored family is the catalog default or null. The
            // result, held as object, is then cast to FontFamily.
            if (FontCatalog.IsDefault(settings.Chart_FontFamily))
                fontFamily = FontCatalog.GetAppFont();
            else
                fontFamily = settings.Chart_FontFamily ?? FontCatalog.GetAppFont();
            _Chart_FontFamily = (FontFamily)fontFamily;
            // The typeface always uses the normal style, weight and stretch of the chosen family.
            _ChartTypeface = new Typeface(_Chart_FontFamily, FontStyles.Normal, FontWeights.Normal, FontStretches.Normal);

            // For example, a stored size of 12 times a theme scale of 1.25 gives 15, which is
            // inside the 9 and 30 bounds. Sub-text then becomes 15 × 0.94 = 14.1, or stays 15 when
            // sub-text shares the main style.
            ChartTextSize = MathHelpers.Clamp(settings.Chart_FontSize * settings.Themes_TextSize, 9d, 30d);
            ChartSubTextSize = _Chart_ShowSubTextInDifferentStyle ? ChartTextSize * 0.94 : ChartTextSize;

            // Connector thickness uses bounds 0.5 and 3. CreatePen reads this value, so it must be
            // set before any pen is built.
            _Chart_ConnectorThickness = MathHelpers.Clamp(settings.Chart_ConnectorThickness, 0.5, 3d);
            _ChartFanGenerations = MathHelpers.Clamp(settings.Chart_FanGenerations, 4, 10);
            _ChartAncestorsGenerations = MathHelpers.Clamp(settings.Chart_AncestorsGenerations, 4, 8);

            // Called only after every field is written, so anything it triggers sees the complete
            // new set of values.
            ApplicationHub.Instance.RaiseSorted();
        }

        // Rebuilds the fonts, pens and brushes used to draw the chart from the current theme
        private static void RefreshChartStyles()
        {
            // The old tables are emptied before any early return. Holders of the previous
            // references therefore lose their entries even when no new tables are built.
            if (_ThemePens != null)
                _ThemePens.Clear();
            if (_ThemeBrushes != null)
                _ThemeBrushes.Clear();

            // Without a running Application there are no resources to look up. The method then
            // also skips the font, size and thickness update.
            if (Application.Current == null)
                return;

            Settings settings = Settings.Default;

            // Re-reads the sub-text flag, font, text scale and thickness, so a refresh alone picks
            // up changes to them. The display flags and limits are not re-read here.
            _Chart_ShowSubTextInDifferentStyle = settings.Chart_ShowSubTextInDifferentStyle;

            object fontFamily;
            if (FontCatalog.IsDefault(settings.Chart_FontFamily))
                fontFamily = FontCatalog.GetAppFont();
            else
                fontFamily = settings.Chart_FontFamily ?? FontCatalog.GetAppFont();
            _Chart_FontFamily = (FontFamily)fontFamily;
            _ChartTypeface = new Typeface(_Chart_FontFamily, FontStyles.Normal, FontWeights.Normal, FontStretches.Normal);

            ChartTextSize = MathHelpers.Clamp(settings.Chart_FontSize * settings.Themes_TextSize, 9d, 30d);
            ChartSubTextSize = _Chart_ShowSubTextInDifferentStyle ? ChartTextSize * 0.94 : ChartTextSize;

            _Chart_ConnectorThickness = MathHelpers.Clamp(settings.Chart_ConnectorThickness, 0.5, 3d);

            // Each key is also the resource key of its pen. Every pen goes through CreatePen,
            // which applies the connector thickness set just above.
            _ThemePens = new Dictionary<string, Pen>()
            {
                { LookupString(50388), CreatePen(LookupString(50388)) },
                { LookupString(50278), CreatePen(LookupString(50278)) },
                { LookupString(50334), CreatePen(LookupString(50334)) },
                { LookupString(50690), CreatePen(LookupString(50690)) },
                { LookupString(50564), CreatePen(LookupString(50564)) },
                { LookupString(50630), CreatePen(LookupString(50630)) },
                { LookupString(68282), CreatePen(LookupString(68282)) },
                { LookupString(68312), CreatePen(LookupString(68312)) },
                { LookupString(68378), CreatePen(LookupString(68378)) },
                { LookupString(68444), CreatePen(LookupString(68444)) },
                { LookupString(68508), CreatePen(LookupString(68508)) },
                { LookupString(68558), CreatePen(LookupString(68558)) },
                { LookupString(68634), CreatePen(LookupString(68634)) },
                { LookupString(68704), CreatePen(LookupString(68704)) }
            };

            // Most entries use one string as both dictionary key and resource key. In the later
            // block many keys point to a few shared resources and so hold the same brush object,
            // and one entry is a fixed white brush that ignores the theme. Keys must stay distinct
            // because the initializer calls Add, which throws on a repeat. A missing resource
            // gives a null value.
            _ThemeBrushes = new Dictionary<string, Brush>()
            {
                { LookupString(50444), FindResource<SolidColorBrush>(LookupString(50444)) },
                { LookupString(50476), FindResource<SolidColorBrush>(LookupString(50476)) },
                { LookupString(50758), FindResource<SolidColorBrush>(LookupString(50758)) },
                { LookupString(50814), FindResource<SolidColorBrush>(LookupString(50814)) },
                { LookupString(50874), FindResource<SolidColorBrush>(LookupString(50874)) },
                { LookupString(68744), FindResource<SolidColorBrush>(LookupString(68744)) },
                { LookupString(68788), FindResource<SolidColorBrush>(LookupString(68788)) },
                { LookupString(68840), FindResource<SolidColorBrush>(LookupString(68840)) },
                { LookupString(68892), FindResource<SolidColorBrush>(LookupString(68892)) },
                { LookupString(68934), FindResource<SolidColorBrush>(LookupString(68934)) },
                { LookupString(68982), FindResource<SolidColorBrush>(LookupString(68982)) },
                { LookupString(69036), FindResource<SolidColorBrush>(LookupString(69036)) },
                { LookupString(69102), FindResource<SolidColorBrush>(LookupString(69102)) },
                { LookupString(69172), FindResource<SolidColorBrush>(LookupString(69172)) },
                { LookupString(69238), FindResource<SolidColorBrush>(LookupString(69238)) },
                { LookupString(69300), FindResource<SolidColorBrush>(LookupString(69300)) },
                { LookupString(69362), FindResource<SolidColorBrush>(LookupString(69362)) },
                { LookupString(69396), FindResource<SolidColorBrush>(LookupString(69396)) },
                { LookupString(69426), FindResource<SolidColorBrush>(LookupString(69426)) },
                { LookupString(69462), FindResource<SolidColorBrush>(LookupString(69462)) },
                { LookupString(69502), FindResource<SolidColorBrush>(LookupString(69502)) },
                { LookupString(69552), FindResource<SolidColorBrush>(LookupString(69552)) },
                { LookupString(69598), FindResource<SolidColorBrush>(LookupString(69598)) },
                { LookupString(69654), FindResource<SolidColorBrush>(LookupString(69654)) },
                { LookupString(69698), FindResource<SolidColorBrush>(LookupString(69698)) },
                { LookupString(69738), FindResource<SolidColorBrush>(LookupString(69738)) },
                { LookupString(69788), FindResource<SolidColorBrush>(LookupString(69788)) },
                { LookupString(69848), FindResource<SolidColorBrush>(LookupString(69848)) },
                { LookupString(69904), FindResource<SolidColorBrush>(LookupString(69904)) },
                { LookupString(69970), FindResource<SolidColorBrush>(LookupString(69970)) },
                { LookupString(70010), FindResource<SolidColorBrush>(LookupString(70010)) },
                { LookupString(70048), FindResource<SolidColorBrush>(LookupString(70048)) },
                { LookupString(70088), FindResource<SolidColorBrush>(LookupString(70088)) },
                { LookupString(70128), FindResource<SolidColorBrush>(LookupString(70128)) },
                { LookupString(70168), FindResource<LinearGradientBrush>(LookupString(70168)) },
                { LookupString(70226), FindResource<LinearGradientBrush>(LookupString(70226)) },
                { LookupString(70282), FindResource<SolidColorBrush>(LookupString(70282)) },
                { LookupString(70320), FindResource<SolidColorBrush>(LookupString(70320)) },
                { LookupString(70368), FindResource<SolidColorBrush>(LookupString(70368)) },
                { LookupString(70414), FindResource<SolidColorBrush>(LookupString(70414)) },
                { LookupString(70466), FindResource<SolidColorBrush>(LookupString(70466)) },
                { LookupString(70504), FindResource<SolidColorBrush>(LookupString(70504)) },
                { LookupString(70552), FindResource<SolidColorBrush>(LookupString(70552)) },
                { LookupString(70598), FindResource<SolidColorBrush>(LookupString(70598)) },
                { LookupString(70650), FindResource<SolidColorBrush>(LookupString(70650)) },
                { LookupString(70688), FindResource<SolidColorBrush>(LookupString(70688)) },
                { LookupString(70736), FindResource<SolidColorBrush>(LookupString(70736)) },
                { LookupString(70782), FindResource<SolidColorBrush>(LookupString(70782)) },
                { LookupString(70834), FindResource<SolidColorBrush>(LookupString(70834)) },
                { LookupString(70870), FindResource<SolidColorBrush>(LookupString(70870)) },
                { LookupString(70916), FindResource<SolidColorBrush>(LookupString(70916)) },
                { LookupString(70960), FindResource<SolidColorBrush>(LookupString(70960)) },
                { LookupString(71010), FindResource<SolidColorBrush>(LookupString(71010)) },
                { LookupString(71048), FindResource<SolidColorBrush>(LookupString(71048)) },
                { LookupString(71096), FindResource<SolidColorBrush>(LookupString(71096)) },
                { LookupString(71142), FindResource<SolidColorBrush>(LookupString(71142)) },
                { LookupString(71194), FindResource<LinearGradientBrush>(LookupString(71194)) },
                { LookupString(71248), FindResource<LinearGradientBrush>(LookupString(71248)) },
                { LookupString(71312), FindResource<LinearGradientBrush>(LookupString(71312)) },
                { LookupString(71374), FindResource<LinearGradientBrush>(LookupString(71374)) },
                { LookupString(71442), FindResource<LinearGradientBrush>(LookupString(71442)) },
                { LookupString(71498), FindResource<LinearGradientBrush>(LookupString(71498)) },
                { LookupString(71564), FindResource<LinearGradientBrush>(LookupString(71564)) },
                { LookupString(71628), FindResource<LinearGradientBrush>(LookupString(71628)) },
                { LookupString(71698), FindResource<SolidColorBrush>(LookupString(71726)) },
                { LookupString(71774), FindResource<SolidColorBrush>(LookupString(71824)) },
                { LookupString(71860), FindResource<SolidColorBrush>(LookupString(71908)) },
                { LookupString(71942), FindResource<SolidColorBrush>(LookupString(71824)) },
                { LookupString(71992), FindResource<SolidColorBrush>(LookupString(72042)) },
                { LookupString(72078), FindResource<SolidColorBrush>(LookupString(72128)) },
                { LookupString(72164), FindResource<LinearGradientBrush>(LookupString(72232)) },
                { LookupString(72286), FindResource<LinearGradientBrush>(LookupString(72352)) },
                { LookupString(72404), FindResource<SolidColorBrush>(LookupString(71824)) },
                { LookupString(72452), FindResource<SolidColorBrush>(LookupString(71824)) },
                { LookupString(72510), FindResource<SolidColorBrush>(LookupString(71824)) },
                { LookupString(72566), FindResource<SolidColorBrush>(LookupString(71824)) },
                { LookupString(72628), FindResource<SolidColorBrush>(LookupString(71824)) },
                { LookupString(72676), FindResource<SolidColorBrush>(LookupString(71824)) },
                { LookupString(72734), FindResource<SolidColorBrush>(LookupString(71824)) },
                { LookupString(72790), FindResource<SolidColorBrush>(LookupString(71824)) },
                { LookupString(72852), FindResource<SolidColorBrush>(LookupString(72128)) },
                { LookupString(72900), FindResource<SolidColorBrush>(LookupString(72128)) },
                { LookupString(72958), FindResource<SolidColorBrush>(LookupString(72128)) },
                { LookupString(73014), FindResource<SolidColorBrush>(LookupString(72128)) },
                { LookupString(73076), FindResource<SolidColorBrush>(LookupString(71908)) },
                { LookupString(73122), FindResource<SolidColorBrush>(LookupString(71908)) },
                { LookupString(73178), FindResource<SolidColorBrush>(LookupString(71908)) },
                { LookupString(73232), FindResource<SolidColorBrush>(LookupString(71908)) },
                { LookupString(73292), FindResource<SolidColorBrush>(LookupString(72042)) },
                { LookupString(73340), FindResource<SolidColorBrush>(LookupString(72042)) },
                { LookupString(73398), FindResource<SolidColorBrush>(LookupString(72042)) },
                { LookupString(73454), FindResource<SolidColorBrush>(LookupString(72042)) },
                { LookupString(73516), FindResource<LinearGradientBrush>(LookupString(72352)) },
                { LookupString(73580), FindResource<LinearGradientBrush>(LookupString(72352)) },
                { LookupString(73654), FindResource<LinearGradientBrush>(LookupString(72352)) },
                { LookupString(73726), FindResource<LinearGradientBrush>(LookupString(72352)) },
                { LookupString(73804), FindResource<LinearGradientBrush>(LookupString(72232)) },
                { LookupString(73870), FindResource<LinearGradientBrush>(LookupString(72232)) },
                { LookupString(73946), FindResource<LinearGradientBrush>(LookupString(72232)) },
                { LookupString(74020), FindResource<LinearGradientBrush>(LookupString(72232)) },
                { LookupString(74100), Brushes.White },
                { LookupString(51176), FindResource<SolidColorBrush>(LookupString(51176)) },
                { LookupString(51158), FindResource<SolidColorBrush>(LookupString(51158)) },
                { LookupString(51134), FindResource<SolidColorBrush>(LookupString(51134)) },
                { LookupString(51074), FindResource<SolidColorBrush>(LookupString(51074)) },
                { LookupString(51106), FindResource<SolidColorBrush>(LookupString(51106)) },
                { LookupString(50930), FindResource<SolidColorBrush>(LookupString(50930)) },
                { LookupString(50958), FindResource<SolidColorBrush>(LookupString(50958)) },
                { LookupString(50996), FindResource<SolidColorBrush>(LookupString(50996)) },
                { LookupString(51030), FindResource<SolidColorBrush>(LookupString(51030)) },
                { LookupString(74138), FindResource<SolidColorBrush>(LookupString(74138)) },
                { LookupString(74152), FindResource<SolidColorBrush>(LookupString(74152)) },
                { LookupString(74166), FindResource<SolidColorBrush>(LookupString(74166)) },
                { LookupString(74180), FindResource<SolidColorBrush>(LookupString(74180)) },
                { LookupString(74194), FindResource<SolidColorBrush>(LookupString(74194)) },
                { LookupString(74208), FindResource<SolidColorBrush>(LookupString(74208)) },
                { LookupString(74222), FindResource<SolidColorBrush>(LookupString(74222)) },
                { LookupString(74236), FindResource<SolidColorBrush>(LookupString(74236)) },
                { LookupString(74250), FindResource<SolidColorBrush>(LookupString(74250)) },
                { LookupString(74264), FindResource<SolidColorBrush>(LookupString(74264)) },
                { LookupString(74278), FindResource<SolidColorBrush>(LookupString(74278)) },
                { LookupString(74292), FindResource<SolidColorBrush>(LookupString(74292)) },
                { LookupString(74306), FindResource<SolidColorBrush>(LookupString(74306)) },
                { LookupString(74320), FindResource<SolidColorBrush>(LookupString(74320)) },
                { LookupString(74334), FindResource<SolidColorBrush>(LookupString(74334)) },
                { LookupString(74348), FindResource<SolidColorBrush>(LookupString(74348)) },
                { LookupString(74362), FindResource<SolidColorBrush>(LookupString(74362)) },
                { LookupString(74376), FindResource<SolidColorBrush>(LookupString(74376)) },
                { LookupString(74390), FindResource<SolidColorBrush>(LookupString(74390)) },
                { LookupString(74404), FindResource<SolidColorBrush>(LookupString(74404)) },
                { LookupString(74418), FindResource<SolidColorBrush>(LookupString(74418)) },
                { LookupString(74432), FindResource<SolidColorBrush>(LookupString(74432)) },
                { LookupString(74446), FindResource<SolidColorBrush>(LookupString(74446)) },
                { LookupString(74478), FindResource<SolidColorBrush>(LookupString(74478)) },
                { LookupString(74506), FindResource<SolidColorBrush>(LookupString(74506)) },
                { LookupString(74548), FindResource<SolidColorBrush>(LookupString(74548)) },
                { LookupString(74586), FindResource<SolidColorBrush>(LookupString(74586)) },
                { LookupString(74624), FindResource<SolidColorBrush>(LookupString(74624)) },
                { LookupString(74668), FindResource<SolidColorBrush>(LookupString(74668)) }
            };
        }

        /// <summary>
        /// TryFindResource returns null for a key it cannot find, and the cast passes that null
        /// through for reference types. A resource of a different type throws InvalidCastException.
        /// </summary>
        private static T FindResource<T>(object resourceKey)
        {
            return (T)Application.Current.TryFindResource(resourceKey);
        }

        /// <summary>
        /// All state is static and filled by the static constructor, so the instance constructor
        /// sets no fields.
        /// </summary>
        public ChartViewModel()
        {
            Bootstrapper.cwdq();
        }

        // Fetches the given pen resource and applies the connector thickness to it
        internal static Pen CreatePen(object PenResourceKey)
        {
            // A theme pen resource may be shared wherever that resource is used. Cloning gives a
            // separate, modifiable copy, so only the copy takes the connector thickness.
            Pen tmp = FindResource<Pen>(PenResourceKey);
            if (tmp != null)
            {
                // The line below is what creates the settable lineweight for lines in the chart
                tmp = tmp.Clone();
                tmp.Thickness = GetConnectorThickness();
                return tmp;
            }
            // When the pen resource is missing, this falls back to a black pen at the connector
            // thickness, so callers never receive null.
            return new Pen(Brushes.Black, GetConnectorThickness());
        }

        /// <summary>
        /// Every resource key, property-change name and reflected name in this class comes through
        /// here as a numeric id passed to StringTable.cwao.
        /// </summary>
        internal static string LookupString(int id)
        {
            return StringTable.cwao(id);
        }
    }
}
