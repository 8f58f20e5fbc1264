using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Telvozo.MyFamilyTreeLocalization;
using Telvozo.MyFamilyTreeLocalization.Properties;

namespace Telvozo.MyFamilyTree
{
  /// <summary>
  /// Class representing methods of filehandling
  /// </summary>
  internal static class IOHelper
  {
    private static char[] invalidChars;

    /// <summary>
    /// Returns a path within a folder which is similar to the requested name, but not yet taken, and creates that directory.
    /// </summary>
    /// <param name="folderPath">Folder which is to contain the new entry</param>
    /// <param name="fileName">Desired name of the new entry</param>
    /// <param name="checkDirectories">true if existing directories count as taken as well as existing files</param>
    /// <returns>Available path based on user parameter</returns>
    /// <example>
    /// Calling Rename("C:\Temp", "Document"); might return "C:\Temp\Document (2)" if "Document" and "Document (1)" already exist.
    /// </example>
    internal static string Rename(string folderPath, string fileName, bool checkDirectories = false)
    {
      string newFilePath = Path.Combine(folderPath, fileName);
      int iteration = 1;
      // Existing directories block a name only when checkDirectories is true; existing files
      // always do.
      while ((checkDirectories && Directory.Exists(newFilePath)) || File.Exists(newFilePath))
      {
        // Strips a " (n)" suffix that equals the current counter, so a requested name such as "Doc
        // (1)" does not become "Doc (1) (1)".
        if (fileName.EndsWith(string.Concat(" (", iteration, ")"), StringComparison.OrdinalIgnoreCase))
        {
          fileName = fileName.Replace(string.Concat(" (", iteration, ")"), string.Empty);
        }
        newFilePath = Path.Combine(folderPath, string.Concat(fileName, " (", iteration, ")"));
        iteration++;
      }
      try
      {
        // The chosen path is created as a directory, even when the caller asked for a file name.
        // If creation fails, the path is still returned.
        return Directory.CreateDirectory(newFilePath).FullName;
      }
      catch
      {
        return newFilePath;
      }
    }

    /// <summary>
    /// Returns Bytes/KB/MB/GB for a given file
    /// </summary>
    /// <param name="filePath">Path of the file</param>
    /// <returns>String containing human-readable filesize</returns>
    internal static string FormatFileSize(object filePath)
    {
      if (File.Exists((string)filePath))
      {
     return FormatFileSize(new FileInfo((string)filePath).Length);
      }
      return "0 " + Resources.Byte;
    }

    /// <summary>
    /// Sums up the sizes of all existing files in a list
    /// </summary>
    /// <param name="filePaths">Paths of the files</param>
    /// <returns>Total number of bytes</returns>
    internal static double GetTotalFileSize(IEnumerable<string> filePaths)
    {
      // A double is used so the total feeds FormatFileSize directly. Missing files add nothing.
      double size = 0d;
      foreach (string filePath in filePaths)
      {
        if (File.Exists(filePath))
        {
          size += new FileInfo(filePath).Length;
        }
      }
      return size;
    }

    /// <summary>
    /// Returns Bytes/KB/MB/GB for a given size
    /// </summary>
    /// <param name="size">Number of bytes</param>
    /// <returns>String containing human-readable filesize</returns>
    internal static string FormatFileSize(double size)
    {
      string attribution = Resources.Byte;
      if (size > 1024)
      {
        size = size / 1024;
        attribution = Resources.Kilobyte;
      }
      if (size > 1024)
      {
        size = size / 1024;
        attribution = Resources.Megabyte;
      }
      if (size > 1024)
      {
        size = size / 1024;
        attribution = Resources.Gigabyte;
      }
      if (size > 1024)
      {
        size = size / 1024;
        attribution = Resources.Terabyte;
      }

      // Fewer decimals are shown as the number grows: 2.345 gives "2.35", 23.45 gives "23.4",
      // 234.5 gives "234". Each unit applies only above 1024, so exactly 1024 stays in the lower
      // unit.
      return string.Format(LocalizationManager.CurrentUICulture, "{0} {1}", Math.Round(size, size < 10 ? 2 : size < 100 ? 1 : 0), attribution);
    }

