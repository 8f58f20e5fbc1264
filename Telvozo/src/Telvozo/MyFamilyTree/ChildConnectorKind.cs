namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// The line a child connector is drawn with: a birth child, a child with a modified relationship (adopted, foster, guardian...), or a child moved in the chart.
    /// </summary>
    public enum ChildConnectorKind
    {
        Child,
        Modified,
        Moved
    }
}
