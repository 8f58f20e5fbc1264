using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Xml.Serialization;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// A place: its description, its coordinates as entered (decimal degrees, north and east
    /// positive), its format and language and its translations.
    /// </summary>
    [Serializable]
    public class Place : ObjectBaseWithNote, INote
    {
        public string Description { get; set; }
        public string Latitude { get; set; }
        public string Longitude { get; set; }
        public BoundingBox BoundingBox { get; set; }
        public string Format { get; set; }
        public string Language { get; set; }
        public ObservableCollection<PlaceTranslation> Translations { get; set; }

        /// <summary>
        /// <c>true</c> when both coordinates read as numbers within range (latitude -90 to 90,
        /// longitude -180 to 180).
        /// </summary>
        [XmlIgnore]
        /// <summary>A place is resolved once it has been located: it has valid coordinates.</summary>
        public bool IsResolved => HasValidCoordinates;

        public bool HasValidCoordinates
        {
            get
            {
                double lat, lon;
                return TryParseCoordinate(Latitude, out lat) && TryParseCoordinate(Longitude, out lon)
                    && lat >= -90 && lat <= 90 && lon >= -180 && lon <= 180;
            }
        }

        /// <summary>KML writes a point as "longitude,latitude" in invariant notation.</summary>
        [XmlIgnore]
        public string KMLCoordinates
        {
            get
            {
                double lat, lon;
                if (!TryParseCoordinate(Latitude, out lat) || !TryParseCoordinate(Longitude, out lon))
                    return string.Empty;
                return lon.ToString(CultureInfo.InvariantCulture) + "," + lat.ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>GEDCOM writes latitude as N or S followed by the degrees, e.g. N51.5.</summary>
        [XmlIgnore]
        public string GedcomLatitude => ToGedcom(Latitude, 'N', 'S');

        /// <summary>GEDCOM writes longitude as E or W followed by the degrees, e.g. W0.12.</summary>
        [XmlIgnore]
        public string GedcomLongitude => ToGedcom(Longitude, 'E', 'W');

        private static string ToGedcom(string value, char positive, char negative)
        {
            double degrees;
            if (!TryParseCoordinate(value, out degrees))
                return string.Empty;
            return (degrees < 0 ? negative : positive) + Math.Abs(degrees).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Reads decimal degrees in invariant notation; a leading N/E or S/W (GEDCOM form) gives the
        /// sign.
        /// </summary>
        private static bool TryParseCoordinate(string value, out double degrees)
        {
            degrees = 0;
            if (string.IsNullOrWhiteSpace(value))
                return false;
            string text = value.Trim();
            int sign = 1;
            char first = char.ToUpperInvariant(text[0]);
            if (first == 'N' || first == 'E' || first == 'S' || first == 'W')
            {
                sign = (first == 'S' || first == 'W') ? -1 : 1;
                text = text.Substring(1).Trim();
            }
            if (!double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out degrees))
                return false;
            degrees *= sign;
            return true;
        }


        public Place()
        {
            Translations = new ObservableCollection<PlaceTranslation>();
        }
    }
}
