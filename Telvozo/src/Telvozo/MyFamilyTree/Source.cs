using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Serialization;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// A source record: its title, author, publisher and abbreviation, the repositories that hold
    /// it, the events it records and its text.
    /// </summary>
    [Serializable]
    public class Source : ObjectWithMultimediaItemBase, INote, IMultimedia, ILastSaved
    {
        public string Title { get; set; }
        public string Author { get; set; }
        public string Publisher { get; set; }
        public string Abbreviation { get; set; }
        public string Text { get; set; }
        public string ResponsibleAgency { get; set; }
        /// <summary>The text of the source as written in it.</summary>
        public FlatNote ActualText { get; set; }
        public ObservableCollection<SourceRepositoryCitation> Repositories { get; set; }
        public ObservableCollection<SourceDataEvent> DataEvents { get; set; }
        /// <summary>Notes on the recorded data.</summary>
        public NoteCollection DataNotes { get; set; }
        /// <summary>Notes kept with the date of the last save.</summary>
        public NoteCollection LastSavedNotes { get; set; }
        public FlatNoteCollection FlatNotes { get; set; }
        /// <summary>The id of the first repository holding the source.</summary>
        public string Repository
        {
            get { return Repositories.FirstOrDefault()?.Repository; }
        }
        public string RepositoryId { get; set; }
        /// <summary>The dates of the events the source records.</summary>
        [XmlIgnore]
        public IEnumerable<CustomDate> Dates => DataEvents.Select(e => e.DatePeriod);
        public string ObsoleteRepository { get; set; }
        public string ObsoleteRepositoryNote { get; set; }
        public string ObsoleteCallNumber { get; set; }
        public SourceMediaType ObsoleteMediaType { get; set; }
        public string ObsoleteDataNote { get; set; }
        public string ObsoleteText { get; set; }
        public string ObsoleteNote { get; set; }
        public string Pages { get; set; }
        public ObservableCollection<CustomDate> ObsoletedDates { get; set; } = new ObservableCollection<CustomDate>();


        public Source()
        {
            ActualText = new FlatNote();
            Repositories = new ObservableCollection<SourceRepositoryCitation>();
            DataEvents = new ObservableCollection<SourceDataEvent>();
            DataNotes = new NoteCollection();
            LastSavedNotes = new NoteCollection();
            FlatNotes = new FlatNoteCollection();
        }
    }
}
