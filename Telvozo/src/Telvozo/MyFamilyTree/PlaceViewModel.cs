namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// A place as the place list shows and filters it; its fields are read from the place.
    /// </summary>
    public class PlaceViewModel : ViewModelBase
    {
        public PlaceViewModel(Place place)
        {
            Place = place;
        }

        public Place Place { get; }

        public string Description => Place.Description;

        /// <summary>The place has valid coordinates.</summary>
        public bool IsResolved => Place.IsResolved;
    }
}
