/*
 * Upgrades a loaded family-tree data collection from older database versions by rewriting obsolete
 * fields into their newer forms. Each conversion method first checks the file's database version
 * and returns at once unless that version falls in the range it handles, so a file is changed only
 * by steps for versions newer than itself. The DNA step moves obsolete haplogroup strings into
 * YDNA and MtDNA lists. The LDS step retypes spouse facts and copies packaged-file owners into
 * each person's multimedia list. The photo step moves multimedia files on disk to GUID-based
 * names, and the two date steps pass every fact, citation and obsolete source date through shared
 * helpers, reaching facts and citations through the context cast to IMyConverter.
 */
using System;
using CollectionUtilities;
using System.Linq;
using System.Collections.Generic;
using System.IO;

namespace Telvozo.MyFamilyTree
{
    public abstract partial class FileConversions
    {
        private static void ConvertDnaFormat(DataCollection file, double databaseVersion)
        {
            if (databaseVersion >= 7.3)
                return;
            foreach (Person person in file.PeopleCollection)
            {
                YDNA ydna = null;
                // A Y haplogroup other than Unknown becomes a YDNA entry; the check runs before
                // Biology is created, so a person with null Biology gets an empty Biology and no
                // YDNA entry.
                if (person.Biology != null && person.Biology.ObsoleteHaplogroupY != HaplogroupY.Unknown.ToString())
                {
                    ydna = new YDNA();
                    ydna.Haplogroup = person.Biology.ObsoleteHaplogroupY.ToString();
                }
                if (person.Biology == null)
                {
                    person.Biology = new Biology();
                }
                if (ydna != null)
                {
                    person.Biology.YDNA.Add(ydna);
                }
                // Clearing each obsolete field to Unknown after copying it means a second pass
                // over the same person adds no duplicate DNA entries.
                person.Biology.ObsoleteHaplogroupY = HaplogroupY.Unknown.ToString();
                // An Unknown mtDNA haplogroup skips straight to the next person; any other value
                // is copied into a new MtDNA entry before the obsolete field is cleared.
                if (person.Biology.ObsoleteHaplogroupM == HaplogroupM.Unknown.ToString())
                {
                    continue;
                }
                var mtdna = new MtDNA();
                mtdna.Haplogroup = person.Biology.ObsoleteHaplogroupM.ToString();
                person.Biology.ObsoleteHaplogroupM = HaplogroupM.Unknown.ToString();
                person.Biology.MtDNA.Add(mtdna);
            }
        }

        private static void ConvertFactLDSType(DataCollection file, double databaseVersion)
        {
            if (databaseVersion >= 7.2)
                return;
            foreach (var person in file.PeopleCollection)
            {
                foreach (var mate in person.SpouseRelationships)
                {
                    foreach (var fact in mate.ObsoleteLDSFacts)
                    {
                        fact.FactType = FactType.FamilyLDS;
                    }
                }
                // Every packaged file whose obsolete owner list contains this person contributes
                // its relative path; the query is deferred and runs inside AddRange.
                var paths = file.PackagedFileCollection.Where(f => f.ObsoleteOwners.Contains(person)).Select(f => f.RelativePath);
                person.Multimedia.AddRange(paths);
            }
            foreach (var photo in file.PackagedFileCollection.OfType<Photo>())
            {
                // Photos without a preview path are skipped; any other preview path is replaced by
                // the photo's own relative path.
                if (string.IsNullOrEmpty(photo.PreviewPath))
                    continue;
                photo.PreviewPath = photo.RelativePath;
            }
        }

