using System;
using System.IO;
using System.IO.Compression;

namespace kg
{
    /// <summary>
    /// Zip archives of folders: packing a folder into an archive (folder exports, KMZ), unpacking
    /// an archive into a folder, telling whether a file is a readable archive, and giving a file
    /// name another extension.
    /// </summary>
    internal static class ObjectCopier
    {
        /// <summary>
        /// Packs everything in the folder into the archive, replacing an archive already there.
        /// </summary>
        internal static void CreateArchiveFromFolder(object sourceFolder, object archivePath)
        {
            if (File.Exists((string)archivePath))
                File.Delete((string)archivePath);
            ZipFile.CreateFromDirectory((string)sourceFolder, (string)archivePath);
        }

        internal static void CompressExportKmz(object sourceFolder, object archivePath)
        {
            CreateArchiveFromFolder(sourceFolder, archivePath);
        }

        /// <summary>
        /// Unpacks the archive into the folder, replacing files of the same name.
        /// </summary>
        internal static void Copy(object targetFolder, object archivePath)
        {
            string root = Path.GetFullPath((string)targetFolder).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            using (ZipArchive archive = ZipFile.OpenRead((string)archivePath))
            {
                foreach (ZipArchiveEntry entry in archive.Entries)
                {
                    string path = Path.GetFullPath(Path.Combine(root, entry.FullName));
                    // An entry naming a place outside the folder is not written.
                    if (!path.StartsWith(root, StringComparison.OrdinalIgnoreCase))
                        continue;
                    if (string.IsNullOrEmpty(entry.Name))
                    {
                        Directory.CreateDirectory(path);
                        continue;
                    }
                    Directory.CreateDirectory(Path.GetDirectoryName(path));
                    entry.ExtractToFile(path, true);
                }
            }
        }

        /// <summary>
        /// True when the file exists and opens as a zip archive.
        /// </summary>
        internal static bool IsZipArchive(object path)
        {
            if (!File.Exists((string)path))
                return false;
            try
            {
                using (ZipFile.OpenRead((string)path))
                    return true;
            }
            catch (InvalidDataException)
            {
                return false;
            }
            catch (IOException)
            {
                return false;
            }
        }

        internal static object ChangeExtension(object path, object extension)
        {
            return Path.ChangeExtension((string)path, (string)extension);
        }
    }
}
