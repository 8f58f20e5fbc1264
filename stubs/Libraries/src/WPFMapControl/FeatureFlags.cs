// Stand-in for WPFMapControl's FeatureFlags (where the map control keeps its map data and its
// cache). There is no map data here: it only keeps the folders the program gives it.
namespace WPFMapControl {
	public static class FeatureFlags {
		public static string CacheRoot { get; private set; }
		public static string CacheDirectory { get; private set; }

		public static void SetCacheRoot(string cacheRoot) {
			CacheRoot = cacheRoot;
		}

		public static void SetCacheDirectory(string cacheDirectory) {
			CacheDirectory = cacheDirectory;
		}
	}
}
