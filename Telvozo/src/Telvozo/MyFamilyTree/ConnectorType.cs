namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// The kind of line a descendant connector draws.
    /// </summary>
    public enum ConnectorType
    {
        Child
    }
}
