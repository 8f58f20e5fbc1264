namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// The line from a parent pair of the ancestors chart down to their child.
    /// </summary>
    public class MarriedFamilyChildConnector : Connector
    {
        readonly NodeContainer child;

        public MarriedFamilyChildConnector(NodeContainer firstParent, NodeContainer secondParent, NodeContainer child) : base(firstParent, secondParent)
        {
            this.child = child;
        }

        public NodeContainer ChildContainer
        {
            get { return child; }
        }
    }
}
