/*
 * Draws the connector lines from an ancestor chart node down to each of its spouses, in a WPF
 * DrawingContext. At construction it builds one anchor per spouse of an ascendant node. Each draw
 * computes, for every spouse, whether it is in date range and what chart mode it has. These values
 * pick a pen and a fade animation for three kinds of segment: a short trunk, one horizontal stub
 * per spouse, and vertical joins running back up the stack. Per-segment visibility is kept between
 * draws so that only changes in visibility start an opacity animation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;

using App.Tree;
using Telvozo.MyFamilyTree;
using cz;
using FadeEffects;
using FamilyTree.Charts;
using Genealogy4;
using Layout;
using Localization3;
using TreeDrawing;

namespace FamilyTreeView
{
    /// <summary>
    /// One instance per node anchor; call DrawAncestors on each render pass.
    /// </summary>
    internal sealed class AncestorLineDrawer
    {
        /// <summary>
        /// Visibility chosen for the segment being drawn now; the Pen property reads it through
        /// IsLineVisible.
        /// </summary>
        private bool currentVisible;
        /// <summary>
        /// Trunk visibility from the previous draw; only the trunk uses it.
        /// </summary>
        private bool previousVisible;
        /// <summary>
        /// Last visibility of each vertical segment, keyed by its position from the bottom of the
        /// stack.
        /// </summary>
        private readonly Dictionary<int, bool> verticalLineStates;
        private readonly Dictionary<int, bool> horizontalLineStates;
        private int verticalLineIndex;
        private int horizontalLineIndex;
        /// <summary>
        /// Chooses the base pen; it must be set before Pen is read.
        /// </summary>
        private ChartMode currentMode;

        /// <summary>
        /// Looks up a pen from a string-table key chosen by currentMode, falling back to the
        /// default key for any other mode.
        /// </summary>
        private Pen BasePen
        {
            get
            {
                switch (this.currentMode)
                {
                    case ChartMode.Previous:
                        return TreeRenderer.FindPen (StringTable.cwao (50278), true);
                    case ChartMode.Next:
                        return TreeRenderer.FindPen (StringTable.cwao (50334), true);
                    default:
                        return TreeRenderer.FindPen (StringTable.cwao (50388), true);
                }
            }
        }

        /// <summary>
        /// Builds a new cloned pen on every read, so callers read it once per segment and only
        /// after setting Animation, IsLineVisible and currentMode.
        /// </summary>
        private Pen Pen
            => (this.BasePen != null) ? OpacityHelper.ClonePenWithBrush (this.BasePen, this.Animation, this.IsLineVisible, !TreeRenderer.IsActionIdle()) : null;

        private DoubleAnimation Animation { get; set; }

        private bool IsLineVisible { get; set; }

        private bool HasDrawn { get; set; }

        private NodeAnchor Node { get; }

        private List<NodeAnchor> SpouseAnchors { get; }

        /// <summary>
        /// Delegates to SpouseDateHelpers with this node and all of its spouse anchors.
        /// </summary>
        internal double ComputeLeftBound()
            => SpouseDateHelpers.GetMinimumDateForNodes (this.Node, this.SpouseAnchors);

        internal double ComputeRightBound()
            => SpouseDateHelpers.GetMaximumDateForNodes (this.Node, this.SpouseAnchors);

        public AncestorLineDrawer (NodeAnchor anchor)
        {
            this.verticalLineStates = new Dictionary<int, bool>();
            this.horizontalLineStates = new Dictionary<int, bool>();
            this.SpouseAnchors = new List<NodeAnchor>();
            this.Node = anchor;

            // A null anchor or a node of another type leaves SpouseAnchors empty, so later draws
            // do nothing.
            var ancestor = this.Node?.Node as AncestorsNode;

            if (ancestor != null && ancestor.NodeType == NodeType.Ascendant)
            {
                this.SpouseAnchors.AddRange (ancestor.SpouseNodes.Select (this.CreateSpouseAnchor));
            }
        }

        internal void DrawAncestors (DrawingContext drawingContext)
        {
            if (drawingContext == null)
            {
                // A null context is rejected before any state changes.
                throw new InvalidOperationException ((string)StringTable.cwao (50514));
            }

            if (!ChartViewModel.GetAncestorsShowSpouses())
            {
                return;
            }

            this.DrawSpouseLines (drawingContext);
            // Set only after the first full draw, so that draw passes HasDrawn false to every
            // CreateOpacityAnimation call.
            this.HasDrawn = true;
        }

        private void DrawSpouseLines (DrawingContext drawingContext)
        {
            if (!this.SpouseAnchors.Any())
            {
                return;
            }

            var ancestor = this.Node?.Node as AncestorsNode;

            if (ancestor == null)
            {
                return;
            }

            var spouseInRange = new List<bool>();
            var spouseStatus = new List<ChartMode>();
            var reversedInRange = new List<bool>();
            var reversedStatus = new List<ChartMode>();

            // Retrieve attached partners horizontal line details
            foreach (var spouse in this.SpouseAnchors)
            {
                // Forward lists follow spouse order; the horizontal stubs use them by index.
                var inRange = SpouseDateHelpers.IsDateWithinSpouseRange (this.Node.Node, spouse.Node);
                var status = SpouseDateHelpers.GetSpouseStatusLevel (this.Node.Node, spouse.Node);
                spouseInRange.Add (inRange);
                spouseStatus.Add (status);
            }

            // Reversed in place and restored afterwards, so the anchor list ends in its original
            // order.
            this.SpouseAnchors.Reverse();

            foreach (var spouse in this.SpouseAnchors)
            {
                var inRange = SpouseDateHelpers.IsDateWithinSpouseRange (this.Node.Node, spouse.Node);
                var status = SpouseDateHelpers.GetSpouseStatusLevel (this.Node.Node, spouse.Node);
                // An in-range spouse takes the status already recorded before it. Example:
                // reversed spouses C (out of range, Next), B (in range, Current), A (in range,
                // Previous) give Next, Next, Next.
                reversedStatus.Add ((inRange && reversedStatus.Any()) ? reversedStatus.Last() : status);
                reversedInRange.Add (inRange);
            }

            this.SpouseAnchors.Reverse();

            var childCount = 0;
            var points = new List<Point>();
            // The trunk starts 10 right of the node's bottom-left corner and runs 10 down, with Y
            // rounded up.
            var pos = this.Node.BottomLeft;
            pos.Offset (10, 0);

            var pos2 = new Point (pos.X, Math.Ceiling (pos.Y + 10));
            // Point is a struct, so the list keeps pos2 before the half-thickness offset below.
            points.Add (pos2);

            this.currentVisible = AllSet (spouseInRange);
            // The trunk is visible only if every spouse is in range; an empty list would count as
            // all set.
            this.UpdateAnimationState();
            this.currentMode = CombineStatus (reversedStatus);

            var pen = this.Pen;
            pos2.Offset (0, pen.Thickness * 0.5);
            drawingContext.DrawLine (pen, pos, pos2);

            this.horizontalLineIndex = 0;

            foreach (var spouse in ancestor.SpouseNodes)
            {
                var previous = points[this.horizontalLineIndex];
                // The first stub sits 12.5 below the trunk end and each later one 35 below the one
                // before. When children are shown, 35 is added for each child of the earlier
                // spouse. Example: a first spouse with 2 children puts the second stub 35 + 70 =
                // 105 lower.
                var spacing = (this.horizontalLineIndex != 0) ? 35d : 12.5;
                var childOffset = childCount * 35;
                var lineStart = new Point (previous.X, previous.Y + spacing + childOffset);
                var lineEnd = new Point (Math.Ceiling (previous.X + 10), lineStart.Y);
                points.Add (lineStart);

                this.currentVisible = GetState (spouseInRange, this.horizontalLineIndex);
                this.UpdateHorizontalAnimation();
                this.currentMode = GetStatus (spouseStatus, this.horizontalLineIndex);

                var horizontalPen = this.Pen;
                // The shift happens after the point is stored, so the vertical joins use the
                // unshifted X.
                lineStart.Offset (horizontalPen.Thickness * 0.5, 0);
                drawingContext.DrawLine (horizontalPen, lineStart, lineEnd);

                // Refers to this spouse's children, so it spaces the next stub.
                childCount = ChartViewModel.GetAncestorsShowChildren() ? spouse.ChildNodes.Count : 0;
                this.horizontalLineIndex++;
            }

            this.verticalLineIndex = 0;
            // After reversal, index 0 is the lowest stub and the last entry is the trunk end, so
            // segment j runs upward from points[j] to points[j+1].
            points.Reverse();

            for (int j = 0; j < points.Count - 1; j++)
            {
                var levels = j + 1;
                // Segment j is visible only if the j+1 lowest spouses are all in range. Its mode
                // comes from the same prefix of the carried-forward statuses.
                this.currentVisible = AllSetUpTo (reversedInRange, levels);
                this.UpdateVerticalAnimation();
                this.currentMode = CombineStatusUpTo (reversedStatus, levels);

                var verticalPen = this.Pen;
                var lineEnd = points[j + 1];
                var lineStart = points[j];
                // Both ends move down by half the pen width so they line up with the stubs.
                lineStart.Offset (0, verticalPen.Thickness * 0.5);
                lineEnd.Offset (0, verticalPen.Thickness * 0.5);
                drawingContext.DrawLine (verticalPen, lineStart, lineEnd);

                this.verticalLineIndex++;
            }
        }

        private static bool AllSet (IEnumerable<bool> states)
            => states.All (state => state);

        private static bool AllSetUpTo (IEnumerable<bool> states, int levels)
            => AncestorLineDrawer.AllSet (states.Take (levels));

        /// <summary>
        /// Indexes directly; a hops value past the end throws ArgumentOutOfRangeException.
        /// </summary>
        private static bool GetState (List<bool> states, int hops)
            => states[hops];

        /// <summary>
        /// Returns Previous or Next only when every entry agrees, otherwise Current; an empty list
        /// yields Previous.
        /// </summary>
        private static ChartMode CombineStatus (List<ChartMode> status)
        {
            if (status.All (p => p == ChartMode.Previous))
            {
                return ChartMode.Previous;
            }

            if (status.All (p => p == ChartMode.Next))
            {
                return ChartMode.Next;
            }

            return ChartMode.Current;
        }

        private static ChartMode CombineStatusUpTo (List<ChartMode> status, int levels)
            => AncestorLineDrawer.CombineStatus (status.Take (levels).ToList());

        private static ChartMode GetStatus (List<ChartMode> status, int hops)
            => status[hops];

        private void UpdateAnimationState()
        {
            this.IsLineVisible = this.currentVisible;
            // The last argument asks for an animation only when the trunk's visibility changed
            // since the previous draw.
            this.Animation = OpacityHelper.CreateOpacityAnimation (this.HasDrawn, this.currentVisible, this.currentVisible != this.previousVisible, 0);
            this.previousVisible = this.currentVisible;
        }

        private void UpdateVerticalAnimation()
        {
            this.IsLineVisible = this.currentVisible;

            bool previous;

            // A segment seen for the first time counts as previously hidden, so it animates when
            // it first becomes visible.
            if (!this.verticalLineStates.TryGetValue (this.verticalLineIndex, out previous))
            {
                this.verticalLineStates[this.verticalLineIndex] = false;
                previous = false;
            }

            this.Animation = OpacityHelper.CreateOpacityAnimation (this.HasDrawn, this.currentVisible, this.currentVisible != previous, 0);
            this.verticalLineStates[this.verticalLineIndex] = this.currentVisible;
        }

        private void UpdateHorizontalAnimation()
        {
            this.IsLineVisible = this.currentVisible;

            bool previous;

            if (!this.horizontalLineStates.TryGetValue (this.horizontalLineIndex, out previous))
            {
                this.horizontalLineStates[this.horizontalLineIndex] = false;
                previous = false;
            }

            this.Animation = OpacityHelper.CreateOpacityAnimation (this.HasDrawn, this.currentVisible, this.currentVisible != previous, 0);
            this.horizontalLineStates[this.horizontalLineIndex] = this.currentVisible;
        }

        /// <summary>
        /// Each spouse anchor shares this node's group and location element.
        /// </summary>
        private NodeAnchor CreateSpouseAnchor (FamilyTreeNode spousalNode)
            => new NodeAnchor (spousalNode, this.Node.Group, (LocationElement)this.Node.GetLocationElement());
    }
}
