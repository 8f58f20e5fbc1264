/*
 * Ranks two packaged files as 0 when their file names match under EqualsOrBothEmpty with its flag
 * false, and as 10 otherwise. No rank in between is ever produced.
 */
namespace Telvozo.MyFamilyTree
{
    internal class PackagedFileSimilarityRanker : ISimilarity<PackagedFile>
    {
        public MergeMatch GetMatchRank(PackagedFile a, PackagedFile b)
        {
            MergeMatch result = default(MergeMatch);
            if (a.FileName.EqualsOrBothEmpty(b.FileName, false))
                result.Rank = 0;
            else
                result.Rank = 10;
            result.NewItem = a;
            result.ExistingItem = b;
            return result;
        }
    }
}
