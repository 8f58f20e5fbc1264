using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Serialization;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// Holds the citations and the position of the current one; Current is null whenever Index is
    /// out of range.
    /// </summary>
    [Serializable]
    public sealed class CitationCollection : PropertyChangedBase
    {
        private int index;
        private ObservableCollection<Citation> citations_;


        public ObservableCollection<Citation> Citations { get => citations_; set => citations_ = value; }
        public int Index
        {
            get { return index; }
            set { index = value;  OnPropertyChanged(nameof(Index)); OnPropertyChanged(nameof(Current)); }
        }
        [XmlIgnore]
        public Citation Current => (Citations.Count <= 0 || index < 0 || index > Citations.Count - 1) ? null : Citations[index];
        public int Count { get { return Citations.Count; } }
        [XmlIgnore]
        public bool HasItems => Citations.Count > 0;
        /// <summary>
        /// Citations that name a source; a citation without one points nowhere.
        /// </summary>
        [XmlIgnore]
        public int ValidCitationCount => Citations.Count(c => !string.IsNullOrEmpty(c.Source));

        public void Clear() { Citations.Clear(); OnPropertyChanged(nameof(Current)); }
        public void Remove(Citation citation) { var i = Citations.IndexOf(citation); Citations.Remove(citation); if (i != 0) { Index = i - 1; } else { Index = 0; } }
        /// <summary>
        /// Selects the added citation.
        /// </summary>
        public void Add(Citation citation) { Citations.Add(citation); Index = Citations.IndexOf(citation); }
        public void AddCitation(Citation citation) => Add(citation);
        public void AddRange(IEnumerable<Citation> citations) { foreach (var citation in citations) Citations.Add(citation); }
        public void AddRange(CitationCollection other) => AddRange(other.Citations);
        public void AddCitations(IEnumerable<Citation> citations) => AddRange(citations);


        public CitationCollection()
        {
            citations_ = new ObservableCollection<Citation>();
        }
    }
}
