/*
 * Migrates a family data collection saved before version 5 away from its obsolete per-person and
 * collection-level photo, attachment and audio-video lists into one packaged-file collection.
 * Files in three old subfolders are copied into a storage subfolder and deleted, with each old
 * path mapped to its new path. Every convertible obsolete entry whose file was copied becomes a
 * new object with a fresh id. Old property records are then re-keyed, files get properties, and
 * people get tags, multimedia links and a primary image. Each step reads maps or lists that the
 * earlier steps fill, and all obsolete lists are cleared last.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Telvozo.MyFamilyTree
{
  public abstract partial class FileConversions
  {
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private static void ConvertLegacyPackagedFiles(object a, double version, object folder)
    {
      // The cast throws if a is not a DataCollection; later code reads both a and data, which are
      // the same object.
      DataCollection data = (DataCollection)a;

      // A version of 5 or more leaves the data unchanged; for example 4.5 is converted and 5.0
      // returns here, and a NaN version also returns.
      if (!(version < 5d))
      {
        return;
      }

      string oldFolderA = (string)CombinePath(folder, GetResourceString(215890));
      string oldFolderB = (string)CombinePath(folder, GetResourceString(215906));
      string oldFolderC = (string)CombinePath(folder, GetResourceString(215932));
      object storageFolder = CombinePath(folder, GetResourceString(31214));
      // The folders are created before they are listed, so the Directory.GetFiles call below does
      // not fail on a missing folder.
      Directory.CreateDirectory((string)folder);
      CreateDirectory(oldFolderA);
      Directory.CreateDirectory(oldFolderB);
      CreateDirectory(oldFolderC);
      CreateDirectory(storageFolder);

      // copiedFiles maps an old file's full path to the path that Copy returned; newIds maps an
      // old relative path to its newly created id.
      Dictionary<string, string> copiedFiles = new Dictionary<string, string>();
      Dictionary<string, string> newIds = new Dictionary<string, string>();

      string[] filesA = (string[])GetFiles(CombinePath(folder, GetResourceString(215890)));
      string[] filesB = (string[])GetFiles(CombinePath(folder, GetResourceString(215906)));
      string[] filesC = Directory.GetFiles((string)CombinePath(folder, GetResourceString(215932)));

      List<string> allFiles = new List<string>();
      allFiles.AddRange(filesA);
      allFiles.AddRange(filesB);
      allFiles.AddRange(filesC);

      foreach (string sourceFile in allFiles)
      {
        string targetName = PackagedFileHelpers.PackagedFileUtil.ResolveNameInCollection(sourceFile, a, false);
        string copiedPath = FileIo.FileHelpers.Copy(sourceFile, targetName, folder, GetResourceString(31214), false, false);
        copiedFiles.Add(sourceFile, copiedPath);
        // Each source file is deleted only after its copy has been recorded in copiedFiles.
        IOHelper.DeleteFile(sourceFile);
      }

      // Union and Distinct merge entries that sit both on a person and in the collection-level
      // list, so each is converted at most once.
      List<Photo> photos = data.PeopleCollection
        .SelectMany(person => person.ObsoletePhotos)
        .Union(data.ObsoletePhotoCollection)
        .Distinct()
        .Where(IsConvertiblePhoto)
        .ToList();
      List<Attachment> attachments = data.PeopleCollection
        .SelectMany(person => person.ObsoleteAttachments)
        .Union(data.ObsoleteAttachmentCollection)
        .Distinct()
        .Where(IsConvertibleAttachment)
        .ToList();
      List<AudioVideo> audioVideos = data.PeopleCollection
        .SelectMany(person => person.ObsoleteAudioVideo)
        .Union(data.ObsoleteAudioVideoCollection)
        .Distinct()
        .Where(IsConvertibleAudioVideo)
        .ToList();

      List<PackagedFile> legacyFiles = new List<PackagedFile>();
      legacyFiles.AddRange(photos);
      legacyFiles.AddRange(attachments);
      legacyFiles.AddRange(audioVideos);

      foreach (PackagedFile legacyFile in legacyFiles)
      {
        string newPath;
        // An entry whose file was not among the copied files produces no new object and no id.
        if (!copiedFiles.TryGetValue((string)GetFullyQualifiedPath(legacyFile), out newPath))
        {
          continue;
        }

        string id = (string)CreateId();
        // Entries sharing a relative path yield one object: the first takes the id and any later
        // one is skipped, so two people linking "a.jpg" end up sharing one file.
        if (newIds.ContainsKey((string)GetRelativePath(legacyFile)))
        {
          continue;
        }
        newIds.Add(legacyFile.RelativePath, id);

        // The type is chosen by path, testing photo, then audio-video, then attachment; a path
        // matching none still gets an id but no object.
        if (PackagedFile.IsPhotoFile((string)GetRelativePath(legacyFile)))
        {
          Photo photo = new Photo();
          SetRelativePath(photo, newPath);
          SetFileName(photo, IOHelper.ExtractFileName((string)GetRelativePath(legacyFile)));
          SetObjectId(photo, id);
          Photo oldPhoto = legacyFile as Photo;
          if (oldPhoto != null && oldPhoto.OriginalFileName != null)
          {
            // The original file name is set only when it points at a copied file.
            string originalPath;
            // The old original name is resolved against folder and is kept only when that file was
            // copied as well.
            if (copiedFiles.TryGetValue((string)CombinePath(folder, GetOriginalFileName(oldPhoto)), out originalPath))
            {
              SetOriginalFileName(photo, originalPath);
            }
          }
          data.PackagedFileCollection.Add(photo);
        }
        else if (IsAudioVideoFile(legacyFile.RelativePath))
        {
          AudioVideo audioVideo = new AudioVideo();
          audioVideo.RelativePath = newPath;
          audioVideo.FileName = Path.GetFileName((string)GetRelativePath(legacyFile));
          SetObjectId(audioVideo, id);
          data.PackagedFileCollection.Add(audioVideo);
        }
        else if (IsAttachmentFile(GetRelativePath(legacyFile)))
        {
          Attachment attachment = new Attachment();
          SetRelativePath(attachment, newPath);
          SetFileName(attachment, Path.GetFileName((string)GetRelativePath(legacyFile)));
          SetObjectId(attachment, id);
          data.PackagedFileCollection.Add(attachment);
        }
      }

      // Old property records whose id equals an old relative path take that file's new id; others
      // keep their id and match nothing below.
      foreach (IdProperties properties in data.ObsoletePackagedFilePropertiesCollection)
      {
        if (string.IsNullOrWhiteSpace((string)GetIdPropertiesId(properties)))
        {
          continue;
        }

        string newId;
        if (newIds.TryGetValue((string)GetIdPropertiesId(properties), out newId))
        {
          SetIdPropertiesId(properties, newId);
        }
      }

      // This loop covers every packaged file in the collection, including any that were present
      // before this conversion.
      foreach (PackagedFile file in data.PackagedFileCollection)
      {
        IdProperties obsolete = data.ObsoletePackagedFilePropertiesCollection
          .FirstOrDefault(p => (string)GetIdPropertiesId(p) == file.Id);
        // A file is given default properties only when no old record matches it or that record has
        // no properties. Otherwise it takes the old record's properties.
        if (obsolete == null || obsolete.Properties == null)
        {
          AssignDefaultProperties(file);
        }
        else
        {
          file.Properties = obsolete.Properties;
        }
        // Tags are normalized after either branch, so copied old properties are normalized too.
        NormalizeTags(((PackagedFileProperties)GetPackagedFileProperties(file)).Tags);
      }

      // The family photo gets fresh empty properties, and its path points at the copied file or is
      // set to empty when its file was not copied.
      if (data.FamilyProperties.HasPhoto)
      {
        Photo familyPhoto = ((FamilyProperties)GetFamilyProperties(a)).Photo;
        familyPhoto.Properties = new PackagedFileProperties();
        string familyPhotoPath;
        if (copiedFiles.TryGetValue(familyPhoto.FullyQualifiedPath, out familyPhotoPath))
        {
          SetRelativePath(familyPhoto, familyPhotoPath);
        }
        else
        {
          ((FamilyProperties)GetFamilyProperties(a)).Photo.RelativePath = string.Empty;
        }
      }

      foreach (Person person in data.PeopleCollection)
      {
        List<PackagedFile> linkedFiles = new List<PackagedFile>();
        linkedFiles.AddRange(person.ObsoletePhotos.Where(IsLinkedPhoto));
        linkedFiles.AddRange(person.ObsoleteAttachments.Where(IsLinkedAttachment));
        linkedFiles.AddRange(person.ObsoleteAudioVideo.Where(IsLinkedAudioVideo));

        foreach (PackagedFile linkedFile in linkedFiles)
        {
          string id;
          // Links go through the old relative path to the new id and then to the new object; a
          // missing step skips the link.
          if (!newIds.TryGetValue((string)GetRelativePath(linkedFile), out id))
          {
            continue;
          }

          PackagedFile file = data.PackagedFileCollection.FirstOrDefault(f => f.Id == id);
          if (file == null)
          {
            continue;
          }

          ((PackagedFileProperties)GetPackagedFileProperties(file)).Tags.Add((string)GetObjectId(person));
          person.Multimedia.Add(file.Id);

          Photo linkedPhoto = linkedFile as Photo;
          // An avatar photo becomes the primary image; if several do, the last one processed wins.
          if (linkedPhoto != null && linkedPhoto.ObsoleteIsAvatar)
          {
            SetPrimaryImageId(person, GetObjectId(file));
          }
        }

        person.ObsoletePhotos.Clear();
        person.ObsoleteAttachments.Clear();
        person.ObsoleteAudioVideo.Clear();
      }

      // The collection-level lists are cleared only now because the steps above still read them.
      data.ObsoletePhotoCollection.Clear();
      data.ObsoleteAttachmentCollection.Clear();
      data.ObsoleteAudioVideoCollection.Clear();
      data.ObsoletePackagedFilePropertiesCollection.Clear();
    }
  }
}
