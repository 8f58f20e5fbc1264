using System;
using System.Xml.Serialization;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// A document or any other file of the tree; a preview image of its first page may be kept.
    /// </summary>
    [Serializable]
    public class Attachment : PackagedFile
    {
        public override PackagedFileType Type => PackagedFileType.Attachment;

        /// <summary>The preview image, relative to the tree's folder.</summary>
        public string PreviewImage { get; set; }
        [XmlIgnore]
        public bool HasPreview => !string.IsNullOrEmpty(PreviewImage);


        public Attachment()
        {
        }

        public Attachment(string path, DataCollection dataCollection) : base(path, dataCollection)
        {
        }

        public Attachment(string path, string fileName, bool isExternal) : base(path, fileName, isExternal)
        {
        }
    }
}
