/*
 * Turns input paths or links into packaged file objects of a data collection, then keeps their
 * files in order. CreatePackagedFile finds the input, either directly or by file name in
 * attachment folders. It picks Photo, AudioVideo or Attachment from prefixes and extensions, and
 * gets a name that doesn't clash through the GetUniqueName family. Missing files can be fetched
 * with the shared static HttpClient or picked in an open dialog, then copied in under a free name.
 * Properties come from a sidecar file or, for images, from embedded metadata, and Merge folds
 * files from another collection, unpacked in a temporary folder, into storage while reusing
 * current files whose contents match.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Windows.Media.Imaging;
using App.Merging;
using AppEnvironment;
using Telvozo.MyFamilyTree;
using DateConversion;
using FileCaching;
using FileDialogs;
using FileExtensions;
using FileIo;
using Imaging;
using Localization3;
using LocalizedResources = Telvozo.MyFamilyTreeLocalization.Properties.Resources;

namespace PackagedFileHelpers
{
    internal partial class PackagedFileUtil
    {
        /// <summary>
        /// One client serves every download in this class; a request that takes longer than 15
        /// seconds throws, and TryDownloadFile reports that as a failed download.
        /// </summary>
        private static readonly HttpClient httpClient = new HttpClient { Timeout = TimeSpan.FromSeconds(15d) };

        /// <summary>
        /// Looks for a collection entry with the same file name (case ignored) and the same
        /// contents as the file at path. The source path first goes through
        /// ImageHelper.GetOrientedImagePath, and that result supplies both the name and the file
        /// compared. The first matching entry wins.
        /// </summary>
        internal static bool TryFindExistingFile(object path, object dataCollection, out PackagedFile existingFile)
        {
            var sourcePath = (string)path;
            sourcePath = ImageHelper.GetOrientedImagePath(sourcePath, Path.GetFileName(sourcePath));

            var candidates = ((DataCollection)dataCollection).PackagedFileCollection
                .Where((f) => FileHelpers.EqualsIgnoreCase(f.FileName, Path.GetFileName(sourcePath)));

            // candidates is lazy, so the name filter and each content comparison run inside this
            // block. Any exception there, such as an unreadable file, ends the search and the
            // method reports no match.
            try
            {
                foreach (var item in candidates)
                {
                    if (item != null && FileHelpers.AreFilesEqual(new FileInfo(sourcePath), new FileInfo(item.OriginalFullyQualifiedPath)))
                    {
                        existingFile = item;
                        return true;
                    }
                }
            }
            catch { }

            existingFile = null;
            return false;
        }

        /// <summary>
        /// Builds a packaged file for a path or link without adding it to the collection, returning
        /// null for blank or rejected input. With attachment folders given, an input that doesn't
        /// exist and isn't found by name in those folders is treated as external. A video-prefixed
        /// input is then rejected via onRejected, one with a photo prefix or a valid file name is
        /// kept as typed, and anything else is cut down to its file name segment if that is valid.
        /// onRelocated fires once such an input is accepted.
        /// </summary>
        internal static PackagedFile CreatePackagedFile(object input, object dataCollection, IEnumerable<string> attachmentFolders = null, Action onRelocated = null, Action onRejected = null)
        {
            if (string.IsNullOrWhiteSpace((string)input))
            {
                return null;
            }

            // Trimming comes before any lookup, so " a.jpg " and "a.jpg" resolve alike.
            input = ((string)input).Trim();

            PackagedFile result = null;
            var isExternal = false;
            // Without attachment folders no lookup is done, and path stays the trimmed input,
            // which then counts as local.
            var path = (string)input;

            // FilePathExists overwrites path with the found location, so a file found in an
            // attachment folder is used from there.
            if (attachmentFolders != null && !FilePathExists(input, out path, attachmentFolders, false))
            {
                isExternal = true;
                if (IsVideoFile(input))
                {
                    onRejected?.Invoke();
                    return null;
                }

                if (IsPhotoFile(input) || IsValidFileName(input))
                {
                    path = (string)input;
                }
                else
                {
                    var fileName = FileHelpers.GetFileNameSegment(input);
                    if (IsValidFileName(fileName))
                    {
                        path = fileName;
                    }
                    else
                    {
                        onRejected?.Invoke();
                        return null;
                    }
                }

                onRelocated?.Invoke();
            }

            // The exclusion filter applies to local inputs only, and it checks the input text
            // rather than the found path.
            if (!isExternal && !FileExtensionFilter.IsNotExcludedExtension(input))
            {
                onRejected?.Invoke();
                return null;
            }

            // External names are passed with keepRooted, so a photo- or video-prefixed link gets a
            // counter added to the whole string instead of being split into folder, name and
            // extension.
            var fileCopyName = ResolveNameInCollection(path, dataCollection, isExternal);

            // The type is chosen in this order. A path carrying a reference id becomes a Photo,
            // passed true as its third argument whatever isExternal is. Next, primary extensions
            // make a Photo from the oriented path, secondary ones make an AudioVideo, and anything
            // else makes an Attachment.
            if (TryGetReferenceId(path, out _))
            {
                result = new Photo(path, fileCopyName, true);
            }
            else if (FileExtensionFilter.IsPrimaryExtension(path))
            {
                path = ImageHelper.GetOrientedImagePath(path, fileCopyName);
                result = new Photo(path, fileCopyName, isExternal);
            }
            else if (FileExtensionFilter.IsSecondaryExtension(path))
            {
                result = new AudioVideo(path, fileCopyName, isExternal);
            }
            else
            {
                result = new Attachment(path, fileCopyName, isExternal);
            }

            // Only resolved files taken from a relative input (one not fully qualified) get a name built from the
            // input's folders and file name.
            if (result.IsResolved && !FileHelpers.IsPathFullyQualified(input))
            {
                result.FileName = ResolveFileName(result.FileName, input, dataCollection);
            }

            return result;
        }

        /// <summary>
        /// Gives a file a name that mirrors the folders of its source. The name comes back
        /// unchanged when either argument is blank or no relative path can be built; otherwise the
        /// relative path is made unique in the collection.
        /// </summary>
        internal static string ResolveFileName(object fileName, object source, object dataCollection)
        {
            if (string.IsNullOrWhiteSpace((string)fileName) || string.IsNullOrWhiteSpace((string)source))
            {
                return (string)fileName;
            }

            var relativePath = BuildRelativePath(fileName, source);
            if (string.IsNullOrWhiteSpace(relativePath))
            {
                return (string)fileName;
            }

            return ResolveAvailablePath(fileName, relativePath, dataCollection, false);
        }

        /// <summary>
        /// Returns candidate as it is when it equals currentName ignoring case, so a file keeping
        /// its own name isn't counted as clashing with itself. Otherwise candidate is made unique
        /// against the FileName of every collection entry, compared without case.
        /// </summary>
        internal static string ResolveAvailablePath(object currentName, object candidate, object dataCollection, bool keepRooted = false)
        {
            var files = (DataCollection)dataCollection;

            if (!string.IsNullOrWhiteSpace((string)currentName) && FileHelpers.EqualsIgnoreCase(currentName, candidate))
            {
                return (string)candidate;
            }

            return GetUniqueName(candidate, (name) => files.PackagedFileCollection.Any((f) => FileHelpers.EqualsIgnoreCase(f.FileName, name)), keepRooted);
        }

        /// <summary>
        /// Same uniqueness search against the collection's file names, without the keep-own-name
        /// shortcut.
        /// </summary>
        internal static string ResolveNameInCollection(object name, object dataCollection, bool keepRooted = false)
        {
            var files = (DataCollection)dataCollection;

            return GetUniqueName(name, (candidate) => files.PackagedFileCollection.Any((f) => FileHelpers.EqualsIgnoreCase(f.FileName, candidate)), keepRooted);
        }

        /// <summary>
        /// Checks against a snapshot list, so names added to the source list after the call aren't
        /// seen by this search.
        /// </summary>
        private static string ResolveNameInList(object name, IEnumerable<string> names, bool keepRooted = false)
        {
            var usedNames = names.ToList();

            return GetUniqueName(name, (candidate) => usedNames.Any((f) => FileHelpers.EqualsIgnoreCase(f, candidate)), keepRooted);
        }

        /// <summary>
        /// Produces the first name that isTaken rejects. Rooting applies only with keepRooted and a
        /// photo or video prefix, and then the whole input is formatted with a counter. Otherwise
        /// path is split into folder, base name and extension, and each retry is formatted from the
        /// original base name, the counter and the extension, so counters don't stack. With
        /// docs\a.txt taken, the first retry uses counter 1 and the next uses 2, and the result is
        /// combined back with the folder.
        /// </summary>
        private static string GetUniqueName(object path, Func<string, bool> isTaken, bool keepRooted = false)
        {
            bool rooted = keepRooted && (IsPhotoFile(path) || IsVideoFile(path));
            string name = (string)path;
            int i = 1;

            if (!rooted)
            {
                string extension = Path.GetExtension((string)path);
                string copyName = Path.GetFileNameWithoutExtension((string)path);
                string folder = Path.GetDirectoryName((string)path) ?? string.Empty;

                // The untouched base name plus extension is tried before any counter.
                name = copyName + extension;
                while (isTaken(Path.Combine(folder, name)))
                {
                    name = string.Format(CultureInfo.InvariantCulture, StringTable.cwao(137236), copyName, i, extension);
                    i++;
                }

                return Path.Combine(folder, name);
            }

            while (isTaken(name))
            {
                name = string.Format(CultureInfo.InvariantCulture, StringTable.cwao(137262), path, i);
                i++;
            }

            return name;
        }

        /// <summary>
        /// Derives a relative path from source. Four table strings are removed, forward slashes
        /// become backslashes, and the text is split at the last backslash into folders and a final
        /// segment. Each part is sanitized, and folders that sanitize to empty are dropped. The
        /// folders-plus-name path is returned only when its extension matches target's ignoring
        /// case; otherwise target comes back unchanged. For example, source a/b/c.jpg gives folders
        /// a and b.
        /// </summary>
        private static string BuildRelativePath(object target, object source)
        {
            if (string.IsNullOrWhiteSpace((string)target) || string.IsNullOrWhiteSpace((string)source))
            {
                return (string)target;
            }

            var path = (string)source;
            path = path.Replace(StringTable.cwao(51944), string.Empty);
            path = path.Replace(StringTable.cwao(51906), string.Empty);
            path = path.Replace(StringTable.cwao(51924), string.Empty);
            path = path.Replace(StringTable.cwao(51888), string.Empty);
            path = path.Replace('/', '\\');

            int lastSlash = path.LastIndexOf('\\');
            // The segment taken from the last backslash keeps that backslash and is left to
            // SanitizeFileName; input without any backslash is used whole.
            string original = lastSlash >= 0 ? path.Substring(lastSlash) : path;

            string[] folderParts = lastSlash < 0
                ? Array.Empty<string>()
                : path.Substring(0, lastSlash + 1).Split(new[] { '\\' }, StringSplitOptions.RemoveEmptyEntries);

            string fileName = FileHelpers.SanitizeFileName(original);
            string[] folders = folderParts
                .Select((s) => FileHelpers.SanitizeFileName(s))
                .Where((s) => !string.IsNullOrEmpty(s))
                .ToArray();

            if (FileHelpers.EqualsIgnoreCase(Path.GetExtension((string)target), Path.GetExtension(fileName)))
            {
                // With no folders, Path.Combine of an empty array yields an empty string, so only
                // the file name remains.
                return Path.Combine(Path.Combine(folders), fileName);
            }

            return (string)target;
        }

        /// <summary>
        /// Finds the file: the input path itself when it exists, else its file name in the first
        /// of the folders that holds it (their subfolders too with includeSubfolders).
        /// </summary>
        internal static bool FilePathExists(object input, out string path, IEnumerable<string> folders, bool includeSubfolders)
        {
            // On failure path keeps the input. Folders are searched in the order given, and they
            // must not be null when the input itself doesn't exist, since they are enumerated
            // then.
            path = (string)input;
            if (File.Exists(path))
            {
                return true;
            }

            // Only the file name segment is searched for, so a folder part in the input that no
            // longer matches doesn't matter.
            var fileName = FileHelpers.GetFileNameSegment(input);
            foreach (var folder in folders)
            {
                var found = FileHelpers.SafeEnumerateFiles(folder, fileName, includeSubfolders ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly).FirstOrDefault();
                if (found != null)
                {
                    path = found;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Same lookup as FilePathExists under another name.
        /// </summary>
        internal static bool TryFindFilePath(object input, out string path, IEnumerable<string> folders, bool includeSubfolders)
        {
            return FilePathExists(input, out path, folders, includeSubfolders);
        }

        /// <summary>
        /// Without includeSubfolders, returns just the directory of path. With it, returns that
        /// directory first, then the entries SafeEnumerateFiles finds for a table pattern in that
        /// directory. It also adds entries from each direct subfolder that matches another table
        /// pattern; deeper levels aren't searched.
        /// </summary>
        internal static IEnumerable<string> GetDirectoryCandidates(object path, bool includeSubfolders = false)
        {
            string folder = Path.GetDirectoryName((string)path);
            if (!includeSubfolders)
            {
                return new List<string> { folder };
            }

            var candidates = FileHelpers.SafeEnumerateFiles(folder, StringTable.cwao(137282), SearchOption.TopDirectoryOnly)
                .DefaultIfEmpty()
                .Where((f) => f != null)
                .ToList();

            foreach (string subFolder in FileHelpers.SafeEnumerateDirectories(folder, StringTable.cwao(39066), SearchOption.TopDirectoryOnly))
            {
                candidates.AddRange(FileHelpers.SafeEnumerateFiles(subFolder, StringTable.cwao(137282), SearchOption.TopDirectoryOnly)
                    .DefaultIfEmpty()
                    .Where((f) => f != null)
                    .ToList());
            }

            // Inserted after the searches so the directory itself leads the list.
            candidates.Insert(0, folder);
            return candidates;
        }

        /// <summary>
        /// Downloads a link into secondary storage and returns the saved path on success. Checks
        /// run in order: the text must have a link prefix, the machine must be online, and with
        /// askUser the user must answer Yes. Any failing check returns false with an empty
        /// localPath before a request is sent.
        /// </summary>
        internal static bool TryDownloadFile(object url, out string localPath, bool askUser = false)
        {
            localPath = string.Empty;

            if (!IsUrlString(url))
            {
                return false;
            }

            if (!Telvozo.MyFamilyTree.InternetHelper.IsInternetConnected())
            {
                return false;
            }

            if (askUser && MessageBox.WPFMessageBox.Show(LocalizedResources.Dialogs_DownloadFilesPrompt, LocalizedResources.Dialogs_Download, System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Question) != System.Windows.MessageBoxResult.Yes)
            {
                return false;
            }

            // By default the saved file is named after the part of the link after its last slash.
            var targetPath = Path.Combine(AppStorage.SecondaryStoragePath, Path.GetFileName((string)url));

            // Inputs with a reference id are rewritten: the request goes to a link formatted from
            // the id, and the file is saved as the id plus a fixed suffix.
            if (TryGetReferenceId(url, out var referenceId))
            {
                url = string.Format(CultureInfo.InvariantCulture, StringTable.cwao(137302), referenceId);
                targetPath = Path.Combine(AppStorage.SecondaryStoragePath, referenceId + StringTable.cwao(137462));
            }

            bool downloaded;
            try
            {
                // The request blocks the calling thread until the response arrives or the client
                // timeout ends it.
                using (var response = httpClient.GetAsync(new Uri((string)url)).GetAwaiter().GetResult())
                {
                    response.EnsureSuccessStatusCode();

                    // FileMode.Create replaces any earlier file of the same name.
                    using (var stream = new FileStream(targetPath, FileMode.Create))
                    {
                        response.Content.CopyToAsync(stream).GetAwaiter().GetResult();
                    }

                    localPath = targetPath;
                    // localPath is set only after the copy completes, so a failed request or write
                    // leaves it empty.
                    downloaded = !string.IsNullOrWhiteSpace(localPath);
                }
            }
            catch
            {
                // Network, status and file errors all end here and report failure.
                downloaded = false;
            }

            return downloaded;
        }

        /// <summary>
        /// Sets a file's Properties from a sidecar next to it, whose path is the file's full path
        /// plus a suffix, read as UTF-8 XML. A missing sidecar, a null result or any read or parse
        /// error falls through to defaults. The defaults are MultimediaType Blank and a date from
        /// DateHelper.ToEarliestCustomDate over the file's creation and last-write times.
        /// </summary>
        internal static void LoadFileProperties(object file)
        {
            var packagedFile = (PackagedFile)file;
            var propertiesPath = packagedFile.FullyQualifiedPath + StringTable.cwao(137474);

            if (File.Exists(propertiesPath))
            {
                try
                {
                    using (var reader = new StreamReader(propertiesPath, Encoding.UTF8))
                    {
                        var loaded = pb.ConfigReader.DeserializeXml<PackagedFileProperties>(reader);
                        if (loaded != null)
                        {
                            packagedFile.Properties = loaded;
                            return;
                        }
                    }
                }
                catch { }
            }

            var creation = File.GetCreationTime(packagedFile.FullyQualifiedPath);
            var modification = File.GetLastWriteTime(packagedFile.FullyQualifiedPath);

            packagedFile.Properties = new PackagedFileProperties
            {
                MultimediaType = MultimediaType.Blank,
                Date = DateHelper.ToEarliestCustomDate(new[] { creation, modification })
            };
        }

        /// <summary>
        /// Fills title, description, rating, place and date from embedded image metadata, for files
        /// with a primary extension only. Properties and its PlaceDetails must already exist, since
        /// they are assigned to, not created. A file that can't be decoded or has no metadata
        /// leaves Properties untouched.
        /// </summary>
        internal static void ReadImageMetadata(object file)
        {
            var packagedFile = (PackagedFile)file;

            if (!FileExtensionFilter.IsPrimaryExtension(packagedFile.FullyQualifiedPath))
            {
                return;
            }

            BitmapMetadata metadata;
            try
            {
                using (var stream = new FileStream(packagedFile.FullyQualifiedPath, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    // OnLoad reads the frame fully while the stream is open, and freezing the
                    // metadata lets it be read after the stream is disposed.
                    var frame = BitmapDecoder.Create(stream, BitmapCreateOptions.None, BitmapCacheOption.OnLoad).Frames[0];
                    metadata = frame.Metadata as BitmapMetadata;
                    metadata?.Freeze();
                }
            }
            catch
            {
                return;
            }

            if (metadata == null)
            {
                return;
            }

            // Each field is read through its own guard, so one unreadable property gives an empty
            // or default value without stopping the others.
            packagedFile.Properties.Description = GetUtf8StringOrNull(() => metadata.Comment) ?? string.Empty;
            packagedFile.Properties.Title = GetUtf8StringOrNull(() => metadata.Title) ?? string.Empty;
            // Rating is scaled to the 0–1 range: 4 becomes 0.8, and an unreadable rating becomes
            // 0.
            packagedFile.Properties.Rating = InvokeOrDefault(() => metadata.Rating) / 5d;
            // A location equal to a table string counts as no location.
            packagedFile.Properties.PlaceDetails.Description = GetUtf8StringOrNull(() => metadata.Location == StringTable.cwao(54246) ? string.Empty : metadata.Location) ?? string.Empty;
            packagedFile.Properties.Date = DateHelper.ParseDate(GetUtf8StringOrNull(() => metadata.DateTaken) ?? string.Empty);
        }

        /// <summary>
        /// Copies a user-given file into a packaged file after checking that its extension suits
        /// the file's type. Photos need a primary extension, attachments one that isn't excluded,
        /// and audio and video a secondary one; other types skip the check. The target name is
        /// built from sourcePath, with the file's current name as the one allowed to repeat. Any
        /// copy error returns false.
        /// </summary>
        internal static bool TryCopyPackagedFile(object file, object sourcePath, object dataCollection)
        {
            var packagedFile = (PackagedFile)file;

            if (packagedFile is Photo)
            {
                if (!FileExtensionFilter.IsPrimaryExtension(sourcePath))
                {
                    return false;
                }
            }
            else if (packagedFile is Attachment)
            {
                if (!FileExtensionFilter.IsNotExcludedExtension(sourcePath))
                {
                    return false;
                }
            }
            else if (packagedFile is AudioVideo)
            {
                if (!FileExtensionFilter.IsSecondaryExtension(sourcePath))
                {
                    return false;
                }
            }

            try
            {
                var targetName = ResolveAvailablePath(packagedFile.FileName, sourcePath, dataCollection, false);
                packagedFile.Copy((string)sourcePath, targetName);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Restores a packaged file's contents, first by downloading its ResolveInfo after asking
        /// the user. Unless downloadOnly is set, it then falls back to an open dialog filtered to
        /// the file type. Errors in the download or copy are swallowed and lead on to the dialog.
        /// </summary>
        internal static bool TryImportFile(object file, object dataCollection, bool downloadOnly = false)
        {
            var packagedFile = (PackagedFile)file;

            try
            {
                if (TryDownloadFile(packagedFile.ResolveInfo, out var downloadedPath, true))
                {
                    var targetName = ResolveAvailablePath(packagedFile.FileName, downloadedPath, dataCollection, false);
                    packagedFile.Copy(downloadedPath, targetName);
                    return true;
                }
            }
            catch { }

            if (downloadOnly)
            {
                return false;
            }

            var fileType = FileDialogHelper.FileType.AllMultimedia;
            // Photos get image filters, audio and video get their own, and anything else gets
            // every multimedia type.
            if (file is Photo)
            {
                fileType = FileDialogHelper.FileType.Images;
            }
            else if (file is AudioVideo)
            {
                fileType = FileDialogHelper.FileType.AudioVideo;
            }

            var selected = FileDialogHelper.ShowFileDialog(FileDialogHelper.DialogMode.Open, fileType, LocalizedResources.Dialogs_Open, string.Empty, null, true);
            // Only the first selected file is used, and a cancelled dialog yields null and a false
            // result.
            var selectedPath = selected != null ? selected[0] : null;

            if (string.IsNullOrEmpty(selectedPath))
            {
                return false;
            }

            // Extension checks happen here, so a dialog pick of the wrong type is refused.
            return TryCopyPackagedFile(file, selectedPath, dataCollection);
        }

        /// <summary>
        /// Folds files of another collection, unpacked under tempFilePath, into the current
        /// collection by matching names. Each mergeFile is changed in place so its OriginalFileName
        /// and RelativePath point into storage. They point either at fresh copies or at existing
        /// current files with the same contents. Unmatched files aren't added to currentFiles here.
        /// A failure skips to the next file and leaves that one partly updated, unless throwOnFail
        /// rethrows it.
        /// </summary>
        internal static void Merge(object tempFilePath, ObservableCollectionBase<PackagedFile> mergeFiles, ObservableCollectionBase<PackagedFile> currentFiles, bool throwOnFail = false)
        {
            Directory.CreateDirectory(AppStorage.NestedStoragePath);

            var tempFolder = (string)tempFilePath;
            // Names in use are FileName for resolved files and ResolveInfo otherwise. The list
            // grows as merge files are renamed, so two renamed files can't pick the same name.
            var usedNames = currentFiles.Select((f) => f.IsResolved ? f.FileName : f.ResolveInfo).ToList();

            foreach (var mergeFile in mergeFiles)
            {
                try
                {
                    // Files are matched by name ignoring case, and the first current file that
                    // matches wins.
                    var current = currentFiles.FirstOrDefault((f) => FileHelpers.EqualsIgnoreCase(GetMatchName(f), GetMatchName(mergeFile)));

                    bool found = current != null;
                    bool bothUnresolved = found && !mergeFile.IsResolved && !current.IsResolved;
                    bool resolveStateDiffers = found && mergeFile.IsResolved != current.IsResolved;

                    // An unmatched resolved file gets its own copies in storage; an unmatched
                    // unresolved file has nothing to copy and is left as it is.
                    if (!found)
                    {
                        if (mergeFile.IsResolved)
                        {
                            var original = GetFileInFolder(tempFolder, mergeFile.OriginalFileName);
                            var relative = GetFileInFolder(tempFolder, mergeFile.RelativePath);
                            mergeFile.OriginalFileName = CopyToStorage(original);
                            mergeFile.RelativePath = CopyToStorage(relative);
                        }

                        continue;
                    }

                    if (bothUnresolved)
                    {
                        continue;
                    }

                    // When only the incoming file is resolved, the current file takes over its
                    // copied files, its name and its properties, and becomes resolved.
                    if (resolveStateDiffers && mergeFile.IsResolved)
                    {
                        var original = GetFileInFolder(tempFolder, mergeFile.OriginalFileName);
                        var relative = GetFileInFolder(tempFolder, mergeFile.RelativePath);
                        current.OriginalFileName = CopyToStorage(original);
                        current.RelativePath = CopyToStorage(relative);
                        current.FileName = mergeFile.FileName;
                        current.IsResolved = true;
                        current.ResolveInfo = null;
                        ObjectMerger.Map(current.Properties, mergeFile.Properties);
                        continue;
                    }

                    // When only the current file is resolved, the incoming one is pointed at the
                    // current files instead, so nothing is copied.
                    if (resolveStateDiffers && current.IsResolved)
                    {
                        mergeFile.OriginalFileName = current.OriginalFileName;
                        mergeFile.RelativePath = current.RelativePath;
                        mergeFile.FileName = current.FileName;
                        mergeFile.IsResolved = true;
                        mergeFile.ResolveInfo = null;
                        ObjectMerger.Map(mergeFile.Properties, current.Properties);
                        continue;
                    }

                    bool copyOriginal = false;
                    bool copyRelative = false;

                    var mergedOriginal = GetFileInFolder(tempFolder, mergeFile.OriginalFileName);
                    // A file whose working path equals its original path has not been edited.
                    bool currentUnedited = FileHelpers.EqualsIgnoreCase(current.FullyQualifiedPath, current.OriginalFullyQualifiedPath);
                    bool sameOriginal = FileHelpers.AreFilesEqual(mergedOriginal, new FileInfo(current.OriginalFullyQualifiedPath));

                    // There are four cases. Unedited with different contents is a different file:
                    // it is renamed against usedNames and both files are copied. Unedited with
                    // equal contents reuses the current original. If the current file is edited
                    // and its edited version equals the incoming original, that file's
                    // RelativePath is reused. Anything else copies the original.
                    if (currentUnedited && !sameOriginal)
                    {
                        mergeFile.FileName = ResolveNameInList(mergeFile.FileName, usedNames, false);
                        usedNames.Add(mergeFile.FileName);
                        copyOriginal = true;
                        copyRelative = true;
                    }
                    else if (currentUnedited && sameOriginal)
                    {
                        mergeFile.OriginalFileName = current.OriginalFileName;
                    }
                    else if (!currentUnedited && FileHelpers.AreFilesEqual(mergedOriginal, new FileInfo(current.FullyQualifiedPath)))
                    {
                        mergeFile.OriginalFileName = current.RelativePath;
                    }
                    else
                    {
                        copyOriginal = true;
                    }

                    if (copyOriginal)
                    {
                        mergeFile.OriginalFileName = CopyToStorage(mergedOriginal);
                    }

                    // Only photos keep a separate relative file; other types point both names at
                    // the original.
                    if (!(mergeFile is Photo))
                    {
                        mergeFile.RelativePath = mergeFile.OriginalFileName;
                        continue;
                    }

                    var mergedRelative = GetFileInFolder(tempFolder, mergeFile.RelativePath);
                    // Recomputed with the same comparison as currentUnedited.
                    bool unedited = FileHelpers.EqualsIgnoreCase(current.OriginalFullyQualifiedPath, current.FullyQualifiedPath);

                    // The incoming relative file reuses the current edited file when they are
                    // equal. It reuses the current original when the current file is edited and
                    // equal to that; otherwise it is copied. In the renamed case copyRelative is
                    // already set, so the copy happens whatever these comparisons find.
                    if (FileHelpers.AreFilesEqual(mergedRelative, new FileInfo(current.FullyQualifiedPath)))
                    {
                        mergeFile.RelativePath = current.RelativePath;
                    }
                    else if (!unedited && FileHelpers.AreFilesEqual(mergedRelative, new FileInfo(current.OriginalFullyQualifiedPath)))
                    {
                        mergeFile.RelativePath = current.OriginalFileName;
                    }
                    else
                    {
                        copyRelative = true;
                    }

                    if (copyRelative)
                    {
                        mergeFile.RelativePath = CopyToStorage(mergedRelative);
                    }
                }
                catch
                {
                    if (throwOnFail)
                    {
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Resolves relativePath inside folder, or inside the current directory when folder is
        /// empty. It throws UnauthorizedAccessException when the full path ends up outside that
        /// folder. For example, with folder C:\t the path ..\x resolves to C:\x, which lacks the
        /// prefix C:\t\, so it throws. Inside Merge that aborts only the current file.
        /// </summary>
        private static FileInfo GetFileInFolder(string folder, string relativePath)
        {
            var baseFolder = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder);
            var fullPath = Path.GetFullPath(Path.Combine(baseFolder, relativePath));
            // The trailing separator keeps a sibling such as C:\tmp from passing as inside C:\t.
            var prefix = baseFolder.EndsWith(Path.DirectorySeparatorChar.ToString(), StringComparison.Ordinal)
                ? baseFolder
                : baseFolder + Path.DirectorySeparatorChar;

            if (!fullPath.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
            {
                throw new UnauthorizedAccessException();
            }

            return new FileInfo(fullPath);
        }

        /// <summary>
        /// Name used to pair files in Merge: FileName for resolved files, else the file name part
        /// of ResolveInfo, so links and local paths ending in the same name match. A null
        /// ResolveInfo gives null.
        /// </summary>
        private static string GetMatchName(PackagedFile file)
        {
            if (file.IsResolved)
            {
                return file.FileName;
            }

            return Path.GetFileName(file.ResolveInfo) ?? file.ResolveInfo;
        }

        /// <summary>
        /// Copies source into a storage subfolder under a fresh GuidEncoder name with the source's
        /// extension, and returns the folder-relative name. A missing source is not copied, but the
        /// name is still returned. Attributes are set to Normal so ones carried over from the
        /// source, such as read-only, don't stay on the copy. CopyTo doesn't create the target
        /// folder, so that folder must already exist.
        /// </summary>
        private static string CopyToStorage(FileInfo source)
        {
            var folder = Path.Combine(AppStorage.PrimaryStorageSubPath, StringTable.cwao(137486));
            var fileName = AppEnvironment.GuidEncoder.NewGuidString() + source.Extension;
            var target = Path.Combine(folder, fileName);

            if (source.Exists)
            {
                source.CopyTo(target, true);
                File.SetAttributes(target, FileAttributes.Normal);
            }

            return Path.Combine(StringTable.cwao(137486), fileName);
        }

        /// <summary>
        /// True for a file that is unresolved with a web-file link, or that IsResolvedRemote
        /// accepts.
        /// </summary>
        internal static bool IsRemoteFile(object file)
        {
            return IsUnresolvedRemote(file) || IsResolvedRemote(file);
        }

        /// <summary>
        /// A resolved file is not remote here; an unresolved one is judged by its ResolveInfo.
        /// </summary>
        internal static bool IsUnresolvedRemote(object file)
        {
            if (((PackagedFile)file).IsResolved)
            {
                return false;
            }

            return IsWebFileUrl(((PackagedFile)file).ResolveInfo);
        }

        internal static bool IsResolvedRemote(object file)
        {
            if (((PackagedFile)file).IsResolved)
            {
                return false;
            }

            return IsUrlString(((PackagedFile)file).ResolveInfo);
        }

        /// <summary>
        /// True when the text starts, ignoring case, with either of two table prefixes; blank text
        /// is false. Both prefixes are also among IsPhotoFile's, so every string accepted here is
        /// accepted there too.
        /// </summary>
        private static bool IsUrlString(object value)
        {
            if (string.IsNullOrWhiteSpace((string)value))
            {
                return false;
            }

            if (((string)value).StartsWith(StringTable.cwao(51906), StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            return ((string)value).StartsWith(StringTable.cwao(51924), StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Decides in order. A reference id counts. A photo-prefixed string counts only when its
        /// parsed link path has an extension, and links that can't be parsed are refused. A
        /// video-prefixed string is refused, and any other text counts when it has an extension.
        /// For example, a photo-prefixed link whose path ends in a dotless folder name is refused.
        /// </summary>
        private static bool IsWebFileUrl(object value)
        {
            if (string.IsNullOrWhiteSpace((string)value))
            {
                return false;
            }

            if (TryGetReferenceId(value, out _))
            {
                return true;
            }

            if (IsPhotoFile(value))
            {
                try
                {
                    return Path.HasExtension(new Uri((string)value).AbsolutePath);
                }
                catch
                {
                    return false;
                }
            }

            if (IsVideoFile(value))
            {
                return false;
            }

            return Path.HasExtension((string)value);
        }

        /// <summary>
        /// Shows the request link for a reference id, formatted with the same template
        /// TryDownloadFile uses, and otherwise the raw ResolveInfo.
        /// </summary>
        internal static string GetResolveDisplay(object file)
        {
            if (TryGetReferenceId(((PackagedFile)file).ResolveInfo, out var referenceId))
            {
                return string.Format(CultureInfo.InvariantCulture, StringTable.cwao(137302), referenceId);
            }

            return ((PackagedFile)file).ResolveInfo;
        }

        /// <summary>
        /// Equal only when both values carry reference ids that match ignoring case; any other pair
        /// returns false, even two identical plain names.
        /// </summary>
        internal static bool AreSameFileName(object left, object right)
        {
            if (TryGetReferenceId(left, out var leftId) && TryGetReferenceId(right, out var rightId))
            {
                return string.Equals(leftId, rightId, StringComparison.OrdinalIgnoreCase);
            }

            return false;
        }

        /// <summary>
        /// A reference id needs a table prefix matched case-sensitively and at least 78 characters.
        /// The id is the 36 characters starting at index 42, so a 78-character value ends exactly
        /// with its id and longer values have a tail after it. The cast requires value to be a
        /// string.
        /// </summary>
        private static bool TryGetReferenceId(object value, out string referenceId)
        {
            referenceId = null;

            if (value == null || !((string)value).StartsWith(StringTable.cwao(137510), StringComparison.Ordinal))
            {
                return false;
            }

            if (((string)value).Length < 78)
            {
                return false;
            }

            referenceId = ((string)value).Substring(42, 36);
            return true;
        }

        /// <summary>
        /// True when the text starts, ignoring case, with any of four table prefixes; extensions
        /// aren't looked at.
        /// </summary>
        internal static bool IsPhotoFile(object value)
        {
            if (string.IsNullOrWhiteSpace((string)value))
            {
                return false;
            }

            var text = (string)value;

            return text.StartsWith(StringTable.cwao(51906), StringComparison.OrdinalIgnoreCase)
                || text.StartsWith(StringTable.cwao(51924), StringComparison.OrdinalIgnoreCase)
                || text.StartsWith(StringTable.cwao(137598), StringComparison.OrdinalIgnoreCase)
                || text.StartsWith(StringTable.cwao(51944), StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// True for text starting with one table prefix, ignoring case.
        /// </summary>
        internal static bool IsVideoFile(object value)
        {
            if (string.IsNullOrWhiteSpace((string)value))
            {
                return false;
            }

            return ((string)value).StartsWith(StringTable.cwao(137610), StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Accepts a path whose file name is non-empty, has a non-blank extension and comes through
        /// SanitizeFileName unchanged, ignoring case. A path ending in a separator or a name
        /// without an extension fails, as does any exception.
        /// </summary>
        private static bool IsValidFileName(object path)
        {
            try
            {
                var fileName = Path.GetFileName((string)path);
                var extension = Path.GetExtension((string)path);

                if (string.IsNullOrEmpty(fileName) || string.IsNullOrWhiteSpace(extension))
                {
                    return false;
                }

                return fileName.Equals(FileHelpers.SanitizeFileName(fileName), StringComparison.OrdinalIgnoreCase);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Calls getter and returns default(T) on any exception, for example 0 for a number.
        /// </summary>
        internal static T InvokeOrDefault<T>(Func<T> getter)
        {
            try
            {
                return getter();
            }
            catch
            {
            }

            return default(T);
        }

        /// <summary>
        /// Returns the getter's value after a UTF-8 round trip, which replaces characters UTF-8
        /// can't encode, such as lone surrogates, with U+FFFD. Blank values, null included, come
        /// back unchanged, and exceptions give null.
        /// </summary>
        internal static string GetUtf8StringOrNull(Func<string> getter)
        {
            try
            {
                string value = getter();
                if (!string.IsNullOrWhiteSpace(value))
                {
                    return Encoding.UTF8.GetString(Encoding.UTF8.GetBytes(value));
                }

                return value;
            }
            catch
            {
            }

            return null;
        }
    }
}
