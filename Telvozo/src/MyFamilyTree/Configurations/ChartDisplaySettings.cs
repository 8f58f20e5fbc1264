/*
 * Holds the family chart's display state in static fields. These are option flags and limits read
 * from the application's saved settings, plus pens, brushes, a font, a text size and control
 * templates looked up in the WPF application resources. The static constructor sets generation
 * defaults, loads the settings, loads the resources and builds the template table. It then
 * registers handlers so that later events reload resources or settings. A lazily created instance
 * exposes the generation limits and full-screen mode as notifying properties over the same static
 * fields, so every instance sees and changes one shared state.
 */
namespace MyFamilyTree.Configurations {
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using System.Windows;
    using System.Windows.Controls;
    using Telvozo.MyFamilyTree;
    using MyFamilyTree.Messages;
    using MyFamilyTree.Serialization;
    using System.Windows.Media;

    /// <summary>
    /// Derives from PropertyChangedBase so the instance properties can notify bindings. The first
    /// touch of any member, static or not, runs the static constructor, which reads
    /// Application.Current, so the type must not be used before the WPF Application exists.
    /// </summary>
    class ChartDisplaySettings : PropertyChangedBase {
        // -----------------------------------------------     Static Fields
        static FamilyChartGenerationOption generationDisplayOption;
        /// <summary>
        /// Starts at 5 in the static constructor. Nothing here stops a larger value being set; only
        /// a call to LimitGenerations pulls it back to 5.
        /// </summary>
        static int maxAncestorGenerations;
        /// <summary>
        /// Same start value and the same cap by LimitGenerations as the ancestor limit, shared by
        /// every instance through MaxDescendantGenerations.
        /// </summary>
        static int maxDescendantGenerations;
        /// <summary>
        /// Handle to a non-public instance property named IsFullScreen on Window, found by
        /// reflection once. It is null when Window has no such property, and the full-screen check
        /// then treats the window as not in that mode.
        /// </summary>
        static PropertyInfo fullScreenProperty;
        /// <summary>
        /// Created on first read of Instance and reused afterwards; all instance properties read
        /// and write static fields anyway.
        /// </summary>
        static ChartDisplaySettings instance;

        // -----------------------------------------------  Instance Properties
        public FamilyChartGenerationOption GenerationDisplayOption {
            get { return generationDisplayOption; }
            // No equality check, so assigning the value already held still raises PropertyChanged
            // and calls WriteError. LimitGenerations reassigns unchanged values, so it always
            // triggers both.
            set {
                generationDisplayOption = value;
                OnPropertyChanged("GenerationDisplayOption");
                // Runs after the notification, so PropertyChanged listeners have already seen the
                // new value when this call is made.
                AppEventHub.Instance.WriteError();
            }
        }

        public int MaxAncestorGenerations {
            get { return maxAncestorGenerations; }
            // Like the other generation setters, every assignment notifies and calls WriteError,
            // even with an unchanged value.
            set {
                maxAncestorGenerations = value;
                OnPropertyChanged("MaxAncestorGenerations");
                AppEventHub.Instance.WriteError();
            }
        }

        public int MaxDescendantGenerations {
            get { return maxDescendantGenerations; }
            // Same pattern as the ancestor limit: store, notify, then call WriteError, with no
            // range check here.
            set {
                maxDescendantGenerations = value;
                OnPropertyChanged("MaxDescendantGenerations");
                AppEventHub.Instance.WriteError();
            }
        }