    /// <summary>
    /// Finds all files in a given folder (and optionally all its subfolders) and hands them over as a <code>IEnumerable{string}</code> array
    /// </summary>
    /// <param name="path">Folderpath to be searched</param>
    /// <param name="searchFilter">File name pattern, e.g. <code>*.txt</code></param>
    /// <param name="recursiveSearch">AllDirectories if subdirectories should be searched recursively</param>
    /// <returns>IEnumerable{string} array</returns>
    internal static IEnumerable<string> Files(string path, string searchFilter, SearchOption recursiveSearch = SearchOption.TopDirectoryOnly)
    {
      try
      {
        // Enumeration is lazy, so only errors raised at this call are caught here; errors during
        // iteration reach the caller.
        return Directory.EnumerateFiles(path, searchFilter, recursiveSearch);
      }
      catch
      {
        return new List<string>();
      }
    }

    /// <summary>
    /// Finds all folders in a given folder (and optionally all its subfolders) and hands them over as a <code>IEnumerable{string}</code> array
    /// </summary>
    /// <param name="path">Folderpath to be searched</param>
    /// <param name="searchFilter">Folder name pattern, e.g. <code>Min*</code></param>
    /// <param name="recursiveSearch">AllDirectories if subdirectories should be searched recursively</param>
    /// <returns>IEnumerable{string} array</returns>
    internal static IEnumerable<string> Directories(string path, string searchFilter, SearchOption recursiveSearch = SearchOption.TopDirectoryOnly)
    {
      try
      {
        return Directory.EnumerateDirectories(path, searchFilter, recursiveSearch);
      }
      catch
      {
        return new List<string>();
      }
    }

    /// <summary>
    /// Deletes file
    /// </summary>
    /// <param name="filePath">File to be deleted</param>
    internal static void DeleteFile(string filePath)
    {
      try
      {
        System.IO.File.Delete(filePath);
      }
      catch
      {
      }
    }

    /// <summary>
    /// Deletes file if it is older than a dateTime
    /// </summary>
    /// <param name="filePath">File to be deleted</param>
    /// <param name="oldDateTime">DateTime to be exceeded for deletion</param>
    /// <param name="relativeOffset">TimeSpan by which the last write time has to be exceeded before deletion</param>
    internal static void DeleteFile(string filePath, DateTime oldDateTime, TimeSpan relativeOffset)
    {
      try
      {
        DateTime dt = File.GetLastWriteTime(filePath);
        // Deletes only when the file was last written more than relativeOffset before oldDateTime.
        if ((oldDateTime - dt) > relativeOffset)
        {
          DeleteFile(filePath);
        }
      }
      catch
      {
      }
    }

    /// <summary>
    /// Deletes Folder
    /// </summary>
    /// <param name="filePath">Folderpath to be deleted</param>
    /// <param name="forceDeletion">If true, removes the folder and any files therein.</param>
    internal static void DeleteFolder(string filePath, bool forceDeletion = false)
    {
      try
      {
        Directory.Delete(filePath, forceDeletion);
      }
      catch
      {
      }
    }

    /// <summary>
    /// Deletes all files in a folder and its subfolders, then removes the empty directories
    /// </summary>
    /// <param name="path">Folderpath to be cleared</param>
    internal static void DeleteFolderContents(string path)
    {
      if (string.IsNullOrWhiteSpace(path))
      {
        return;
      }
      foreach (var file in Files(path, "*.*", SearchOption.AllDirectories))
      {
        DeleteFile(file);
      }
      DeleteEmptyDirectories(path);
    }

    /// <summary>
    /// deletes directory if no files exists
    /// </summary>
    internal static void DeleteEmptyDirectories(string path)
    {
      if (string.IsNullOrWhiteSpace(path))
      {
        return;
      }
      try
      {
        // Children are cleared first, so a parent that holds only empty folders becomes empty and
        // is removed in the same pass.
        foreach (var directory in Directory.EnumerateDirectories(path))
        {
          DeleteEmptyDirectories(directory);
        }
        if (!Directory.EnumerateFileSystemEntries(path).Any())
        {
          DeleteFolder(path);
        }
      }
      catch
      { }
    }

