/*
 * Keeps the application's theme, color filter and font in static state, mirrors each change into
 * Properties.Settings.Default, and rebuilds the merged resource dictionaries of
 * Application.Current. Setting CurrentTheme runs DisableParser, which empties the merged
 * dictionaries, reloads the list of dictionary names mapped to the theme (or to a high-contrast
 * key), and raises the static events around the rebuild. PostMapper switches fonts and records the
 * outgoing one so EnableParser can toggle back. InvokeParser loads the saved settings at startup.
 * RevertParser hooks the main window so that system theme messages trigger another rebuild. The
 * many small internal helpers at the end each perform one cast and one read, write or call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using Telvozo.Maps;
using Telvozo.MyFamilyTree;
using Telvozo.Records;
using Telvozo.Services;
using Telvozo.Stubs;
using MyFamilyTree.Identifiers;
using MyFamilyTree.Workers;

namespace MyFamilyTree.Messages
{
    partial class AppThemeManager : PropertyChangedBase
    {   
        /// <summary>
        /// Main window handle captured by RevertParser; it is stored but not read again in this
        /// class.
        /// </summary>
        private static IntPtr exporterAdapter;
        /// <summary>
        /// HwndSource for exporterAdapter, held as object and used only to attach the OrderMapper
        /// hook.
        /// </summary>
        private static Object _PageAdapter;
        /// <summary>
        /// Current theme. It starts as Light and is changed only through the CurrentTheme setter.
        /// </summary>
        private static AppThemes m_AttrAdapter;
        private static ColorFilters _CallbackAdapter;
        /// <summary>
        /// Current font name, held as object and cast to string wherever it is compared or
        /// formatted.
        /// </summary>
        private static Object m_InterpreterAdapter;
        /// <summary>
        /// Extra resource dictionary from SetupMapper. It is null when running on Vista or when
        /// loading fails, and DisableParser adds it only in the non-Vista case.
        /// </summary>
        private static readonly Object m_InfoAdapter;
        /// <summary>
        /// Raised by RateParser after each rebuild with the theme just applied; the sender is
        /// always null.
        /// </summary>
        private static EventHandler<AppThemeChangedEventArgs> _IdentifierAdapter;
        /// <summary>
        /// Raised by DisableParser before the merged dictionaries are cleared.
        /// </summary>
        private static EventHandler<EventArgs> m_ServerAdapter;
        /// <summary>
        /// Raised through MapParser after a font is applied and from ForgotParser; both the sender
        /// and the EventArgs are null.
        /// </summary>
        private static EventHandler<EventArgs> m_DatabaseAdapter;
        /// <summary>
        /// Lazily created singleton returned by Instance and used as the sender of PropertyChanged
        /// notifications from the static setters.
        /// </summary>
        private static Object m_AdvisorAdapter;
        /// <summary>
        /// Re-entrancy flag for DisableParser, so a handler that changes the theme during a rebuild
        /// does not start a nested one.
        /// </summary>
        private static bool _MockAdapter;
        /// <summary>
        /// Maps a theme's integer value (0 to 6), or -2/-1 for high contrast, to the ordered list
        /// of dictionary names that CountParser loads.
        /// </summary>
        private static readonly Dictionary<int, List<string>> _ConfigAdapter;

        /// <summary>
        /// Subscribes a handler to the theme-changed event. Because the delegate is static, the
        /// handler stays reachable until AddMapper removes it.
        /// </summary>
        public static void RestartMapper(EventHandler<AppThemeChangedEventArgs> res)
        {
            _IdentifierAdapter += res;
        }

        /// <summary>
        /// Unsubscribes a handler from the theme-changed event; removing a handler that was never
        /// added leaves the delegate unchanged.
        /// </summary>
        public static void AddMapper(EventHandler<AppThemeChangedEventArgs> setup)
        {
            _IdentifierAdapter -= setup;
        }

        /// <summary>
        /// Subscribes a handler that runs at the start of every rebuild, before any dictionaries
        /// are removed.
        /// </summary>
        public static void NewMapper(EventHandler<EventArgs> init)
        {
            m_ServerAdapter += init;
        }

        /// <summary>
        /// Unsubscribes a pre-rebuild handler added with NewMapper.
        /// </summary>
        public static void MoveMapper(EventHandler<EventArgs> value)
        {
            m_ServerAdapter -= value;
        }

        /// <summary>
        /// Subscribes a handler to the notification raised after the font is applied and by
        /// ForgotParser.
        /// </summary>
        public static void DefineMapper(EventHandler<EventArgs> instance)
        {
            m_DatabaseAdapter += instance;
        }

        /// <summary>
        /// Unsubscribes a handler added with DefineMapper.
        /// </summary>
        public static void RegisterMapper(EventHandler<EventArgs> spec)
        {
            m_DatabaseAdapter -= spec;
        }

        public static AppThemes CurrentTheme
        {
            get { return m_AttrAdapter; }
            // The setter records the old theme, stores the new one, rebuilds the resources, saves
            // the setting, and then notifies bindings. The rebuild happens before AppTheme is
            // written to settings.
            set
            {
                // The outgoing theme is copied to PreviousAppTheme only if it is not one of the
                // four HC values, so that setting keeps the last non-high-contrast choice.
                if (m_AttrAdapter != AppThemes.HCWhite &&
                    m_AttrAdapter != AppThemes.HCBlack &&
                    m_AttrAdapter != AppThemes.HC1 &&
                    m_AttrAdapter != AppThemes.HC2)
                    CheckDistributedInitializer(WriteDistributedInitializer(), m_AttrAdapter);
                m_AttrAdapter = value;
                // This runs DisableParser, which reads m_AttrAdapter, so the assignment above must
                // come first.
                RateDistributedInitializer();
                InstantiateDistributedInitializer(WriteDistributedInitializer(), m_AttrAdapter);
                // The notification goes through Instance because the property is static while
                // PropertyChanged belongs to the object.
                InvokeDistributedInitializer(ForgotDistributedInitializer(), CalculateDistributedInitializer(187908));
            }
        }

        /// <summary>
        /// Any specified color filter
        /// </summary>
        public static ColorFilters CurrentFilter
        {
            get { return _CallbackAdapter; }
            // Unlike CurrentTheme, the setter does not rebuild any dictionaries; it only saves the
            // filter and raises a change notification.
            set
            {
                _CallbackAdapter = value;
                CountDistributedInitializer(WriteDistributedInitializer(), _CallbackAdapter);
                InvokeDistributedInitializer(ForgotDistributedInitializer(), CalculateDistributedInitializer(187936));
            }
        }

        /// <summary>
        /// The Font to use for the application
        /// </summary>
        public static string ReflectMapper()
        {
            // Returns the stored font object cast to string, so it is null until a font is set,
            // although the static constructor sets a default.
            return (string) m_InterpreterAdapter;
        }

        /// <summary>
        /// Records the outgoing font in the matching Previous setting, stores the new font, applies
        /// it to ApplicationFont, saves it, and raises two property notifications.
        /// </summary>
        public static void PostMapper(object ident)
        {
            string font = (string)RegisterDistributedInitializer();
            // If the outgoing font matches any of the three entries in this group, it is saved as
            // PreviousDyslexicFont. Otherwise, only an exact match with the 147760 entry saves it
            // as PreviousFont. Any other value is recorded nowhere.
            if (RevertDistributedInitializer(font, CalculateDistributedInitializer(187966)) ||
                RevertDistributedInitializer(font, CalculateDistributedInitializer(187994)) ||
                RevertDistributedInitializer(font, CalculateDistributedInitializer(188030)))
            {
                AssetDistributedCustomer(WriteDistributedInitializer(), m_InterpreterAdapter);
            }
            else if (RevertDistributedInitializer(font, CalculateDistributedInitializer(147760)))
            {
                PrepareDistributedCustomer(WriteDistributedInitializer(), m_InterpreterAdapter);
            }
            m_InterpreterAdapter = ident;
            // CloneParser builds the FontFamily from the new m_InterpreterAdapter, so the
            // assignment on the line above must come first.
            ChangeDistributedCustomer();
            DefineDistributedCustomer(WriteDistributedInitializer(), m_InterpreterAdapter);
            InvokeDistributedInitializer(ForgotDistributedInitializer(), CalculateDistributedInitializer(188060));
            InvokeDistributedInitializer(ForgotDistributedInitializer(), CalculateDistributedInitializer(188086));
        }

        public bool UseOpenDyslexicFont
        {
            get
            {
                // True when the current font equals any of the same three entries that PostMapper
                // and EnableParser check.
                string font = (string) m_InterpreterAdapter;
                return RevertDistributedInitializer(font, CalculateDistributedInitializer(187966)) ||
                       RevertDistributedInitializer(font, CalculateDistributedInitializer(187994)) ||
                       RevertDistributedInitializer(font, CalculateDistributedInitializer(188030));
            }
            set
            {
                // The assigned value is never read; each set flips between fonts through
                // EnableParser and then notifies on this instance.
                DeleteDistributedCustomer();
                InvokeDistributedInitializer(this, CalculateDistributedInitializer(188086));
            }
        }

        /// <summary>
        /// A list of available fonts -- if new fonts are added, include that here.
        /// </summary>
        public static List<string> Fonts
        {
            // A new list is built on every get, so callers that modify it do not affect later
            // reads.
            get { return new List<string>() { (string)MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(147760), (string)MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(187966) }; }
        }

        public static AppThemeManager Instance
        {
            get
            {
                // Created on first access. The constructor calls TestDistributedCustomer just as
                // the static constructor does.
                return (AppThemeManager) (m_AdvisorAdapter ?? (m_AdvisorAdapter = new AppThemeManager()));
            }
        }

        #region METHODS

        /// <summary>
        /// Loads the saved theme, color filter and font into the application
        /// </summary>
        public static void InvokeParser()
        {
            // Replacing Resources with an empty dictionary drops everything loaded earlier. The
            // theme setter below then repopulates the merged dictionaries.
            StopDistributedCustomer(PatchDistributedCustomer(), new ResourceDictionary());
            // The saved theme is applied first, since its setter performs the full rebuild; the
            // filter and font follow.
            PostDistributedCustomer(ConcatDistributedCustomer(WriteDistributedInitializer()));
            CallDistributedCustomer(CompareDistributedCustomer(WriteDistributedInitializer()));
            // Goes through PostMapper, so the startup font is also recorded in a Previous setting
            // and applied to ApplicationFont.
            InterruptDistributedCustomer(CreateDistributedCustomer(WriteDistributedInitializer()));
        }

        /// <summary>
        /// Toggles between the light and the dark theme.
        /// </summary>
        internal static void WriteParser()
        {
            // Only Light and Dark swap with each other; any other theme leaves the call with no
            // effect.
            AppThemes curr = PublishDistributedCustomer();
            if (curr == AppThemes.Light)
                PostDistributedCustomer(AppThemes.Dark);
            else if (curr == AppThemes.Dark)
                PostDistributedCustomer(AppThemes.Light);
        }

        /// <summary>
        /// Toggles between the regular font and the dyslexia-friendly font.
        /// </summary>
        internal static void EnableParser()
        {
            // Reverses PostMapper. From a font in the three-entry group it restores PreviousFont;
            // from the 147760 entry it restores PreviousDyslexicFont; from any other font it does
            // nothing.
            string font = (string)RegisterDistributedInitializer();
            if (RevertDistributedInitializer(font, CalculateDistributedInitializer(187966)) ||
                RevertDistributedInitializer(font, CalculateDistributedInitializer(187994)) ||
                RevertDistributedInitializer(font, CalculateDistributedInitializer(188030)))
            {
                // PostMapper saves the font being left into PreviousDyslexicFont, so a later
                // toggle can return to it.
                InterruptDistributedCustomer(AddDistributedCustomer(WriteDistributedInitializer()));
                return;
            }
            if (RevertDistributedInitializer(font, CalculateDistributedInitializer(147760)))
            {
                InterruptDistributedCustomer(InsertDistributedCustomer(WriteDistributedInitializer()));
            }
        }

        private static void RateParser(AppThemes item)
        {
            // The null check avoids invoking a delegate with no subscribers. The event argument
            // carries the theme passed in, which DisableParser supplies as m_AttrAdapter.
            if(_IdentifierAdapter != null)
                _IdentifierAdapter(null, new AppThemeChangedEventArgs(item));
        }

        private static void MapParser()
        {
            if (m_DatabaseAdapter != null)
                m_DatabaseAdapter(null, null);
        }

        #endregion //METHODS

        #region MISC METHODS

        /// <summary>
        /// Notifies listeners of a color scheme change
        /// </summary>
        internal static void ForgotParser()
        {
            // Raises the same notification that CloneParser raises, without changing the font.
            CalcDistributedCustomer();
        }

        /// <summary>
        /// Sets the application font from the current font setting
        /// </summary>
        private static void CloneParser()
        {
            // For fonts in the three-entry group, the FontFamily is built from a base Uri plus a
            // family name formatted from a template with the font name. Other fonts use a plain
            // family-name string.
            string font = (string)m_InterpreterAdapter;
            if (RevertDistributedInitializer(font, CalculateDistributedInitializer(187966)) ||
                RevertDistributedInitializer(font, CalculateDistributedInitializer(187994)) ||
                RevertDistributedInitializer(font, CalculateDistributedInitializer(188030)))
            {
                CancelDistributedCustomer(WriteDistributedInitializer(), new FontFamily(new Uri((string)CalculateDistributedInitializer(9292)), (string)OrderDistributedCustomer(CalculateDistributedInitializer(188128), m_InterpreterAdapter)));
            }
            else
            {
                CancelDistributedCustomer(WriteDistributedInitializer(), new FontFamily((string)CalculateDistributedInitializer(188212)));
            }
            // Listeners are notified only after ApplicationFont has been written.
            CalcDistributedCustomer();
        }

        /// <summary>
        /// Loads a theme and overrides any current theme setting
        /// </summary>
        private static void DisableParser()
        {
            // Re-entry is rejected while a rebuild is running. The flag is cleared near the end,
            // before AppThemeIndex is written.
            if (_MockAdapter)
                return;
            _MockAdapter = true;
            // Commits the focused text box before its resources are swapped.
            CloneDistributedCustomer();
            EventHandler<EventArgs> handler = m_ServerAdapter;
            if (handler != null)
                handler(null, null);
            // The spell-check squiggle override is reset here and turned back on below only for
            // five standard themes.
            EnableDistributedCustomer(WriteDistributedInitializer(), false);
            // BeginInit and the matching EndInit below bracket the clear and reload of the merged
            // dictionaries on Application.Current.Resources.
            AwakeDistributedCustomer(RestartDistributedCustomer(PatchDistributedCustomer()));
            MoveDistributedCustomer(((ResourceDictionary) RestartDistributedCustomer(PatchDistributedCustomer())).MergedDictionaries);
            // The extra dictionary goes in first, so dictionaries loaded afterward take precedence
            // for any duplicate key, since later merged dictionaries win in WPF.
            if (!ListDistributedCustomer())
                ((ResourceDictionary) RestartDistributedCustomer(PatchDistributedCustomer())).MergedDictionaries.Add((ResourceDictionary) m_InfoAdapter);

            // In system high-contrast mode the saved theme is ignored. The key depends on the
            // brightness of the system window color: for example, 200 picks -2 and 100 picks -1,
            // and exactly 130 also picks -1.
            if (DestroyDistributedCustomer())
            {
                CountParser(_ConfigAdapter[ExcludeDistributedCustomer(PopDistributedCustomer()) > 130 ? -2 : -1]);
            }
            else
            {
                // The theme's integer value must be one of the keys 0 to 6 added in the static
                // constructor, or the Dictionary indexer throws KeyNotFoundException.
                CountParser(_ConfigAdapter[(int)m_AttrAdapter]);
                AppThemes curr = m_AttrAdapter;
                if (curr == AppThemes.WhiteNGreen ||
                    curr == AppThemes.WhiteNBlue ||
                    curr == AppThemes.BlueNGreen ||
                    curr == AppThemes.Winter ||
                    curr == AppThemes.Autumn)
                    EnableDistributedCustomer(WriteDistributedInitializer(), true);
            }
            CustomizeDistributedCustomer(RestartDistributedCustomer(PatchDistributedCustomer()));
            // Listeners receive m_AttrAdapter even in high-contrast mode, where the loaded
            // dictionaries came from a -2/-1 key.
            ViewDistributedCustomer(m_AttrAdapter);
            _MockAdapter = false;
            // In high-contrast mode the stored index is always HCBlack's value, whichever of keys
            // -2 or -1 was loaded.
            InitDistributedCustomer(WriteDistributedInitializer(), (int) (DestroyDistributedCustomer() ? AppThemes.HCBlack : m_AttrAdapter));
        }

        /// <summary>
        /// Adds resource dictionaries to the application
        /// </summary>
        /// <param name="task"></param>
        private static void CountParser(IEnumerable<string> task)
        {
            // Each name is formatted into a relative Uri through the 188248 template and loaded in
            // list order, so later names override earlier ones for the same key. A component that
            // is not a ResourceDictionary is added as null by the 'as' cast.
            foreach (string prop in task)
            {
                Application.Current.Resources.MergedDictionaries.Add(Application.LoadComponent(new Uri(string.Format((string)MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(188248), prop), UriKind.Relative)) as ResourceDictionary);
            }
        }

        private static void ComputeParser()
        {
            // Lets the window hook trigger a rebuild; it is subject to the same re-entrancy flag.
            DisableParser();
        }

        /// <summary>
        /// Sets up hooks so that systemic changes can update the theme on the fly
        /// </summary>
        internal static void RevertParser()
        {
            // This must run after the main window exists and its Win32 handle has been created.
            // Otherwise the method returns without installing a hook.
            if (FindDistributedCustomer(PatchDistributedCustomer()) == null)
                return;
            // The assignment inside the call stores the handle in exporterAdapter before it is
            // compared with IntPtr.Zero.
            if (ValidateDistributedCustomer(exporterAdapter = UpdateDistributedCustomer(new WindowInteropHelper((Window) FindDistributedCustomer(PatchDistributedCustomer()))), IntPtr.Zero))
                return;
            _PageAdapter = ReflectDistributedCustomer(exporterAdapter);
            object source = _PageAdapter;
            if (source != null)
            {
                ResetDistributedCustomer(source, new HwndSourceHook(OrderMapper)); // Handle window messages
            }
        }

        /// <summary>
        /// Implementing hook to handle Windows messages
        /// </summary>
        /// <param name="hwnd">The window handle</param>
        /// <param name="msg">The window message code</param>
        /// <param name="wParam">the 1st parameter</param>
        /// <param name="lParam">the 2nd parameter</param>
        /// <param name="handled">Handled: True/False</param>
        /// <returns></returns>
        private static IntPtr OrderMapper(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            // Hooked elements are cleared before the rebuild. Setting handled to true stops later
            // hooks on this window from seeing these messages.
            if (msg == 794 || msg == 798)
            {
                // WM_THEMECHANGED or WM_DWMCOMPOSITIONCHANGED
                IncludeDistributedCustomer();
                QueryDistributedCustomer();
                handled = true;
            }
            return IntPtr.Zero;
        }

        /// <summary>
        /// Gets the resource dictionary for modified text and colors of the application
        /// </summary>
        private static ResourceDictionary SetupMapper()
        {
            try
            {
                // On Vista no dictionary is loaded. Elsewhere any failure during loading is
                // swallowed and yields null, which m_InfoAdapter then holds.
                return ListDistributedCustomer() ? null : ConnectDistributedCustomer(new Uri((string)CalculateDistributedInitializer(188282), UriKind.Relative)) as ResourceDictionary;
            }
            catch
            {
                return null;
            }
        }

        #endregion // MISC METHODS
        public AppThemeManager()
        {
            TestDistributedCustomer();
        }
        static AppThemeManager()
        {
            // Sets the defaults before anything reads them: Light, no filter, and the 147760 font
            // entry. No resources are loaded here beyond m_InfoAdapter.
            TestDistributedCustomer();
            m_AttrAdapter = AppThemes.Light;
            _CallbackAdapter = ColorFilters.None;
            m_InterpreterAdapter = CalculateDistributedInitializer(147760);
            m_InfoAdapter = DisableDistributedCustomer();
            // Every list starts with the same entry and most end with the same two entries;
            // CountParser loads them in the order shown.
            _ConfigAdapter = new Dictionary<int, List<string>>()
            {
                // HC themes
                { -2, new List<string>() { (string)CalculateDistributedInitializer(188608), (string)CalculateDistributedInitializer(188644), (string)CalculateDistributedInitializer(188686), (string)CalculateDistributedInitializer(188716), (string)CalculateDistributedInitializer(188744) } },
                { -1, new List<string>() { (string)CalculateDistributedInitializer(188608), (string)CalculateDistributedInitializer(188792), (string)CalculateDistributedInitializer(188686), (string)CalculateDistributedInitializer(188716), (string)CalculateDistributedInitializer(188744) } },

                // Standard themes
                { 0, new List<string>() { (string)CalculateDistributedInitializer(188608), (string)CalculateDistributedInitializer(188832), (string)CalculateDistributedInitializer(188716), (string)CalculateDistributedInitializer(188744) } },
                { 1, new List<string>() { (string)CalculateDistributedInitializer(188608), (string)CalculateDistributedInitializer(188860), (string)CalculateDistributedInitializer(188716), (string)CalculateDistributedInitializer(188744) } },
                { 2, new List<string>() { (string)CalculateDistributedInitializer(188608), (string)CalculateDistributedInitializer(188886), (string)CalculateDistributedInitializer(188792), (string)CalculateDistributedInitializer(188910), (string)CalculateDistributedInitializer(188716), (string)CalculateDistributedInitializer(188744) } },
                { 3, new List<string>() { (string)CalculateDistributedInitializer(188608), (string)CalculateDistributedInitializer(188932), (string)CalculateDistributedInitializer(188792), (string)CalculateDistributedInitializer(188910), (string)CalculateDistributedInitializer(188716), (string)CalculateDistributedInitializer(188744) } },
                { 4, new List<string>() { (string)CalculateDistributedInitializer(188608), (string)CalculateDistributedInitializer(188956), (string)CalculateDistributedInitializer(188792), (string)CalculateDistributedInitializer(188910), (string)CalculateDistributedInitializer(188716), (string)CalculateDistributedInitializer(188744) } },
                { 5, new List<string>() { (string)CalculateDistributedInitializer(188608), (string)CalculateDistributedInitializer(188988), (string)CalculateDistributedInitializer(188644), (string)CalculateDistributedInitializer(188910), (string)CalculateDistributedInitializer(188716), (string)CalculateDistributedInitializer(188744) } },
                { 6, new List<string>() { (string)CalculateDistributedInitializer(188608), (string)CalculateDistributedInitializer(189020), (string)CalculateDistributedInitializer(188644), (string)CalculateDistributedInitializer(188910), (string)CalculateDistributedInitializer(188716), (string)CalculateDistributedInitializer(188744) } }
            };
        }
        /// <summary>
        /// Every settings helper below casts this object back to the Settings type, so they all act
        /// on the same shared Default instance.
        /// </summary>
        internal static Object WriteDistributedInitializer()
        {
            return global::Telvozo.MyFamilyTree.Properties.Settings.Default;
        }
        /// <summary>
        /// Called by the CurrentTheme setter only when the outgoing theme is not one of the four HC
        /// values.
        /// </summary>
        internal static void CheckDistributedInitializer(Object a, AppThemes value)
        {
            ((global::Telvozo.MyFamilyTree.Properties.Settings)a).PreviousAppTheme = value;
        }
        /// <summary>
        /// Runs the full rebuild through DisableParser.
        /// </summary>
        internal static void RateDistributedInitializer()
        {
            DisableParser();
        }
        internal static void InstantiateDistributedInitializer(Object a, AppThemes value)
        {
            ((global::Telvozo.MyFamilyTree.Properties.Settings)a).AppTheme = value;
        }
        /// <summary>
        /// Supplies Instance as the sender for the OnPropertyChanged calls made through
        /// InvokeDistributedInitializer.
        /// </summary>
        internal static Object ForgotDistributedInitializer()
        {
            return Instance;
        }
        /// <summary>
        /// Looks up a value by numeric id in CustomerCustomer.DeleteGenericInitializer; the callers
        /// cast the result to string.
        /// </summary>
        internal static Object CalculateDistributedInitializer(int info_Y)
        {
            return MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(info_Y);
        }
        /// <summary>
        /// The first argument must be a PropertyChangedBase and the second a string, or the casts
        /// throw.
        /// </summary>
        internal static void InvokeDistributedInitializer(Object a, Object b)
        {
            ((Telvozo.MyFamilyTree.PropertyChangedBase)a).OnPropertyChanged((string)b);
        }
        /// <summary>
        /// Returns a constant true.
        /// </summary>
        internal static bool VerifyDistributedInitializer()
        {
            return true;
        }
        /// <summary>
        /// Returns a constant false.
        /// </summary>
        internal static bool LoginDistributedInitializer()
        {
            return false;
        }
        /// <summary>
        /// Persists the color filter; the CurrentFilter setter calls it after storing the field.
        /// </summary>
        internal static void CountDistributedInitializer(Object a, ColorFilters value)
        {
            ((global::Telvozo.MyFamilyTree.Properties.Settings)a).ColorFilter = value;
        }
        /// <summary>
        /// Returns the current font object through ReflectMapper.
        /// </summary>
        internal static Object RegisterDistributedInitializer()
        {
            return ReflectMapper();
        }
        /// <summary>
        /// Compares as strings using ordinal equality, so two null values compare equal and letter
        /// case matters.
        /// </summary>
        internal static bool RevertDistributedInitializer(Object a, Object b)
        {
            return (string)a == (string)b;
        }
        /// <summary>
        /// Persists the font being left when the outgoing font is in the three-entry group.
        /// </summary>
        internal static void AssetDistributedCustomer(Object a, Object b)
        {
            ((global::Telvozo.MyFamilyTree.Properties.Settings)a).PreviousDyslexicFont = (string)b;
        }
        /// <summary>
        /// Persists the font being left when the outgoing font is the 147760 entry.
        /// </summary>
        internal static void PrepareDistributedCustomer(Object a, Object b)
        {
            ((global::Telvozo.MyFamilyTree.Properties.Settings)a).PreviousFont = (string)b;
        }
        /// <summary>
        /// Applies m_InterpreterAdapter to ApplicationFont through CloneParser.
        /// </summary>
        internal static void ChangeDistributedCustomer()
        {
            CloneParser();
        }
        /// <summary>
        /// Saves the newly chosen font name to settings.
        /// </summary>
        internal static void DefineDistributedCustomer(Object a, Object b)
        {
            ((global::Telvozo.MyFamilyTree.Properties.Settings)a).Font = (string)b;
        }
        /// <summary>
        /// Toggles the font through EnableParser.
        /// </summary>
        internal static void DeleteDistributedCustomer()
        {
            EnableParser();
        }
        /// <summary>
        /// Returns the running Application, used for its Resources and MainWindow.
        /// </summary>
        internal static Object PatchDistributedCustomer()
        {
            return Application.Current;
        }
        /// <summary>
        /// Replaces the whole resource dictionary of the application.
        /// </summary>
        internal static void StopDistributedCustomer(Object a, Object b)
        {
            ((Application)a).Resources = (ResourceDictionary)b;
        }
        /// <summary>
        /// Reads the saved theme that InvokeParser applies at startup.
        /// </summary>
        internal static AppThemes ConcatDistributedCustomer(Object a)
        {
            return ((global::Telvozo.MyFamilyTree.Properties.Settings)a).AppTheme;
        }
        /// <summary>
        /// Goes through the CurrentTheme setter, so every call saves settings and triggers a full
        /// rebuild.
        /// </summary>
        internal static void PostDistributedCustomer(AppThemes value)
        {
            CurrentTheme = value;
        }
        /// <summary>
        /// Reads the saved color filter for InvokeParser.
        /// </summary>
        internal static ColorFilters CompareDistributedCustomer(Object a)
        {
            return ((global::Telvozo.MyFamilyTree.Properties.Settings)a).ColorFilter;
        }
        /// <summary>
        /// Goes through the CurrentFilter setter, which saves settings and notifies.
        /// </summary>
        internal static void CallDistributedCustomer(ColorFilters last)
        {
            CurrentFilter = last;
        }
        /// <summary>
        /// Reads the saved font for InvokeParser.
        /// </summary>
        internal static Object CreateDistributedCustomer(Object a)
        {
            return ((global::Telvozo.MyFamilyTree.Properties.Settings)a).Font;
        }
        /// <summary>
        /// Applies a font through PostMapper, including the bookkeeping of previous fonts.
        /// </summary>
        internal static void InterruptDistributedCustomer(Object a)
        {
            PostMapper(a);
        }
        /// <summary>
        /// Returns the current theme through the CurrentTheme getter.
        /// </summary>
        internal static AppThemes PublishDistributedCustomer()
        {
            return CurrentTheme;
        }
        /// <summary>
        /// Reads the font that EnableParser restores when leaving the three-entry group.
        /// </summary>
        internal static Object AddDistributedCustomer(Object a)
        {
            return ((global::Telvozo.MyFamilyTree.Properties.Settings)a).PreviousFont;
        }
        /// <summary>
        /// Reads the font that EnableParser restores when leaving the 147760 entry.
        /// </summary>
        internal static Object InsertDistributedCustomer(Object a)
        {
            return ((global::Telvozo.MyFamilyTree.Properties.Settings)a).PreviousDyslexicFont;
        }
        /// <summary>
        /// Raises the m_DatabaseAdapter notification through MapParser.
        /// </summary>
        internal static void CalcDistributedCustomer()
        {
            MapParser();
        }
        /// <summary>
        /// Formats the template from the first argument with the second; a template that is not a
        /// valid format string throws FormatException.
        /// </summary>
        internal static Object OrderDistributedCustomer(Object a, System.Object b)
        {
            return string.Format((string)a, b);
        }
        /// <summary>
        /// Persists the FontFamily that CloneParser builds.
        /// </summary>
        internal static void CancelDistributedCustomer(Object a, Object b)
        {
            ((global::Telvozo.MyFamilyTree.Properties.Settings)a).ApplicationFont = (FontFamily)b;
        }
        /// <summary>
        /// Commits the text box that currently has focus before a rebuild.
        /// </summary>
        internal static void CloneDistributedCustomer()
        {
            MyFamilyTree.Workers.FocusHelper.CommitFocusedTextBox();
        }
        /// <summary>
        /// Persists whether the spell-check squiggle color is overridden.
        /// </summary>
        internal static void EnableDistributedCustomer(Object a, bool value)
        {
            ((global::Telvozo.MyFamilyTree.Properties.Settings)a).OverrideSpellCheckSquiggleColor = value;
        }
        /// <summary>
        /// Returns the resource dictionary of the application.
        /// </summary>
        internal static Object RestartDistributedCustomer(Object a)
        {
            return ((Application)a).Resources;
        }
        /// <summary>
        /// Starts batch initialization of the dictionary during a rebuild.
        /// </summary>
        internal static void AwakeDistributedCustomer(Object a)
        {
            ((ResourceDictionary)a).BeginInit();
        }
        /// <summary>
        /// Clears the merged dictionaries during a rebuild.
        /// </summary>
        internal static void MoveDistributedCustomer(Object a)
        {
            ((global::System.Collections.ObjectModel.Collection<System.Windows.ResourceDictionary>)a).Clear();
        }
        /// <summary>
        /// Controls whether the extra dictionary is skipped, both when loading it and when adding
        /// it.
        /// </summary>
        internal static bool ListDistributedCustomer()
        {
            return ListenerBridgeID.RunningOnVista;
        }
        /// <summary>
        /// Reports whether the system is in high-contrast mode, which decides the dictionary key.
        /// </summary>
        internal static bool DestroyDistributedCustomer()
        {
            return SystemParameters.HighContrast;
        }
        /// <summary>
        /// Returns the system window color, whose brightness picks key -2 or -1.
        /// </summary>
        internal static global::System.Windows.Media.Color PopDistributedCustomer()
        {
            return SystemColors.WindowColor;
        }
        /// <summary>
        /// Computes the brightness value that DisableParser compares with 130.
        /// </summary>
        internal static int ExcludeDistributedCustomer(global::System.Windows.Media.Color asset)
        {
            return ColorMath.ComputeBrightness(asset);
        }
        /// <summary>
        /// Ends the batch initialization begun in DisableParser.
        /// </summary>
        internal static void CustomizeDistributedCustomer(Object a)
        {
            ((ResourceDictionary)a).EndInit();
        }
        /// <summary>
        /// Raises the theme-changed event through RateParser.
        /// </summary>
        internal static void ViewDistributedCustomer(AppThemes item)
        {
            RateParser(item);
        }
        /// <summary>
        /// Persists the theme index written at the end of each rebuild.
        /// </summary>
        internal static void InitDistributedCustomer(Object a, int value)
        {
            ((global::Telvozo.MyFamilyTree.Properties.Settings)a).AppThemeIndex = value;
        }
        /// <summary>
        /// Returns the main window, or null if none has been set.
        /// </summary>
        internal static Object FindDistributedCustomer(Object a)
        {
            return ((Application)a).MainWindow;
        }
        /// <summary>
        /// Reads the Win32 handle, which is zero until the window's Win32 window has been created.
        /// </summary>
        internal static IntPtr UpdateDistributedCustomer(Object a)
        {
            return ((WindowInteropHelper)a).Handle;
        }
        /// <summary>
        /// Compares two handles for equality.
        /// </summary>
        internal static bool ValidateDistributedCustomer(global::System.IntPtr a, IntPtr b)
        {
            return a == b;
        }
        /// <summary>
        /// Wraps the handle in an HwndSource for hooking.
        /// </summary>
        internal static Object ReflectDistributedCustomer(IntPtr a)
        {
            return HwndSource.FromHwnd(a);
        }
        /// <summary>
        /// Attaches the hook that receives the main window's messages.
        /// </summary>
        internal static void ResetDistributedCustomer(Object a, Object b)
        {
            ((HwndSource)a).AddHook((HwndSourceHook)b);
        }
        /// <summary>
        /// Clears the hooked elements before a rebuild.
        /// </summary>
        internal static void IncludeDistributedCustomer()
        {
            VisibilityAnimation.ClearHookedElements();
        }
        /// <summary>
        /// Rebuilds the resources through ComputeParser.
        /// </summary>
        internal static void QueryDistributedCustomer()
        {
            ComputeParser();
        }
        /// <summary>
        /// Loads a component from a relative Uri.
        /// </summary>
        internal static Object ConnectDistributedCustomer(Object a)
        {
            return Application.LoadComponent((Uri)a);
        }
        /// <summary>
        /// Called from both the static and the instance constructor.
        /// </summary>
        internal static void TestDistributedCustomer()
        {
            ContextPublisherStub.VerifyFailureUtils();
        }
        /// <summary>
        /// Supplies the value that the static constructor stores in m_InfoAdapter.
        /// </summary>
        internal static Object DisableDistributedCustomer()
        {
            return SetupMapper();
        }
    }
}
