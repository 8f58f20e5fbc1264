using System;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// A record with notes that also links multimedia items, kept as the set of their ids.
    /// </summary>
    [Serializable]
    public abstract class ObjectWithMultimediaItemBase : ObjectBaseWithNote
    {
        private ObservableHashSet<string> multimedia;

        protected ObjectWithMultimediaItemBase()
        {
            this.multimedia = new ObservableHashSet<string>();
        }

        public ObservableHashSet<string> Multimedia
        {
            get => this.multimedia;
            set { this.multimedia = value; OnPropertyChanged(nameof(Multimedia)); }
        }
        public bool ShouldSerializeMultimedia() => this.Multimedia != null && this.Multimedia.Count > 0;
    }
}