    internal static char[] InvalidChars
    {
      get
      {
        if (invalidChars == null)
        {
          // The extra slot holds '#', which is also stripped from file names. The array is built
          // once and shared.
          invalidChars = new char[(Path.GetInvalidPathChars().Length + Path.GetInvalidFileNameChars().Length + 1)];
          int k = 0;
          foreach (char s in Path.GetInvalidPathChars())
          {
            invalidChars[k] = s;
            k++;
          }
          foreach (char t in Path.GetInvalidFileNameChars())
          {
            invalidChars[k] = t;
            k++;
          }
          invalidChars[k] = '#';
        }
        return invalidChars;
      }
    }

    /// <summary>
    /// Removes invalid chars from a String, eventually to be used as a filename
    /// </summary>
    /// <param name="subject">String to be "cleaned"</param>
    /// <returns>Input string, stripped of all problematic characters</returns>
    internal static string CleanupFileName(string subject)
    {
      int index;
      // Removes one character per pass until none remain; an empty input returns unchanged.
      while ((index = subject.IndexOfAny(InvalidChars)) != -1)
      {
        subject = subject.Remove(index, 1);
      }
      return subject;
    }

    /// <summary>
    /// Sets the creation date if it is missing and updates the last write time of a file
    /// </summary>
    internal static void NormalizeCreationDateTime(string filePath)
    {
      try
      {
        // DateTime.MinValue is taken to mean the creation time is not set.
        if (File.GetCreationTime(filePath) == DateTime.MinValue)
        {
          File.SetCreationTime(filePath, DateTime.Now);
        }
        File.SetLastWriteTime(filePath, DateTime.Now);
      }
      catch (Exception)
      {
      }
    }

    /// <summary>
    /// Sets the creation date if it is missing and updates the last access time of a file
    /// </summary>
    internal static void NormalizeLastAccessDateTime(string filePath)
    {
      try
      {
        if (File.GetCreationTime(filePath) == DateTime.MinValue)
        {
          File.SetCreationTime(filePath, DateTime.Now);
        }
        File.SetLastAccessTime(filePath, DateTime.Now);
      }
      catch (Exception)
      {
      }
    }

    internal static void ForceSetCreationDateTime(string filePath, DateTime dateTime)
    {
      try
      {
        File.SetCreationTime(filePath, dateTime);
      }
      catch (Exception)
      {
      }
    }

    internal static void ForceSetAccessDateTime(string filePath, DateTime dateTime)
    {
      try
      {
        // Despite the method name, this sets the last write time.
        File.SetLastWriteTime(filePath, dateTime);
      }
      catch (Exception)
      {
      }
    }

    /// <summary>
    /// Removes the readonly attribute of a file
    /// </summary>
    internal static void ForceSetNormal(string filePath)
    {
      try
      {
        if (File.Exists(filePath))
        {
          var fileInfo = new FileInfo(filePath);
          if (fileInfo.IsReadOnly)
          {
            // Setting Normal clears every other attribute as well, not only read-only.
            File.SetAttributes(filePath, FileAttributes.Normal);
          }
        }
      }
      catch (Exception)
      {
      }
    }

    /// <summary>
    /// Compares the directories and the names of two file paths
    /// </summary>
    /// <param name="filePath">path of file to check</param>
    /// <param name="otherFilePath">path of file to compare</param>
    /// <returns>true if directories and file names are equal</returns>
    internal static bool FilePathEquals(string filePath, string otherFilePath)
    {
      string filePathDirectory = System.IO.Path.GetDirectoryName(filePath);
      string otherFilePathDirectory = System.IO.Path.GetDirectoryName(otherFilePath);
      string fileName = System.IO.Path.GetFileName(filePath);
      string otherFileName = System.IO.Path.GetFileName(otherFilePath);
      // Directory and name are both compared case-insensitively. A root path or a null input has
      // no directory and returns false.
      if (fileName == null || filePathDirectory == null || !filePathDirectory.Equals(otherFilePathDirectory, StringComparison.InvariantCultureIgnoreCase))
      {
        return false;
      }
      return fileName.Equals(otherFileName, StringComparison.InvariantCultureIgnoreCase);
    }

