/*
 * Draws the connector lines of an ancestors chart node: for each spouse that has children, a short
 * vertical spouse stub, one horizontal branch per child and a vertical trunk joining them.
 * DrawLines walks the geometry and, before each line, sets lineVisible and the current spouse,
 * child or trunk index. It then calls an Update*State method, which compares the new visibility
 * with the one recorded for the same indices on the previous render and stores an opacity
 * animation. The Pen property builds each line's pen from that animation and visibility, so the
 * fields must be set, then the Update call made, then Pen read, line by line.
 */
using Telvozo.MyFamilyTree;
using App.Tree;
using cx;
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

namespace FamilyTree.Rendering
{
    internal sealed class TreeRenderer
    {
        private bool lineVisible;

        /// <summary>
        /// Last drawn visibility of each spouse stub, keyed by spouseIndex; UpdateSpouseLineState
        /// reads it to detect a change between renders.
        /// </summary>
        private readonly Dictionary<int, bool> spouseLineStates;

        /// <summary>
        /// Per spouseIndex, the last visibility of each trunk segment, keyed by trunkIndex.
        /// </summary>
        private readonly Dictionary<int, Dictionary<int, bool>> trunkSegmentStates;

        /// <summary>
        /// Per spouseIndex, the last visibility of each child branch, keyed by childIndex.
        /// </summary>
        private readonly Dictionary<int, Dictionary<int, bool>> branchStates;

        /// <summary>
        /// Counts only spouses that have children, because DrawLines skips the increment for
        /// childless ones; it keys all three state maps.
        /// </summary>
        private int spouseIndex;

        private int trunkIndex;

        private int childIndex;

        private LinkKind linkKind;

        private DoubleAnimation animation;

        private bool isVisible;

        /// <summary>
        /// Stays false until the first Render that draws, so the first round of animations is
        /// created with HasRendered false.
        /// </summary>
        private bool hasRendered;

        private readonly NodeAnchor anchor;

        internal TreeRenderer(NodeAnchor anchor)
        {
            this.anchor = anchor;
            spouseLineStates = new Dictionary<int, bool>();
            trunkSegmentStates = new Dictionary<int, Dictionary<int, bool>>();
            branchStates = new Dictionary<int, Dictionary<int, bool>>();
        }

        private Pen BasePen
        {
            get
            {
                return global::TreeDrawing.TreeRenderer.FindPen(GetResource(50690), true);
            }
        }

        private Pen Pen
        {
            get
            {
                // Null when no base pen is found; otherwise a copy carrying the Animation and
                // IsVisible set by the most recent Update*State call, so it is read right after
                // that call.
                if (BasePen == null)
                {
                    return null;
                }
                return OpacityHelper.ClonePenWithBrush(BasePen, Animation, IsVisible, !global::TreeDrawing.TreeRenderer.IsActionIdle());
            }
        }

        private DoubleAnimation Animation
        {
            get { return animation; }
            set { animation = value; }
        }

        private bool IsVisible
        {
            get { return isVisible; }
            set { isVisible = value; }
        }

        private bool HasRendered
        {
            get { return hasRendered; }
            set { hasRendered = value; }
        }

        private NodeAnchor Anchor
        {
            get { return anchor; }
        }

        internal void Render(DrawingContext drawingContext)
        {
            if (drawingContext == null)
            {
                // A missing context throws, whereas the two chart options below just leave the
                // lines undrawn and HasRendered unchanged.
                throw new InvalidOperationException((string)GetResource(50514));
            }
            if (!ChartViewModel.GetAncestorsShowSpouses())
            {
                return;
            }
            if (!ChartViewModel.GetAncestorsShowChildren())
            {
                return;
            }
            DrawLines(drawingContext);
            HasRendered = true;
        }

