namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// One pairing of an incoming record with a record of the open tree (none when ExistingItem is
    /// null), with its rank (lower is closer) and category.
    /// </summary>
    public struct MergeMatch
    {
        public ObjectBase NewItem { get; set; }

        public ObjectBase ExistingItem { get; set; }

        public int Rank { get; set; }

        public MatchCategory Category { get; set; }
    }
}
