/*
 * Keeps one shared list of on-this-day events, loaded from a per-language XML file, and reloads it
 * whenever the UI language changes. The single instance is created on first access to Instance.
 * Its constructor fills the list and then subscribes to LocalizationManager.LanguageChanged, so
 * the list follows the current UI culture. Each reload clears the list first, so a missing file or
 * a failed read leaves it empty.
 */
using Telvozo.MyFamilyTreeLocalization;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Text;

namespace Telvozo.MyFamilyTree
{
    internal sealed class OnThisDayManager
    {
        /// <summary>
        /// Holds the single instance, typed as object and cast back to OnThisDayManager in
        /// Instance.
        /// </summary>
        private static object syncRoot;

        public static OnThisDayManager Instance
        {
            get
            {
                if (syncRoot == null)
                    syncRoot = new OnThisDayManager();

                return (OnThisDayManager)syncRoot;
            }
        }

        private ObservableCollection<OnThisDayEvent> events;
        public ObservableCollection<OnThisDayEvent> Events { get { return events; } }

        private OnThisDayManager()
            : base()
        {
            events = new ObservableCollection<OnThisDayEvent>();
            ReloadEvents();

            LocalizationManager.LanguageChanged += LocalizationManager_LanguageChanged;
        }

        private void LocalizationManager_LanguageChanged(object sender, EventArgs e)
        {
            ReloadEvents();
        }

        private void ReloadEvents()
        {
            events.Clear();

            string languageName = LocalizationManager.CurrentUICulture.Name;
            // A culture whose parent name ends in "-US" is mapped to the en-US folder and file,
            // and this comparison is case-sensitive.
            if (LocalizationManager.CurrentUICulture.Parent.Name.EndsWith("-US", false, null))
                languageName = "en-US";

            // The file lives under a per-language folder, e.g.
            // ApplicationDirectory\de-DE\inthisday-de-DE.xml (the program folder, as OnThisDayCache).
            string filename = Path.Combine(FoldersManager.ApplicationDirectory, languageName);
            filename = Path.Combine(filename, "inthisday-" + languageName + ".xml");

            try
            {
                // A missing file is not an error: the list simply stays empty after the Clear
                // above.
                if (!File.Exists(filename))
                    return;

                using (TextReader tr = new StreamReader(filename, Encoding.UTF8))
                {
                    events.Add(SerializerHelper.DeserializeFromReader<ObservableCollection<OnThisDayEvent>>(tr));
                }
            }
            catch (Exception ex)
            {
                // Read and parse failures are logged rather than thrown, so a language change
                // never fails on a bad file.
                Logger.Log(ex, true);
            }
        }
    }
}
