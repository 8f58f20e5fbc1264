namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// Ranks how likely two records are the same one, for merging two trees; the lower the rank,
    /// the closer the match.
    /// </summary>
    internal interface ISimilarity<T>
    {
        MergeMatch GetMatchRank(T a, T b);
    }
}
