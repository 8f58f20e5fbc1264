// Stand-in for Windows.Storage (Windows Runtime): StorageFile over the local file system (lookup by
// full path, attributes, availability, opening as a stream) and ApplicationData's local cache
// folder under the user's local application data.
using System;
using System.IO;
using System.Reflection;
using Windows.Foundation;
using Windows.Storage.Streams;

namespace Windows.Storage {
	[Flags]
	public enum FileAttributes : uint {
		Normal = 0,
		ReadOnly = 1,
		Directory = 16,
		Archive = 32,
		Temporary = 256,
		LocallyIncomplete = 512
	}

	public enum FileAccessMode {
		Read = 0,
		ReadWrite = 1
	}

	public sealed class StorageFile {
		// FILE_ATTRIBUTE_RECALL_ON_OPEN and FILE_ATTRIBUTE_RECALL_ON_DATA_ACCESS: the contents of a
		// cloud placeholder are not on disk yet.
		private const System.IO.FileAttributes RecallOnOpen = (System.IO.FileAttributes)0x40000;
		private const System.IO.FileAttributes RecallOnDataAccess = (System.IO.FileAttributes)0x400000;

		private StorageFile(string path) {
			Path = path;
		}

		public string Path { get; private set; }

		public string Name {
			get { return System.IO.Path.GetFileName(Path); }
		}

		// A local file is available while it is there to open.
		public bool IsAvailable {
			get { return File.Exists(Path); }
		}

		public FileAttributes Attributes {
			get {
				var attributes = File.GetAttributes(Path);
				var result = (FileAttributes)((uint)attributes & (uint)(FileAttributes.ReadOnly | FileAttributes.Directory | FileAttributes.Archive | FileAttributes.Temporary));
				if((attributes & (System.IO.FileAttributes.Offline | RecallOnOpen | RecallOnDataAccess)) != 0) {
					result |= FileAttributes.LocallyIncomplete;
				}
				return result;
			}
		}

		// As the real API: the path must be full, and a missing file fails the operation.
		public static IAsyncOperation<StorageFile> GetFileFromPathAsync(string path) {
			return AsyncOperation<StorageFile>.Run(() => {
				if(string.IsNullOrEmpty(path) || !System.IO.Path.IsPathRooted(path)) {
					throw new ArgumentException("The path is not a full path.", nameof(path));
				}
				if(!File.Exists(path)) {
					throw new FileNotFoundException("The file was not found.", path);
				}
				return new StorageFile(path);
			});
		}

		public IAsyncOperation<IRandomAccessStream> OpenAsync(FileAccessMode accessMode) {
			return AsyncOperation<IRandomAccessStream>.Run(() => (IRandomAccessStream)Open(accessMode));
		}

		public IAsyncOperation<IRandomAccessStreamWithContentType> OpenReadAsync() {
			return AsyncOperation<IRandomAccessStreamWithContentType>.Run(() => (IRandomAccessStreamWithContentType)Open(FileAccessMode.Read));
		}

		private FileRandomAccessStream Open(FileAccessMode accessMode) {
			var stream = accessMode == FileAccessMode.ReadWrite
				? new FileStream(Path, FileMode.Open, FileAccess.ReadWrite, FileShare.Read)
				: new FileStream(Path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
			return new FileRandomAccessStream(stream);
		}
	}

	public sealed class StorageFolder {
		internal StorageFolder(string path) {
			Path = path;
		}

		public string Path { get; private set; }
	}

	public sealed class ApplicationData {
		private static readonly ApplicationData current = new ApplicationData();

		private ApplicationData() {
		}

		public static ApplicationData Current {
			get { return current; }
		}

		// The program's own folder under local application data, with LocalCache inside it, made
		// when first asked for.
		public StorageFolder LocalCacheFolder {
			get {
				var assembly = Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly();
				var path = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), assembly.GetName().Name, "LocalCache");
				Directory.CreateDirectory(path);
				return new StorageFolder(path);
			}
		}
	}
}
