using System;
using System.Xml.Serialization;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// A repository (archive, library, person) holding sources, with its address.
    /// </summary>
    [Serializable]
    public class Repository : ObjectBaseWithNote, INote, ILastSaved
    {
        public string Title { get; set; }
        public Address FullAddress { get; set; }
        [XmlIgnore]
        public Address Address { get => FullAddress; set => FullAddress = value; }
        /// <summary>Notes kept with the date of the last save.</summary>
        public NoteCollection LastSavedNotes { get; set; }
        public string ObsoleteAddress { get; set; }
        public AddressCollection ObsoleteAddresses { get; set; }
        public string ObsoleteNote { get; set; }


        public Repository()
        {
            FullAddress = new Address();
            ObsoleteAddresses = new AddressCollection();
            LastSavedNotes = new NoteCollection();
        }
    }
}
