using Telvozo.MyFamilyTreeLocalization;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Xml.Serialization;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// Singleton class that manages the recenty opened files.
    /// </summary>
    sealed class RecentFilesManager
    {
        /// <summary>
        /// Held as object and cast in Instance; creation is lazy and unsynchronized, so first
        /// access is assumed to come from one thread.
        /// </summary>
        static object instance = null;

        #region Filed that holds the filepath of the recent files.
        readonly object m_xmlPath;
        #endregion


        /// <summary>
        /// Singleton access property.
        /// </summary>
        public static RecentFilesManager Instance
        {
            get
            {
                // The first access runs the constructor, which reads the saved list from disk,
                // removes missing files and may rewrite nothing.
                return (RecentFilesManager)(instance ??
                        (instance = new RecentFilesManager()));
            }
        }

        #region Private fields
        private ObservableCollection<string> recentFiles;
        #endregion

        #region Public properties
        /// <summary>
        /// The list of the available recent files, in the order most recent to least recent. This should never by null, but could be
        /// empty if there are no recent files listed.
        /// </summary>
        public ObservableCollection<string> RecentFiles
        {
            get { 
                return recentFiles; 
            }
            private set
            {
                recentFiles = value;
            }

        }

        /// <summary>
        /// Accessor to find whether or not the RecentFiles list is empty.
        /// </summary>
        public Boolean IsEmpty
        {
            get
            {
                return RecentFiles.Count == 0;
            }
        }

        #endregion

        private RecentFilesManager()
        {
			// Whatever path FolderID.DEFAULT yields is used as the XML file itself, not as a
			// folder to combine with a file name.
			string folderPath = (string)FoldersManager.GetGlobalFolderPath(FolderID.DEFAULT);
			// Set before loading so RecentFiles is never null, even when no XML exists or
			// deserialization fails.
			RecentFiles = new ObservableCollection<string>();
			m_xmlPath = folderPath;

            LoadRecentFiles();
        }

        /// <summary>
        /// Method that adds a recent file to the RecentFiles property. It makes sure that no doubles are added,
        /// and shorts the number to the maximum number of recent files allowed, as specifided in the Settings.settings.
        /// </summary>
        /// <param name="filePath"></param>
        public void AddRecentFile(string filePath)
        {
            // First of all, validate the recent files.
            ValidateRecentFiles();

            // We'll bubble the file up if it is already on the list. Doubles are not allowed.
            if (RecentFiles.Contains(filePath))
                    RecentFiles.Remove(filePath);

            // The existing copy is removed before this check, so a file that fails validation here
            // is still taken out of the list.
            if (string.IsNullOrEmpty(filePath))
                return;

            // Only .mftf and .mftf_history files are remembered; anything else leaves the list
            // shorter but unsaved.
            if (!FileExtensions.FileExtensionFilter.MatchesExtension(filePath, ".mftf") && !FileExtensions.FileExtensionFilter.MatchesExtension(filePath, ".mftf_history"))
                return;

            // Index 0 is the most recent. With a limit of 5 and six entries after insertion,
            // RemoveAt(5) drops the oldest.
            RecentFiles.Insert(0, filePath);

            // If we now have more than N number of recent files, remove the least recent one
            if (RecentFiles.Count > Properties.Settings.Default.RecentFilesNumber)
                RecentFiles.RemoveAt(Properties.Settings.Default.RecentFilesNumber);

            // Saving also refreshes the taskbar jump list.
            SaveRecentFiles();
        }

        #region Save and load of Recent Files
        public void ClearHistory()
        {
            RecentFiles.Clear();
            SaveRecentFiles();
        }

        /// <summary>
        /// Prompts the user that that the file could not be found, and is being removed.
        /// </summary>
        /// <param name="file">The recent file that cannot be found.</param>
        public void TellRemoving(string file)
        {
            // The message is shown before removal, so the list still holds the file while the
            // dialog is open.
            MessageBox.WPFMessageBox.Show(string.Format(LocalizationManager.CurrentUICulture, MyFamilyTreeLocalization.Properties.Resources.Dialogs_TheFileHasBeenDeletedOrMoved, Path.GetFileName(file)), MyFamilyTreeLocalization.Properties.Resources.Dialogs_ProblemOpeningFile, MessageBoxButton.OK, MessageBoxImage.None);
            RemoveRecentFile(file);
        }
		/// <summary>
		/// Unlike RemoveRecentFile, this neither revalidates nor saves, and the jump list is left
		/// unchanged.
		/// </summary>
		public void ClearFileHistory(string file)
		{
			RecentFiles.Remove(file);
		}
        /// <summary>
        /// Removes a specific file from the recent files.
        /// </summary>
        /// <param name="file">The file to remove.</param>
        public void RemoveRecentFile(string file)
        {
            ValidateRecentFiles();
            RecentFiles.Remove(file);
            SaveRecentFiles();
        }

        /// <summary>
        /// Loads the recent files from an XML. The list is then passed to the RecentFiles property.
        /// </summary>
        private void LoadRecentFiles()
        {
            string xmlFullPath = (string)m_xmlPath;
            MutexLock xmlMutex = null;

            if (File.Exists(xmlFullPath))
            {
                // Same named mutex as SaveRecentFiles, so reading and writing the XML do not
                // interleave across processes.
                xmlMutex = new MutexLock("MFT_XML_Recent_MUTEX", -1);
                try
                {
                    // A corrupt or unreadable file is ignored and the empty list from the
                    // constructor is kept.
                    using (var textReader = new StreamReader(xmlFullPath, Encoding.UTF8))
                        RecentFiles = SerializerHelper.Deserialize<ObservableCollection<string>>(textReader);
                }
                catch
                {
                }
                finally
                {
                    xmlMutex.Dispose();
                }
				// Drops entries whose files no longer exist; the pruned list is not written back
				// until the next save.
				ValidateRecentFiles();

                // Enforce maximum recent files in case the Settings.settings file was tampered.
                while (RecentFiles.Count > Properties.Settings.Default.RecentFilesNumber)
                    RecentFiles.RemoveAt(Properties.Settings.Default.RecentFilesNumber);
            }
        }

        /// <summary>
        /// Validates the recent files list in that it cleares the list from missing directories and files.
        /// </summary>
        private void ValidateRecentFiles()
        {
            // Lazy query over RecentFiles; it must be materialized before removing from the same
            // collection.
            IEnumerable<string> testFiles = RecentFiles.Where((f) => !File.Exists(f));

            // The ToList is mandatory to avoid modifying the collection while it is being enumerated
            CollectionUtilities.CollectionExtensions.RemoveRange(RecentFiles, testFiles.ToList());
        }

        /// <summary>
        /// Saves the list of recent files to the xml.
        /// </summary>
        private void SaveRecentFiles()
        {
            MutexLock xmlMutex = null;

            xmlMutex = new MutexLock("MFT_XML_Recent_MUTEX", -1);
            try
            {
                // The old file is deleted first; if serialization then fails, the saved list is
                // lost rather than partly written.
                IOHelper.DeleteFile((string)m_xmlPath);
                try 
                {
                    XmlSerializer writer = new XmlSerializer(typeof(ObservableCollection<string>));
                    using (StreamWriter textWriter = new StreamWriter((string)m_xmlPath, false, Encoding.UTF8))
                        writer.Serialize(textWriter, RecentFiles);
                }
                catch
                {}
            }
            finally
            {
                xmlMutex.Dispose();
            }
			// In case of any change to recent files, updates the taskbar jump menu.
			TaskBarManager.UpdateRecentFiles();
        }
        #endregion
    }
}
