namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// One generation's column of the ancestors chart.
    /// </summary>
    public class AncestorsColumn : GroupCollection
    {
    }
}
