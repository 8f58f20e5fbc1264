/*
 * Draws the connector that joins a main chart node to its subordinate nodes. It has three parts: a
 * short curved stem rising from the main node, a curved branch down to each subordinate, and
 * straight segments along a shared horizontal line that link the branches to the stem.
 * RenderConnectors first derives an in-range flag and a mode for each node from the spouse date
 * helpers. It then draws the stem, the branches and the segments in that order, and before each
 * part it sets the mode, InRange and animation fields that the Pen and TextBrush getters read.
 * Dictionaries keyed by index keep each branch's and segment's in-range flag between renders, so a
 * change since the last render is passed to OpacityHelper as a change flag.
 */
using cz;
using FadeEffects;
using FamilyTree.Charts;
using Genealogy4;
using Layout;
using Localization3;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Text2;
using TreeDrawing;

namespace Charting
{
    internal sealed class ConnectorRenderer
    {
        /// <summary>
        /// Scratch in-range flag for the part being drawn; each Update*State method copies it into
        /// InRange and compares it with the stored previous value.
        /// </summary>
        private bool isInRange;

        /// <summary>
        /// Stem flag from the previous Render, compared in UpdateMainState to detect a change.
        /// </summary>
        private bool wasInRange;

        /// <summary>
        /// Last in-range flag of each horizontal segment, keyed by its position in the node list as
        /// ordered during drawing, which may be reversed.
        /// </summary>
        private readonly Dictionary<int, bool> segmentStates;

        /// <summary>
        /// Last in-range flag of each branch, keyed like segmentStates by position in the drawing
        /// order.
        /// </summary>
        private readonly Dictionary<int, bool> nodeStates;

        /// <summary>
        /// Must equal the segment loop's index while UpdateSegmentState runs.
        /// </summary>
        private int segmentIndex;

        /// <summary>
        /// Must equal the branch loop's index while GetStateAtNode, GetModeAtNode and
        /// UpdateNodeState run.
        /// </summary>
        private int nodeIndex;

        /// <summary>
        /// Mode of the part being drawn; BasePen switches on it, so it must be set before Pen is
        /// read.
        /// </summary>
        private ChartMode mode;

        private DoubleAnimation brushAnimation;

        private DoubleAnimation penAnimation;

        private bool inRange;

        private bool hasRendered;

        private readonly NodeAnchor mainNode;

        private readonly List<NodeAnchor> nodes;

        /// <summary>
        /// Current and any other mode value fall to the default pen.
        /// </summary>
        private Pen BasePen
        {
            get
            {
                switch (mode)
                {
                    case ChartMode.True:
                        return TreeRenderer.FindPen(StringTable.cwao(50334), true);
                    case ChartMode.False:
                        return TreeRenderer.FindPen(StringTable.cwao(50278), true);
                    default:
                        return TreeRenderer.FindPen(StringTable.cwao(50388), true);
                }
            }
        }

        /// <summary>
        /// Combines the base pen with the current PenAnimation and InRange, so those must be set
        /// first; returns null when no base pen is found.
        /// </summary>
        private Pen Pen
        {
            get
            {
                if (BasePen != null)
                {
                    return OpacityHelper.ClonePenWithBrush(BasePen, PenAnimation, InRange, !TreeRenderer.IsActionIdle());
                }
                return null;
            }
        }

        /// <summary>
        /// Uses BrushAnimation, which only UpdateNodeState sets, so relationship text fades with
        /// its branch's state.
        /// </summary>
        private Brush TextBrush
        {
            get
            {
                Brush brush;
                if (ChartViewModel.GetShowSubTextInDifferentStyle())
                {
                    brush = TreeRenderer.FindBrush(StringTable.cwao(50476), true);
                }
                else
                {
                    brush = TreeRenderer.FindBrush(StringTable.cwao(50444), true);
                }
                return OpacityHelper.CreateBrushWithOpacity(brush, BrushAnimation, InRange, !TreeRenderer.IsActionIdle());
            }
        }

        private DoubleAnimation BrushAnimation
        {
            get { return brushAnimation; }
            set { brushAnimation = value; }
        }

        private DoubleAnimation PenAnimation
        {
            get { return penAnimation; }
            set { penAnimation = value; }
        }

        private bool InRange
        {
            get { return inRange; }
            set { inRange = value; }
        }

        private bool HasRendered
        {
            get { return hasRendered; }
            set { hasRendered = value; }
        }

