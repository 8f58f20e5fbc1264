using AppEnvironment;
using Core.Linq;
using ErrorReporting;
using FileCaching;
using FileExtensions;
using FileIntegrity;
using FileIo;
using Localization3;
using Startup;
using StreamTools;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Tokens;

namespace Packaging.Bundling
{
    /// <summary>
    /// Defines the <see cref="PackageHelper" />.
    /// </summary>
    internal abstract class PackageHelper
    {
        /// <summary>
        /// Defines the file extensions that are never packed or extracted.
        /// </summary>
        internal static readonly HashSet<string> ExcludedExtensions;

        /// <summary>
        /// Packs a directory and its subdirectories into a package that replaces the target file.
        /// </summary>
        /// <param name="targetPath">The targetPath<see cref="object"/>.</param>
        /// <param name="sourceDirectory">The sourceDirectory<see cref="object"/>.</param>
        /// <param name="options">The options<see cref="object"/>.</param>
        /// <returns>The <see cref="bool"/>.</returns>
        internal static bool PackDirectory(object targetPath, object sourceDirectory, object options)
        {
            // The three paths start empty so the cleanup in the finally block always has a value
            // to pass, even when a failure happens before they are built.
            var packagePath = string.Empty;
            var convertedPath = string.Empty;
            var backupPath = string.Empty;
            var originalCulture = GetCurrentCulture();

            try
            {
                // A fresh random token prefixes every temporary name, so a leftover from an
                // earlier run or a parallel run does not collide with this one.
                var token = (string)GetContext();
                var directory = GetDirectoryPath(targetPath);
                // Path.GetDirectoryName returns null for a root path. Falling back to an empty
                // string makes the temporary files relative to the current directory instead of
                // failing in Path.Combine.
                if (directory == null)
                {
                    directory = string.Empty;
                }

                packagePath = Path.Combine((string)directory, (string)CombineNames(token, StringTable.cwao(283628)));
                convertedPath = (string)CombinePaths(directory, string.Concat(token, (string)ResolveString(168024)));
                backupPath = (string)CombinePaths(directory, CombineNames(token, ResolveString(17728)));

                // Stale files with these names are removed first, because the package is created
                // with FileMode.Create and the later moves expect free target names.
                FileHelpers.DeleteFileIfNotBlank(packagePath);
                DeleteFile(backupPath);
                DeleteFile(convertedPath);

                // Packaging runs under the invariant culture. The caller's culture is restored in
                // the outer finally block, whatever the outcome.
                SetThreadCulture(GetCurrentThread(), CultureInfo.InvariantCulture);
                var package = (Package)OpenPackage(packagePath, FileMode.Create);
                try
                {
                    var folderinfo = new DirectoryInfo((string)sourceDirectory);
                    // Files directly in the source folder are stored under their bare name.
                    PackFilesInto(package, folderinfo, StringTable.cwao(283634), false);

                    // Only the immediate subfolders are walked. Files nested two or more levels
                    // deep are never packed.
                    var subfolders = (DirectoryInfo[])GetSubdirectories(folderinfo);
                    for (var index = 0; index < subfolders.Length; index++)
                    {
                        // Files in a subfolder are stored as "folder/file", for example
                        // "Photos/a.jpg", so extraction can recreate the folder.
                        PackFilesInto(package, subfolders[index], ResolveString(283680), true);
                    }
                }
                finally
                {
                    if (package != null)
                    {
                        // The package must be disposed before validation, because validation
                        // reopens the same file and reads every part back.
                        DisposeObject(package);
                    }
                }

                // The previous backup is only replaced once the new package reads back completely.
                // Otherwise the old target is left untouched.
                if (!ValidatePackage(packagePath))
                {
                    return false;
                }

                // When the target has this extension, the package is run through
                // FileVerifier.ApplyRepeatedly into the converted path. From here on, the
                // converted file is the one that gets moved, and the plain package is deleted.
                if (IsPackageFile(targetPath, StringTable.cwao(66714)))
                {
                    CopyFileSettings(packagePath, convertedPath, options);
                    DeleteFile(packagePath);
                    packagePath = convertedPath;
                }

                // The target's creation time is read through GetCreationTimeSafe and carried over
                // to the new file before it takes the target's place.
                var creationTime = GetLastWriteTime(targetPath);
                SetLastWriteTime(packagePath, creationTime);
                PrepareFile(packagePath);

                // The existing target is moved aside first, with up to 3 attempts, so it can be
                // restored if the final move fails.
                if (FileExists(targetPath))
                {
                    FileHelpers.RetryWithDelay(targetPath, backupPath, 3);
                }

                try
                {
                    // This move places the new package at the target path, with up to 3 attempts.
                    FileHelpers.RetryWithDelay(packagePath, targetPath, 3);
                }
                catch
                {
                    // If the new file could not be moved in, the old target is put back with a
                    // single attempt. The original exception is then rethrown, so the outer catch
                    // logs it and returns false.
                    if (File.Exists(backupPath))
                    {
                        FileHelpers.RetryWithDelay(backupPath, targetPath, 1);
                    }

                    throw;
                }

                return true;
            }
            catch (Exception ex)
            {
                // Any failure, including a failed restore, is logged and reported as false rather
                // than thrown to the caller.
                ReportingService.SubmitLog(ex, true, null, null, null, null);
                return false;
            }
            finally
            {
                SetThreadCulture(GetCurrentThread(), originalCulture);

                // This cleanup runs on success too. After the moves, these paths normally no
                // longer exist, and the earlier backup copy is discarded because the new target is
                // in place.
                DeleteFile(packagePath);
                FileHelpers.DeleteFileIfNotBlank(backupPath);
                DeleteFile(convertedPath);
            }
        }