        public bool IsFullScreen {
            get { return isFullScreen; }
            set {
                // An unchanged value returns at once, so no notification is raised and the window
                // is not touched.
                if (isFullScreen == value) return;

                isFullScreen = value;
                OnPropertyChanged("IsFullScreen");

                // MainWindow can be null, for example before any window is shown. That case is
                // checked below, but Application.Current itself must be set.
                Window window = (Window)Application.Current.MainWindow;

                // The window is restyled only if it is maximized and loaded, and the reflected
                // IsFullScreen is either absent or false. A window in the normal state keeps its
                // style even though the flag and notification have changed.
                if (window != null && window.WindowState == WindowState.Maximized && window.IsLoaded
                    && !(fullScreenProperty != null && (bool)fullScreenProperty.GetValue(window, null))) {
                    // The window is hidden while style and resize mode change and shown again
                    // afterwards. WindowState is set to Maximized once more so it is maximized
                    // under the new border style.
                    window.Hide();
                    window.WindowStyle = isFullScreen ? WindowStyle.None : WindowStyle.SingleBorderWindow;
                    window.ResizeMode = isFullScreen ? ResizeMode.NoResize : ResizeMode.CanResize;
                    window.WindowState = WindowState.Maximized;
                    window.Show();
                }
            }
        }

        /// <summary>
        /// The full-screen flag is static like the other fields and starts false, so a new instance
        /// never begins in full-screen mode.
        /// </summary>
        static bool isFullScreen;

        public static ChartDisplaySettings Instance {
            // The null check and the assignment are not guarded by a lock; the first caller to
            // find the field null creates the instance.
            get { return instance ?? (instance = new ChartDisplaySettings()); }
        }

        // -----------------------------------------------  Chart display options
        internal static bool ShowAncestors { 
            get { return showAncestors; }
            // Private setter: only LoadSettings in this class assigns these flags, so each one
            // holds the value from the most recent settings load.
            private set { showAncestors = value; }
        }
        static bool showAncestors;

        internal static bool ShowDescendants { 
            get { return showDescendants; }
            private set { showDescendants = value; }
        }
        static bool showDescendants;

        internal static bool ShowSpouses { 
            get { return showSpouses; }
            private set { showSpouses = value; }
        }
        static bool showSpouses;

        internal static bool DisplayCurrentSpouse { 
            get { return displayCurrentSpouse; }
            private set { displayCurrentSpouse = value; }
        }
        static bool displayCurrentSpouse;

        internal static bool DisplayMarriageDates { 
            get { return displayMarriageDates; }
            private set { displayMarriageDates = value; }
        }
        static bool displayMarriageDates;

        internal static bool DisplayNonBiologicals { 
            get { return displayNonBiologicals; }
            private set { displayNonBiologicals = value; }
        }
        static bool displayNonBiologicals;

        internal static bool DisplayAuntsUncles { 
            get { return displayAuntsUncles; }
            private set { displayAuntsUncles = value; }
        }
        static bool displayAuntsUncles;

        internal static bool DisplaySiblings { 
            get { return displaySiblings; }
            private set { displaySiblings = value; }
        }
        static bool displaySiblings;

        internal static bool DisplaySpouseAncestors { 
            get { return displaySpouseAncestors; }
            private set { displaySpouseAncestors = value; }
        }
        static bool displaySpouseAncestors;

        internal static bool DisplayHalfSiblings { 
            get { return displayHalfSiblings; }
            private set { displayHalfSiblings = value; }
        }
        static bool displayHalfSiblings;

        internal static bool DisplayPreviousSpouses { 
            get { return displayPreviousSpouses; }
            private set { displayPreviousSpouses = value; }
        }
        static bool displayPreviousSpouses;

        internal static bool DisplayBloodlines { 
            get { return displayBloodlines; }
            private set { displayBloodlines = value; }
        }
        static bool displayBloodlines;

        internal static bool DisplayPhotos { 
            get { return displayPhotos; }
            private set { displayPhotos = value; }
        }
        static bool displayPhotos;

        internal static bool DisplayOutline { 
            get { return displayOutline; }
            private set { displayOutline = value; }
        }
        static bool displayOutline;

        internal static bool DisplayAges { 
            get { return displayAges; }
            private set { displayAges = value; }
        }
        static bool displayAges;

        internal static bool DisplayGenders { 
            get { return displayGenders; }
            private set { displayGenders = value; }
        }
        static bool displayGenders;

