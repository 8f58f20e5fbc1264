using fi;
using ez;
using ColorUtilities;
using DocumentViewerShadows;
using Focus;
using FontCatalogs;
using Localization3;
using Startup;
using Theming2;
using ThemeChangedEventArgs = Theming2.ThemeChangedEventArgs;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using Telvozo.MyFamilyTree.Properties;
using Telvozo.MyFamilyTree;

#nullable disable

namespace App.Theming
{
    /// <summary>
    /// Handles changing themes
    /// </summary>
    internal class ThemeManager : PropertyChangedBase
    {
        private static event EventHandler<ThemeChangedEventArgs> ThemeChanged;
        private static event EventHandler<EventArgs> ResourcesLoaded;
        private static event EventHandler<EventArgs> RefreshRequested;

        /// <summary>
        /// The windows handle
        /// </summary>
        private static IntPtr _handle;

        /// <summary>
        /// Windows API message handler
        /// </summary>
        private static HwndSource _hwndSource;

        /// <summary>
        /// The current theme
        /// </summary>
        private static AppTheme _currentTheme;

        /// <summary>
        /// The current color filter
        /// </summary>
        private static ColorFilters _currentFilter;

        /// <summary>
        /// The current font
        /// </summary>
        private static AppFont _currentFont;

        /// <summary>
        /// Private field to store the instance for the singleton pattern
        /// </summary>
        private static ThemeManager _instance;

        /// <summary>
        /// A value indicating whether the app theme is being changed
        /// </summary>
        private static bool _changingTheme;

        // roundness to use, depending on whether rounded corners are enabled
        private static readonly double s_cornerRadius;

        // the resource dictionaries to load for each theme
        private static readonly Dictionary<int, List<string>> s_themeDictionaries;

        /// <summary>
        /// Initializes the theme defaults
        /// </summary>
        static ThemeManager()
        {
            Bootstrapper.Initialize();
            _currentTheme = AppTheme.Light;
            _currentFilter = ColorFilters.None;
            _currentFont = AppFont.Default;
            // Computed once in the static constructor, so later changes to UseRoundedCorners do
            // not affect it.
            s_cornerRadius = UseRoundedCorners ? 2.0 : 0.0;
            s_themeDictionaries = new Dictionary<int, List<string>>
            {
                { -2, new List<string> { GetString(300876), GetString(300912), GetString(300954), GetString(300984), GetString(301012) } },
                { -1, new List<string> { GetString(300876), GetString(301060), GetString(300954), GetString(300984), GetString(301012) } },
                { 0, new List<string> { GetString(300876), GetString(301100), GetString(300984), GetString(301012) } },
                { 1, new List<string> { GetString(300876), GetString(301128), GetString(300984), GetString(301012) } },
                { 2, new List<string> { GetString(300876), GetString(301154), GetString(301060), GetString(301178), GetString(300984), GetString(301012) } },
                { 3, new List<string> { GetString(300876), GetString(301200), GetString(301060), GetString(301178), GetString(300984), GetString(301012) } },
                { 4, new List<string> { GetString(300876), GetString(301224), GetString(301060), GetString(301178), GetString(300984), GetString(301012) } },
                { 5, new List<string> { GetString(300876), GetString(301256), GetString(300912), GetString(301178), GetString(300984), GetString(301012) } },
                { 6, new List<string> { GetString(300876), GetString(301288), GetString(300984), GetString(301012) } },
                { 7, new List<string> { GetString(300876), GetString(301320), GetString(301352), GetString(301178), GetString(300984), GetString(301012) } },
                { 8, new List<string> { GetString(300876), GetString(301392), GetString(300912), GetString(301178), GetString(300984), GetString(301012) } },
                { 9, new List<string> { GetString(300876), GetString(301422), GetString(301352), GetString(301178), GetString(300984), GetString(301012) } },
                { 10, new List<string> { GetString(300876), GetString(301448), GetString(301352), GetString(301178), GetString(300984), GetString(301012) } },
            };
        }

        /// <summary>
        /// Creates the theme manager
        /// </summary>
        public ThemeManager()
        {
            Bootstrapper.Initialize();
        }

        public static void AddThemeChangedHandler(EventHandler<ThemeChangedEventArgs> handler)
        {
            ThemeChanged += handler;
        }

