/*
 * Upgrades a loaded family tree from file versions below 10.8 in one ordered pass over its data.
 * First it sets each spouse pair's status from the husband side's modifier text. It then rewrites
 * fact tags and adds the facts each status needs, reading back the statuses it just set. Next it
 * removes blank-tagged facts. Finally it moves or copies packaged files into GUID-named paths
 * under the export folder and gives every file a unique display name. The packagedPaths dictionary
 * is shared across the file loop, so files that share a name reuse the path recorded by the first
 * of them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AppEnvironment;
using Telvozo.MyFamilyTree;
using DistanceCalculators;
using FileIo;
using PackagedFileHelpers;
using RelationshipTagging;
using GuidEncoder = AppEnvironment.GuidEncoder;

namespace FamilyTreeExport3
{
    internal abstract partial class FamilyTreeExporter
    {
        /// <summary>
        /// data must be a DataCollection, source a FactSource, and folder the root folder path as a
        /// string; the casts throw otherwise. For example, a version of 10.7 runs the whole
        /// upgrade, while 10.8 returns at once with nothing changed.
        /// </summary>
        private static void UpgradeToVersion108(object data, object source, double fileVersion, object folder)
        {
            if (fileVersion >= 10.8)
                return;

            DataCollection collection = (DataCollection)data;
            FactSource factSource = (FactSource)source;

            // The modifier is read only from the husband relationship and written to both sides,
            // so the two halves of a couple end with the same status. The else-if chain stops at
            // the first matching text, and a modifier that matches none of them leaves both
            // statuses as they were.
            foreach (SpousePair pair in factSource.GetDistinctSpousePairs())
            {
                SpouseRelationship first = (SpouseRelationship)GetCoupleFirst(pair);
                SpouseRelationship second = (SpouseRelationship)GetCoupleSecond(pair);
                string modifier = (string)GetSpouseRelationshipModifier(pair.GetHusbandRelationship());

                if (AreStringsEqual(modifier, GetLocalizedText(85838)))
                {
                    first.SpouseRelationshipStatus = SpouseRelationshipStatus.Former;
                    second.SpouseRelationshipStatus = SpouseRelationshipStatus.Former;
                }
                else if (AreStringsEqual(modifier, GetLocalizedText(195450)))
                {
                    first.SpouseRelationshipStatus = SpouseRelationshipStatus.Deceased;
                    second.SpouseRelationshipStatus = SpouseRelationshipStatus.Deceased;
                }
                else if (AreStringsEqual(modifier, GetLocalizedText(105900)))
                {
                    first.SpouseRelationshipStatus = SpouseRelationshipStatus.Separated;
                    second.SpouseRelationshipStatus = SpouseRelationshipStatus.Separated;
                }
                else if (AreStringsEqual(modifier, GetLocalizedText(273756)) || AreStringsEqual(modifier, GetLocalizedText(105814)))
                {
                    // This branch also adds a fact tagged with text 39118 and marks both primary
                    // marriage facts with the NotMarried type label. The first side gets the label
                    // through the relationship type label and the second through
                    // FormatSpouseRelationshipType.
                    first.SpouseRelationshipStatus = SpouseRelationshipStatus.Current;
                    second.SpouseRelationshipStatus = SpouseRelationshipStatus.Current;
                    AddTaggedFact(pair, first, second, GetLocalizedText(39118));
                    ((Fact)GetSpouseRelationshipPrimaryMarriage(first)).Tag = SpouseRelationships2.GetRelationshipTypeLabel(SpouseRelationshipType.NotMarried);
                    SetFactTag(GetSpouseRelationshipPrimaryMarriage(second), FormatSpouseRelationshipType(SpouseRelationshipType.NotMarried));
                }
                else if (AreStringsEqual(modifier, GetLocalizedText(273780)))
                {
                    first.SpouseRelationshipStatus = SpouseRelationshipStatus.Engaged;
                    second.SpouseRelationshipStatus = SpouseRelationshipStatus.Engaged;
                }
                else if (AreStringsEqual(modifier, GetLocalizedText(105860)))
                {
                    first.SpouseRelationshipStatus = SpouseRelationshipStatus.Annulled;
                    second.SpouseRelationshipStatus = SpouseRelationshipStatus.Annulled;
                }
                else if (AreStringsEqual(modifier, GetLocalizedText(85820)) || AreStringsEqual(modifier, GetLocalizedText(9522)))
                {
                    // These two texts also give Current, but unlike the branch above they add no
                    // fact and leave the marriage tags alone.
                    first.SpouseRelationshipStatus = SpouseRelationshipStatus.Current;
                    second.SpouseRelationshipStatus = SpouseRelationshipStatus.Current;
                }
                else if (AreStringsEqual(modifier, GetLocalizedText(105880)))
                {
                    first.SpouseRelationshipStatus = SpouseRelationshipStatus.Divorced;
                    second.SpouseRelationshipStatus = SpouseRelationshipStatus.Divorced;
                }
            }

            // ToList iterates over a snapshot, so facts changed during the loop don't disturb the
            // enumeration. The rules are tried in order, and each match ends with continue, so a
            // fact gets at most one of the first three rewrites.
            foreach (Fact fact in factSource.GetFacts().ToList())
            {
                object tagType = GetFactTagType(fact);
                // The tag type is matched by prefix, ignoring case, and the fact type must equal
                // text 273732. A null tag type skips this rule.
                if (tagType != null && StartsWithComparison(tagType, GetLocalizedText(139280), StringComparison.OrdinalIgnoreCase)
                    && AreStringsEqual(GetFactType(fact), GetLocalizedText(273732)))
                {
                    SetFactTag(fact, GetLocalizedText(100336));
                    SetFactTagType(fact, string.Empty);
                    continue;
                }

                tagType = GetFactTagType(fact);
                // This rule applies only when the fact type differs from text 96948, and like the
                // one above it clears the tag type after setting the tag.
                if (tagType != null && StartsWithComparison(tagType, GetLocalizedText(273798), StringComparison.OrdinalIgnoreCase)
                    && NotEqualStrings(GetFactType(fact), GetLocalizedText(96948)))
                {
                    fact.Tag = (string)GetLocalizedText(99558);
                    SetFactTagType(fact, string.Empty);
                    continue;
                }

                if (AreStringsEqual(GetFactTag(fact), GetLocalizedText(273826)))
                {
                    fact.Tag = (string)GetLocalizedText(39130);
                    continue;
                }

                // Only facts that matched none of the rewrites above are prepared. The remap from
                // 54406 to 43484 runs after preparation, so it sees the tag as prepared.
                FactValidator.PrepareImportedFact(fact, false);
                if (AreStringsEqual(GetFactTag(fact), GetLocalizedText(54406)))
                    SetFactTag(fact, GetLocalizedText(43484));
            }

            // This pass depends on the statuses set by the first loop, so it must run after it.
            // Here the second side comes from the wife relationship. Former, and any status not
            // listed, falls through and adds no fact. Current and Deceased add one fact tagged
            // 39118, while Separated, Divorced and Annulled add that fact plus one more.
            foreach (SpousePair pair in factSource.GetDistinctSpousePairs())
            {
                SpouseRelationship first = (SpouseRelationship)GetCoupleFirst(pair);
                SpouseRelationship second = pair.GetWifeRelationship();
                switch (first.SpouseRelationshipStatus)
                {
                    case SpouseRelationshipStatus.Engaged:
                        RunAddTaggedFact(pair, first, second, GetLocalizedText(39278));
                        break;
                    case SpouseRelationshipStatus.Current:
                    case SpouseRelationshipStatus.Deceased:
                        RunAddTaggedFact(pair, first, second, GetLocalizedText(39118));
                        break;
                    case SpouseRelationshipStatus.Separated:
                        RunAddTaggedFact(pair, first, second, GetLocalizedText(39118));
                        RunAddTaggedFact(pair, first, second, GetLocalizedText(86634));
                        break;
                    case SpouseRelationshipStatus.Divorced:
                        RunAddTaggedFact(pair, first, second, GetLocalizedText(39118));
                        AddTaggedFact(pair, first, second, GetLocalizedText(39130));
                        break;
                    case SpouseRelationshipStatus.Annulled:
                        RunAddTaggedFact(pair, first, second, GetLocalizedText(39118));
                        RunAddTaggedFact(pair, first, second, GetLocalizedText(39290));
                        break;
                }
            }

            // The blank-tag matches are copied into a list before removal, because removing from a
            // collection while it is being enumerated would throw. The removal call is made only
            // when something matched.
            foreach (Person person in collection.PeopleCollection)
            {
                foreach (SpouseRelationship relationship in FactSource.GetSpouseRelationships(person))
                {
                    List<Fact> blankSpouseFacts = ((IEnumerable<Fact>)GetSpouseRelationshipFacts(relationship)).Where(DelegateCache.Selectors.HasBlankTag).ToList();
                    if (blankSpouseFacts.Any())
                        ((ObservableCollectionBase<Fact>)GetSpouseRelationshipFacts(relationship)).RemoveRangeWithoutUpdate(blankSpouseFacts);
                }

                List<Fact> blankFacts = ((IEnumerable<Fact>)GetPersonFacts(person)).Where(DelegateCache.Selectors.IsTagBlank).ToList();
                if (blankFacts.Any())
                    ((ObservableCollectionBase<Fact>)GetPersonFacts(person)).RemoveRangeWithoutUpdate(blankFacts);
            }

            // The refresh is a separate loop, so it runs only after every person's facts have been
            // pruned.
            foreach (Person person in collection.PeopleCollection)
                RefreshFactCollection(GetPersonFacts(person));

            // The dictionary maps a file name, ignoring case, to the new relative path of the
            // first file with that name. The capacity of twice the file count leaves room for a
            // main and an original entry per file.
            List<PackagedFile> files = collection.PackagedFileCollection.ToList();
            Dictionary<string, string> packagedPaths = new Dictionary<string, string>(files.Count * 2, StringComparer.OrdinalIgnoreCase);
            foreach (PackagedFile file in files)
            {
                // Files that are unresolved, have a blank relative path, or have a path with no
                // file-name part are left untouched by this loop and go straight to the renaming
                // loop below.
                if (!IsPackagedFileResolved(file)
                    || IsBlankString(GetPackagedFileRelativePath(file))
                    || IsBlankString(Path.GetFileName(file.RelativePath)))
                    continue;

                string relativePath = (string)GetPackagedFileRelativePath(file);
                string originalFileName = file.OriginalFileName;
                // FileName is filled from the relative path only when it is blank.
                file.FileName = IsBlankString(file.FileName) ? (string)GetFileNameOf(relativePath) : file.FileName;

                string packagedPath;
                // On the first sighting of a name, the file moves from folder/137486/name to a new
                // GUID name that keeps the extension, for example photo.jpg becoming <guid>.jpg in
                // that subfolder. A later file with the same name gets a unique collection name
                // and its own copy of the already moved file, so no two entries share one physical
                // file.
                if (!packagedPaths.TryGetValue(Path.GetFileName(relativePath), out packagedPath))
                {
                    packagedPath = (string)CombinePaths(GetLocalizedText(137486), ConcatStrings(AppEnvironment.GuidEncoder.NewGuidString(), GetFileExtensionOf(relativePath)));
                    packagedPaths[Path.GetFileName(relativePath)] = packagedPath;
                    FileHelpers.TryMoveFile(Path.Combine((string)folder, (string)GetLocalizedText(137486), (string)GetFileNameOf(relativePath)), CombinePaths(folder, packagedPath));
                    SetPackagedFileRelativePath(file, packagedPath);
                }
                else
                {
                    SetPackagedFileName(file, PackagedFileUtil.ResolveNameInCollection(GetPackagedFileName(file), data, false));
                    string copyPath = Path.Combine((string)GetLocalizedText(137486), (string)ConcatStrings(GetResourceProvider(), GetFileExtensionOf(packagedPath)));
                    FileHelpers.CopyFileWithDirectories(CombinePaths(folder, packagedPath), CombinePaths(folder, copyPath), false);
                    SetPackagedFileRelativePath(file, copyPath);
                }

                // A photo whose original name differs from its relative path gets its original
                // handled the same way, keyed by the original's file name in the same dictionary.
                // Every other file's original simply points at its relative path.
                if (file is Photo && !IsBlankString(originalFileName) && relativePath != originalFileName)
                {
                    string originalPath;
                    if (!packagedPaths.TryGetValue((string)GetFileNameOf(originalFileName), out originalPath))
                    {
                        originalPath = (string)CombinePaths(GetLocalizedText(137486), ConcatStrings(GetResourceProvider(), GetFileExtensionOf(originalFileName)));
                        packagedPaths[(string)GetFileNameOf(originalFileName)] = originalPath;
                        CompareItems(CombinePathParts(folder, GetLocalizedText(137486), GetFileNameOf(originalFileName)), CombinePaths(folder, originalPath));
                        SetPackagedFileOriginalFileName(file, originalPath);
                    }
                    else
                    {
                        string copyPath = (string)CombinePaths(GetLocalizedText(137486), string.Concat((string)GetResourceProvider(), (string)GetFileExtensionOf(originalPath)));
                        FileHelpers.CopyFileWithDirectories(Path.Combine((string)folder, originalPath), CombinePaths(folder, copyPath), false);
                        SetPackagedFileOriginalFileName(file, copyPath);
                    }
                }
                else
                {
                    SetPackagedFileOriginalFileName(file, GetPackagedFileRelativePath(file));
                }

                // If both paths exist the file is kept as is. If only one exists, the other path
                // is pointed at it. If neither exists, both paths are cleared, the file is marked
                // unresolved, and its name is stored as resolve info.
                bool originalExists = FileExists(GetPackagedFileOriginalPath(file));
                bool fileExists = FileExists(GetPackagedFileFullPath(file));
                if (originalExists && fileExists)
                    continue;

                if (fileExists)
                {
                    SetPackagedFileOriginalFileName(file, GetPackagedFileRelativePath(file));
                }
                else if (originalExists)
                {
                    file.RelativePath = file.OriginalFileName;
                }
                else
                {
                    SetPackagedFileOriginalFileName(file, null);
                    SetPackagedFileRelativePath(file, null);
                    SetPackagedFileIsResolved(file, false);
                    SetPackagedFileResolveInfo(file, GetPackagedFileName(file));
                }
            }

            foreach (PackagedFile file in collection.PackagedFileCollection)
            {
                // baseName and extension start from fallback values and keep them if extracting
                // either part throws, since the catch blocks are empty.
                FileNameHolder holder = new FileNameHolder();
                string baseName = (string)GetResourceProvider();
                string extension = (string)GetLocalizedText(273836);
                try
                {
                    baseName = (string)GetFileNameWithoutExtensionOf(GetPackagedFileName(file));
                }
                catch
                {
                }
                try
                {
                    extension = Path.GetExtension(file.FileName);
                }
                catch
                {
                }

                // The name is rebuilt from its base and extension using the invariant culture, so
                // the result does not depend on the user's locale.
                file.FileName = (string)FormatWithProvider4(GetInvariantCulture(), GetLocalizedText(83472), baseName, extension);
                holder.ExpectedFileName = (string)GetPackagedFileName(file);
                int counter = 1;
                // While more than one file in the whole collection matches the candidate, a
                // numbered variant is tried with counter values 1, 2 and so on using pattern
                // 137236. Files renamed earlier keep their names, and later duplicates are the
                // ones that get numbered.
                while (collection.PackagedFileCollection.Count(holder.MatchesFileName) > 1)
                {
                    holder.ExpectedFileName = (string)FormatWithProvider5(GetInvariantCulture(), GetLocalizedText(137236), baseName, counter, extension);
                    counter++;
                }
                SetPackagedFileName(file, holder.ExpectedFileName);
            }
        }
    }
}
