/*
 * Manages the application's per-user storage folders and the executable's directory. Each process
 * gets a fresh GUID string as its instance id, creates an instance handle under that id, and names
 * its private folders after it. RunCleanupPass uses those names to tell live instances' folders
 * from stale ones and deletes the stale ones. Once per process it also starts a background worker
 * that prunes the auxiliary and local cache folders by age. CollectPackagedFiles separately
 * deletes every file under a data root that the packaged file collection does not reference.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using App.Launching;
using AppEnvironment;
using Telvozo.MyFamilyTree;
using CollectionUtilities;
using FileIo;
using Localization3;
using SystemInfo;

namespace FileCaching {
    internal abstract class AppStorage {
        /// <summary>
        /// Fresh GUID string made once per type initialization; it names this instance's storage
        /// folders and its instance handle, so folder names and handle names stay in step.
        /// </summary>
        private static readonly string InstanceId;
        private static readonly TimeSpan LocalCacheMaxAge;
        private static readonly TimeSpan AuxiliaryMaxAge;
        /// <summary>
        /// Set after the first RunCleanupPass call, so the background pruning is started at most
        /// once per process.
        /// </summary>
        private static bool cleanupStarted;
        /// <summary>
        /// Holds the object returned by ez.BusyScope.CreateInstanceHandle; ReleaseInstanceLock
        /// disposes it as a WaitHandle and sets it to null.
        /// </summary>
        private static object instanceLock;
        private static BackgroundWorker cleanupWorker;
        private static readonly string baseDirectory;

        private static event EventHandler<EventArgs> Completed;

        internal static void DispatchCompletedHandlers() {
            // Copied into a local so that a concurrent change to the event between the null check
            // and the call cannot cause a null dereference; sender is null because the event is
            // static.
            EventHandler<EventArgs> handler = CompletedHandler;
            if (handler != null) {
                handler(null, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The setter replaces the whole invocation list rather than adding one handler.
        /// </summary>
        internal static EventHandler<EventArgs> CompletedHandler {
            get { return Completed; }
            set { Completed = value; }
        }

        /// <summary>
        /// All path properties below are rebuilt on each read; LocalAppRoot sits under
        /// LocalApplicationData, and the folders named with InstanceId hang one level below
        /// PrimaryStoragePath and LocalAppDataSubfolder.
        /// </summary>
        internal static string PrimaryStoragePath {
            get { return FileHelpers.GetUniqueFullPath(LocalAppRoot, StringTable.cwao(280952), false); }
        }

        internal static string PrimaryStorageSubPath {
            get { return FileHelpers.GetUniqueFullPath(PrimaryStoragePath, InstanceId, false); }
        }

        internal static string NestedStoragePath {
            get { return FileHelpers.GetUniqueFullPath(PrimaryStorageSubPath, StringTable.cwao(137486), false); }
        }

        internal static string LocalAppRoot {
            get { return FileHelpers.GetUniqueFullPath(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), StringTable.cwao(52004), false); }
        }

        internal static string LocalAppDataSubfolder {
            get { return FileHelpers.GetUniqueFullPath(LocalAppRoot, StringTable.cwao(170220), false); }
        }

        internal static string SecondaryStoragePath {
            get { return FileHelpers.GetUniqueFullPath(LocalAppDataSubfolder, InstanceId, false); }
        }

        internal static string LocalCachePath {
            get { return FileHelpers.GetUniqueFullPath(LocalAppRoot, StringTable.cwao(280972), false); }
        }

        internal static string AuxiliaryPath {
            get { return FileHelpers.GetUniqueFullPath(LocalAppRoot, StringTable.cwao(157874), false); }
        }

        internal static string CacheDirectory {
            get { return BaseDirectory; }
        }

        internal static string CacheFilePath {
            get { return Path.Combine(BaseDirectory, StringTable.cwao(280984)); }
        }

        /// <summary>
        /// If the process has no main module, baseDirectory is null and CacheFilePath will throw
        /// from Path.Combine.
        /// </summary>
        internal static string BaseDirectory {
            get { return baseDirectory; }
        }

        static AppStorage() {
            InstanceId = AppEnvironment.GuidEncoder.NewGuidString();
            LocalCacheMaxAge = TimeSpan.FromDays(21d);
            AuxiliaryMaxAge = TimeSpan.FromDays(5d);
            cleanupWorker = new BackgroundWorker();
            ProcessModule mainModule = Process.GetCurrentProcess().MainModule;
            baseDirectory = Path.GetDirectoryName(mainModule != null ? mainModule.FileName : null);
            // Creating the handle during type initialization means it is held before any other
            // member of this class can run.
            AcquireInstanceLock();
        }

        internal static string CombineWithLocalAppRoot(object relativePath) {
            return Path.Combine(LocalAppRoot, (string)relativePath);
        }

        /// <summary>
        /// Any directory part of fileName is dropped. With makeUnique, "report.pdf" becomes
        /// "report" plus a new GUID string plus ".pdf", so repeated calls never collide; without
        /// it, an existing file of the same name would be reused.
        /// </summary>
        internal static string ResolveCacheEntryPath(object fileName, bool makeUnique = true) {
            string name = (string)fileName;
            if (!makeUnique) {
                return Path.Combine(SecondaryStoragePath, Path.GetFileName(name));
            }
            string extension = Path.GetExtension(name);
            string uniqueName = string.Concat(Path.GetFileNameWithoutExtension(name), AppEnvironment.GuidEncoder.NewGuidString(), extension);
            return Path.Combine(SecondaryStoragePath, uniqueName);
        }

        private static string BuildUniqueCachePath(string fileName) {
            string extension = Path.GetExtension(fileName);
            string uniqueName = string.Concat(Path.GetFileNameWithoutExtension(fileName), AppEnvironment.GuidEncoder.NewGuidString(), extension);
            string directory = SecondaryStoragePath;
            // Under UWP the file goes to the package's LocalCacheFolder, still in a subfolder
            // named after InstanceId, instead of SecondaryStoragePath.
            if (OsInfo.IsRunningAsUwp) {
                string cacheRoot = Path.Combine(new LocalCacheLocator().ReadLocalCachePath(), StringTable.cwao(281014), StringTable.cwao(52004));
                return Path.Combine(FileHelpers.GetUniqueFullPath(cacheRoot, InstanceId, false), uniqueName);
            }
            return Path.Combine(directory, uniqueName);
        }

        /// <summary>
        /// Copies, overwriting any existing target, and then launches the copy; every exception,
        /// including a failed copy or launch, is swallowed, so callers get no signal of failure.
        /// </summary>
        internal static void CopyFileToCache(object sourcePath) {
            try {
                string targetPath = BuildUniqueCachePath(Path.GetExtension((string)sourcePath));
                if (sourcePath == null) {
                    throw new ArgumentNullException(StringTable.cwao(10414));
                }
                new FileInfo((string)sourcePath).CopyTo(targetPath, true);
                ProcessLauncher.LaunchIfNotBlank(targetPath);
            } catch {
            }
        }

        internal static void DeleteSecondaryStorage() {
            FileHelpers.DeleteFilesRecursively(SecondaryStoragePath);
        }

        /// <summary>
        /// Works in two phases: top-level subdirectories of basePath are deleted except the one
        /// named by the kept entry; then every file, searched recursively, is deleted unless its
        /// full path exactly matches a path derived from the collection or one of the two fixed
        /// names.
        /// </summary>
        internal static void CollectPackagedFiles(object dataCollection, object basePath) {
            string root = (string)basePath;
            if (!Directory.Exists(root)) {
                return;
            }

            List<string> keptDirectories = new List<string> { Path.Combine(root, StringTable.cwao(137486)) };
            foreach (string directory in FileHelpers.SafeEnumerateDirectories(root, StringTable.cwao(39066), SearchOption.TopDirectoryOnly)) {
                if (!keptDirectories.Contains(directory)) {
                    FileHelpers.DeleteFilesRecursively(directory);
                }
            }

            var files = ((DataCollection)dataCollection).PackagedFileCollection;
            // The three parallel queries each read the same PackagedFileCollection; output order
            // is irrelevant because the results are only used as a set of paths to keep.
            ParallelQuery<string> relativePaths = files != null
                ? files.AsParallel().Select(file => Path.Combine(root, file.RelativePath ?? string.Empty))
                : null;

            var photoFiles = ((DataCollection)dataCollection).PackagedFileCollection;
            ParallelQuery<string> photoPaths = photoFiles != null
                ? photoFiles.AsParallel().Select(file => ResolvePhotoPath(root, file))
                : null;

            var thumbnailFiles = ((DataCollection)dataCollection).PackagedFileCollection;
            ParallelQuery<string> thumbnailPaths = thumbnailFiles != null
                ? thumbnailFiles.AsParallel().Select(file => Path.Combine(root, file.ThumbnailRelativePath ?? string.Empty))
                : null;

            List<string> keptFiles = new List<string>();
            if (relativePaths != null) {
                keptFiles.AddRange(relativePaths);
            }
            if (photoPaths != null) {
                keptFiles.AddRange(photoPaths);
            }
            if (thumbnailPaths != null) {
                keptFiles.AddRange(thumbnailPaths);
            }
            keptFiles.Add(Path.Combine(root, StringTable.cwao(34798)));
            keptFiles.Add(Path.Combine(root, StringTable.cwao(206672)));
            // Blank entries are removed before the comparison.
            CollectionUtilities.CollectionExtensions.ReplaceAll<string>(keptFiles, keptFiles.Where(path => !string.IsNullOrWhiteSpace(path)).ToList());

            // Except uses the default case-sensitive string comparison, so a kept path that
            // differs only in letter case from the enumerated one does not protect that file.
            foreach (string file in FileHelpers.SafeEnumerateFiles(root, StringTable.cwao(39066), SearchOption.AllDirectories).Except(keptFiles)) {
                FileHelpers.DeleteFileIfNotBlank(file);
            }
        }

        private static string ResolvePhotoPath(string root, PackagedFile file) {
            // Non-photo entries map to an empty string, which the blank filter in
            // CollectPackagedFiles then removes.
            if (file.Type != PackagedFileType.Photo) {
                return string.Empty;
            }
            Photo photo = file as Photo;
            string originalFileName = photo != null ? photo.OriginalFileName : null;
            return Path.Combine(root, originalFileName ?? string.Empty);
        }

        internal static void RunCleanupPass() {
            // Subscribers are notified before any deletion takes place.
            DispatchCompletedHandlers();

            // Top-level folders of LocalAppRoot other than these four are deleted; the comparison
            // ignores case, so "Cache" and "cache" count as the same folder.
            List<string> keptDirectories = new List<string> { AuxiliaryPath, LocalCachePath, LocalAppDataSubfolder, PrimaryStoragePath };
            // ToList snapshots the listing so that deleting folders does not disturb the
            // enumeration.
            foreach (string directory in FileHelpers.SafeEnumerateDirectories(LocalAppRoot, StringTable.cwao(39066), SearchOption.TopDirectoryOnly).ToList()) {
                if (!keptDirectories.Any(kept => kept.Equals(directory, StringComparison.OrdinalIgnoreCase))) {
                    FileHelpers.DeleteFilesRecursively(directory);
                }
            }

            // The handle is disposed for the duration of both per-instance scans and created again
            // afterwards; each scan deletes a folder when ez.BusyScope reports no held handle for
            // the folder's name.
            ReleaseInstanceLock();

            foreach (string directory in FileHelpers.SafeEnumerateDirectories(PrimaryStoragePath, StringTable.cwao(39066), SearchOption.TopDirectoryOnly).ToList()) {
                if (!ez.BusyScope.IsInstanceHandleHeld(Path.GetFileName(directory))) {
                    FileHelpers.DeleteFilesRecursively(directory);
                }
            }

            foreach (string directory in FileHelpers.SafeEnumerateDirectories(LocalAppDataSubfolder, StringTable.cwao(39066), SearchOption.TopDirectoryOnly).ToList()) {
                if (!ez.BusyScope.IsInstanceHandleHeld(Path.GetFileName(directory))) {
                    FileHelpers.DeleteFilesRecursively(directory);
                }
            }

            AcquireInstanceLock();

            List<string> keptSuffixes = new List<string> {
                StringTable.cwao(281028),
                StringTable.cwao(281070),
                StringTable.cwao(281090),
                StringTable.cwao(281126),
                StringTable.cwao(281162)
            };
            // Loose files directly in LocalAppRoot survive only if their name ends,
            // case-insensitively, in one of the five kept suffixes.
            foreach (string file in FileHelpers.SafeEnumerateFiles(LocalAppRoot, StringTable.cwao(39066), SearchOption.TopDirectoryOnly)) {
                if (!keptSuffixes.Any(suffix => file.EndsWith(suffix, StringComparison.OrdinalIgnoreCase))) {
                    FileHelpers.DeleteFileIfNotBlank(file);
                }
            }

            // The flag is set even if StartWorker returned early because a worker was busy; in
            // that case later calls will not try again.
            if (cleanupStarted) {
                return;
            }
            StartWorker(OnCleanupWork, OnCleanupCompleted, null);
            cleanupStarted = true;
        }

        private static void ReleaseInstanceLock() {
            object handle = instanceLock;
            if (handle != null) {
                ((WaitHandle)handle).Dispose();
            }
            instanceLock = null;
        }

        /// <summary>
        /// GC.KeepAlive prevents the handle from being collected while this method runs; after
        /// that, the static field keeps it reachable.
        /// </summary>
        private static void AcquireInstanceLock() {
            bool createdNew;
            instanceLock = ez.BusyScope.CreateInstanceHandle(InstanceId, out createdNew);
            GC.KeepAlive(instanceLock);
        }

        /// <summary>
        /// A request made while the current worker is busy is dropped, not queued. The worker built
        /// in the static constructor is never started, so the first call always replaces it.
        /// </summary>
        private static void StartWorker(DoWorkEventHandler doWork, RunWorkerCompletedEventHandler completed, object argument = null) {
            BackgroundWorker worker = cleanupWorker;
            if (worker != null && worker.IsBusy) {
                return;
            }
            cleanupWorker = new BackgroundWorker();
            cleanupWorker.DoWork += doWork;
            cleanupWorker.RunWorkerCompleted += completed;
            cleanupWorker.RunWorkerAsync(argument);
        }

        /// <summary>
        /// Runs on a thread-pool thread: the auxiliary files first, then the local cache.
        /// </summary>
        private static void OnCleanupWork(object sender, DoWorkEventArgs e) {
            PruneAuxiliaryFiles();
            PruneLocalCache();
        }

        /// <summary>
        /// Disposes whatever worker the field holds at completion, and ignores any exception from
        /// Dispose.
        /// </summary>
        private static void OnCleanupCompleted(object sender, RunWorkerCompletedEventArgs e) {
            try {
                BackgroundWorker worker = cleanupWorker;
                if (worker != null) {
                    worker.Dispose();
                }
            } catch {
            }
        }

        /// <summary>
        /// Each file under AuxiliaryPath, searched recursively, is passed with the current local
        /// time and the five-day limit.
        /// </summary>
        private static void PruneAuxiliaryFiles() {
            foreach (string file in FileHelpers.SafeEnumerateFiles(AuxiliaryPath, StringTable.cwao(39066), SearchOption.AllDirectories)) {
                FileHelpers.DeleteFileIfOlder(file, DateTime.Now, AuxiliaryMaxAge);
            }
        }

        private static void PruneLocalCache() {
            List<string> keptSuffixes = new List<string>();
            keptSuffixes.Add(StringTable.cwao(281184));

            // First, top-level cache folders whose name does not end in the kept suffix are
            // removed; then the remaining files are checked against the 21-day limit.
            foreach (string directory in FileHelpers.SafeEnumerateDirectories(LocalCachePath, StringTable.cwao(39066), SearchOption.TopDirectoryOnly)) {
                if (!keptSuffixes.Any(suffix => directory.EndsWith(suffix, StringComparison.OrdinalIgnoreCase))) {
                    FileHelpers.DeleteFilesRecursively(directory);
                }
            }

            foreach (string file in FileHelpers.SafeEnumerateFiles(LocalCachePath, StringTable.cwao(39066), SearchOption.AllDirectories)) {
                FileHelpers.DeleteFileIfOlder(file, DateTime.Now, LocalCacheMaxAge);
            }

            FileHelpers.DeleteDirectoryRecursive(LocalCachePath);
        }

        /// <summary>
        /// Only reached on the UWP path, where the WinRT ApplicationData API is available.
        /// </summary>
        private class LocalCacheLocator {
            internal string ReadLocalCachePath() {
                return global::Windows.Storage.ApplicationData.Current.LocalCacheFolder.Path;
            }
        }
    }
}