    /// <summary>
    /// Returns the shell's type description of a file, e.g. "Text Document"
    /// </summary>
    /// <param name="filePath">path of the file</param>
    /// <returns>type description, or null if it could not be determined</returns>
    internal static string GetFileTypeName(string filePath)
    {
      qc.NativeMethods.SHFILEINFO fileInfo;
      // Returns null when the shell call gives back a zero handle.
      if (IntPtr.Zero != qc.NativeMethods.SHGetFileInfo(filePath, qc.NativeMethods.OpenMode.Normal, out fileInfo, (uint)Marshal.SizeOf(typeof(qc.NativeMethods.SHFILEINFO)), 1040u))
      {
        return fileInfo.TypeName;
      }
      return null;
    }

    /// <summary>
    /// Moves an existing file to a new file.
    /// </summary>
    /// <param name="sourceFileName">The file to move</param>
    /// <param name="destinationFileName">The new path for the file.</param>
    internal static bool Move(string sourceFileName, string destinationFileName)
    {
      try
      {
        File.Move(sourceFileName, destinationFileName);
        return true;
      }
      catch (Exception ex)
      {
        Logger.Log(ex, true);
      }
      return false;
    }

    /// <summary>
    /// A path in the parent folder for a folder that does not exist yet: the prefix, an
    /// underscore and a random name; the folder is created when createFolder is true.
    /// </summary>
    internal static string GetRandomUnusedFolderPath(string parentFolder, string prefix, bool createFolder)
    {
      string path;
      do
      {
        path = Path.Combine(parentFolder, prefix + "_" + Path.GetFileNameWithoutExtension(Path.GetRandomFileName()));
      }
      while (Directory.Exists(path) || File.Exists(path));
      if (createFolder)
      {
        Directory.CreateDirectory(path);
      }
      return path;
    }

    /// <summary>
    /// Copies an existing file to a new file.
    /// </summary>
    /// <param name="sourceFileName">The file to copy</param>
    /// <param name="destinationFileName">The destination for the file.</param>
    /// <param name="overWrite">If overwrite is set to ‘false’ and the file already exists in the TargetPath, the copy is skipped.</param>
    internal static bool Copy(string sourceFileName, string destinationFileName, bool overWrite = false)
    {
      try
      {
        if (!overWrite && File.Exists(destinationFileName))
        {
          // An existing destination counts as success without being compared to the source.
          return true;
        }
        File.Copy(sourceFileName, destinationFileName, overWrite);
        return true;
      }
      catch (Exception ex)
      {
        Logger.Log(ex, true);
      }
      return false;
    }

    /// <summary>
    /// Returns the part of a path following the last directory or drive separator
    /// </summary>
    /// <param name="path">path to be split</param>
    /// <returns>file name part of the path</returns>
    internal static string ExtractFileName(string path)
    {
      if (path == null)
      {
        return path;
      }
      int length = path.Length;
      int index = length;
      while (--index >= 0)
      {
        char c = path[index];
        // ':' also ends the search, so "C:file.txt" yields "file.txt". A path ending in a
        // separator yields an empty string.
        if (c == '\\' || c == '/' || c == ':')
        {
          return path.Substring(index + 1, length - index - 1);
        }
      }
      return path;
    }