        /// <summary>
        /// Adds every file of a directory to the package.
        /// </summary>
        /// <param name="pkg">The pkg<see cref="object"/>.</param>
        /// <param name="directory">The directory<see cref="object"/>.</param>
        /// <param name="contentType">The contentType<see cref="object"/>.</param>
        /// <param name="includeDirectory">The includeDirectory<see cref="bool"/>.</param>
        private static void AddDirectoryFiles(object pkg, object directory, object contentType, bool includeDirectory)
        {
            var files = (FileInfo[])GetFiles2(directory);
            foreach (var file in files)
            {
                // Every file is added with NotCompressed by default. AddRecordFromFile raises this
                // to Normal only for two specific extensions.
                AddRecordFromFile(pkg, file, contentType, includeDirectory, CompressionOption.NotCompressed);
            }
        }

        /// <summary>
        /// Adds a single file as a part of the package; unusable files are deleted instead.
        /// </summary>
        /// <param name="pkg">The pkg<see cref="object"/>.</param>
        /// <param name="file">The file<see cref="object"/>.</param>
        /// <param name="contentType">The contentType<see cref="object"/>.</param>
        /// <param name="includeDirectory">The includeDirectory<see cref="bool"/>.</param>
        /// <param name="compression">The compression<see cref="CompressionOption"/>.</param>
        private static void AddRecordFromFile(object pkg, object file, object contentType, bool includeDirectory, CompressionOption compression = CompressionOption.NotCompressed)
        {
            // A null entry is skipped silently.
            if (file == null)
            {
                return;
            }

            var parent = GetParentDirectory(file);
            var parentName = parent != null ? ((FileSystemInfo)parent).Name : null;
            // A file with no parent folder name, an excluded extension or zero length is deleted
            // from the source folder instead of being packed. Packing therefore changes the source
            // folder.
            if (IsNullOrEmptyText(parentName) || !IsAllowedPart(GetName(file)) || GetFileLength(file) <= 0L)
            {
                DeleteFile(((FileSystemInfo)file).FullName);
                return;
            }

            var path = includeDirectory
                ? CombinePaths(GetName(((FileInfo)file).Directory), GetName(file))
                : GetName(file);
            // PackUriHelper.CreatePartUri turns the relative path into an absolute part name with
            // a leading slash, for example "/Photos/a.jpg".
            var partUri = (Uri)CreatePartUri(new Uri((string)path, UriKind.Relative));

            // determine compression
            var ext = (string)ToUpperText(((FileSystemInfo)file).Extension);
            if (TextEquals(ext, ResolveString(283734)) || TextEquals(ext, StringTable.cwao(283744)))
            {
                compression = CompressionOption.Normal;
            }

            var part = ((Package)pkg).CreatePart(partUri, (string)contentType, compression);
            if (part == null)
            {
                return;
            }

            // The source file is opened read-only. The part stream is opened for create, so an
            // empty part is overwritten.
            using (var sourcestream = new FileStream((string)GetFullName(file), FileMode.Open, FileAccess.Read))
            {
                using (var packagestream = (Stream)GetPartStream(part, FileMode.Create, FileAccess.ReadWrite))
                {
                    StreamCopier.CopyStreamAsync(sourcestream, packagestream);
                }
            }

            // Every part gets a package-level relationship. Extraction enumerates only these
            // relationships, so a part added without one would never be unpacked.
            CreateRelationship2(pkg, GetPartUri(part), TargetMode.Internal, ResolveString(283754));
        }

        /// <summary>
        /// Verifies a package and extracts its parts into the target directory.
        /// </summary>
        /// <param name="sourcePath">The sourcePath<see cref="object"/>.</param>
        /// <param name="targetDirectory">The targetDirectory<see cref="object"/>.</param>
        /// <param name="options">The options<see cref="object"/>.</param>
        /// <param name="verificationFailed">The verificationFailed<see cref="bool"/>.</param>
        /// <param name="damaged">The damaged<see cref="bool"/>.</param>
        internal static void LoadPackageParts(object sourcePath, object targetDirectory, object options, out bool verificationFailed, out bool damaged)
        {
            var vars = new PackageExtractor();
            vars.SourcePath = (string)sourcePath;
            vars.TargetDirectory = (string)targetDirectory;
            damaged = false;
            verificationFailed = false;

            FileHelpers.GetUniqueFullPath(vars.TargetDirectory, string.Empty, false);
            // For this extension, the file is first verified into a temporary copy, and everything
            // that follows works on that copy.
            var isPackageFile = IsPackageFile(vars.SourcePath, ResolveString(66714));

            if (isPackageFile)
            {
                // The copy gets a GUID-based name in secondary storage, so concurrent restores do
                // not share a file.
                var verifiedPath = Path.Combine(AppStorage.SecondaryStoragePath, string.Concat(GuidEncoder.NewGuidString(), (string)ResolveString(66676)));
                var verified = FileVerifier.VerifyFile(vars.SourcePath, verifiedPath, options);
                // SourcePath switches to the copy before the result is checked. From here on, the
                // copy is the file that is opened, checked and finally deleted.
                vars.SourcePath = verifiedPath;
                if (!verified)
                {
                    verificationFailed = true;
                    return;
                }
            }

            // Any of the three mandatory prefixes that cannot be read marks the backup as damaged,
            // and nothing is extracted.
            if (IsDamagedPackage(vars.SourcePath, new string[] { (string)ResolveString(283808), StringTable.cwao(283826), (string)ResolveString(283846) }))
            {
                damaged = true;
                return;
            }

            var originalCulture = GetCurrentCulture();
            try
            {
                // Extraction runs under the invariant culture on the calling thread. The previous
                // culture is restored in the finally block.
                Thread.CurrentThread.CurrentCulture = (CultureInfo)GetInvariantCulture();
                var package = (Package)OpenPackageWithAccess(vars.SourcePath, FileMode.Open, FileAccess.Read, FileShare.Read);
                try
                {
                    // Relationships are split into batches, one per degree of parallelism. Each
                    // batch opens its own Package in ExtractParts, because a single Package
                    // instance is not shared across threads.
                    Parallel.ForEach<IEnumerable<PackageRelationship>>(
                        SequenceExtensions.Partition<PackageRelationship>((IEnumerable<PackageRelationship>)GetRelationships2(package), ro.AppOptions.GetPartitionCount()),
                        ro.AppOptions.Options,
                        new Action<IEnumerable<PackageRelationship>>(vars.ExtractParts));
                }
                finally
                {
                    if (package != null)
                    {
                        // This instance is used only to list relationships. Disposing it does not
                        // affect the per-worker instances.
                        DisposeObject(package);
                    }
                }
            }
            finally
            {
                SetThreadCulture(GetCurrentThread(), originalCulture);
            }

            if (isPackageFile)
            {
                // Only the temporary verified copy is deleted. A source that did not need
                // verification is left in place.
                DeleteFile(vars.SourcePath);
            }
        }

