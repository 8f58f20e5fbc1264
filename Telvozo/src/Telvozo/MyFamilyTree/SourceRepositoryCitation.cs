using System;
using System.Collections.ObjectModel;
using System.Xml.Serialization;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// Links a source to a repository that holds it, with the call numbers under which it is kept
    /// there.
    /// </summary>
    [Serializable]
    public class SourceRepositoryCitation : ObjectBaseWithNote
    {
        /// <summary>The id of the repository.</summary>
        public string Repository { get; set; }
        [XmlIgnore]
        public string RepositoryId { get => Repository; set => Repository = value; }
        public string CallNumber { get; set; }
        public ObservableCollection<CallNumber> CallNumbers { get; set; }
        public MultimediaType MultimediaType { get; set; }
        /// <summary>The media type's name when MultimediaType is Custom.</summary>
        public string CustomMultimediaType { get; set; }
        public ObservableCollection<CallNumber> ObsoleteCallNumbers { get; set; }
        public string ObsoleteMediaType { get; set; }


        public SourceRepositoryCitation()
        {
            CallNumbers = new ObservableCollection<CallNumber>();
            ObsoleteCallNumbers = new ObservableCollection<CallNumber>();
        }
    }
}
