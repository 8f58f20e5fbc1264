namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// A line of a chart from one node to another (the end is null where the connector fans out
    /// from its start alone).
    /// </summary>
    public class Connector
    {
        readonly NodeContainer start;
        readonly NodeContainer end;

        public NodeContainer StartContainer
        {
            get { return start; }
        }

        public NodeContainer EndContainer
        {
            get { return end; }
        }

        public Connector(NodeContainer start, NodeContainer end)
        {
            this.start = start;
            this.end = end;
        }
    }
}