        /// <summary>
        /// Writes one package part to a file below the target directory.
        /// </summary>
        /// <param name="part">The part<see cref="object"/>.</param>
        /// <param name="targetDirectory">The targetDirectory<see cref="object"/>.</param>
        private static void ExtractPart(object part, object targetDirectory)
        {
            // The part name is unescaped and its leading slash removed, so it combines as a
            // relative path below the target directory. For example, "/Photos/My%20a.jpg" becomes
            // "Photos/My a.jpg".
            var relativePath = (string)TrimStartChars(UnescapeUriText(GetOriginalText(GetPartUri(part))), new char[] { '/' });
            // Path.GetFullPath resolves any ".." segments before the directory is created.
            var outputPath = (string)GetFullPath(CombinePaths(targetDirectory, relativePath));
            var outDir = Path.GetDirectoryName(outputPath);
            // The trailing separator keeps a sibling folder such as "C:\Data2" from passing as
            // target "C:\Data".
            var targetPrefix = ((string)GetFullPath(targetDirectory)).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;

            // Parts with an excluded extension, without a directory, or whose path resolves
            // outside the target directory are skipped rather than written.
            if (IsBlankText(outDir) || !IsAllowedExtension(outputPath) || !outputPath.StartsWith(targetPrefix, StringComparison.OrdinalIgnoreCase))
            {
                return;
            }

            Directory.CreateDirectory(outDir);
            // 260 characters is the classic Windows MAX_PATH limit. Longer paths are rewritten by
            // NormalizeFullPath before the file is opened.
            if (GetTextLength(outputPath) >= 260)
            {
                outputPath = (string)NormalizePath(outputPath);
            }

            try
            {
                // FileMode.Create overwrites an existing file of the same name in the target
                // folder.
                using (var targetstream = new FileStream(outputPath, FileMode.Create))
                {
                    using (var partstream = (Stream)GetPartStream(part, FileMode.Open, FileAccess.Read))
                    {
                        StreamCopier.CopyStreamAsync(partstream, targetstream);
                    }
                }
            }
            catch (DirectoryNotFoundException)
            {
                // A partly created output file is removed so that no truncated file remains.
                DeleteFile(outputPath);
            }
            catch (InvalidDataException)
            {
                // Undecodable part data leaves no partial file behind.
                FileHelpers.DeleteFileIfNotBlank(outputPath);
            }
        }

        /// <summary>
        /// Checks whether a package is unusable or lacks readable mandatory parts.
        /// </summary>
        /// <param name="packagePath">The packagePath<see cref="object"/>.</param>
        /// <param name="mandatoryParts">The mandatoryParts<see cref="string[]"/>.</param>
        /// <returns>The <see cref="bool"/>.</returns>
        private static bool IsDamagedPackage(object packagePath, params string[] mandatoryParts)
        {
            // In this method, true means damaged. The package counts as damaged when the
            // IsExcludedPath check fails, when it has no parts, or when it cannot be opened as a
            // package.
            var filter = new PartFilter();
            filter.MandatoryParts = mandatoryParts;

            if (!IsExcludedPath(packagePath))
            {
                return true;
            }

            // A buffer of 81920 bytes, the same size Stream.CopyTo uses by default, stays below
            // the 85000-byte large-object-heap threshold.
            var buffer = new byte[81920];
            try
            {
                var partsList = new List<Uri>();
                var package = Package.Open((string)packagePath, FileMode.Open, FileAccess.Read, FileShare.Read);
                try
                {
                    var selector = PartUriSelector.CachedUriSelector;
                    if (selector == null)
                    {
                        selector = new Func<PackagePart, Uri>(PartUriSelector.Instance.SelectPartUri);
                        PartUriSelector.CachedUriSelector = selector;
                    }

                    // Part names are collected and the package is closed before any data is read,
                    // so the listing and the reading use separate instances.
                    partsList = ((IEnumerable<PackagePart>)GetParts2(package)).Select(selector).ToList();
                    if (!partsList.Any())
                    {
                        // A package without any part counts as damaged.
                        return true;
                    }
                }
                finally
                {
                    if (package != null)
                    {
                        DisposeObject(package);
                    }
                }

                // Only parts whose name starts with one of the mandatory prefixes are read, using
                // an ordinal comparison.
                var mandatoryUris = partsList.Where(new Func<Uri, bool>(filter.MatchesMandatoryPart));
                var readPackage = (Package)OpenPackageWithAccess(packagePath, FileMode.Open, FileAccess.Read, FileShare.Read);
                try
                {
                    foreach (var partUri in mandatoryUris)
                    {
                        try
                        {
                            using (var stream = ((PackagePart)GetPart2(readPackage, partUri)).GetStream(FileMode.Open, FileAccess.Read))
                            {
                                // Each part is read to the end so that compressed data is fully
                                // decoded, not just located.
                                while (ReadBytes(stream, buffer, 0, 81920) > 0)
                                {
                                }
                            }
                        }
                        catch (InvalidDataException)
                        {
                            return true;
                        }
                    }
                }
                finally
                {
                    if (readPackage != null)
                    {
                        ((IDisposable)readPackage).Dispose();
                    }
                }

                return false;
            }
            catch (OverflowException)
            {
                // Either exception raised while opening or reading the package marks it as
                // damaged.
                return true;
            }
            catch (FileFormatException)
            {
                return true;
            }
        }