    /// <summary>
    /// Checks whether a path points to an existing, accessible file, optionally with a given extension
    /// </summary>
    /// <param name="filePath">Path of the file, made absolute if it is relative</param>
    /// <param name="baseFolder">Folder a relative path is based on</param>
    /// <param name="extension">Required extension, e.g. <code>.txt</code></param>
    /// <returns>true if the file is valid</returns>
    internal static bool ValidateFilePath(ref string filePath, string baseFolder = "", string extension = "")
    {
      if (string.IsNullOrWhiteSpace(filePath))
      {
        return false;
      }
      if (filePath.IndexOfAny(Path.GetInvalidPathChars()) == -1)
      {
        try
        {
          if (!Path.IsPathRooted(filePath))
          {
            if (string.IsNullOrEmpty(baseFolder))
            {
              // With no base folder, a relative path is resolved against the current working
              // directory.
              filePath = Path.GetFullPath(filePath);
            }
            else
            {
              filePath = Path.Combine(baseFolder, filePath);
            }
          }
          FileInfo fileInfo = new FileInfo(filePath);
          // throws if the file does not exist
          long fileLength = fileInfo.Length;
          if (!string.IsNullOrEmpty(extension))
          {
            if (Path.GetExtension(filePath).Equals(extension, StringComparison.InvariantCultureIgnoreCase))
            {
              // The path is trimmed only on success with an extension check; on every other path
              // it is returned as resolved.
              filePath = filePath.Trim();
              return true;
            }
            return false;
          }
          return true;
        }
        catch (Exception)
        {
          return false;
        }
      }
      return false;
    }

    /// <summary>
    /// Copies a file into a folder of the temporary location under a new internal name and finds a display name not yet used in the family
    /// </summary>
    /// <param name="fileName">Fully qualified name of original file</param>
    /// <param name="tempFileLocation">Path to contain the copy</param>
    /// <param name="folderName">Relative folder within the temporary location</param>
    /// <param name="displayName">Display name of the file at its new location</param>
    /// <param name="family">Telvozo.MyFamilyTree.DataCollection</param>
    /// <param name="throwOnFail">true if exceptions should be re-thrown, otherwise false</param>
    /// <returns>Relative path of the copy</returns>
    internal static string Copy(object fileName, object tempFileLocation, object folderName, out string displayName, object family, bool throwOnFail = false)
    {
      FileInfo fi = new FileInfo((string)fileName);
      string internalFileName = GuidEncoder.Encode(Guid.NewGuid()) + Path.GetExtension(fi.Name);
      // Rename creates the folder and returns a free name based on folderName, so the copy may
      // land in "Photos (1)" while relativeFilePath still names "Photos". Both paths agree only
      // when folderName was still free.
      string newFilePath = Path.Combine(Rename((string)tempFileLocation, (string)folderName), internalFileName);
      string relativeFilePath = Path.Combine((string)folderName, internalFileName);

      string displayBaseName = fi.Name;
      string baseName = Path.GetFileNameWithoutExtension(displayBaseName);
      string extension = Path.GetExtension(displayBaseName);

      string cachedDisplayName = Path.GetFileName(displayBaseName);
      displayName = Path.GetFileName(displayBaseName);

      try
      {
        int iteration = 1;
        var collection = (DataCollection)family;
        Photo coverPhoto = collection.FamilyProperties.FamilyCrest;
        string coverPhotoName = coverPhoto != null ? coverPhoto.FileName : null;

        // A name is taken if any packaged file uses it or the family crest uses it. For example,
        // with "Photo.jpg" and "Photo (1).jpg" taken, the copy is shown as "Photo (2).jpg".
        while (collection.PackagedFileCollection.Any((f) => f.FileName == cachedDisplayName) || coverPhotoName == cachedDisplayName)
        {
          displayName = string.Format(CultureInfo.InvariantCulture, "{0} ({1}){2}", baseName, iteration, extension);
          cachedDisplayName = displayName;
          iteration++;
        }

        fi.CopyTo(newFilePath, true);
        System.IO.File.SetAttributes(newFilePath, System.IO.FileAttributes.Normal);
      }
      catch
      {
        if (throwOnFail)
        {
          throw;
        }
      }
      // The relative path is returned even when copying failed and throwOnFail is false, so the
      // caller cannot tell from it alone whether the file exists.
      return relativeFilePath;
    }

