using System;
using System.Collections.ObjectModel;
using System.Xml.Serialization;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// The list of addresses older files kept for a record; it is read once to move the first
    /// address into the record's single address.
    /// </summary>
    [Serializable]
    public class AddressCollection
    {
        public ObservableCollection<Address> Addresses { get; set; }
        [XmlIgnore]
        public bool HasItems => Addresses.Count > 0;


        public AddressCollection()
        {
            Addresses = new ObservableCollection<Address>();
        }
    }
}