        /// <summary>
        /// Checks that every part of a package can be read.
        /// </summary>
        /// <param name="packagePath">The packagePath<see cref="object"/>.</param>
        /// <returns>The <see cref="bool"/>.</returns>
        private static bool ValidatePackage(object packagePath)
        {
            // In this method, true means every part could be read completely. Any failure is
            // logged and returns false.
            var vars = new PackageValidator();
            vars.SourcePath = (string)packagePath;

            if (!IsExcludedPath(vars.SourcePath))
            {
                return false;
            }

            bool rv;
            try
            {
                var partsList = new List<Uri>();
                var package = (Package)OpenPackageWithAccess(vars.SourcePath, FileMode.Open, FileAccess.Read, FileShare.Read);
                try
                {
                    partsList = ((IEnumerable<PackagePart>)GetParts2(package))
                        .Select(PartUriSelector.CachedUriSelectorAlt ?? (PartUriSelector.CachedUriSelectorAlt = new Func<PackagePart, Uri>(PartUriSelector.Instance.SelectPartUriFallback)))
                        .ToList();

                    // An empty package is rejected and logged, because it would replace the
                    // previous backup with nothing.
                    if (!partsList.Any())
                    {
                        ReportingService.SubmitLog(new InvalidOperationException((string)ResolveString(283874)), true, null, null, null, null);
                        return false;
                    }
                }
                finally
                {
                    if (package != null)
                    {
                        DisposeObject(package);
                    }
                }

                // Parts are read in batches on parallel workers. Each worker opens its own Package
                // on the shared path, which is why the file is opened with FileShare.Read.
                Parallel.ForEach<IEnumerable<Uri>>(
                    SequenceExtensions.Partition<Uri>(partsList, GetMaxDegreeOfParallelism()),
                    (ParallelOptions)GetParallelOptions(),
                    new Action<IEnumerable<Uri>>(vars.ValidateParts));
                rv = true;
            }
            catch (AggregateException e)
            {
                // Parallel.ForEach wraps worker failures in an AggregateException. Each inner
                // failure is logged on its own.
                foreach (var x in e.InnerExceptions)
                {
                    ReportingService.SubmitLog(x, true, null, null, null, null);
                }

                rv = false;
            }
            catch (IOException e)
            {
                ReportingService.SubmitLog(e, true, null, null, null, null);
                rv = false;
            }
            catch (FileFormatException e)
            {
                ReportingService.SubmitLog(e, true, null, null, null, null);
                rv = false;
            }
            catch (InvalidDataException e)
            {
                ReportingService.SubmitLog(e, true, null, null, null, null);
                rv = false;
            }

            return rv;
        }

        /// <summary>
        /// Checks whether a file name has no excluded extension.
        /// </summary>
        /// <param name="fileName">The fileName<see cref="object"/>.</param>
        /// <returns>The <see cref="bool"/>.</returns>
        private static bool IsAllowedExtension(object fileName)
        {
            // A blank name or a name without an extension is always allowed.
            if (string.IsNullOrWhiteSpace((string)fileName))
            {
                return true;
            }

            if (!HasExtension(fileName))
            {
                return true;
            }

            // The set uses the default case-sensitive comparer, so an entry matches only when it
            // is stored exactly as the upper-cased extension, including the leading dot.
            var extension = (string)ToUpperText(GetExtension(fileName));
            return !ExcludedExtensions.Contains(extension);
        }

        /// <summary>
        /// Initializes static members of the <see cref="PackageHelper"/> class.
        /// </summary>
        static PackageHelper()
        {
            // Bootstrapper.cwdq runs before the string table is used to build the set.
            Bootstrapper.cwdq();
            // The same set filters both directions: files are neither packed nor extracted when
            // their extension is in it.
            ExcludedExtensions = new HashSet<string>((IEnumerable<string>)new string[]
            {
                (string)ResolveString(279136), StringTable.cwao(279148), (string)ResolveString(279160), (string)ResolveString(279204),
                (string)ResolveString(279256), (string)ResolveString(279296), StringTable.cwao(279334), (string)ResolveString(279346),
                (string)ResolveString(279374), (string)ResolveString(279386), (string)ResolveString(279398), (string)ResolveString(279410),
                (string)ResolveString(279422), StringTable.cwao(279434), (string)ResolveString(279446), StringTable.cwao(279458),
                (string)ResolveString(283920), StringTable.cwao(279504), StringTable.cwao(279516), (string)ResolveString(279528),
                (string)ResolveString(279540), (string)ResolveString(279558), StringTable.cwao(279570), StringTable.cwao(279582),
                (string)ResolveString(279594), (string)ResolveString(279618), StringTable.cwao(279630), (string)ResolveString(279642),
                (string)ResolveString(279654), (string)ResolveString(279666), (string)ResolveString(279692), (string)ResolveString(279702),
                (string)ResolveString(279714), (string)ResolveString(283934), StringTable.cwao(279738), StringTable.cwao(279750),
                (string)ResolveString(279762), (string)ResolveString(279774), (string)ResolveString(279786), (string)ResolveString(279798),
                (string)ResolveString(279810), (string)ResolveString(279822), (string)ResolveString(279834), StringTable.cwao(279846),
                StringTable.cwao(279858), StringTable.cwao(279870), (string)ResolveString(279882), StringTable.cwao(279894),
                (string)ResolveString(279906), (string)ResolveString(279918), (string)ResolveString(279930), (string)ResolveString(279942),
                (string)ResolveString(279954), StringTable.cwao(279966), (string)ResolveString(283944), (string)ResolveString(279992),
                StringTable.cwao(280026), (string)ResolveString(283958), (string)ResolveString(280006), (string)ResolveString(280040),
                StringTable.cwao(280080), (string)ResolveString(280132), StringTable.cwao(280144), (string)ResolveString(280168),
                (string)ResolveString(280180), (string)ResolveString(280192), (string)ResolveString(280204), StringTable.cwao(280216),
                (string)ResolveString(283978), (string)ResolveString(280240), (string)ResolveString(280252), (string)ResolveString(280296),
                (string)ResolveString(280308), (string)ResolveString(280326), (string)ResolveString(280338), StringTable.cwao(280356),
                (string)ResolveString(280370), StringTable.cwao(280428), (string)ResolveString(280512), (string)ResolveString(280524),
                (string)ResolveString(280536), (string)ResolveString(280548), (string)ResolveString(280600), (string)ResolveString(280612),
                StringTable.cwao(280624), (string)ResolveString(280652), (string)ResolveString(280676), (string)ResolveString(280688),
                StringTable.cwao(280698), StringTable.cwao(280710), (string)ResolveString(280722), (string)ResolveString(280760),
                (string)ResolveString(280782), (string)ResolveString(280794), (string)ResolveString(280844), (string)ResolveString(280866),
                StringTable.cwao(280878), (string)ResolveString(280890), (string)ResolveString(280902), (string)ResolveString(280940),
            });
        }

