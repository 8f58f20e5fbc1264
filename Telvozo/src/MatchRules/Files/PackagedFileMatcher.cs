/*
 * Pairs a new PackagedFile with an existing one by file name alone, compared through
 * FileHelpers.EqualsIgnoreCase. No other field of either item affects the rank or category
 * returned.
 */
using Telvozo.MyFamilyTree;
using FileIo;
using Matching2;

namespace MatchRules.Files
{
    internal class PackagedFileMatcher : GenericComparerBase<PackagedFile>
    {
        public MergeMatch IsSimilar(PackagedFile newItem, PackagedFile existingItem)
        {
            MergeMatch result = default(MergeMatch);
            // A name match gives rank 10 with category Possible. Any other pair gives rank 0 with
            // NoMatch.
            if (FileHelpers.EqualsIgnoreCase(newItem.FileName, existingItem.FileName))
            {
                result = default(MergeMatch);
                result.Rank = 10;
                result.NewItem = newItem;
                result.ExistingItem = existingItem;
                result.Category = MatchCategory.Possible;
            }
            else
            {
                result = default(MergeMatch);
                result.Rank = 0;
                result.NewItem = newItem;
                result.ExistingItem = existingItem;
                result.Category = MatchCategory.NoMatch;
            }

            return result;
        }
    }
}