        private NodeAnchor MainNode
        {
            get { return mainNode; }
        }

        internal List<NodeAnchor> GetPoints()
        {
            return nodes;
        }

        internal double ComputeStartOffset()
        {
            return SpouseDateHelpers.GetMinimumDateForNodes(MainNode, GetPoints());
        }

        internal double ComputeEndOffset()
        {
            return SpouseDateHelpers.GetMaximumDateForNodes(MainNode, GetPoints());
        }

        /// <summary>
        /// A null subordinate list leaves the node list empty. AddRange copies the elements, so
        /// later changes to the caller's list are not seen.
        /// </summary>
        public ConnectorRenderer(NodeAnchor main, List<NodeAnchor> subordinates)
        {
            segmentStates = new Dictionary<int, bool>();
            nodeStates = new Dictionary<int, bool>();
            nodes = new List<NodeAnchor>();
            mainNode = main;
            if (subordinates != null)
            {
                GetPoints().AddRange(subordinates);
            }
        }

        /// <summary>
        /// A null context throws InvalidOperationException. HasRendered turns true only after the
        /// first complete draw, so every animation built during the first render receives false.
        /// </summary>
        internal void Render(DrawingContext dc)
        {
            if (dc == null)
            {
                throw new InvalidOperationException((string)StringTable.cwao(50514));
            }
            RenderConnectors(dc);
            HasRendered = true;
        }

