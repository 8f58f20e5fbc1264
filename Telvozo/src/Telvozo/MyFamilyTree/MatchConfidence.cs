namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// The ranks a merge match is given: 0 for an exact match, 1 for the same id with other data,
    /// and 10 for no match; the similarity rankers give the ranks between.
    /// </summary>
    internal static class MatchConfidence
    {
        internal const int Exact = 0;
        internal const int Adequate = 1;
        internal const int None = 10;
    }
}
