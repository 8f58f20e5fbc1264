/*
 * Upgrades a family-tree data collection saved before version 5 by copying its legacy media files
 * into one target folder and rebuilding the packaged-file records around them. Files from three
 * source folders are copied, and each old full path is mapped to its new path. Every photo,
 * attachment and audio/video entry, from people and from the collection-level obsolete lists, then
 * gets a new record with a fresh id keyed by its old relative path. Later passes use that id map
 * to repoint the obsolete property records, attach properties to the new files and relink each
 * person. The obsolete lists are cleared only at the end, because the earlier steps read them.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Telvozo.MyFamilyTree;
using FileIo;
using Localization3;
using PackagedFileHelpers;

namespace FamilyTreeExport3
{
    internal abstract partial class FamilyTreeExporter
    {
        /// <summary>
        /// The sender must be a DataCollection, or the cast below throws; folder is used both as a
        /// string and as an object for the path helpers.
        /// </summary>
        private static void ConvertLegacyPackagedFiles(object sender, double version, object folder)
        {
            // Collections already at version 5 or later are left untouched, so running the upgrade
            // again on the same data does nothing.
            if (version >= 5d)
                return;

            var dataCollection = (DataCollection)sender;

            var firstFolder = (string)CombinePaths(folder, StringTable.cwao(273234));
            var secondFolder = Path.Combine((string)folder, StringTable.cwao(274020));
            var thirdFolder = Path.Combine((string)folder, (string)GetLocalizedText(274046));
            var targetFolder = CombinePaths(folder, GetLocalizedText(137486));
            // The source and target folders are created first, so the file listings below run on
            // existing directories even when a legacy folder was never written.
            Directory.CreateDirectory((string)folder);
            CreateDirectoryAt(firstFolder);
            Directory.CreateDirectory(secondFolder);
            CreateDirectoryAt(thirdFolder);
            CreateDirectoryAt(targetFolder);

            // Maps each source file's full path to the path returned by the copy, which is how the
            // later passes find the new location of a packaged file.
            var copiedFiles = new Dictionary<string, string>();
            // Maps an old relative path to the freshly issued id, so the property and person
            // passes can find the new record that replaces an old one.
            var newIds = new Dictionary<string, string>();

            var firstFiles = (string[])GetFilesIn(Path.Combine((string)folder, (string)GetLocalizedText(273234)));
            var secondFiles = Directory.GetFiles((string)CombinePaths(folder, GetLocalizedText(274020)));
            var thirdFiles = (string[])GetFilesIn(CombinePaths(folder, StringTable.cwao(274046)));

            var allFiles = new List<string>();
            allFiles.AddRange(firstFiles);
            allFiles.AddRange(secondFiles);
            allFiles.AddRange(thirdFiles);

            // Each listed file is copied into the target folder under a name resolved against the
            // collection, and the source is released only after its mapping is recorded.
            foreach (var filePath in allFiles)
            {
                string fileName = PackagedFileUtil.ResolveNameInCollection(filePath, sender, false);
                string copiedPath = FileHelpers.Copy(filePath, fileName, folder, GetLocalizedText(137486), false, false);
                copiedFiles.Add(filePath, copiedPath);
                ReleaseResource(filePath);
            }

            // Distinct removes the same object reached through both a person and the obsolete
            // list, but it does not merge different objects that share a path.
            var photos = dataCollection.PeopleCollection
                .SelectMany<Person, Photo>(item => DelegateCache.Selectors.GetPersonPhotos(item))
                .Union(dataCollection.ObsoletePhotoCollection)
                .Distinct()
                .Where(item => DelegateCache.Selectors.HasNonBlankPhotoPath(item))
                .ToList();
            var attachments = dataCollection.PeopleCollection
                .SelectMany<Person, Attachment>(item => DelegateCache.Selectors.GetPersonAttachments(item))
                .Union(dataCollection.ObsoleteAttachmentCollection)
                .Distinct()
                .Where(item => DelegateCache.Selectors.HasAttachmentFilePath(item))
                .ToList();
            var audioVideos = dataCollection.PeopleCollection
                .SelectMany<Person, AudioVideo>(item => DelegateCache.Selectors.GetPersonAudioVideo(item))
                .Union(dataCollection.ObsoleteAudioVideoCollection)
                .Distinct()
                .Where(item => DelegateCache.Selectors.HasAudioVideoFilePath(item))
                .ToList();

            // Photos are checked first, then attachments, then audio/video, so when several
            // entries share a relative path, the earliest in this order claims the id.
            var packagedFiles = new List<PackagedFile>();
            packagedFiles.AddRange(photos);
            packagedFiles.AddRange(attachments);
            packagedFiles.AddRange(audioVideos);

            foreach (var packagedFile in packagedFiles)
            {
                string newRelativePath;
                // A null full path becomes an empty string, so TryGetValue gets a non-null key,
                // and entries whose file was never copied are skipped.
                if (!copiedFiles.TryGetValue((string)GetPackagedFileFullPath(packagedFile) ?? string.Empty, out newRelativePath))
                    continue;

                var id = (string)GetResourceProvider();

                // Only the first entry per relative path creates a record; for example, two
                // people's separate photo objects both at "a.jpg" yield one new Photo and one id.
                if (IsBlankString(GetPackagedFileRelativePath(packagedFile)) || newIds.ContainsKey(packagedFile.RelativePath))
                    continue;

                newIds.Add((string)GetPackagedFileRelativePath(packagedFile), id);

                // The first of these three path checks that passes decides the new record's type,
                // whatever type the source entry had, and a path matching none of them gets an id
                // but no record.
                if (IsSafePath(GetPackagedFileRelativePath(packagedFile)))
                {
                    var photo = new Photo
                    {
                        RelativePath = newRelativePath,
                        FileName = (string)GetFileNameOf(packagedFile.RelativePath)
                    };
                    SetObjectBaseId(photo, id);

                    // The original file name is set only when the source entry is itself a Photo,
                    // and it falls back to the new relative path when the stored original was
                    // blank or never copied.
                    var obsoletePhoto = packagedFile as Photo;
                    if (obsoletePhoto != null)
                    {
                        string originalFileName;
                        if (!string.IsNullOrWhiteSpace((string)GetPackagedFileOriginalName(obsoletePhoto))
                            && copiedFiles.TryGetValue(Path.Combine((string)folder, (string)GetPackagedFileOriginalName(obsoletePhoto)), out originalFileName))
                            SetPackagedFileOriginalFileName(photo, originalFileName);
                        else
                            SetPackagedFileOriginalFileName(photo, GetPackagedFileRelativePath(photo));
                    }

                    dataCollection.PackagedFileCollection.Add(photo);
                }
                else if (IsSupportedPath(GetPackagedFileRelativePath(packagedFile)))
                {
                    // The new audio/video record keeps the file name taken from the old relative
                    // path but points at the copied location.
                    var audioVideo = new AudioVideo();
                    SetPackagedFileRelativePath(audioVideo, newRelativePath);
                    SetPackagedFileName(audioVideo, GetFileNameOf(GetPackagedFileRelativePath(packagedFile)));
                    SetObjectBaseId(audioVideo, id);
                    dataCollection.PackagedFileCollection.Add(audioVideo);
                }
                else if (IsAccessiblePath(GetPackagedFileRelativePath(packagedFile)))
                {
                    var attachment = new Attachment { RelativePath = newRelativePath };
                    SetPackagedFileName(attachment, Path.GetFileName((string)GetPackagedFileRelativePath(packagedFile)));
                    SetObjectBaseId(attachment, id);
                    dataCollection.PackagedFileCollection.Add(attachment);
                }
            }

            // Property records are renamed from old relative paths to new ids before the matching
            // pass below, which looks them up by file id.
            foreach (var idProperties in dataCollection.ObsoletePackagedFilePropertiesCollection)
            {
                string newId;
                if (newIds.TryGetValue((string)GetIdPropertiesId(idProperties) ?? string.Empty, out newId))
                    SetIdPropertiesId(idProperties, newId);
            }

            foreach (var packagedFile in dataCollection.PackagedFileCollection)
            {
                var matchContext = new IdPropertiesMatchContext();
                matchContext.File = packagedFile;

                // The first matching property record wins if several carry the same id.
                var idProperties = dataCollection.ObsoletePackagedFilePropertiesCollection.FirstOrDefault(item => matchContext.HasFileId(item));
                var properties = idProperties != null ? idProperties.Properties : null;

                if (properties == null)
                    DisposeResource(packagedFile);
                else
                    packagedFile.Properties = properties;

                // Tags are emptied here so the person pass can refill them with the ids of the
                // people linked to each file.
                ClearStringCollection(packagedFile.Properties.ObsoleteTags);
            }

            // Each person's obsolete entries are resolved through the old relative path, then the
            // new id, then the new record, and the person is linked to that new record.
            foreach (var person in dataCollection.PeopleCollection)
            {
                var obsoleteFiles = new List<PackagedFile>();
                obsoleteFiles.AddRange(person.ObsoletePhotos.Where(item => DelegateCache.Selectors.HasPhotoFilePath(item)));
                obsoleteFiles.AddRange(person.ObsoleteAttachments.Where(item => DelegateCache.Selectors.HasAttachmentFileName(item)));
                obsoleteFiles.AddRange(person.ObsoleteAudioVideo.Where(item => DelegateCache.Selectors.HasAudioVideoFileName(item)));

                foreach (var obsoleteFile in obsoleteFiles)
                {
                    var fileContext = new PackagedFileMatchContext();
                    // TryGetValue writes straight into the context's NewId, which the lookup
                    // lambda on the next step reads.
                    if (!newIds.TryGetValue(obsoleteFile.RelativePath ?? string.Empty, out fileContext.NewId))
                        continue;

                    var newFile = dataCollection.PackagedFileCollection.FirstOrDefault(item => fileContext.HasNewId(item));
                    if (newFile == null)
                        continue;

                    ((PackagedFileProperties)GetPackagedProperties(newFile)).ObsoleteTags.Add((string)GetObjectId(person));
                    // The new file is tagged with the person's id and the person lists the file's
                    // id, so the link is kept on both sides.
                    person.Multimedia.Add((string)GetObjectId(newFile));

                    var obsoletePhoto = obsoleteFile as Photo;
                    // When a person has several avatar photos, the last one processed sets the
                    // primary image.
                    if (obsoletePhoto != null && IsPhotoAvatar(obsoletePhoto))
                        SetPersonPrimaryImageId(person, GetObjectId(newFile));
                }

                // A person's obsolete lists are emptied only after all of that person's entries
                // have been relinked.
                ClearPhotoCollection(person.ObsoletePhotos);
                ClearAttachmentCollection(person.ObsoleteAttachments);
                ClearAudioVideoCollection(person.ObsoleteAudioVideo);
            }

            // The collection-level obsolete lists are cleared last, since the gathering, property
            // and matching steps above all read them.
            ClearPhotoCollection(dataCollection.ObsoletePhotoCollection);
            ClearAttachmentCollection(dataCollection.ObsoleteAttachmentCollection);
            ClearAudioVideoCollection(dataCollection.ObsoleteAudioVideoCollection);
            ClearIdPropertiesList(dataCollection.ObsoletePackagedFilePropertiesCollection);
        }
    }
}
