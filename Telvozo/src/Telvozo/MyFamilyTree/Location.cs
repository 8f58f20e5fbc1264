namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// A place on earth for the astronomical calendar calculations: latitude and longitude in
    /// degrees, elevation in metres and the time zone as a fraction of a day.
    /// </summary>
    public class Location
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public double Elevation { get; set; }
        public double Timezone { get; set; }

        public double GetTimeZone() => Timezone;
        public double GetElevation() => Elevation;
        public void SetElevation(double elevation) => Elevation = elevation;
        public void SetTimeZoneOffset(double zone) => Timezone = zone;
        public void SetZone(double zone) => Timezone = zone;

        // The same calls under the names some callers use.
        public double bzo() => GetTimeZone();
        public void agjj(double elevation) => SetElevation(elevation);
        public void agjl(double zone) => SetZone(zone);
        public void cpf(double elevation) => SetElevation(elevation);
        public void cph(double zone) => SetZone(zone);
    }
}
