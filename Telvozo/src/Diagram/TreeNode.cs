/*
 * Represents a diagram node that works out its reference points (center, corners and edge
 * midpoints) from its Location and DesiredSize. Its NodeType decides whether it can take focus and
 * which cursor it shows. A new node starts as Related, hidden, fully transparent and at the
 * origin.
 */
using Telvozo.MyFamilyTree;
using Startup;
using System.Windows;
using System.Windows.Input;

namespace Diagram
{
    class TreeNode : GroupNode
    {
        NodeType nodeType;
        Point location;

        /// <summary>
        /// Reads and writes go straight to the base Location, so every reference point below
        /// follows whatever position the base class holds.
        /// </summary>
        internal Point Location
        {
            get { return base.Location;}
            set
            {
                base.Location = value;
            }
        }

        /// <summary>
        /// Adds half the desired width and height to Location; for Location (10,20) and size 100x40
        /// this gives (60,40), with BottomCenter (60,60) and RightCenter (110,40).
        /// </summary>
        internal virtual Point Center
        {
            get 
            {
                return new Point(Location.X + DesiredSize.Width / 2, Location.Y + DesiredSize.Height / 2); 
            }
        }

        internal virtual Point TopCenter
        {
            get
            {
                return new Point(Location.X + DesiredSize.Width / 2, Location.Y);
            }
        }

        internal virtual Point TopRight
        {
            get
            {
                return new Point(Location.X + DesiredSize.Width, Location.Y);
            }
        }

        internal virtual Point TopLeft
        {
            get { return Location; }
        }

        internal virtual Point BottomLeft 
        {
            get
            {
                return new Point(Location.X, Location.Y + DesiredSize.Height);
            }
        }

        internal virtual Point BottomCenter
        {
            get 
            {
                // Takes X from TopCenter so the horizontal midpoint is worked out in a single
                // place.
                return new Point(TopCenter.X, Location.Y + DesiredSize.Height);
            }
        }

        internal virtual Point LeftCenter
        {
            get
            {
                return new Point(Location.X, Location.Y + DesiredSize.Height * .5);
            }
        }

        internal virtual Point RightCenter
        {
            get
            {
                return new Point(Location.X + DesiredSize.Width, Location.Y + DesiredSize.Height * .5);
            }
        }

        public override NodeType NodeType
        {
            get
            {
                return nodeType; 
            }
            set
            {
                nodeType = value;
                var type = nodeType;

                // Empty, SmallEmpty and MediumEmpty nodes cannot take keyboard focus; every other
                // type can.
                if (type == NodeType.Empty || type == NodeType.SmallEmpty)
                {
                    Focusable = false;
                }
                else
                {
                    if (type == NodeType.MediumEmpty)
                        Focusable = false;
                    else
                        Focusable = true;
                }
            }
        }

        public override Cursor NodeCursor
        {
            get
            {
                // Only Empty gets the arrow, so SmallEmpty and MediumEmpty nodes still show the
                // hand cursor even though they are not focusable.
                if (NodeType == NodeType.Empty)
                    return Cursors.Arrow;
                else 
                    return Cursors.Hand;
            }
        }

        public TreeNode()
        {
            Bootstrapper.cwdq();
            
            // Sets the field directly, so the NodeType setter does not run and Focusable keeps its
            // existing value until NodeType is assigned.
            this.nodeType = NodeType.Related;
            Visibility = Visibility.Hidden;
            Opacity = 0;
            Location = new Point();
        }
    }
}
