// Stand-in for WPFMapControl's TileGenerator (the map tile renderer). There is no renderer here:
// it only keeps the folder the program gives it for cached tiles.
namespace WPFMapControl {
	public static class TileGenerator {
		public static string MapTilesCacheFolder { get; set; }
	}
}
