namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// A group of the family chart, knowing the row (generation) it stands in.
    /// </summary>
    public class FamilyGroup : Group
    {
        public double Row { get; set; }
    }
}