        internal static bool DisplayDates { 
            get { return displayDates; }
            private set { displayDates = value; }
        }
        static bool displayDates;

        internal static bool DisplayFiltered { 
            get { return displayFiltered; }
            private set { displayFiltered = value; }
        }
        static bool displayFiltered;

        internal static bool DisplaySimpleTreeLines { 
            get { return displaySimpleTreeLines; }
            private set { displaySimpleTreeLines = value; }
        }
        static bool displaySimpleTreeLines;

        internal static bool DisplayIcons { 
            get { return displayIcons; }
            private set { displayIcons = value; }
        }
        static bool displayIcons;

        /// <summary>
        /// Set from the same saved setting as ShowShortDate but not negated, so after each load
        /// exactly one of the two date flags is true.
        /// </summary>
        internal static bool ShowFullDate { 
            get { return showFullDate; }
            private set { showFullDate = value; }
        }
        static bool showFullDate;

        internal static bool ShowShortDate { 
            get { return showShortDate; }
            private set { showShortDate = value; }
        }
        static bool showShortDate;

        internal static bool DisplayRelationship { 
            get { return displayRelationship; }
            private set { displayRelationship = value; }
        }
        static bool displayRelationship;

        internal static bool DisplayNote { 
            get { return displayNote; }
            private set { displayNote = value; }
        }
        static bool displayNote;

        internal static bool DisplayInLaws { 
            get { return displayInLaws; }
            private set { displayInLaws = value; }
        }
        static bool displayInLaws;

        internal static bool DisplayContactDetails { 
            get { return displayContactDetails; }
            private set { displayContactDetails = value; }
        }
        static bool displayContactDetails;

        /// <summary>
        /// MaxSiblings, MaxChildren and MaxSpouses are copied straight from settings with no
        /// clamping; zero or negative values pass through unchanged.
        /// </summary>
        internal static int MaxSiblings { 
            get { return maxSiblings; }
            private set { maxSiblings = value; }
        }
        static int maxSiblings;

        internal static int MaxChildren { 
            get { return maxChildren; }
            private set { maxChildren = value; }
        }
        static int maxChildren;

        internal static int MaxSpouses { 
            get { return maxSpouses; }
            private set { maxSpouses = value; }
        }
        static int maxSpouses;

        // The options FamilyChartBuilder reads by these names: the same-sex filter of the family
        // chart, the two options the child-line renderer reads (bloodlines and simple tree lines)
        // and the two of the spouse line (marriage dates, and the date filter it fades by). No
        // setting's use shows it is the same-sex filter (DisplayGenders stands with the box
        // contents, DisplaySexes's one use, a redraw on a change of sex, fits the box colours as
        // well, and the readable twin FamilyChartBuilder never sets its own), so it stays off.
        internal static bool LoginAnnotation() => false;

        /// <summary>
        /// Each of these reads the static flag at call time rather than caching it, so a settings
        /// reload shows up on the next call.
        /// </summary>
        internal static bool SelectAnnotation() => DisplayBloodlines;

        internal static bool SetOrder() => DisplaySimpleTreeLines;

        internal static bool ConnectOrder() => DisplayMarriageDates;

        internal static bool PrintOrder() => DisplayFiltered;

        // ------------------------------------------------------  Chart resources
        internal static FontFamily ApplicationFont { 
            // Replaced on each LoadResources call by casting the saved ApplicationFont setting to
            // FontFamily.
            get { return applicationFont; }
            private set { applicationFont = value; }
        }
        static FontFamily applicationFont;

        /// <summary>
        /// The ChartTextSize application resource multiplied by the TextSize setting, recomputed on
        /// each resource load.
        /// </summary>
        internal static double ChartTextSize { 
            get { return chartTextSize; }
            private set { chartTextSize = value; }
        }
        static double chartTextSize;

        /// <summary>
        /// Keyed by resource name. An entry is null when the resource was not found, because
        /// TryFindResource returns null and casting null gives null.
        /// </summary>
        internal static Dictionary<string, Pen> PenResources { 
            get { return penResources; }
            private set { penResources = value; }
        }
        static Dictionary<string, Pen> penResources;

