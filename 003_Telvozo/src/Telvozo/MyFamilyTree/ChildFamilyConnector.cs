namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// The line from a parent's node of the family chart to a child's node.
    /// </summary>
    public class ChildFamilyConnector : Connector
    {
        public ChildFamilyConnector(NodeContainer parent, NodeContainer child) : base(parent, child)
        {
        }
    }
}
