using System;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Windows;
using App.WindowHelpers;
using FileIo;
using Hashing.Sha512;
using Localization3;
using Messaging;
using SingleInstance;

namespace Caching2
{
    /// <summary>
    /// Keeps the currently open database file locked against other writers and
    /// makes sure only one running instance works on a given file at a time.
    /// </summary>
    internal abstract class FileCache
    {
        /// <summary>Read-only, non-shared stream that holds the lock on the open file. Null when nothing is locked.</summary>
        private static FileStream lockStream;

        /// <summary>Single-instance guard registered for the currently open file, or null.</summary>
        private static SingleInstanceGuard<string> guard;

        /// <summary>Path of the locked file. Null until a file has been locked.</summary>
        private static string lockedPath;

        /// <summary>
        /// Release any previous lock, then open the supplied file exclusively. Retries for up to
        /// three seconds if the file is still in use.
        /// </summary>
        internal static void OpenCachedFile(string path)
        {
            if (lockStream != null)
            {
                lockStream.Dispose();
            }
            // Both fields are cleared before the existence check, so a missing path leaves nothing
            // locked.
            lockStream = null;
            lockedPath = null;
            if (!File.Exists(path))
            {
                return;
            }
            FileHelpers.ClearReadOnlyAttribute(path);
            FileHelpers.TouchLastAccessTime(path);
            DateTime started = DateTime.Now;
            while (true)
            {
                try
                {
                    // FileShare.None makes every other open of the file fail while this stream
                    // lives. Read access is enough to hold that lock. A failed open throws, and
                    // the catch below retries.
                    lockStream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.None);
                    lockedPath = path;
                    return;
                }
                catch
                {
                    DateTime ended = DateTime.Now;
                    // Elapsed time counts from before the first attempt. Once it passes three
                    // seconds the method gives up, leaving lockStream and lockedPath null, so no
                    // lock is held.
                    if (ended.Subtract(started).TotalSeconds > 3.0)
                    {
                        return;
                    }
                }
            }
        }

        /// <summary>Release the lock on the open file so it can be opened elsewhere.</summary>
        internal static void CloseCachedFile()
        {
            // File.Exists returns false for a null path, so nothing is done here when no file is
            // locked.
            if (File.Exists(lockedPath))
            {
                FileHelpers.ClearReadOnlyAttribute(lockedPath);
            }
            Stream s = lockStream;
            if (s != null)
            {
                s.Dispose();
            }
            lockStream = null;
            lockedPath = null;
        }

        /// <summary>
        /// Register this instance as the owner of the given file. Returns false when another
        /// instance already owns it; the path is then handed to that instance.
        /// </summary>
        internal static bool TryRegister(string path)
        {
            SingleInstanceGuard<string> candidate = new SingleInstanceGuard<string>();
            candidate.AddMessageHandler(OnMessage);
            // The handler is attached before registering so a message that arrives right after
            // ownership is taken is not lost. If registration fails, the path has been forwarded
            // to the owning instance and the candidate is discarded.
            if (!candidate.RunOrForward(HashPath(path), path))
            {
                candidate.Dispose();
                return false;
            }
            // The previous guard is released only after the new one succeeds, so a failed attempt
            // keeps ownership of the current file.
            if (guard != null)
            {
                guard.RemoveMessageHandler(OnMessage);
                guard.Dispose();
            }
            guard = candidate;
            return true;
        }

        /// <summary>True when no other instance currently owns the given file.</summary>
        internal static bool IsUnregistered(string path)
        {
            // The probe is disposed at once, so it never keeps ownership of the file.
            using (SingleInstanceGuard<string> probe = new SingleInstanceGuard<string>())
            {
                return !probe.RunOrForward(HashPath(path), path);
            }
        }

        /// <summary>Hex SHA-512 of the path, used as the instance key for the file.</summary>
        private static string HashPath(string path)
        {
            using (SHA512 sha = Sha512Provider.Factory.Invoke())
            {
                byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(path ?? string.Empty));
                StringBuilder builder = new StringBuilder();
                for (int i = 0; i < hash.Length; i++)
                {
                    // Bytes are formatted with the invariant culture so the key for a path is the
                    // same under any locale.
                    builder.Append(hash[i].ToString((string)StringTable.cwao(283620), CultureInfo.InvariantCulture));
                }
                return builder.ToString();
            }
        }

        /// <summary>Another instance tried to open our file: bring the main window forward.</summary>
        private static void OnMessage(object sender, MessageEventArgs<string> args)
        {
            // The message may arrive on a non-UI thread, so the window is touched only through the
            // dispatcher. The null checks cover the time while the application is shutting down.
            Application.Current?.Dispatcher?.Invoke(() =>
            {
                Application app = Application.Current;
                if (app != null)
                {
                    WindowExtensions.RestoreIfMinimized(app.MainWindow);
                }
            });
        }

        /// <summary>Stop listening for other instances and release the guard.</summary>
        internal static void ReleaseWatcher()
        {
            if (guard == null)
            {
                return;
            }
            guard.RemoveMessageHandler(OnMessage);
            guard.Dispose();
            guard = null;
        }
    }
}
