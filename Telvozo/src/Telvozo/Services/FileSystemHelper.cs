/*
 * Provides file and folder helpers for handling the files packaged with a family: picking unused
 * folder and file names, formatting byte counts with localized units, listing and deleting files
 * and folders, setting timestamps and attributes, checking paths, and copying or merging packaged
 * files into the instance folder. The public methods do most framework calls through one-line
 * forwarding helpers at the end of the class, so reading a method means looking up each helper it
 * calls. Many methods catch all exceptions and report failure by returning false, an empty list or
 * the unchanged input. The invalidCharacters cache is filled on first use and shared by
 * MoveComparator and CleanupFileName.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Telvozo.Dispatcher;
using Telvozo.Listeners;
using Telvozo.Maps;
using Telvozo.MyFamilyTree;
using Telvozo.MyFamilyTreeLocalization;
using Telvozo.States;
using MyFamilyTree.Classes;
using MyFamilyTree.Messages;
using MyFamilyTree.Workers;

namespace Telvozo.Services
{
    internal static class FileSystemHelper
    {
        /// <summary>
        /// Null until MoveComparator first builds it; after that the same array is returned and
        /// reused for every later lookup.
        /// </summary>
        private static char[] invalidCharacters;

        [MethodImpl(MethodImplOptions.NoInlining)]

        internal static string Rename(object value, object cfg, bool explicitc = false)
        {
            // The first candidate is cfg placed directly under value; a numbered variant is tried
            // only if this path is already taken.
            var think = (string)InstantiateDistributedIterator(value, cfg);
            int i = 1;

            // An existing file always counts as a clash; an existing folder counts only when
            // explicitc is true. Otherwise an existing folder with the same name is reused,
            // because creating a directory that already exists succeeds.
            while ((explicitc && RevertDistributedIterator(think)) || AssetDistributedComposer(think))
            {
                // The suffix for the current round is i placed between two resource texts, so each
                // counter value gives a different suffix.
                var suffix = CalculateDistributedIterator(ForgotDistributedIterator(58476), i, ForgotDistributedIterator(58482));

                // When cfg already ends with this round's suffix, Replace removes every occurrence
                // of it from cfg, not just the trailing one. The shortened cfg is kept for all
                // later rounds.
                if (InvokeDistributedIterator(cfg, suffix, StringComparison.OrdinalIgnoreCase))
                    cfg = CountDistributedIterator(cfg, suffix, string.Empty);

                // The next candidate joins cfg, a resource text, the counter and the closing
                // resource text into one name under value. The loop runs until neither a file nor,
                // when explicitc is set, a folder exists at that path.
                think = (string)InstantiateDistributedIterator(value, RegisterDistributedIterator(new object[] { cfg, ForgotDistributedIterator(135594), i, ForgotDistributedIterator(58482) }));
                i++;
            }

            try
            {

                // Creates the chosen folder, along with any missing parent folders, and returns
                // its absolute path.
                string xyz = (string)ChangeDistributedComposer(PrepareDistributedComposer(think));
                return xyz;

            }
            catch
            {
                // If the folder cannot be created, the combined candidate path is returned as is,
                // and no folder may exist there.
                return think;
            }
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string FormatFileSize(object task)
        {
            // An existing file's length is formatted by FormatByteSize. A missing path gives a
            // fixed resource text joined with the localized byte unit instead of throwing.
            return AssetDistributedComposer(task) ? (string)DeleteDistributedComposer(DefineDistributedComposer(new FileInfo((string)task))) : (string)StopDistributedComposer(ForgotDistributedIterator(161908), PatchDistributedComposer());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetTotalFileSize(IEnumerable<string> first)
        {
            double last = 0;

            // Paths that no longer exist are skipped rather than failing the total. A double holds
            // the sum so it can go straight into FormatByteSize.
            foreach (var v in first)
            {
                if (!File.Exists(v))
                    continue;

                last += new FileInfo(v).Length;
            }

            // An empty sequence, or one where no path exists, gives 0.
            return last;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string FormatByteSize(double last)
        {
            // Values of 1024 or less keep the byte unit and are shown without being divided.
            var d = (string)PatchDistributedComposer();

            // Each step divides by 1024 only when the value is strictly greater than 1024, so
            // exactly 1024 bytes stays in bytes. There are four steps at most, so anything past
            // terabytes is still shown in terabytes with a larger number.
            if (last > 1024)
            {
                last /= 1024;
                d = (string)ConcatDistributedComposer();
            }

            if (last > 1024)
            {
                last /= 1024;
                d = (string)PostDistributedComposer();
            }

            if (last > 1024)
            {
                last /= 1024;
                d = (string)CompareDistributedComposer();
            }

            if (last > 1024)
            {
                last /= 1024;
                d = (string)CallDistributedComposer();
            }

            // The number of decimals depends on the scaled value: 2 below 10, 1 from 10 up to 100,
            // 0 at 100 and above. The resource format string is applied with the current UI
            // culture. Example: 1,572,864 bytes becomes 1536 after one step and 1.5 after the
            // next; 1.5 is below 10, so it is rounded to 2 decimals and paired with the megabyte
            // unit.
            return (string)PublishDistributedComposer(CreateDistributedComposer(), ForgotDistributedIterator(29816), new object[] { InterruptDistributedComposer(last, last >= 10 ? last >= 100 ? 0 : 1 : 2), d });
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static IEnumerable<string> Files(object info, object map, SearchOption rule = SearchOption.TopDirectoryOnly)
        {
            try
            {
                // EnumerateFiles returns a lazy sequence, so the try only covers setting up the
                // enumeration. Errors raised later, while the caller iterates, are not caught
                // here.
                return Directory.EnumerateFiles((string)info, (string)map, rule);
            }
            catch
            {
                // ignored
            }

            // Callers always get a sequence they can loop over and never a null.
            return new List<string>(); // unable to read files: access denied or doesn't exist
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static IEnumerable<string> Directories(object task, object b, SearchOption consumer = SearchOption.TopDirectoryOnly)
        {
            // Same rule as Files, for subfolders.
            try
            {
                // As in Files, only errors raised while the enumeration is set up are turned into
                // an empty result; errors raised during iteration reach the caller.
                return Directory.EnumerateDirectories((string)task, (string)b, consumer);
            }
            catch
            {
                // ignored
            }

            return new List<string>(); // unable to read subdirectories: access denied or doesn't exist
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DeleteFile(object setup)
        {
            try
            {
                // Any failure, such as a read-only or locked file, is swallowed, so the caller
                // cannot tell whether the file is gone.
                AddDistributedComposer(setup);
            }
            catch
            {
                // ignored
            }            
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DeleteFile(object last, DateTime pred, TimeSpan template)
        {
            try
            {
                // The file is deleted only when pred minus its last write time is strictly longer
                // than template. Example: pred is 12:00, the last write was at 10:00 and template
                // is 1 hour; the age of 2 hours exceeds it, so the file is removed. For a missing
                // file the framework reports a very early placeholder time, and deleting a missing
                // file does nothing.
                if (OrderDistributedComposer(CalcDistributedComposer(pred, InsertDistributedComposer(last)), template))
                    AddDistributedComposer(last);
            }
            catch
            {
                // ignore
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DeleteFolder(object asset, bool calctoken = false)
        {
            try
            {
                // With calctoken false, the delete fails on a folder that still has entries, and
                // that failure is swallowed.
                CancelDistributedComposer(asset, calctoken);
            }
            catch
            {
                // ignore
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DeleteFolderContents(object def)
        {
            // A null, empty or whitespace path returns at once, so nothing relative to the current
            // directory is touched.
            if (CloneDistributedComposer(def))
                return;

            // Every file in the whole tree is deleted one by one through DeleteFile, with a
            // resource text as the search pattern. A file that cannot be deleted is left in place
            // silently.
            foreach (var v  in Files(def, ForgotDistributedIterator(53806), SearchOption.AllDirectories))
                EnableDistributedComposer(v);

            // Removes the folders left empty, bottom up, including def itself when everything
            // inside it was deleted.
            MoveDistributedComposer(def);
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DeleteEmptyDirectories(object param)
        {
            // Same guard against a blank path as DeleteFolderContents.
            if (CloneDistributedComposer(param))
                return;

            // The try wraps the whole loop, so an error at one child stops the remaining children
            // at this level. The caller's own level is not affected.
            try
            {
                // delete all subfolders first
                foreach (var v in Directory.EnumerateDirectories((string)param))
                    MoveDistributedComposer(v);

                // The folder is removed only once it holds nothing at all. A file that survived
                // keeps its folder and, through the same check, every folder above it.
                if (!Directory.EnumerateFileSystemEntries((string)param).Any())
                    DeleteFolder(param);
            }
            catch
            {
                // ignore
            }
        }

        /// <summary>
        /// Builds a single lookup array from the invalid file-name characters, then the invalid
        /// path characters, and finally '#'. Duplicate characters between the two lists do not
        /// matter to IndexOfAny.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] internal static char[] MoveComparator()
        {
            if (invalidCharacters != null)
                return invalidCharacters;

            int k = 0;
            var gvf = (char[])ListDistributedComposer();
            var pv = (char[])DestroyDistributedComposer();
            // The array has one extra slot, kept for the '#' added after both copies.
            var ml = new char[gvf.Length + pv.Length + 1];
            for (int q = 0; q < pv.Length; q++)
            {
                var ty = pv[q];
                ml[k++] = ty;
            }
            for (int i = 0; i < gvf.Length;  i++)
            {
                ml[k++] = gvf[i];
            }
            // Here k equals the combined length of both lists, which is the last index of the
            // array.
            ml[k] = '#';
            invalidCharacters = ml;
            return ml;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string CleanupFileName(object item)
        {
            int pos;

            // Each pass finds the first invalid character and removes it, then searches again from
            // the start. Example: "a:b#c" loses ':' and then '#', giving "abc". Path separators
            // are among the invalid characters, so a full path collapses into a single name.
            while ((pos = CustomizeDistributedComposer(item, ExcludeDistributedComposer())) != -1)
                item = PopDistributedComposer(item, pos, 1);

            return (string) item;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void NormalizeCreationDateTime(object config)
        {
            try
            { 
                // The creation time is replaced with now only when the file reports
                // DateTime.MinValue. The last access time is then always set to now. DateTime.Now
                // is read separately each time, so the two stored values can differ slightly.
                if (InitDistributedComposer(ViewDistributedComposer(config), DateTime.MinValue)) 
                    UpdateDistributedComposer(config, FindDistributedComposer()); 
                // If setting the creation time throws, this line is skipped because both steps
                // share one try.
                ValidateDistributedComposer(config, FindDistributedComposer());
            }
            catch
            {
                // ignore
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void NormalizeLastAccessDateTime(object item)
        {
            try
            {
                // Same creation-time rule as NormalizeCreationDateTime, but the last write time is set to
                // now.
                if (InitDistributedComposer(ViewDistributedComposer(item), DateTime.MinValue)) 
                    UpdateDistributedComposer(item, FindDistributedComposer());
                // Setting the timestamp fails for a missing file, and the exception is swallowed
                // like every other error here.
                ReflectDistributedComposer(item, FindDistributedComposer());
            }
            catch
            {
                // ignore
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ForceSetCreationDateTime(object asset, DateTime cfg)
        {
            try
            {
                // Overwrites the creation time with cfg as given, without comparing it to the
                // current value.
                UpdateDistributedComposer(asset, cfg);
            }
            catch
            {
                // ignore
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ForceSetAccessDateTime(object spec, DateTime pred)
        {
            try
            {
                // Despite the method's name, this sets the last write time to pred.
                ReflectDistributedComposer(spec, pred);
            }
            catch
            {
                // ignore
            }
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ForceSetNormal(object v)
        {
            try
            {
                // Only existing files are changed, since folders fail the File.Exists check. A
                // read-only file gets exactly FileAttributes.Normal, which replaces its whole
                // attribute set, so hidden or archive flags are cleared as well.
                if (AssetDistributedComposer(v))
                    if (ResetDistributedComposer(new FileInfo((string) v)))
                        IncludeDistributedComposer(v, FileAttributes.Normal);
            }
            catch
            {
                // ignore
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]

        internal static bool FilePathEquals(object source, object selection)
        {
            // Both paths are split into a directory part and a name part, and each part is
            // compared on its own as text. Relative and absolute forms of the same file therefore
            // do not match.
            var sourceDirectory = (string)QueryDistributedComposer(source);
            var selectionDirectory = (string)QueryDistributedComposer(selection);
            var sourceName = (string)ConnectDistributedComposer(source);
            var selectionName = (string)ConnectDistributedComposer(selection);

            // A source with no directory part, such as a root or null, or with no name part, is
            // never equal to anything.
            if (sourceName == null || sourceDirectory == null)
                return false;

            // Example: "C:\Data\X.jpg" and "c:\data\x.JPG" match on the directory and then on the
            // name, ignoring case with invariant culture, so the result is true.
            if (!TestDistributedComposer(sourceDirectory, selectionDirectory, StringComparison.InvariantCultureIgnoreCase))
                return false;

            return TestDistributedComposer(sourceName, selectionName, StringComparison.InvariantCultureIgnoreCase);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string GetFileTypeName(object value)
        {
            // The structure is filled by the native call, and its size is taken from the
            // marshalled layout of SHFILEINFO.
            SHFILEINFO fileInfo;
            // Returns the field from the filled structure only when SHGetFileInfo returns a non-zero
            // handle; otherwise the result is null.
            return SortDistributedComposer(IntPtr.Zero, StubCodeState.SHGetFileInfo((string)value, 128u, out fileInfo, (uint)FlushDistributedComposer(typeof(SHFILEINFO)), 1040u)) ? fileInfo.TypeName : null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool Move(object setup, object reg)
        {
            try
            {
                // File.Move throws when the destination already exists, which ends up in the false
                // branch below.
                VisitDistributedComposer(setup, reg);
                return true;
            }
            catch (Exception e)
            {
                // Unlike the delete helpers, failures here are logged before false is returned.
                Telvozo.MyFamilyTree.Logger.Log(e, true);
                return false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CopyFile(object item, object pol, bool poolopen = false)
        {
            try
            {
                // When overwriting is off and the destination already exists, the method returns
                // true without copying, so an existing target counts as success.
                if (!poolopen && AssetDistributedComposer(pol))
                    return true;

                // The poolopen flag is passed to File.Copy as its overwrite argument.
                GetDistributedComposer(item, pol, poolopen);
            }
            catch (Exception e)
            {
                Telvozo.MyFamilyTree.Logger.Log(e, true);
                return false;
            }
            return true;
            
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string ExtractFileName(object asset)
        {
            // A null input is returned as null rather than throwing.
            if (asset == null) return (string)asset;

            var length = SearchDistributedComposer(asset);

            // Scans back from the end to the last '\', '/' or ':' and returns everything after it.
            // Example: "C:\a\b.txt" gives "b.txt", and "C:b.txt" gives "b.txt". A path ending in a
            // separator gives "", and a string without any separator is returned whole.
            for (var i = length - 1; i >= 0; i--)
            {
                var c = SetupDistributedComposer(asset, i);

                if (c == '\\' || c == '/' || c == ':')
                    return (string)ComputeDistributedComposer(asset, i + 1, length - i - 1);
            }

            return (string)asset;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ValidateFilePath(ref string res, string counter = "", string helper = "")
        {
            // A null, empty or whitespace path is rejected before any file system call.
            if (CloneDistributedComposer(res))
                return false;

            // Only the invalid path characters are checked here; the wider set from MoveComparator
            // is not used.
            if (RunDistributedComposer(res, ListDistributedComposer()) != -1) 
                return false;

            try
            {
                // A relative path becomes absolute in one of two ways. With no counter it is
                // resolved against the process's current directory; with a counter it is combined
                // under that folder. The caller sees the new value through ref even if a later
                // check returns false.
                if (!FillDistributedComposer(res))
                    if (PrintDistributedComposer(counter))
                        res = (string)SelectDistributedComposer(res);
                    else
                        res = (string) InstantiateDistributedIterator(counter, res);

                var info = new FileInfo(res);

                // Reading Length throws FileNotFoundException for a missing file, so this line
                // checks that the file exists. The read-only flag is read on the next line, but
                // its value is not used.
                LogoutDistributedComposer(info);
                ResetDistributedComposer(info);

                // When helper is given, the file's extension must match it ignoring case. Example:
                // "photo.JPG" passes for ".jpg". Only a path that passes is trimmed of surrounding
                // whitespace.
                if (!PrintDistributedComposer(helper))
                {
                    if (StringComparer.InvariantCultureIgnoreCase.Equals(SetDistributedComposer(res), helper)) 
                        res = (string)StartDistributedComposer(res);
                    else
                        return false;
                }
            }
            catch (ArgumentNullException)
            {
                // Each typed catch returns false, the same as the general catch at the end, so the
                // result does not say which check failed.
                return false;
            }
            catch (System.Security.SecurityException)
            {
                return false;
            }
            catch (ArgumentException)
            {
                return false;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
            catch (PathTooLongException)
            {
                return false;
            }
            catch (NotSupportedException)
            {
                return false;
            }
            catch (FileNotFoundException)
            {
                return false;
            }
            catch (IOException)
            {
                return false;
            }
            catch (Exception)
            {
                return false;
            }

            // Reaching this point means the path is non-blank, free of invalid path characters,
            // rooted, pointing at an existing file and, if asked, carrying the wanted extension.
            return true;
        }

        /// <summary>Copies the database file under a new unique name into a new folder below tempFileLocation and finds a display name that no packaged file of the family uses.</summary>
        /// <param name="fileName">Database file name (location).</param>
        /// <param name="tempFileLocation">Temporary file location directory.</param>
        /// <param name="folderName">Folder name (location).</param>
        /// <param name="displayName">Display name of the copied file.</param>
        /// <param name="family">Family instance.</param>
        /// <param name="throwOnFail">Throw exceptions on fail.</param>
        /// <returns>The path of the file within folderName.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string Copy(
            object fileName,
            object tempFileLocation,
            object folderName,
            out string displayName,
            object family,
            bool throwOnFail = false
        )
        {
            // Describes the source file. Its name supplies the extension for the stored copy and
            // the starting point for the display name.
            var fi = new FileInfo((string)fileName);
            // The stored file gets a fresh name from TestList plus the source file's extension.
            // The folder from Rename is then created under tempFileLocation.
            var uniqueName = (string)StopDistributedComposer(ResolveDistributedComposer(), SetDistributedComposer(NewDistributedComposer(fi)));
            // Rename creates the target folder under tempFileLocation at this point, choosing a
            // numbered name if folderName is already used by a file.
            var dbname = (string)InstantiateDistributedIterator(Rename(tempFileLocation, folderName), uniqueName);
            // The returned value joins folderName and uniqueName, which makes it a path relative
            // to tempFileLocation rather than the absolute path written to.
            var result = (string)InstantiateDistributedIterator(folderName, uniqueName);

            var name = (string)NewDistributedComposer(fi);
            var fileNameWs = (string)ReadDistributedComposer(name);
            var fileExtension = (string)SetDistributedComposer(name);
            var searchName = (string)ConnectDistributedComposer(name);
            // displayName is set before the try, so it holds the plain source name even if the
            // search below fails.
            displayName = (string)ConnectDistributedComposer(name);

            // Copy database file
            try
            {
                var num = 1;

                // A name is taken if any packaged file has it as its FileName, or if the family
                // crest's FileName equals it. A missing crest gives null, which does not match a
                // real name.
                while (((DataCollection)family).PackagedFileCollection.Any(x => x.FileName == searchName)
                       || VerifyDistributedComposer(((PackagedFile)RemoveDistributedComposer(ManageDistributedComposer(family)))?.FileName, searchName))
                {
                    // ReSharper disable once UseStringInterpolation
                    displayName = (string)PublishDistributedComposer(MapDistributedComposer(), ForgotDistributedIterator(59578), new object[] { fileNameWs, num, fileExtension });
                    searchName = displayName;
                    num++;
                }

                // The copy overwrites any file already at dbname. Its attributes are then reset to
                // Normal, so a read-only source does not produce a read-only copy.
                LoginDistributedComposer(fi, dbname, true);
                IncludeDistributedComposer(dbname, FileAttributes.Normal);
            }
            catch
            {
                // With throwOnFail false, errors are swallowed and result is still returned, even
                // though the copy may not exist.
                if (throwOnFail)
                    throw;
            }

            return result;
        }



        /// <summary>Merges files into the current file list, renames files with names already in use and copies changed files into the external files folder.</summary>
        /// <param name="tempFilePath">Temporary files are stored here.</param>
        /// <param name="mergeFiles">List of files, which are packed into database file</param>
        /// <param name="currentFiles">Files already packed into database file - current file list, merge will continue to this file list.</param>
        /// <param name="throwOnFail">Throw exceptions on fail.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void Merge(object tempFilePath, ObservableCollectionBase<PackagedFile> mergeFiles, ObservableCollectionBase<PackagedFile> currentFiles, bool throwOnFail = false)
        {
            // Makes sure the instance directory exists before any copy into folders below it.
            Directory.CreateDirectory(Telvozo.MyFamilyTree.FoldersManager.InstanceDirectory);

            // The list of taken names is built once from currentFiles, so a name given to one
            // merged file is taken for the later ones.
            var allFileNames = currentFiles.Select(x => x.FileName).ToList();

            foreach (var file in mergeFiles)
            {
                // Only the name part of the merged file's FileName is used to match and rename.
                var repositoryName = Path.GetFileName(file.FileName);

                var saveNewFileName = false;
                var newFileNameChanged = false;

                try
                {
                    // The match is an exact, case-sensitive comparison on FileName within the
                    // current list.
                    var repositoryFile = currentFiles.FirstOrDefault(x => x.FileName == repositoryName);
                    var tempFile = new FileInfo(Path.Combine((string)tempFilePath, file.RelativePath));
                    var tempOriginalFile = new FileInfo(Path.Combine((string)tempFilePath, file.OriginalFileName));

                    // The originals are judged equal only by their contents, using the
                    // byte-by-byte check in NewComparator. Without a matching repository file this
                    // is false.
                    var originalFileNamesEqual = repositoryFile != null && NewComparator(tempOriginalFile,
                        new FileInfo(repositoryFile.OriginalFullyQualifiedPath));
                    // Shows whether the repository file's current path and original path are the
                    // same, which tells whether it has a separate edited version.
                    var fullyQualifiedPathEqual = repositoryFile != null && TextExtensions.AreEqual(repositoryFile.FullyQualifiedPath,
                        repositoryFile.OriginalFullyQualifiedPath, false);

                    // When the originals differ, or nothing matched, the name gets a counter
                    // through a resource format until no name in allFileNames uses it.
                    if (!originalFileNamesEqual)
                    {
                        // Check the file name, is this already added into database file:
                        var saveName = Path.GetFileNameWithoutExtension(repositoryName);
                        var saveExtension = Path.GetExtension(repositoryName);
                        var counter = 1;
                        while (allFileNames.Any(x => x == repositoryName))
                        {
                            // ReSharper disable once UseStringInterpolation
                            repositoryName = string.Format(CultureInfo.InvariantCulture, (string)CustomerCustomer.DeleteGenericInitializer(59578), saveName, counter, saveExtension);
                            counter++;
                        }
                        
                        // The chosen name is recorded at once, so a later merged file cannot take
                        // the same name.
                        allFileNames.Add(repositoryName);

                        file.FileName = repositoryName;

                        saveNewFileName = true;
                        newFileNameChanged = true;
                    }

                    // OriginalFileName has three outcomes. It reuses the repository's original
                    // when the contents match. It points at the repository's RelativePath when the
                    // repository's edited file equals this original. Otherwise a fresh copy of the
                    // original is stored.
                    if (repositoryFile != null && originalFileNamesEqual)
                    {
                        file.OriginalFileName = repositoryFile.OriginalFileName;
                    }
                    else if (repositoryFile != null && !fullyQualifiedPathEqual && NewComparator(tempOriginalFile,
                                 new FileInfo(repositoryFile.FullyQualifiedPath)))
                    {
                        file.OriginalFileName = repositoryFile.RelativePath;
                    }
                    else
                    {
                        saveNewFileName = true;
                    }

                    if (saveNewFileName)
                    {
                        var tempFolderExternalFiles = Path.Combine(Telvozo.MyFamilyTree.FoldersManager.InstanceDirectory, (string)CustomerCustomer.DeleteGenericInitializer(83648));

                        // The stored original gets a new name from TestList plus the extension of
                        // the original's full path.
                        var fileNameOriginal = PoolOrderDispatcher.TestList() + Path.GetExtension(file.OriginalFullyQualifiedPath);
                        var newPathOriginal = Path.Combine(tempFolderExternalFiles, fileNameOriginal);

                        // The copy only happens when the temp original exists; OriginalFileName is
                        // set on the next steps either way.
                        if (tempOriginalFile.Exists)
                        {
                            tempOriginalFile.CopyTo(newPathOriginal, true); // always overwrite file also on first run without merging (if user had set up a new database).
                            File.SetAttributes(newPathOriginal, FileAttributes.Normal);
                        }

                        // Stored relative to the instance directory, under the same resource-named
                        // folder that the copy went into.
                        file.OriginalFileName = Path.Combine((string)CustomerCustomer.DeleteGenericInitializer(83648), fileNameOriginal);
                    }

                    // Only photos keep a separate edited file. For other types RelativePath simply
                    // points at the original, and the photo steps are skipped.
                    if (!(file is Photo))
                    {
                        file.RelativePath = file.OriginalFileName;
                        continue;
                    }

                    // For a photo, RelativePath is reused from the repository when the edited temp
                    // file matches the repository's current file, or when it matches the original
                    // of a repository file that has a separate edited version.
                    if (repositoryFile != null && NewComparator(tempFile,
                            new FileInfo(repositoryFile.FullyQualifiedPath)))
                    {
                        file.RelativePath = repositoryFile.RelativePath;
                    }
                    else if (repositoryFile != null && !fullyQualifiedPathEqual && NewComparator(tempFile, new FileInfo(repositoryFile.OriginalFullyQualifiedPath)))
                    {
                        file.RelativePath = repositoryFile.OriginalFileName;
                    }
                    else
                    {
                        newFileNameChanged = true;
                    }

                    // newFileNameChanged may already be true from the renaming step. In that case
                    // the copy still runs and replaces any RelativePath chosen just above.
                    if (!newFileNameChanged) continue;

                    var tempFolderExternalFile = Path.Combine(Telvozo.MyFamilyTree.FoldersManager.InstanceDirectory, (string)CustomerCustomer.DeleteGenericInitializer(83648));

                    // The edited photo gets a new name from TestList plus the extension of its
                    // full path.
                    var fileName = PoolOrderDispatcher.TestList() + Path.GetExtension(file.FullyQualifiedPath);
                    var newPath = Path.Combine(tempFolderExternalFile, fileName);

                    if (tempFile.Exists)
                    {
                        tempFile.CopyTo(newPath,
                            true); // always overwrite file also on first run without merging (if user had set up a new database).
                        File.SetAttributes(newPath, FileAttributes.Normal);
                    }

                    // Like OriginalFileName, RelativePath is relative to the instance directory.
                    file.RelativePath = Path.Combine((string)CustomerCustomer.DeleteGenericInitializer(83648), fileName);
                }

                catch
                {
                    // An error leaves the fields already set on this file in place and moves on to
                    // the next one. With throwOnFail set, it ends the whole merge instead.
                    if (throwOnFail)
                        throw;
                }
            }

        }

        /// <summary>
        /// Compares the contents of two FileInfo objects. Both files must exist and have the same
        /// length, and are then compared in 8-byte blocks.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool NewComparator(object instance, object selection)
        {
            int max;
            byte[] reference;
            byte[] reference1;

            if (!WriteDistributedComposer(instance))
            {
                return false;
            }
            if (!WriteDistributedComposer(selection))
            {
                return false;
            }
            // A length mismatch returns false before either file is opened.
            if (LogoutDistributedComposer(instance) != LogoutDistributedComposer(selection))
            {
                return false;
            }

            // The block count is rounded up. Example: a 20-byte file gives 2.5, so 3 blocks are
            // read. Two empty files give 0 blocks and are equal.
            max = (int)CheckDistributedComposer(LogoutDistributedComposer(instance) / 8d);

            var sourceStream = (FileStream)RateDistributedComposer(instance);
            try
            {
                var targetStream = (FileStream)RateDistributedComposer(selection);
                try
                {
                    // The two buffers are reused for every block, so each comparison looks at
                    // whatever the latest reads left in them.
                    reference = new byte[8];
                    reference1 = new byte[8];
                    for (var position = 0;
                        position < max;
                        position++)
                    {
                        InstantiateDistributedComposer(
                            sourceStream,
                            reference,
                            0,
                            8);
                        InstantiateDistributedComposer(
                            targetStream,
                            reference1,
                            0,
                            8);
                        // Each block is compared as one 64-bit integer, and the first difference
                        // returns false.
                        if (ForgotDistributedComposer(reference, 0)
                            == ForgotDistributedComposer(reference1, 0)) continue;
                        return false;
                    }
                }
                finally
                {
                    // The target stream is closed before the source, and the finally blocks close
                    // both even when a block differs or a read throws.
                    if (targetStream != null)
                        AwakeDistributedComposer(targetStream);
                }
            }

            finally
            {
                if (sourceStream != null)
                    AwakeDistributedComposer(sourceStream);
            }

            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InstantiateDistributedIterator(object a, object b) => Path.Combine((string)a, (string)b);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ForgotDistributedIterator(int info_Y) => CustomerCustomer.DeleteGenericInitializer(info_Y);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CalculateDistributedIterator(object a, object b, object c) => string.Concat(a, b, c);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool InvokeDistributedIterator(object a, object b, StringComparison c) => ((string)a).EndsWith((string)b, c);

        /// <summary>
        /// Replaces every occurrence of b, not only one at the end.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CountDistributedIterator(object a, object b, object c) => ((string)a).Replace((string)b, (string)c);

        /// <summary>
        /// The argument must be an object array; its items are joined without a separator.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object RegisterDistributedIterator(object a) => string.Concat((object[])a);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool RevertDistributedIterator(object a) => Directory.Exists((string)a);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool AssetDistributedComposer(object a) => File.Exists((string)a);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PrepareDistributedComposer(object a) => Directory.CreateDirectory((string)a);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ChangeDistributedComposer(object a) => ((FileSystemInfo)a).FullName;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CheckDistributedIterator() => true;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool RateDistributedIterator() => false;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static long DefineDistributedComposer(object a) => ((FileInfo)a).Length;

        /// <summary>
        /// The byte length arrives as a double through implicit conversion.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object DeleteDistributedComposer(double last) => FormatByteSize(last);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PatchDistributedComposer() => Telvozo.MyFamilyTreeLocalization.Properties.Resources.Byte;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object StopDistributedComposer(object a, object b) => string.Concat((string)a, (string)b);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConcatDistributedComposer() => Telvozo.MyFamilyTreeLocalization.Properties.Resources.Kilobyte;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PostDistributedComposer() => Telvozo.MyFamilyTreeLocalization.Properties.Resources.Megabyte;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CompareDistributedComposer() => Telvozo.MyFamilyTreeLocalization.Properties.Resources.Gigabyte;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CallDistributedComposer() => Telvozo.MyFamilyTreeLocalization.Properties.Resources.Terabyte;

        /// <summary>
        /// This culture is the format provider for the size text in FormatByteSize.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CreateDistributedComposer() => LocalizationManager.CurrentUICulture;

        /// <summary>
        /// Math.Round without a midpoint mode rounds halves to the nearest even digit.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double InterruptDistributedComposer(double a, int b) => Math.Round(a, b);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PublishDistributedComposer(object a, object b, object c) => string.Format((IFormatProvider)a, (string)b, (object[])c);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddDistributedComposer(object a) => File.Delete((string)a);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DateTime InsertDistributedComposer(object a) => File.GetLastWriteTime((string)a);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static TimeSpan CalcDistributedComposer(DateTime a, DateTime b) => a - b;

        /// <summary>
        /// Strictly greater, so an age exactly equal to the limit does not cause a delete.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool OrderDistributedComposer(TimeSpan a, TimeSpan b) => a > b;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CancelDistributedComposer(object a, bool b) => Directory.Delete((string)a, b);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CloneDistributedComposer(object a) => string.IsNullOrWhiteSpace((string)a);

        /// <summary>
        /// Calls the one-argument DeleteFile, which swallows errors.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void EnableDistributedComposer(object a) => DeleteFile(a);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool RestartDistributedComposer(object a) => ((System.Collections.IEnumerator)a).MoveNext();

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AwakeDistributedComposer(object a) => ((IDisposable)a).Dispose();

        /// <summary>
        /// Recurses through DeleteEmptyDirectories, so each child folder is cleaned before its
        /// parent is checked.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void MoveDistributedComposer(object a) => DeleteEmptyDirectories(a); 

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ListDistributedComposer() => Path.GetInvalidPathChars();

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object DestroyDistributedComposer() => Path.GetInvalidFileNameChars();

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PopDistributedComposer(object a, int b, int c) => ((string)a).Remove(b, c);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ExcludeDistributedComposer() => MoveComparator();

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int CustomizeDistributedComposer(object a, object b) => ((string)a).IndexOfAny((char[])b);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DateTime ViewDistributedComposer(object a) => File.GetCreationTime((string)a);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool InitDistributedComposer(DateTime a, DateTime b) => a == b;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DateTime FindDistributedComposer() => DateTime.Now;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void UpdateDistributedComposer(object a, DateTime b) => File.SetCreationTime((string)a, b);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ValidateDistributedComposer(object a, DateTime b) => File.SetLastAccessTime((string)a, b);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ReflectDistributedComposer(object a, DateTime b) => File.SetLastWriteTime((string)a, b);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ResetDistributedComposer(object a) => ((FileInfo)a).IsReadOnly;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void IncludeDistributedComposer(object a, FileAttributes b) => File.SetAttributes((string)a, b);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object QueryDistributedComposer(object a) => Path.GetDirectoryName((string)a);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConnectDistributedComposer(object a) => Path.GetFileName((string)a);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool TestDistributedComposer(object a, object b, StringComparison c) => ((string)a).Equals((string)b, c);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static RuntimeTypeHandle DisableDistributedComposer(int token) => DispatcherStubMap.LoginFailureUtils(token);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Type CollectDistributedComposer(RuntimeTypeHandle a) => Type.GetTypeFromHandle(a);

        /// <summary>
        /// Gives the unmanaged size of the structure, which the native call needs as its size
        /// argument.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int FlushDistributedComposer(Type a) => Marshal.SizeOf(a);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool SortDistributedComposer(IntPtr a, IntPtr b) => a != b;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void VisitDistributedComposer(object a, object b) => File.Move((string)a, (string)b);

        /// <summary>
        /// The third argument is File.Copy's overwrite flag.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void GetDistributedComposer(object a, object b, bool c) => File.Copy((string)a, (string)b, c);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int SearchDistributedComposer(object a) => ((string)a).Length;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static char SetupDistributedComposer(object a, int b) => ((string)a)[b];

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ComputeDistributedComposer(object a, int b, int c) => ((string)a).Substring(b, c);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PushDistributedComposer(object a) => ExtractFileName(a);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int RunDistributedComposer(object a, object b) => ((string)a).IndexOfAny((char[])b);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool FillDistributedComposer(object a) => Path.IsPathRooted((string)a);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool PrintDistributedComposer(object a) => string.IsNullOrEmpty((string)a);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SelectDistributedComposer(object a) => Path.GetFullPath((string)a);

        /// <summary>
        /// Reading Length throws FileNotFoundException when the file does not exist, which
        /// ValidateFilePath relies on.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static long LogoutDistributedComposer(object a) => ((FileInfo)a).Length;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SetDistributedComposer(object a) => Path.GetExtension((string)a);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object StartDistributedComposer(object a) => ((string)a).Trim();

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ResolveDistributedComposer() => PoolOrderDispatcher.TestList();

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object NewDistributedComposer(object a) => ((FileSystemInfo)a).Name;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ReadDistributedComposer(object a) => Path.GetFileNameWithoutExtension((string)a);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object MapDistributedComposer() => CultureInfo.InvariantCulture;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ManageDistributedComposer(object a) => ((DataCollection)a).FamilyProperties;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object RemoveDistributedComposer(object a) => ((FamilyProperties)a).FamilyCrest;

        /// <summary>
        /// String equality with ==, which is ordinal and treats two nulls as equal.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool VerifyDistributedComposer(object a, object b) => (string)a ==(string)b;

        /// <summary>
        /// The copy overwrites the target when c is true and returns a FileInfo for the new file.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object LoginDistributedComposer(object a, object b, bool c) => ((FileInfo)a).CopyTo((string)b, c);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool WriteDistributedComposer(object a) => ((FileSystemInfo)a).Exists;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double CheckDistributedComposer(double a) => Math.Ceiling(a);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object RateDistributedComposer(object a) => ((FileInfo)a).OpenRead();

        /// <summary>
        /// Returns the number of bytes actually read, which can be fewer than requested.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int InstantiateDistributedComposer(object a, object b, int c, int d) => ((Stream)a).Read((byte[])b, c, d);

        /// <summary>
        /// Reads 8 bytes starting at b and returns them as one 64-bit integer, using the machine's
        /// byte order.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static long ForgotDistributedComposer(object a, int b) => BitConverter.ToInt64((byte[])a, b);
    }
}