        private void DrawLines(DrawingContext drawingContext)
        {
            NodeAnchor currentAnchor = Anchor;
            object node = currentAnchor != null ? currentAnchor.Node : null;
            AncestorsNode ancestorsNode = node as AncestorsNode;
            if (ancestorsNode == null)
            {
                return;
            }

            Point origin = Anchor.BottomLeft;
            // Lines run 30 units right of the anchor's bottom-left corner.
            origin.Offset(30d, 0d);
            spouseIndex = 0;

            foreach (FamilyTreeNode spouse in ancestorsNode.SpouseNodes)
            {
                // Each spouse row starts 35 units below the previous position; this shift also
                // happens for childless spouses.
                origin.Offset(0d, 35d);
                if (!spouse.ChildNodes.Any())
                {
                    continue;
                }

                List<bool> childStates = new List<bool>();
                List<FamilyTreeNode> children = spouse.ChildNodes;
                foreach (FamilyTreeNode child in children)
                {
                    // One flag per child, in child order; each flag sets its own branch's
                    // visibility, and the flags together set the stub and trunk visibility.
                    childStates.Add(SpouseDateHelpers.IsBirthOrderValid(Anchor.Node, child));
                }

                List<Point> points = new List<Point>();
                // Top of the trunk, rounded to whole units. It is stored before the half-thickness
                // offset below, and because Point is a value type, that offset changes only the
                // drawn stub.
                Point spouseEnd = new Point(Math.Ceiling(origin.X), Math.Floor(origin.Y + 10d));
                points.Add(spouseEnd);

                // The stub shows only if every child's flag is true.
                lineVisible = AllTrue(childStates);
                UpdateSpouseLineState();
                linkKind = GetDefaultNodeKind();
                Pen spousePen = Pen;
                spouseEnd.Offset(0d, spousePen.Thickness * 0.5);
                drawingContext.DrawLine(spousePen, origin, spouseEnd);

                childIndex = 0;
                for (int index = 0; index < children.Count; index++)
                {
                    Point previous = points[childIndex];
                    // The first branch sits 12.5 below the trunk top and each later one 35 below
                    // the previous; with three children and trunk top y, the branches fall at
                    // y+12.5, y+47.5 and y+82.5.
                    double distance = childIndex != 0 ? 35d : 12.5;
                    Point branchStart = new Point(previous.X, previous.Y + distance);
                    Point branchEnd = new Point(Math.Ceiling(previous.X + 10d), branchStart.Y);
                    points.Add(branchStart);

                    lineVisible = IsChildLineVisible(childStates);
                    UpdateBranchState();
                    linkKind = GetDefaultNodeKind();
                    Pen branchPen = Pen;
                    branchStart.Offset(branchPen.Thickness * 0.5, 0d);
                    drawingContext.DrawLine(branchPen, branchStart, branchEnd);
                    childIndex++;
                }

                trunkIndex = 0;
                // Reversing puts the lowest branch point first, so segment k runs from point k up
                // to point k+1 and is visible only if the last k+1 children are all true. With
                // flags T,F,T, the bottom segment shows and the two above it are hidden.
                points.Reverse();
                childStates.Reverse();
                for (int segment = 0; segment < points.Count - 1; segment++)
                {
                    lineVisible = AllTrueUpTo(childStates, segment + 1);
                    UpdateTrunkSegmentState();
                    linkKind = GetDefaultNodeKind();
                    Pen trunkPen = Pen;
                    Point segmentEnd = points[segment + 1];
                    Point segmentStart = points[segment];
                    segmentStart.Offset(0d, trunkPen.Thickness * 0.5);
                    segmentEnd.Offset(0d, trunkPen.Thickness * 0.5);
                    drawingContext.DrawLine(trunkPen, segmentStart, segmentEnd);
                    trunkIndex++;
                }

                spouseIndex++;
                // Moves past this spouse's branches, one 35-unit step per child.
                origin.Offset(0d, (points.Count - 1) * 35);
            }
        }

        internal static LinkKind GetDefaultNodeKind()
        {
            return LinkKind.Child;
        }

        private static bool AllTrue(IEnumerable<bool> values)
        {
            return values.All(state => state);
        }

        private static bool AllTrueUpTo(IEnumerable<bool> values, int count)
        {
            return AllTrue(values.Take(count));
        }

        /// <summary>
        /// Depends on DrawLines having set childIndex to the branch being drawn.
        /// </summary>
        private bool IsChildLineVisible(List<bool> states)
        {
            return states[childIndex];
        }

        private void UpdateSpouseLineState()
        {
            IsVisible = lineVisible;
            bool previous;
            // A stub with no record counts as previously hidden, so its first visible draw is
            // passed as a change.
            if (!spouseLineStates.TryGetValue(spouseIndex, out previous))
            {
                previous = false;
            }
            Animation = OpacityHelper.CreateOpacityAnimation(HasRendered, lineVisible, lineVisible != previous, 0);
            spouseLineStates[spouseIndex] = lineVisible;
        }

        private void UpdateTrunkSegmentState()
        {
            IsVisible = lineVisible;
            Dictionary<int, bool> states;
            if (!trunkSegmentStates.TryGetValue(spouseIndex, out states))
            {
                // Creates the inner map the first time this spouse has a segment drawn.
                trunkSegmentStates[spouseIndex] = new Dictionary<int, bool>();
            }
            bool previous;
            if (!trunkSegmentStates[spouseIndex].TryGetValue(trunkIndex, out previous))
            {
                previous = false;
            }
            Animation = OpacityHelper.CreateOpacityAnimation(HasRendered, lineVisible, lineVisible != previous, 0);
            trunkSegmentStates[spouseIndex][trunkIndex] = lineVisible;
        }

        private void UpdateBranchState()
        {
            IsVisible = lineVisible;
            Dictionary<int, bool> states;
            if (!branchStates.TryGetValue(spouseIndex, out states))
            {
                branchStates[spouseIndex] = new Dictionary<int, bool>();
            }
            bool previous;
            if (!branchStates[spouseIndex].TryGetValue(childIndex, out previous))
            {
                previous = false;
            }
            Animation = OpacityHelper.CreateOpacityAnimation(HasRendered, lineVisible, lineVisible != previous, 0);
            branchStates[spouseIndex][childIndex] = lineVisible;
        }

        /// <summary>
        /// Looks up a resource by numeric id; Render casts the result to string, and BasePen passes
        /// it to FindPen.
        /// </summary>
        private static object GetResource(int id)
        {
            return StringTable.cwao(id);
        }
    }
}