        /// <summary>
        /// The GetContext.
        /// </summary>
        /// <returns>The <see cref="object"/>.</returns>
        internal static object GetContext()
        {
            return RandomTokenGenerator.GenerateToken();
        }

        /// <summary>
        /// The GetDirectoryPath.
        /// </summary>
        /// <param name="path">The path<see cref="object"/>.</param>
        /// <returns>The <see cref="object"/>.</returns>
        internal static object GetDirectoryPath(object path)
        {
            return Path.GetDirectoryName((string)path);
        }

        /// <summary>
        /// The CombineNames.
        /// </summary>
        /// <param name="first">The first<see cref="object"/>.</param>
        /// <param name="second">The second<see cref="object"/>.</param>
        /// <returns>The <see cref="object"/>.</returns>
        internal static object CombineNames(object first, object second)
        {
            return string.Concat((string)first, (string)second);
        }

        /// <summary>
        /// The ResolveString.
        /// </summary>
        /// <param name="id">The id<see cref="int"/>.</param>
        /// <returns>The <see cref="object"/>.</returns>
        internal static object ResolveString(int id)
        {
            return StringTable.cwao(id);
        }

        /// <summary>
        /// The CombinePaths.
        /// </summary>
        /// <param name="first">The first<see cref="object"/>.</param>
        /// <param name="second">The second<see cref="object"/>.</param>
        /// <returns>The <see cref="object"/>.</returns>
        internal static object CombinePaths(object first, object second)
        {
            return Path.Combine((string)first, (string)second);
        }

        /// <summary>
        /// The DeleteFile.
        /// </summary>
        /// <param name="path">The path<see cref="object"/>.</param>
        internal static void DeleteFile(object path)
        {
            FileHelpers.DeleteFileIfNotBlank(path);
        }

        /// <summary>
        /// The GetCurrentThread.
        /// </summary>
        /// <returns>The <see cref="object"/>.</returns>
        internal static object GetCurrentThread()
        {
            return Thread.CurrentThread;
        }

        /// <summary>
        /// The SetThreadCulture.
        /// </summary>
        /// <param name="thread">The thread<see cref="object"/>.</param>
        /// <param name="culture">The culture<see cref="object"/>.</param>
        internal static void SetThreadCulture(object thread, object culture)
        {
            ((Thread)thread).CurrentCulture = (CultureInfo)culture;
        }

        /// <summary>
        /// The OpenPackage.
        /// </summary>
        /// <param name="path">The path<see cref="object"/>.</param>
        /// <param name="mode">The mode<see cref="FileMode"/>.</param>
        /// <returns>The <see cref="object"/>.</returns>
        internal static object OpenPackage(object path, FileMode mode)
        {
            return Package.Open((string)path, mode);
        }

        /// <summary>
        /// The PackFilesInto.
        /// </summary>
        /// <param name="package">The package<see cref="object"/>.</param>
        /// <param name="directory">The directory<see cref="object"/>.</param>
        /// <param name="contentType">The contentType<see cref="object"/>.</param>
        /// <param name="includeDirectory">The includeDirectory<see cref="bool"/>.</param>
        internal static void PackFilesInto(object package, object directory, object contentType, bool includeDirectory)
        {
            AddDirectoryFiles(package, directory, contentType, includeDirectory);
        }

        /// <summary>
        /// The GetSubdirectories.
        /// </summary>
        /// <param name="directory">The directory<see cref="object"/>.</param>
        /// <returns>The <see cref="object"/>.</returns>
        internal static object GetSubdirectories(object directory)
        {
            return ((DirectoryInfo)directory).GetDirectories();
        }

        /// <summary>
        /// The DisposeObject.
        /// </summary>
        /// <param name="disposable">The disposable<see cref="object"/>.</param>
        internal static void DisposeObject(object disposable)
        {
            ((IDisposable)disposable).Dispose();
        }

        /// <summary>
        /// The IsPackageFile.
        /// </summary>
        /// <param name="path">The path<see cref="object"/>.</param>
        /// <param name="extension">The extension<see cref="object"/>.</param>
        /// <returns>The <see cref="bool"/>.</returns>
        internal static bool IsPackageFile(object path, object extension)
        {
            return FileExtensionFilter.MatchesExtension(path, extension);
        }

        /// <summary>
        /// The CopyFileSettings.
        /// </summary>
        /// <param name="source">The source<see cref="object"/>.</param>
        /// <param name="target">The target<see cref="object"/>.</param>
        /// <param name="options">The options<see cref="object"/>.</param>
        internal static void CopyFileSettings(object source, object target, object options)
        {
            FileVerifier.ApplyRepeatedly(source, target, options);
        }

