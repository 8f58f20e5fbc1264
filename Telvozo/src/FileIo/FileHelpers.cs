/*
 * Static file-system helpers for building unique paths, formatting sizes, deleting, copying,
 * moving and comparing files, cleaning file names and checking path forms. The public methods sit
 * on thin object-typed adapters near the end of the class that call System.IO directly. Many of
 * them swallow exceptions and report failure through a bool, an empty list, a fallback value or
 * nothing at all. Format strings, suffixes, path prefixes, search patterns and reserved names come
 * from LookupString by integer key. The static constructor runs once before first use and calls
 * InitializeDependencies before it fills the character arrays.
 */
using Telvozo.MyFamilyTreeLocalization.Properties;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace FileIo
{
    /// <summary>
    /// Declared abstract and holding only static members, so it cannot be instantiated itself and
    /// is used as a set of helpers.
    /// </summary>
    internal abstract class FileHelpers
    {
        /// <summary>
        /// Filled once in the static constructor from Path.GetInvalidFileNameChars.
        /// SanitizeFileName strips these characters, and IsValidPath rejects any path segment that
        /// contains one.
        /// </summary>
        private static readonly char[] InvalidFileNameChars;
        /// <summary>
        /// The characters SanitizeFileName trims from the end of a name: dots and spaces.
        /// </summary>
        private static readonly char[] TrailingTrimChars;

        /// <summary>
        /// Keys passed to LookupString. SanitizeFileName returns an empty string when the cleaned,
        /// upper-cased name equals the text for any of these 24 keys.
        /// </summary>
        private static readonly int[] ReservedNameKeys =
        {
            278342, 278350, 278360, 278370, 278380, 278390, 278402, 278414,
            278426, 278438, 278450, 278462, 278474, 278486, 278498, 278510,
            278522, 278534, 278546, 278558, 278570, 278582, 278594, 9712
        };

        /// <summary>
        /// InitializeDependencies is called first, so it has run before the arrays are filled and
        /// before any helper in the class executes.
        /// </summary>
        static FileHelpers()
        {
            InitializeDependencies();
            InvalidFileNameChars = (char[])GetInvalidFileChars();
            TrailingTrimChars = new char[] { '.', ' ' };
        }

        /// <summary>
        /// Starts from folder joined with name and, while that path is taken, tries numbered
        /// variants. A path counts as taken if a file exists there or, when requireNewDirectory is
        /// true, a directory does. The final path is made absolute and a directory is created at
        /// it. The method returns that directory's FullName, or the absolute path if creation
        /// throws.
        /// </summary>
        internal static string GetUniqueFullPath(object folder, object name, bool requireNewDirectory = false)
        {
            string path = (string)CombinePaths(folder, name);
            int counter = 1;
            while ((requireNewDirectory && DirectoryExists(path)) || FileExists(path))
            {
                // The counter (1, 2, 3, …) is formatted into a suffix with invariant culture
                // through the LookupString(14754) format.
                string suffix = (string)FormatWithCulture(CultureInfo.InvariantCulture, LookupString(14754), counter);
                // If name already ends with this counter's suffix, ignoring case, the suffix is
                // removed before rebuilding the name, so it is not appended twice.
                if (EndsWithText(name, suffix, StringComparison.OrdinalIgnoreCase))
                {
                    name = ReplaceTextCompare(name, suffix, string.Empty, StringComparison.Ordinal);
                }
                // The candidate name comes from formatting name and suffix as the two arguments of
                // the LookupString(13630) format.
                path = (string)CombinePaths(folder, FormatText(GetInvariantCulture(), LookupString(13630), name, suffix));
                counter++;
            }

            path = (string)GetAbsolutePath(path);
            string fullPath;
            try
            {
                // Directory.CreateDirectory also returns normally when the directory already
                // exists, so an existing folder at the final path is accepted.
                fullPath = ((FileSystemInfo)EnsureDirectory(path)).FullName;
            }
            catch
            {
                fullPath = path;
            }
            return fullPath;
        }

        /// <summary>
        /// An existing file gets its formatted length. Otherwise the LookupString(87080) text is
        /// followed by the byte unit, and no size is computed.
        /// </summary>
        internal static string GetFileSizeText(object path)
        {
            if (FileExists(path))
            {
                return FormatByteSize(GetFileLength(new FileInfo((string)path)));
            }
            return (string)ConcatStrings(LookupString(87080), GetByteUnitText());
        }

        /// <summary>
        /// Adds up the lengths of the listed files that exist when checked. Missing paths add
        /// nothing, and an empty sequence gives 0. The total is a double so it can go straight into
        /// FormatByteSize.
        /// </summary>
        internal static double SumFileSizes(IEnumerable<string> files)
        {
            double total = 0;
            foreach (string file in files)
            {
                if (System.IO.File.Exists(file))
                {
                    total = total + new FileInfo(file).Length;
                }
            }
            return total;
        }

        /// <summary>
        /// Divides by 1024 up to four times, each time only while the value is strictly greater
        /// than 1024, moving the unit from bytes to kilobytes, megabytes, gigabytes and terabytes.
        /// Example: 5,000,000 becomes 4882.8 KB, then 4.768 MB. Exactly 1024 stays in bytes, and
        /// anything beyond 1024 TB stays in terabytes with a larger number.
        /// </summary>
        internal static string FormatByteSize(double size)
        {
            string unit = Resources.Byte;
            if (size > 1024d)
            {
                size /= 1024d;
                unit = (string)GetKilobyteUnitText();
            }
            if (size > 1024d)
            {
                size /= 1024d;
                unit = (string)GetMegabyteUnitText();
            }
            if (size > 1024d)
            {
                size /= 1024d;
                unit = (string)GetGigabyteUnitText();
            }
            if (size > 1024d)
            {
                size /= 1024d;
                unit = (string)GetTerabyteUnitText();
            }
            // Rounding keeps 2 decimals below 10, 1 decimal below 100 and none from 100 up, so
            // 4.768 prints as 4.77. The number and the unit fill the LookupString(13630) format
            // under the current culture.
            return string.Format((IFormatProvider)GetCurrentCulture(), (string)LookupString(13630), RoundValue(size, size >= 10d ? (size >= 100d ? 0 : 1) : 2), unit);
        }

        /// <summary>
        /// ToList forces the whole walk inside the try, so errors raised while enumerating, such as
        /// a missing folder or denied access, are caught here and not later at the caller. Any
        /// error discards partial results and returns an empty list.
        /// </summary>
        internal static IEnumerable<string> SafeEnumerateFiles(object folder, object pattern, System.IO.SearchOption option = System.IO.SearchOption.TopDirectoryOnly)
        {
            try
            {
                return Directory.EnumerateFiles((string)folder, (string)pattern, option).ToList();
            }
            catch
            {
            }
            return new List<string>();
        }

        /// <summary>
        /// Directory counterpart of SafeEnumerateFiles, with the same catch-everything, empty-list
        /// behaviour.
        /// </summary>
        internal static IEnumerable<string> SafeEnumerateDirectories(object folder, object pattern, System.IO.SearchOption option = System.IO.SearchOption.TopDirectoryOnly)
        {
            try
            {
                return Directory.EnumerateDirectories((string)folder, (string)pattern, option).ToList();
            }
            catch
            {
            }
            return new List<string>();
        }

        /// <summary>
        /// Null or blank paths are ignored, and others are passed through NormalizeFullPath before
        /// deletion. Exceptions from normalizing or deleting are swallowed, so the caller cannot
        /// tell whether the file is gone.
        /// </summary>
        internal static void DeleteFileIfNotBlank(object path)
        {
            try
            {
                if (!string.IsNullOrWhiteSpace((string)path))
                {
                    RemoveFile(NormalizeFullPath(path));
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Deletes only when now minus the last write time is strictly greater than maxAge.
        /// Example: with maxAge of 7 days, a file written 8 days before now is deleted, and one
        /// written exactly 7 days before is kept. File.GetLastWriteTime returns local time, so now
        /// should be local as well.
        /// </summary>
        internal static void DeleteFileIfOlder(object path, DateTime now, TimeSpan maxAge)
        {
            try
            {
                if (IsOlderThan(now - File.GetLastWriteTime((string)path), maxAge))
                {
                    RemoveFile(GetNormalizedPath(path));
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Acts only on an existing directory. With recursive false, a non-empty directory makes
        /// Directory.Delete throw, and the swallowed error leaves it in place.
        /// </summary>
        internal static void DeleteDirectorySafe(object path, bool recursive = false)
        {
            try
            {
                if (DirectoryExists(path))
                {
                    System.IO.Directory.Delete((string)path, recursive);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Deletes every file under folder that matches the LookupString(39066) pattern in all
        /// subdirectories, one by one, and then removes the emptied folders through
        /// DeleteDirectoryTree. Blank input does nothing. A file that fails to delete stays, and so
        /// do the folders holding it.
        /// </summary>
        internal static void DeleteFilesRecursively(object folder)
        {
            if (string.IsNullOrWhiteSpace((string)folder))
            {
                return;
            }
            foreach (string file in SafeEnumerateFiles(folder, LookupString(39066), SearchOption.AllDirectories))
            {
                DeleteFileIfExists(file);
            }
            DeleteDirectoryTree(folder);
        }

        /// <summary>
        /// Walks depth-first: each subfolder goes through a recursive call first, and this folder
        /// is removed only if no entries remain. Files are never deleted here, so a folder still
        /// holding a file survives along with its ancestors. Each level has its own catch, so a
        /// failure in one subtree does not stop its siblings.
        /// </summary>
        internal static void DeleteDirectoryRecursive(object folder)
        {
            if (IsBlank(folder))
            {
                return;
            }
            try
            {
                foreach (string subFolder in Directory.EnumerateDirectories((string)folder))
                {
                    DeleteDirectoryTree(subFolder);
                }
                if (!Directory.EnumerateFileSystemEntries((string)folder).Any())
                {
                    DeleteDirectorySafe(folder, false);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Removes invalid characters one at a time until none remain, then trims trailing dots and
        /// spaces. A name made only of invalid characters comes back empty. A null name throws,
        /// because the loop calls IndexOfAny on it.
        /// </summary>
        internal static string SanitizeFileName(object name)
        {
            int index;
            while ((index = IndexOfInvalidChar(name, InvalidFileNameChars)) > -1)
            {
                name = RemoveCharAt(name, index, 1);
            }
            name = TrimEndChars(name, TrailingTrimChars);

            // Invariant upper-casing keeps the reserved-name comparison independent of the user's
            // culture. A match returns an empty string, not the cleaned name.
            string upperName = (string)ToUpperCase(name);
            foreach (int key in ReservedNameKeys)
            {
                if (IsEqualString(upperName, LookupString(key)))
                {
                    return string.Empty;
                }
            }
            return (string)name;
        }

        /// <summary>
        /// Always stamps the last access time with the current time, and also sets the creation
        /// time when it reads back as default(DateTime). GetNow reads the clock separately for each
        /// stamp, so the two can differ slightly. Failures are swallowed.
        /// </summary>
        internal static void TouchLastAccessTime(object path)
        {
            try
            {
                if (GetCreationTimeOf(path) == default(DateTime))
                {
                    SetCreationTimeOf(path, GetNow());
                }
                SetLastAccessTimeOf(path, GetNow());
            }
            catch
            {
            }
        }

        /// <summary>
        /// Same pattern as TouchLastAccessTime, but the stamp applied on every call is the last
        /// write time. The creation time changes only when it reads back as default(DateTime).
        /// </summary>
        internal static void TouchCreationTime(object path)
        {
            try
            {
                if (AreDatesEqual(GetCreationTimeOf(path), default(DateTime)))
                {
                    File.SetCreationTime((string)path, GetNow());
                }
                SetLastWriteTimeOf(path, GetNow());
            }
            catch
            {
            }
        }

        /// <summary>
        /// Applies the given creation time and ignores any error from the file system.
        /// </summary>
        internal static void SetCreationTimeSafely(object path, DateTime time)
        {
            try
            {
                SetCreationTimeOf(path, time);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Falls back to the current time when reading the creation time throws.
        /// </summary>
        internal static DateTime GetCreationTimeSafe(object path)
        {
            try
            {
                return GetCreationTimeOf(path);
            }
            catch
            {
            }
            return GetNow();
        }

        /// <summary>
        /// Write-time counterpart of SetCreationTimeSafely, and errors are ignored in the same way.
        /// </summary>
        internal static void SetLastWriteTimeSafely(object path, DateTime time)
        {
            try
            {
                SetLastWriteTimeOf(path, time);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Replaces all attributes with Normal only when the file is read-only, so flags such as
        /// hidden are cleared too. A missing file, or any error, is ignored.
        /// </summary>
        internal static void ClearReadOnlyAttribute(object path)
        {
            try
            {
                if (!FileExists(path))
                {
                    return;
                }
                FileInfo info = new FileInfo((string)path);
                if (info.IsReadOnly)
                {
                    System.IO.File.SetAttributes((string)path, FileAttributes.Normal);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Compares the directory part and the file-name part separately, each ordinal and ignoring
        /// case. Neither path is resolved to absolute form first, so a relative and an absolute
        /// path to the same file compare unequal.
        /// </summary>
        internal static bool IsSamePath(object first, object second)
        {
            if (IsSameName(GetParentDirectory(first), GetParentDirectory(second)))
            {
                return IsSameName(GetFileNameOf(first), GetFileNameOf(second));
            }
            return false;
        }

        /// <summary>
        /// Ordinal comparison ignoring case. Two nulls are equal, but a null and a string are not.
        /// </summary>
        internal static bool EqualsIgnoreCase(object first, object second)
        {
            return EqualsText(first, second, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Asks the shell's SHGetFileInfo about the path and returns the structure's TypeName when
        /// the call returns a non-zero value, or null otherwise. The structure size passed in is
        /// measured with Marshal.SizeOf at call time.
        /// </summary>
        internal static string GetFileSystemName(object path)
        {
            qc.NativeMethods.SHFILEINFO info = default;
            if (IsNotNullPointer(qc.NativeMethods.SHGetFileInfo((string)path, qc.NativeMethods.OpenMode.Normal, out info, (uint)GetMarshalSize(ResolveTypeFromHandle(typeof(qc.NativeMethods.SHFILEINFO).TypeHandle)), 1040u), IntPtr.Zero))
            {
                return info.TypeName;
            }
            return null;
        }

        /// <summary>
        /// Moves from the normalized source to the destination as given. It returns true on success
        /// and false on any exception, with no retry.
        /// </summary>
        internal static bool TryMoveFile(object source, object destination)
        {
            try
            {
                MoveFile(GetNormalizedPath(source), destination);
                return true;
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Returns the path unchanged if it already starts with the LookupString(278606) text.
        /// Otherwise a path with a leading backslash has its first two characters replaced by the
        /// 278618 text, and a path containing ':' gets the 278606 text prefixed. Any other path is
        /// joined to the current directory, has the 278638 text replaced by the 51882 text, and is
        /// then prefixed. Every result except the unchanged one has its trailing dots trimmed.
        /// </summary>
        internal static string NormalizeFullPath(object path)
        {
            if (((string)path).StartsWith((string)LookupString(278606), StringComparison.Ordinal))
            {
                return (string)path;
            }

            // HasCharacter tests only the first character, through StringHelpers.StartsWithChar.
            if (HasCharacter(path, '\\'))
            {
                path = string.Concat((string)LookupString(278618), (string)SubstringFrom(path, 2));
            }
            else if (ContainsWithComparison(path, ':', StringComparison.Ordinal))
            {
                path = string.Concat((string)LookupString(278606), (string)path);
            }
            else
            {
                path = ResolveRelativePath(GetCurrentDirectory(), path);
                // The loop ends only once the 278638 text no longer occurs, whatever a single
                // ReplaceWith pass leaves behind.
                while (ContainsSubstring(path, LookupString(278638), StringComparison.Ordinal))
                {
                    path = ReplaceTextCompare(path, LookupString(278638), LookupString(51882), StringComparison.Ordinal);
                }
                path = string.Concat((string)LookupString(278606), (string)path);
            }
            return ((string)path).TrimEnd(new char[] { '.' });
        }

        /// <summary>
        /// Joins base and relative with the LookupString(51882) text between them. Trailing
        /// backslashes come off the base, and leading backslashes plus trailing dots come off the
        /// relative part. No other path resolution happens here.
        /// </summary>
        private static string CombineRelative(object basePath, object relativePath)
        {
            return (string)ConcatThreeStrings(TrimEndChars(basePath, new char[] { '\\' }), LookupString(51882), TrimEndChars(TrimStartChars(relativePath, new char[] { '\\' }), new char[] { '.' }));
        }

        /// <summary>
        /// Moves source to destination without normalizing either path, waiting two seconds after
        /// each failure. Once attempts reaches maxAttempts, the last exception is rethrown, so the
        /// default of 1 allows a single try. A maxAttempts of zero or less never equals the count,
        /// so the loop keeps retrying until a move succeeds.
        /// </summary>
        internal static void RetryWithDelay(object source, object destination, int maxAttempts = 1)
        {
            int attempts = 0;
            while (true)
            {
                try
                {
                    ++attempts;
                    MoveFile(source, destination);
                    break;
                }
                catch
                {
                    if (attempts == maxAttempts)
                    {
                        throw;
                    }
                    // GetResult blocks the calling thread for the whole delay, so the method stays
                    // synchronous.
                    GetTaskAwaiter(CreateDelayTask(TimeSpan.FromSeconds(2d))).GetResult();
                }
            }
        }

        /// <summary>
        /// Returns true without copying when overwrite is false and the destination already exists.
        /// Otherwise it creates the destination's parent folder when there is one, copies from the
        /// normalized source and returns true. Any exception gives false.
        /// </summary>
        internal static bool CopyFileWithDirectories(object source, object destination, bool overwrite = false)
        {
            try
            {
                if (!overwrite && FileExists(destination))
                {
                    return true;
                }
                string folder = (string)GetParentDirectory(destination);
                if (!IsBlank(folder))
                {
                    System.IO.Directory.CreateDirectory(folder);
                }
                CopyFileOnDisk(GetNormalizedPath(source), destination, overwrite);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Scans backwards for the last directory, alternate or volume separator and returns
        /// everything after it. Examples on Windows: C:\a\b.txt and C:b.txt both give b.txt, and
        /// dir\ gives an empty string. Text with no separator is returned whole, and null returns
        /// null.
        /// </summary>
        internal static string GetFileNameSegment(object path)
        {
            if (path is null)
            {
                return (string)path;
            }
            int length = GetStringLength(path);
            for (int index = length - 1; index >= 0; index--)
            {
                char character = ((string)path)[index];
                if (character == System.IO.Path.DirectorySeparatorChar
                    || character == System.IO.Path.AltDirectorySeparatorChar
                    || character == System.IO.Path.VolumeSeparatorChar)
                {
                    return (string)SubstringRange(path, index + 1, length - index - 1);
                }
            }
            return (string)path;
        }

        /// <summary>
        /// Any exception, such as one from a null path, becomes false.
        /// </summary>
        internal static bool IsPathFullyQualified(object path)
        {
            bool result;
            try
            {
                result = !IsPartiallyQualified(path);
            }
            catch
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// After every occurrence of the LookupString(51888) text is removed, three forms count as
        /// fully qualified: a separator followed by '?', two leading separators, or an ASCII
        /// letter, the volume separator and a separator. Windows examples: C:\x and \\server\share
        /// are qualified, while C:x, \x and anything under two characters are partial.
        /// </summary>
        private static bool IsPartiallyQualified(object path)
        {
            path = ReplaceAllText(path, LookupString(51888), string.Empty);
            if (GetStringLength(path) < 2)
            {
                return true;
            }
            if (IsSeparatorChar(GetCharAt(path, 0)))
            {
                if (GetCharAt(path, 1) != '?')
                {
                    return !IsSeparatorChar(GetCharAt(path, 1));
                }
                return false;
            }
            if (((string)path).Length < 3)
            {
                return true;
            }
            if (GetCharAt(path, 1) == System.IO.Path.VolumeSeparatorChar && IsSeparatorChar(GetCharAt(path, 2)))
            {
                return !IsLetterChar(GetCharAt(path, 0));
            }
            return true;
        }

        /// <summary>
        /// Only ASCII letters count; accented and other Unicode letters return false.
        /// </summary>
        internal static bool IsAsciiLetter(char value)
        {
            return (value >= 'a' && value <= 'z') || (value >= 'A' && value <= 'Z');
        }

        /// <summary>
        /// Only the directory and alternate separators count, not the volume separator.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static bool IsPathSeparator(char value)
        {
            if (value == System.IO.Path.DirectorySeparatorChar)
            {
                return true;
            }
            return value == System.IO.Path.AltDirectorySeparatorChar;
        }

        /// <summary>
        /// Rewrites the caller's variable by removing the LookupString(51888) text before the
        /// checks, and the change stays even when false is returned. The part after the root is
        /// split on both slash kinds. A blank segment, from doubled or trailing separators, or a
        /// segment with an invalid file-name character fails. A path that passes both checks is
        /// valid only if a file, not a directory, exists there.
        /// </summary>
        internal static bool IsValidPath(ref string path)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(path))
                {
                    return false;
                }

                path = (string)ReplaceAllText(path, LookupString(51888), string.Empty);
                string root = System.IO.Path.GetPathRoot(path);
                string[] parts = (string[])SplitByChars(SubstringFrom(path, GetStringLength(root)), new char[] { '\\', '/' });
                foreach (string part in parts)
                {
                    if (IsBlank(part) || IndexOfInvalidChar(part, InvalidFileNameChars) > -1)
                    {
                        return false;
                    }
                }
                return FileExists(path);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Copies fileName into a folder made by GetUniqueFullPath under tempFileLocation. The copy
        /// is named with the GetDefaultTempFolder string plus the extension of destinationFileName,
        /// which contributes nothing else. The return value is folderName joined with that name,
        /// not the full temporary path. It is returned even when the copy failed and throwOnFail is
        /// false.
        /// </summary>
        internal static string Copy(object fileName, object destinationFileName, object tempFileLocation, object folderName, bool throwOnFail = false, bool keepDates = false)
        {
            FileInfo source = new System.IO.FileInfo((string)fileName);
            string tempName = (string)ConcatStrings(GetDefaultTempFolder(), System.IO.Path.GetExtension((string)destinationFileName));
            string tempPath = (string)CombinePaths(GetUniqueFullPath(tempFileLocation, folderName, false), tempName);
            string result = (string)CombinePaths(folderName, tempName);
            try
            {
                // The source times are read before copying, so with keepDates the copy receives
                // the source's creation and write times, not the times of the copy itself.
                DateTime created = GetCreationTimeOf(fileName);
                DateTime modified = GetLastWriteTimeOf(fileName);
                CopyFileInfo(source, tempPath, true);
                // Replaces whatever attributes the copy received with Normal before any timestamps
                // are applied.
                System.IO.File.SetAttributes(tempPath, FileAttributes.Normal);
                if (keepDates)
                {
                    SetCreationTimeSafely(tempPath, created);
                    SetLastWriteTimeSafely(tempPath, modified);
                }
            }
            catch
            {
                if (throwOnFail)
                {
                    throw;
                }
            }
            return result;
        }

        /// <summary>
        /// Overwriting copy to newFileName whose attributes are then reset to Normal. Errors are
        /// swallowed unless throwOnFail is set, and no timestamps are restored.
        /// </summary>
        internal static void Copy(object fileName, object newFileName, bool throwOnFail = false)
        {
            FileInfo source = new System.IO.FileInfo((string)fileName);
            try
            {
                CopyFileInfo(source, newFileName, true);
                SetFileAttributes(newFileName, FileAttributes.Normal);
            }
            catch
            {
                if (throwOnFail)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Expects FileInfo objects for both arguments. A missing file or different lengths give
        /// false at once. Otherwise both streams are read in 8-byte blocks, each compared as one
        /// Int64. Example: 20-byte files give ceil(2.5) = 3 blocks, with 4 bytes requested to fill
        /// the last. Two empty files give zero blocks and compare equal.
        /// </summary>
        internal static bool AreFilesEqual(object first, object second)
        {
            if (!((System.IO.FileSystemInfo)first).Exists || !FileSystemExists(second))
            {
                return false;
            }
            if (GetFileSize(first) != GetFileSize(second))
            {
                return false;
            }

            int blockCount = (int)RoundUpValue(GetFileSize(first) / 8d);
            using (FileStream firstStream = (FileStream)OpenReadStream(first))
            using (FileStream secondStream = (FileStream)OpenReadStream(second))
            {
                byte[] firstBuffer = new byte[8];
                byte[] secondBuffer = new byte[8];
                for (int block = 0; block < blockCount; block++)
                {
                    ReadBytes(firstStream, firstBuffer, 0, 8);
                    ReadBytes(secondStream, secondBuffer, 0, 8);
                    if (ReadInt64(firstBuffer, 0) != System.BitConverter.ToInt64(secondBuffer, 0))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        internal static object CombinePaths(object first, object second)
        {
            return System.IO.Path.Combine((string)first, (string)second);
        }

        /// <summary>
        /// Every LookupString key used in this class resolves through this one call into
        /// Localization3.StringTable.
        /// </summary>
        internal static object LookupString(int key)
        {
            return Localization3.StringTable.cwao(key);
        }

        internal static object FormatWithCulture(object provider, object format, object argument)
        {
            return string.Format((IFormatProvider)provider, (string)format, argument);
        }

        internal static bool EndsWithText(object text, object value, StringComparison comparison)
        {
            return ((string)text).EndsWith((string)value, comparison);
        }

        internal static object ReplaceTextCompare(object text, object oldValue, object newValue, StringComparison comparison)
        {
            return StringExtensions.StringHelpers.ReplaceWith((string)text, (string)oldValue, (string)newValue, comparison);
        }

        internal static object GetInvariantCulture()
        {
            return System.Globalization.CultureInfo.InvariantCulture;
        }

        internal static object FormatText(object provider, object format, object first, object second)
        {
            return string.Format((IFormatProvider)provider, (string)format, first, second);
        }

        internal static bool DirectoryExists(object path)
        {
            return Directory.Exists((string)path);
        }

        internal static bool FileExists(object path)
        {
            return System.IO.File.Exists((string)path);
        }

        /// <summary>
        /// True while another process holds the file so that it cannot be opened for exclusive
        /// reading and writing.
        /// </summary>
        internal static bool IsLocked(string path)
        {
            // Opening with FileShare.None fails with an IOException while any other handle, from
            // this or another process, is open. FileNotFoundException and
            // DirectoryNotFoundException derive from IOException, so a missing file also reports
            // true. UnauthorizedAccessException is not caught and reaches the caller.
            try
            {
                using (System.IO.File.Open(path, System.IO.FileMode.Open, System.IO.FileAccess.ReadWrite, System.IO.FileShare.None))
                {
                    return false;
                }
            }
            catch (System.IO.IOException)
            {
                return true;
            }
        }

        /// <summary>
        /// Opens the file in the program the system associates with its type.
        /// </summary>
        internal static void Open(string path)
        {
            // UseShellExecute true makes Process.Start pass the path to the shell, which picks the
            // associated program, instead of running the file as an executable.
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(path) { UseShellExecute = true });
        }

        internal static object GetAbsolutePath(object path)
        {
            return System.IO.Path.GetFullPath((string)path);
        }

        /// <summary>
        /// CreateDirectory also creates any missing parent folders.
        /// </summary>
        internal static object EnsureDirectory(object path)
        {
            return Directory.CreateDirectory((string)path);
        }

        internal static long GetFileLength(object file)
        {
            return ((FileInfo)file).Length;
        }

        internal static object GetByteUnitText()
        {
            return Resources.Byte;
        }

        internal static object ConcatStrings(object first, object second)
        {
            return string.Concat((string)first, (string)second);
        }

        internal static object GetKilobyteUnitText()
        {
            return Resources.Kilobyte;
        }

        internal static object GetMegabyteUnitText()
        {
            return Resources.Megabyte;
        }

        internal static object GetGigabyteUnitText()
        {
            return Resources.Gigabyte;
        }

        internal static object GetTerabyteUnitText()
        {
            return Resources.Terabyte;
        }

        internal static object GetCurrentCulture()
        {
            return System.Globalization.CultureInfo.CurrentCulture;
        }

        internal static double RoundValue(double value, int digits)
        {
            return Math.Round(value, digits);
        }

        /// <summary>
        /// File.Delete does not throw for a missing file, but it does throw when the folder is
        /// missing or access is denied.
        /// </summary>
        internal static void RemoveFile(object path)
        {
            System.IO.File.Delete((string)path);
        }

        /// <summary>
        /// Strict comparison: an age equal to the limit does not count as older.
        /// </summary>
        internal static bool IsOlderThan(TimeSpan age, TimeSpan limit)
        {
            return age > limit;
        }

        internal static object GetNormalizedPath(object path)
        {
            return NormalizeFullPath(path);
        }

        /// <summary>
        /// Forwards to DeleteFileIfNotBlank, which skips only blank paths, so no existence check
        /// happens here.
        /// </summary>
        internal static void DeleteFileIfExists(object path)
        {
            DeleteFileIfNotBlank(path);
        }

        internal static bool MoveToNext(object enumerator)
        {
            return ((System.Collections.IEnumerator)enumerator).MoveNext();
        }

        internal static void DisposeObject(object value)
        {
            ((IDisposable)value).Dispose();
        }

        /// <summary>
        /// Forwards to DeleteDirectoryRecursive, which removes folders only once they are empty.
        /// </summary>
        internal static void DeleteDirectoryTree(object path)
        {
            DeleteDirectoryRecursive(path);
        }

        /// <summary>
        /// Null, empty and whitespace-only text all count as blank.
        /// </summary>
        internal static bool IsBlank(object text)
        {
            return string.IsNullOrWhiteSpace((string)text);
        }

        internal static object RemoveCharAt(object text, int index, int count)
        {
            return ((string)text).Remove(index, count);
        }

        internal static int IndexOfInvalidChar(object text, object characters)
        {
            return ((string)text).IndexOfAny((char[])characters);
        }

        internal static object TrimEndChars(object text, object characters)
        {
            return ((string)text).TrimEnd((char[])characters);
        }

        internal static object ToUpperCase(object text)
        {
            return ((string)text).ToUpperInvariant();
        }

        /// <summary>
        /// Ordinal, case-sensitive equality, so SanitizeFileName upper-cases the name before
        /// calling it.
        /// </summary>
        internal static bool IsEqualString(object first, object second)
        {
            return (string)first == (string)second;
        }

        internal static DateTime GetCreationTimeOf(object path)
        {
            return File.GetCreationTime((string)path);
        }

        /// <summary>
        /// Local time, matching the local times that the File timestamp calls here read and write.
        /// </summary>
        internal static DateTime GetNow()
        {
            return DateTime.Now;
        }

        internal static void SetCreationTimeOf(object path, DateTime time)
        {
            File.SetCreationTime((string)path, time);
        }

        internal static void SetLastAccessTimeOf(object path, DateTime time)
        {
            File.SetLastAccessTime((string)path, time);
        }

        internal static bool AreDatesEqual(DateTime first, DateTime second)
        {
            return first == second;
        }

        internal static void SetLastWriteTimeOf(object path, DateTime time)
        {
            File.SetLastWriteTime((string)path, time);
        }

        internal static object GetParentDirectory(object path)
        {
            return System.IO.Path.GetDirectoryName((string)path);
        }

        internal static bool IsSameName(object first, object second)
        {
            return EqualsIgnoreCase(first, second);
        }

        internal static object GetFileNameOf(object path)
        {
            return System.IO.Path.GetFileName((string)path);
        }

        internal static bool EqualsText(object first, object second, StringComparison comparison)
        {
            return string.Equals((string)first, (string)second, comparison);
        }

        internal static Type ResolveTypeFromHandle(RuntimeTypeHandle handle)
        {
            return Type.GetTypeFromHandle(handle);
        }

        /// <summary>
        /// Gives GetFileSystemName the unmanaged size of the structure passed to SHGetFileInfo.
        /// </summary>
        internal static int GetMarshalSize(Type type)
        {
            return System.Runtime.InteropServices.Marshal.SizeOf(type);
        }

        internal static bool IsNotNullPointer(IntPtr pointer, IntPtr other)
        {
            return pointer != other;
        }

        internal static void MoveFile(object source, object destination)
        {
            File.Move((string)source, (string)destination);
        }

        internal static bool HasCharacter(object text, char value)
        {
            return StringExtensions.StringHelpers.StartsWithChar((string)text, value);
        }

        internal static object SubstringFrom(object text, int startIndex)
        {
            return ((string)text).Substring(startIndex);
        }

        internal static bool ContainsWithComparison(object text, char value, StringComparison comparison)
        {
            return StringExtensions.StringHelpers.Contains((string)text, value, comparison);
        }

        /// <summary>
        /// The process-wide current directory, read at call time, so relative paths in
        /// NormalizeFullPath resolve against whatever it is at that moment.
        /// </summary>
        internal static object GetCurrentDirectory()
        {
            return Environment.CurrentDirectory;
        }

        internal static object ResolveRelativePath(object basePath, object relativePath)
        {
            return CombineRelative(basePath, relativePath);
        }

        internal static bool ContainsSubstring(object text, object value, StringComparison comparison)
        {
            return StringExtensions.StringHelpers.Contains((string)text, (string)value, comparison);
        }

        internal static object TrimStartChars(object text, object characters)
        {
            return ((string)text).TrimStart((char[])characters);
        }

        internal static object ConcatThreeStrings(object first, object second, object third)
        {
            return string.Concat((string)first, (string)second, (string)third);
        }

        internal static object CreateDelayTask(TimeSpan delay)
        {
            return Task.Delay(delay);
        }

        internal static TaskAwaiter GetTaskAwaiter(object task)
        {
            return ((Task)task).GetAwaiter();
        }

        internal static void CopyFileOnDisk(object source, object destination, bool overwrite)
        {
            System.IO.File.Copy((string)source, (string)destination, overwrite);
        }

        internal static int GetStringLength(object text)
        {
            return ((string)text).Length;
        }

        internal static object SubstringRange(object text, int startIndex, int length)
        {
            return ((string)text).Substring(startIndex, length);
        }

        internal static object ReplaceAllText(object text, object oldValue, object newValue)
        {
            return ((string)text).Replace((string)oldValue, (string)newValue);
        }

        internal static char GetCharAt(object text, int index)
        {
            return ((string)text)[index];
        }

        internal static bool IsSeparatorChar(char value)
        {
            return IsPathSeparator(value);
        }

        internal static bool IsLetterChar(char value)
        {
            return IsAsciiLetter(value);
        }

        internal static object SplitByChars(object text, object separators)
        {
            return ((string)text).Split((char[])separators);
        }

        /// <summary>
        /// Returns the string from AppEnvironment.GuidEncoder.NewGuidString, which Copy uses as a
        /// file name, not as a folder.
        /// </summary>
        internal static object GetDefaultTempFolder()
        {
            return AppEnvironment.GuidEncoder.NewGuidString();
        }

        internal static DateTime GetLastWriteTimeOf(object path)
        {
            return File.GetLastWriteTime((string)path);
        }

        /// <summary>
        /// With overwrite true, an existing destination is replaced.
        /// </summary>
        internal static object CopyFileInfo(object file, object destination, bool overwrite)
        {
            return ((FileInfo)file).CopyTo((string)destination, overwrite);
        }

        internal static void SetFileAttributes(object path, FileAttributes attributes)
        {
            System.IO.File.SetAttributes((string)path, attributes);
        }

        /// <summary>
        /// FileSystemInfo.Exists reflects the state when the object was created or last refreshed,
        /// not necessarily the disk at this moment.
        /// </summary>
        internal static bool FileSystemExists(object info)
        {
            return ((FileSystemInfo)info).Exists;
        }

        internal static long GetFileSize(object file)
        {
            return ((FileInfo)file).Length;
        }

        /// <summary>
        /// Ceiling ensures a final partial 8-byte block is still compared.
        /// </summary>
        internal static double RoundUpValue(double value)
        {
            return Math.Ceiling(value);
        }

        internal static object OpenReadStream(object file)
        {
            return ((FileInfo)file).OpenRead();
        }

        /// <summary>
        /// Returns the number of bytes actually read, which can be fewer than count near the end of
        /// a stream.
        /// </summary>
        internal static int ReadBytes(object stream, object buffer, int offset, int count)
        {
            return ((Stream)stream).Read((byte[])buffer, offset, count);
        }

        internal static long ReadInt64(object buffer, int startIndex)
        {
            return BitConverter.ToInt64((byte[])buffer, startIndex);
        }

        /// <summary>
        /// Called by the static constructor before any other static field is set.
        /// </summary>
        internal static void InitializeDependencies()
        {
            Startup.Bootstrapper.cwdq();
        }

        /// <summary>
        /// The platform's set includes '/' on every platform and also '\' on Windows, so
        /// SanitizeFileName removes those separators as well.
        /// </summary>
        internal static object GetInvalidFileChars()
        {
            return System.IO.Path.GetInvalidFileNameChars();
        }
    }
}
