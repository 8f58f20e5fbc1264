/*
 * Brings exported family-tree data up to format versions 8.9 and 9.1, and each method returns at
 * once when the data is already at or beyond its target. The 9.1 step moves each packaged file's
 * obsolete date-taken value into the current date property and rebuilds the task list from copies.
 * The 8.9 step reconciles multimedia links between fact-source items and packaged files through
 * tag lists. It also mirrors multimedia across spouse relationship pairs and aligns citation dates
 * within each citation id.
 */
using System.Collections.Generic;
using System.Linq;
using Telvozo.MyFamilyTree;

namespace FamilyTreeExport3
{
    internal abstract partial class FamilyTreeExporter
    {
        private static void UpgradeToVersion91(object data, double version)
        {
            // A version of 9.1 or higher returns unchanged, while 9.0 goes on to the migration.
            if (version >= 9.1)
                return;

            DataCollection collection = (DataCollection)data;
            foreach (PackagedFile file in collection.PackagedFileCollection)
            {
                // The old date is converted and stored before the next line clears the obsolete
                // field, so that order must be kept.
                SetPackagedFilePropertiesDate(file.Properties, ToCustomDate(file.Properties.ObsoleteDateTaken));
                ((PackagedFileProperties)GetPackagedProperties(file)).ObsoleteDateTaken = null;
            }

            // ToList materializes the copies before ReplaceAll, so the task collection is not
            // being enumerated while it is replaced.
            List<Task> tasks = collection.TaskCollection.Select<Task, Task>(DelegateCache.Selectors.CopyTask).ToList();
            CollectionUtilities.CollectionExtensions.ReplaceAll<Task>(collection.TaskCollection, tasks);
        }

        private static void UpgradeToVersion89(object data, object factSource, double version)
        {
            if (version >= 8.9)
                return;

            DataCollection collection = (DataCollection)data;
            FactSource source = (FactSource)factSource;

            foreach (IMultimedia item in source.FilterMultimedia())
            {
                // The snapshot lets ids be removed from item.Multimedia inside this loop.
                foreach (string id in item.Multimedia.ToList<string>())
                {
                    IdMatcher matcher = new IdMatcher();
                    matcher.ExpectedId = id;
                    // An id with no matching packaged file is dropped from the item. A match
                    // records the item's identifier as a tag on that file, and the tag pass below
                    // reads those tags.
                    PackagedFile file = collection.PackagedFileCollection.FirstOrDefault<PackagedFile>(matcher.MatchesId);
                    if (file == null)
                        item.Multimedia.Remove(matcher.ExpectedId);
                    else
                        ((PackagedFileProperties)GetPackagedProperties(file)).ObsoleteTags.Add((string)GetIdentifier(item));
                }
            }

            // This list is materialized once and reused for every tag's filter pass.
            List<IMultimedia> multimedia = source.SelectMultimedia().ToList();
            foreach (PackagedFile file in collection.PackagedFileCollection)
            {
                foreach (string tag in file.Properties.ObsoleteTags)
                {
                    MultimediaFilter filter = new MultimediaFilter();
                    filter.tag = tag;
                    // AsParallel only runs the filter. ToList finishes before the file's object id
                    // is added to each matching item one at a time.
                    foreach (IMultimedia media in multimedia.AsParallel().Where(filter.MatchesMultimediaTag).ToList())
                        media.Multimedia.Add((string)GetObjectId(file));
                }
            }

            List<RelationPair<SpouseRelationship, SpouseRelationship>> spousePairs = collection.PeopleCollection
                .SelectMany<Person, SpouseRelationship, PersonRelationPair<Person, SpouseRelationship>>(DelegateCache.Selectors.ListSpouseRelationships, DelegateCache.Selectors.PairPersonWithRelation)
                .Where(DelegateCache.Selectors.HasMultimedia)
                .Select<PersonRelationPair<Person, SpouseRelationship>, RelationPair<SpouseRelationship, SpouseRelationship>>(DelegateCache.Selectors.PairRelationWithRelated)
                .ToList();

            // The first relationship's multimedia is appended to the second's. Each entry is then
            // checked: a found file gets both relationship ids as tags, and a missing one is
            // removed from both lists.
            foreach (RelationPair<SpouseRelationship, SpouseRelationship> pair in spousePairs)
            {
                CollectionUtilities.CollectionExtensions.AddRange<string>(pair.Relationship2.Multimedia, pair.Relationship1.Multimedia);
                foreach (string tag in pair.Relationship1.Multimedia.ToList<string>())
                {
                    PackagedFileMatcher matcher = new PackagedFileMatcher();
                    matcher.tag = tag;
                    PackagedFile file = collection.PackagedFileCollection.FirstOrDefault<PackagedFile>(matcher.MatchesTag);
                    if (file != null)
                    {
                        ((PackagedFileProperties)GetPackagedProperties(file)).ObsoleteTags.Add((string)GetObjectId(pair.Relationship1));
                        file.Properties.ObsoleteTags.Add((string)GetObjectId(pair.Relationship2));
                    }
                    else
                    {
                        pair.Relationship1.Multimedia.Remove(matcher.tag);
                        pair.Relationship2.Multimedia.Remove(matcher.tag);
                    }
                }
            }

            // Within each id group, any citation whose date summary differs from the first
            // citation's receives the first citation's date. For example, summaries "A" then "B"
            // make the second take the first's date.
            foreach (IGrouping<string, Citation> group in source.GetCitations().GroupBy<Citation, string>(DelegateCache.Selectors.GetCitationId))
            {
                Citation first = group.FirstOrDefault();
                foreach (Citation citation in group)
                {
                    if (!AreStringsEqual(first?.Date?.TextSummary, citation?.Date?.TextSummary))
                        StoreValue(citation?.Date, first?.Date);
                }
            }
        }
    }
}
