// Stand-in for OpenMcdf 2's CFStorage: a storage of a compound file, handed on to the served
// OpenMcdf 3's Storage.
namespace OpenMcdf {
	public class CFStorage {
		private readonly Storage storage;

		internal CFStorage(Storage storage) {
			this.storage = storage;
		}

		public CFStream GetStream(string streamName) {
			return new CFStream(storage.OpenStream(streamName));
		}

		public CFStorage GetStorage(string storageName) {
			return new CFStorage(storage.OpenStorage(storageName));
		}
	}
}