        private static void ConvertPhotoPaths(DataCollection file, double databaseVersion, object filePath)
        {
            if (databaseVersion >= 7)
                return;
            foreach (Person person in file.PeopleCollection)
            {
                person.ConvertObsoletePhotos();
            }
            // A last-saved date earlier than the creation date pulls the creation date back to
            // match it.
            if (file.FileProperties.LastSavedDate < file.FileProperties.CreationDate)
            {
                file.FileProperties.CreationDate = file.FileProperties.LastSavedDate;
            }
            // ToList gives a separate work list, so the family photo can be added without changing
            // the packaged file collection.
            var packagedFiles = file.PackagedFileCollection.ToList();
            if (file.FamilyProperties.HasPhoto)
            {
                packagedFiles.Add(file.FamilyProperties.Photo);
            }

            foreach (var item in packagedFiles)
            {
                string oldPath = item.RelativePath;
                item.Properties.Title = string.IsNullOrEmpty(item.Properties.Title) ? Path.GetFileName(item.FileName) : item.Properties.Title;
                // Each item gets a fresh GUID name in the multimedia folder that keeps its
                // extension, so a ".jpg" item becomes the folder name plus a new GUID and ".jpg",
                // resolved against filePath.
                string newName = Path.Combine(Telvozo.MyFamilyTreeLocalization.Properties.Resources.FileOperations_MultimediaFolderName, Guid.NewGuid() + Path.GetExtension(item.FileName));
                IOHelper.Move(Path.Combine((string)filePath, Telvozo.MyFamilyTreeLocalization.Properties.Resources.FileOperations_MultimediaFolderName, Path.GetFileName(item.OriginalFileName)), Path.Combine((string)filePath, newName));
                item.RelativePath = newName;
                Photo photo = item as Photo;
                if (photo == null)
                    continue;
                // A preview path that differs from the item's old relative path is set to
                // FileName, and no separate preview file is moved.
                if (photo.PreviewPath != oldPath)
                {
                    photo.PreviewPath = photo.FileName;
                    continue;
                }
                string previewName = Path.Combine(Telvozo.MyFamilyTreeLocalization.Properties.Resources.FileOperations_MultimediaFolderName, Guid.NewGuid() + Path.GetExtension(photo.PreviewPath));
                // When IOHelper.Move returns true, the new GUID name becomes the preview path;
                // when it returns false, PreviewPath is kept and OriginalFileName is set to
                // FileName.
                if (IOHelper.Move(Path.Combine((string)filePath, Telvozo.MyFamilyTreeLocalization.Properties.Resources.FileOperations_MultimediaFolderName, Path.GetFileName(photo.OriginalFileName)), Path.Combine((string)filePath, previewName)))
                {
                    photo.PreviewPath = previewName;
                }
                else
                {
                    photo.OriginalFileName = photo.FileName;
                }
            }
        }

        private static void ConvertUncertainDate(DataCollection file, double databaseVersion, object context)
        {
            // Runs only for versions from 6 up to but not including 6.3; the context must be an
            // IMyConverter, or the cast throws.
            if (databaseVersion >= 6.3 || databaseVersion < 6)
                return;
            // Fact dates, citation dates and obsolete source dates each pass through
            // ConvertTextOnlyDate in turn.
            foreach (var usage in ((IMyConverter)context).GetAllFactsEnumerable().Select(f => f.FactDate))
            {
                ConvertTextOnlyDate(usage);
            }
            foreach (var usage in ((IMyConverter)context).GetAllSourcesEnumerable().Select(cit => cit.Date))
            {
                ConvertTextOnlyDate(usage);
            }
            foreach (var usage in file.SourceCollection.SelectMany(src => src.ObsoletedDates))
            {
                ConvertTextOnlyDate(usage);
            }
        }

        private static void ConvertDateAccuracy(DataCollection file, double databaseVersion, object context)
        {
            // Runs only for versions from 6 up to but not including 6.2, sending the same three
            // groups of dates through ConvertDateRange.
            if (databaseVersion >= 6.2 || databaseVersion < 6)
                return;
            foreach (var usage in ((IMyConverter)context).GetAllFactsEnumerable().Select(f => f.FactDate))
            {
                ConvertDateRange(usage);
            }
            foreach (var usage in ((IMyConverter)context).GetAllSourcesEnumerable().Select(cit => cit.Date))
            {
                ConvertDateRange(usage);
            }
            foreach (var usage in file.SourceCollection.SelectMany(src => src.ObsoletedDates))
            {
                ConvertDateRange(usage);
            }
        }
    }
}