        public static void RemoveThemeChangedHandler(EventHandler<ThemeChangedEventArgs> handler)
        {
            ThemeChanged -= handler;
        }

        public static void AddResourcesLoadedHandler(EventHandler<EventArgs> handler)
        {
            ResourcesLoaded += handler;
        }

        public static void RemoveResourcesLoadedHandler(EventHandler<EventArgs> handler)
        {
            ResourcesLoaded -= handler;
        }

        public static void AddRefreshRequestedHandler(EventHandler<EventArgs> handler)
        {
            RefreshRequested += handler;
        }

        public static void RemoveRefreshRequestedHandler(EventHandler<EventArgs> handler)
        {
            RefreshRequested -= handler;
        }

        /// <summary>
        /// An application theme which supports rounded corners.
        /// </summary>
        public static bool UseRoundedCorners => true;

        /// <summary>
        /// Gets the roundness value to use based on what "rounded corners" theme setting is in use
        /// </summary>
        public static double GetTextScale()
        {
            return s_cornerRadius;
        }

        /// <summary>
        /// Gets the current zoom size
        /// </summary>
        internal static double ComputeZoomScale()
        {
            int zoom = 0;

            // Any exception from reading the setting leaves zoom at 0, which maps to 1.0.
            try
            {
                zoom = Settings.Default.Themes_DisplayZoom;   // the zoom value is saved
            }
            catch
            {
                // something went wrong - suppress and use the default
            }

            // Maps the saved zoom step to a scale factor, for example 3 gives 1.75 and 7 gives
            // 3.0. Steps 1 to 6 grow by 0.25 and steps 7 to 10 grow by 0.5.
            switch (zoom)
            {
                case 1:
                    return 1.25;
                case 2:
                    return 1.5;
                case 3:
                    return 1.75;
                case 4:
                    return 2.0;
                case 5:
                    return 2.25;
                case 6:
                    return 2.5;
                case 7:
                    return 3.0;
                case 8:
                    return 3.5;
                case 9:
                    return 4.0;
                case 10:
                    return 4.5;
                // Step 0, any value outside 1 to 10, and a failed settings read all give 100%.
                default:
                    return 1.0;                           // scale at 100%
            }
        }

        /// <summary>
        /// Gets or sets the current <see cref="AppTheme"/> to use
        /// </summary>
        public static AppTheme CurrentTheme
        {
            get => _currentTheme;

            set
            {
                // This runs before _currentTheme is replaced, so IsDarkTheme tests the theme being
                // left. The previous theme is saved only when leaving a non-dark theme, so
                // switching between two dark themes keeps the earlier light choice.
                if (!Instance.IsDarkTheme())
                {
                    // remember the last non-dark theme
                    Settings.Default.Themes_PreviousTheme = _currentTheme;
                }

                _currentTheme = value;
                UpdateCurrentTheme();                      // update the theme
                Settings.Default.Themes_CurrentTheme = _currentTheme; // remember it for the next time the app is opened

                // Raised after the settings are written, so listeners that read settings see the
                // new theme.
                ThemeManager.Instance.OnPropertyChanged(nameof(ThemeManager.CurrentTheme));
            }
        }

        /// <summary>
        /// Gets or sets the current <see cref="ColorFilters"/>
        /// </summary>
        public static ColorFilters CurrentFilter
        {
            get => _currentFilter;

            set
            {
                _currentFilter = value;
                Settings.Default.Themes_ColorFilter = _currentFilter;
                ThemeManager.Instance.OnPropertyChanged(nameof(ThemeManager.CurrentFilter));
            }
        }