        /// <summary>
        /// The GetLastWriteTime.
        /// </summary>
        /// <param name="path">The path<see cref="object"/>.</param>
        /// <returns>The <see cref="DateTime"/>.</returns>
        internal static DateTime GetLastWriteTime(object path)
        {
            return FileHelpers.GetCreationTimeSafe(path);
        }

        /// <summary>
        /// The SetLastWriteTime.
        /// </summary>
        /// <param name="path">The path<see cref="object"/>.</param>
        /// <param name="time">The time<see cref="DateTime"/>.</param>
        internal static void SetLastWriteTime(object path, DateTime time)
        {
            FileHelpers.SetCreationTimeSafely(path, time);
        }

        /// <summary>
        /// The PrepareFile.
        /// </summary>
        /// <param name="path">The path<see cref="object"/>.</param>
        internal static void PrepareFile(object path)
        {
            FileHelpers.TouchCreationTime(path);
        }

        /// <summary>
        /// The FileExists.
        /// </summary>
        /// <param name="path">The path<see cref="object"/>.</param>
        /// <returns>The <see cref="bool"/>.</returns>
        internal static bool FileExists(object path)
        {
            return File.Exists((string)path);
        }

        /// <summary>
        /// The GetCurrentCulture.
        /// </summary>
        /// <returns>The <see cref="object"/>.</returns>
        internal static object GetCurrentCulture()
        {
            return CultureInfo.CurrentCulture;
        }

        /// <summary>
        /// The GetFiles2.
        /// </summary>
        /// <param name="directory">The directory<see cref="object"/>.</param>
        /// <returns>The <see cref="object"/>.</returns>
        internal static object GetFiles2(object directory)
        {
            return ((DirectoryInfo)directory).GetFiles();
        }

        /// <summary>
        /// The GetParentDirectory.
        /// </summary>
        /// <param name="file">The file<see cref="object"/>.</param>
        /// <returns>The <see cref="object"/>.</returns>
        internal static object GetParentDirectory(object file)
        {
            return ((FileInfo)file).Directory;
        }

        /// <summary>
        /// The IsNullOrEmptyText.
        /// </summary>
        /// <param name="text">The text<see cref="object"/>.</param>
        /// <returns>The <see cref="bool"/>.</returns>
        internal static bool IsNullOrEmptyText(object text)
        {
            return string.IsNullOrEmpty((string)text);
        }

        /// <summary>
        /// The GetName.
        /// </summary>
        /// <param name="info">The info<see cref="object"/>.</param>
        /// <returns>The <see cref="object"/>.</returns>
        internal static object GetName(object info)
        {
            return ((FileSystemInfo)info).Name;
        }

        /// <summary>
        /// The IsAllowedPart.
        /// </summary>
        /// <param name="name">The name<see cref="object"/>.</param>
        /// <returns>The <see cref="bool"/>.</returns>
        internal static bool IsAllowedPart(object name)
        {
            return IsAllowedExtension(name);
        }

        /// <summary>
        /// The GetFileLength.
        /// </summary>
        /// <param name="file">The file<see cref="object"/>.</param>
        /// <returns>The <see cref="long"/>.</returns>
        internal static long GetFileLength(object file)
        {
            return ((FileInfo)file).Length;
        }

        /// <summary>
        /// The CreatePartUri.
        /// </summary>
        /// <param name="uri">The uri<see cref="object"/>.</param>
        /// <returns>The <see cref="object"/>.</returns>
        internal static object CreatePartUri(object uri)
        {
            return PackUriHelper.CreatePartUri((Uri)uri);
        }

        /// <summary>
        /// The ToUpperText.
        /// </summary>
        /// <param name="text">The text<see cref="object"/>.</param>
        /// <returns>The <see cref="object"/>.</returns>
        internal static object ToUpperText(object text)
        {
            return ((string)text).ToUpperInvariant();
        }

        /// <summary>
        /// The TextEquals.
        /// </summary>
        /// <param name="first">The first<see cref="object"/>.</param>
        /// <param name="second">The second<see cref="object"/>.</param>
        /// <returns>The <see cref="bool"/>.</returns>
        internal static bool TextEquals(object first, object second)
        {
            return (string)first == (string)second;
        }

        /// <summary>
        /// The GetFullName.
        /// </summary>
        /// <param name="info">The info<see cref="object"/>.</param>
        /// <returns>The <see cref="object"/>.</returns>
        internal static object GetFullName(object info)
        {
            return ((FileSystemInfo)info).FullName;
        }

        /// <summary>
        /// The GetPartStream.
        /// </summary>
        /// <param name="part">The part<see cref="object"/>.</param>
        /// <param name="mode">The mode<see cref="FileMode"/>.</param>
        /// <param name="access">The access<see cref="FileAccess"/>.</param>
        /// <returns>The <see cref="object"/>.</returns>
        internal static object GetPartStream(object part, FileMode mode, FileAccess access)
        {
            return ((PackagePart)part).GetStream(mode, access);
        }

        /// <summary>
        /// The GetPartUri.
        /// </summary>
        /// <param name="part">The part<see cref="object"/>.</param>
        /// <returns>The <see cref="object"/>.</returns>
        internal static object GetPartUri(object part)
        {
            return ((PackagePart)part).Uri;
        }

        /// <summary>
        /// The CreateRelationship2.
        /// </summary>
        /// <param name="package">The package<see cref="object"/>.</param>
        /// <param name="targetUri">The targetUri<see cref="object"/>.</param>
        /// <param name="mode">The mode<see cref="TargetMode"/>.</param>
        /// <param name="relationshipType">The relationshipType<see cref="object"/>.</param>
        /// <returns>The <see cref="object"/>.</returns>
        internal static object CreateRelationship2(object package, object targetUri, TargetMode mode, object relationshipType)
        {
            return ((Package)package).CreateRelationship((Uri)targetUri, mode, (string)relationshipType);
        }

