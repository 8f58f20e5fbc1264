namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// A person's node in the ancestors chart.
    /// </summary>
    public class AncestorsNode : GroupNode
    {
    }
}
