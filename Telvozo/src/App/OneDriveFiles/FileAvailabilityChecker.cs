/*
 * Checks whether a file under the folder that SHGetKnownFolderPath resolves for _FolderGUID can be
 * read on this machine, and tries to force its content local by reading it all the way through.
 * ValidateOpenableFile and RecordFileUsage use the same early exits: an older Windows, a missing
 * file, an unresolved folder, or a path outside that folder. Inside the folder, WakeItem uses
 * WinRT StorageFile to test the LocallyIncomplete attribute, reads the file if the attribute is
 * set, then tests it again. ValidateOpenableFile shows a warning when this fails, while
 * RecordFileUsage deletes the file. Every WinRT async call is blocked on with Wait, so all of this
 * runs synchronously on the calling thread.
 */
using Telvozo.MyFamilyTreeLocalization.Properties;
using FileIo;
using MessageBox;
using System;
using System.IO;
using System.Runtime.InteropServices;
using SystemInfo;
using Windows.Storage;
using Windows.Storage.Streams;
using System.Windows;
using System.Threading.Tasks;
namespace App.OneDriveFiles
{
    static class FileAvailabilityChecker
    {
        /// <summary>
        /// Known-folder identifier passed to GrabFolderPath; it is assigned once in the static
        /// constructor and never changed.
        /// </summary>
        static Guid _FolderGUID;

        static FileAvailabilityChecker()
        {
            _FolderGUID = new Guid("a52bba46-e9e1-435f-b3d9-4da0612eb9df");
        }

