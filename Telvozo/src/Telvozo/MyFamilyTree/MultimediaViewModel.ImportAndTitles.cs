/*
 * Imports files into the family tree's shared multimedia collection, attaches photos to the
 * current person, and lists photo titles and paths from the view model's item source. Import and
 * attach both add each newly created PackagedFile to FamilyTreeContext.Instance.Multimedia and to
 * itemSource, then call RefreshMultimedia once after the loop. Attaching also starts primary-image
 * selection when the person has none.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FamilyTree.Persistence;
using Imaging;
using PackagedFileHelpers;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// Provides a view of an underlying collection of <see cref="PackagedFile"/> objects.
    /// </summary>
    public sealed partial class MultimediaViewModel : IdBase, IDisposable
    {
        /// <summary>
        /// Files for which CreatePackagedFile returns null are skipped, and the refresh runs only
        /// if at least one file was added.
        /// </summary>
        internal void ImportMultimediaFiles(List<string> files)
        {
            bool fileAdded = false;
            foreach (string file in files)
            {
                PackagedFile packageItem = PackagedFileUtil.CreatePackagedFile(file, FamilyTreeContext.Instance.Family, null, null, null);
                if (null == packageItem)
                    continue;
                fileAdded = true;
                FamilyTreeContext.Instance.Multimedia.Add(packageItem);
                itemSource.Add(packageItem.FullyQualifiedPath);
            }
            if (fileAdded)
                RefreshMultimedia();
        }
        internal void AddPhotosToPerson(List<string> files)
        {
            bool photoAdded = false;
            int newPhotoCount = 0;
            string newPhotoId = string.Empty;
            Person person = FamilyTreeContext.Instance.People.Current;
            foreach (string file in files)
            {
                bool fileAdded = false;
                // An already packaged file is reused, so it is linked to the person without being
                // added a second time to Multimedia or itemSource.
                if (!PackagedFileUtil.TryFindExistingFile(file, FamilyTreeContext.Instance.Family, out PackagedFile packageItem))
                {
                    packageItem = PackagedFileUtil.CreatePackagedFile(file, FamilyTreeContext.Instance.Family, null, null, null);
                    fileAdded = true;
                }
                // The person is associated to the photo.
                if (packageItem is Photo photo)
                {
                    photoAdded = true;
                    if (fileAdded)
                    {
                        FamilyTreeContext.Instance.Multimedia.Add(photo);
                        itemSource.Add(photo.FullyQualifiedPath);
                    }
                    RaiseAllPropertiesChanged();
                    person.Multimedia.Add(photo.Id);
                    ++newPhotoCount;
                    // newPhotoId keeps an id only while exactly one photo has been attached; for
                    // example, photos A then B give A, then an empty string.
                    newPhotoId = 1 == newPhotoCount ? photo.Id : string.Empty;
                }
            }
            if (photoAdded)
                RefreshMultimedia();
            // Attach the primary photo if no primary photo exists.
            if (string.IsNullOrWhiteSpace(person.PrimaryImageId) && 0 < newPhotoCount)
            {
                // With no items the method returns without a second refresh. With exactly one
                // item, that id becomes primary and the old face data is cleared before the face
                // picker opens. With more items, the primary image picker is shown.
                switch (ItemsList.Count)
                {
                    case 0: return;
                    case 1:
                        person.PrimaryImageId = newPhotoId;
                        person.HasFace = false;
                        person.Face = null;
                        ImageHelper.ShowFacePicker(person, null);
                        break;
                    default:
                        ImageHelper.ShowPrimaryImagePicker(person, null);
                        break;
                }
                RefreshMultimedia();
            }
        }
        /// <summary>
        /// Maps each photo's path to its title, or to the file name when Title is null, plus a flag
        /// that is true when Title is null or whitespace. A whitespace title is kept as the text
        /// but still flagged. Repeated paths keep their first entry.
        /// </summary>
        internal Dictionary<string, Tuple<string, bool>> GetUniqueItemTitles()
        {
            Dictionary<string, Tuple<string, bool>> returnValue = new Dictionary<string, Tuple<string, bool>>();
            foreach (MultimediaItemViewModel item in itemSource.Items.Where(mi => PackagedFileType.Photo == mi.PackagedFile.Type))
                if (!returnValue.ContainsKey(item.PackagedFile.FullyQualifiedPath))
                    returnValue.Add(item.PackagedFile.FullyQualifiedPath, Tuple.Create(item.PackagedFile.Properties.Title ?? item.PackagedFile.FileName, string.IsNullOrWhiteSpace(item.PackagedFile.Properties.Title)));
            return returnValue;
        }
        /// <summary>
        /// Photo paths come in itemSource order, and duplicates are kept.
        /// </summary>
        internal List<string> GetItemPaths()
        {
            List<string> photoFiles = new List<string>();
            foreach (MultimediaItemViewModel item in itemSource.Items.Where(mi => PackagedFileType.Photo == mi.PackagedFile.Type))
                photoFiles.Add(item.PackagedFile.FullyQualifiedPath);
            return photoFiles;
        }
        /// <summary>
        /// Returns true only when ConvertToXps completes; any exception is caught and reported as
        /// false.
        /// </summary>
        bool TryCopyFile(string sourceFilePath, string destinationFilePath)
        {
            bool returnValue = false;
            try
            {
                PdfConversion.FileCopier fileCopier = new PdfConversion.FileCopier();
                fileCopier.ConvertToXps(sourceFilePath, destinationFilePath);
                returnValue = true;
            }
            catch
            {
                returnValue = false;
            }
            return returnValue;
        }
    }
}
