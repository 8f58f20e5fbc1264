using System;
using System.Collections.ObjectModel;
using System.Xml.Serialization;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// The author (submitter) of a tree, with address and languages; one author is the primary.
    /// </summary>
    [Serializable]
    public class Author : ObjectWithMultimediaItemBase, INote, IMultimedia, ILastSaved
    {
        private string name;
        private string languagePreference;

        public string Name
        {
            get => this.name;
            set { this.name = value; OnPropertyChanged(nameof(Name)); }
        }
        public bool IsPrimary { get; set; }
        public string LanguagePreference
        {
            get => this.languagePreference;
            set { this.languagePreference = value; OnPropertyChanged(nameof(LanguagePreference)); }
        }
        public ObservableCollection<string> Languages { get; set; }
        public string RecordFileNumber { get; set; }
        public Address FullAddress { get; set; }
        [XmlIgnore]
        public Address Address { get => FullAddress; set => FullAddress = value; }
        /// <summary>Notes kept with the date of the last save.</summary>
        public NoteCollection LastSavedNotes { get; set; }
        public string ObsoleteRecordFileNumber { get; set; }
        public string ObsoleteAncestralFileNumber { get; set; }
        public string ObsoleteAddress { get; set; }
        public AddressCollection ObsoleteAddresses { get; set; }
        public string ObsoleteNote { get; set; }
        public string ObsoleteLanguagePreference { get; set; }


        public Author()
        {
            Languages = new ObservableCollection<string>();
            FullAddress = new Address();
            ObsoleteAddresses = new AddressCollection();
            LastSavedNotes = new NoteCollection();
        }
    }
}