        /// <summary>
        /// Same lookup rules as the pens: a missing resource gives a null entry, while a resource
        /// of another brush type makes the cast throw.
        /// </summary>
        internal static Dictionary<string, Brush> BrushResources { 
            get { return brushResources; }
            private set { brushResources = value; }
        }
        static Dictionary<string, Brush> brushResources;

        /// <summary>
        /// Built only in the static constructor. LoadResources does not rebuild it, so the
        /// templates stay those found at first use even after a theme reload.
        /// </summary>
        internal static Dictionary<string, ControlTemplate> ControlTemplates {
            get { return controlTemplates; }
            private set { controlTemplates = value; }
        }
        static Dictionary<string, ControlTemplate> controlTemplates;

        // -----------------------------------------------  Static Constructors
        static ChartDisplaySettings() {
            // Defaults applied before anything is read, so the generation values are always 5, 5
            // and Custom at startup whatever the saved settings hold.
            generationDisplayOption = FamilyChartGenerationOption.Custom;
            maxAncestorGenerations = 5;
            maxDescendantGenerations = 5;
            // BindingFlags.NonPublic together with Instance is needed because the property is not
            // public; without a match GetProperty returns null.
            fullScreenProperty = typeof(Window).GetProperty("IsFullScreen", BindingFlags.Instance | BindingFlags.NonPublic);

            // The initial loads run directly, before any handler is registered. Settings come
            // first, then resources that scale text by the saved TextSize.
            LoadSettings();
            LoadResources();

            // Application.Current must be non-null here. Any exception in this constructor,
            // including a failed resource cast, surfaces as a TypeInitializationException and
            // leaves the type unusable for the rest of the process.
            Application application = Application.Current;

            // Each value is cast to ControlTemplate, so a missing key stores null while a resource
            // of another type throws an InvalidCastException.
            ControlTemplates = new Dictionary<string, ControlTemplate> {
                { "ChartControlTemplate", (ControlTemplate)application.TryFindResource("ChartControlTemplate") },
                { "UnknownChartControlTemplate", (ControlTemplate)application.TryFindResource("UnknownChartControlTemplate") },
                { "ExpandedChartControlTemplate", (ControlTemplate)application.TryFindResource("ExpandedChartControlTemplate") },
                { "FemaleChartControlTemplate", (ControlTemplate)application.TryFindResource("FemaleChartControlTemplate") },
                { "ChildChartControlTemplate", (ControlTemplate)application.TryFindResource("ChildChartControlTemplate") },
                { "SystemHebrewChartControlTemplate", (ControlTemplate)application.TryFindResource("SystemHebrewChartControlTemplate") },
                { "GenderlessChartControlTemplate", (ControlTemplate)application.TryFindResource("GenderlessChartControlTemplate") },
                { "FatherChartControlTemplate", (ControlTemplate)application.TryFindResource("FatherChartControlTemplate") },
                { "ChartSeperatorTemplate", (ControlTemplate)application.TryFindResource("ChartSeperatorTemplate") }
            };

            // Registered last, after the first loads. From then on both this handler and the one
            // passed to DefineMapper call LoadResources again, while InitPredicate's handler calls
            // LoadSettings.
            AppThemeManager.RestartMapper(new EventHandler<Telvozo.Records.AppThemeChangedEventArgs>(OnTreeLoaded));
            AppThemeManager.DefineMapper(new EventHandler<EventArgs>(OnMapperDefined));
            AppEventHub.Instance.InitPredicate(new EventHandler(OnSettingsReloaded));
        }

        // --------------------------------------------------   Static Functions
        private static void OnTreeLoaded(object sender, Telvozo.Records.AppThemeChangedEventArgs e) => LoadResources();

        /// <summary>
        /// Ignores sender and arguments and reloads pens, brushes, font and text size;
        /// ControlTemplates is left as it is.
        /// </summary>
        private static void OnMapperDefined(object sender, EventArgs e) => LoadResources();

