namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// The child lines drawn from one node of the ancestors chart.
    /// </summary>
    public class ChildConnectorCollection : Connector
    {
        public ChildConnectorCollection(NodeContainer start) : base(start, null)
        {
        }
    }
}