        private void RenderConnectors(DrawingContext dc)
        {
            List<bool> inRangeStates = new List<bool>();
            List<ChartMode> modes = new List<ChartMode>();
            List<ChartMode> effectiveModes = new List<ChartMode>();
            // Every anchor point is rounded up with Math.Ceiling the same way, so stem, branch and
            // segment ends meet exactly.
            Point mainPoint = new Point(Math.Ceiling(MainNode.GetTopCenter().X), Math.Ceiling(MainNode.GetTopCenter().Y));
            // An empty node list makes First() throw. When the main node is right of the first
            // node, direction is -1; otherwise the list is reversed in place for drawing and
            // direction is 1.
            bool isRightOfFirst = mainPoint.X > GetPoints().First().GetTopCenter().X;
            int direction = isRightOfFirst ? -1 : 1;
            if (!isRightOfFirst)
            {
                GetPoints().Reverse();
            }

            foreach (NodeAnchor node in GetPoints())
            {
                bool nodeInRange = SpouseDateHelpers.IsDateWithinSpouseRange(MainNode.Node, node.Node);
                ChartMode status = SpouseDateHelpers.GetSpouseStatusLevel(MainNode.Node, node.Node);
                // A node in range after the first repeats the previous effective mode instead of
                // its own status; e.g. statuses [False, True] with flags [true, true] give
                // effective modes [False, False].
                effectiveModes.Add(nodeInRange && effectiveModes.Any() ? effectiveModes.Last() : status);
                inRangeStates.Add(nodeInRange);
                modes.Add(status);
            }

            // With the main point at (100, 50) and direction -1, the stem curves to (75, 40)
            // through control (95, 40).
            Point stemEnd = new Point(mainPoint.X + 25 * direction, mainPoint.Y - 10.0);
            Point stemControl = new Point(mainPoint.X + 5 * direction, mainPoint.Y - 10.0);
            PathGeometry stemGeometry = new PathGeometry();
            PathFigure stemFigure = new PathFigure();
            stemFigure.StartPoint = mainPoint;
            stemFigure.Segments.Add(new QuadraticBezierSegment(stemControl, stemEnd, true));
            stemGeometry.Figures.Add(stemFigure);
            stemGeometry.Freeze();
            // The stem is in range only if every node is, and its mode combines all effective
            // modes.
            isInRange = AreAllInRange(inRangeStates);
            UpdateMainState();
            mode = GetCombinedMode(effectiveModes);
            Pen stemPen = Pen;
            stemPen.StartLineCap = TreeRenderer.IsActionIdle() ? PenLineCap.Flat : PenLineCap.Round;
            stemPen.EndLineCap = PenLineCap.Flat;
            dc.DrawGeometry(null, stemPen, stemGeometry);

            // Collected so the segment pass can join consecutive branch starts.
            List<Point> branchPoints = new List<Point>();
            nodeIndex = 0;
            for (int index = 0; index < GetPoints().Count; index++)
            {
                // The neighbour is the following node, or the main node for the last one; it is
                // used only to centre the relationship text.
                NodeAnchor next = index == GetPoints().Count - 1 ? MainNode : GetPoints()[index + 1];
                Point nextPoint = new Point(Math.Ceiling(next.GetTopCenter().X), Math.Ceiling(next.GetTopCenter().Y));
                NodeAnchor node = GetPoints()[index];
                Point nodePoint = new Point(Math.Ceiling(node.GetTopCenter().X), Math.Ceiling(node.GetTopCenter().Y));
                Point branchPoint = new Point(nodePoint.X - 25 * direction, mainPoint.Y - 10.0);
                Point branchControl = new Point(nodePoint.X - 5 * direction, mainPoint.Y - 10.0);
                PathGeometry branchGeometry = new PathGeometry();
                PathFigure branchFigure = new PathFigure();
                branchFigure.StartPoint = branchPoint;
                branchFigure.Segments.Add(new QuadraticBezierSegment(branchControl, nodePoint, true));
                branchGeometry.Figures.Add(branchFigure);
                branchGeometry.Freeze();
                // A branch uses only its own flag and its raw status mode, not the effective mode.
                isInRange = GetStateAtNode(inRangeStates);
                UpdateNodeState();
                mode = GetModeAtNode(modes);
                Pen branchPen = Pen;
                branchPen.StartLineCap = PenLineCap.Flat;
                branchPen.EndLineCap = TreeRenderer.IsActionIdle() ? PenLineCap.Flat : PenLineCap.Round;
                dc.DrawGeometry(null, branchPen, branchGeometry);
                if (ChartViewModel.GetDisplayRelationshipDates())
                {
                    FormattedText marriageText = (FormattedText)TextFormatter.CreateLocalizedFormattedText(SpouseDateHelpers.GetMarriageDescription(MainNode.Node, node.Node), ChartViewModel.GetChartTypeface(), ChartViewModel.ChartSubTextSize, TextBrush);
                    FormattedText divorceText = (FormattedText)TextFormatter.CreateLocalizedFormattedText(SpouseDateHelpers.GetDivorceDescription(MainNode.Node, node.Node), ChartViewModel.GetChartTypeface(), ChartViewModel.ChartSubTextSize, TextBrush);
                    // E.g. branch X 75, next X 175, direction 1: left 75, span 100 + 25 = 125, so
                    // the text is centred at X 137.5; marriage text sits just above the line,
                    // divorce text just below.
                    double left = Math.Min(branchPoint.X, nextPoint.X);
                    double span = Math.Abs(nextPoint.X - branchPoint.X) + 25 * direction;
                    TranslateTransform marriageTransform = new TranslateTransform(left + span * 0.5 - marriageText.Width * 0.5, branchPoint.Y - marriageText.Height - 1.0);
                    TranslateTransform divorceTransform = new TranslateTransform(left + span * 0.5 - divorceText.Width * 0.5, branchPoint.Y + 1.0);
                    // The second transform is a horizontal mirror that negates X.
                    MatrixTransform mirror = new MatrixTransform(-1.0, 0.0, 0.0, 1.0, 0.0, 0.0);
                    TreeRenderer.DrawTextWithTransforms(dc, marriageText, new Transform[] { marriageTransform, mirror });
                    TreeRenderer.DrawTextWithTransforms(dc, divorceText, new Transform[] { divorceTransform, mirror });
                }
                branchPoints.Add(branchPoint);
                nodeIndex++;
            }

            // Segment i is in range only if nodes 0 to i all are, and its mode combines the first
            // i + 1 effective modes.
            segmentIndex = 0;
            for (int index = 0; index < branchPoints.Count; index++)
            {
                int taken = index + 1;
                isInRange = AreFirstInRange(inRangeStates, taken);
                UpdateSegmentState();
                mode = GetLeadingMode(effectiveModes, taken);
                Pen segmentPen = Pen;
                segmentPen.StartLineCap = PenLineCap.Flat;
                segmentPen.EndLineCap = PenLineCap.Flat;
                // The last segment runs to the stem's end; every other segment runs to the next
                // branch start.
                Point segmentEnd = index == branchPoints.Count - 1 ? stemEnd : branchPoints[index + 1];
                bool clipped = index < branchPoints.Count - 1;
                // For segments other than the last, the clip spans from this branch start to the
                // next one. It is a band from half a pen width above the shared line down to half
                // a pen width below the main point's Y. Its far edge is a curve from the next
                // branch start to 25 units past it, shaped like that branch's curve.
                if (clipped)
                {
                    double halfThickness = segmentPen.Thickness * 0.5;
                    PathGeometry clipGeometry = new PathGeometry();
                    PathFigure clipFigure = new PathFigure();
                    clipFigure.StartPoint = new Point(segmentEnd.X, mainPoint.Y - 10.0 - halfThickness);
                    Point clipControl = new Point(segmentEnd.X - 5 * direction + (25.0 + halfThickness * 2.0) * direction, mainPoint.Y - 10.0 - halfThickness);
                    clipFigure.Segments.Add(new QuadraticBezierSegment(clipControl, new Point(segmentEnd.X + 25 * direction, mainPoint.Y + halfThickness), true));
                    clipFigure.Segments.Add(new LineSegment(new Point(branchPoints[index].X, mainPoint.Y + halfThickness), true));
                    clipFigure.Segments.Add(new LineSegment(new Point(branchPoints[index].X, clipFigure.StartPoint.Y), true));
                    clipFigure.Segments.Add(new LineSegment(clipFigure.StartPoint, true));
                    clipGeometry.Figures.Add(clipFigure);
                    clipGeometry.Freeze();
                    // Each PushClip is paired with the Pop below, so the clip covers only this one
                    // line.
                    dc.PushClip(clipGeometry);
                }
                dc.DrawLine(segmentPen, branchPoints[index], segmentEnd);
                if (clipped)
                {
                    dc.Pop();
                }
                segmentIndex++;
            }

            // Restores the caller's order so that GetPoints and the date offsets see the list as
            // it was given.
            if (!isRightOfFirst)
            {
                GetPoints().Reverse();
            }
        }

