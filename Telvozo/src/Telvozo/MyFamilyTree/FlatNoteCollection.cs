/*
 * Keeps an ordered, observable list of notes together with a selected position, so a view can bind
 * to both the list and the note at that position. Setting Index announces both Index and Current,
 * and Add selects the note just added. Current is worked out from the position on each read and is
 * kept out of XML. A static helper flattens the notes into one summary string.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Serialization;

namespace Telvozo.MyFamilyTree
{
    [Serializable]
    public sealed class FlatNoteCollection : PropertyChangedBase
    {
        private int index;
        private ObservableCollection<FlatNote> notes_;


        public ObservableCollection<FlatNote> FlatNotes { get => notes_; private set => notes_ = value; }
        public int Index
        {
            get { return index; }
            set { index = value;  OnPropertyChanged(nameof(Index)); OnPropertyChanged(nameof(Current)); }
        }
        [XmlIgnore]
        public FlatNote Current => (FlatNotes.Count <= 0 || index < 0 || index > FlatNotes.Count - 1) ? null : FlatNotes[index];
        public int Count { get { return FlatNotes.Count; } }

        internal void Clear() { FlatNotes.Clear(); OnPropertyChanged(nameof(Current)); }
        /// <summary>
        /// After the removal, the selection moves to the note before the removed one, or to 0 when
        /// the first was removed; for example, removing the note at 2 sets Index to 1.
        /// </summary>
        internal void Remove(FlatNote note) { var i = FlatNotes.IndexOf(note); FlatNotes.Remove(note); if (i != 0) { Index = i - 1; } else { Index = 0; } }
        /// <summary>
        /// IndexOf finds the first match, so adding a note that is already in the list selects its
        /// earlier position.
        /// </summary>
        public void Add(FlatNote note) { FlatNotes.Add(note); Index = FlatNotes.IndexOf(note); }
        internal void AddRange(IEnumerable<FlatNote> fromOtherCollection) { CollectionUtilities.CollectionExtensions.AddRange(FlatNotes, fromOtherCollection); }
        internal void AddAllFrom(FlatNoteCollection fromOtherCollection) => CollectionUtilities.CollectionExtensions.AddRange(FlatNotes, fromOtherCollection.FlatNotes);
        internal void ReplaceAllFrom(FlatNoteCollection fromOtherCollection) => CollectionUtilities.CollectionExtensions.ReplaceAll(FlatNotes, fromOtherCollection.FlatNotes);

        /// <summary>
        /// The notes' text for a summary, as NoteHelper.GetNotesText gives it for notes: a lone
        /// note's text, several notes each numbered from 1 and joined in order; empty for none.
        /// </summary>
        internal static string GenerateSummaryStatic(FlatNoteCollection collection)
        {
            if (collection?.FlatNotes == null)
                return string.Empty;
            if (collection.FlatNotes.Count == 1)
                return collection.FlatNotes[0].Text;
            string result = string.Empty;
            int index = 1;
            foreach (FlatNote note in collection.FlatNotes)
            {
                result = string.Concat(result, string.Format((string)btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.appo(44024), index, note.Text));
                index++;
            }
            return result;
        }


        public FlatNoteCollection()
        {
            notes_ = new ObservableCollection<FlatNote>();
        }
    }
}
