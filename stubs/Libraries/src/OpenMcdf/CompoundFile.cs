// Stand-in for OpenMcdf 2's CompoundFile, which the program calls: it hands on to the served
// OpenMcdf 3 (RootStorage), opening the file for reading as version 2 did by default.
using System;

namespace OpenMcdf {
	public class CompoundFile : IDisposable {
		private readonly global::OpenMcdf.RootStorage root;

		public CompoundFile(string fileName) {
			root = global::OpenMcdf.RootStorage.OpenRead(fileName);
			RootStorage = new CFStorage(root);
		}

		public CFStorage RootStorage { get; private set; }

		public void Close() {
			root.Dispose();
		}

		public void Dispose() {
			Close();
		}
	}
}
