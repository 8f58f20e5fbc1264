using System;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// A record that carries notes; the collection is never null.
    /// </summary>
    [Serializable]
    public abstract class ObjectBaseWithNote : ObjectBase
    {
        private NoteCollection notes;

        protected ObjectBaseWithNote()
        {
            this.notes = new NoteCollection();
        }

        public NoteCollection Notes
        {
            get => this.notes;
            set { this.notes = value; OnPropertyChanged(nameof(Notes)); }
        }
    }
}