        /// <summary>
        /// The GetInvariantCulture.
        /// </summary>
        /// <returns>The <see cref="object"/>.</returns>
        internal static object GetInvariantCulture()
        {
            return CultureInfo.InvariantCulture;
        }

        /// <summary>
        /// The OpenPackageWithAccess.
        /// </summary>
        /// <param name="path">The path<see cref="object"/>.</param>
        /// <param name="mode">The mode<see cref="FileMode"/>.</param>
        /// <param name="access">The access<see cref="FileAccess"/>.</param>
        /// <param name="share">The share<see cref="FileShare"/>.</param>
        /// <returns>The <see cref="object"/>.</returns>
        internal static object OpenPackageWithAccess(object path, FileMode mode, FileAccess access, FileShare share)
        {
            return Package.Open((string)path, mode, access, share);
        }

        /// <summary>
        /// The GetRelationships2.
        /// </summary>
        /// <param name="package">The package<see cref="object"/>.</param>
        /// <returns>The <see cref="object"/>.</returns>
        internal static object GetRelationships2(object package)
        {
            return ((Package)package).GetRelationships();
        }

        /// <summary>
        /// The GetOriginalText.
        /// </summary>
        /// <param name="uri">The uri<see cref="object"/>.</param>
        /// <returns>The <see cref="object"/>.</returns>
        internal static object GetOriginalText(object uri)
        {
            return ((Uri)uri).OriginalString;
        }

        /// <summary>
        /// The UnescapeUriText.
        /// </summary>
        /// <param name="text">The text<see cref="object"/>.</param>
        /// <returns>The <see cref="object"/>.</returns>
        internal static object UnescapeUriText(object text)
        {
            return Uri.UnescapeDataString((string)text);
        }

        /// <summary>
        /// The TrimStartChars.
        /// </summary>
        /// <param name="text">The text<see cref="object"/>.</param>
        /// <param name="chars">The chars<see cref="object"/>.</param>
        /// <returns>The <see cref="object"/>.</returns>
        internal static object TrimStartChars(object text, object chars)
        {
            return ((string)text).TrimStart((char[])chars);
        }

        /// <summary>
        /// The GetFullPath.
        /// </summary>
        /// <param name="path">The path<see cref="object"/>.</param>
        /// <returns>The <see cref="object"/>.</returns>
        internal static object GetFullPath(object path)
        {
            return Path.GetFullPath((string)path);
        }

        /// <summary>
        /// The IsBlankText.
        /// </summary>
        /// <param name="text">The text<see cref="object"/>.</param>
        /// <returns>The <see cref="bool"/>.</returns>
        internal static bool IsBlankText(object text)
        {
            return string.IsNullOrWhiteSpace((string)text);
        }

        /// <summary>
        /// The GetTextLength.
        /// </summary>
        /// <param name="text">The text<see cref="object"/>.</param>
        /// <returns>The <see cref="int"/>.</returns>
        internal static int GetTextLength(object text)
        {
            return ((string)text).Length;
        }

        /// <summary>
        /// The NormalizePath.
        /// </summary>
        /// <param name="path">The path<see cref="object"/>.</param>
        /// <returns>The <see cref="object"/>.</returns>
        internal static object NormalizePath(object path)
        {
            return FileHelpers.NormalizeFullPath(path);
        }

        /// <summary>
        /// The IsExcludedPath.
        /// </summary>
        /// <param name="path">The path<see cref="object"/>.</param>
        /// <returns>The <see cref="bool"/>.</returns>
        internal static bool IsExcludedPath(object path)
        {
            return kg.ObjectCopier.IsZipArchive(path);
        }

        /// <summary>
        /// The GetParts2.
        /// </summary>
        /// <param name="package">The package<see cref="object"/>.</param>
        /// <returns>The <see cref="object"/>.</returns>
        internal static object GetParts2(object package)
        {
            return ((Package)package).GetParts();
        }

        /// <summary>
        /// The GetPart2.
        /// </summary>
        /// <param name="package">The package<see cref="object"/>.</param>
        /// <param name="partUri">The partUri<see cref="object"/>.</param>
        /// <returns>The <see cref="object"/>.</returns>
        internal static object GetPart2(object package, object partUri)
        {
            return ((Package)package).GetPart((Uri)partUri);
        }

        /// <summary>
        /// The ReadBytes.
        /// </summary>
        /// <param name="stream">The stream<see cref="object"/>.</param>
        /// <param name="buffer">The buffer<see cref="object"/>.</param>
        /// <param name="offset">The offset<see cref="int"/>.</param>
        /// <param name="count">The count<see cref="int"/>.</param>
        /// <returns>The <see cref="int"/>.</returns>
        internal static int ReadBytes(object stream, object buffer, int offset, int count)
        {
            return ((Stream)stream).Read((byte[])buffer, offset, count);
        }

        /// <summary>
        /// The GetMaxDegreeOfParallelism.
        /// </summary>
        /// <returns>The <see cref="int"/>.</returns>
        internal static int GetMaxDegreeOfParallelism()
        {
            return ro.AppOptions.GetPartitionCount();
        }

        /// <summary>
        /// The GetParallelOptions.
        /// </summary>
        /// <returns>The <see cref="object"/>.</returns>
        internal static object GetParallelOptions()
        {
            return ro.AppOptions.Options;
        }

        /// <summary>
        /// The HasExtension.
        /// </summary>
        /// <param name="path">The path<see cref="object"/>.</param>
        /// <returns>The <see cref="bool"/>.</returns>
        internal static bool HasExtension(object path)
        {
            return Path.HasExtension((string)path);
        }

        /// <summary>
        /// The GetExtension.
        /// </summary>
        /// <param name="path">The path<see cref="object"/>.</param>
        /// <returns>The <see cref="object"/>.</returns>
        internal static object GetExtension(object path)
        {
            return Path.GetExtension((string)path);
        }

