/*
 * Draws the connecting lines between two anchored tree nodes and a child anchor onto a WPF
 * DrawingContext. DrawConnections draws a vertical segment between the two nodes, then a
 * horizontal segment from the child anchor across to that vertical. Before each segment it
 * computes a highlight flag, builds an opacity animation and sets a mode, all stored in fields.
 * The Pen property then reads those fields, so these steps must run before each Pen read.
 * HasBeenDrawn is set after the first draw and is passed into every later animation.
 */
using FadeEffects;
using Genealogy4;

namespace FamilyTreeDrawing
{
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Media.Animation;
    using Telvozo.FamilyTreeQueries;
    using Telvozo.MyFamilyTree;
    using Diagram;
    using Layout;
    using Localization3;
    using Startup;
    using TreeDrawing;

    internal sealed class SpouseConnector
    {
        /// <summary>
        /// The spouse link is resolved once here from the two nodes' persons. Null-conditional
        /// access means a missing node or person passes null to the query.
        /// </summary>
        public SpouseConnector(NodeAnchor fromNode, NodeAnchor toNode, NodeAnchor toAddPerson)
        {
            Bootstrapper.Initialize();
            fromAnchor = fromNode;
            toAnchor = toNode;
            childAnchor = toAddPerson;
            relationship =
                (SpouseLink)RelationshipQueries.FindSpouseLink(FromAnchor?.Node?.Person, ToAnchor?.Node?.Person);
        }

        internal void Draw(DrawingContext drawingContext)
        {
            // A null context draws nothing and leaves HasBeenDrawn unchanged, so later animations
            // still treat the connector as never drawn.
            if (drawingContext == null)
                return;
            DrawConnections(drawingContext);
            HasBeenDrawn = true;
        }

        private void DrawConnections(DrawingContext drawingContext)
        {
            bool fromIsPlaceholder = IsPlaceholderNode(FromAnchor?.Node);
            bool toIsPlaceholder = IsPlaceholderNode(ToAnchor?.Node);

            // Highlight and animation are set before mode. Reading Pen captures all three at this
            // moment, so reordering these lines would give the segment another segment's styling.
            currentHighlight = ComputeSpouseHighlight();
            ApplySpouseHighlight();
            mode = GetSpouseMode();
            Pen spousePen = Pen;

            // If neither node is a placeholder, the line runs straight between them. If one node
            // is a placeholder, the line runs from the real node down or up to the child anchor's
            // height, extended by half the pen thickness. For example, with Y 100 and thickness 2,
            // the line ends at 101 from the upper node or 99 from the lower one, so it covers the
            // horizontal line's full width.
            if (!fromIsPlaceholder && !toIsPlaceholder)
            {
                drawingContext.DrawLine(spousePen, FromAnchor.GetBottomCenter(), ToAnchor.GetTopCenter());
            }
            else if (!fromIsPlaceholder)
            {
                Point start = FromAnchor.GetBottomCenter();
                double x = FromAnchor.GetBottomCenter().X;
                double y = ChildAnchor.GetRightCenter().Y + spousePen.Thickness * 0.5;
                drawingContext.DrawLine(spousePen, start, new Point(x, y));
            }
            else if (!toIsPlaceholder)
            {
                Point start = ToAnchor.GetTopCenter();
                double x = ToAnchor.GetTopCenter().X;
                double y = ChildAnchor.GetRightCenter().Y - spousePen.Thickness * 0.5;
                drawingContext.DrawLine(spousePen, start, new Point(x, y));
            }

            // When both nodes are placeholders, no line is drawn at all, not even the child line.
            if (fromIsPlaceholder && toIsPlaceholder)
                return;

            currentHighlight = ComputeChildHighlight();
            ApplyChildHighlight();
            mode = GetChildMode();
            Pen childPen = Pen;

            Point childStart = ChildAnchor.GetRightCenter();
            // The horizontal line targets the X of whichever node drew the vertical segment. When
            // only the from-node is real, it uses the from-node's X.
            double lineX = toIsPlaceholder
                ? FromAnchor.GetBottomCenter().X
                : ToAnchor.GetTopCenter().X;
            // The line stops half a pen width short of the vertical. For example, with X 200 and
            // thickness 2 it ends at 199.
            double endX = lineX - childPen.Thickness * 0.5;
            double endY = ChildAnchor.GetRightCenter().Y;
            drawingContext.DrawLine(childPen, childStart, new Point(endX, endY));
        }

        /// <summary>
        /// Empty node types always count as placeholders. Add types count only while
        /// TreeRenderer.IsActionIdle returns true; otherwise they are treated as real nodes.
        /// </summary>
        private static bool IsPlaceholderNode(object node)
        {
            NodeType nodeType = ((TreeNode)node).NodeType;
            if (nodeType == NodeType.Empty || nodeType == NodeType.SmallEmpty || nodeType == NodeType.MediumEmpty)
                return true;
            if (!TreeRenderer.IsActionIdle())
                return false;
            nodeType = ((TreeNode)node).NodeType;
            return nodeType == NodeType.Add || nodeType == NodeType.SmallAdd || nodeType == NodeType.MediumAdd;
        }

