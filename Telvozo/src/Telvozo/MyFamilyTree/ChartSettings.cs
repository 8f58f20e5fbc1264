/*
 * Gathers the family chart's display settings in one place. Boolean and count options come from
 * the application's saved settings, while a font, a text size, pens, brushes and control templates
 * come from the application's resources. Every value lives in a static member, so instances carry
 * no state of their own and mainly serve as the source of property-change notices. The static
 * constructor loads everything on first use and hooks two events: a theme change re-reads the
 * resources and a display refresh re-reads the saved settings. Setting changes are announced
 * through AppEventManager.OnChartSettingsChanged, and the full-screen option also restyles the
 * main window.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Collections.Generic;
using System.Reflection;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// Any instance created with new reads and writes the same static fields as Instance, so a
    /// second instance is not a separate copy of the settings.
    /// </summary>
    internal class ChartSettings : PropertyChangedBase
    {
        /// <summary>
        /// These backing fields are static, so the instance properties below share one value across
        /// all instances. Only the static constructor and the setters assign them; ReloadSettings
        /// leaves them alone.
        /// </summary>
        private static FamilyChartGenerationOption m_generationDisplayOption;
        private static bool m_IsFullScreen;
        /// <summary>
        /// Both generation limits start at 5, the same ceiling ConstrainGenerationOptions clamps
        /// to.
        /// </summary>
        private static int m_MaxAncestorGenerations;
        private static int m_MaxDescendantGenerations;
        /// <summary>
        /// The IsFullScreen setter reads this as a bool from the main window; a true value stops
        /// the window from being restyled.
        /// </summary>
        private static PropertyInfo m_sSPIsFullScreen;
        /// <summary>
        /// Created lazily by Instance and then kept for the life of the process.
        /// </summary>
        private static ChartSettings m_instance;

        #region generation and screen properties

        public FamilyChartGenerationOption GenerationDisplayOption
        {
            get { return m_generationDisplayOption; }
            // There is no equality check, so assigning the current value again still raises both
            // the property notice and the chart-settings notice. The notice is raised on Instance,
            // whichever object the setter ran on.
            set
            {
                m_generationDisplayOption = value;
                Instance.OnPropertyChanged("GenerationDisplayOption");
                // This runs after the static field is updated, so a listener that reads the
                // property gets the new value.
                AppEventManager.Instance.OnChartSettingsChanged();
            }
        }

        public int MaxAncestorGenerations
        {
            get { return m_MaxAncestorGenerations; }
            // The setter does no range check; only ConstrainGenerationOptions caps the value, at
            // 5.
            set
            {
                m_MaxAncestorGenerations = value;
                Instance.OnPropertyChanged("MaxAncestorGenerations");
                AppEventManager.Instance.OnChartSettingsChanged();
            }
        }

        public int MaxDescendantGenerations
        {
            get { return m_MaxDescendantGenerations; }
            // Like MaxAncestorGenerations, the value is stored unchecked and both notices fire on
            // every assignment.
            set
            {
                m_MaxDescendantGenerations = value;
                Instance.OnPropertyChanged("MaxDescendantGenerations");
                AppEventManager.Instance.OnChartSettingsChanged();
            }
        }

        public bool IsFullScreen
        {
            get { return m_IsFullScreen; }
            set
            {
                // This guard means repeated assignments of the same value neither raise the notice
                // nor touch the window.
                if (m_IsFullScreen == value)
                    return;

                // The flag and the notice change before the window checks below, so they hold even
                // when the window is left as it was. For example, setting true while the window is
                // in the Normal state flips the flag but keeps the border.
                m_IsFullScreen = value;
                OnPropertyChanged("IsFullScreen");

                Window mainWindow = Application.Current.MainWindow;

                // Only a main window that exists, is loaded and is maximized gets restyled; any
                // other state leaves its style and resize mode unchanged.
                if (mainWindow == null || mainWindow.WindowState != WindowState.Maximized || !mainWindow.IsLoaded)
                    return;

                // If the reflected property exists and is true on the main window, the restyling
                // is skipped. When the lookup found no property, this check is passed over.
                if (m_sSPIsFullScreen != null && (bool)m_sSPIsFullScreen.GetValue(mainWindow, null))
                    return;

                // The window is hidden while its style and resize mode change and shown again
                // after its state is set back to Maximized. Full screen uses WindowStyle.None with
                // NoResize, which removes the border and title bar; leaving it restores
                // SingleBorderWindow with CanResize.
                mainWindow.Hide();
                mainWindow.WindowStyle = m_IsFullScreen ? WindowStyle.None : WindowStyle.SingleBorderWindow;
                mainWindow.ResizeMode = m_IsFullScreen ? ResizeMode.NoResize : ResizeMode.CanResize;
                mainWindow.WindowState = WindowState.Maximized;
                mainWindow.Show();
            }
        }
        #endregion

        #region display options
        /// <summary>
        /// Each display option below is static, can only be set inside this class and is filled by
        /// ReloadSettings from the saved setting with the matching Chart_ name. The static
        /// constructor runs ReloadSettings before any of them can be read.
        /// </summary>
        internal static bool DisplayGenders
        {
            get; private set;
        }

        internal static bool DisplayAges
        {
            get; private set;
        }

        internal static bool DisplayContactDetails
        {
            get; private set;
        }

        internal static bool DisplayNote
        {
            get; private set;
        }

        internal static bool DisplayPhotos
        {
            get; private set;
        }

        internal static bool DisplayIcons
        {
            get; private set;
        }

        internal static bool DisplayNonBiologicals
        {
            get; private set;
        }

        internal static bool DisplayRelationship
        {
            get; private set;
        }

        internal static bool DisplayCurrentSpouse
        {
            get; private set;
        }

        internal static bool DisplayPreviousSpouses
        {
            get; private set;
        }

        internal static bool DisplayDates
        {
            get; private set;
        }

        internal static bool DisplayMarriageDates
        {
            get; private set;
        }

        /// <summary>
        /// ShowShortDate and ShowFullDate both come from Chart_ShowFullDate, ShowShortDate as its
        /// negation, so exactly one of the two is true after each reload.
        /// </summary>
        internal static bool ShowShortDate
        {
            get; private set;
        }

        internal static bool ShowFullDate
        {
            get; private set;
        }

        internal static bool DisplayGenerationsAncestors
        {
            get; private set;
        }

        internal static bool ShowSpouses
        {
            get; private set;
        }

        internal static bool ShowChildren
        {
            get; private set;
        }

        internal static bool DisplaySpouseAncestors
        {
            get; private set;
        }

        internal static bool DisplayAuntsUncles
        {
            get; private set;
        }

        internal static bool DisplayInLaws
        {
            get; private set;
        }

        internal static bool DisplaySiblings
        {
            get; private set;
        }

        internal static bool DisplayFiltered
        {
            get; private set;
        }

        internal static bool DisplayHalfSiblings
        {
            get; private set;
        }

        internal static bool DisplayBloodlines
        {
            get; private set;
        }

        internal static bool DisplayOutline
        {
            get; private set;
        }

        internal static bool DisplaySimpleTreeLines
        {
            get; private set;
        }
        #endregion

        /// <summary>
        /// The font is read from saved settings but inside LoadResources, so it is refreshed on a
        /// theme change, not on a display refresh.
        /// </summary>
        internal static FontFamily ApplicationFont
        {
            get; private set;
        }
        /// <summary>
        /// MaxChildren, MaxSiblings and MaxSpouses are copied from saved settings by ReloadSettings
        /// with no range check.
        /// </summary>
        internal static int MaxChildren
        {
            get; private set;
        }
        internal static int MaxSiblings
        {
            get; private set;
        }
        internal static int MaxSpouses
        {
            get; private set;
        }
        /// <summary>
        /// This is set from the ChartTextSize resource by LoadResources and re-read on each theme
        /// change.
        /// </summary>
        internal static double ChartTextSize
        {
            get;
            private set;
        }

        /// <summary>
        /// Pens and Brushes are replaced with new dictionaries on every theme change.
        /// ControlTemplates is built once in the static constructor and is not rebuilt when the
        /// theme changes.
        /// </summary>
        internal static Dictionary<string, Pen> Pens { get; private set; }
        internal static Dictionary<string, Brush> Brushes { get; private set; }
        internal static Dictionary<string, ControlTemplate> ControlTemplates { get; private set; }

        /// <summary>
        /// Runs once, before the first use of any static member or the first instance. The
        /// generation defaults are set only here, so they are Custom, 5 and 5 at each start and are
        /// not restored from saved settings.
        /// </summary>
        static ChartSettings()
        {
            m_generationDisplayOption = FamilyChartGenerationOption.Custom;
            m_MaxAncestorGenerations = 5;
            m_MaxDescendantGenerations = 5;
            // The property is looked up once, by its exact name and as a non-public instance
            // member of Window. If the lookup finds nothing, m_sSPIsFullScreen stays null and the
            // IsFullScreen setter skips the check that reads it.
            m_sSPIsFullScreen = typeof(Window).GetProperty("sSPIsFullScreen", BindingFlags.Instance | BindingFlags.NonPublic);

            // ReloadSettings raises OnChartSettingsChanged from inside this constructor, before
            // LoadResources has filled the font, text size, pens and brushes.
            ReloadSettings();
            LoadResources();

            // TryFindResource returns null for a missing key, and casting null to ControlTemplate
            // gives null, so a missing template is stored as a null entry rather than failing
            // here. A resource of another type throws InvalidCastException.
            ControlTemplates = new Dictionary<string, ControlTemplate>
                    {
                        { "MarriageControlTemplate", (ControlTemplate)Application.Current.TryFindResource("MarriageControlTemplate") }
                        ,{ "ChildrenControlTemplate", (ControlTemplate)Application.Current.TryFindResource("ChildrenControlTemplate") }
                        ,{ "TwinsControlTemplate", (ControlTemplate)Application.Current.TryFindResource("TwinsControlTemplate") }
                        ,{ "HighlightedTernaryChildren", (ControlTemplate)Application.Current.TryFindResource("HighlightedTernaryChildren") }
                        ,{ "HighlightedQuadrupletChildren", (ControlTemplate)Application.Current.TryFindResource("HighlightedQuadrupletChildren") }
                        ,{ "HighlightedQuintupletChildren", (ControlTemplate)Application.Current.TryFindResource("HighlightedQuintupletChildren") }
                        ,{ "HighlightedSextupletChildren", (ControlTemplate)Application.Current.TryFindResource("HighlightedSextupletChildren") }
                        ,{ "HighlightedSeptupletChildren", (ControlTemplate)Application.Current.TryFindResource("HighlightedSeptupletChildren") }
                        ,{ "FlashControlTemplate", (ControlTemplate)Application.Current.TryFindResource("FlashControlTemplate") }
                    };

            // Both handlers are attached once and never removed, so every theme change re-reads
            // the resources for the life of the process.
            ThemeManager.ThemeChanged += (sender, e) => LoadResources();

            // ReloadSettings raises OnChartSettingsChanged itself, so each display refresh
            // produces one chart-settings notice after the options are re-read.
            AppEventManager.Instance.DisplayRefresh += (sender, e) => ReloadSettings();
        }

        // public static properties

        public static ChartSettings Instance
        {
            get
            {
                // The ?? assigns the field only while it is null, so the first read creates the
                // instance and later reads return the same one.
                return m_instance ?? (m_instance = new ChartSettings());
            }
        }

        internal static void ConstrainGenerationOptions()
        {
            // Values above 5 become 5, and values of 5 or less, negatives included, stay as they
            // are. For example, 8 becomes 5 and 3 stays 3. Each line assigns through the setter,
            // so both notices fire even when the value does not change.
            Instance.MaxAncestorGenerations = Instance.MaxAncestorGenerations > 5 ? 5 : Instance.MaxAncestorGenerations;
            Instance.MaxDescendantGenerations = Instance.MaxDescendantGenerations > 5 ? 5 : Instance.MaxDescendantGenerations;

            // The option is read once into a local, so the range test below works on one fixed
            // value.
            FamilyChartGenerationOption effectiveGenerationOption = Instance.GenerationDisplayOption;

            // Any option whose integer value is 0, 1 or 2 is replaced by Custom, which raises a
            // third round of notices. Other values are kept without a notice.
            if ((int)effectiveGenerationOption >= 0 && (int)effectiveGenerationOption <= 2)
                Instance.GenerationDisplayOption = FamilyChartGenerationOption.Custom;
        }

        // instance methods

        internal void ToggleFullScreen()
        {
            // This goes through the IsFullScreen setter with the negated flag, so the setter's
            // equality guard never stops it and the window checks and restyling run as usual.
            IsFullScreen = !m_IsFullScreen;
        }

        // private static methods

        private static void ReloadSettings()
        {
            // Each option is overwritten from Settings.Default on every call, so any value held
            // here is replaced by the saved one on the next display refresh.
            DisplayGenders = Telvozo.MyFamilyTree.Properties.Settings.Default.Chart_DisplayGenders;
            ShowShortDate = !Telvozo.MyFamilyTree.Properties.Settings.Default.Chart_ShowFullDate;
            DisplayFiltered = Telvozo.MyFamilyTree.Properties.Settings.Default.Chart_DisplayFiltered;
            DisplayAges = Telvozo.MyFamilyTree.Properties.Settings.Default.Chart_DisplayAges;
            DisplayNonBiologicals = Telvozo.MyFamilyTree.Properties.Settings.Default.Chart_DisplayNonBiologicals;
            DisplayRelationship = Telvozo.MyFamilyTree.Properties.Settings.Default.Chart_DisplayRelationship;
            DisplayPreviousSpouses = Telvozo.MyFamilyTree.Properties.Settings.Default.Chart_DisplayPreviousSpouses;
            DisplayAuntsUncles = Telvozo.MyFamilyTree.Properties.Settings.Default.Chart_DisplayAuntsUncles;
            DisplayDates = Telvozo.MyFamilyTree.Properties.Settings.Default.Chart_DisplayDates;
            ShowFullDate = Telvozo.MyFamilyTree.Properties.Settings.Default.Chart_ShowFullDate;
            DisplayHalfSiblings = Telvozo.MyFamilyTree.Properties.Settings.Default.Chart_DisplayHalfSiblings;
            DisplayCurrentSpouse = Telvozo.MyFamilyTree.Properties.Settings.Default.Chart_DisplayCurrentSpouse;
            DisplaySpouseAncestors = Telvozo.MyFamilyTree.Properties.Settings.Default.Chart_DisplaySpouseAncestors;
            DisplayGenerationsAncestors = Telvozo.MyFamilyTree.Properties.Settings.Default.Chart_DisplayGenerationsAncestors;
            DisplayNote = Telvozo.MyFamilyTree.Properties.Settings.Default.Chart_DisplayNote;
            DisplayContactDetails = Telvozo.MyFamilyTree.Properties.Settings.Default.Chart_DisplayContactDetails;
            DisplayIcons = Telvozo.MyFamilyTree.Properties.Settings.Default.Chart_DisplayIcons;
            DisplayPhotos = Telvozo.MyFamilyTree.Properties.Settings.Default.Chart_DisplayPhotos;
            DisplaySiblings = Telvozo.MyFamilyTree.Properties.Settings.Default.Chart_DisplaySiblings;
            DisplayInLaws = Telvozo.MyFamilyTree.Properties.Settings.Default.Chart_DisplayInLaws;
            DisplayMarriageDates = Telvozo.MyFamilyTree.Properties.Settings.Default.Chart_DisplayMarriageDates;
            ShowSpouses = Telvozo.MyFamilyTree.Properties.Settings.Default.Chart_ShowSpouses;
            ShowChildren = Telvozo.MyFamilyTree.Properties.Settings.Default.Chart_ShowChildren;
            DisplayBloodlines = Telvozo.MyFamilyTree.Properties.Settings.Default.Chart_DisplayBloodlines;
            DisplayOutline = Telvozo.MyFamilyTree.Properties.Settings.Default.Chart_DisplayOutline;
            DisplaySimpleTreeLines = Telvozo.MyFamilyTree.Properties.Settings.Default.Chart_DisplaySimpleTreeLines;

            // Unlike the generation limits, these counts are taken as saved, with no clamping.
            MaxChildren = Telvozo.MyFamilyTree.Properties.Settings.Default.Chart_MaxChildren;
            MaxSpouses = Telvozo.MyFamilyTree.Properties.Settings.Default.Chart_MaxSpouses;
            MaxSiblings = Telvozo.MyFamilyTree.Properties.Settings.Default.Chart_MaxSiblings;
            
            // The notice fires only after every option and count has been assigned, so listeners
            // see a complete set.
            AppEventManager.Instance.OnChartSettingsChanged();
        }

        private static void LoadResources()
        {
            ApplicationFont = Telvozo.MyFamilyTree.Properties.Settings.Default.ApplicationFont;

            // The unboxing cast requires the ChartTextSize resource to exist and hold a double. A
            // missing resource makes TryFindResource return null, and unboxing null throws.
            ChartTextSize = (double) Application.Current.TryFindResource("ChartTextSize");

            // The old dictionary is cleared before it is replaced, so any code still holding a
            // reference to it sees it empty rather than keeping the previous theme's pens.
            if (Pens != null)
                Pens.Clear();

            // Each key matches its resource key. A missing pen resource is stored as null, since
            // casting null to Pen gives null.
            Pens = new Dictionary<string, Pen>
                {
                     { "STPen1", (Pen)Application.Current.TryFindResource("STPen1") }
                    , { "STPen2", (Pen)Application.Current.TryFindResource("STPen2") }
                        , { "STPen3", (Pen)Application.Current.TryFindResource("STPen3") }
                        , { "STPen4", (Pen)Application.Current.TryFindResource("STPen4") }
                        , { "STPen5", (Pen)Application.Current.TryFindResource("STPen5") }
                        , { "STPen6", (Pen)Application.Current.TryFindResource("STPen6") }
                        , { "STPen7", (Pen)Application.Current.TryFindResource("STPen7") }
                        , { "STDotted1", (Pen)Application.Current.TryFindResource("STDotted1") }
                        , { "STDotted2", (Pen)Application.Current.TryFindResource("STDotted2") }
                        , { "STDotted3", (Pen)Application.Current.TryFindResource("STDotted3") }
                        , { "STDotted4", (Pen)Application.Current.TryFindResource("STDotted4") }
                        , { "STDotted5", (Pen)Application.Current.TryFindResource("STDotted5") }
                        , { "STDotted6", (Pen)Application.Current.TryFindResource("STDotted6") }
                        , { "STDotted7", (Pen)Application.Current.TryFindResource("STDotted7") }
                    };

            // The old brush dictionary is cleared first for the same reason as the pens.
            if (Brushes != null)
                Brushes.Clear();

            // Each cast names the brush type the resource is expected to have; some keys expect
            // SolidColorBrush and others LinearGradientBrush. A resource of a different type
            // throws InvalidCastException, and a missing one is stored as null. Keys match the
            // resource keys, so lookups by key find the theme's current brush.
            Brushes = new Dictionary<string, Brush>
                    {
                        { "MaleHighlightBrush", (SolidColorBrush)Application.Current.TryFindResource("MaleHighlightBrush") },
                        { "FemaleHighlightBrush", (SolidColorBrush)Application.Current.TryFindResource("FemaleHighlightBrush") },
                        { "SubtleHighlightBrush", (SolidColorBrush)Application.Current.TryFindResource("SubtleHighlightBrush") },
                        {"CardNormalBackgroundBrush", (SolidColorBrush)Application.Current.TryFindResource("CardNormalBackgroundBrush") },
                        {"CardAboveThreshold", (SolidColorBrush)Application.Current.TryFindResource("CardAboveThreshold") },
                        {"CardMothersFather", (SolidColorBrush)Application.Current.TryFindResource("CardMothersFather") },
                        {"CardNotBiological", (SolidColorBrush)Application.Current.TryFindResource("CardNotBiological") },
                        {"CardBelowThreshold", (LinearGradientBrush)Application.Current.TryFindResource("CardBelowThreshold") },
                        {"CardIsFiltered", (LinearGradientBrush)Application.Current.TryFindResource("CardIsFiltered") },
                        {"CardIsPatronym", (SolidColorBrush)Application.Current.TryFindResource("CardIsPatronym") },
                        {"CardHasDeathDate", (SolidColorBrush)Application.Current.TryFindResource("CardHasDeathDate") },
                        {"CardIsCurrentSpouse", (SolidColorBrush)Application.Current.TryFindResource("CardIsCurrentSpouse") },
                        {"CardIsDeceased", (SolidColorBrush)Application.Current.TryFindResource("CardIsDeceased") },
                        {"CardIsMale", (SolidColorBrush)Application.Current.TryFindResource("CardIsMale") },
                        {"CardIsFemale", (SolidColorBrush)Application.Current.TryFindResource("CardIsFemale") },
                        {"CardWasVisible", (SolidColorBrush)Application.Current.TryFindResource("CardWasVisible") },
                        {"CardIsVisible", (SolidColorBrush)Application.Current.TryFindResource("CardIsVisible") },
                        {"CardIsHighlighted", (SolidColorBrush)Application.Current.TryFindResource("CardIsHighlighted") },
                        {"CardIsMarkedDeleted", (SolidColorBrush)Application.Current.TryFindResource("CardIsMarkedDeleted") },
                        {"CardIsNotFiltered", (SolidColorBrush)Application.Current.TryFindResource("CardIsNotFiltered") },

                        {"GradientFilterTop", (SolidColorBrush)Application.Current.TryFindResource("GradientFilterTop") },
                        {"GradientFilterBottom", (SolidColorBrush)Application.Current.TryFindResource("GradientFilterBottom") },
                        {"GradientFilterMiddle", (SolidColorBrush)Application.Current.TryFindResource("GradientFilterMiddle") },
                        {"GradientFilterMember", (SolidColorBrush)Application.Current.TryFindResource("GradientFilterMember") },
                        {"GradientPreset0Top", (SolidColorBrush)Application.Current.TryFindResource("GradientPreset0Top") },
                        {"GradientPreset0Bottom", (SolidColorBrush)Application.Current.TryFindResource("GradientPreset0Bottom") },
                        {"GradientPreset0Middle", (SolidColorBrush)Application.Current.TryFindResource("GradientPreset0Middle") },
                        {"GradientPreset0Member", (SolidColorBrush)Application.Current.TryFindResource("GradientPreset0Member") },
                        {"GradientPreset0Flash", (SolidColorBrush)Application.Current.TryFindResource("GradientPreset0Flash") },
                        {"GradientPreset1Top", (LinearGradientBrush)Application.Current.TryFindResource("GradientPreset1Top") },
                        {"GradientPreset1Bottom", (LinearGradientBrush)Application.Current.TryFindResource("GradientPreset1Bottom") },
                        {"GradientPreset1Middle", (LinearGradientBrush)Application.Current.TryFindResource("GradientPreset1Middle") },
                        {"GradientPreset1Member", (LinearGradientBrush)Application.Current.TryFindResource("GradientPreset1Member") },
                        {"GradientPreset1Flash", (LinearGradientBrush)Application.Current.TryFindResource("GradientPreset1Flash") },
                        {"GradientPreset2Top", (LinearGradientBrush)Application.Current.TryFindResource("GradientPreset2Top") },
                        {"GradientPreset2Bottom", (LinearGradientBrush)Application.Current.TryFindResource("GradientPreset2Bottom") },
                        {"GradientPreset2Member", (LinearGradientBrush)Application.Current.TryFindResource("GradientPreset2Member") },
                        {"GradientPreset2Middle", (SolidColorBrush)Application.Current.TryFindResource("GradientPreset2Middle") },
                        {"GradientPreset2Flash", (LinearGradientBrush)Application.Current.TryFindResource("GradientPreset2Flash") },
                        {"GradientPreset3Top", (SolidColorBrush)Application.Current.TryFindResource("GradientPreset3Top") },
                        {"GradientPreset3Bottom", (LinearGradientBrush)Application.Current.TryFindResource("GradientPreset3Bottom") },
                        {"GradientPreset3Middle", (SolidColorBrush)Application.Current.TryFindResource("GradientPreset3Middle") },
                        {"GradientPreset3Member", (LinearGradientBrush)Application.Current.TryFindResource("GradientPreset3Member") },
                        {"GradientPreset3Flash", (SolidColorBrush)Application.Current.TryFindResource("GradientPreset3Flash") },
                        {"GradientPreset4Top", (LinearGradientBrush)Application.Current.TryFindResource("GradientPreset4Top") },
                        {"GradientPreset4Bottom", (SolidColorBrush)Application.Current.TryFindResource("GradientPreset4Bottom") },
                        {"GradientPreset4Middle", (SolidColorBrush)Application.Current.TryFindResource("GradientPreset4Middle") },
                        {"GradientPreset4Member", (SolidColorBrush)Application.Current.TryFindResource("GradientPreset4Member") },
                        {"GradientPreset4Flash", (SolidColorBrush)Application.Current.TryFindResource("GradientPreset4Flash") },
                        {"GradientPreset5Top", (SolidColorBrush)Application.Current.TryFindResource("GradientPreset5Top") },
                        {"GradientPreset5Bottom", (LinearGradientBrush)Application.Current.TryFindResource("GradientPreset5Bottom") },
                        {"GradientPreset5Middle", (LinearGradientBrush)Application.Current.TryFindResource("GradientPreset5Middle") },
                        {"GradientPreset5Member", (SolidColorBrush)Application.Current.TryFindResource("GradientPreset5Member") },
                        {"GradientPreset5Flash", (SolidColorBrush)Application.Current.TryFindResource("GradientPreset5Flash") },
                        {"GradientPreset6Top", (SolidColorBrush)Application.Current.TryFindResource("GradientPreset6Top") },
                        {"GradientPreset6Bottom", (SolidColorBrush)Application.Current.TryFindResource("GradientPreset6Bottom") },
                        {"GradientPreset6Middle", (SolidColorBrush)Application.Current.TryFindResource("GradientPreset6Middle") },
                        {"GradientPreset6Member", (SolidColorBrush)Application.Current.TryFindResource("GradientPreset6Member") },
                        {"GradientPreset6Flash", (SolidColorBrush)Application.Current.TryFindResource("GradientPreset6Flash") },
                        {"GradientPreset7Top", (SolidColorBrush)Application.Current.TryFindResource("GradientPreset7Top") },
                        {"GradientPreset7Bottom", (SolidColorBrush)Application.Current.TryFindResource("GradientPreset7Bottom") },
                        {"GradientPreset7Middle", (SolidColorBrush)Application.Current.TryFindResource("GradientPreset7Middle") },
                        {"GradientPreset7Member", (SolidColorBrush)Application.Current.TryFindResource("GradientPreset7Member") },
                        {"GradientPreset7Flash", (SolidColorBrush)Application.Current.TryFindResource("GradientPreset7Flash") },
                        {"GradientPreset8Top", (SolidColorBrush)Application.Current.TryFindResource("GradientPreset8Top") },
                        {"GradientPreset8Bottom", (SolidColorBrush)Application.Current.TryFindResource("GradientPreset8Bottom") },
                        {"GradientPreset8Middle", (SolidColorBrush)Application.Current.TryFindResource("GradientPreset8Middle") },
                        {"GradientPreset8Member", (SolidColorBrush)Application.Current.TryFindResource("GradientPreset8Member") },
                        {"GradientPreset8Flash", (SolidColorBrush)Application.Current.TryFindResource("GradientPreset8Flash") },
                        {"GradientPreset9Top", (SolidColorBrush)Application.Current.TryFindResource("GradientPreset9Top") },
                        {"GradientPreset9Bottom", (SolidColorBrush)Application.Current.TryFindResource("GradientPreset9Bottom") },
                        {"GradientPreset9Middle", (SolidColorBrush)Application.Current.TryFindResource("GradientPreset9Middle") },
                        {"GradientPreset9Member", (LinearGradientBrush)Application.Current.TryFindResource("GradientPreset9Member") },
                        {"GradientPreset9Flash", (LinearGradientBrush)Application.Current.TryFindResource("GradientPreset9Flash") },
                        {"GradientPreset10Top", (LinearGradientBrush)Application.Current.TryFindResource("GradientPreset10Top") },
                        {"GradientPreset10Bottom", (LinearGradientBrush)Application.Current.TryFindResource("GradientPreset10Bottom") },
                        {"GradientPreset10Middle", (LinearGradientBrush)Application.Current.TryFindResource("GradientPreset10Middle") },
                        {"GradientPreset10Member", (LinearGradientBrush)Application.Current.TryFindResource("GradientPreset10Member") },
                        {"GradientPreset10Flash", (LinearGradientBrush)Application.Current.TryFindResource("GradientPreset10Flash") },
                        {"GradientPreset11Top", (LinearGradientBrush)Application.Current.TryFindResource("GradientPreset11Top") },
                        {"GradientPreset11Bottom", (SolidColorBrush)Application.Current.TryFindResource("GradientPreset11Bottom") },
                        {"GradientPreset11Middle", (LinearGradientBrush)Application.Current.TryFindResource("GradientPreset11Middle") },
                        {"GradientPreset11Member", (SolidColorBrush)Application.Current.TryFindResource("GradientPreset11Member") },
                        {"GradientPreset11Flash", (LinearGradientBrush)Application.Current.TryFindResource("GradientPreset11Flash") },
                        {"CardIsSelected", (SolidColorBrush)Application.Current.TryFindResource("CardIsSelected") },
                        {"CardIsRoot", (LinearGradientBrush)Application.Current.TryFindResource("CardIsRoot") },
                        {"CardIsAdopted", (SolidColorBrush)Application.Current.TryFindResource("CardIsAdopted") },
                        {"CardIsStep", (LinearGradientBrush)Application.Current.TryFindResource("CardIsStep") }
                    };
        }
    }
}
