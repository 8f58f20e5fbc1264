using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security;
using System.Text;
using LiteDB;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// Opens, imports and saves the family tree file. The tree file is a package of a working
    /// folder: the tree's data file and its LiteDB database, which holds the stories and the
    /// stored media. A protected file is the same package encrypted as a whole with the password.
    /// Loading, importing and saving end with LoadCompleted or SaveCompleted; the Is... checks
    /// then tell how it went. They run at once, or in the background for the loader of the open
    /// tree.
    /// </summary>
    public partial class FileLoader : PropertyChangedBase, IDisposable
    {
        /// <summary>
        /// Name of the tree's database inside the working folder.
        /// </summary>
        private const string DatabaseFileName = "Stories.db";

        private static readonly DataCollectionComparer ChangeComparer = new DataCollectionComparer();

        private readonly string workingFolder;
        private LiteDatabase database;
        private string fullyQualifiedFileName = string.Empty;
        private SecureString password;
        private string backupFileName;
        private int savedHash;
        private DataCollection lastFamily;
        private bool background;
        private bool backupMode;

        private bool loaded;
        private bool saved;
        private bool newerVersion;
        private bool wrongPassword;
        private bool corrupt;
        private bool unrecognizedVersion;
        private bool repaired;

        private EventHandler<EventArgs> loadCompleted;
        private EventHandler<EventArgs> saveCompleted;

        /// <summary>
        /// Creates a loader working in the given folder; a blank path takes a new cache folder.
        /// </summary>
        public FileLoader(string path)
        {
            this.workingFolder = string.IsNullOrWhiteSpace(path) ? global::FileCaching.AppStorage.ResolveCacheEntryPath(string.Empty, true) : path;
        }

        public event EventHandler<EventArgs> LoadCompleted
        {
            add { this.loadCompleted += value; }
            remove { this.loadCompleted -= value; }
        }

        public event EventHandler<EventArgs> SaveCompleted
        {
            add { this.saveCompleted += value; }
            remove { this.saveCompleted -= value; }
        }

        /// <summary>
        /// The full path of the open tree file; empty for a new or imported tree not yet saved.
        /// </summary>
        public string FullyQualifiedFileName
        {
            get { return this.fullyQualifiedFileName; }
        }

        /// <summary>
        /// True when the open file is write-protected, so it cannot be saved in place.
        /// </summary>
        public bool IsProtected
        {
            get
            {
                return !string.IsNullOrEmpty(this.fullyQualifiedFileName) && File.Exists(this.fullyQualifiedFileName)
                    && (File.GetAttributes(this.fullyQualifiedFileName) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly;
            }
        }

        /// <summary>
        /// True when the open tree is protected by a password.
        /// </summary>
        public bool HasPassword
        {
            get { return this.password != null && this.password.Length > 0; }
        }

        /// <summary>
        /// Opens a tree file into the family, with its password when it is protected.
        /// </summary>
        public void Load(DataCollection family, string fileName, SecureString password)
        {
            this.Read(() => this.LoadFile(fileName, password), family, true);
        }

        /// <summary>
        /// Imports a file of another program into the family, by the reader of its type.
        /// </summary>
        public void Import(DataCollection family, string fileName, DatabaseFileType fileType, Encoding encoding)
        {
            this.ImportWith(family, fileName, fileType, encoding, string.Empty);
        }

        /// <summary>
        /// Saves the family to the tree file, keeping the current password.
        /// </summary>
        public void Save(DataCollection family, string fileName)
        {
            this.SaveWithPassword(family, fileName, this.password);
        }

        /// <summary>
        /// Saves the family to the tree file, protected by the password when one is given.
        /// </summary>
        public void SaveWithPassword(DataCollection family, string fileName, SecureString password)
        {
            this.saved = false;
            this.Run(() => this.SaveFile(family, fileName, password), (result, failed) =>
            {
                this.saved = !failed && (bool)result;
                this.saveCompleted?.Invoke(this, EventArgs.Empty);
            });
        }

        /// <summary>
        /// Closes the open tree: its database, its working files and its state.
        /// </summary>
        public void Close()
        {
            this.CloseDatabase();
            this.ClearWorkingFolder();
            this.fullyQualifiedFileName = string.Empty;
            this.password = null;
            this.backupFileName = null;
            this.lastFamily = null;
            this.ResetState();
            this.OnPropertyChanged(nameof(FullyQualifiedFileName));
        }

        public bool IsLoaded() { return this.loaded; }

        public bool IsSaved() { return this.saved; }

        public bool IsNewerVersion() { return this.newerVersion; }

        public bool IsWrongPassword() { return this.wrongPassword; }

        public bool IsCorrupt() { return this.corrupt; }

        public bool IsUnrecognizedVersion() { return this.unrecognizedVersion; }

        /// <summary>
        /// True when the tree's database could not be opened and was replaced by an empty one.
        /// </summary>
        public bool WasRepaired() { return this.repaired; }

        /// <summary>
        /// True when the file was of an older version and a copy was kept before its upgrade.
        /// </summary>
        public bool HasBackup() { return !string.IsNullOrEmpty(this.backupFileName); }

        public string GetBackupFileName() { return this.backupFileName; }

        /// <summary>
        /// True when the family differs from what was last loaded or saved, or when it never was
        /// (a new tree), as for an imported one.
        /// </summary>
        public bool HasChanges()
        {
            return this.lastFamily == null || ChangeComparer.GetHashCode(this.lastFamily) != this.savedHash;
        }

        /// <summary>
        /// True when the file is the tree already open.
        /// </summary>
        public bool IsCurrentFile(string fileName)
        {
            return !string.IsNullOrEmpty(fileName) && !string.IsNullOrEmpty(this.fullyQualifiedFileName)
                && string.Equals(Path.GetFullPath(fileName), Path.GetFullPath(this.fullyQualifiedFileName), StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Marks the working folder, and with allFiles each file in it, as used at the time.
        /// </summary>
        public void SetLastAccess(DateTime time, bool allFiles)
        {
            if (!Directory.Exists(this.workingFolder))
            {
                return;
            }
            Directory.SetLastAccessTime(this.workingFolder, time);
            if (allFiles)
            {
                foreach (string file in Directory.GetFiles(this.workingFolder, "*", SearchOption.AllDirectories))
                {
                    File.SetLastAccessTime(file, time);
                }
            }
        }

        /// <summary>
        /// The path of the tree's database in the working folder.
        /// </summary>
        public string GetDatabasePath()
        {
            return Path.Combine(this.workingFolder, DatabaseFileName);
        }

        /// <summary>
        /// The tree's database, opened on first use.
        /// </summary>
        public LiteDatabase GetDatabase()
        {
            if (this.database == null)
            {
                this.OpenDatabase();
            }
            return this.database;
        }

        public void OpenDatabase()
        {
            if (this.database != null)
            {
                return;
            }
            Directory.CreateDirectory(this.workingFolder);
            this.database = global::Database.DatabaseOpener.OpenLiteDatabase(this.GetDatabasePath());
        }

        /// <summary>
        /// With true, a save writes a backup copy: the open file's name and saved state stay as
        /// they are.
        /// </summary>
        public void SetBackupMode(bool value)
        {
            this.backupMode = value;
        }

        public void CloseDatabase()
        {
            if (this.database != null)
            {
                this.database.Dispose();
                this.database = null;
            }
        }

        public void Dispose()
        {
            this.CloseDatabase();
        }

        // The same members under the names the older callers use.
        internal LiteDatabase bsch() { return this.GetDatabase(); }

        internal LiteDatabase qul() { return this.GetDatabase(); }

        internal LiteDatabase ExcludeGetter() { return this.GetDatabase(); }

        internal string bsdo() { return this.GetDatabasePath(); }

        internal string IncludeGetter() { return this.GetDatabasePath(); }

        /// <summary>
        /// With true, loads, imports and saves run in the background, as for the open tree.
        /// </summary>
        internal void bscg(bool value) { this.background = value; }

        internal void MoveGetter(bool value) { this.SetBackupMode(value); }

        internal void CollectGetter(EventHandler<EventArgs> value) { this.loadCompleted = value; }

        internal EventHandler<EventArgs> CalculateGetter() { return this.loadCompleted; }

        internal void RemoveGetter(EventHandler<EventArgs> value) { this.saveCompleted = value; }

        internal EventHandler<EventArgs> FillGetter() { return this.saveCompleted; }

        internal void PopIssuer(DataCollection family, string fileName, SecureString password) { this.Load(family, fileName, password); }

        /// <summary>
        /// Imports a GEDCOM file, writing its import log under the given name.
        /// </summary>
        internal void CalculateIssuer(DataCollection family, string fileName, Encoding encoding, string logName) { this.ImportWith(family, fileName, ImportTextType(fileName), encoding, logName); }

        /// <summary>
        /// The reader for a GEDCOM or FTW text file the import dialog took: the detected type, an
        /// incomplete FTW text file still to the FTW text reader and any other GEDCOM the
        /// dialog accepts to the general GEDCOM reader.
        /// </summary>
        private static DatabaseFileType ImportTextType(string fileName)
        {
            DatabaseFileType type = global::FileFormatDetection.FileFormatDetector.DetectFormat(fileName);
            if (type == DatabaseFileType.FTWTextIncomplete) return DatabaseFileType.FTWText;
            return type == DatabaseFileType.GedcomIncomplete || type == DatabaseFileType.GedcomUnsupportedVersion || type == DatabaseFileType.GedcomInvalid ? DatabaseFileType.GedcomUnknown : type;
        }

        internal void CustomizeIssuer(DataCollection family, string fileName, Encoding encoding) { this.Import(family, fileName, DatabaseFileType.Fhs, encoding); }

        internal void FillIssuer(DataCollection family, string fileName, int fileType) { this.Import(family, fileName, (DatabaseFileType)fileType, null); }

        internal void InsertIssuer(DataCollection family, string fileName, SecureString password) { this.SaveWithPassword(family, fileName, password); }

        internal void PushIssuer(DataCollection family, string fileName) { this.Save(family, fileName); }

        internal void TestIssuer() { this.Close(); }

        internal void InterruptIssuer() { this.CloseDatabase(); }

        internal void InstantiateIssuer() { this.OpenDatabase(); }

        internal bool CalcGetter() { return this.IsLoaded(); }

        internal bool RestartGetter() { return this.IsSaved(); }

        internal bool OrderGetter() { return this.IsNewerVersion(); }

        internal bool InitGetter() { return this.IsWrongPassword(); }

        internal bool ReflectGetter() { return this.IsCorrupt(); }

        internal bool ForgotIssuer() { return this.HasBackup(); }

        internal string EnableIssuer() { return this.GetBackupFileName(); }

        internal bool NewIssuer(string fileName) { return this.IsCurrentFile(fileName); }

        internal bool LogoutIssuer() { return this.HasChanges(); }

        internal void SelectIssuer() { this.SetLastAccess(DateTime.Now, false); }

        /// <summary>
        /// Writes the family's data file into the working folder.
        /// </summary>
        internal void IncludeIssuer(DataCollection family)
        {
            Directory.CreateDirectory(this.workingFolder);
            global::Persistence.CollectionStorage.SaveCollection(family, this.workingFolder);
        }

        /// <summary>
        /// Reads the family written to the folder, as a new collection.
        /// </summary>
        internal DataCollection SortIssuer(string folder)
        {
            return global::Persistence.CollectionStorage.LoadCollection(folder);
        }

        private void ImportWith(DataCollection family, string fileName, DatabaseFileType fileType, Encoding encoding, string logName)
        {
            this.Read(() => this.ImportFile(fileName, fileType, encoding, logName), family, false);
        }

        /// <summary>
        /// Runs a load or import; the tree read is put into the family when it ends, on the thread
        /// that started it, and then the completion is told.
        /// </summary>
        private void Read(Func<DataCollection> read, DataCollection family, bool keepsFile)
        {
            this.ResetState();
            this.Run(read, (value, failed) =>
            {
                this.corrupt |= failed;
                var result = (DataCollection)value;
                if (result != null)
                {
                    CopyInto(result, family);
                    // The people's links to each other are rebuilt from the tree's relationships.
                    global::FamilyTreeLoading.FamilyTreeLoader2.LoadFamilyTree(family);
                    // The tree opens on the person it was saved on (the readers give their home
                    // person), else on its first person.
                    family.PeopleCollection.Current = family.PeopleCollection.Find(family.FamilyProperties.CurrentPersonId, family.PeopleCollection.FirstOrDefault());
                    this.lastFamily = family;
                    this.savedHash = keepsFile ? ChangeComparer.GetHashCode(family) : 0;
                    this.loaded = true;
                }
                this.OnPropertyChanged(nameof(FullyQualifiedFileName));
                this.loadCompleted?.Invoke(this, EventArgs.Empty);
            });
        }

        /// <summary>
        /// Runs the work at once, or in the background when so set, and hands its result to the
        /// completion, with whether it failed.
        /// </summary>
        private void Run(Func<object> work, Action<object, bool> completed)
        {
            if (!this.background)
            {
                object result;
                try
                {
                    result = work();
                }
                catch (Exception)
                {
                    completed(null, true);
                    return;
                }
                completed(result, false);
                return;
            }
            var worker = new BackgroundWorker();
            worker.DoWork += (sender, e) => e.Result = work();
            worker.RunWorkerCompleted += (sender, e) => completed(e.Error == null ? e.Result : null, e.Error != null);
            worker.RunWorkerAsync();
        }

        /// <summary>
        /// Unpacks the tree file into the working folder and reads it; null when it cannot be
        /// opened, with the reason in the state.
        /// </summary>
        private DataCollection LoadFile(string fileName, SecureString password)
        {
            this.CloseDatabase();
            this.ClearWorkingFolder();
            Directory.CreateDirectory(this.workingFolder);

            bool verificationFailed;
            bool damaged;
            try
            {
                global::Packaging.Bundling.PackageHelper.LoadPackageParts(fileName, this.workingFolder, PlainText(password), out verificationFailed, out damaged);
            }
            catch (Exception)
            {
                this.corrupt = true;
                return null;
            }
            if (verificationFailed)
            {
                this.wrongPassword = true;
                return null;
            }
            if (damaged)
            {
                this.corrupt = true;
                return null;
            }

            DataCollection family;
            try
            {
                family = global::Persistence.CollectionStorage.LoadCollection(this.workingFolder);
            }
            catch (Exception)
            {
                family = null;
            }
            if (family == null)
            {
                this.corrupt = true;
                return null;
            }

            // The file's version decides: the current one loads as it is, a newer or unreadable
            // one is refused, an older one is upgraded after a copy of the file is kept.
            string currentVersion = global::Localization3.StringTable.cwao(206648);
            string fileVersion = family.FileProperties?.Version;
            double version = 0;
            if (fileVersion != currentVersion)
            {
                double current;
                if (!double.TryParse(fileVersion, NumberStyles.Float, CultureInfo.InvariantCulture, out version))
                {
                    this.unrecognizedVersion = true;
                    return null;
                }
                if (double.TryParse(currentVersion, NumberStyles.Float, CultureInfo.InvariantCulture, out current) && version > current)
                {
                    this.newerVersion = true;
                    return null;
                }
            }

            try
            {
                this.OpenDatabase();
            }
            catch (Exception)
            {
                this.CloseDatabase();
                File.Delete(this.GetDatabasePath());
                this.OpenDatabase();
                this.repaired = true;
            }

            this.fullyQualifiedFileName = Path.GetFullPath(fileName);
            this.password = password;

            if (fileVersion != currentVersion)
            {
                this.backupFileName = Path.Combine(Path.GetDirectoryName(this.fullyQualifiedFileName),
                    string.Format(CultureInfo.InvariantCulture, "{0} ({1}){2}", Path.GetFileNameWithoutExtension(fileName), fileVersion, Path.GetExtension(fileName)));
                File.Copy(this.fullyQualifiedFileName, this.backupFileName, true);
                // The upgrade opens the database itself.
                this.CloseDatabase();
                this.Upgrade(family, version);
                this.OpenDatabase();
            }
            return family;
        }

        /// <summary>
        /// The readers of other programs' files (FileLoader.Import.cs) and the upgrade of an older
        /// tree file (FileLoader.Upgrade.cs); each comes into the build once the code it calls does.
        /// </summary>
        partial void ReadFile(string fileName, DatabaseFileType fileType, Encoding encoding, string logName, DataCollection family, ref bool read);

        partial void Upgrade(DataCollection family, double version);

        /// <summary>
        /// Reads a file of another program by the reader of its type; null when the reader fails
        /// or there is none for the type.
        /// </summary>
        private DataCollection ImportFile(string fileName, DatabaseFileType fileType, Encoding encoding, string logName)
        {
            this.CloseDatabase();
            this.ClearWorkingFolder();
            this.fullyQualifiedFileName = string.Empty;
            this.password = null;
            this.backupFileName = null;
            this.OpenDatabase();

            var family = new DataCollection();
            bool read = false;
            this.ReadFile(fileName, fileType, encoding, logName, family, ref read);
            // A reader that writes each person's own relationships, as a file older than 11.3
            // holds them, has them made into the tree's links by that upgrade's step.
            if (read && family.PeopleCollection.Any(p => p.Relationships.Count > 0))
            {
                global::FamilyTreeExport3.FamilyTreeExporter.RunUpgradeToVersion113(family, new global::FamilyTreeExport3.FamilyTreeExporter.FactSource(family, 0), 0);
            }
            return read ? family : null;
        }

        /// <summary>
        /// Writes the family's data file and packs the working folder into the tree file.
        /// </summary>
        private bool SaveFile(DataCollection family, string fileName, SecureString password)
        {
            DateTime now = DateTime.Now;
            family.FileProperties.Version = global::Localization3.StringTable.cwao(206648);
            if (family.FileProperties.CreatedDate == default(DateTime))
            {
                family.FileProperties.CreatedDate = now;
            }
            family.FileProperties.LastSavedDate = now;
            family.FamilyProperties.CurrentPersonId = family.PeopleCollection.Current?.Id;

            Directory.CreateDirectory(this.workingFolder);
            global::Persistence.CollectionStorage.SaveCollection(family, this.workingFolder);

            // The database is closed while its file is packed, then opened again.
            bool wasOpen = this.database != null;
            this.CloseDatabase();
            bool packed;
            try
            {
                packed = global::Packaging.Bundling.PackageHelper.PackDirectory(fileName, this.workingFolder, PlainText(password));
            }
            finally
            {
                if (wasOpen)
                {
                    this.OpenDatabase();
                }
            }
            if (!packed || this.backupMode)
            {
                return packed;
            }

            this.fullyQualifiedFileName = Path.GetFullPath(fileName);
            this.password = password;
            this.lastFamily = family;
            this.savedHash = ChangeComparer.GetHashCode(family);
            return true;
        }

        /// <summary>
        /// The package's encryption takes the password as text.
        /// </summary>
        private static string PlainText(SecureString password)
        {
            return password == null ? null : SecureStringHelper.ExecuteWithInsecureString(password, text => text);
        }

        /// <summary>
        /// Puts the tree read into the family the program shows.
        /// </summary>
        private static void CopyInto(DataCollection source, DataCollection target)
        {
            target.PeopleCollection = source.PeopleCollection;
            target.RelationshipCollection = source.RelationshipCollection;
            target.SourceCollection = source.SourceCollection;
            target.RepositoryCollection = source.RepositoryCollection;
            target.AuthorCollection = source.AuthorCollection;
            target.PackagedFileCollection = source.PackagedFileCollection;
            target.TaskCollection = source.TaskCollection;
            target.FamilyProperties = source.FamilyProperties;
            target.FileProperties = source.FileProperties;
            target.FamilyId = source.FamilyId;
        }

        private void ClearWorkingFolder()
        {
            if (Directory.Exists(this.workingFolder))
            {
                foreach (string file in Directory.GetFiles(this.workingFolder))
                {
                    File.Delete(file);
                }
                foreach (string folder in Directory.GetDirectories(this.workingFolder))
                {
                    Directory.Delete(folder, true);
                }
            }
        }

        private void ResetState()
        {
            this.loaded = false;
            this.newerVersion = false;
            this.wrongPassword = false;
            this.corrupt = false;
            this.unrecognizedVersion = false;
            this.repaired = false;
        }
    }
}