        /// <summary>
        /// If this is a OneDrive folder, will attempt to wake it up.
        /// </summary>
        /// <param name="FilePath">File to wakeup.</param>
        internal static bool ValidateOpenableFile(String FilePath)
        {
            // On systems older than Windows 10 version 1709 every check below is skipped and the
            // caller proceeds as if the file opens.
            if (!OsInfo.IsWindows10Version1709OrLater())
            {
                return true;
            }

            if (!FileExists(FilePath))
            {
                return false; //Obviously, this doesn't exist.
            }

            String OneDriveClient = GrabFolderPath(_FolderGUID);

            // GrabFolderPath returns an empty string on any failure, so an unresolved folder also
            // counts as openable.
            if (String.IsNullOrWhiteSpace(OneDriveClient))
            {
                return true;
            }

            try
            {
                if (!Path.GetFullPath(FilePath).StartsWith(Path.GetFullPath(OneDriveClient), StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }
            catch
            {
                return true;
            }

            // True means the content is readable locally; false shows the warning and is also
            // returned to the caller.
            bool LastError = WakeItem(FilePath);

            if (!LastError)
            {
                WPFMessageBox.Show(Resources.Dialogs_OneDriveFileUnavailable, Resources.Dialogs_ProblemOpeningFile, MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }

            return LastError;
        }

        /// <summary>
        /// Deletes a file in the OneDrive folder that cannot be made available on this device.
        /// </summary>
        /// <param name="FilePath">File to evaluate.</param>
        internal static void RecordFileUsage(String FilePath)
        {
            if (!OsInfo.IsWindows10Version1709OrLater())
            {
                return;
            }

            if (!FileExists(FilePath))
            {
                return;
            }

            String OneDriveClient = GrabFolderPath(_FolderGUID);

            if (String.IsNullOrWhiteSpace(OneDriveClient))
            {
                return;
            }

            try
            {
                if (!Path.GetFullPath(FilePath).StartsWith(Path.GetFullPath(OneDriveClient), StringComparison.OrdinalIgnoreCase))
                {
                    return;
                }
            }
            catch
            {
                return;
            }

            // A file that StorageFile reports as unavailable goes straight to deletion without any
            // read attempt.
            bool Available = IsLocalFile(FilePath);

            if (Available)
            {
                Available = WakeItem(FilePath);
            }

            if (!Available)
            {
                // Only files that failed the availability check or the wake attempt reach this
                // call.
                FileHelpers.DeleteFileIfNotBlank(FilePath);
            }
        }

        /// <summary>
        /// Determines if a given file exists.
        /// </summary>
        /// <param name="FilePath">The path to that file.</param>
        /// <returns></returns>
        private static Boolean FileExists(String FilePath)
        {
            if (String.IsNullOrWhiteSpace(FilePath))
            {
                return false;
            }

            return File.Exists(FilePath);
        }

        /// <summary>
        /// Evaluates if the file is local to this device.
        /// </summary>
        /// <param name="FilePath">Path to evaluate.</param>
        private static Boolean IsLocalFile(String FilePath)
        {
            if (String.IsNullOrWhiteSpace(FilePath))
            {
                return false;
            }

            if (!File.Exists(FilePath))
            {
                return false;
            }

            try
            {
                // The async lookup is turned into a Task and waited on. Any failure, including an
                // AggregateException from Wait, falls to the outer catch and yields false.
                Task<StorageFile> FileTask = StorageFile.GetFileFromPathAsync(FilePath).AsTask();

                try
                {
                    FileTask.Wait();

                    return FileTask.Result.IsAvailable;
                }
                finally
                {
                    if (FileTask != null)
                    {
                        ((IDisposable)FileTask).Dispose();
                    }
                }

            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Evaluates if the file is online-only.
        /// </summary>
        /// <param name="FilePath">Path to evaluate.</param>
        private static Boolean IsOnlineOnly(String FilePath)
        {
            if (String.IsNullOrWhiteSpace(FilePath))
            {
                return false;
            }

            if (!FileExists(FilePath))
            {
                return false;
            }

            try
            {
                Task<StorageFile> FileTask = StorageFile.GetFileFromPathAsync(FilePath).AsTask();

                try
                {
                    FileTask.Wait();

                    // LocallyIncomplete marks a placeholder whose content is not fully on disk, so
                    // true here means the data must still be fetched.
                    return FileTask.Result.Attributes.HasFlag(Windows.Storage.FileAttributes.LocallyIncomplete);
                }
                finally
                {
                    if (FileTask != null)
                    {
                        ((IDisposable)FileTask).Dispose();
                    }
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Returns the full path to the OneDrive folder.
        /// </summary>
        private static String GrabFolderPath(Guid FolderGUID)
        {
            const UInt32 FOLDERPATHFLAG = 0x00000000;       //NO flags.

            IntPtr PathPointer = IntPtr.Zero;

            String PathToReturn;

            try
            {
                // Flags are zero and the token argument is IntPtr.Zero, so the path is resolved
                // for the current user with default behaviour.
                Int32 FolderPath =
                        qc.NativeMethods.SHGetKnownFolderPath(FolderGUID, FOLDERPATHFLAG, IntPtr.Zero, out PathPointer);

                // A non-negative HRESULT is success. A negative one is turned into an exception,
                // and the catch below converts it to an empty string.
                if (FolderPath >= 0 /*S_OK*/)
                {
                    PathToReturn = Marshal.PtrToStringAuto(PathPointer);

                    return PathToReturn;
                }

                throw Marshal.GetExceptionForHR(FolderPath);


            }
            catch
            {
                PathToReturn = String.Empty;
            }
            finally
            {
                // The buffer returned through PathPointer is freed on both the success and the
                // failure path.
                if (PathPointer != IntPtr.Zero)
                {
                    Marshal.FreeCoTaskMem(PathPointer);
                }
            }

            return PathToReturn;
        }

        /// <summary>
        /// Attempts to wake the file by reading it through, returns true if it is a success.
        /// </summary>
        /// <param name="FilePath">The path to the file.</param>
        private static Boolean WakeItem(String FilePath)
        {
            if (String.IsNullOrWhiteSpace(FilePath))
            {
                return false;
            }

            if (!File.Exists(FilePath))
            {
                return false;
            }

            // A file without the LocallyIncomplete flag needs no read.
            if (!IsOnlineOnly(FilePath))
            {
                return true; //it can be opened by the filesystem.
            }

            // If StorageFile reports the placeholder as unavailable, no read is tried.
            if (!IsLocalFile(FilePath))
            {
                return false;
            }

            try
            {
                Task<StorageFile> FileTask = StorageFile.GetFileFromPathAsync(FilePath).AsTask();

                try
                {
                    FileTask.Wait();

                    Task<IRandomAccessStream> StreamTask = FileTask.Result.OpenAsync(FileAccessMode.Read).AsTask();

                    StreamTask.Wait();

                    Stream ReadStream = StreamTask.Result.AsStream();

                    try
                    {
                        byte[] ReadBuffer = new byte[32768];

                        // Reading to the end in 32 KB chunks makes the system fetch the content.
                        // The bytes themselves are discarded.
                        while (ReadStream.Read(ReadBuffer, 0, 32768) > 0)
                        {
                        }
                    }
                    finally
                    {
                        if (ReadStream != null)
                        {
                            ((IDisposable)ReadStream).Dispose();
                        }
                    }
                }
                finally
                {
                    if (FileTask != null)
                    {
                        ((IDisposable)FileTask).Dispose();
                    }
                }
            }
            catch
            {
            }

            // The flag is tested again, so the call succeeds only if the read actually left the
            // file fully local.
            return !IsOnlineOnly(FilePath);
        }
    }
}
