using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Reports.Places;
using Telvozo.MyFamilyTree;
using Xunit;

namespace Telvozo.Tests
{
	// The places report written as KML: a person's journey line joins the places of his facts.
	public class PlacesKmlReportTests
	{
		private static Fact FactAt(string description, string latitude, string longitude)
		{
			var fact = new Fact();
			fact.PlaceDetails.Description = description;
			fact.PlaceDetails.Latitude = latitude;
			fact.PlaceDetails.Longitude = longitude;
			return fact;
		}

		[Fact]
		public void JourneyLineJoinsTheFactPlacesAsLongitudeCommaLatitude()
		{
			var person = new Person();
			person.Facts.Add(FactAt("London", "51.5072", "-0.1276"));
			// Coordinates entered in GEDCOM form (N/S, E/W) are signed degrees in KML.
			person.Facts.Add(FactAt("Sydney", "S33.8688", "E151.2093"));
			// A place without coordinates is no point of the line.
			person.Facts.Add(FactAt("Nowhere", "", ""));
			var people = new ObservableCollectionBase<Person>();
			people.Add(person);
			string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".kml");
			try
			{
				Assert.True(PlacesReportBuilder.TryWriteReport(people, file, PlacesReportType.PeopleMovements));

				XNamespace kml = "http://www.opengis.net/kml/2.2";
				var line = XDocument.Load(file).Descendants(kml + "LineString").Single();
				var points = line.Element(kml + "coordinates").Value.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
				Assert.Equal(new[] { "-0.1276,51.5072", "151.2093,-33.8688" }, points.OrderBy(p => p, StringComparer.Ordinal));
			}
			finally
			{
				File.Delete(file);
			}
		}
	}
}
