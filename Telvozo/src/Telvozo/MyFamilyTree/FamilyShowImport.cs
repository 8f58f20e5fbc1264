/*
 * Imports a serialized family-tree file into the program's own data collection. Import reads the
 * source people, creates one new Person per distinct source Id, copies names, dates, places, story
 * files and photos, and records old-to-new Id pairs in a dictionary. A second pass over the same
 * source list uses that dictionary to rebuild the relationships, which is possible only once every
 * person exists. In mode 2, Import first sets the copy-target folders and then calls
 * CopyFamilyShowFiles, which reads those static fields, so that order must hold.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using LiteDB;

namespace Telvozo.MyFamilyTree
{
    internal class FamilyShowImport
    {
        /// <summary>
        /// Both paths sit under the user's Personal folder and are read only by
        /// CopyFamilyShowFiles.
        /// </summary>
        static readonly string databaseDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Microsoft\\Family Tree\\");
        static readonly string databasePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Microsoft\\Family Tree\\familyTreeData.dat");

        /// <summary>
        /// Set on every call to Import before CopyFamilyShowFiles runs; they are static, so a later
        /// call overwrites them.
        /// </summary>
        static string databaseDirectoryCopy;
        static string databasePathCopy;

        /// <summary>
        /// Arguments arrive as object and are cast inside: folderPath and sourcePath to string,
        /// dataCollection to DataCollection, database to LiteDatabase. A wrong type throws
        /// InvalidCastException at the first cast that uses it.
        /// </summary>
        internal static void Import(object sourcePath, object folderPath, int importMode, object dataCollection, object database)
        {
            string path = string.Empty;

            databaseDirectoryCopy = IOHelper.Combine((string)folderPath, "ImportFolder1", false);
            databasePathCopy = IOHelper.Combine((string)folderPath, "ImportFolder2", false);

            // Only modes 2 and 3 set a path: mode 2 reads the given source file after copying the
            // app's files, and mode 3 reads a fixed file name inside folderPath. Any other mode
            // leaves path empty.
            if (importMode == 2)
            {
                path = (string)sourcePath;
                CopyFamilyShowFiles();
            }
            else if (importMode == 3)
            {
                path = Path.Combine((string)folderPath, "ImportFile");
            }

            var FamilyShowStream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
            try
            {
                // All of the source people are read into memory before anything is added, so a
                // file that fails to deserialize adds nobody to the collection.
                var familyShowPeopleCollection = SerializerHelper.Deserialize<Microsoft.FamilyShowLib.People>(FamilyShowStream);
                var personIds = new Dictionary<string, string>();
                var data = (DataCollection)dataCollection;
                var fileStorage = ((LiteDB.LiteDatabase)database).FileStorage;
                fileStorage.StartBulkUpload();
                foreach (var familyShowPerson in familyShowPeopleCollection.PeopleCollection)
                {
                    // A repeated source Id keeps only its first entry; later entries with that Id
                    // add no new person.
                    if (personIds.ContainsKey(familyShowPerson.Id))
                    {
                        continue;
                    }

                    Person person = new Person();

                    // Related people will be reconnected after all people are added.
                    // Dictionary keeps track of the old and new Ids.
                    personIds.Add(familyShowPerson.Id, person.Id);

                    // The third argument true marks this as the primary name, so the PrimaryName
                    // settings below apply to it.
                    person.Names.Names.Add(new Name(familyShowPerson.FirstName, familyShowPerson.LastName, true));
                    person.PrimaryName.Nickname = familyShowPerson.NickName;
                    person.PrimaryName.Suffix = familyShowPerson.Suffix;
                    if (!string.IsNullOrEmpty(familyShowPerson.MiddleName))
                    {
                        // A middle name is appended to the given names with a space, e.g. first
                        // "Anna" and middle "Marie" give "Anna Marie".
                        person.PrimaryName.Names = person.PrimaryName.Names + " " + familyShowPerson.MiddleName;
                    }
                    // The cast keeps the numeric value, so the two Gender enums must share their
                    // numbering.
                    person.Biology.Gender = (Gender)familyShowPerson.Gender;

                    person.Birth.FactDate.StartYear = familyShowPerson.BirthDate?.Year;
                    // With no birth date, year and day become null while month becomes 0; a date
                    // of 3 May 1950 gives 1950, 5 and 3.
                    person.Birth.FactDate.StartMonth = familyShowPerson.BirthDate?.Month ?? 0;
                    person.Birth.FactDate.StartDay = familyShowPerson.BirthDate?.Day;
                    person.Birth.PlaceDetails.Description = familyShowPerson.BirthPlace;
                    // Death facts are copied only for people marked not living; a death date on a
                    // living person is dropped.
                    if (!familyShowPerson.IsLiving)
                    {
                        person.Death.FactDate.StartYear = familyShowPerson.DeathDate?.Year;
                        person.Death.FactDate.StartMonth = familyShowPerson.DeathDate?.Month ?? 0;
                        person.Death.FactDate.StartDay = familyShowPerson.DeathDate?.Day;
                        person.Death.PlaceDetails.Description = familyShowPerson.DeathPlace;
                        person.IsLiving = false;
                    }

                    person.Story = new Story();
                    if (familyShowPerson.Story != null)
                    {
                        string filePath = familyShowPerson.Story.AbsolutePath;
                        // ValidateFilePath takes the path by ref and may change it, given the
                        // source file's directory; the story is uploaded only if it returns true
                        // and the resulting file exists.
                        if (IOHelper.ValidateFilePath(ref filePath, Path.GetDirectoryName((string)sourcePath)) && File.Exists(filePath))
                        {
                            // A fresh GUID, encoded, names the stored file, so each story gets its
                            // own storage entry even when two people share one file.
                            person.Story.FileId = GuidEncoder.Encode(Guid.NewGuid());
                            try
                            {
                                fileStorage.Upload(person.Story.FileId, filePath);
                            }
                            catch (Exception ex)
                            {
                                // A failed upload is logged and the import goes on, but FileId has
                                // already been set and keeps its value.
                                Logger.Log(ex, true);
                            }
                        }
                    }

                    foreach (var image in familyShowPerson.Photos)
                    {
                        string fileName = image.FullyQualifiedPath;
                        if (!IOHelper.ValidateFilePath(ref fileName, Path.GetDirectoryName((string)sourcePath)))
                        {
                            continue;
                        }

                        // See if there are any duplicate photos and use that instead
                        var existingPackagedFile = data.PackagedFileCollection.FirstOrDefault(f => f.FileName == fileName);
                        if (existingPackagedFile != null)
                        {
                            existingPackagedFile.Properties.Tags.Add(person.Id);
                            person.Multimedia.Add(existingPackagedFile.Id);
                            if (image.IsAvatar)
                            {
                                person.PrimaryImageId = existingPackagedFile.Id;
                            }
                        }
                        else
                        {
                            try
                            {
                                var photo = new Photo(fileName, data);
                                photo.Properties.Tags.Add(person.Id);
                                person.Multimedia.Add(photo.Id);
                                data.PackagedFileCollection.Add(photo);
                                if (image.IsAvatar)
                                {
                                    person.PrimaryImageId = photo.Id;
                                }
                            }
                            catch { }
                        }
                    }

                    data.PeopleCollection.Add(person);
                }
                // Uploads are bracketed by StartBulkUpload and EndBulkUpload, so every story
                // upload happens between them in the first pass.
                fileStorage.EndBulkUpload();

                // Reconnect people from the Dictionary..
                foreach (var familyShowPerson in familyShowPeopleCollection.PeopleCollection)
                {
                    foreach (var relationship in familyShowPerson.Relationships)
                    {
                        Person p1 = data.PeopleCollection.Find(personIds[familyShowPerson.Id], null);
                        Person p2 = data.PeopleCollection.Find(personIds[relationship.PersonId], null);

                        // Relationships whose person cannot be found in the collection are
                        // skipped.
                        if (p1 != null && p2 != null)
                        {
                            switch (relationship.RelationshipType)
                            {
                                case Microsoft.FamilyShowLib.RelationshipType.Child:
                                    {
                                        // NOTE:  In child relationships the related person is always displayed on the left
                                        var r = new ChildRelationship();
                                        r.RelationshipType = RelationshipType.Child;
                                        // Modifier enums are also cast by number, so their values
                                        // must line up with the source library's.
                                        r.ParentChildModifier = (ParentChildModifier)((Microsoft.FamilyShowLib.ChildRelationship)relationship).ParentChildModifier;
                                        r.RelationTo = p2;
                                        p1.Relationships.Add(r);
                                        break;
                                    }

                                case Microsoft.FamilyShowLib.RelationshipType.Parent:
                                    {
                                        var r = new ParentRelationship();
                                        r.RelationshipType = RelationshipType.Parent;
                                        r.RelationTo = p2;
                                        r.ParentChildModifier = (ParentChildModifier)((Microsoft.FamilyShowLib.ParentRelationship)relationship).ParentChildModifier;
                                        p1.Relationships.Add(r);
                                        break;
                                    }

                                case Microsoft.FamilyShowLib.RelationshipType.Spouse:
                                    {
                                        var r = new SpouseRelationship();
                                        var s = (Microsoft.FamilyShowLib.SpouseRelationship)relationship;
                                        r.RelationshipType = RelationshipType.Spouse;
                                        r.SpouseModifier = (SpouseModifier)s.SpouseModifier;
                                        r.PrimaryMarriage.FactDate.StartYear = s.MarriageDate?.Year;
                                        r.PrimaryMarriage.FactDate.StartMonth = s.MarriageDate?.Month ?? 0;
                                        r.PrimaryMarriage.FactDate.StartDay = s.MarriageDate?.Day;
                                        // Divorce dates are copied only when the spouse modifier
                                        // is something other than NotApplicable, so a divorce date
                                        // on a marriage marked NotApplicable is dropped.
                                        if (r.SpouseModifier != SpouseModifier.NotApplicable)
                                        {
                                            r.PrimaryDivorce.FactDate.StartYear = s.DivorceDate?.Year;
                                            r.PrimaryDivorce.FactDate.StartMonth = s.DivorceDate?.Month ?? 0;
                                            r.PrimaryDivorce.FactDate.StartDay = s.DivorceDate?.Day;
                                        }
                                        r.RelationTo = p2;
                                        p1.Relationships.Add(r);
                                        break;
                                    }

                                case Microsoft.FamilyShowLib.RelationshipType.Sibling:
                                    {
                                        var r = new SiblingRelationship();
                                        r.RelationshipType = RelationshipType.Sibling;
                                        r.RelationTo = p2;
                                        p1.Relationships.Add(r);
                                        break;
                                    }
                            }
                        }
                    }
                }
            }
            finally
            {
                // The stream is released even when reading or adding people throws.
                FamilyShowStream?.Dispose();
            }
        }

        /// <summary>
        /// Copies the app's files into the copy-target folders set by Import, so it must run after
        /// those fields are assigned.
        /// </summary>
        private static void CopyFamilyShowFiles()
        {
            if (Directory.Exists(databaseDirectory))
            {
                foreach (var file in Directory.GetFiles(databaseDirectory))
                {
                    // A file is copied only when TryRemoveOneDriveFilesOnDemandAttribute returns
                    // true; files for which it returns false are skipped.
                    if (!string.IsNullOrWhiteSpace(file) && File.Exists(file) && OneDriveFilesOnDemandHelper.TryRemoveOneDriveFilesOnDemandAttribute(file))
                    {
                        // File.Copy here does not overwrite, so a file of the same name already in
                        // the target throws and stops the copy.
                        File.Copy(file, Path.Combine(databaseDirectoryCopy, Path.GetFileName(file)));
                    }
                }
            }

            if (Directory.Exists(databasePath))
            {
                foreach (var file in Directory.GetFiles(databasePath))
                {
                    if (!string.IsNullOrWhiteSpace(file) && File.Exists(file) && OneDriveFilesOnDemandHelper.TryRemoveOneDriveFilesOnDemandAttribute(file))
                    {
                        File.Copy(file, Path.Combine(databasePathCopy, Path.GetFileName(file)));
                    }
                }
            }
        }

        /// <summary>
        /// All work is static; an instance holds no state.
        /// </summary>
        public FamilyShowImport()
        {
        }
    }
}
