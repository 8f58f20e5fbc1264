/*
 * Works out where the family-tree program keeps its files, per user and per running session, and
 * clears out what old sessions leave behind. In the static constructor each process picks an
 * encoded random id. That id names the session's instance and extract folders below the local
 * application data folder, and it also names a mutex the process holds while it runs.
 * CleanupExtractFiles raises CleanupStarting and deletes unknown folders and files in the local
 * data folder. It then removes instance and extract folders whose same-named mutex no longer
 * exists, and on its first call it starts a background worker that ages out files in Temp and
 * Downloads. Export prunes a saved tree's folder down to the files its data collection still
 * refers to.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Environment = System.Environment;

namespace Telvozo.MyFamilyTree
{
    internal static class FoldersManager
    {
        #region Private Fields

        /// <summary>
        /// Matches every entry, and every IOHelper listing in this class uses it.
        /// </summary>
        private const string SearchPattern = "*";
        private const string LocalDataFolderName = "MyFamilyTree";
        private const string InstancesFolderName = "Instances";
        private const string ExtractFolderName = "Extract";
        private const string DownloadsFolderName = "Downloads";
        private const string TempFolderName = "Temp";
        private const string ResourcesFolderName = "Resources";
        private const string TemplatesFolderName = "Templates";
        private const string WebRootFolderName = "wwwroot";
        private const string KeptDownloadFolderName = "Persistent";
        /// <summary>
        /// Loose files that Export removes from a tree folder before it sorts the remaining files
        /// into kept and deleted.
        /// </summary>
        private const string ObsoleteFileName1 = "Obsolete1.tmp";
        private const string ObsoleteFileName2 = "Obsolete2.tmp";
        private const string ObsoleteFileName3 = "Obsolete3.tmp";
        private const string ObsoleteFileName4 = "Obsolete4.tmp";

        /// <summary>
        /// Encoded random id of this process, made once in the static constructor. It names this
        /// session's instance and extract folders and the mutex created by ServicesStart, and
        /// CleanupExtractFiles in any process uses that mutex to tell a live session's folders from
        /// abandoned ones.
        /// </summary>
        private static readonly string _guid;
        /// <summary>
        /// The mutex handle for _guid, or null between ServicesStop and ServicesStart. It is typed
        /// as object and cast to WaitHandle when disposed.
        /// </summary>
        private static object _locker;

        /// <summary>
        /// Age spans handed to IOHelper.DeleteFile: 21 days for files under Downloads, 5 days for
        /// files under Temp.
        /// </summary>
        private static TimeSpan _twentyOneDays;
        private static TimeSpan _fiveDays;
        /// <summary>
        /// Set once the background cleanup has been scheduled and never cleared, so
        /// CleanupExtractFiles schedules that work at most once per process.
        /// </summary>
        private static bool _servicesStarted;
        /// <summary>
        /// SetupBackgroundWorker replaces this with a new worker for each run; the worker created
        /// in the static constructor is never started.
        /// </summary>
        private static BackgroundWorker _backgroundWorker;
        /// <summary>
        /// Folder of the running process's main module file, fixed at type initialization;
        /// ApplicationDirectory, ResourcesDirectory and TemplatesDirectory all derive from it.
        /// </summary>
        private static readonly string _executableDirectory;

        #endregion

        #region Events

        /// <summary>
        /// Raised by OnCleanupStarting at the start of CleanupExtractFiles, with a null sender and
        /// null arguments.
        /// </summary>
        private static event EventHandler<EventArgs> CleanupStarting;

        #endregion

        #region Properties

        /// <summary>
        /// Gives callers direct access to the event's delegate. Assigning to it replaces every
        /// subscriber rather than adding one, so a caller that wants to keep existing subscribers
        /// must combine with the getter's value.
        /// </summary>
        internal static EventHandler<EventArgs> CleanupStartingHandler
        {
            get { return CleanupStarting; }
            set { CleanupStarting = value; }
        }

        internal static string InstancesDirectory
        {
            // These IOHelper.Combine calls pass false, where GenerateRandomFileFullName passes
            // true to have its folder created. Here the result is, for example,
            // <LocalAppData>\MyFamilyTree\Instances.
            get { return IOHelper.Combine(LocalDataDirectory, InstancesFolderName, false); }
        }

        internal static string InstanceDirectory
        {
            // Per-process folder, for example <LocalAppData>\MyFamilyTree\Instances\<_guid>.
            // CleanupExtractFiles keeps it only while a mutex of the same name exists.
            get { return IOHelper.Combine(InstancesDirectory, _guid, false); }
        }

        internal static string InstanceWebRootDirectory
        {
            get { return IOHelper.Combine(InstanceDirectory, WebRootFolderName, false); }
        }

        internal static string LocalDataDirectory
        {
            // Root of every per-user path here: the user's local application data folder plus
            // MyFamilyTree, read from the environment on each access.
            get { return IOHelper.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), LocalDataFolderName, false); }
        }

        internal static string ExtractDirectory
        {
            get { return IOHelper.Combine(LocalDataDirectory, ExtractFolderName, false); }
        }

        internal static string InstanceExtractDirectory
        {
            // <LocalAppData>\MyFamilyTree\Extract\<_guid> is where GetExtractTarget and, outside
            // UWP, ExtractFile place copies, and DeleteInstanceExtractDirectory removes it.
            get { return IOHelper.Combine(ExtractDirectory, _guid, false); }
        }

        internal static string DownloadDirectory
        {
            get { return IOHelper.Combine(LocalDataDirectory, DownloadsFolderName, false); }
        }

        internal static string TempDirectory
        {
            get { return IOHelper.Combine(LocalDataDirectory, TempFolderName, false); }
        }

        internal static string ApplicationDirectory
        {
            get { return ExecutableDirectory; }
        }

        internal static string ResourcesDirectory
        {
            // Unlike the per-user folders, these sit next to the executable and are joined with
            // Path.Combine directly.
            get { return Path.Combine(ExecutableDirectory, ResourcesFolderName); }
        }

        internal static string TemplatesDirectory
        {
            get { return Path.Combine(ExecutableDirectory, TemplatesFolderName); }
        }

        internal static string ExecutableDirectory
        {
            get { return _executableDirectory; }
        }

        #endregion

        #region Constructors

        static FoldersManager()
        {
            // The id must be set before ServicesStart below, which names the mutex after it, and
            // before any instance or extract path is built.
            _guid = GuidEncoder.Encode(Guid.NewGuid());
            _twentyOneDays = TimeSpan.FromDays(21);
            _fiveDays = TimeSpan.FromDays(5);
            _backgroundWorker = new BackgroundWorker();

            // MainModule gives the full path of the running executable, so the directory found
            // does not depend on the current directory.
            var currentProcess = Process.GetCurrentProcess();
            var currentProcessModule = currentProcess.MainModule;
            var currentProcessModuleFileName = currentProcessModule.FileName;
            _executableDirectory = Path.GetDirectoryName(currentProcessModuleFileName);

            // Holding the mutex from type initialization onward marks this session's folders as in
            // use for CleanupExtractFiles in other processes.
            ServicesStart();
        }

        #endregion

        #region Friend Methods

        internal static void OnCleanupStarting()
        {
            // Copying the delegate to a local means a change made between the null check and the
            // call cannot lead to a null invocation.
            var handler = CleanupStartingHandler;

            if (handler != null)
            {
                handler(null, null);
            }
        }

        /// <summary>
        /// The folder of the open tree file; while the tree has no file (new, or imported and not
        /// saved), this instance's folder, where the report builder keeps its report folders too.
        /// </summary>
        internal static string GetCurrentTreeFolder()
        {
            string fileName = Data.Instance.FileLoader.FullyQualifiedFileName;
            return string.IsNullOrEmpty(fileName) ? InstanceDirectory : Path.GetDirectoryName(fileName);
        }

        internal static string GetCopyTarget(object fileName)
        {
            // The argument is cast, so a non-string throws InvalidCastException; the name is
            // joined to the local data folder and nothing is created.
            return Path.Combine(LocalDataDirectory, (string)fileName);
        }

        /// <summary>
        /// The path of the file kept for all sessions under the given id: in the local data
        /// folder, named after the id with the settings' XML extension.
        /// </summary>
        internal static string GetGlobalFolderPath(FolderID folderId)
        {
            return GetCopyTarget(string.Concat(folderId.ToString(), Properties.Settings.Default.XMLExtension));
        }

        /// <summary>
        /// A new PNG file path with a random name in the given folder below this session's
        /// instance folder; the folder is created when missing.
        /// </summary>
        internal static string GenerateRandomFileFullName(object folderName)
        {
            string folderPath = IOHelper.Combine(InstanceDirectory, (string)folderName, true);
            // Guid.ToString gives the 36-character hyphenated form, so two generated names in one
            // folder practically never clash.
            return Path.Combine(folderPath, string.Concat(Guid.NewGuid().ToString(), Constants.ExtensionDelimiter, Constants.FileExtensionPng));
        }

        /// <summary>
        /// A path below the user's Documents folder.
        /// </summary>
        internal static string Documents(object relativePath)
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), (string)relativePath);
        }

        /// <summary>
        /// A path below the process's current directory; the relative path may start with a
        /// separator, as in "/Custom.Dictionaries/Custom.lex".
        /// </summary>
        internal static string GetPathUsingCurrentDirectory(object relativePath)
        {
            // TrimStart is needed because Path.Combine returns the second argument alone when it
            // is rooted, so "/Custom.lex" would otherwise drop the current directory. GetFullPath
            // then normalizes any ".." parts and mixed separators.
            return Path.GetFullPath(Path.Combine(Directory.GetCurrentDirectory(), ((string)relativePath).TrimStart('/', '\\')));
        }

        internal static string GetExtractTarget(object fileName)
        {
            var extension = Path.GetExtension((string)fileName);
            // For example, "report.pdf" becomes "report" plus an encoded id plus ".pdf", so
            // repeated extracts of the same name don't overwrite one another. The folder is not
            // created here.
            var str = Path.GetFileNameWithoutExtension((string)fileName) + GuidEncoder.Encode(Guid.NewGuid()) + extension;

            return Path.Combine(InstanceExtractDirectory, str);
        }

        private static string GetExtractDirectory(object fileName)
        {
            var extension = Path.GetExtension((string)fileName);
            // Builds the same unique name as GetExtractTarget; the result is a file path, not a
            // folder.
            var extractFileName = Path.GetFileNameWithoutExtension((string)fileName) + GuidEncoder.Encode(Guid.NewGuid()) + extension;

            if (OSInfo.IsRunningAsUwp)
            {
                // Under UWP the file goes to <LocalCacheFolder>\Extract\<_guid> instead, still
                // under this session's id.
                var uwpExtractDirectory = Path.Combine(global::Windows.Storage.ApplicationData.Current.LocalCacheFolder.Path, ExtractFolderName, _guid);

                return Path.Combine(uwpExtractDirectory, extractFileName);
            }

            return Path.Combine(InstanceExtractDirectory, extractFileName);
        }

        internal static void ExtractFile(object filePath)
        {
            // Any failure in building the path, copying or starting the process is swallowed, so
            // the caller gets neither a result nor an error.
            try
            {
                // Only the extension is passed. For C:\Trees\scan.pdf, GetExtractDirectory sees
                // ".pdf", whose name without extension is empty, and returns <extract
                // folder>\<encoded id>.pdf.
                var fullPath = GetExtractDirectory(Path.GetExtension((string)filePath));

                // The started program opens the copy, not the source file; overwrite is allowed,
                // though the random name makes a clash unlikely.
                new FileInfo((string)filePath).CopyTo(fullPath, true);

                ProcessHelper.StartProcess(fullPath, string.Empty);
            } catch
            {
            }
        }

        internal static void DeleteInstanceExtractDirectory()
        {
            // Only this session's extract folder is removed; other sessions' folders are left to
            // CleanupExtractFiles.
            IOHelper.DeleteFolder(InstanceExtractDirectory);
        }

        internal static void Export(object dataCollection, object directoryPath)
        {
            // Nothing happens when the folder is missing. A null path also returns here, because
            // Directory.Exists gives false for null.
            var location = (string)directoryPath;

            if (!Directory.Exists(location))
            {
                return;
            }

            // In this first pass only the top-level wwwroot folder survives; every other subfolder
            // is deleted outright, whatever it holds.
            var keptDirectories = new List<string>
            {
                Path.Combine(location, WebRootFolderName)
            };

            foreach (var directory in IOHelper.Directories(location, SearchPattern, SearchOption.TopDirectoryOnly))
            {
                if (!keptDirectories.Contains(directory))
                {
                    IOHelper.DeleteFolder(directory);
                }
            }

            IOHelper.DeleteFile(Path.Combine(location, ObsoleteFileName1));
            IOHelper.DeleteFile(Path.Combine(location, ObsoleteFileName2));
            IOHelper.DeleteFile(Path.Combine(location, ObsoleteFileName3));
            IOHelper.DeleteFile(Path.Combine(location, ObsoleteFileName4));

            // Each projection yields one path per packaged file, and all three are null when the
            // collection has no packaged files. In the second and third, items of another type
            // give string.Empty, which is filtered out below.
            var packagedFilePaths = (((DataCollection)dataCollection).PackagedFileCollection != null)
                ? ((DataCollection)dataCollection).PackagedFileCollection.Select(f => Path.Combine(location, f.RelativePath))
                : null;

            // A photo with no original file name gives Path.Combine(location, ""), which is the
            // folder itself; that entry stays in the list but matches no file.
            var photoOriginalFiles = (((DataCollection)dataCollection).PackagedFileCollection != null)
                ? ((DataCollection)dataCollection).PackagedFileCollection.Select(f => f.Type != PackagedFileType.Photo
                    ? string.Empty
                    : Path.Combine(location, (f as Photo)?.OriginalFileName ?? string.Empty))
                : null;

            var audioVideoThumbnails = (((DataCollection)dataCollection).PackagedFileCollection != null)
                ? ((DataCollection)dataCollection).PackagedFileCollection.Select(f => f.Type != PackagedFileType.AudioVideo
                    ? string.Empty
                    : Path.Combine(location, (f as AudioVideo)?.ThumbnailRelativePath ?? string.Empty))
                : null;

            // The keep list: at the end, any file under the folder at any depth, wwwroot included,
            // is deleted unless it exactly matches one of these paths.
            var files = new List<string>();

            if (packagedFilePaths != null)
            {
                files.AddRange(packagedFilePaths);
            }

            if (photoOriginalFiles != null)
            {
                files.AddRange(photoOriginalFiles);
            }

            if (audioVideoThumbnails != null)
            {
                files.AddRange(audioVideoThumbnails);
            }

            // The executable and its health file are kept by fixed name, since the data collection
            // does not list them.
            files.Add(Path.Combine(location, "MyFamilyTree.exe"));
            files.Add(Path.Combine(location, "MyFamilyTree.exe.health.json"));

            // The crest's path is kept only when the tree has a crest.
            if (((DataCollection)dataCollection).FamilyProperties.HasFamilyCrest)
            {
                files.Add(Path.Combine(location, ((DataCollection)dataCollection).FamilyProperties.FamilyCrest.RelativePath));
            }

            // Builds a copy of the list without the blank placeholders from the projections above
            // and passes it, with the list, to CollectionExtensions.Refresh.
            CollectionExtensions.Refresh(files, files.Where(f => !string.IsNullOrWhiteSpace(f)).ToList());

            // Except compares full paths with the default ordinal, case-sensitive comparer. For
            // example, <folder>\photos\a.jpg is kept only when some packaged file's RelativePath
            // is exactly photos\a.jpg.
            foreach (var text in IOHelper.Files(location, SearchPattern, SearchOption.AllDirectories).Except(files))
            {
                IOHelper.DeleteFile(text);
            }
        }

        internal static void CleanupExtractFiles()
        {
            // Subscribers are told before anything is deleted.
            OnCleanupStarting();

            // The four folders this class manages; any other top-level folder in the local data
            // folder is deleted with its contents.
            var knownDirectories = new List<string>
            {
                TempDirectory,
                DownloadDirectory,
                ExtractDirectory,
                InstancesDirectory
            };

            // ToList takes a snapshot before deleting, so the loop does not enumerate a folder
            // while it changes.
            foreach (var directoryPath in IOHelper.Directories(LocalDataDirectory, SearchPattern, SearchOption.TopDirectoryOnly).ToList())
            {
                if (!knownDirectories.Contains(directoryPath))
                {
                    IOHelper.DeleteFolder(directoryPath);
                }
            }

            // This process's own mutex is released during the two sweeps below and recreated by
            // ServicesStart afterwards.
            ServicesStop();

            foreach (var directoryPath in IOHelper.Directories(InstancesDirectory, SearchPattern, SearchOption.TopDirectoryOnly).ToList())
            {
                // A folder is kept only while a mutex named after it exists, and ServicesStart
                // creates such a mutex for each running session.
                if (!MutexLock.MutexExists(Path.GetFileName(directoryPath)))
                {
                    IOHelper.DeleteFolder(directoryPath);
                }
            }

            foreach (var directoryPath in IOHelper.Directories(ExtractDirectory, SearchPattern, SearchOption.TopDirectoryOnly).ToList())
            {
                if (!MutexLock.MutexExists(Path.GetFileName(directoryPath)))
                {
                    IOHelper.DeleteFolder(directoryPath);
                }
            }

            ServicesStart();

            // A top-level file in the local data folder survives only if its path ends with one of
            // these names: ...\Telvozo is kept and ...\notes.txt is deleted. EndsWith is a plain
            // suffix test, so ...\OldMicrosoft is kept as well.
            var systemFiles = new List<string>
            {
                "Updates",
                "Telvozo",
                "MyFamilyTree",
                "Microsoft",
                "MyFamilyTreeBin"
            };

            foreach (var file in IOHelper.Files(LocalDataDirectory, SearchPattern, SearchOption.TopDirectoryOnly))
            {
                if (!systemFiles.Any(x => file.EndsWith(x)))
                {
                    IOHelper.DeleteFile(file);
                }
            }

            // The background sweep of Temp and Downloads starts on the first call only; later
            // calls stop here.
            if (_servicesStarted)
            {
                return;
            }

            // RunCleanup_WorkAllocation runs on a thread-pool thread, and this method returns
            // without waiting for it.
            SetupBackgroundWorker(new DoWorkEventHandler(RunCleanup_WorkAllocation), new RunWorkerCompletedEventHandler(RunCleanup_Completion));
            _servicesStarted = true;
        }

        private static void ServicesStop()
        {
            // Disposing closes this process's handle, and setting the field to null makes a second
            // call do nothing.
            var disposable = _locker;

            if (disposable != null)
            {
                ((WaitHandle)disposable).Dispose();
            }

            _locker = null;
        }

        private static void ServicesStart()
        {
            // Whether the mutex was newly created comes back in asWell, which is not used.
            bool asWell;
            _locker = MutexLock.CreateMutex(_guid, out asWell);
            GC.KeepAlive(_locker);
        }

        /// <summary>
        /// The handlers arrive as object and are cast, so anything other than the matching delegate
        /// types throws InvalidCastException.
        /// </summary>
        private static void SetupBackgroundWorker(object doWork, object runWorkerCompleted, object argument = null)
        {
            var backgroundWorker = _backgroundWorker;

            // A running worker is neither interrupted nor queued behind; the new request is
            // dropped.
            if (backgroundWorker != null && backgroundWorker.IsBusy)
            {
                return;
            }

            // A new worker is made for each run, so handlers are never attached twice to the same
            // instance.
            _backgroundWorker = new BackgroundWorker();
            _backgroundWorker.DoWork += (DoWorkEventHandler)doWork;
            _backgroundWorker.RunWorkerCompleted += (RunWorkerCompletedEventHandler)runWorkerCompleted;
            _backgroundWorker.RunWorkerAsync(argument);
        }

        private static void RunCleanup_WorkAllocation(object sender, DoWorkEventArgs e)
        {
            // Temp is swept before Downloads, both on the worker thread. An exception here ends
            // the work and reaches RunCleanup_Completion in e.Error, which that handler does not
            // inspect.
            CleanupTempDirectory();
            CleanupDownloadDirectory();
        }

        private static void RunCleanup_Completion(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                // Disposes the worker that has just finished, and any exception from Dispose is
                // swallowed.
                var backgroundWorker = _backgroundWorker;

                if (backgroundWorker != null)
                {
                    backgroundWorker.Dispose();
                }
            }
            catch
            {
            }
        }

        private static void CleanupTempDirectory()
        {
            // Every file at any depth goes to IOHelper.DeleteFile with the current time and a
            // five-day span; the age test itself is left to IOHelper.
            foreach (var file in IOHelper.Files(TempDirectory, SearchPattern, SearchOption.AllDirectories))
            {
                IOHelper.DeleteFile(file, DateTime.Now, _fiveDays);
            }
        }

        private static void CleanupDownloadDirectory()
        {
            // Top-level folders whose path ends with Persistent survive, so Downloads\Persistent
            // and Downloads\OldPersistent are kept. Any other folder, such as Downloads\Cache, is
            // deleted whole, whatever its files' ages.
            var keptDirectories = new List<string>
            {
                KeptDownloadFolderName
            };

            foreach (var directoryPath in IOHelper.Directories(DownloadDirectory, SearchPattern, SearchOption.TopDirectoryOnly))
            {
                if (!keptDirectories.Any(x => directoryPath.EndsWith(x)))
                {
                    IOHelper.DeleteFolder(directoryPath);
                }
            }

            // The remaining files, those in Persistent included, go to IOHelper.DeleteFile with a
            // 21-day span. Persistent is therefore spared only the folder sweep above.
            foreach (var file in IOHelper.Files(DownloadDirectory, SearchPattern, SearchOption.AllDirectories))
            {
                IOHelper.DeleteFile(file, DateTime.Now, _twentyOneDays);
            }

            // Called after both sweeps, so it sees any folders they emptied.
            IOHelper.DeleteEmptyDirectories(DownloadDirectory);
        }

        #endregion
    }
}
