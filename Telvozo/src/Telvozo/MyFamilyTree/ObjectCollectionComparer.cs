namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// Compares two lists of records of the tree, item by item through Comparer, in any order.
    /// </summary>
    public class ObjectCollectionComparer<T> : CollectionComparer<T>
    {
    }
}