        private static bool AreAllInRange(IEnumerable<bool> states)
        {
            return states.All(state => state);
        }

        private static bool AreFirstInRange(IEnumerable<bool> states, int taken)
        {
            return AreAllInRange(states.Take(taken));
        }

        private bool GetStateAtNode(List<bool> states)
        {
            return states[nodeIndex];
        }

        /// <summary>
        /// Returns False when every entry is False, including an empty list, True when every entry
        /// is True, and Current for any mix.
        /// </summary>
        private static ChartMode GetCombinedMode(List<ChartMode> types)
        {
            if (types.All(p => p == ChartMode.False))
            {
                return ChartMode.False;
            }
            if (types.All(p => p == ChartMode.True))
            {
                return ChartMode.True;
            }
            return ChartMode.Current;
        }

        private static ChartMode GetLeadingMode(List<ChartMode> types, int taken)
        {
            return GetCombinedMode(types.Take(taken).ToList());
        }

        private ChartMode GetModeAtNode(List<ChartMode> types)
        {
            return types[nodeIndex];
        }

        private void UpdateMainState()
        {
            InRange = isInRange;
            // The change flag compares against the stem state from the previous render, which
            // starts false.
            PenAnimation = OpacityHelper.CreateOpacityAnimation(HasRendered, isInRange, isInRange != wasInRange, 0);
            wasInRange = isInRange;
        }

        private void UpdateSegmentState()
        {
            bool previous;
            InRange = isInRange;
            // An index seen for the first time is recorded as false, so on its first render an
            // in-range part reports a change. The next lookup then reads that stored value.
            if (!segmentStates.TryGetValue(segmentIndex, out previous))
            {
                segmentStates[segmentIndex] = false;
            }
            if (segmentStates.TryGetValue(segmentIndex, out previous))
            {
                PenAnimation = OpacityHelper.CreateOpacityAnimation(HasRendered, isInRange, isInRange != previous, 0);
            }
            else
            {
                PenAnimation = null;
            }
            segmentStates[segmentIndex] = isInRange;
        }

        private void UpdateNodeState()
        {
            bool previous;
            InRange = isInRange;
            if (!nodeStates.TryGetValue(nodeIndex, out previous))
            {
                nodeStates[nodeIndex] = false;
            }
            if (nodeStates.TryGetValue(nodeIndex, out previous))
            {
                PenAnimation = OpacityHelper.CreateOpacityAnimation(HasRendered, isInRange, isInRange != previous, 0);
                BrushAnimation = OpacityHelper.CreateOpacityAnimation(HasRendered, isInRange, isInRange != previous, 0);
            }
            else
            {
                PenAnimation = null;
                BrushAnimation = null;
            }
            // Stores the current flag for comparison on the next render.
            nodeStates[nodeIndex] = isInRange;
        }
    }
}
