using System.Windows;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// A chart node with the group and the row (or column) it stands in; its points are the
    /// node's own, moved into chart space by the row's and the group's places.
    /// </summary>
    public class NodeContainer
    {
        readonly GroupNode node;
        readonly Group @group;
        readonly LocationElement row;

        public GroupNode Node
        {
            get { return node; }
        }

        public Group Group
        {
            get { return @group; }
        }

        public LocationElement Row
        {
            get { return row; }
        }

        public Point TopLeft
        {
            get
            {
                Point p = Node.TopLeft;
                p.Offset(Row.Location.X + Group.Location.X, Row.Location.Y + Group.Location.Y);
                return p;
            }
        }

        public NodeContainer(GroupNode node, Group group, LocationElement row)
        {
            this.node = node;
            this.@group = group;
            this.row = row;
        }
    }
}
