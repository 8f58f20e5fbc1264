using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// The open family tree: its people, relationships, sources, repositories, authors, multimedia
    /// and tasks, the tree's own properties and the properties of its file. The Obsolete members
    /// hold what files of older versions kept elsewhere, until the file upgrade moves it.
    /// </summary>
    [Serializable]
    public class DataCollection : PropertyChangedBase
    {
        private PeopleCollection peopleCollection;
        private ObservableCollectionBase<RelationshipLink> relationshipCollection;
        private ObservableCollectionBase<Source> sourceCollection;
        private ObservableCollectionBase<Repository> repositoryCollection;
        private AuthorCollection authorCollection;
        private ObservableCollectionBase<PackagedFile> packagedFileCollection;
        private ObservableCollectionBase<Task> taskCollection;
        private FamilyProperties familyProperties;
        private FileProperties fileProperties;
        private string familyId;
        private Author obsoleteAuthor;
        private ObservableCollectionBase<Photo> obsoletePhotoCollection;
        private ObservableCollectionBase<Attachment> obsoleteAttachmentCollection;
        private ObservableCollectionBase<AudioVideo> obsoleteAudioVideoCollection;
        private List<IdProperties> obsoletePackagedFilePropertiesCollection;

        public DataCollection()
        {
            this.peopleCollection = new PeopleCollection();
            this.relationshipCollection = new ObservableCollectionBase<RelationshipLink>();
            this.sourceCollection = new ObservableCollectionBase<Source>();
            this.repositoryCollection = new ObservableCollectionBase<Repository>();
            this.authorCollection = new AuthorCollection();
            this.packagedFileCollection = new ObservableCollectionBase<PackagedFile>();
            this.taskCollection = new ObservableCollectionBase<Task>();
            this.familyProperties = new FamilyProperties();
            this.fileProperties = new FileProperties();
            this.obsoletePhotoCollection = new ObservableCollectionBase<Photo>();
            this.obsoleteAttachmentCollection = new ObservableCollectionBase<Attachment>();
            this.obsoleteAudioVideoCollection = new ObservableCollectionBase<AudioVideo>();
            this.obsoletePackagedFilePropertiesCollection = new List<IdProperties>();
        }

        public PeopleCollection PeopleCollection
        {
            get => this.peopleCollection;
            set { this.peopleCollection = value; OnPropertyChanged(nameof(PeopleCollection)); }
        }

        public ObservableCollectionBase<RelationshipLink> RelationshipCollection
        {
            get => this.relationshipCollection;
            set { this.relationshipCollection = value; OnPropertyChanged(nameof(RelationshipCollection)); }
        }

        public ObservableCollectionBase<Source> SourceCollection
        {
            get => this.sourceCollection;
            set { this.sourceCollection = value; OnPropertyChanged(nameof(SourceCollection)); }
        }

        public ObservableCollectionBase<Repository> RepositoryCollection
        {
            get => this.repositoryCollection;
            set { this.repositoryCollection = value; OnPropertyChanged(nameof(RepositoryCollection)); }
        }

        public AuthorCollection AuthorCollection
        {
            get => this.authorCollection;
            set { this.authorCollection = value; OnPropertyChanged(nameof(AuthorCollection)); }
        }

        public ObservableCollectionBase<PackagedFile> PackagedFileCollection
        {
            get => this.packagedFileCollection;
            set { this.packagedFileCollection = value; OnPropertyChanged(nameof(PackagedFileCollection)); }
        }

        public ObservableCollectionBase<Task> TaskCollection
        {
            get => this.taskCollection;
            set { this.taskCollection = value; OnPropertyChanged(nameof(TaskCollection)); }
        }

        public FamilyProperties FamilyProperties
        {
            get => this.familyProperties;
            set { this.familyProperties = value; OnPropertyChanged(nameof(FamilyProperties)); }
        }

        public FileProperties FileProperties
        {
            get => this.fileProperties;
            set { this.fileProperties = value; OnPropertyChanged(nameof(FileProperties)); }
        }

        /// <summary>
        /// The hash that ties the tree to its owner's password; null or empty when it has none.
        /// </summary>
        public string FamilyId
        {
            get => this.familyId;
            set { if (this.familyId == value) { return; } this.familyId = value; OnPropertyChanged(nameof(FamilyId)); }
        }

        /// <summary>
        /// The older name of FamilyProperties, under which files before version 2.1 kept the
        /// current and start person.
        /// </summary>
        [XmlIgnore]
        public FamilyProperties Settings => this.FamilyProperties;

        /// <summary>
        /// The single author of files older than the author collection.
        /// </summary>
        public Author ObsoleteAuthor
        {
            get => this.obsoleteAuthor;
            set { this.obsoleteAuthor = value; }
        }
        public bool ShouldSerializeObsoleteAuthor() => this.ObsoleteAuthor != null;

        public ObservableCollectionBase<Photo> ObsoletePhotoCollection
        {
            get => this.obsoletePhotoCollection;
            set { this.obsoletePhotoCollection = value; }
        }
        public bool ShouldSerializeObsoletePhotoCollection() => this.ObsoletePhotoCollection?.Count > 0;

        public ObservableCollectionBase<Attachment> ObsoleteAttachmentCollection
        {
            get => this.obsoleteAttachmentCollection;
            set { this.obsoleteAttachmentCollection = value; }
        }
        public bool ShouldSerializeObsoleteAttachmentCollection() => this.ObsoleteAttachmentCollection?.Count > 0;

        public ObservableCollectionBase<AudioVideo> ObsoleteAudioVideoCollection
        {
            get => this.obsoleteAudioVideoCollection;
            set { this.obsoleteAudioVideoCollection = value; }
        }
        public bool ShouldSerializeObsoleteAudioVideoCollection() => this.ObsoleteAudioVideoCollection?.Count > 0;

        public List<IdProperties> ObsoletePackagedFilePropertiesCollection
        {
            get => this.obsoletePackagedFilePropertiesCollection;
            set { this.obsoletePackagedFilePropertiesCollection = value; }
        }
        public bool ShouldSerializeObsoletePackagedFilePropertiesCollection() => this.ObsoletePackagedFilePropertiesCollection?.Count > 0;

        /// <summary>
        /// Every note of the tree: those of the people, their names and facts, the relationships,
        /// sources, repositories, authors, multimedia and tasks.
        /// </summary>
        [XmlIgnore]
        public IEnumerable<Note> AllNotes
        {
            get
            {
                IEnumerable<object> records = this.PeopleCollection.Cast<object>()
                    .Concat(this.PeopleCollection.SelectMany(p => p.Names.Names))
                    .Concat(this.PeopleCollection.AllFacts)
                    .Concat(this.RelationshipCollection)
                    .Concat(this.SourceCollection)
                    .Concat(this.RepositoryCollection)
                    .Concat(this.AuthorCollection)
                    .Concat(this.PackagedFileCollection)
                    .Concat(this.TaskCollection);
                return records.OfType<ObjectBaseWithNote>()
                    .Where(r => r.Notes != null)
                    .SelectMany(r => r.Notes.Notes);
            }
        }

        /// <summary>
        /// The families of the tree: one for each couple, then one for each person without a
        /// spouse.
        /// </summary>
        [XmlIgnore]
        internal IEnumerable<Family> AllFamilies => new FamilyLinks.FamilyDataQueries(this).ComputeFamilies();

        // The same lists under the names other callers use.
        internal IEnumerable<Note> ResolveCustomer() => this.AllNotes;

        internal IEnumerable<Family> PublishCustomer() => this.AllFamilies;

        /// <summary>
        /// Empties the tree, as before a file is opened or a new tree started.
        /// </summary>
        public void Reset()
        {
            this.PeopleCollection.Clear();
            this.RelationshipCollection.Clear();
            this.SourceCollection.Clear();
            this.RepositoryCollection.Clear();
            this.AuthorCollection.Clear();
            this.PackagedFileCollection.Clear();
            this.TaskCollection.Clear();
            this.ObsoletePhotoCollection.Clear();
            this.ObsoleteAttachmentCollection.Clear();
            this.ObsoleteAudioVideoCollection.Clear();
            this.ObsoletePackagedFilePropertiesCollection.Clear();
            this.ObsoleteAuthor = null;
            this.FamilyProperties = new FamilyProperties();
            this.FileProperties = new FileProperties();
            this.FamilyId = null;
        }
    }
}
