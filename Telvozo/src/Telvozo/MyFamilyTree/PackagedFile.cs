using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using FileExtensions;
using PackagedFileHelpers;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// A multimedia file of the tree. The file is kept in the tree's folder under RelativePath;
    /// FileName is the name shown for it, OriginalFileName the path it came from.
    /// </summary>
    [Serializable]
    public abstract class PackagedFile : ObjectBaseWithNote, INote, ICitation, ILastSaved
    {
        /// <summary>Image types the photo printing wizard takes.</summary>
        private static readonly string[] PrintingFriendlyExtensions = { ".jpg", ".jpeg", ".bmp", ".png", ".gif", ".tif", ".tiff" };

        public abstract PackagedFileType Type { get; }

        public string FileName { get; set; }
        public string RelativePath { get; set; }
        public string OriginalFileName { get; set; }
        /// <summary>Where the file can be had again (its path or address) when it is missing.</summary>
        public string ResolveInfo { get; set; }
        /// <summary><c>false</c> while the file is only known by name and not in the tree.</summary>
        public bool IsResolved { get; set; }
        /// <summary><c>true</c> for a file that translates another file of the tree.</summary>
        public bool IsTranslation { get; set; }
        /// <summary>The ids of the files that translate this one.</summary>
        public ObservableCollection<string> Translations { get; set; }
        public Privacy Privacy { get; set; }
        public PackagedFileProperties Properties { get; set; }
        public CitationCollection Citations { get; set; }
        /// <summary>Notes kept with the date of the last save.</summary>
        public NoteCollection LastSavedNotes { get; set; }
        public ObservableCollection<string> Tags { get; set; }
        public string Dimensions { get; set; }
        public string ThumbnailRelativePath { get; set; }
        public string ObsoleteNote { get; set; }
        /// <summary>The people the older file format listed as showing in the file.</summary>
        public ObservableCollection<Person> ObsoleteOwners { get; set; } = new ObservableCollection<Person>();

        /// <summary>The folder the open tree keeps its files in.</summary>
        internal static string RootDirectory => FoldersManager.InstanceDirectory;

        [XmlIgnore]
        public string FullyQualifiedPath => Path.Combine(RootDirectory, RelativePath ?? string.Empty);
        [XmlIgnore]
        public string OriginalFullyQualifiedPath => Path.Combine(RootDirectory, OriginalFileName ?? string.Empty);
        [XmlIgnore]
        public string FileExtension => Path.GetExtension(FileName ?? string.Empty);
        /// <summary>The title when there is one, otherwise the file name.</summary>
        [XmlIgnore]
        public string DisplayName => string.IsNullOrWhiteSpace(Properties?.Title) ? FileName : Properties.Title;
        /// <summary>The length of the file in bytes, 0 while it is missing.</summary>
        [XmlIgnore]
        public long Size
        {
            get
            {
                var info = new FileInfo(FullyQualifiedPath);
                return info.Exists ? info.Length : 0;
            }
        }

        /// <summary>
        /// Copies the file at sourcePath into the tree's multimedia folder under a new name; it is
        /// then known as targetName.
        /// </summary>
        public void Copy(string sourcePath, string targetName)
        {
            string relativePath = Path.Combine(Localization3.StringTable.Get(137486), Guid.NewGuid() + Path.GetExtension(sourcePath));
            string target = Path.Combine(RootDirectory, relativePath);
            Directory.CreateDirectory(Path.GetDirectoryName(target));
            File.Copy(sourcePath, target, true);
            RelativePath = relativePath;
            FileName = targetName;
            if (string.IsNullOrEmpty(OriginalFileName))
                OriginalFileName = relativePath;
            IsResolved = true;
        }

        public static bool IsImageFile(PackagedFile file) => file != null && file.Type == PackagedFileType.Photo && IsImageFileName(file.FileName);
        public static bool IsImageFileName(string path) => FileExtensionFilter.IsPrimaryExtension(path);
        public static bool IsPhotoFile(string path) => IsImageFileName(path);
        public static bool IsValidPhoto(string path) => IsImageFileName(path);
        public static bool CheckPictureName(string path) => IsImageFileName(path);
        public static bool acxd(string path) => IsImageFileName(path);
        public static bool IsPhotoPrintingFriendly(object path)
        {
            string extension = Path.GetExtension(path as string ?? string.Empty);
            return PrintingFriendlyExtensions.Contains(extension, StringComparer.OrdinalIgnoreCase);
        }
        public static bool ResolveInterceptor(object path) => IsPhotoPrintingFriendly(path);


        protected PackagedFile()
        {
            Translations = new ObservableCollection<string>();
            Privacy = new Privacy();
            Properties = new PackagedFileProperties();
            Citations = new CitationCollection();
            LastSavedNotes = new NoteCollection();
            Tags = new ObservableCollection<string>();
        }

        /// <summary>
        /// Takes the file at path into the tree under a name no other file of the tree has.
        /// </summary>
        protected PackagedFile(string path, DataCollection dataCollection) : this()
        {
            OriginalFileName = path;
            ResolveInfo = path;
            Copy(path, PackagedFileUtil.ResolveNameInCollection(Path.GetFileName(path), dataCollection));
        }

        /// <summary>
        /// An external file stays where it is and is only linked; any other is copied into the
        /// tree as fileName.
        /// </summary>
        protected PackagedFile(string path, string fileName, bool isExternal) : this()
        {
            ResolveInfo = path;
            if (isExternal)
            {
                FileName = fileName;
                RelativePath = path;
                IsResolved = File.Exists(path);
            }
            else
            {
                Copy(path, fileName);
            }
        }
    }
}