        /// <summary>
        /// Rereads every display flag and limit from Settings.Default; the generation limits and
        /// option are not part of this reload.
        /// </summary>
        private static void OnSettingsReloaded(object sender, EventArgs e) => LoadSettings();

        /// <summary>
        /// Caps both generation limits at 5, e.g. an ancestor limit of 8 becomes 5 and a descendant
        /// limit of 3 is reassigned as 3. The reassignment goes through the setters, so each one
        /// notifies and calls WriteError even when nothing changed.
        /// </summary>
        internal static void LimitGenerations() {
            Instance.MaxAncestorGenerations = Instance.MaxAncestorGenerations > 5 ? 5 : Instance.MaxAncestorGenerations;
            Instance.MaxDescendantGenerations = Instance.MaxDescendantGenerations > 5 ? 5 : Instance.MaxDescendantGenerations;

            FamilyChartGenerationOption option = Instance.GenerationDisplayOption;

            // Compares the option's underlying integer, so any value from 0 to 2 is replaced by
            // Custom. A value of 3 or more, or a negative one, is left alone.
            if (option >= 0 && (int)option <= 2)
                Instance.GenerationDisplayOption = FamilyChartGenerationOption.Custom;
        }

        /// <summary>
        /// Flips the flag through the IsFullScreen setter rather than the field, so notification
        /// and the window restyle both run.
        /// </summary>
        internal void ToggleFullScreen() => IsFullScreen = !isFullScreen;

        /// <summary>
        /// Copies each saved Chart_ setting into its static flag or limit. It runs once during
        /// static construction and again when the handler given to InitPredicate is raised.
        /// </summary>
        private static void LoadSettings() {
            Telvozo.MyFamilyTree.Properties.Settings settings = Telvozo.MyFamilyTree.Properties.Settings.Default;

            DisplayFiltered = settings.Chart_DisplayFiltered;
            DisplayOutline = settings.Chart_DisplayOutline;
            DisplaySimpleTreeLines = settings.Chart_DisplaySimpleTreeLines;
            DisplayGenders = settings.Chart_DisplayGenders;
            DisplaySpouseAncestors = settings.Chart_DisplaySpouseAncestors;
            DisplaySiblings = settings.Chart_DisplaySiblings;
            DisplayHalfSiblings = settings.Chart_DisplayHalfSiblings;
            DisplayCurrentSpouse = settings.Chart_DisplayCurrentSpouse;
            DisplayPreviousSpouses = settings.Chart_DisplayPreviousSpouses;
            DisplayAuntsUncles = settings.Chart_DisplayAuntsUncles;
            DisplayBloodlines = settings.Chart_DisplayBloodlines;
            DisplayRelationship = settings.Chart_DisplayRelationship;
            DisplayDates = settings.Chart_DisplayDates;
            DisplayMarriageDates = settings.Chart_DisplayMarriageDates;
            // Stored as the negation of Chart_ShowFullDate, so there is no separate saved value
            // for short dates; full and short dates always disagree.
            ShowShortDate = !settings.Chart_ShowFullDate;
            DisplayPhotos = settings.Chart_DisplayPhotos;
            DisplayInLaws = settings.Chart_DisplayInLaws;
            DisplayIcons = settings.Chart_DisplayIcons;
            DisplayNonBiologicals = settings.Chart_DisplayNonBiologicals;
            DisplayContactDetails = settings.Chart_DisplayContactDetails;
            DisplayNote = settings.Chart_DisplayNote;
            // ShowAncestors and ShowDescendants are read from settings named differently from
            // themselves, Chart_DisplayGenerationsAncestors and Chart_ShowChildren.
            ShowAncestors = settings.Chart_DisplayGenerationsAncestors;
            DisplayAges = settings.Chart_DisplayAges;
            ShowFullDate = settings.Chart_ShowFullDate;
            ShowDescendants = settings.Chart_ShowChildren;
            ShowSpouses = settings.Chart_ShowSpouses;
            MaxSiblings = settings.Chart_MaxSiblings;
            MaxChildren = settings.Chart_MaxChildren;
            MaxSpouses = settings.Chart_MaxSpouses;

            // Called once after every value has been assigned, so whatever it triggers sees a
            // complete set of new values rather than a half-loaded one.
            AppEventHub.Instance.WriteError();
        }

