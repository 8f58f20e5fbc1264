// Stand-in for WPFMapControl's SearchProvider (a geocoding web service). There is no service
// here: it keeps the search settings the program gives it and finds no places.
namespace WPFMapControl {
	public class SearchProvider {
		public static string SearchKey { get; set; }
		public static string SearchCountry { get; set; }
		public static int SearchSize { get; set; }

		public SearchResult[] Search(string text) {
			return new SearchResult[0];
		}
	}
}
