using System;
using System.Collections.ObjectModel;
using System.Xml.Serialization;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// What is known of a multimedia file: title, description, date and place, media type,
    /// rating and tags.
    /// </summary>
    [Serializable]
    public class PackagedFileProperties : ObjectBase
    {
        public string Title { get; set; }
        public string Description { get; set; }
        public CustomDate Date { get; set; }
        public DateTime? DateTaken { get; set; }
        public Place PlaceDetails { get; set; }
        /// <summary>The place's description.</summary>
        [XmlIgnore]
        public string Place { get => PlaceDetails?.Description; set => PlaceDetails.Description = value; }
        public MultimediaType MultimediaType { get; set; }
        /// <summary>The media type's name when MultimediaType is Custom.</summary>
        public string CustomMultimediaType { get; set; }
        public SourceMediaType MediaType { get; set; }
        /// <summary>Empty while unrated; 0 is a rating.</summary>
        public double? Rating { get; set; }
        public ObservableCollection<string> Tags { get; set; }
        public ObservableCollection<string> ObsoleteTags { get; set; }
        public DateTime? ObsoleteDateTaken { get; set; }
        public string ObsoletePlace { get; set; }
        public SourceMediaType ObsoleteMediaType { get; set; }


        public PackagedFileProperties()
        {
            Date = new CustomDate();
            PlaceDetails = new Place();
            Tags = new ObservableCollection<string>();
            ObsoleteTags = new ObservableCollection<string>();
        }
    }
}