        /// <summary>
        /// Each segment keeps its own last-highlight field, so the change flag compares only
        /// against that segment's previous draw.
        /// </summary>
        private void ApplyChildHighlight()
        {
            IsHighlighted = currentHighlight;
            OpacityAnimation = OpacityHelper.CreateOpacityAnimation(HasBeenDrawn, currentHighlight,
                currentHighlight != lastChildHighlight, 0);
            lastChildHighlight = currentHighlight;
        }

        private void ApplySpouseHighlight()
        {
            IsHighlighted = currentHighlight;
            OpacityAnimation = OpacityHelper.CreateOpacityAnimation(HasBeenDrawn, currentHighlight,
                currentHighlight != lastSpouseHighlight, 0);
            lastSpouseHighlight = currentHighlight;
        }

        private cz.ChartMode GetSpouseMode()
        {
            return SpouseDateHelpers.GetSpouseStatusLevel(FromAnchor?.Node, ToAnchor?.Node);
        }

        private static cz.ChartMode GetChildMode()
        {
            return cz.ChartMode.Child;
        }

        /// <summary>
        /// A passing date-range check highlights the line. Otherwise, an existing spouse link
        /// leaves it unhighlighted. Only when there is no link does the result follow the child
        /// node's filter flag.
        /// </summary>
        private bool ComputeSpouseHighlight()
        {
            if (SpouseDateHelpers.IsDateWithinSpouseRange(FromAnchor?.Node, ToAnchor?.Node))
                return true;
            if (Relationship != null)
                return false;
            return ChildAnchor.Node.NodeLogic.IsFiltered;
        }

        private bool ComputeChildHighlight()
        {
            return ChildAnchor.Node.NodeLogic.IsFiltered;
        }

        /// <summary>
        /// Former and Deceased modes get their own pens. Every other mode, including Child, gets
        /// the third pen, found through a localized string key.
        /// </summary>
        private Pen BasePen
        {
            get
            {
                switch (mode)
                {
                    case cz.ChartMode.Former:
                        return TreeRenderer.FindPen(StringTable.GetString(50334), true);
                    case cz.ChartMode.Deceased:
                        return TreeRenderer.FindPen(StringTable.GetString(50278), true);
                    default:
                        return TreeRenderer.FindPen(StringTable.GetString(50388), true);
                }
            }
        }

        /// <summary>
        /// Returns null when no base pen is found. Otherwise it combines the base pen with the
        /// current animation, the highlight, and whether an action is in progress.
        /// </summary>
        private Pen Pen
        {
            get
            {
                if (BasePen == null)
                    return null;
                return OpacityHelper.ClonePenWithBrush(BasePen, OpacityAnimation, IsHighlighted,
                    !TreeRenderer.IsActionIdle());
            }
        }

        private DoubleAnimation OpacityAnimation
        {
            get { return opacityAnimation; }
            set { opacityAnimation = value; }
        }

        private bool IsHighlighted
        {
            get { return isHighlighted; }
            set { isHighlighted = value; }
        }

        private bool HasBeenDrawn
        {
            get { return hasBeenDrawn; }
            set { hasBeenDrawn = value; }
        }

        private NodeAnchor FromAnchor => fromAnchor;

        private NodeAnchor ToAnchor => toAnchor;

        private NodeAnchor ChildAnchor => childAnchor;

        internal SpouseLink Relationship => relationship;

        /// <summary>
        /// Returns the minimum spouse date value for the two anchors from SpouseDateHelpers.
        /// </summary>
        internal double GetNodeSpacing()
        {
            return SpouseDateHelpers.GetMinimumSpouseDate(FromAnchor, ToAnchor);
        }

        /// <summary>
        /// Returns the maximum spouse date value for the two anchors.
        /// </summary>
        internal double GetLineSpacing()
        {
            return SpouseDateHelpers.GetMaximumSpouseDate(FromAnchor, ToAnchor);
        }

        /// <summary>
        /// These fields carry state from one Draw call to the next. They also pass values from each
        /// segment's setup steps to the Pen getter.
        /// </summary>
        private bool lastSpouseHighlight;
        private bool lastChildHighlight;
        private bool currentHighlight;
        private cz.ChartMode mode;
        private DoubleAnimation opacityAnimation;
        private bool isHighlighted;
        private bool hasBeenDrawn;

        private readonly NodeAnchor fromAnchor;
        private readonly NodeAnchor toAnchor;
        private readonly NodeAnchor childAnchor;

        private readonly SpouseLink relationship;
    }
}
