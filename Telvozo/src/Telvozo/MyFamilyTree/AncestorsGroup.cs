namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// A group of the ancestors chart: a person, or a parent pair.
    /// </summary>
    public class AncestorsGroup : Group
    {
    }
}
