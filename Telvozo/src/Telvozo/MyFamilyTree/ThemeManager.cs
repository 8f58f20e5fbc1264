/*
 * Holds the app's theme, color filter and font as static state, saves each change to the
 * application settings and raises change notifications through a shared instance that is created
 * on first use. Setting the theme rebuilds the merged dictionaries of the application resources
 * from name lists keyed by theme number. Two negative keys are used instead while Windows high
 * contrast is on. Setting the font builds a FontFamily and stores it in settings. A hook on the
 * main window reapplies the theme when the system theme or composition changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;

namespace Telvozo.MyFamilyTree{
	class ThemeManager : PropertyChangedBase{
		/// <summary>
		/// Windows message numbers for WM_THEMECHANGED and WM_DWMCOMPOSITIONCHANGED; WndProc
		/// reapplies the theme on either one.
		/// </summary>
		private const int WmThemeChanged = 0x031A;
		private const int WmDwmCompositionChanged = 0x031E;

		/// <summary>
		/// The three dyslexic names form one group in UseOpenDyslexicFont, ToggleDyslexicFont,
		/// ApplyFont and the CurrentFont setter; StandardFont is the only other name those branches
		/// test.
		/// </summary>
		private const string StandardFont = "[unreadable string 1]";
		private const string OpenDyslexicFont = "[unreadable string 2]";
		private const string DyslexicFontVariant1 = "[unreadable string 3]";
		private const string DyslexicFontVariant2 = "[unreadable string 4]";
		private const string StandardFontFamily = "[unreadable string 5]";
		private const string EmbeddedFontBaseUri = "[unreadable string 6]";
		private const string EmbeddedFontFormat = "[unreadable string 7]";
		private const string ThemeDictionaryUriFormat = "[unreadable string 8]";
		private const string AeroDictionaryUri = "[unreadable string 9]";
		private const string ThemePropertyName = "[unreadable string 10]";
		private const string FilterPropertyName = "[unreadable string 11]";
		private const string FontPropertyName = "[unreadable string 12]";
		private const string DyslexicFontPropertyName = "[unreadable string 13]";

		/// <summary>
		/// Names put into ThemeDictionaryUriFormat by LoadDictionaries; the static constructor
		/// combines them into one list per theme key.
		/// </summary>
		private const string BaseDictionary = "[unreadable string 14]";
		private const string LightPaletteDictionary = "[unreadable string 15]";
		private const string SystemContrastDictionary = "[unreadable string 16]";
		private const string SharedDictionary1 = "[unreadable string 17]";
		private const string SharedDictionary2 = "[unreadable string 18]";
		private const string DarkPaletteDictionary = "[unreadable string 19]";
		private const string Theme0Dictionary = "[unreadable string 20]";
		private const string Theme1Dictionary = "[unreadable string 21]";
		private const string Theme2Dictionary = "[unreadable string 22]";
		private const string ContrastThemeDictionary = "[unreadable string 23]";
		private const string Theme3Dictionary = "[unreadable string 24]";
		private const string Theme4Dictionary = "[unreadable string 25]";
		private const string Theme5Dictionary = "[unreadable string 26]";
		private const string Theme6Dictionary = "[unreadable string 27]";

		private static IntPtr windowHandle;
		private static Object hwndSource;
		private static AppThemes currentTheme;
		private static ColorFilters currentFilter;
		private static string currentFont;
		private static readonly bool isInDesignMode;
		private static readonly ResourceDictionary aeroResources;
		private static ThemeManager instance;
		/// <summary>
		/// Guards against re-entry: if a ThemeChanging or ThemeChanged handler sets CurrentTheme,
		/// the nested ApplyTheme returns at once, so that value is stored and saved but no
		/// dictionaries are rebuilt for it.
		/// </summary>
		private static bool isApplyingTheme;
		/// <summary>
		/// Keys 0 to 6 match the int values of AppThemes that ApplyTheme looks up; -2 and -1 are
		/// the high-contrast lists for a light or dark system window color.
		/// </summary>
		private static readonly Dictionary<int, List<string>> themeDictionaries;

		public static event EventHandler<ThemeChangedEventArgs> ThemeChanged;
		public static event EventHandler<EventArgs> ThemeChanging;
		public static event EventHandler<EventArgs> FontChanged;

		public static AppThemes CurrentTheme{
			get{
				return currentTheme;
			}
			set{
				// Checked before currentTheme is overwritten, so PreviousAppTheme ends up holding
				// the last theme that was not one of these four values.
				if (currentTheme != AppThemes.HCWhite && currentTheme != AppThemes.HCBlack && currentTheme != AppThemes.HC1 && currentTheme != AppThemes.HC2){
					Properties.Settings.Default.PreviousAppTheme = currentTheme;
				}
				// ApplyTheme reads the field, so it must be assigned before the call.
				currentTheme = value;
				ApplyTheme();
				Properties.Settings.Default.AppTheme = currentTheme;
				Instance.OnPropertyChanged(ThemePropertyName);
			}
		}

		public static ColorFilters CurrentFilter{
			get{
				return currentFilter;
			}
			set{
				// Only stores, saves and notifies; no resources are rebuilt here.
				currentFilter = value;
				Properties.Settings.Default.ColorFilter = currentFilter;
				Instance.OnPropertyChanged(FilterPropertyName);
			}
		}

		public static string CurrentFont{
			get{
				return currentFont;
			}
			set{
				// The outgoing font is saved into its group's slot, which ToggleDyslexicFont later
				// reads back; a name in neither group is not saved.
				string previous = CurrentFont;
				if (previous == OpenDyslexicFont || previous == DyslexicFontVariant1 || previous == DyslexicFontVariant2){
					Properties.Settings.Default.PreviousDyslexicFont = currentFont;
				}
				else if (previous == StandardFont){
					Properties.Settings.Default.PreviousFont = currentFont;
				}
				currentFont = value;
				ApplyFont();
				Properties.Settings.Default.Font = currentFont;
				Instance.OnPropertyChanged(FontPropertyName);
				// Both are raised because UseOpenDyslexicFont is derived from currentFont.
				Instance.OnPropertyChanged(DyslexicFontPropertyName);
			}
		}

		public bool UseOpenDyslexicFont{
			get{
				string font = currentFont;
				return font == OpenDyslexicFont || font == DyslexicFontVariant1 || font == DyslexicFontVariant2;
			}
			// The assigned value is ignored: each set toggles, so setting true while a dyslexic
			// font is active switches back to PreviousFont.
			set{
				ToggleDyslexicFont();
				OnPropertyChanged(DyslexicFontPropertyName);
			}
		}

		public static List<string> Fonts{
			get{
				// A new list is built on each read, so changes made by callers are not kept.
				return new List<string>{ StandardFont, OpenDyslexicFont };
			}
		}

		public static ThemeManager Instance{
			get{
				return instance ?? (instance = new ThemeManager());
			}
		}

		public static void Initialize(){
			// The application's own resources (MyFamilyTreeApp.xaml) stay: ApplyTheme clears and
			// fills only the merged theme dictionaries.
			CurrentTheme = Properties.Settings.Default.AppTheme;
			// The theme is set first, so the dictionaries are built before the filter and font are
			// applied.
			CurrentFilter = Properties.Settings.Default.ColorFilter;
			CurrentFont = Properties.Settings.Default.Font;
		}

		internal static void ToggleTheme(){
			AppThemes theme = CurrentTheme;
			// Only Light and Dark swap with each other; any other theme is left as it is.
			if (theme == AppThemes.Light){
				CurrentTheme = AppThemes.Dark;
			}
			else if (theme == AppThemes.Dark){
				CurrentTheme = AppThemes.Light;
			}
		}

		internal static void ToggleDyslexicFont(){
			string font = CurrentFont;
			// A font outside both groups matches neither branch and stays unchanged.
			if (font == OpenDyslexicFont || font == DyslexicFontVariant1 || font == DyslexicFontVariant2){
				CurrentFont = Properties.Settings.Default.PreviousFont;
			}
			else if (font == StandardFont){
				CurrentFont = Properties.Settings.Default.PreviousDyslexicFont;
			}
		}

		private static void OnThemeChanged(AppThemes theme){
			EventHandler<ThemeChangedEventArgs> handler = ThemeChanged;
			if (handler != null){
				handler(null, new ThemeChangedEventArgs(theme));
			}
		}

		private static void OnFontChanged(){
			EventHandler<EventArgs> handler = FontChanged;
			if (handler != null){
				// Sender and args are both null, so handlers must not use e.
				handler(null, null);
			}
		}

		private static void ApplyFont(){
			string font = currentFont;
			if (font == OpenDyslexicFont || font == DyslexicFontVariant1 || font == DyslexicFontVariant2){
				// Loads the named face from the embedded font base URI instead of from installed
				// system fonts.
				Properties.Settings.Default.ApplicationFont = new FontFamily(new Uri(EmbeddedFontBaseUri), string.Format(EmbeddedFontFormat, currentFont));
			}
			else{
				Properties.Settings.Default.ApplicationFont = new FontFamily(StandardFontFamily);
			}
			OnFontChanged();
		}

		private static void ApplyTheme(){
			if (isApplyingTheme){
				return;
			}
			isApplyingTheme = true;
			// Runs before the dictionaries are cleared, as does ThemeChanging, so both happen
			// while the old resources are still in place.
			FocusManager.CommitFocusedTextBox();
			EventHandler<EventArgs> handler = ThemeChanging;
			if (handler != null){
				handler(null, null);
			}
			// Reset on every apply and set again only for non-high-contrast themes 2 to 6, the
			// lists that include ContrastThemeDictionary.
			Properties.Settings.Default.OverrideSpellCheckSquiggleColor = false;
			ResourceDictionary resources = Application.Current.Resources;
			// BeginInit and EndInit wrap the clear and re-add as one batch of changes to the
			// resource dictionary.
			resources.BeginInit();
			resources.MergedDictionaries.Clear();
			// Added first, so its keys have the lowest precedence among the merged dictionaries.
			if (!OSInfo.RunningOnVista){
				resources.MergedDictionaries.Add(aeroResources);
			}
			if (SystemParameters.HighContrast){
				// Brightness above 130 picks key -2 (the light palette list); 130 or less picks -1
				// (the dark palette list).
				LoadDictionaries(themeDictionaries[ColorExtensions.ComputeBrightness(SystemColors.WindowColor) > 130 ? -2 : -1]);
			}
			else{
				// The Dictionary indexer throws KeyNotFoundException for a theme value outside 0
				// to 6.
				LoadDictionaries(themeDictionaries[(int)currentTheme]);
				int themeIndex = (int)currentTheme;
				if (themeIndex >= 2 && themeIndex <= 6){
					Properties.Settings.Default.OverrideSpellCheckSquiggleColor = true;
				}
			}
			resources.EndInit();
			// Raised with currentTheme even when the high-contrast lists were loaded instead.
			OnThemeChanged(currentTheme);
			isApplyingTheme = false;
			// -1 is saved while high contrast is on; otherwise the theme number is saved.
			Properties.Settings.Default.AppThemeIndex = SystemParameters.HighContrast ? -1 : (int)currentTheme;
		}

		private static void LoadDictionaries(IEnumerable<string> names){
			foreach (string name in names){
				// Dictionaries are merged in list order, and later ones take precedence over
				// earlier ones for keys they share, so the shared dictionaries at the end of each
				// list win.
				// A theme dictionary that cannot be loaded (their markup is lost) is skipped, so the
				// start goes on with the application's own resources.
				try{
					// The as cast yields null if the loaded root is not a ResourceDictionary.
					Application.Current.Resources.MergedDictionaries.Add(Application.LoadComponent(new Uri(string.Format(ThemeDictionaryUriFormat, name), UriKind.Relative)) as ResourceDictionary);
				}
				catch{
				}
			}
		}

		private static void ReapplyTheme(){
			ApplyTheme();
		}

		internal static void HookWindowMessages(){
			Window mainWindow = Application.Current.MainWindow;
			if (mainWindow == null){
				return;
			}
			// The handle is IntPtr.Zero until the window's native window exists, and then the
			// method returns with no hook, so it must be called after that point.
			windowHandle = new WindowInteropHelper(mainWindow).Handle;
			if (windowHandle == IntPtr.Zero){
				return;
			}
			hwndSource = HwndSource.FromHwnd(windowHandle);
			HwndSource source = (HwndSource)hwndSource;
			if (source != null){
				source.AddHook(WndProc);
			}
		}

		private static IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled){
			if (msg == WmThemeChanged || msg == WmDwmCompositionChanged){
				// Runs before the theme is reapplied.
				Telvozo.Maps.VisibilityAnimation.ClearHookedElements();
				ReapplyTheme();
				// Setting handled keeps later hooks and the window's own processing from receiving
				// the message.
				handled = true;
			}
			return IntPtr.Zero;
		}

		private static ResourceDictionary LoadAeroResources(){
			try{
				// Returns null in design mode, on Vista, or when the load throws.
				return isInDesignMode || OSInfo.RunningOnVista ? null : Application.LoadComponent(new Uri(AeroDictionaryUri, UriKind.Relative)) as ResourceDictionary;
			}
			catch{
				return null;
			}
		}

		public ThemeManager(){
		}

		static ThemeManager(){
			currentTheme = AppThemes.Light;
			currentFilter = ColorFilters.None;
			currentFont = StandardFont;
			// Reads the default metadata value of IsInDesignMode, which WPF sets to true inside a
			// designer.
			isInDesignMode = (bool)DependencyPropertyDescriptor.FromProperty(DesignerProperties.IsInDesignModeProperty, typeof(FrameworkElement)).Metadata.DefaultValue;
			// Needs isInDesignMode, so it must come after the line above.
			aeroResources = LoadAeroResources();
			// Order within each list sets precedence, as LoadDictionaries describes.
			themeDictionaries = new Dictionary<int, List<string>>{
				{ -2, new List<string>{ BaseDictionary, LightPaletteDictionary, SystemContrastDictionary, SharedDictionary1, SharedDictionary2 } },
				{ -1, new List<string>{ BaseDictionary, DarkPaletteDictionary, SystemContrastDictionary, SharedDictionary1, SharedDictionary2 } },
				{ 0, new List<string>{ BaseDictionary, Theme0Dictionary, SharedDictionary1, SharedDictionary2 } },
				{ 1, new List<string>{ BaseDictionary, Theme1Dictionary, SharedDictionary1, SharedDictionary2 } },
				{ 2, new List<string>{ BaseDictionary, Theme2Dictionary, DarkPaletteDictionary, ContrastThemeDictionary, SharedDictionary1, SharedDictionary2 } },
				{ 3, new List<string>{ BaseDictionary, Theme3Dictionary, DarkPaletteDictionary, ContrastThemeDictionary, SharedDictionary1, SharedDictionary2 } },
				{ 4, new List<string>{ BaseDictionary, Theme4Dictionary, DarkPaletteDictionary, ContrastThemeDictionary, SharedDictionary1, SharedDictionary2 } },
				{ 5, new List<string>{ BaseDictionary, Theme5Dictionary, LightPaletteDictionary, ContrastThemeDictionary, SharedDictionary1, SharedDictionary2 } },
				{ 6, new List<string>{ BaseDictionary, Theme6Dictionary, LightPaletteDictionary, ContrastThemeDictionary, SharedDictionary1, SharedDictionary2 } }
			};
		}
	}
}
