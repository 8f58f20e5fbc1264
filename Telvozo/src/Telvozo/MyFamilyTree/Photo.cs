using System;
using System.IO;
using System.Xml.Serialization;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// A photo of the tree, with the colour settings it is shown with; edits are written to new
    /// files so the original stays available.
    /// </summary>
    [Serializable]
    public class Photo : PackagedFile
    {
        public override PackagedFileType Type => PackagedFileType.Photo;

        public float Brightness { get; set; }
        public float Contrast { get; set; }
        public float Gamma { get; set; }
        /// <summary>The image shown for the photo, relative to the tree's folder.</summary>
        public string PreviewPath { get; set; }
        /// <summary>The id of the person the photo belongs to.</summary>
        public string ParentId { get; set; }
        public bool ObsoleteIsAvatar { get; set; }

        /// <summary>The preview when there is one, otherwise the photo itself.</summary>
        [XmlIgnore]
        public string LowResolutionFullyQualifiedPath => string.IsNullOrEmpty(PreviewPath) ? FullyQualifiedPath : Path.Combine(RootDirectory, PreviewPath);

        /// <summary>A new file name in the temporary folder, with the photo's extension.</summary>
        public string GetTemporaryFilename()
        {
            Directory.CreateDirectory(FoldersManager.TempDirectory);
            return Path.Combine(FoldersManager.TempDirectory, Guid.NewGuid() + Path.GetExtension(FullyQualifiedPath));
        }

        /// <summary>A new file name in the tree's multimedia folder, where Copy keeps files, with the photo's extension.</summary>
        public string GetNewFilePath()
        {
            string folder = Path.Combine(RootDirectory, Localization3.StringTable.Get(137486));
            Directory.CreateDirectory(folder);
            return Path.Combine(folder, Guid.NewGuid() + Path.GetExtension(FullyQualifiedPath));
        }


        public Photo()
        {
            Gamma = 1f;
        }

        public Photo(string path, DataCollection dataCollection) : base(path, dataCollection)
        {
            Gamma = 1f;
        }

        public Photo(string path, string fileName, bool isExternal) : base(path, fileName, isExternal)
        {
            Gamma = 1f;
        }
    }
}
