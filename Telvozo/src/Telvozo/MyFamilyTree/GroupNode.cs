/*
 * Gives a node a settable Location and derives its anchor points from that corner plus half or all
 * of DesiredSize, so the box spans Location to Location plus DesiredSize. Setting NodeType
 * switches keyboard focus off for the empty variants, and the cursor depends on the type. New
 * instances start hidden and fully transparent.
 */
using System.Windows;
using System.Windows.Input;

namespace Telvozo.MyFamilyTree
{
    public class GroupNode: Node
    {
        private NodeType nodeType;
        public Point Location { get; set; }


        /// <summary>
        /// Midpoint of the box: with Location (10,20) and DesiredSize 40x30 this gives (30,35).
        /// </summary>
        public virtual Point Center
        {
            get
            {
                return new Point(Location.X + (DesiredSize.Width / 2), Location.Y + (DesiredSize.Height / 2));
            }
        }


        public virtual Point TopCenter
        {
            get
            {
                double x = Location.X + (DesiredSize.Width / 2);
                return new Point(x, Location.Y);
            }
        }
        public virtual Point TopRight 
        {
            get
            {
                double x = Location.X + DesiredSize.Width;
                return new Point(x, Location.Y);
            }
        }
        public virtual Point TopLeft
        {
            get
            {
                double x = Location.X;
                return new Point(x, Location.Y);
            }
        }
        public virtual Point BottomLeft
        {
            get
            {
                return new Point(Location.X, Location.Y + DesiredSize.Height);
            }
        }

        /// <summary>
        /// Takes its x from TopCenter, so the two stay vertically aligned.
        /// </summary>
        public virtual Point BottomCenter
        {
            get
            {
                double x = TopCenter.X;
                return new Point(x, (Location.Y + DesiredSize.Height));
            }
        }
        /// <summary>
        /// Left edge at half height; the local named y holds the x coordinate, Location.X.
        /// </summary>
        public virtual Point LeftCenter
        {
            get
            {
                double y = Location.X;
                return new Point(y, Location.Y + (DesiredSize.Height * 0.5));
            }
        }
        public virtual Point RightCenter
        {
            get
            {
                double x = (Location.X + DesiredSize.Width);
                return new Point(x, (Location.Y + (DesiredSize.Height * 0.5)));
            }
        }


        public override NodeType NodeType
        {
            get { return nodeType; }
            // Empty, SmallEmpty and MediumEmpty make the node non-focusable; any other type sets
            // Focusable back to true.
            set
            {
                nodeType = value;

                if (nodeType == NodeType.Empty ||
                    nodeType == NodeType.SmallEmpty ||
                    nodeType == NodeType.MediumEmpty)
                {
                    Focusable = false;
                    return;
                }

                Focusable = true;
            }
        }

        public override Cursor NodeCursor
        {
            // Only NodeType.Empty gets the arrow; every other type, including SmallEmpty and
            // MediumEmpty, shows the hand.
            get
            {
                if (nodeType != NodeType.Empty)
                {
                    return System.Windows.Input.Cursors.Hand;
                }
                return System.Windows.Input.Cursors.Arrow;
            }
        }

        public GroupNode()
        {
            // Assigns the field directly, so the NodeType setter's Focusable logic does not run
            // here.
            nodeType = NodeType.Related;
            Location = new Point();

            Visibility = Visibility.Hidden;
            Opacity = 0;
        }
    }
}
