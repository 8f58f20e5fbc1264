namespace SmartFile
{

	#region References
	using System;
	using System.IO;
    using Windows.Storage;
    using Windows.Storage.Streams;
	#endregion

	/// <summary>
	/// SmartFile
	/// </summary>
	public static class SmartFile
	{

        /// <summary>
        /// Determines if the specified file is available locally.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <returns>A <see cref="bool"/> indicating if the file is available locally.</returns>
        public static bool IsFileAvailable(string fileName)
        {
            // Empty, blank or missing paths return false without calling into Windows.Storage.
            if (string.IsNullOrWhiteSpace(fileName) || !File.Exists(fileName))
            {
                return false;
            }

            try
            {
                using (var resultTask = StorageFile.GetFileFromPathAsync(fileName).AsTask())
                {
                    // Blocking wait turns the asynchronous lookup into a synchronous answer for
                    // callers.
                    resultTask.Wait();
                    return resultTask.Result.IsAvailable;
                }
            }
            catch
            {
                // Any failure of the lookup, such as access being refused or the path being
                // rejected, is reported as not available.
                return false;
            }
        }

        /// <summary>
        /// Determines if the specified file is marked as locally incomplete.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <returns>A <see cref="bool"/> indicating if the file is marked as locally incomplete.</returns>
        public static bool IsFileLocallyIncomplete(string fileName)
        {
            if (string.IsNullOrWhiteSpace(fileName) || !File.Exists(fileName))
            {
                return false;
            }

            try
            {
                using (var resultTask = StorageFile.GetFileFromPathAsync(fileName).AsTask())
                {
                    resultTask.Wait();
                    // True only when the LocallyIncomplete bit is set; any other attributes are
                    // ignored.
                    return ((resultTask.Result.Attributes & Windows.Storage.FileAttributes.LocallyIncomplete) == Windows.Storage.FileAttributes.LocallyIncomplete);
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Downloads the specified file.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <returns>A <see cref="bool" /> indicating if it's possible to access the file.</returns>
        public static bool DownloadFile(string fileName)
        {
            if (string.IsNullOrWhiteSpace(fileName) || !File.Exists(fileName))
            {
                return false; //File does not exist.
            }
            else if (!IsFileLocallyIncomplete(fileName))
            {
                return true; //File exists and is local.
            }
            else if (!IsFileAvailable(fileName))
            {
                return false; //File does not exist locally.
            }
            else
            {
                Open(fileName, FileAccess.Read); //Open and load remote file locally
                // Reading the whole file is what pulls the remote contents down, so the flag is
                // checked again afterwards; the result is true only if the read left no part
                // missing.
                return !IsFileLocallyIncomplete(fileName);
            }
        }

        private static void Open(string fileName, FileAccess fileAccess)
        {
            FileAccessMode fileAccessMode = FileAccessMode.Read;
            // Any other value keeps the Read default set above.
            switch (fileAccess)
            {
                case FileAccess.Read:
                    fileAccessMode = FileAccessMode.Read;
                    break;
                case FileAccess.Write:
                case FileAccess.ReadWrite:
                    fileAccessMode = FileAccessMode.ReadWrite;
                    break;
            }

            // The returned value is not used, and any failure is swallowed inside, so success can
            // be judged only by checking the flag again.
            OpenAsync(fileName, fileAccessMode);
        }

        private static void OpenAsync(string fileName, FileAccessMode fileAccessMode)
        {
            try
            {
                using (var resultTask = StorageFile.GetFileFromPathAsync(fileName).AsTask())
                {
                    resultTask.Wait();

                    var resultTask2 = resultTask.Result.OpenAsync(fileAccessMode).AsTask();
                    resultTask2.Wait();
                    // Read file content.
                    using (Stream fileStream = resultTask2.Result.AsStream())
                    {
                        Byte[] bytes = new Byte[32768];
                        // The bytes are thrown away; only reading every block to the end of the
                        // stream matters. The loop stops when Read returns 0.
                        while (fileStream.Read(bytes, 0, 32768) > 0)
                        {
                            // Discard data.
                        }
                        bytes = null;
                    }
                }
            }
            catch
            { }
        } 
    }
}