    /// <summary>
    /// Merges a set of files into the current files, copying them into the resources folder where necessary
    /// </summary>
    /// <param name="tempFilePath">Temporary folder containing the files to be merged.</param>
    /// <param name="mergeFiles">List of files to be merged</param>
    /// <param name="currentFiles">Current list of files in family ecosystem</param>
    /// <param name="throwOnFail">true if exceptions should be re-thrown, otherwise false</param>
    internal static void Merge(object tempFilePath, ObservableCollectionBase<PackagedFile> mergeFiles, ObservableCollectionBase<PackagedFile> currentFiles, bool throwOnFail = false)
    {
      // Ensures the Resources folder exists before any copy into it.
      Directory.CreateDirectory(FoldersManager.ResourcesDirectory);
      // The list is built once, so a name given to one merge file is taken for the later ones.
      List<string> theNames = currentFiles.Select(f => f.FileName).ToList();
      foreach (var mergeFile in mergeFiles)
      {
        string displayName = Path.GetFileName(mergeFile.FileName);

        bool createNewOriginalFile = false;
        bool createNewRelativeFile = false;

        try
        {
          PackagedFile oldFileByName = currentFiles.FirstOrDefault(f => f.FileName == displayName);
          FileInfo newFile = new FileInfo(CombineWithinFolder(tempFilePath as string, mergeFile.RelativePath));
          FileInfo newOriginalFile = new FileInfo(CombineWithinFolder(tempFilePath as string, mergeFile.OriginalFileName));

          // A file counts as already present only when its bytes equal the existing file's
          // original; then the existing name and original are reused and nothing is copied.
          bool newFileRelative = oldFileByName != null && FileEquals(newOriginalFile, new FileInfo(oldFileByName.OriginalFullyQualifiedPath));
          bool oldIsOriginal = oldFileByName != null && StringExtensions.EqualsOrBothEmpty(oldFileByName.FullyQualifiedPath, oldFileByName.OriginalFullyQualifiedPath, false);

          if (newFileRelative == false)
          {
            // create a new filename if the file differs from the existing one
            string fileNameBase = Path.GetFileNameWithoutExtension(displayName);
            string fileNameSuffix = Path.GetExtension(displayName);

            int iteration = 1;
            // Finds the first free "name (n).ext". For example, if "Tree.png" and "Tree (1).png"
            // are taken, it yields "Tree (2).png".
            while (theNames.Any(c => c == displayName))
            {
              displayName = string.Format(CultureInfo.InvariantCulture, "{0} ({1}){2}", fileNameBase, iteration, fileNameSuffix);
              iteration++;
            }
            theNames.Add(displayName);

            mergeFile.FileName = displayName;
            createNewOriginalFile = true;

            createNewRelativeFile = true;
          }

          // A single & evaluates both sides. That is harmless here because newFileRelative is
          // already false whenever oldFileByName is null.
          if (oldFileByName != null & newFileRelative)
          {
            mergeFile.OriginalFileName = oldFileByName.OriginalFileName;
          }
          else
          {
            // When the existing entry's working copy differs from its original and equals the
            // incoming original, that working copy is reused as the original rather than copied
            // again.
            if (oldFileByName != null && !oldIsOriginal && FileEquals(newOriginalFile, new FileInfo(oldFileByName.FullyQualifiedPath)))
            {
              mergeFile.OriginalFileName = oldFileByName.RelativePath;
            }
            else
            {
              createNewOriginalFile = true;
            }
          }

          if (createNewOriginalFile)
          {
            // copy the original file into the resources folder under a new name
            string resourcesFolder = Path.Combine(FoldersManager.ApplicationDirectory, "Resources");
            string newOriginalName = GuidEncoder.Encode(Guid.NewGuid()) + Path.GetExtension(mergeFile.OriginalFullyQualifiedPath);
            string newOriginalFilePath = Path.Combine(resourcesFolder, newOriginalName);
            // When the source file is missing, nothing is copied, yet the entry still points at
            // the new Resources name.
            if (newOriginalFile.Exists)
            {
              newOriginalFile.CopyTo(newOriginalFilePath, true);
              File.SetAttributes(newOriginalFilePath, FileAttributes.Normal);
            }

            mergeFile.OriginalFileName = Path.Combine("Resources", newOriginalName);
          }

          // Only photos keep a working copy apart from their original; any other file uses its
          // original as its relative path.
          Photo coercedMergeFile = mergeFile as Photo;
          if (coercedMergeFile == null)
          {
            mergeFile.RelativePath = mergeFile.OriginalFileName;
          }
          else
          {
            // Reuses the existing working copy, or the existing original, when its bytes match,
            // before falling back to a fresh copy in Resources.
            if (oldFileByName != null && FileEquals(newFile, new FileInfo(oldFileByName.FullyQualifiedPath)))
            {
              coercedMergeFile.RelativePath = oldFileByName.RelativePath;
            }
            else if (oldFileByName != null && !oldIsOriginal && FileEquals(newFile, new FileInfo(oldFileByName.OriginalFullyQualifiedPath)))
            {
              coercedMergeFile.RelativePath = oldFileByName.OriginalFileName;
            }
            else
            {
              createNewRelativeFile = true;
            }

            if (createNewRelativeFile)
            {
              string resourcesFolder = Path.Combine(FoldersManager.ApplicationDirectory, "Resources");
              string newRelativeName = GuidEncoder.Encode(Guid.NewGuid()) + Path.GetExtension(coercedMergeFile.FullyQualifiedPath);
              string newRelativeFilePath = Path.Combine(resourcesFolder, newRelativeName);
              if (newFile.Exists)
              {
                newFile.CopyTo(newRelativeFilePath, true);
                File.SetAttributes(newRelativeFilePath, FileAttributes.Normal);
              }

              coercedMergeFile.RelativePath = Path.Combine("Resources", newRelativeName);
            }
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
    /// Combines a folder and a name, and creates the resulting folder when asked
    /// </summary>
    internal static string Combine(string folderPath, string name, bool createFolder)
    {
      string path = Path.Combine(folderPath, name);
      if (createFolder)
      {
        Directory.CreateDirectory(path);
      }
      return path;
    }

    /// <summary>
    /// Combines a folder and a relative path and ensures the result lies within that folder
    /// </summary>
    private static string CombineWithinFolder(string folderPath, string relativePath)
    {
      // Both sides are made absolute, and the folder gets a trailing separator so that "C:\A" does
      // not accept "C:\AB\x". A relativePath that climbs out with ".." or is rooted elsewhere
      // throws.
      string combinedPath = Path.Combine(folderPath, relativePath);
      // An empty folder is resolved against the current working directory.
      string basePath = Path.GetFullPath(string.IsNullOrEmpty(folderPath) ? "." : folderPath);
      string fullPath = Path.GetFullPath(combinedPath);
      string prefix = basePath.EndsWith(Path.DirectorySeparatorChar.ToString(), StringComparison.Ordinal) ? basePath : basePath + Path.DirectorySeparatorChar;
      if (!fullPath.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
      {
        throw new UnauthorizedAccessException();
      }
      return fullPath;
    }

    /// <summary>
    /// Test if two files are identical
    /// </summary>
    private static bool FileEquals(FileInfo file, FileInfo otherFile)
    {
      // A missing file never equals anything, not even another missing file. A length mismatch
      // returns early before the files are opened.
      if (!file.Exists || !otherFile.Exists || file.Length != otherFile.Length)
      {
        return false;
      }

      // The file is read in 8-byte blocks. For example, 20 bytes gives Ceiling(2.5) = 3 blocks.
      int iterations = (int)Math.Ceiling(file.Length / 8d);

      using (var fileOne = file.OpenRead())
      using (var fileTwo = otherFile.OpenRead())
      {
        var one = new byte[8];
        var two = new byte[8];

        for (int i = 0; i < iterations; i++)
        {
          // Each Read is assumed to fill all 8 bytes. In the last short block, the stale tail
          // bytes are the same in both buffers only if both reads return equal counts.
          fileOne.Read(one, 0, 8);
          fileTwo.Read(two, 0, 8);

          if (BitConverter.ToInt64(one, 0) != BitConverter.ToInt64(two, 0))
          {
            return false;
          }
        }
      }
      return true;
    }
  }
}
