/*
 * Keeps the application's Windows taskbar jump list and its taskbar button progress and overlay in
 * step with app state. SubscribeLanguageChanged has to run first: it records the entry assembly
 * path, builds the list and rebuilds it on every language change. A rebuild creates a fresh
 * JumpList, adds three fixed tasks and then one task per recent file under the recent-files
 * category, attaches the list to the application and applies it on the UI thread. When the user
 * removes a recent entry from the taskbar, the path stored in that task's Description is dropped
 * from RecentFileList. The progress and overlay methods work on the main window's TaskbarItemInfo
 * and do nothing when it cannot be reached.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shell;
using System.Windows.Threading;
using Telvozo.MyFamilyTreeLocalization;
using Telvozo.MyFamilyTreeLocalization.Properties;
using FileExtensions;
using Imaging;
using Localization3;
using Recents;

namespace TaskbarJumpLists
{
    internal abstract class TaskbarJumpListManager
    {
        /// <summary>
        /// Used as IconResourcePath for every task, so icon indexes point into the entry
        /// executable; stays null if there is no entry assembly.
        /// </summary>
        private static string entryAssemblyLocation;
        /// <summary>
        /// Replaced as a whole on each rebuild; the dispatcher callback reads it at the moment
        /// Apply runs.
        /// </summary>
        private static JumpList jumpList;
        private static EventHandler<EventArgs> stateChangedHandler;
        private static EventHandler<EventArgs> progressChangedHandler;

        internal static EventHandler<EventArgs> GetStateChangedHandler()
        {
            return stateChangedHandler;
        }

        internal static void SetStateChangedHandler(EventHandler<EventArgs> handler)
        {
            stateChangedHandler = handler;
        }

        internal static EventHandler<EventArgs> GetProgressChangedHandler()
        {
            return progressChangedHandler;
        }

        internal static void SetProgressChangedHandler(EventHandler<EventArgs> handler)
        {
            progressChangedHandler = handler;
        }

        /// <summary>
        /// Call this before anything else here, because tasks created while entryAssemblyLocation
        /// is unset get no icon path.
        /// </summary>
        internal static void SubscribeLanguageChanged()
        {
            var entryAssembly = Assembly.GetEntryAssembly();
            entryAssemblyLocation = entryAssembly == null ? null : entryAssembly.Location;
            RebuildJumpList();
            LocalizationManager.LanguageChanged += jumpList_LanguageChanged;
        }

        private static void jumpList_LanguageChanged(object sender, EventArgs e)
        {
            RebuildJumpList();
        }

        /// <summary>
        /// The old list's removal handler is detached first, so a discarded list can no longer
        /// change the recent files. The list is filled before SetJumpList, and Apply comes last.
        /// </summary>
        private static void RebuildJumpList()
        {
            if (jumpList != null)
                jumpList.JumpItemsRemovedByUser -= jumpList_JumpItemsRemovedByUser;
            jumpList = new JumpList();
            jumpList.JumpItemsRemovedByUser += jumpList_JumpItemsRemovedByUser;

            RefreshStandardJumpTasks();
            RefreshRecentFilesList();

            try
            {
                // Any exception is ignored, so the rebuild still goes on to Apply.
                JumpList.SetJumpList(Application.Current, jumpList);
            }
            catch { }

            ApplyRecentFilesOnUiThread();
        }

        /// <summary>
        /// For recent-file tasks, Description holds the full path, which is the key RecentFileList
        /// expects.
        /// </summary>
        private static void jumpList_JumpItemsRemovedByUser(object sender, JumpItemsRemovedEventArgs e)
        {
            foreach (var jumpTask in e.RemovedItems.OfType<JumpTask>())
                RecentFileList.Instance.RemoveRecentFile(jumpTask.Description);
        }

        /// <summary>
        /// An empty category leaves the task in the default Tasks section, and an empty description
        /// leaves Description unset. Any exception discards only this one task.
        /// </summary>
        private static void AddJumpTask(object jumpList, string category, string title, string description, string arguments, int iconResourceIndex)
        {
            if (jumpList == null)
                return;
            try
            {
                var jumpTask = new JumpTask();
                jumpTask.Title = title;
                if (!string.IsNullOrEmpty(category))
                    jumpTask.CustomCategory = category;
                jumpTask.Arguments = arguments;
                jumpTask.IconResourcePath = entryAssemblyLocation;
                if (!string.IsNullOrEmpty(description))
                    jumpTask.Description = description;
                jumpTask.IconResourceIndex = iconResourceIndex;
                var jumpItems = ((JumpList)jumpList).JumpItems;
                if (jumpItems != null)
                    jumpItems.Add(jumpTask);
            }
            catch { }
        }

        private static void RefreshStandardJumpTasks()
        {
            // Icon indexes 1, 2 and 3 select icons inside the entry executable.
            AddJumpTask(jumpList, String.Empty, Resources.JumpList_StartANewFamilyTree, String.Empty, StringTable.cwao(298970), 1);
            AddJumpTask(jumpList, String.Empty, Resources.JumpList_Open, String.Empty, StringTable.cwao(298954), 2);
            AddJumpTask(jumpList, String.Empty, Resources.JumpList_ImportGedcom, String.Empty, StringTable.cwao(298962), 3);
        }

        /// <summary>
        /// Existing recent entries are found by their localized category title. They are copied
        /// with ToList before removal so the JumpItems collection is not changed while it is being
        /// enumerated. The entries are then re-added in RecentFileList order.
        /// </summary>
        internal static void RefreshRecentFilesList()
        {
            ApplyRecentFilesOnUiThread();

            var currentItems = jumpList == null ? null : jumpList.JumpItems;
            var recentItems = currentItems == null
                ? null
                : currentItems.Where(item => item.CustomCategory == Resources.JumpList_RecentFiles).ToList();
            if (recentItems != null)
            {
                foreach (var jumpItem in recentItems)
                {
                    var list = jumpList;
                    if (list != null && list.JumpItems != null)
                        list.JumpItems.Remove(jumpItem);
                }
            }

            foreach (var file in RecentFileList.Instance.RecentFiles)
            {
                // A file that matches the filter gets icon 5; every other file gets icon 4.
                int iconIndex = FileExtensionFilter.MatchesExtension(file, StringTable.cwao(66714)) ? 5 : 4;
                // The title shows only the file name. The description keeps the full path for the
                // removal handler, and the arguments come from a format string that receives the
                // path.
                AddJumpTask(
                    jumpList,
                    Resources.JumpList_RecentFiles,
                    Path.GetFileName(file),
                    file,
                    String.Format(CultureInfo.InvariantCulture, StringTable.cwao(277634), file),
                    iconIndex);
            }

            ApplyRecentFilesOnUiThread();
        }

        /// <summary>
        /// Invoke is synchronous, so the caller waits until Apply has finished on the UI thread.
        /// Exceptions from Apply are ignored.
        /// </summary>
        private static void ApplyRecentFilesOnUiThread()
        {
            var application = Application.Current;
            if (application == null)
                return;
            Dispatcher dispatcher = application.Dispatcher;
            if (dispatcher == null)
                return;
            dispatcher.Invoke(() =>
            {
                try
                {
                    var list = jumpList;
                    if (list != null)
                        list.Apply();
                }
                catch { }
            });
        }

        /// <summary>
        /// Any exception, such as a null Current or MainWindow, gives null, and callers treat that
        /// as a no-op.
        /// </summary>
        private static TaskbarItemInfo GetTaskbarItemInfo()
        {
            try
            {
                return Application.Current.MainWindow.TaskbarItemInfo;
            }
            catch { }
            return null;
        }

        /// <summary>
        /// WPF reads ProgressValue as a fraction from 0.0 to 1.0. Setting the state to Normal is
        /// what makes the bar visible, so 0.5 shows a half-filled button.
        /// </summary>
        internal static void SetTaskbarProgressValue(double value)
        {
            TaskbarItemInfo tbii = GetTaskbarItemInfo();
            if (tbii == null)
                return;
            tbii.ProgressValue = value;
            tbii.ProgressState = TaskbarItemProgressState.Normal;
        }

        /// <summary>
        /// ProgressValue is left unchanged, so a later SetTaskbarProgressValue shows whatever value
        /// it sets.
        /// </summary>
        internal static void SetTaskbarProgressIndeterminate()
        {
            TaskbarItemInfo tbii = GetTaskbarItemInfo();
            if (tbii == null)
                return;
            tbii.ProgressState = TaskbarItemProgressState.Indeterminate;
        }

        internal static void SetTaskbarOverlayIcon()
        {
            TaskbarItemInfo tbii = GetTaskbarItemInfo();
            if (tbii == null)
                return;
            // The loaded image is cast to ImageSource; an exception from the load or the cast is
            // not caught here.
            tbii.Overlay = (ImageSource)ImageHelper.LoadImage(StringTable.cwao(307324), 32);
        }

        internal static void ClearTaskbarOverlay()
        {
            TaskbarItemInfo tbii = GetTaskbarItemInfo();
            if (tbii == null)
                return;
            // Removes only the overlay and leaves any progress state as it is.
            tbii.Overlay = null;
        }

        internal static void ClearTaskbarProgress()
        {
            TaskbarItemInfo tbii = GetTaskbarItemInfo();
            if (tbii == null)
                return;
            // None hides the bar but keeps ProgressValue as it was.
            tbii.ProgressState = TaskbarItemProgressState.None;
        }
    }
}