        /// <summary>
        /// Defines the <see cref="PackageExtractor" />.
        /// </summary>
        private sealed class PackageExtractor
        {
            /// <summary>
            /// Defines the SourcePath.
            /// </summary>
            public string SourcePath;

            /// <summary>
            /// Defines the TargetDirectory.
            /// </summary>
            public string TargetDirectory;

            /// <summary>
            /// Extracts the parts targeted by the given relationships.
            /// </summary>
            /// <param name="job">The job<see cref="IEnumerable{PackageRelationship}"/>.</param>
            internal void ExtractParts(IEnumerable<PackageRelationship> job)
            {
                // Each batch opens its own read-only Package, because Package instances are not
                // used across threads here.
                using (Package pkg = Package.Open(SourcePath, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    foreach (var jobItem in job)
                    {
                        // Relationship targets are resolved against a fixed base URI to get an
                        // absolute part name.
                        var partUri = PackUriHelper.ResolvePartUri(new Uri(StringTable.cwao(54246), UriKind.Relative), jobItem.TargetUri);
                        // GetPart throws when the resolved part does not exist. Inside
                        // Parallel.ForEach, that surfaces as an AggregateException in the caller.
                        ExtractPart(pkg.GetPart(partUri), TargetDirectory);
                    }
                }
            }
        }

        /// <summary>
        /// Defines the <see cref="PartFilter" />.
        /// </summary>
        private sealed class PartFilter
        {
            /// <summary>
            /// Defines the MandatoryParts.
            /// </summary>
            public string[] MandatoryParts;

            /// <summary>
            /// Checks whether a part lies below one of the mandatory part prefixes.
            /// </summary>
            /// <param name="part">The part<see cref="Uri"/>.</param>
            /// <returns>The <see cref="bool"/>.</returns>
            internal bool MatchesMandatoryPart(Uri part)
            {
                // A new matcher is created for each part, so the captured URI is never shared
                // between calls.
                var check = new PrefixMatcher();
                check.PartUri = part;
                return MandatoryParts.Any(new Func<string, bool>(check.StartsWithPrefix));
            }
        }

        /// <summary>
        /// Defines the <see cref="PrefixMatcher" />.
        /// </summary>
        private sealed class PrefixMatcher
        {
            /// <summary>
            /// Defines the PartUri.
            /// </summary>
            public Uri PartUri;

            /// <summary>
            /// The StartsWithPrefix.
            /// </summary>
            /// <param name="mp">The mp<see cref="string"/>.</param>
            /// <returns>The <see cref="bool"/>.</returns>
            internal bool StartsWithPrefix(string mp)
            {
                // Uri.ToString unescapes the text, so the prefixes are compared against the
                // readable form of the part name.
                return StartsWithOrdinal(PartUri.ToString(), mp, StringComparison.Ordinal);
            }

            /// <summary>
            /// The StartsWithOrdinal.
            /// </summary>
            /// <param name="text">The text<see cref="object"/>.</param>
            /// <param name="prefix">The prefix<see cref="object"/>.</param>
            /// <param name="comparison">The comparison<see cref="StringComparison"/>.</param>
            /// <returns>The <see cref="bool"/>.</returns>
            internal static bool StartsWithOrdinal(object text, object prefix, StringComparison comparison)
            {
                return ((string)text).StartsWith((string)prefix, comparison);
            }
        }

        /// <summary>
        /// Defines the <see cref="PartUriSelector" />.
        /// </summary>
        [Serializable]
        private sealed class PartUriSelector
        {
            /// <summary>
            /// Defines the Instance.
            /// </summary>
            public static readonly PartUriSelector Instance = new PartUriSelector();

            /// <summary>
            /// Defines the CachedUriSelector.
            /// </summary>
            public static Func<PackagePart, Uri> CachedUriSelector;

            /// <summary>
            /// Defines the CachedUriSelectorAlt.
            /// </summary>
            public static Func<PackagePart, Uri> CachedUriSelectorAlt;

            /// <summary>
            /// The SelectPartUri.
            /// </summary>
            /// <param name="part">The part<see cref="PackagePart"/>.</param>
            /// <returns>The <see cref="Uri"/>.</returns>
            internal Uri SelectPartUri(PackagePart part)
            {
                return (Uri)GetPartUriObject(part);
            }

            /// <summary>
            /// The SelectPartUriFallback.
            /// </summary>
            /// <param name="part">The part<see cref="PackagePart"/>.</param>
            /// <returns>The <see cref="Uri"/>.</returns>
            internal Uri SelectPartUriFallback(PackagePart part)
            {
                return (Uri)GetPartUriObject(part);
            }

            /// <summary>
            /// The GetPartUriObject.
            /// </summary>
            /// <param name="part">The part<see cref="object"/>.</param>
            /// <returns>The <see cref="object"/>.</returns>
            internal static object GetPartUriObject(object part)
            {
                return ((PackagePart)part).Uri;
            }
        }

        /// <summary>
        /// Defines the <see cref="PackageValidator" />.
        /// </summary>
        private sealed class PackageValidator
        {
            /// <summary>
            /// Defines the SourcePath.
            /// </summary>
            public string SourcePath;

            /// <summary>
            /// Reads the given parts completely to make sure they can be decoded.
            /// </summary>
            /// <param name="job">The job<see cref="IEnumerable{Uri}"/>.</param>
            internal void ValidateParts(IEnumerable<Uri> job)
            {
                // Each worker gets its own buffer, so parallel batches never write into shared
                // memory.
                var buffer = new byte[81920];
                using (Package pkg = Package.Open(SourcePath, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    foreach (var partUri in job)
                    {
                        using (var stream = pkg.GetPart(partUri).GetStream(FileMode.Open, FileAccess.Read))
                        {
                            // The stream is drained to the end so that every compressed block is
                            // decoded. A damaged part throws here.
                            while (stream.Read(buffer, 0, 81920) > 0)
                            {
                            }
                        }
                    }
                }
            }
        }
    }
}
