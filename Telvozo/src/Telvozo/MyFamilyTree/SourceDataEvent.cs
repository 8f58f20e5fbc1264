using System;
using System.Xml.Serialization;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// An event a source records: its kind, the period it covers and its place.
    /// </summary>
    [Serializable]
    public class SourceDataEvent : ObjectBase
    {
        public EventType Descriptor { get; set; }
        public CustomDate DatePeriod { get; set; }
        [XmlIgnore]
        public CustomDate Date { get => DatePeriod; set => DatePeriod = value; }
        public Place PlaceDetails { get; set; }
        /// <summary>The place's description.</summary>
        [XmlIgnore]
        public string Place { get => PlaceDetails?.Description; set => PlaceDetails.Description = value; }
        public string ObsoletePlace { get; set; }


        public SourceDataEvent()
        {
            DatePeriod = new CustomDate();
            PlaceDetails = new Place();
        }
    }
}
