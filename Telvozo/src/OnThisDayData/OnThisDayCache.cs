/*
 * Keeps one shared collection of on-this-day events, loaded from an XML file for the current
 * culture and reloaded whenever LocalizationManager raises LanguageChanged. The constructor calls
 * Bootstrapper.cwdq, loads once, then subscribes, so the first read of Instance performs the
 * initial load. The file path is the data folder, then a language subfolder, then a file name
 * built from table strings placed around the language name.
 */
using Telvozo.MyFamilyTree;
using Telvozo.MyFamilyTreeLocalization;
using CollectionUtilities;
using CollectionExtensions = CollectionUtilities.CollectionExtensions;
using ErrorReporting;
using FileCaching;
using Localization3;
using pb;
using Startup;

using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Text;
#pragma warning disable CA1812

namespace OnThisDayData
{
    sealed class OnThisDayCache
    {
        #region Singleton
        static OnThisDayCache? instance = null;
        /// <summary>
        /// Created on first read; every later read returns that same object.
        /// </summary>
        public static OnThisDayCache Instance =>
            instance is not null ? instance : (instance = new());
        #endregion
        #region Props
        /// <summary>
        /// Readonly and never replaced, so anything bound to Events keeps seeing updates; reloads
        /// clear and refill this one collection.
        /// </summary>
        readonly ObservableCollection<OnThisDayEvent> events = new();
        #region MyFamilyTree
        public ObservableCollection<OnThisDayEvent> Events => events;
        #endregion
        #endregion
        #region Funcs
        void OnLanguageChanged(object? a, EventArgs b) => LoadEvents();
        void LoadEvents()
        {
            #region otd
            // Cleared first, so a missing file or a failed read leaves the list empty instead of
            // keeping the previous language's events.
            Events.Clear();
            string language = (string)GetCultureName(GetCurrentCulture());
            string parentLanguage = (string)GetCultureName(CultureInfo.CurrentCulture.Parent);
            // The parent culture's name is checked, and either match replaces the language with a
            // third table string.
            if (AreEqual(parentLanguage, GetLocalizedString(148954)) || AreEqual(parentLanguage, GetLocalizedString(271090)))
                language = (string)GetLocalizedString(88098);
            var filePath = (string)CombinePath(GetDataFolder(), language);
            filePath = (string)CombinePath(filePath, string.Concat((string)GetLocalizedString(271098), language, (string)GetLocalizedString(137474)));
            try
            {
                if (FileExists(filePath))
                    using (TextReader textReader = new StreamReader(filePath, (Encoding)GetUtf8Encoding()))
                        CollectionExtensions.ReplaceAll<OnThisDayEvent>(Events, ConfigReader.DeserializeXml<ObservableCollection<OnThisDayEvent>>(textReader));
            }
            catch (Exception x)
            {
                // Read and parse errors are logged and swallowed, so a language change never
                // throws back to whoever raised the event.
                ReportingService.SubmitLog(x, true, null, null, null, null);
            }
            #endregion
        }
        #endregion
        #region INIT
        OnThisDayCache()
        {
            Refresh();
            LoadEvents();
            SubscribeLanguageChanged(new EventHandler(OnLanguageChanged));
        }
        internal static void Refresh() => Bootstrapper.cwdq();
        internal static void SubscribeLanguageChanged(object a) => LocalizationManager.LanguageChanged += (EventHandler)a;
        internal static object GetCurrentCulture() => CultureInfo.CurrentCulture;
        internal static object GetCultureName(object a) => ((CultureInfo)a).Name;
        internal static object GetLocalizedString(int a) => StringTable.cwao(a);
        /// <summary>
        /// Ordinal comparison; both arguments must be strings or the cast throws.
        /// </summary>
        internal static bool AreEqual(object a, object b) => (string)a == (string)b;
        internal static object GetDataFolder() => AppStorage.CacheDirectory;
        internal static object CombinePath(object a, object b) => Path.Combine((string)a, (string)b);
        internal static bool FileExists(object a) => File.Exists((string)a);
        internal static object GetUtf8Encoding() => Encoding.UTF8;
        #endregion
    }
}
