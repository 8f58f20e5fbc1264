// Stand-in for OpenMcdf 2's CFStorage: a storage of a compound file, handed on to the served
// OpenMcdf 3's Storage.
namespace OpenMcdf {
	public class CFStorage {
		private readonly Storage storage;

		internal CFStorage(Storage storage) {
			this.storage = storage;
		}

		// A missing stream or storage throws CFItemNotFound, as OpenMcdf 2 did.
		public CFStream GetStream(string streamName) {
			if(!storage.TryOpenStream(streamName, out CfbStream stream))
				throw new CFItemNotFound(streamName);
			return new CFStream(stream);
		}

		public CFStorage GetStorage(string storageName) {
			if(!storage.TryOpenStorage(storageName, out Storage child))
				throw new CFItemNotFound(storageName);
			return new CFStorage(child);
		}
	}
}
