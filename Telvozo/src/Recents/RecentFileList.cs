/*
 * Keeps a most-recent-first list of file paths that persists between runs and is reached through
 * one shared instance. The constructor reads the stored list from a file under the local app root.
 * Each change then goes through UpdateRecentFiles, which drops paths whose files no longer exist,
 * removes a given path and trims the list to the configured count. Most public changes end in
 * SaveRecentFiles, which rewrites the stored file and refreshes the taskbar jump list.
 */
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using Telvozo.MyFamilyTreeLocalization.Properties;
using CollectionUtilities;
using ez;
using FileCaching;
using FileExtensions;
using FileIo;
using pb;
using TaskbarJumpLists;

namespace Recents
{
    sealed class RecentFileList
    {
        /// <summary>
        /// Created on the first access to Instance and reused afterwards.
        /// </summary>
        static RecentFileList _instance;

        /// <summary>
        /// Path of the storage file, built once in the constructor from the local app root.
        /// </summary>
        readonly string _data;
        /// <summary>
        /// Observable so that bound views see each insert, removal and clear.
        /// </summary>
        readonly ObservableCollection<string> _recentFiles;

        public static RecentFileList Instance =>
            _instance ?? (_instance = new RecentFileList());

        public ObservableCollection<string> RecentFiles => _recentFiles;

        public bool HasNoRecentFiles => RecentFiles.Count == 0;

        /// <summary>
        /// Private, so the only instance comes from Instance; loading runs here, so the list is
        /// filled before the first caller reads it.
        /// </summary>
        RecentFileList()
        {
            _data = AppStorage.CombineWithLocalAppRoot("CSVFilter");
            _recentFiles = new ObservableCollection<string>();

            // Cargar los archivos almacenados
            this.LoadRecentFiles();
        }

        public void AddRecentFile(string filePath)
        {
            // Quitar el archivo si ya está en la lista
            this.UpdateRecentFiles(false, filePath);

            // The unlimited update above has already removed any earlier copy of this path and any
            // missing files, so each path appears at most once. Only paths matching either
            // extension filter are inserted at index 0 and then trimmed. The save below runs even
            // when the path was empty or rejected.
            if (!string.IsNullOrEmpty(filePath))
                if (FileExtensionFilter.MatchesExtension(filePath, "CSVFilter") || FileExtensionFilter.MatchesExtension(filePath, "AlternateFilter"))
                {
                    this.RecentFiles.Insert(0, filePath);

                    // Actualizar la lista de archivos recientes
                    this.UpdateRecentFiles(true, null);
                }

            // Guardar los archivos recientes en el archivo
            this.SaveRecentFiles();

            return;
        }

        public void ClearRecentFiles()
        {
            // Borrar la lista de archivos recientes
            this.RecentFiles.Clear();

            // Actualizar los archivos recientes
            this.SaveRecentFiles();

            return;
        }

        /// <summary>
        /// Changes only the in-memory list; the stored file keeps the path until the next save.
        /// </summary>
        public void RemoveRecentFile(string filePath)
        {
            // Actualizar la lista de archivos recientes
            this.UpdateRecentFiles(true, filePath);

            return;
        }

        public void OpenRecentFile(string filePath, bool notifyUser = false)
        {
            // Paths not in the list are ignored, so no dialog appears and nothing is saved.
            if (this.RecentFiles.Contains(filePath) == false)
                return;

            // The dialog text shows only the file name, not the full path.
            if (notifyUser)
                global::MessageBox.WPFMessageBox.Show(string.Format(CultureInfo.CurrentCulture, Resources.Dialogs_TheFileHasBeenDeletedOrMoved, Path.GetFileName(filePath)), Resources.Dialogs_ProblemOpeningFile, MessageBoxButton.OK, MessageBoxImage.None);

            // Actualizar la lista de archivos recientes
            this.UpdateRecentFiles(true, filePath);

            // Guardar los archivos recientes en el archivo
            this.SaveRecentFiles();

            return;
        }

        void LoadRecentFiles()
        {
            // With no stored file, the list stays empty.
            if (File.Exists(_data) == false)
                return;

            using (new BusyScope("RecentFilesBusyMessage", BusyScope.BusyScopeMode.Indeterminate, -1))
            {
                // Any read or parse failure is caught here, leaving the list as it was at that
                // point.
                try
                {
                    using (var reader = new StreamReader(_data, Encoding.UTF8))
                    {
                        // A null result from deserialization becomes an empty collection, so
                        // ReplaceAll always receives a list.
                        ObservableCollection<string> recentFiles =
                            ConfigReader.Deserialize<ObservableCollection<string>>(reader) ?? new ObservableCollection<string>();
                        this.RecentFiles.ReplaceAll(recentFiles);

                        // Actualizar la lista de archivos recientes
                        this.UpdateRecentFiles(true, null);
                    }
                }
                catch
                {
                }
            }
        }

        void SaveRecentFiles()
        {
            using (new BusyScope("RecentFilesBusyMessage", BusyScope.BusyScopeMode.Indeterminate, -1))
            {
                // The old file is deleted before writing, and the writer also overwrites because
                // append is false.
                FileHelpers.DeleteFileIfNotBlank(_data);

                try
                {
                    using (var writer = new StreamWriter(_data, false, Encoding.UTF8))
                        ConfigReader.Serialize<ObservableCollection<string>>(writer, this.RecentFiles);
                }
                catch
                {
                }
            }

            // Runs after every write attempt, because write errors are caught above.
            TaskbarJumpListManager.RefreshRecentFilesList();
        }

        void UpdateRecentFiles(bool applyLimit = true, string filePath = null)
        {
            // Archivos que ya no existen
            var removed = this.RecentFiles.Where(f => File.Exists(f) == false).ToList();

            // Si existe entonces lo remueve
            if (removed.Any())
                this.RecentFiles.RemoveRange(removed.ToList());

            if (!string.IsNullOrWhiteSpace(filePath))
                this.RecentFiles.Remove(filePath);

            if (!applyLimit)
                return;

            // Limitar el número de archivos
            while (this.RecentFiles.Count > Telvozo.MyFamilyTree.Properties.Settings.Default.UI_RecentFilesNumber)
                this.RecentFiles.RemoveAt(Telvozo.MyFamilyTree.Properties.Settings.Default.UI_RecentFilesNumber);
        }
    }
}