        /// <summary>
        /// Gets or sets the current <see cref="AppFont"/>
        /// </summary>
        public static AppFont CurrentFont
        {
            get => _currentFont;

            set
            {
                // Read before the field is overwritten. The outgoing font goes to
                // PreviousDyslexicFont or to PreviousFont, and RestoreFontPreference later swaps
                // between those two slots.
                var oldFont = CurrentFont;

                if (oldFont == AppFont.Adys || oldFont == AppFont.OpenDyslexic || oldFont == AppFont.OpenDyslexicAlta)
                {
                    // the app switched away from a DyslexicFont, remember it
                    Settings.Default.Themes_PreviousDyslexicFont = _currentFont;
                }
                else
                {
                    // the app switched away from a non-DyslexicFont, remember that
                    Settings.Default.Themes_PreviousFont = _currentFont;
                }

                _currentFont = value;
                UpdateFont();
                Settings.Default.Themes_Font = _currentFont;

                ThemeManager.Instance.OnPropertyChanged(nameof(ThemeManager.CurrentFont));
                // UseDyslexicFriendlyFont is derived from the current font, so it is raised as
                // well.
                ThemeManager.Instance.OnPropertyChanged(nameof(ThemeManager.UseDyslexicFriendlyFont));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to use the dyslexic friendly <see cref="AppFont"/>
        /// </summary>
        public bool UseDyslexicFriendlyFont
        {
            get
            {
                AppFont font = _currentFont;

                return font == AppFont.Adys || font == AppFont.OpenDyslexic || font == AppFont.OpenDyslexicAlta;
            }

            set
            {
                // The assigned value is not read. Setting true or false both swap between the
                // remembered dyslexic and regular fonts.
                RestoreFontPreference();
                OnPropertyChanged(nameof(UseDyslexicFriendlyFont));
            }
        }

        /// <summary>
        /// Gets a value indicating whether to use the system theme
        /// </summary>
        public bool UseSystemTheme => SystemParameters.HighContrast;

        /// <summary>
        /// Determines whether the current <see cref="AppTheme"/> makes use of a dark background
        /// </summary>
        /// <returns><c>true</c> if the current <see cref="AppTheme"/> uses a dark background; otherwise, <c>false</c></returns>
        public bool IsDarkTheme()
        {
            AppTheme theme = _currentTheme;

            return theme == AppTheme.HCBlack || theme == AppTheme.HCWhite || theme == AppTheme.HC1 || theme == AppTheme.HC2
                || theme == AppTheme.Aquatic || theme == AppTheme.Desert || theme == AppTheme.Dusk || theme == AppTheme.NightSky;
        }

        /// <summary>
        /// Gets a value indicating whether high-contrast mode is enabled
        /// </summary>
        public bool UseHighContrast
        {
            get
            {
                // System high contrast overrides the app theme.
                if (UseSystemTheme)
                {
                    return true;
                }

                return IsDarkTheme();
            }
        }

        /// <summary>
        /// Determines whether the current theme is a light theme
        /// </summary>
        /// <returns><c>true</c> if the current theme is light; otherwise, <c>false</c></returns>
        public bool IsLightTheme()
        {
            if (UseSystemTheme)
            {
                // Under system high contrast, light versus dark is decided by the system window
                // colour, not by the app theme.
                return IsSystemColorBright();
            }

            AppTheme theme = _currentTheme;

            return theme == AppTheme.HCWhite || theme == AppTheme.Desert;
        }

        /// <summary>
        /// Determines whether the current theme is a night theme
        /// </summary>
        /// <returns><c>true</c> if the current theme is a night theme; otherwise, <c>false</c></returns>
        public bool IsNightMode()
        {
            if (UseSystemTheme)
            {
                // The inverse of the brightness test in IsLightTheme, so in system high contrast
                // exactly one of the two is true.
                return !IsSystemColorBright();
            }

            AppTheme theme = _currentTheme;

            return theme == AppTheme.HCBlack || theme == AppTheme.HC1 || theme == AppTheme.HC2
                || theme == AppTheme.Aquatic || theme == AppTheme.Dusk || theme == AppTheme.NightSky;
        }

        /// <summary>
        /// Gets the singleton instance of the theme manager.
        /// </summary>
        public static ThemeManager Instance => _instance ?? (_instance = new ThemeManager());

        /// <summary>
        /// Applies the theme, color filter and font saved in the settings
        /// </summary>
        public static void ApplySavedSettings()
        {
            // initialize the resources
            Application.Current.Resources = new ResourceDictionary();
            // Each setter also writes its value back to the settings and raises PropertyChanged.
            // The theme is applied first, onto the empty dictionary created above.
            CurrentTheme = Settings.Default.Themes_CurrentTheme;
            CurrentFilter = Settings.Default.Themes_ColorFilter;
            // Assigning the saved font runs the CurrentFont setter, which overwrites one of the
            // previous-font slots with the current default font.
            CurrentFont = Settings.Default.Themes_Font;
        }

        /// <summary>
        /// Switches between the light and the dark theme
        /// </summary>
        internal static void ToggleLightDark()
        {
            AppTheme theme = CurrentTheme;

            // Only Light and Dark toggle. Any other theme is left unchanged.
            if (theme == AppTheme.Light)
            {
                CurrentTheme = AppTheme.Dark;
            }
            else if (theme == AppTheme.Dark)
            {
                CurrentTheme = AppTheme.Light;
            }
        }

        /// <summary>
        /// Switches between the remembered dyslexic friendly font and the remembered regular font
        /// </summary>
        internal static void RestoreFontPreference()
        {
            AppFont font = CurrentFont;

            // The same three fonts are treated as dyslexic in the CurrentFont setter and in
            // UseDyslexicFriendlyFont. The three checks must stay in sync.
            if (font == AppFont.Adys || font == AppFont.OpenDyslexic || font == AppFont.OpenDyslexicAlta)
            {
                CurrentFont = Settings.Default.Themes_PreviousFont;
            }
            else
            {
                CurrentFont = Settings.Default.Themes_PreviousDyslexicFont;
            }
        }

        private static void OnThemeChanged(AppTheme theme)
        {
            // Copied to a local so that an unsubscribe between the null check and the call cannot
            // leave a null delegate to invoke.
            EventHandler<ThemeChangedEventArgs> handler = ThemeChanged;

            if (handler is not null)
            {
                // The sender is null because the event is static and there is no instance to pass.
                handler(null, new ThemeChangedEventArgs(theme));
            }
        }

        private static void OnRefreshRequested()
        {
            EventHandler<EventArgs> handler = RefreshRequested;

            if (handler is not null)
            {
                // Same pattern as OnThemeChanged: a local copy, a null sender and empty arguments.
                handler(null, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Asks listeners to refresh themselves
        /// </summary>
        internal static void NotifyRefreshRequested()
        {
            OnRefreshRequested();
        }

        private static void UpdateFont()
        {
            Settings settings;
            AppFont font;
            FontFamily fontFamily;

            settings = Settings.Default;

            // check which font has been selected
            font = _currentFont;

            switch (font)
            {
                // handle dyslexic-friendly font
                case AppFont.Adys:
                    fontFamily = (FontFamily)FontCatalog.ExtraFontThree;
                    break;
                case AppFont.OpenDyslexic:
                    fontFamily = (FontFamily)FontCatalog.ExtraFontOne;
                    break;
                case AppFont.OpenDyslexicAlta:
                    fontFamily = (FontFamily)FontCatalog.ExtraFontTwo;
                    break;
                // Every value other than the three dyslexic fonts falls back to the reserve font.
                default:
                    fontFamily = (FontFamily)FontCatalog.ReserveFont;
                    break;
            }

            // remember the font
            settings.ApplicationFont = fontFamily;

            // re-assign the text size so that it gets applied again
            settings.Themes_TextSize = settings.Themes_TextSize;

            // Raised after ApplicationFont and the text size are set, so listeners read the new
            // font.
            OnRefreshRequested();
        }

        /// <summary>
        /// Queries if the window color is a bright color
        /// </summary>
        /// <returns><c>true</c> if the window color is bright, otherwise <c>false</c></returns>
        private static bool IsSystemColorBright()
        {
            Color color = SystemColors.WindowColor;
            // Strictly greater than 145, so a brightness of exactly 145 counts as dark.
            return ColorUtilities.ColorExtensions.Brightness(color) > 145;
        }

        /// <summary>
        /// Updates the resources based on the current <see cref="AppTheme"/>
        /// </summary>
        private static void UpdateCurrentTheme()
        {
            // Re-entrancy guard. Anything that sets CurrentTheme while a reload is in progress
            // updates the field and the settings but skips loading resources. The flag is cleared
            // only after the ThemeChanged handlers have run.
            if (_changingTheme)
            {
                return;
            }

            _changingTheme = true;

            DefaultFocus.FocusMainWindowOnDispatcher();

            // Raised before the dictionaries are swapped, so handlers still see the old resources.
            ResourcesLoaded?.Invoke(null, EventArgs.Empty);

            // load dictionaries
            Application.Current.Resources.BeginInit();
            // Cleared first so that no dictionary from the previous theme stays merged alongside
            // the new ones.
            Application.Current.Resources.MergedDictionaries.Clear();

            // When system high contrast is on, the chosen app theme is ignored. Key -2 is used for
            // a bright window colour and -1 for a dark one.
            if (SystemParameters.HighContrast)
            {
                LoadDictionaries(s_themeDictionaries[IsSystemColorBright() ? -2 : -1]);
            }
            else
            {
                // Keys 0 to 10 match the integer values of AppTheme. A theme whose value has no
                // key here throws KeyNotFoundException.
                LoadDictionaries(s_themeDictionaries[(int)_currentTheme]);
            }

            Application.Current.Resources.EndInit();

            FontAssets.Prepare();
            FontAssets.Commit();
            PageShadowHelper.ApplyOutlineBrush();

            // Handlers run while _changingTheme is still true, so a theme change made from a
            // handler does not reload resources.
            OnThemeChanged(_currentTheme);

            _changingTheme = false;

            // Stores -1 while system high contrast is on; otherwise it stores the app theme's
            // integer value.
            Settings.Default.Themes_Index = SystemParameters.HighContrast ? -1 : (int)_currentTheme;

            ThemeManager.Instance.OnPropertyChanged(GetString(300722));
            ThemeManager.Instance.OnPropertyChanged(GetString(300754));
        }

        /// <summary>
        /// Adds the given resource dictionaries to the application resources
        /// </summary>
        /// <param name="names">The names of the dictionaries</param>
        private static void LoadDictionaries(IEnumerable<string> names)
        {
            // The busy scope is disposed even if LoadComponent throws partway through the list.
            using (new BusyScope(GetString(300788), BusyScope.BusyScopeMode.Instance, -1))
            {
                foreach (string name in names)
                {
                    Uri uri = new Uri(string.Format(CultureInfo.InvariantCulture, GetString(300842), name), UriKind.Relative);
                    // Order matters. When two merged dictionaries define the same key, WPF uses
                    // the one added last, so later names in each list override earlier ones.
                    Application.Current.Resources.MergedDictionaries.Add(Application.LoadComponent(uri) as ResourceDictionary);
                }
            }
        }

        /// <summary>
        /// Reloads the theme resources
        /// </summary>
        private static void RefreshThemeResources()
        {
            UpdateCurrentTheme();
        }

        /// <summary>
        /// Listens to the main window's messages
        /// </summary>
        internal static void HookWindowMessages()
        {
            if (Application.Current.MainWindow == null)
            {
                return;
            }

            // initialize the window handle
            _handle = new WindowInteropHelper(Application.Current.MainWindow).Handle;

            // The handle is zero until the window has been shown. No hook is added in that case,
            // and calling again later is needed.
            if (_handle == IntPtr.Zero)
            {
                return;
            }

            // add handlers for future messages
            _hwndSource = HwndSource.FromHwnd(_handle);

            if (_hwndSource != null)
            {
                // Each call adds another hook, so calling this more than once delivers each
                // message more than once.
                _hwndSource.AddHook(new HwndSourceHook(WindowMessageHandler));
            }
        }

        /// <summary>
        /// Handles windows messages
        /// </summary>
        /// <param name="hwnd">The window handle</param>
        /// <param name="msg">The message</param>
        /// <param name="wparam">The message's LoWord</param>
        /// <param name="lparam">the messages' HiWord (pointer)</param>
        /// <param name="handled">a flag set to <c>true</c> when handled here</param>
        /// <returns>0</returns>
        private static IntPtr WindowMessageHandler(IntPtr hwnd, int msg, IntPtr wparam, IntPtr lparam, ref bool handled)
        {
            switch (msg)
            {
                // WM_THEMECHANGED
                case 794:
                // WM_DWMCOLORIZATIONCOLORCHANGED
                case 798:
                    // reload the currently loaded theme
                    RefreshThemeResources();
                    // Marking the message as handled stops WPF from passing it to later hooks.
                    handled = true;
                    break;

                default:
                    break;
            }

            // Returns zero for every message, handled or not.
            return IntPtr.Zero;
        }

        /// <summary>
        /// Gets a string from the string table
        /// </summary>
        /// <param name="id">The string's id</param>
        /// <returns>The string</returns>
        internal static string GetString(int id)
        {
            return StringTable.GetString(id);
        }
    }
}
