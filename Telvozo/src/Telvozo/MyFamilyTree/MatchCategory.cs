namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// How an incoming record stands to the record it was matched with.
    /// </summary>
    public enum MatchCategory
    {
        Identical,
        SameIdDifferentData,
        Possible,
        Similar,
        NoMatch
    }
}