        /// <summary>
        /// Rereads font, text size, pens and brushes from settings and application resources. It
        /// runs at static construction and whenever either theme handler is raised, picking up
        /// resources the current theme supplies.
        /// </summary>
        private static void LoadResources() {
            Telvozo.MyFamilyTree.Properties.Settings settings = Telvozo.MyFamilyTree.Properties.Settings.Default;
            Application application = Application.Current;

            // A direct cast, so the saved ApplicationFont value must be a FontFamily; any other
            // type throws an InvalidCastException.
            ApplicationFont = (FontFamily)settings.ApplicationFont;
            // Unboxing requires the ChartTextSize resource to exist and be a double; a missing one
            // makes the unboxing throw. For example, a resource of 12 and a TextSize setting of
            // 1.5 give 18.
            ChartTextSize = (double)application.TryFindResource("ChartTextSize") * settings.TextSize;

            // The old dictionary is emptied before being replaced, so code that kept a reference
            // to it finds no entries rather than pens from the previous theme.
            Dictionary<string, Pen> pens = PenResources;

            if (pens != null)
                pens.Clear();

            // A new dictionary is assigned on every load, so callers that read PenResources again
            // get the current set.
            PenResources = new Dictionary<string, Pen> {
                { "PenBlack", (Pen)application.TryFindResource("PenBlack") },
                { "PenMaleBlue", (Pen)application.TryFindResource("PenMaleBlue") },
                { "PenFemaleCrimson", (Pen)application.TryFindResource("PenFemaleCrimson") },
                { "PenGenderlessAzure", (Pen)application.TryFindResource("PenGenderlessAzure") },
                { "PenYellow", (Pen)application.TryFindResource("PenYellow") },
                { "PenSiblings", (Pen)application.TryFindResource("PenSiblings") },
                { "PenSpouses", (Pen)application.TryFindResource("PenSpouses") },
                { "PenGenerations", (Pen)application.TryFindResource("PenGenerations") },
                { "PenDescendingLines", (Pen)application.TryFindResource("PenDescendingLines") },
                { "PenDescendingLines2", (Pen)application.TryFindResource("PenDescendingLines2") },
                { "PenDescendingLines3", (Pen)application.TryFindResource("PenDescendingLines3") },
                { "PenDescendingLines4", (Pen)application.TryFindResource("PenDescendingLines4") },
                { "PenDescendingLines5", (Pen)application.TryFindResource("PenDescendingLines5") },
                { "PenNonbiologicalDescendingLines", (Pen)application.TryFindResource("PenNonbiologicalDescendingLines") }
            };

            // Same clear-then-replace step as the pens: holders of the old brush dictionary see it
            // empty after a reload.
            Dictionary<string, Brush> brushes = BrushResources;

            if (brushes != null)
                brushes.Clear();

            // Each resource is cast to a specific type, SolidColorBrush or LinearGradientBrush. A
            // theme that supplies the other brush type under one of these keys makes the whole
            // load throw, while a missing key only gives a null entry.
            BrushResources = new Dictionary<string, Brush> {
                { "BrushGreenYellow", (SolidColorBrush)application.TryFindResource("BrushGreenYellow") },
                { "BrushGold", (SolidColorBrush)application.TryFindResource("BrushGold") },
                { "BrushCrimson", (SolidColorBrush)application.TryFindResource("BrushCrimson") },
                { "BrushAzure", (SolidColorBrush)application.TryFindResource("BrushAzure") },
                { "BrushOrange", (SolidColorBrush)application.TryFindResource("BrushOrange") },
                { "BrushSpring", (SolidColorBrush)application.TryFindResource("BrushSpring") },
                { "BrushViolet", (SolidColorBrush)application.TryFindResource("BrushViolet") },
                { "BrushRose", (LinearGradientBrush)application.TryFindResource("BrushRose") },
                { "BrushMale", (LinearGradientBrush)application.TryFindResource("BrushMale") },
                { "BrushMaleGradient", (SolidColorBrush)application.TryFindResource("BrushMaleGradient") },
                { "BrushFemale", (SolidColorBrush)application.TryFindResource("BrushFemale") },
                { "BrushFemaleGradient", (SolidColorBrush)application.TryFindResource("BrushFemaleGradient") },
                { "BrushGenderless", (SolidColorBrush)application.TryFindResource("BrushGenderless") },
                { "BrushGenderlessGradient", (SolidColorBrush)application.TryFindResource("BrushGenderlessGradient") },
                { "BrushMouseNonvital", (SolidColorBrush)application.TryFindResource("BrushMouseNonvital") },
                { "BrushMouseNonvitalGradient", (SolidColorBrush)application.TryFindResource("BrushMouseNonvitalGradient") },
                { "BrushMouseMale", (SolidColorBrush)application.TryFindResource("BrushMouseMale") },
                { "BrushMouseMaleGradient", (SolidColorBrush)application.TryFindResource("BrushMouseMaleGradient") },
                { "BrushMouseMaleOuterCorner", (SolidColorBrush)application.TryFindResource("BrushMouseMaleOuterCorner") },
                { "BrushMouseFemale", (SolidColorBrush)application.TryFindResource("BrushMouseFemale") },
                { "BrushMouseFemaleGradient", (SolidColorBrush)application.TryFindResource("BrushMouseFemaleGradient") },
                { "BrushMouseFemaleOuterCovers", (SolidColorBrush)application.TryFindResource("BrushMouseFemaleOuterCovers") },
                { "BrushFemaleOuterCorner", (SolidColorBrush)application.TryFindResource("BrushFemaleOuterCorner") },
                { "BrushMouseGenderless", (SolidColorBrush)application.TryFindResource("BrushMouseGenderless") },
                { "BrushMouseGenderlessGradient", (SolidColorBrush)application.TryFindResource("BrushMouseGenderlessGradient") },
                { "BrushMouseGenderlessInnerCorner", (SolidColorBrush)application.TryFindResource("BrushMouseGenderlessInnerCorner") },
                { "BrushOrnament", (SolidColorBrush)application.TryFindResource("BrushOrnament") },
                { "BrushDisabled", (SolidColorBrush)application.TryFindResource("BrushDisabled") },
                { "BrushMouseDead", (SolidColorBrush)application.TryFindResource("BrushMouseDead") },
                { "BrushMouseInnerCovers", (LinearGradientBrush)application.TryFindResource("BrushMouseInnerCovers") },
                { "BrushTextSeparator", (LinearGradientBrush)application.TryFindResource("BrushTextSeparator") },
                { "BrushText", (LinearGradientBrush)application.TryFindResource("BrushText") },
                { "Brush33", (LinearGradientBrush)application.TryFindResource("Brush33") },
                { "Brush34", (LinearGradientBrush)application.TryFindResource("Brush34") },
                { "Brush35", (LinearGradientBrush)application.TryFindResource("Brush35") },
                { "Brush36", (LinearGradientBrush)application.TryFindResource("Brush36") },
                { "Brush37", (LinearGradientBrush)application.TryFindResource("Brush37") },
                { "Brush38", (SolidColorBrush)application.TryFindResource("Brush38") },
                { "Brush39", (LinearGradientBrush)application.TryFindResource("Brush39") },
                { "Brush40", (SolidColorBrush)application.TryFindResource("Brush40") },
                { "Brush41", (LinearGradientBrush)application.TryFindResource("Brush41") },
                { "Brush42", (SolidColorBrush)application.TryFindResource("Brush42") },
                { "Brush43", (LinearGradientBrush)application.TryFindResource("Brush43") },
                { "Brush44", (SolidColorBrush)application.TryFindResource("Brush44") },
                { "Brush45", (LinearGradientBrush)application.TryFindResource("Brush45") },
                { "Brush46", (SolidColorBrush)application.TryFindResource("Brush46") },
                { "Brush47", (SolidColorBrush)application.TryFindResource("Brush47") },
                { "Brush48", (SolidColorBrush)application.TryFindResource("Brush48") },
                { "Brush49", (SolidColorBrush)application.TryFindResource("Brush49") },
                { "Brush50", (SolidColorBrush)application.TryFindResource("Brush50") },
                { "Brush51", (LinearGradientBrush)application.TryFindResource("Brush51") },
                { "Brush52", (LinearGradientBrush)application.TryFindResource("Brush52") },
                { "Brush53", (SolidColorBrush)application.TryFindResource("Brush53") },
                { "Brush54", (SolidColorBrush)application.TryFindResource("Brush54") },
                { "Brush55", (SolidColorBrush)application.TryFindResource("Brush55") },
                { "Brush56", (SolidColorBrush)application.TryFindResource("Brush56") },
                { "Brush57", (SolidColorBrush)application.TryFindResource("Brush57") },
                { "Brush58", (SolidColorBrush)application.TryFindResource("Brush58") },
                { "Brush59", (SolidColorBrush)application.TryFindResource("Brush59") },
                { "Brush60", (SolidColorBrush)application.TryFindResource("Brush60") },
                { "Brush61", (SolidColorBrush)application.TryFindResource("Brush61") },
                { "Brush62", (SolidColorBrush)application.TryFindResource("Brush62") },
                { "Brush63", (SolidColorBrush)application.TryFindResource("Brush63") },
                { "Brush64", (SolidColorBrush)application.TryFindResource("Brush64") },
                { "Brush65", (SolidColorBrush)application.TryFindResource("Brush65") },
                { "Brush66", (SolidColorBrush)application.TryFindResource("Brush66") },
                { "Brush67", (SolidColorBrush)application.TryFindResource("Brush67") },
                { "Brush68", (SolidColorBrush)application.TryFindResource("Brush68") },
                { "Brush69", (SolidColorBrush)application.TryFindResource("Brush69") },
                { "Brush70", (SolidColorBrush)application.TryFindResource("Brush70") },
                { "Brush71", (SolidColorBrush)application.TryFindResource("Brush71") },
                { "Brush72", (SolidColorBrush)application.TryFindResource("Brush72") },
                { "Brush73", (LinearGradientBrush)application.TryFindResource("Brush73") },
                { "Brush74", (LinearGradientBrush)application.TryFindResource("Brush74") },
                { "Brush75", (LinearGradientBrush)application.TryFindResource("Brush75") },
                { "Brush76", (LinearGradientBrush)application.TryFindResource("Brush76") },
                { "Brush77", (LinearGradientBrush)application.TryFindResource("Brush77") },
                { "Brush78", (LinearGradientBrush)application.TryFindResource("Brush78") },
                { "Brush79", (LinearGradientBrush)application.TryFindResource("Brush79") },
                { "Brush80", (LinearGradientBrush)application.TryFindResource("Brush80") },
                { "Brush81", (SolidColorBrush)application.TryFindResource("Brush81") },
                { "Brush82", (LinearGradientBrush)application.TryFindResource("Brush82") },
                { "Brush83", (SolidColorBrush)application.TryFindResource("Brush83") },
                { "Brush84", (LinearGradientBrush)application.TryFindResource("Brush84") },
                { "Brush85", (SolidColorBrush)application.TryFindResource("Brush85") },
                { "Brush86", (LinearGradientBrush)application.TryFindResource("Brush86") },
                { "Brush87", (SolidColorBrush)application.TryFindResource("Brush87") },
                { "Brush88", (LinearGradientBrush)application.TryFindResource("Brush88") }
            };
        }
    }
}
