/*
 * Packs a directory tree into an Open Packaging Conventions package and extracts such a package
 * back into a directory, encrypting or decrypting it with a key when the package file name matches
 * an extension taken from the string table. Packing writes parts to a temporary file next to the
 * target, each reachable through a package-level relationship, then validates it, optionally
 * encrypts it and swaps it into place. Extraction optionally decrypts to a temporary file,
 * validates it, then writes parts out in parallel by following those relationships. Both
 * directions share the excluded-extension set, and validation draws its read buffer from a shared
 * pool.
 */
namespace Telvozo.MyFamilyTree
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.IO.Packaging;
    using System.Threading.Tasks;

    internal static class OPCUtility
    {
        /// <summary>
        /// Length of each pooled buffer used by PackageIsValid; every Read asks for at most this
        /// many bytes.
        /// </summary>
        private const int BufferSize = 81920;

        /// <summary>
        /// Uses the default case-sensitive comparer, so callers upper-case the extension (with its
        /// leading dot) before lookup, and entries only match if they are stored in upper case.
        /// </summary>
        private static readonly HashSet<string> ExcludedFileExtensions = new HashSet<string>(Consts.ExcludedFileExtensions);
        /// <summary>
        /// Only PackageIsValid uses this pool, pairing each Allocate with a Free in its finally
        /// block.
        /// </summary>
        private static readonly ConcurrentArrayPool<byte> BufferPool = new ConcurrentArrayPool<byte>();

        /// <summary>
        /// Returns false when validation fails or any step throws, since every exception is caught
        /// here. Both temporary names are the target name plus an encoded GUID, so they sit in the
        /// target's folder.
        /// </summary>
        internal static bool CreateFromDirectory(string packageFileName, string sourceDirectoryName, string objectKey)
        {
            string packageTempFileName = packageFileName + GuidEncoder.Encode(Guid.NewGuid());
            string tempFileName = packageFileName + GuidEncoder.Encode(Guid.NewGuid());
            try
            {
                using (Package package = Package.Open(packageTempFileName, FileMode.Create))
                {
                    var sourceFolder = new DirectoryInfo(sourceDirectoryName);
                    // Root files become parts named by file name alone, such as /a.txt. Only
                    // immediate subdirectories follow, such as /photos/b.jpg, so
                    // root/photos/x/c.jpg is not packed.
                    PackDirectory(package, sourceFolder, false);
                    foreach (var subDirectory in sourceFolder.GetDirectories())
                    {
                        PackDirectory(package, subDirectory, true);
                    }
                }
                // Runs after the using block has closed the package, so validation reads the
                // finished file.
                if (!PackageIsValid(packageTempFileName))
                {
                    return false;
                }
                if (FileExtensions.FileExtensionFilter.MatchesExtension(packageFileName, Localization3.StringTable.cwao(66714)))
                {
                    FamilyxsHelper.EncryptFile(packageTempFileName, tempFileName, objectKey);
                    IOHelper.DeleteFile(packageTempFileName);
                    // From here the encrypted copy is the one that gets its dates set and is moved
                    // into place.
                    packageTempFileName = tempFileName;
                }
                // Overwriting keeps the old package's creation time, and a new package gets the
                // current time.
                var dateTime = File.Exists(packageFileName) ? File.GetCreationTime(packageFileName) : DateTime.Now;
                IOHelper.ForceSetCreationDateTime(packageTempFileName, dateTime);
                IOHelper.NormalizeCreationDateTime(packageTempFileName);
                // File.Move cannot overwrite, so the existing target is moved aside first. If the
                // final Move fails, the previous package is moved back and false is returned.
                string backupFileName = null;
                if (File.Exists(packageFileName))
                {
                    backupFileName = packageFileName + GuidEncoder.Encode(Guid.NewGuid());
                    File.Move(packageFileName, backupFileName);
                }
                try
                {
                    File.Move(packageTempFileName, packageFileName);
                }
                catch
                {
                    if (backupFileName != null)
                    {
                        File.Move(backupFileName, packageFileName);
                    }
                    throw;
                }
                if (backupFileName != null)
                {
                    File.Delete(backupFileName);
                }
            }
            catch
            {
                return false;
            }
            finally
            {
                IOHelper.DeleteFile(packageTempFileName);
                IOHelper.DeleteFile(tempFileName);
            }
            return true;
        }
        private static void PackDirectory(Package package, DirectoryInfo sourceFolder, bool includeDirectoryName)
        {
            // GetFiles is not recursive; nested folders are handled only through the loop in
            // CreateFromDirectory.
            var files = sourceFolder.GetFiles();
            for (var f = 0; f < files.Length; f++)
            {
                var file = files[f];
                var extension = file.Extension.ToUpperInvariant();
                // Skipping empty files here means PackFileToPackage's zero-length branch is never
                // reached from this path.
                if (ExcludedFileExtensions.Contains(extension) || file.Length <= 0)
                {
                    continue;
                }
                PackFileToPackage(package, file, Consts.PackageBasePath, includeDirectoryName, CompressionOption.Normal);
            }
        }
        private static void PackFileToPackage(Package package, FileInfo file, string contentType, bool includeDirectoryName, CompressionOption compression = CompressionOption.Normal)
        {
            if (file.Directory == null || string.IsNullOrEmpty(file.Directory.Name))
            {
                return;
            }
            if (file.Length == 0)
            {
                IOHelper.DeleteFile(file.FullName);
                return;
            }
            Uri uri;
            if (includeDirectoryName)
            {
                // The part name keeps only the immediate folder name, so photos/b.jpg maps to
                // /photos/b.jpg whatever the folder's full path.
                uri = PackUriHelper.CreatePartUri(new Uri(Path.Combine(file.Directory.Name, file.Name), UriKind.Relative));
            }
            else
            {
                uri = PackUriHelper.CreatePartUri(new Uri(file.Name, UriKind.Relative));
            }
            var part = package.CreatePart(uri, contentType, compression);
            if (part == null)
            {
                return;
            }
            using (var source = new FileStream(file.FullName, FileMode.Open, FileAccess.Read))
            using (var dest = part.GetStream())
            {
                // Sets the part stream to the source length before the copy.
                dest.SetLength(file.Length);
                source.CopyTo(dest);
            }
            package.CreateRelationship(part.Uri, TargetMode.Internal, Consts.PackageRelationshipType);
        }
        /// <summary>
        /// On success both flags are false. wrongKey is set when decryption fails and
        /// invalidPackage when validation fails, and each returns before anything is extracted.
        /// </summary>
        internal static void ExtractToDirectory(string packageFileName, string destinationDirectoryName, string objectKey,
                                                out bool wrongKey, out bool invalidPackage)
        {
            invalidPackage = false;
            wrongKey = false;
            IOHelper.Combine(destinationDirectoryName, string.Empty, false);
            var isFamilyx = FileExtensions.FileExtensionFilter.MatchesExtension(packageFileName, Localization3.StringTable.cwao(66714));
            if (isFamilyx)
            {
                var tempFileName = Path.Combine(FoldersManager.TempDirectory, GuidEncoder.Encode(Guid.NewGuid()) + Consts.ExtTemp);
                var result = FamilyxsHelper.DecryptFile(packageFileName, tempFileName, objectKey);
                // The decrypted temporary copy replaces the input name, so validation and opening
                // read plaintext.
                packageFileName = tempFileName;
                if (!result)
                {
                    wrongKey = true;
                    return;
                }
            }
            if (!PackageIsValid(packageFileName))
            {
                invalidPackage = true;
                return;
            }
            using (Package package = Package.Open(packageFileName, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                // The outer package supplies only the relationship list. Each group from
                // LinqExtensions.Chunk runs as one parallel job that opens its own read-only
                // Package on the same file, so no Package object is shared between threads.
                Parallel.ForEach(LinqExtensions.Chunk(package.GetRelationships(), ParallelOptionsHelper.NumberOfCores), ParallelOptionsHelper.Options, job =>
                {
                    using (var jobPackage = Package.Open(packageFileName, FileMode.Open, FileAccess.Read, FileShare.Read))
                    {
                        foreach (var relationship in job)
                        {
                            // Resolves each relationship target against the package root to get
                            // the absolute part URI.
                            Uri partUri = PackUriHelper.ResolvePartUri(new Uri("/", UriKind.Relative), relationship.TargetUri);
                            var part = jobPackage.GetPart(partUri);
                            UnpackPackagePart(part, destinationDirectoryName);
                        }
                    }
                });
            }
            if (isFamilyx)
            {
                IOHelper.DeleteFile(packageFileName);
            }
        }
        private static void UnpackPackagePart(PackagePart packagePart, string targetDirectory)
        {
            // A part URI such as /photos/b.jpg becomes photos/b.jpg after unescaping and trimming
            // slashes.
            var fnN = Uri.UnescapeDataString(packagePart.Uri.OriginalString).Trim('/');
            var fullTargetDirectory = Path.GetFullPath(targetDirectory);
            var absN = Path.GetFullPath(Path.Combine(fullTargetDirectory, fnN));
            var targetPrefix = fullTargetDirectory.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            // With target C:\out, photos/b.jpg resolves to C:\out\photos\b.jpg and passes the
            // C:\out\ prefix test. A name resolving to a path outside the target, such as ../x, is
            // skipped.
            if (!absN.StartsWith(targetPrefix, StringComparison.OrdinalIgnoreCase))
            {
                return;
            }
            var extension = Path.GetExtension(absN);
            // Applies the same exclusion list as packing, so excluded types are neither packed nor
            // extracted.
            if (!string.IsNullOrEmpty(extension) && ExcludedFileExtensions.Contains(extension.ToUpperInvariant()))
            {
                return;
            }
            var path = Path.GetDirectoryName(absN);
            if (string.IsNullOrWhiteSpace(path))
            {
                return;
            }
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            // FileMode.Create overwrites an existing file with the same name.
            using (var destinationStream = new FileStream(absN, FileMode.Create))
            using (var sourceStream = packagePart.GetStream(FileMode.Open, FileAccess.Read))
            {
                sourceStream.CopyTo(destinationStream);
            }
        }
        /// <summary>
        /// A package counts as valid when every part stream can be read to its end. Only
        /// FileFormatException maps to false; other exceptions reach the caller, where
        /// CreateFromDirectory turns them into false and ExtractToDirectory lets them propagate.
        /// </summary>
        private static bool PackageIsValid(string packageFileName)
        {
            var arrayBuffer = BufferPool.Allocate(BufferSize);
            try
            {
                using (var package = Package.Open(packageFileName, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    foreach (var packagePart in package.GetParts())
                    {
                        using (var packagePartStream = packagePart.GetStream(FileMode.Open, FileAccess.Read))
                        {
                            // The bytes are discarded; reading through each part is what exposes a
                            // corrupt package as FileFormatException.
                            while (packagePartStream.Read(arrayBuffer, 0, BufferSize) > 0)
                            {
                            }
                        }
                    }
                    return true;
                }
            }
            catch (FileFormatException)
            {
                return false;
            }
            finally
            {
                BufferPool.Free(arrayBuffer);
            }
        }
    }
}
