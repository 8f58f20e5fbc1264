namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// A group of the family chart, knowing the row (generation) it stands in.
    /// </summary>
    public class FamilyGroup : Group
    {
        public double Row { get; set; }

        /// <summary>
        /// Whether the person's spouse follows in the row, so the group was turned to face it
        /// (FamilyChartBuilder's IsSpouseFollowing).
        /// </summary>
        public bool IsSpouseFollowing { get; private set; }

        internal void LoginContext(bool value) { IsSpouseFollowing = value; }
    }
}
