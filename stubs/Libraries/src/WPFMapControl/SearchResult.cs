// Stand-in for WPFMapControl's SearchResult: one geocoding answer as the program caches it, the
// place's name and coordinates (decimal degrees) with the time it was found.
using System;

namespace WPFMapControl {
	public class SearchResult {
		public DateTime Date { get; set; }
		public string DisplayName { get; set; }
		public double Latitude { get; set; }
		public double Longitude { get; set; }
	}
}
