namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// One generation's row of the family chart.
    /// </summary>
    public class FamilyRow : GroupCollection
    {
    }
}
