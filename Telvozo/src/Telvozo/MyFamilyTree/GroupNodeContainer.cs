/*
 * Pairs a GroupNode with its Group and LocationElement and reports the node's anchor points
 * shifted into the element's frame. Each point property takes the node-relative point and passes
 * it through NodePoint, which adds both the element's and the group's Location. The fields are set
 * once in the constructor and never reassigned.
 */
using System.Windows;

namespace Telvozo.MyFamilyTree
{
    public class GroupNodeContainer
    {
        readonly GroupNode groupNode;
        readonly Group @group;
        readonly LocationElement element;

        public GroupNode Node
        {
            get { return groupNode; }
        }
        public Group Group
        {
            get { return @group; }
        }
        public LocationElement Element
        {
            get { return element; }
        }

        public Point Center
        {
            get
            {
                // Takes x from BottomCenter and y from Center; both resolve to the box middle,
                // e.g. (30,35) for Location (10,20) and size 40x30.
                var mynpoint = new Point(Node.BottomCenter.X, Node.Center.Y);
                return NodePoint(mynpoint);
            }
        }
        public Point LeftCenter
        {
            get
            {
                return NodePoint(Node.LeftCenter);
            }
        }
        public Point RightCenter
        {
            get
            {
                return NodePoint(Node.RightCenter);
            }
        }
        public Point TopCenter
        {
            get
            {
                return NodePoint(Node.TopCenter);
            }
        }
        public Point TopRight
        {
            get
            {
                return NodePoint(Node.TopRight);
            }
        }
        public Point TopLeft
        {
            get
            {
                return NodePoint(Node.TopLeft);
            }
        }
        public Point BottomCenter
        {
            get
            {
                return NodePoint(Node.BottomCenter);
            }
        }
        public Point BottomLeft
        {
            get
            {
                return NodePoint(Node.BottomLeft);
            }
        }

        public GroupNodeContainer(GroupNode node, Group group, LocationElement element)
        {
            groupNode = node;
            this.@group = group;
            this.element = element;
        }

        /// <summary>
        /// Point is a struct, so Offset changes only this local copy; with the element at (100,0)
        /// and the group at (5,5), (30,35) becomes (135,40).
        /// </summary>
        Point NodePoint(Point p)
        {
            p.Offset(Element.Location.X + Group.Location.X, Element.Location.Y + Group.Location.Y);
            return p;
        }
    }
}
