using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml.Serialization;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// Holds the notes and the position of the current one; Current is null whenever Index is out
    /// of range.
    /// </summary>
    [Serializable]
    public sealed class NoteCollection : PropertyChangedBase
    {
        private int index;
        private ObservableCollection<Note> notes_;


        public ObservableCollection<Note> Notes { get => notes_; set => notes_ = value; }
        public int Index
        {
            get { return index; }
            set { index = value;  OnPropertyChanged(nameof(Index)); OnPropertyChanged(nameof(Current)); }
        }
        [XmlIgnore]
        public Note Current => (Notes.Count <= 0 || index < 0 || index > Notes.Count - 1) ? null : Notes[index];
        public int Count { get { return Notes.Count; } }

        public void Clear() { Notes.Clear(); OnPropertyChanged(nameof(Current)); }
        /// <summary>
        /// Selects the entry before the removed one, or 0 when the first one was removed.
        /// </summary>
        public void Remove(Note note) { var i = Notes.IndexOf(note); Notes.Remove(note); if (i != 0) { Index = i - 1; } else { Index = 0; } }
        /// <summary>
        /// Selects the added note.
        /// </summary>
        public void Add(Note note) { Notes.Add(note); Index = Notes.IndexOf(note); }
        public void AddNote(Note note) => Add(note);
        public void AddRange(IEnumerable<Note> notes) { foreach (var note in notes) Notes.Add(note); }


        public NoteCollection()
        {
            notes_ = new ObservableCollection<Note>();
        }
    }
}
