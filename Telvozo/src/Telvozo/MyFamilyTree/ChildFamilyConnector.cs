namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// The line from a parent's node of the family chart to a child's node, with the kind of the
    /// parent-child link and the chart options it is drawn by.
    /// </summary>
    public class ChildFamilyConnector : Connector
    {
        public ChildFamilyConnector(NodeContainer parent, NodeContainer child) : base(parent, child)
        {
        }

        public ParentChildModifier ParentChildModifier { get; private set; }

        public bool DisplayBloodlines { get; private set; }

        /// <summary>Whether the chart shows only the primary person's sex (and unknown ones).</summary>
        public bool IsSexFiltered { get; private set; }

        public bool DisplaySimpleTreeLines { get; private set; }

        /// <summary>Whether the link was made from the child's side (the child's row was built last).</summary>
        public bool IsFromChild { get; private set; }

        internal void DisableClient(ParentChildModifier value) { ParentChildModifier = value; }

        internal void MapClient(bool value) { DisplayBloodlines = value; }

        internal void WriteClient(bool value) { IsSexFiltered = value; }

        internal void QueryClient(bool value) { DisplaySimpleTreeLines = value; }

        internal void ValidateClient(bool value) { IsFromChild = value; }
    }
}
