using System;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// What the tree's file records about itself: the version of the program that wrote it, when
    /// it was created and when it was last saved.
    /// </summary>
    [Serializable]
    public class FileProperties
    {
        public string Version { get; set; }

        public DateTime CreatedDate { get; set; }

        public DateTime LastSavedDate { get; set; }

        /// <summary>
        /// CreatedDate under the name older callers use.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public DateTime CreationDate
        {
            get => this.CreatedDate;
            set => this.CreatedDate = value;
        }
    }
}
