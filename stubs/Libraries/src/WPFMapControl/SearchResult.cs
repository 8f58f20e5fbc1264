// Stand-in for WPFMapControl's SearchResult: one geocoding answer as the program caches it, with
// the time it was found.
using System;

namespace WPFMapControl {
	public class SearchResult {
		public DateTime Date { get; set; }
	}
}
