using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Controls;
using FamilyLinks;
using FamilyTree.Persistence;
using FileExtensions;
using FileIo;
using Navigation;
using PackagedFileHelpers;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// The state of the multimedia page: the entries shown, the current entry and person, the
    /// view mode, sorting, the edit flags of the picture being edited, and the controls of the
    /// page the document and rich-text previews are shown in.
    /// </summary>
    public sealed partial class MultimediaViewModel : IdBase, IDisposable
    {
        #region Fields

        /// <summary>The entries of the page and the view that sorts and groups them.</summary>
        private readonly MultimediaItemSource itemSource = new MultimediaItemSource();

        /// <summary>The tags the list may be narrowed to.</summary>
        private readonly ObservableCollection<TagViewModel> tagItems = new ObservableCollection<TagViewModel>();

        /// <summary>The temporary XPS files opened for the document preview.</summary>
        private readonly List<string> loadedPageUris = new List<string>();

        private MultimediaItemViewModel currentItem;
        private MultimediaItemViewModel subscribedItem;
        private MultimediaItemViewModel previousItem;
        private Person currentPerson;

        /// <summary>
        /// The view mode: 0 every file, 1 files by the object they belong to, 2 by folder, 3 by
        /// details, 4 by type, 10 the files of the current person.
        /// </summary>
        private int editFlags;

        /// <summary>30 adds a new adjustment to the last one; any other mode replaces it.</summary>
        private int adjustmentMode;

        private int adjustmentCount;
        private string pendingAdjustment;
        private string sortProperty;
        private bool sortAscending = true;

        /// <summary>The COM class the document preview converts office files with.</summary>
        private Type itemType;

        private bool isResetting;
        private bool isInitialized;
        private bool isRotated;
        private bool isCropChanged;
        private bool isAdjustmentChanged;
        private bool isSharpnessChanged;
        private bool isSoftnessChanged;
        private bool isPendingSave;
        private bool isDirty;
        private bool enableCrop;
        private bool enableMagnifier;
        private bool showRedEye;

        #endregion

        #region Properties

        /// <summary>
        /// The entry shown and edited; setting it moves the change handlers from the old entry
        /// to the new one.
        /// </summary>
        public MultimediaItemViewModel CurrentItem
        {
            get => this.currentItem;
            set
            {
                if (this.currentItem == value)
                    return;
                UnsubscribeItemEvents();
                if (this.subscribedItem != null)
                    DetachItemHandler(this.subscribedItem, OnItemPropertyChanged);
                this.previousItem = this.currentItem;
                this.currentItem = value;
                this.subscribedItem = value;
                if (this.subscribedItem != null)
                    this.subscribedItem.PropertyChanged += OnItemPropertyChanged;
                SubscribeItemEvents();
                OnPropertyChanged(nameof(CurrentItem));
                OnPropertyChanged(nameof(IsImage));
            }
        }

        /// <summary>The person whose files mode 10 shows.</summary>
        public Person CurrentPerson
        {
            get => this.currentPerson;
            set { if (this.currentPerson == value) { return; } this.currentPerson = value; OnPropertyChanged(nameof(CurrentPerson)); }
        }

        /// <summary>The current entry is a picture the page can edit.</summary>
        public bool IsImage => PackagedFile.IsImageFile(this.currentItem?.PackagedFile);

        public bool EnableCrop
        {
            get => this.enableCrop;
            set { if (this.enableCrop == value) { return; } this.enableCrop = value; OnPropertyChanged(nameof(EnableCrop)); }
        }

        internal bool EnableMagnifier
        {
            get => this.enableMagnifier;
            set { if (this.enableMagnifier == value) { return; } this.enableMagnifier = value; OnPropertyChanged(nameof(EnableMagnifier)); }
        }

        internal bool ShowRedEye
        {
            get => this.showRedEye;
            set { if (this.showRedEye == value) { return; } this.showRedEye = value; OnPropertyChanged(nameof(ShowRedEye)); }
        }

        /// <summary>The view mode (see <see cref="editFlags"/>), set by the page that shows it.</summary>
        internal int ViewMode
        {
            get => this.editFlags;
            set => this.editFlags = value;
        }

        /// <summary>The entries of the page.</summary>
        public IList<MultimediaItemViewModel> ItemsList => this.itemSource.Items;

        /// <summary>The control of the page that shows documents (set by the page).</summary>
        internal DocumentViewer DocumentViewer { get; set; }

        /// <summary>The control of the page that shows rich text (set by the page).</summary>
        internal RichTextBox Rtb { get; set; }

        #endregion

        #region Context and view

        private static object GetContext() => FamilyTreeContext.Instance;

        private static object GetDataQueries(object context) => ((FamilyTreeContext)context).GetFamilyView();

        private static object GetNames(Person person) => person?.Names;

        private static object GetCitations(Person person) => person?.Citations;

        private static ViewNavigator.ViewName GetCurrentPage(ViewNavigator navigator) => navigator.CurrentView;

        /// <summary>The page of the view mode: mode 10 is the person's photos page.</summary>
        private ViewNavigator.ViewName GetPage() => this.editFlags == 10 ? ViewNavigator.ViewName.PersonPhotosAndStoryView : ViewNavigator.ViewName.Multimedia;

        private static void ClearSorting(MultimediaItemSource source) => source.ClearSorting();

        private static void ClearGrouping(MultimediaItemSource source) => source.ClearGrouping();

        /// <summary>Groups the entries by the one property given.</summary>
        private static void ApplyGroup(MultimediaItemSource source, string[] properties) => source.SetGroups(properties);

        /// <summary>Groups the entries by each property in turn.</summary>
        private static void ApplyGroups(MultimediaItemSource source, string[] properties) => source.SetGroups(properties);

        private static void ForgetItem(MultimediaItemSource source, MultimediaItemViewModel item) => source.Remove(item);

        private void SelectByPath(MultimediaItemSource source, string path)
        {
            CurrentItem = source.FindFirst(null, item => item.PackagedFile != null && FileHelpers.IsSamePath(item.PackagedFile.FullyQualifiedPath, path));
        }

        /// <summary>The entry shows the same file for the same object as the current entry.</summary>
        private bool MatchesItem(MultimediaItemViewModel item)
        {
            return this.currentItem != null && item?.PackagedFile != null && this.currentItem.PackagedFile != null
                && item.PackagedFile.Id == this.currentItem.PackagedFile.Id && item.ObjectReference == this.currentItem.ObjectReference;
        }

        /// <summary>The entry passes the filter the page applies.</summary>
        private bool MatchesFilter(MultimediaItemViewModel item) => this.itemSource.PassesFilter(item);

        private void UpdateSelection()
        {
            foreach (MultimediaItemViewModel item in this.itemSource.Items)
                item.Selected = item == this.currentItem;
        }

        private void RaiseItemsChanged() => OnPropertyChanged(nameof(ItemsList));

        private void ReloadMultimediaCollection() => RefreshMultimedia();

        /// <summary>
        /// Writes the tree, so a change to a person's pictures is kept.
        /// </summary>
        private static void SaveChanges()
        {
            FamilyTreeContext context = FamilyTreeContext.Instance;
            context.FileLoader.Save(context.Family, context.FileLoader.FullyQualifiedFileName);
        }

        #endregion

        #region Edits of the current picture

        /// <summary>
        /// Writes the brightness and contrast set on the current picture into a new file, as the
        /// other edits do, and points the picture at it.
        /// </summary>
        internal void SaveAdjustments()
        {
            if (!this.IsImage || !(this.currentItem.PackagedFile is Photo photo))
                return;

            var filename = photo.GetNewFilePath();
            var tempFile = photo.GetTemporaryFilename();
            FileHelpers.Copy(photo.FullyQualifiedPath, tempFile, false);
            PhotoEffects.PhotoEditor.Contrast(tempFile, filename, this.currentItem.Brightness, this.currentItem.Contrast);
            this.currentItem.Brightness = 0f;
            ResetItemAdjustments();
            ResetFlags();
            SavePhoto(photo, filename, false);
        }

        private static void DetachItemHandler(MultimediaItemViewModel item, PropertyChangedEventHandler handler) => item.PropertyChanged -= handler;

        private static void SetSharpness(MultimediaItemViewModel item, float value) => item.Sharpness = value;

        private static void SetExposure(MultimediaItemViewModel item, float value) => item.Exposure = value;

        private static void SetHue(MultimediaItemViewModel item, float value) => item.Hue = value;

        private static void SetSaturation(MultimediaItemViewModel item, float value) => item.Saturation = value;

        private void OnCropDisabled()
        {
            this.isCropChanged = false;
        }

        private void OnMagnifierDisabled()
        {
            OnPropertyChanged(nameof(EnableMagnifier));
        }

        /// <summary>
        /// An adjustment of the current picture changed: it is counted and remembered as the
        /// pending one until the picture is saved.
        /// </summary>
        private void OnItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.adjustmentCount++;
            this.pendingAdjustment = e.PropertyName;
            this.isAdjustmentChanged = true;
            this.isSharpnessChanged |= e.PropertyName == nameof(MultimediaItemViewModel.Sharpness);
            this.isSoftnessChanged |= e.PropertyName == nameof(MultimediaItemViewModel.Softness);
            this.isPendingSave = true;
            this.isDirty = true;
        }

        private void OnCurrentItemHasChanged(object sender, PropertyChangedEventArgs e)
        {
            this.isDirty = true;
            OnPropertyChanged(nameof(CurrentItem));
        }

        private void OnCurrentItemPackagedFilePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.isDirty = true;
            OnPropertyChanged(nameof(CurrentItem));
        }

        private void OnCurrentItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.isDirty = true;
        }

        /// <summary>Closes the previews before files are removed.</summary>
        private void ReleaseResources() => ReleaseDocumentPages();

        private void PrepareForRemoval() => ReleaseDocumentPages();

        #endregion

        #region Files

        private static bool FileExists(PackagedFile file) => FileHelpers.FileExists(file.FullyQualifiedPath);

        private static bool IsFileOfType(string path, string extension) => FileExtensionFilter.MatchesExtension(path, extension);

        private static bool IsBlank(string text) => FileHelpers.IsBlank(text);

        private static string GetFolderPath(PackagedFile file) => Path.GetDirectoryName(file.FullyQualifiedPath);

        private static void LaunchPath(string path) => FileHelpers.Open(path);

        private static void LaunchFile(string path) => FileHelpers.Open(path);

        private static void DeleteFile(string path) => FileHelpers.DeleteFileIfNotBlank(path);

        private static string GetStorageLocation(PackagedFile file) => file.FullyQualifiedPath;

        /// <summary>A file on a network share is left where it is.</summary>
        private static bool IsSharedLocation(string path)
        {
            return !string.IsNullOrEmpty(path) && Path.IsPathRooted(path) && new Uri(Path.GetFullPath(path)).IsUnc;
        }

        /// <summary>A file kept only at a web address must be fetched before it opens.</summary>
        private static bool RequiresExtraction(PackagedFile file) => PackagedFileUtil.IsUnresolvedRemote(file);

        /// <summary>Fetches a web file into the tree and returns where it now lies.</summary>
        private static string ExtractFile(PackagedFile file)
        {
            PackagedFileUtil.TryImportFile(file, FamilyTreeContext.Instance.Family, true);
            return file.FullyQualifiedPath;
        }

        private static void SetHasPhoto(Person person, bool value) => person.HasFace = value;

        private static void SetPhoto(Person person, FaceBox face) => person.Face = face;

        #endregion

        #region Item predicates

        /// <summary>
        /// The tests and projections the page's queries use, kept once for all calls.
        /// </summary>
        private static class CachedDelegates
        {
            internal static class ItemPredicates
            {
                /// <summary>Tags that point at something narrow the list.</summary>
                internal static bool IncludeTag(TagViewModel tag) => tag?.LinkedItemId != null;

                /// <summary>Every file but the pictures made from another one.</summary>
                internal static bool IncludeFile(PackagedFile file) => file != null && !IsDerivedFile(file);

                internal static bool IncludeOtherFile(PackagedFile file) => IncludeFile(file);

                internal static bool IncludeFolderFile(PackagedFile file) => IncludeFile(file);

                internal static bool IncludeDetailFile(PackagedFile file) => IncludeFile(file);

                internal static bool IncludeTypedFile(PackagedFile file) => IncludeFile(file);

                internal static bool IncludePersonFile(PackagedFile file) => IncludeFile(file);

                internal static IEnumerable<string> GetMultimediaIds(IMultimedia owner) => owner.Multimedia ?? Enumerable.Empty<string>();

                internal static MultimediaItemViewModel CreateLinkedItem(IMultimedia owner, string id)
                {
                    return new MultimediaItemViewModel(FamilyTreeContext.Instance.Multimedia.Find(id), owner as ObjectBase);
                }

                internal static MultimediaItemViewModel CreateOtherItem(PackagedFile file) => new MultimediaItemViewModel(file);

                internal static string GetItemFileName(MultimediaItemViewModel item) => item.PackagedFile?.FileName;

                internal static IEnumerable<Citation> FactCitations(Fact fact) => fact.Citations?.Citations ?? Enumerable.Empty<Citation>();

                internal static IEnumerable<Citation> NameCitations(Name name) => name.Citations?.Citations ?? Enumerable.Empty<Citation>();

                /// <summary>A picture made from another picture of the tree (it names its parent).</summary>
                internal static bool IsDerivedFile(PackagedFile file) => file is Photo photo && !string.IsNullOrEmpty(photo.ParentId);

                /// <summary>A file other pictures were made from.</summary>
                internal static bool HasDerivedFiles(PackagedFile file) => FamilyTreeContext.Instance.Multimedia.Any(f => f is Photo photo && photo.ParentId == file.Id);

                internal static IEnumerable<string> DerivedFileIds(PackagedFile file)
                {
                    return FamilyTreeContext.Instance.Multimedia.OfType<Photo>().Where(photo => photo.ParentId == file.Id).Select(photo => photo.Id);
                }

                internal static bool IsGeneratedFile(PackagedFile file) => IsDerivedFile(file);

                internal static bool HasGeneratedFiles(PackagedFile file) => HasDerivedFiles(file);

                internal static IEnumerable<string> GeneratedFileIds(PackagedFile file) => DerivedFileIds(file);

                /// <summary>No object of the tree lists the file and it was not made from another.</summary>
                internal static bool IsUnusedFile(PackagedFile file)
                {
                    return !IsDerivedFile(file)
                        && !FamilyTreeContext.Instance.GetFamilyView().FlaggedMediaItems().Any(owner => owner.Multimedia != null && owner.Multimedia.Contains(file.Id));
                }
            }
        }

        #endregion
    }
}
