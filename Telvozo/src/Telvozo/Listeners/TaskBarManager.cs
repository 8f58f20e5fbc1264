/*
 * Keeps the application's Windows taskbar entry up to date: a jump list with three fixed tasks
 * plus one task per recent family-tree file, and the main window's progress state, description and
 * overlay icon. BuildJumpList creates the list through SetupJumpList and subscribes to language
 * changes, so each language switch rebuilds the list with newly localized captions. The current
 * list is held in the static _jumpList field, which SetupJumpList must fill before
 * RefreshRecentFiles or the taskbar setters that use it can run. When the user removes a jump list
 * entry in the shell, its path is dropped from the recent-trees registry.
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

namespace Telvozo.Listeners{ 
    
    internal static class TaskBarManager { 
        /// <summary>
        /// The jump list assigned to the application. A new instance replaces it on every rebuild,
        /// and it is read back through CurrentJumpList.
        /// </summary>
        static JumpList _jumpList = null;
        private static EventHandler<EventArgs> _firstHandler;
        private static EventHandler<EventArgs> _secondHandler;
        private static EventHandler<EventArgs> _thirdHandler;

        private static JumpList GetJumpList()
        { return _jumpList; }
        private static void SetJumpList(object jumpList)
        { _jumpList = (JumpList)jumpList; }
        /// <summary>
        /// Returns the main window's TaskbarItemInfo, creating and attaching one on first use so
        /// that later calls find the same instance through the window.
        /// </summary>
        private static TaskbarItemInfo GetTaskbarItemInfo()
        {
            TaskbarItemInfo info = null;

            try
            {
                if (GetMainWindow(GetCurrentApplication()) != null)
                {
                    object existing = GetWindowTaskbarItemInfo(GetMainWindow(GetCurrentApplication()));
                    if (existing == null)
                    {
                        // The assignment inside the call both attaches the new info to the window
                        // and keeps it in info.
                        SetWindowTaskbarItemInfo(GetMainWindow(GetCurrentApplication()), info = new TaskbarItemInfo());
                        existing = info;
                    }
                    info = (TaskbarItemInfo)existing;
                    return info;
                }
            }
            catch { }

            // Reached when there is no main window or any step threw. The returned object is
            // attached to nothing, so settings made on it have no visible effect.
            return new TaskbarItemInfo();
        }

        public static EventHandler<EventArgs> InterruptContext()
        {
            return _firstHandler;
        }
        public static void CheckContext(EventHandler<EventArgs> key)
        {
            _firstHandler = key;
        }
        public static EventHandler<EventArgs> UpdateContext()
        {
            return _secondHandler;
        }
        public static void CallContext(EventHandler<EventArgs> def)
        {
            _secondHandler = def;
        }

        public static EventHandler<EventArgs> InsertContext()
        {
            return _thirdHandler;
        }
        public static void TestContext(EventHandler<EventArgs> def)
        {
            _thirdHandler = def;
        }
        
        /// <summary>
        /// Entry point. It builds and applies the list, then subscribes OnLanguageChanged so that
        /// later language switches rebuild it.
        /// </summary>
        public static void BuildJumpList()
        {
            RebuildJumpList();
            SubscribeLanguageChanged(new EventHandler(OnLanguageChanged)); 
        }
        /// <summary>
        /// Builds a fresh list: it registers the list with the application, adds the fixed tasks
        /// and the recent files, then commits everything to the shell.
        /// </summary>
        private static void SetupJumpList()
        {
            StoreJumpList(new JumpList());
            ((JumpList)CurrentJumpList()).JumpItemsRemovedByUser += new EventHandler<JumpItemsRemovedEventArgs>(OnJumpItemsRemovedByUser);
            // The list is attached before any items are added. Nothing reaches the shell until
            // ApplyJumpList calls Apply.
            AssignJumpList(GetCurrentApplication(), CurrentJumpList());
            // The fixed tasks have an empty category, so they land in the shell's Tasks section.
            // They also have an empty description, which CreateJumpTask skips. The last argument
            // is an icon index into the entry assembly's resources.
            AddTask(CurrentJumpList(), string.Empty, GetStartNewFamilyTreeCaption(), string.Empty, GetString(186282), 1);
            AddTask(CurrentJumpList(), string.Empty, GetOpenCaption(), string.Empty, GetString(186290), 2);
            AddTask(CurrentJumpList(), string.Empty, GetImportGedcomCaption(), string.Empty, GetString(186298), 7);
            // RefreshRecentFiles applies the list itself, so the ApplyJumpList call that follows
            // commits the same state once more.
            UpdateRecentFiles();
            ApplyJumpList();
        }
        /// <summary>
        /// Detaches the removal handler from the outgoing list before the rebuild replaces
        /// _jumpList, so the discarded list no longer edits the registry.
        /// </summary>
        private static void OnLanguageChanged(object sender, object args)
        {
            ((JumpList)CurrentJumpList()).JumpItemsRemovedByUser -= OnJumpItemsRemovedByUser;
            RebuildJumpList();
        }
        private static void OnJumpItemsRemovedByUser(object sender, object args)
        {
            // Only recent-file tasks carry a description, and it is their full path. That path is
            // the key handed to the registry for removal.
            foreach (JumpTask task in ((JumpItemsRemovedEventArgs)args).RemovedItems.OfType<JumpTask>())
            {
                ForgetFile(GetRegistry(), GetTaskDescription(task));
            }
        }
        /// <summary>
        /// Builds one JumpTask and appends it to the list. An empty description or category leaves
        /// that property unset rather than setting it to an empty string.
        /// </summary>
        private static void CreateJumpTask(object jumpList, object category, object title, object description, object arguments, int iconIndex)
        {
            JumpTask taskbarItem = new JumpTask();
            SetTaskTitle(taskbarItem, title);
            if (!IsNullOrEmpty(description))
            {
                SetTaskDescription(taskbarItem, description);
            }
            if (!IsNullOrEmpty(category))
            {
                SetItemCategory(taskbarItem, category);
            }
            SetTaskArguments(taskbarItem, arguments);
            // The icon comes from the entry assembly's own file, selected by iconIndex.
            SetTaskIconPath(taskbarItem, GetAssemblyLocation(GetEntryAssembly()));
            SetTaskIconIndex(taskbarItem, iconIndex);
            ((JumpList)jumpList).JumpItems.Add(taskbarItem);
        }
        /// <summary>
        /// Replaces every recent-file task with the registry's current list and applies the result.
        /// The items are added in the order in which the registry lists them.
        /// </summary>
        public static void RefreshRecentFiles() 
        {
            ApplyJumpList();

            // ToList takes a snapshot of the matching items, so removing from JumpItems inside the
            // loop does not change the collection being enumerated. Matching is by the current
            // recent-files caption.
            foreach(JumpItem item in ((JumpList)CurrentJumpList()).JumpItems.Where(jumpItem => jumpItem.CustomCategory == Resources.JumpList_RecentFiles).ToList())
            {
               ((JumpList)CurrentJumpList()).JumpItems.Remove(item);
            }

            foreach(string item in ((global::MyFamilyTree.Configurations.RecentTreesRegistry)GetRegistry()).RecentFiles)
            {
                // The icon index is 6 when the path matches the extension string fetched by id,
                // and 3 for any other path.
                int iconIndex = MatchesFileType(item, GetString(29352)) ? 6 : 3;
                // Category: the recent-files caption. Title: the bare file name, for example
                // C:\Trees\tree.dat gives tree.dat. Description: the full path. Arguments: an
                // id-fetched format string filled with the path and formatted with the invariant
                // culture.
                AddTask(CurrentJumpList(), GetRecentFilesCaption(), GetFileName(item), item, FormatString(GetInvariantCulture(), GetString(193830), new object[]{item}), iconIndex);
            }

            ApplyJumpList();
        }
        /// <summary>
        /// Commits the list on the application's UI thread. It does nothing when there is no
        /// current application and swallows any exception from Apply.
        /// </summary>
        private static void ApplyOnDispatcher()
        {
            try
            {
                object application = GetCurrentApplication();
                if (application == null) return;
                // Dispatcher.Invoke runs Apply synchronously and blocks the caller until Apply
                // finishes.
                InvokeOnDispatcher(GetDispatcher(application), new Action(() => ((JumpList)CurrentJumpList()).Apply()), new object[0]);
            }
            catch
            { }
        }

        public static void SetDescription(object spec)
        {
            SetTaskbarDescription(CurrentTaskbarItemInfo(), spec);
        }
        /// <summary>
        /// The state is set to Normal first, so the value appears as a normal bar even after an
        /// earlier Indeterminate, Error or None state. WPF expects ProgressValue in the range 0.0
        /// to 1.0.
        /// </summary>
        public static void SetProgressValue(double task)
        {
            SetTaskbarProgressState(CurrentTaskbarItemInfo(), TaskbarItemProgressState.Normal);
            SetTaskbarProgressValue(CurrentTaskbarItemInfo(), task);
        }
        public static void SetIndeterminateState()
        {
            SetTaskbarProgressState(CurrentTaskbarItemInfo(), TaskbarItemProgressState.Indeterminate);
        }
        public static void SetErrorState()
        {
            SetTaskbarProgressState(CurrentTaskbarItemInfo(), TaskbarItemProgressState.Error);
        }
        /// <summary>
        /// Sets the overlay to the image that the thumbnail loader returns for an id-fetched source
        /// string, size 0 and flag true.
        /// </summary>
        public static void SetEmptyOverlayIcon()
        {
            SetTaskbarOverlay(CurrentTaskbarItemInfo(), LoadImage(GetString(193844), 0, true));
        }
        public static void ResetOverlayIcon()
        {
            // A null Overlay removes the icon from the taskbar button.
            SetTaskbarOverlay(CurrentTaskbarItemInfo(), null);
        }
        public static void ResetTaskbarProgress()
        {
            // None hides the progress indicator. A later SetProgressValue shows it again.
            SetTaskbarProgressState(CurrentTaskbarItemInfo(), TaskbarItemProgressState.None);
        }
        
        #region [HELPERS]
            /// <summary>
            /// Thin wrappers that take and return object and cast to the expected type. Passing a
            /// value of any other type throws InvalidCastException.
            /// </summary>
            internal static object GetCurrentApplication ()
            {
                return Application.Current;
            }
            internal static object GetMainWindow (object application)
            {
                return ((Application)application).MainWindow;
            }
            internal static object GetWindowTaskbarItemInfo (object window)
            {
                return ((Window)window).TaskbarItemInfo;
            }
            internal static void SetWindowTaskbarItemInfo (object window, object info)
            {
                ((Window)window).TaskbarItemInfo = (TaskbarItemInfo) info;
            }

            internal static void RebuildJumpList ()
            {
                SetupJumpList();
            }

            internal static void SubscribeLanguageChanged (object handler)
            {
                // Every call adds another subscription. The event is static, so the handler stays
                // attached for the life of the process.
                LocalizationManager.LanguageChanged += (EventHandler) handler;
            }

            internal static void StoreJumpList (object jumpList)
            {
                SetJumpList(jumpList);
            }

            internal static object CurrentJumpList ()
            {
                return GetJumpList();
            }

            internal static void AssignJumpList (object application, object jumpList)
            {
                // JumpList.SetJumpList ties the list to the application, which Apply then
                // publishes to the shell.
                JumpList.SetJumpList((Application)application, (JumpList) jumpList);
            }

            internal static object GetStartNewFamilyTreeCaption ()
            {
                return Resources.JumpList_StartANewFamilyTree;
            }

            internal static object GetString (int id)
            {
                return global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(id);
            }

            internal static void AddTask (object jumpList, object category, object title, object description, object arguments, int iconIndex)
            {
                CreateJumpTask(jumpList, category, title, description, arguments, iconIndex);
            }

            internal static object GetOpenCaption ()
            {
                return Resources.JumpList_Open;
            }

            internal static object GetImportGedcomCaption ()
            {
                return Resources.JumpList_ImportGedcom;
            }

            internal static void UpdateRecentFiles ()
            {
                RefreshRecentFiles();
            }

            internal static void ApplyJumpList ()
            {
                ApplyOnDispatcher();
            }

            internal static object GetRegistry ()
            {
                return global::MyFamilyTree.Configurations.RecentTreesRegistry.Instance;
            }

            internal static object GetTaskDescription (object task)
            {
                return ((JumpTask)task).Description;
            }

            internal static void ForgetFile (object registry, object path)
            {
                ((global::MyFamilyTree.Configurations.RecentTreesRegistry)registry).RemoveRecentFile((string) path);
            }

            internal static void SetTaskTitle (object task, object title)
            {
                ((JumpTask)task).Title = (string) title;
            }

            /// <summary>
            /// The cast accepts null, so a null value counts as empty.
            /// </summary>
            internal static bool IsNullOrEmpty (object text)
            {
            return String.IsNullOrEmpty((string)text);
            }

            internal static void SetTaskDescription (object task, object description)
            {
                ((JumpTask)task).Description = (string) description;
            }

            internal static void SetItemCategory (object item, object category)
            {
                ((JumpItem)item).CustomCategory = (string) category;
            }

            internal static void SetTaskArguments (object task, object arguments)
            {
                ((JumpTask)task).Arguments = (string) arguments;
            }
            internal static object GetEntryAssembly ()
            {
                return Assembly.GetEntryAssembly();
            }

            internal static object GetAssemblyLocation (object assembly)
            {
                return ((Assembly)assembly).Location;
            }

            internal static void SetTaskIconPath (object task, object path)
            {
                ((JumpTask)task).IconResourcePath = (string) path;
            }
            internal static void SetTaskIconIndex (object task, int index)
            {
                ((JumpTask)task).IconResourceIndex = index;
            }

            internal static bool MatchesFileType (object path, object extension)
            {
                return global::MyFamilyTree.Classes.FileExtensionChecks.MatchesExtension(path, extension);
            }
            internal static object GetRecentFilesCaption ()
            {
                return Resources.JumpList_RecentFiles;
            }

            internal static object GetFileName (object path)
            {
                // Returns the part after the last directory separator, or the whole string if
                // there is none.
                return Path.GetFileName ((string) path);
            }

            internal static object GetInvariantCulture ()
            {
                return CultureInfo.InvariantCulture;
            }

            internal static object FormatString (object provider, object format, object args)
            {
                // The args array goes straight to string.Format's params parameter. A malformed
                // format string throws FormatException.
                return string.Format((IFormatProvider) provider, (string) format, (object[]) args);
            }

            internal static object GetDispatcher (object dispatcherObject)
            {
                return ((DispatcherObject)dispatcherObject).Dispatcher;
            }
            internal static object InvokeOnDispatcher (object dispatcher, object method, object args)
            {
                // Runs the delegate on the dispatcher's thread and returns its result.
                return ((System.Windows.Threading.Dispatcher)dispatcher).Invoke((Delegate)method, (object[]) args);
            }

            internal static object CurrentTaskbarItemInfo ()
            {
                // Re-resolves the info on every call, so SetProgressValue looks it up twice.
                return GetTaskbarItemInfo();
            }

            internal static void SetTaskbarDescription (object info, object description)
            {
                ((TaskbarItemInfo)info).Description = (string) description;
            }

            internal static void SetTaskbarProgressState (object info, TaskbarItemProgressState state)
            {
                ((TaskbarItemInfo)info).ProgressState = state;
            }

            /// <summary>
            /// Shown only while the progress state displays a value, which is why SetProgressValue
            /// sets Normal first.
            /// </summary>
            internal static void SetTaskbarProgressValue (object info, double value)
            {
                ((TaskbarItemInfo)info).ProgressValue = value;
            }

            internal static object LoadImage (object source, int size, bool applyTag)
            {
                return global::MyFamilyTree.Exceptions.PhotoThumbnailLoader.LoadPhotoThumbnail(source, size, applyTag);
            }

            internal static void SetTaskbarOverlay (object info, object image)
            {
                ((TaskbarItemInfo)info).Overlay = (ImageSource) image;
            }
        #endregion [HELPERS]
        
    } 
}
