/*
 * Checks whether files exist locally in full and fetches their contents, blocking on each
 * StorageFile call. IsFileAvailable and IsFileLocallyIncomplete return false for a blank path, a
 * missing file or any exception. DownloadFile uses both as gates, reads the whole file and
 * discards the bytes. It then reports success only if the LocallyIncomplete attribute is gone
 * afterwards. LocalCacheFolder ignores its argument and returns the app's local cache path.
 */
using System;
using System.IO;
using Windows.Storage;
using Windows.Storage.Streams;

namespace UwpHelper {
	public static class OneDriveFile {
		static public string LocalCacheFolder(string fileName) {
			return ApplicationData.Current.LocalCacheFolder.Path;
		}

		static public bool IsFileAvailable(string fileName) {
			if(string.IsNullOrWhiteSpace(fileName) || !File.Exists(fileName)) {
				return false;
			}
			try {
				using(var task = StorageFile.GetFileFromPathAsync(fileName).AsTask()) {
					task.Wait();
					return task.Result.IsAvailable;
				}
			} catch {
				return false;
			}
		}
		static public bool IsFileLocallyIncomplete(string fileName) {
			if(string.IsNullOrWhiteSpace(fileName) || !File.Exists(fileName)) {
				return false;
			}
			try {
				using(var task = StorageFile.GetFileFromPathAsync(fileName).AsTask()) {
					task.Wait();
					return task.Result.Attributes.HasFlag(Windows.Storage.FileAttributes.LocallyIncomplete);
				}
			} catch {
				return false;
			}
		}
		static public bool DownloadFile(string fileName) {
			if(string.IsNullOrWhiteSpace(fileName) || !File.Exists(fileName)) {
				return false;
			}
			// A file that is already complete counts as downloaded without being read.
			if(!IsFileLocallyIncomplete(fileName)) {
				return true;
			}
			if(!IsFileAvailable(fileName)) {
				return false;
			}
			try {
				using(var taskFile = StorageFile.GetFileFromPathAsync(fileName).AsTask()) {
					taskFile.Wait();
					var taskFileStream = (taskFile.Result.OpenAsync(FileAccessMode.Read).AsTask());
					taskFileStream.Wait();
					using(var streamFile = taskFileStream.Result.AsStream()) {
						var buffer = new byte[1024 * 32];
						// The bytes are discarded, and reading is done only for its effect on the
						// file's local state.
						while(streamFile.Read(buffer, 0, buffer.Length) > 0) {
						}
						buffer = null;
					}
				}
			} catch { }

			// Read errors are swallowed above, so the result depends only on this recheck.
			return !IsFileLocallyIncomplete(fileName);
		}
	}
}
