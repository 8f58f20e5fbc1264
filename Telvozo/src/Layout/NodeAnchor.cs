/*
 * Ties a TreeNode to its layout panel and location element, and turns the node's own reference
 * points into outer coordinates. It does this by adding the location element's and the panel's
 * positions to each point. Each accessor takes the matching point from the node and passes it
 * through the one offset routine.
 */
using App.Layout;
using Telvozo.MyFamilyTree;
using Diagram;
using System.Windows;

namespace Layout
{
    class NodeAnchor
    {
        readonly TreeNode node;
        readonly TreeLayoutPanel group;
        readonly LocationElement locationElement;

        internal NodeAnchor(TreeNode node, TreeLayoutPanel group, LocationElement locationElement)
        {
            this.node = node;
            this.group = group;
            this.locationElement = locationElement;
        }

        internal TreeNode Node 
        { get { return node; } }

        internal TreeLayoutPanel Group
        { get { return group; } }

        internal LocationElement GetLocationElement()
        {
            return locationElement;
        }

        /// <summary>
        /// Takes X from BottomCenter, which is the horizontal midpoint, and Y from Center, so
        /// before the offset this is the same point as Node.Center.
        /// </summary>
        internal Point Center
        {
            get
            {
                var center = new Point(Node.BottomCenter.X, Node.Center.Y);
                return GetPoint(center);
            }
        }

        internal Point GetLeftCenter() { return GetPoint(Node.LeftCenter); }

        internal Point GetRightCenter() { return GetPoint(Node.RightCenter); }

        internal Point GetTopCenter() { return GetPoint(Node.TopCenter); }

        internal Point TopRight
        {
            get { return GetPoint(Node.TopRight); }
        }
        internal Point TopLeft
        {
            get { return GetPoint(Node.TopLeft); }
        }

        internal Point GetBottomCenter() { return GetPoint(Node.BottomCenter); }

        internal Point BottomLeft
        {   
            get { return GetPoint(Node.BottomLeft); }
        }

        /// <summary>
        /// Point is a struct, so Offset changes only this copy and the node's own values stay the
        /// same. For example, node point (60,40), element at (5,5) and group at (200,100) give
        /// (265,145).
        /// </summary>
        private Point GetPoint(Point point)
        {            
            point.Offset(GetLocationElement().Location.X + Group.Location.X, GetLocationElement().Location.Y + Group.Location.Y);
            return point;
        }
    }
}
