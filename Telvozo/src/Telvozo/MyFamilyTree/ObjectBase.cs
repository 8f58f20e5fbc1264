using System;
using System.Xml.Serialization;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// Base of every record of the tree: its id, when it was created and last saved, the ids it
    /// carries from other programs and its custom tags. A new record gets a fresh id.
    /// </summary>
    [Serializable]
    public abstract class ObjectBase : PropertyChangedBase
    {
        private string id;
        private DateTime created;
        private DateTime lastSaved;
        private string recordIdentifier;
        private string customId;
        private string note;
        private ObservableCollectionBase<CustomUniqueId> customIds;
        private ObservableCollectionBase<CustomTag> customTags;

        protected ObjectBase()
        {
            this.id = GuidEncoder.Encode(Guid.NewGuid());
            this.created = DateTime.Now;
            this.customIds = new ObservableCollectionBase<CustomUniqueId>();
            this.customTags = new ObservableCollectionBase<CustomTag>();
        }

        [XmlAttribute]
        public string Id
        {
            get => this.id;
            set { if (this.id == value) { return; } this.id = value; OnPropertyChanged(nameof(Id)); }
        }

        public DateTime Created
        {
            get => this.created;
            set { if (this.created == value) { return; } this.created = value; OnPropertyChanged(nameof(Created)); }
        }

        public DateTime LastSaved
        {
            get => this.lastSaved;
            set { if (this.lastSaved == value) { return; } this.lastSaved = value; OnPropertyChanged(nameof(LastSaved)); }
        }

        /// <summary>
        /// The record number (RIN) the record had in the file it was imported from.
        /// </summary>
        public string RecordIdentifier
        {
            get => this.recordIdentifier;
            set { if (this.recordIdentifier == value) { return; } this.recordIdentifier = value; OnPropertyChanged(nameof(RecordIdentifier)); }
        }
        public bool ShouldSerializeRecordIdentifier() => !string.IsNullOrWhiteSpace(this.RecordIdentifier);

        /// <summary>
        /// The same value under the name the file upgrade reads it by, before it moves it into
        /// CustomIds.
        /// </summary>
        [XmlIgnore]
        public string ObsoleteRecordIdentifier
        {
            get => this.RecordIdentifier;
            set => this.RecordIdentifier = value;
        }

        /// <summary>
        /// The single custom id of files older than CustomIds; the upgrade moves it into CustomIds
        /// and clears it.
        /// </summary>
        public string CustomId
        {
            get => this.customId;
            set { if (this.customId == value) { return; } this.customId = value; OnPropertyChanged(nameof(CustomId)); }
        }
        public bool ShouldSerializeCustomId() => !string.IsNullOrWhiteSpace(this.CustomId);

        [XmlIgnore]
        public string ObsoleteCustomId
        {
            get => this.CustomId;
            set => this.CustomId = value;
        }

        /// <summary>
        /// The single plain-text note of files older than the note collections.
        /// </summary>
        public string Note
        {
            get => this.note;
            set { if (this.note == value) { return; } this.note = value; OnPropertyChanged(nameof(Note)); }
        }
        public bool ShouldSerializeNote() => !string.IsNullOrWhiteSpace(this.Note);

        [XmlIgnore]
        public string ObsoleteNote
        {
            get => this.Note;
            set => this.Note = value;
        }

        public ObservableCollectionBase<CustomUniqueId> CustomIds
        {
            get => this.customIds;
            set { this.customIds = value; }
        }
        public bool ShouldSerializeCustomIds() => this.CustomIds != null && this.CustomIds.Count > 0;

        public ObservableCollectionBase<CustomTag> CustomTags
        {
            get => this.customTags;
            set { this.customTags = value; }
        }
        public bool ShouldSerializeCustomTags() => this.CustomTags != null && this.CustomTags.Count > 0;
    }
}
