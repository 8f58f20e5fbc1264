/*
 * Imports a family tree stored as JSON into the in-memory data collection: one new person per
 * source person, then spouse, parent-child and sibling links. ImportFamilyArchive stores the
 * collection, the temp path and the search directories in static fields that the helpers read, and
 * clears them in its finally block, so the helpers only work during that call. Mode 2 first copies
 * two media folders from the user's documents folder into the temp path. Mode 3 extracts chosen
 * zip entries into the temp path and reads the JSON from there. All people are created before any
 * relationship, because links are resolved through the id map filled in the first pass.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using App.OneDriveFiles;
using AppEnvironment;
using Telvozo.MyFamilyTree;
using Configuration;
using Core.Linq;
using ErrorReporting;
using FileIo;
using FileIo2;
using LiteDB;
using Localization3;
using PackagedFileHelpers;
using FamilyShow = FamilyShowLib.Model;

namespace FamilyShowImport
{
    /// <summary>
    /// All members are static, and one import's state lives in the fields below from the start to
    /// the end of ImportFamilyArchive.
    /// </summary>
    internal class FamilyArchiveImporter
    {
        /// <summary>
        /// The temp path given to the import; CopyMediaFiles builds its destination folders under
        /// it.
        /// </summary>
        private static object targetDirectory;
        /// <summary>
        /// Directories that PackagedFileUtil searches when resolving story and photo paths.
        /// </summary>
        private static IEnumerable<string> candidateDirectories;
        /// <summary>
        /// The DataCollection that receives the imported people, files and relationships; each
        /// helper casts it back.
        /// </summary>
        private static object dataset;

        /// <summary>
        /// Returns true when the whole import finishes. If any exception escapes, it is logged and
        /// the method returns false, even if some people were already added. Failures on single zip
        /// entries and on story uploads are handled inside and do not end the import.
        /// </summary>
        internal static bool ImportFamilyArchive(object localPath, object tempPath, int importMode, object dataCollection, object db)
        {
            try
            {
                dataset = dataCollection;
                targetDirectory = tempPath;
                // Computed from localPath as passed in, before mode 3 points localPath at the
                // extracted JSON file.
                candidateDirectories = PackagedFileUtil.GetDirectoryCandidates(localPath, false);

                if (importMode == 2)
                {
                    CopyAllMedia();
                }
                else if (importMode == 3)
                {
                    // ExtractToFile does not create missing folders, so these two must exist
                    // before entries under their prefixes are written.
                    Directory.CreateDirectory(Path.Combine((string)tempPath, StringTable.GetString(273234)));
                    Directory.CreateDirectory(Path.Combine((string)tempPath, StringTable.GetString(273250)));

                    using (ZipArchive archive = ZipFile.Open((string)localPath, ZipArchiveMode.Read))
                    {
                        foreach (ZipArchiveEntry entry in archive.Entries)
                        {
                            // Only entries under the two folder prefixes, or the single named
                            // entry, are extracted. The comparison is ordinal, so case must match
                            // exactly.
                            if (!entry.FullName.StartsWith(StringTable.GetString(273234), StringComparison.Ordinal) &&
                                !entry.FullName.StartsWith(StringTable.GetString(273250), StringComparison.Ordinal) &&
                                !entry.FullName.Equals(StringTable.GetString(35150), StringComparison.Ordinal))
                            {
                                continue;
                            }
                            try
                            {
                                // The entry name is resolved to a full path, and it is written
                                // only if the result still starts with tempPath, so a name that
                                // resolves outside the temp folder is skipped.
                                string text = Path.GetFullPath(Path.Combine((string)tempPath, entry.FullName));
                                if (text.StartsWith((string)tempPath, StringComparison.Ordinal))
                                {
                                    // Overwrite is on, so files left in the temp folder by an
                                    // earlier run are replaced.
                                    entry.ExtractToFile(text, true);
                                }
                            }
                            catch
                            {
                            }
                        }
                    }

                    // From here on, the JSON is read from the copy extracted above, not from the
                    // zip itself.
                    localPath = Path.Combine((string)tempPath, StringTable.GetString(35150));
                }

                using (FileStream jsonStream = new FileStream((string)localPath, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    // A missing file or unreadable JSON throws here and ends in the outer catch,
                    // which returns false.
                    FamilyShow.Family family = ConfigReader.DeserializeFromJson<FamilyShow.Family>(jsonStream);

                    // Maps each source person id to the id of the person created for it; used to
                    // skip repeated ids and, later, to find both ends of every relationship.
                    Dictionary<string, string> lookup = new Dictionary<string, string>();

                    ((LiteDatabase)db).FileStorage.StartBulkUpload();

                    foreach (FamilyShow.Person familyShowPerson in family.PeopleCollection)
                    {
                        // A repeated source id is imported once; the first occurrence wins and
                        // later ones are ignored.
                        if (lookup.ContainsKey(familyShowPerson.Id))
                        {
                            continue;
                        }

                        Person person = Person.NewPersonWithNoName();

                        lookup.Add(familyShowPerson.Id, person.Id);

                        PopulateName(familyShowPerson, person);

                        PopulateBiology(familyShowPerson, person);

                        PopulateDates(familyShowPerson, person);

                        // Story files are uploaded inside the bulk-upload bracket opened just
                        // before the loop.
                        PopulateStory(familyShowPerson, person, db);

                        PopulatePhotos(familyShowPerson, person);

                        ((DataCollection)dataCollection).PeopleCollection.AddWithoutUpdate(person);
                    }

                    ((LiteDatabase)db).FileStorage.EndBulkUpload();

                    // An id in a relationship that is not in lookup makes the indexer throw
                    // KeyNotFoundException; the people added so far stay in the collection and the
                    // method returns false.
                    PopulateRelationships(family, lookup);
                }
            }
            catch (Exception error)
            {
                ReportingService.SubmitLog(error, true, null, null, null, null);
                return false;
            }
            finally
            {
                // Runs on success and on failure, so a later call never sees the previous import's
                // collection or directories.
                candidateDirectories = null;
                dataset = null;
                targetDirectory = null;
            }
            return true;
        }

        /// <summary>
        /// Builds three lists (spouse pairs, parent-child pairs, sibling groups) and only then
        /// writes them to the dataset.
        /// </summary>
        private static void PopulateRelationships(object familyData, IDictionary<string, string> lookup)
        {
            FamilyShow.Family family = (FamilyShow.Family)familyData;

            // Each spouse link can appear on both partners, so pairs are keyed by the two ids
            // sorted and joined; for A-B and B-A the key is the same, and only the first one is kept.
            List<SpousePairing<IOrderedEnumerable<string>, Person, Person, FamilyShow.SpouseRelationship>> spouses =
                SequenceExtensions.DistinctBy(
                    from person in family.PeopleCollection
                    from relationship in person.Relationships.OfType<FamilyShow.SpouseRelationship>()
                    select new SpousePairing<IOrderedEnumerable<string>, Person, Person, FamilyShow.SpouseRelationship>(
                        (from k in new string[] { person.Id, relationship.PersonId }
                         orderby k
                         select k),
                        ((DataCollection)dataset).PeopleCollection.Find(lookup[person.Id], null),
                        ((DataCollection)dataset).PeopleCollection.Find(lookup[relationship.PersonId], null),
                        relationship),
                    pairing => string.Join("|", pairing.Key)).ToList();

            // These pairs are not deduplicated; each parent relationship listed on a person yields
            // its own pairing.
            List<ParentPairing<Person, Person, FamilyShow.ParentRelationship>> parentChildPairs =
                (from person in family.PeopleCollection
                 from parentRelationship in person.Relationships.OfType<FamilyShow.ParentRelationship>()
                 select new ParentPairing<Person, Person, FamilyShow.ParentRelationship>(
                     ((DataCollection)dataset).PeopleCollection.Find(lookup[person.Id], null),
                     ((DataCollection)dataset).PeopleCollection.Find(lookup[parentRelationship.PersonId], null),
                     parentRelationship)).ToList();

            // For each person, the group holds every person whose sibling relationships point at
            // that person. The inner Select is deferred and runs when AddRelationshipSibling
            // enumerates it, which still happens while dataset is set.
            List<SiblingGroup<Person, IEnumerable<Person>>> siblings =
                (from familyShowPerson in family.PeopleCollection
                 select new SiblingGroup<Person, IEnumerable<Person>>(
                     ((DataCollection)dataset).PeopleCollection.Find(lookup[familyShowPerson.Id], null),
                     family.PeopleCollection
                         .Where(s => s.Relationships.OfType<FamilyShow.SiblingRelationship>().Any(rel => rel.PersonId == familyShowPerson.Id))
                         .Select(i => ((DataCollection)dataset).PeopleCollection.Find(lookup[i.Id], null)))).ToList();

            foreach (SpousePairing<IOrderedEnumerable<string>, Person, Person, FamilyShow.SpouseRelationship> i2 in spouses)
            {
                // A pair is skipped if Find returns null for either person.
                if (i2.Person1 != null && i2.Person2 != null)
                {
                    List<Fact> list = new List<Fact>();
                    // Starts as Current; a modifier matching neither string below leaves it
                    // Current.
                    SpouseRelationshipStatus status = SpouseRelationshipStatus.Current;
                    Fact fact = new Fact
                    {
                        IsFamily = true,
                        Tag = StringTable.GetString(39118),
                        IsPrimary = true
                    };
                    string spouseModifier = i2.Relationship.SpouseModifier;
                    if (spouseModifier == StringTable.GetString(85820))
                    {
                        status = SpouseRelationshipStatus.Current;
                    }
                    else if (spouseModifier == StringTable.GetString(85838))
                    {
                        status = SpouseRelationshipStatus.Former;
                    }
                    DateTime? marriageDate = i2.Relationship.MarriageDate;
                    // The date is split into parts. For 12 March 1990 this gives 1990, 3, 12. With
                    // no date, year and day are null but the month is 0, because of the ?? 0.
                    fact.FactDate.StartYear = marriageDate?.Year;
                    fact.FactDate.StartMonth = marriageDate?.Month ?? 0;
                    fact.FactDate.StartDay = marriageDate?.Day;
                    list.Add(fact);
                    // A second fact is added only for a Former status.
                    if (status != SpouseRelationshipStatus.Current)
                    {
                        Fact fact2 = new Fact
                        {
                            IsFamily = true,
                            Tag = StringTable.GetString(39130),
                            IsPrimary = true
                        };
                        DateTime? divorceDate = i2.Relationship.DivorceDate;
                        fact2.FactDate.StartYear = divorceDate?.Year;
                        fact2.FactDate.StartMonth = divorceDate?.Month ?? 0;
                        fact2.FactDate.StartDay = divorceDate?.Day;
                        list.Add(fact2);

                        // The status becomes Divorced only if some part of the divorce date is
                        // above zero. With no divorce date, the null year and day compare false
                        // and the month is 0, so the status stays Former.
                        if (fact2.FactDate.StartYear > 0 ||
                            fact2.FactDate.StartMonth > 0 ||
                            fact2.FactDate.StartDay > 0)
                        {
                            status = SpouseRelationshipStatus.Divorced;
                        }
                    }
                    FamilyTreeWriter.AddRelationshipSpouse(
                        dataset, i2.Person1, i2.Person2, status, list, null, null, null, null, null, null, null, null, null, null, null, null, null);
                }
            }
            foreach (ParentPairing<Person, Person, FamilyShow.ParentRelationship> i3 in parentChildPairs)
            {
                if (i3.Parent != null && i3.Child != null)
                {
                    // Maps the source modifier to a link kind; an unrecognized or null modifier
                    // falls back to Natural.
                    string parentChildModifier = i3.Relationship.ParentChildModifier;
                    ((DataCollection)dataset).RelationshipCollection.Add(
                        new ParentChildLink(
                            i3.Parent,
                            i3.Child,
                            (parentChildModifier == StringTable.GetString(96902))
                                ? ParentChildModifier.Natural
                                : ((parentChildModifier == StringTable.GetString(85892))
                                    ? ParentChildModifier.Adopted
                                    : ((parentChildModifier == StringTable.GetString(96920))
                                        ? ParentChildModifier.Foster
                                        : ParentChildModifier.Natural)),
                            null));
                }
            }
            // Each group goes to the writer as it is, including groups with no siblings and groups
            // whose person or members Find did not resolve.
            foreach (SiblingGroup<Person, IEnumerable<Person>> i4 in siblings)
            {
                FamilyTreeWriter.AddRelationshipSibling(dataset, i4.Sibling, i4.Siblings);
            }
        }

        /// <summary>
        /// Every imported person gets an empty Story. A FileId is set only when the story path
        /// resolves to an existing file. If the upload then fails, the error is logged and the
        /// FileId stays set.
        /// </summary>
        private static void PopulateStory(object p, object person, object db)
        {
            ((Person)person).Story = new Story();
            if (((FamilyShow.Person)p).Story == null)
            {
                return;
            }
            string filePath;
            // The path stored in the source is searched for among the candidate directories,
            // because the stored absolute path may not exist on this machine.
            if (!PackagedFileUtil.TryFindFilePath(((FamilyShow.Person)p).Story.AbsolutePath, out filePath, candidateDirectories, false))
            {
                return;
            }
            if (!File.Exists(filePath))
            {
                return;
            }
            ((Person)person).Story.FileId = AppEnvironment.GuidEncoder.NewGuidString();
            try
            {
                ((LiteDatabase)db).FileStorage.Upload(((Person)person).Story.FileId, filePath);
            }
            catch (Exception error)
            {
                ReportingService.SubmitLog(error, true, null, null, null, null);
            }
        }

        /// <summary>
        /// A photo whose path already matches a packaged file, ignoring case, reuses it, so a photo
        /// shared by several people is stored once. Otherwise it is created and added to the
        /// collection, so later people find it. If several photos are marked as avatar, the last
        /// one becomes the primary image.
        /// </summary>
        private static void PopulatePhotos(object p, object person)
        {
            foreach (FamilyShow.Photo photo in ((FamilyShow.Person)p).Photos)
            {
                PackagedFile packagedFile = ((DataCollection)dataset).PackagedFileCollection
                    .FirstOrDefault(f => FileHelpers.EqualsIgnoreCase(f.FileName, photo.FullyQualifiedPath));
                if (packagedFile != null)
                {
                    ((Person)person).Multimedia.Add(packagedFile.Id);
                    if (photo.IsAvatar)
                    {
                        ((Person)person).PrimaryImageId = packagedFile.Id;
                    }
                }
                else
                {
                    // The as-cast gives null when creation fails or returns something that is not
                    // a Photo; the photo is then left out.
                    Photo newPhoto = PackagedFileUtil.CreatePackagedFile(photo.FullyQualifiedPath, dataset, candidateDirectories, null, null) as Photo;
                    if (newPhoto != null)
                    {
                        ((Person)person).Multimedia.Add(newPhoto.Id);
                        ((DataCollection)dataset).PackagedFileCollection.Add(newPhoto);
                        if (photo.IsAvatar)
                        {
                            ((Person)person).PrimaryImageId = newPhoto.Id;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Birth details are always copied. Death details are copied, and IsLiving set false, only
        /// when the source person is not living; otherwise IsLiving keeps its default.
        /// </summary>
        private static void PopulateDates(object p, object person)
        {
            ((Person)person).Birth.FactDate.StartYear = ((FamilyShow.Person)p).BirthDate?.Year;
            ((Person)person).Birth.FactDate.StartMonth = ((FamilyShow.Person)p).BirthDate?.Month ?? 0;
            ((Person)person).Birth.FactDate.StartDay = ((FamilyShow.Person)p).BirthDate?.Day;
            ((Person)person).Birth.PlaceDetails.Description = ((FamilyShow.Person)p).BirthPlace;
            if (((FamilyShow.Person)p).IsLiving)
            {
                return;
            }
            ((Person)person).IsLiving = false;
            ((Person)person).Death.FactDate.StartYear = ((FamilyShow.Person)p).DeathDate?.Year;
            ((Person)person).Death.FactDate.StartMonth = ((FamilyShow.Person)p).DeathDate?.Month ?? 0;
            ((Person)person).Death.FactDate.StartDay = ((FamilyShow.Person)p).DeathDate?.Day;
            ((Person)person).Death.PlaceDetails.Description = ((FamilyShow.Person)p).DeathPlace;
        }

        /// <summary>
        /// Builds the primary name from first and last name, then copies the nickname and suffix
        /// onto it.
        /// </summary>
        private static void PopulateName(object p, object person)
        {
            NameFormatter.Format(((FamilyShow.Person)p).FirstName);
            ((Person)person).Names.Add(
                new Name(
                    ((FamilyShow.Person)p).FirstName,
                    ((FamilyShow.Person)p).LastName,
                    true));
            ((Person)person).ResetPersonData();
            ((Person)person).PrimaryName.Nickname = ((FamilyShow.Person)p).NickName;
            ((Person)person).PrimaryName.Suffix = ((FamilyShow.Person)p).Suffix;
            // A null or empty middle name leaves the given names as they are.
            if (!string.IsNullOrEmpty(((FamilyShow.Person)p).MiddleName))
            {
                Name primaryName = ((Person)person).PrimaryName;
                // The formatted middle name is appended to the given names, after the separator
                // string.
                primaryName.Names = primaryName.Names + StringTable.GetString(19724) + NameFormatter.Format(((FamilyShow.Person)p).MiddleName);
            }
        }

        /// <summary>
        /// Only two gender strings are recognized; any other value, or null, leaves Sex at its
        /// default.
        /// </summary>
        private static void PopulateBiology(object p, object person)
        {
            string gender = ((FamilyShow.Person)p).Gender;
            if (gender == StringTable.GetString(85910))
            {
                ((Person)person).Biology.Sex = Sex.Male;
            }
            else if (gender == StringTable.GetString(85922))
            {
                ((Person)person).Biology.Sex = Sex.Female;
            }
        }

        /// <summary>
        /// Reads targetDirectory, so it only has effect while an import is running.
        /// </summary>
        internal static void CopyAllMedia()
        {
            CopyMediaFiles();
        }

        /// <summary>
        /// Copies the top-level files of two folders under the user's documents folder. Each goes
        /// into its own folder under the temp path, named through GetUniqueFullPath. Subfolders are
        /// not copied, and files that fail the openability check are skipped.
        /// </summary>
        private static void CopyMediaFiles()
        {
            string documentsPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            string firstSourceDirectory = Path.Combine(documentsPath, StringTable.GetString(273268));
            string secondSourceDirectory = Path.Combine(documentsPath, StringTable.GetString(273308));

            if (Directory.Exists(firstSourceDirectory))
            {
                // Computed once before the loop, so every file from this source lands in the same
                // destination folder.
                string destination = FileHelpers.GetUniqueFullPath(targetDirectory, StringTable.GetString(137486), false);
                string[] files = Directory.GetFiles(firstSourceDirectory);
                for (int i = 0; i < files.Length; i++)
                {
                    string path = files[i];
                    if (!string.IsNullOrWhiteSpace(path) && File.Exists(path) && FileAvailabilityChecker.ValidateOpenableFile(path))
                    {
                        FileHelpers.CopyFileWithDirectories(path, Path.Combine(destination, Path.GetFileName(path)), false);
                    }
                }
            }

            if (Directory.Exists(secondSourceDirectory))
            {
                string destination = FileHelpers.GetUniqueFullPath(targetDirectory, StringTable.GetString(273250), false);
                string[] files = Directory.GetFiles(secondSourceDirectory);
                for (int i = 0; i < files.Length; i++)
                {
                    string path = files[i];
                    if (!string.IsNullOrWhiteSpace(path) && File.Exists(path) && FileAvailabilityChecker.ValidateOpenableFile(path))
                    {
                        FileHelpers.CopyFileWithDirectories(path, Path.Combine(destination, Path.GetFileName(path)), false);
                    }
                }
            }
        }
    }
}
