/*
 * Draws the lines that link one family group to its children's groups, either as straight lines or
 * as an elbow made of a family stem, a horizontal branch and a drop to each child. Each pass first
 * works out, per child, whether the parent–child link is highlighted and what kind of connector it
 * is (plain, moved or modified). Then, for each segment, it sets shared fields for the current
 * state and kind before reading Pen, which combines the kind's base pen with a highlight
 * animation. A segment's animation comes from comparing its state with the state stored for the
 * same index in the previous pass, so segments must be drawn in the same order each time.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// Represents a collection of family child connectors.
    /// </summary>
    public class FamilyChildConnectorCollection
    {
        /// <summary>
        /// Highlight state of the segment being drawn right now, set before the Update*Animation
        /// call and the Pen read that use it.
        /// </summary>
        private bool _outerChildrenLeft;
        /// <summary>
        /// Stem highlight state from the previous pass, compared in UpdateFamilyAnimation; it
        /// starts false.
        /// </summary>
        private bool _outerChildrenLeftIsLast;
        /// <summary>
        /// Branch segment states from the previous pass, keyed by segment index: left segments
        /// first, then right ones from the outermost in.
        /// </summary>
        private readonly Dictionary<int, bool> _outerChildrenLeftCache = new Dictionary<int, bool>();
        /// <summary>
        /// Child line states from the previous pass, keyed by the child's position in Children.
        /// </summary>
        private readonly Dictionary<int, bool> _outerChildrenRightCache = new Dictionary<int, bool>();
        /// <summary>
        /// Current branch segment index and current child index, used as the keys into the two
        /// caches above.
        /// </summary>
        private int _outerChildrenLeftIndex;
        private int _outerChildrenRightIndex;
        /// <summary>
        /// Kind of the segment being drawn; BasePen uses it to pick the pen resource.
        /// </summary>
        private ChildConnectorKind _connectorKind;

        /// <summary>
        /// Backing fields for IsHighlighted, IsDrawn and HighlightAnimation.
        /// </summary>
        private bool _outerChildrenFlip;
        private bool _outerChildrenFlipLast;
        private DoubleAnimation _outerChildrenFlipAnimation;

        /// <summary>
        /// Person ids with a moved flag, read when a natural child may be given the Moved kind.
        /// </summary>
        private readonly ConcurrentDictionary<string, bool> _isMovedPersons = new ConcurrentDictionary<string, bool>();

        /// <summary>
        /// A null endContainers leaves Children empty, and then elbow drawing draws nothing.
        /// </summary>
        public FamilyChildConnectorCollection(GroupNodeContainer startContainer, List<GroupNodeContainer> endContainers)
        {
            StartContainer = startContainer;

            if (endContainers != null)
            {
                Children.AddRange(endContainers);
            }
        }

        /// <summary>
        /// Moved and Modified kinds each have their own pen resource; any other kind uses the plain
        /// child connector pen.
        /// </summary>
        private Pen BasePen
        {
            get
            {
                switch (_connectorKind)
                {
                    case ChildConnectorKind.Moved:
                        return ResourceHelper.GetPen("MovedChildConnectorPen", true);
                    case ChildConnectorKind.Modified:
                        return ResourceHelper.GetPen("ModifiedChildConnectorPen", true);
                    default:
                        return ResourceHelper.GetPen("ChildConnectorPen", true);
                }
            }
        }

        /// <summary>
        /// Null when the resource gives no pen; otherwise the base pen is passed with the current
        /// animation and highlight state, with animation turned off while printing.
        /// </summary>
        private Pen Pen
        {
            get
            {
                if (BasePen == null)
                {
                    return null;
                }

                return PenAnimation.GetAnimatedPen(BasePen, HighlightAnimation, IsHighlighted, !ResourceHelper.IsPrinting);
            }
        }

        private bool IsHighlighted
        {
            get => _outerChildrenFlip;
            set => _outerChildrenFlip = value;
        }

        private bool IsDrawn
        {
            get => _outerChildrenFlipLast;
            set => _outerChildrenFlipLast = value;
        }

        private DoubleAnimation HighlightAnimation
        {
            get => _outerChildrenFlipAnimation;
            set => _outerChildrenFlipAnimation = value;
        }

        private GroupNodeContainer StartContainer { get; }

        /// <summary>
        /// Null when there is no start container.
        /// </summary>
        internal GroupNode StartGroup => StartContainer?.Node;

        internal ConcurrentDictionary<string, bool> MovedPersons => _isMovedPersons;

        internal List<GroupNodeContainer> Children { get; } = new List<GroupNodeContainer>();

        internal double Offset { get; set; }

        /// <summary>
        /// X of the start container's bottom center, where the family stem begins.
        /// </summary>
        internal double FamilyCenter => StartContainer.BottomCenter.X;

        internal double FamilyBottom => StartContainer.BottomCenter.Y;

        /// <summary>
        /// Leftmost X among the children's bottom centers and the family's bottom center.
        /// </summary>
        internal double ChildCenter
        {
            get
            {
                double minimum = MathHelper.Min(Children.Select(
                    child => child.BottomCenter.X).ToArray());

                return MathHelper.Min(new[] { StartContainer.BottomCenter.X, minimum });
            }
        }

        /// <summary>
        /// Rightmost X among the children's bottom centers and the family's bottom center.
        /// </summary>
        internal double ChildMaxCenter
        {
            get
            {
                double maximum = MathHelper.Max(Children.Select(
                    child => child.BottomCenter.X).ToArray());

                return MathHelper.Max(new[] { StartContainer.BottomCenter.X, maximum });
            }
        }

        /// <summary>
        /// 0 when the start container's group is not a FamilyGroup.
        /// </summary>
        internal double Row
        {
            get
            {
                FamilyGroup group = StartContainer.Group as FamilyGroup;
                if (group == null)
                {
                    return 0;
                }

                return group.Row;
            }
        }

        /// <summary>
        /// Visualizes the connector
        /// </summary>
        /// <param name="drawingContext">The drawing context</param>
        internal void Draw(DrawingContext drawingContext)
        {
            if (drawingContext == null)
            {
                throw new NullReferenceException();
            }

            // The setting chooses the elbow layout; otherwise straight lines are drawn.
            if (ChartSettings.ElbowChildConnectors)
            {
                InternalDraw(drawingContext);
            }
            else
            {
                DrawDirect(drawingContext);
            }

            // From the second pass on, CreateAnimation is told the connector has already been
            // drawn.
            IsDrawn = true;
        }

        /// <summary>
        /// Draws a straight line from the family to each child.
        /// </summary>
        /// <param name="drawingContext">The drawing context</param>
        private void DrawDirect(DrawingContext drawingContext)
        {
            // Both lists grow by one entry per child, so GetState and GetKind at the current index
            // read the entry just added.
            List<bool> highlightStates = new List<bool>();
            List<ChildConnectorKind> connectorKinds = new List<ChildConnectorKind>();

            // The child index is reset each pass so cache keys line up with positions in Children.
            _outerChildrenRightIndex = 0;

            foreach (GroupNodeContainer childContainer in Children)
            {
                highlightStates.Add(ConnectionHighlight.IsHighlighted(StartContainer.Node, childContainer.Node));
                connectorKinds.Add(GetConnectorKind((FamilyNode)StartContainer.Node, (FamilyNode)childContainer.Node));

                _outerChildrenLeft = GetState(highlightStates, _outerChildrenRightIndex);
                UpdateChildAnimation();
                _connectorKind = GetKind(connectorKinds, _outerChildrenRightIndex);

                drawingContext.DrawLine(Pen, StartContainer.Center, childContainer.Center);

                _outerChildrenRightIndex++;
            }
        }

        /// <summary>
        /// Draws the connector as a vertical family line, a horizontal branch and a vertical line to each child.
        /// </summary>
        /// <param name="drawingContext">The drawing context</param>
        private void InternalDraw(DrawingContext drawingContext)
        {
            // All states are gathered first because the stem and branch segments depend on values
            // combined over several children.
            List<bool> highlightStates = new List<bool>();
            List<ChildConnectorKind> connectorKinds = new List<ChildConnectorKind>();

            foreach (GroupNodeContainer childContainer in Children)
            {
                highlightStates.Add(ConnectionHighlight.IsHighlighted(StartContainer.Node, childContainer.Node));
                connectorKinds.Add(GetConnectorKind((FamilyNode)StartContainer.Node, (FamilyNode)childContainer.Node));
            }

            // The branch lies halfway between the family bottom and the first child's top, raised
            // by Offset. For example, bottom 100 and child top 160 give distance 60 and branchY
            // 130 - Offset. With no children there is nothing to draw.
            if (Children.Count == 0)
            {
                return;
            }

            double distance = Math.Floor(Children.First().TopCenter.Y - StartContainer.BottomCenter.Y);
            double branchY = Children.First().TopCenter.Y - distance * 0.5 - Offset;

            // Coordinates are rounded to whole pixels; the stem runs at the family's top-center X
            // from its bottom down to the floored branch Y.
            Point familyStart = new Point(Math.Ceiling(StartContainer.TopCenter.X),
                Math.Ceiling(StartContainer.BottomCenter.Y));
            Point familyEnd = new Point(Math.Ceiling(StartContainer.TopCenter.X), Math.Floor(branchY));

            // Guidelines half a connector thickness from the stem X and branch Y let WPF snap
            // these lines to device pixels; the set is popped at the end.
            GuidelineSet guidelines = new GuidelineSet();
            double halfThickness = ChartSettings.ConnectorThickness * 0.5;
            guidelines.GuidelinesX.Add(familyStart.X + halfThickness);
            guidelines.GuidelinesY.Add(familyEnd.Y + halfThickness);
            drawingContext.PushGuidelineSet(guidelines);

            // The stem is highlighted only when every child link is; its kind is Moved if any
            // child is moved, and Modified only if all are.
            _outerChildrenLeft = AllHighlighted(highlightStates);
            UpdateFamilyAnimation();
            _connectorKind = GetConnectorKind(connectorKinds);

            Pen familyPen = Pen;
            // Round caps on screen, flat when printing; child line end caps follow the same rule.
            familyPen.StartLineCap = ResourceHelper.IsPrinting ? PenLineCap.Flat : PenLineCap.Round;
            drawingContext.DrawLine(familyPen, familyStart, familyEnd);

            List<Point> leftPoints = new List<Point>();
            List<Point> rightPoints = new List<Point>();

            // Moving down one full thickness puts the top of each child line just below the
            // branch.
            familyEnd.Offset(0, halfThickness * 2);

            _outerChildrenRightIndex = 0;

            foreach (GroupNodeContainer childContainer in Children)
            {
                Point childStart = new Point(Math.Ceiling(childContainer.TopCenter.X), familyEnd.Y);
                Point childEnd = new Point(Math.Ceiling(childContainer.TopCenter.X),
                    Math.Ceiling(childContainer.TopCenter.Y));

                _outerChildrenLeft = GetState(highlightStates, _outerChildrenRightIndex);
                UpdateChildAnimation();
                _connectorKind = GetKind(connectorKinds, _outerChildrenRightIndex);

                Pen childPen = Pen;
                childPen.EndLineCap = ResourceHelper.IsPrinting ? PenLineCap.Flat : PenLineCap.Round;
                drawingContext.DrawLine(childPen, childStart, childEnd);

                // Moving up half a thickness puts the point on the branch center line; children
                // left of the stem X go to leftPoints, the rest, including equal X, to
                // rightPoints.
                childStart.Offset(0, halfThickness * -1);

                if (childStart.X < familyEnd.X)
                {
                    leftPoints.Add(childStart);
                }
                else
                {
                    rightPoints.Add(childStart);
                }

                _outerChildrenRightIndex++;
            }

            // familyEnd is put back on the same center line, so the branch meets the stem there.
            familyEnd.Offset(0, halfThickness * -1);

            // The branch index runs across both loops, so each left and right segment keeps its
            // own cache entry.
            _outerChildrenLeftIndex = 0;

            // Each left segment runs from a left point to the next one inward, the last ending at
            // the stem, and its state covers the first index+1 entries of Children. That matches
            // the children beyond the segment when left-hand children come first in Children, left
            // to right. Example: children at X 50 and 80, stem at 100: segment 0 runs 50→80 using
            // child 0; segment 1 runs 80→100 using children 0 and 1.
            for (int index = 0; index < leftPoints.Count; index++)
            {
                int count = index + 1;

                _outerChildrenLeft = AllHighlightedBefore(highlightStates, count);
                UpdateBranchAnimation();
                _connectorKind = GetConnectorKindBefore(connectorKinds, count);

                Pen branchPen = Pen;
                // Highlighted segments get flat caps where they butt against a neighbour; the
                // outermost end, and the end at the stem when there are no right points, keep
                // square caps.
                branchPen.StartLineCap = _outerChildrenLeft && index != 0
                    ? PenLineCap.Flat
                    : PenLineCap.Square;
                branchPen.EndLineCap = _outerChildrenLeft && !(index == leftPoints.Count - 1 && !rightPoints.Any())
                    ? PenLineCap.Flat
                    : PenLineCap.Square;

                drawingContext.DrawLine(branchPen, leftPoints[index],
                    index == leftPoints.Count - 1 ? familyEnd : leftPoints[index + 1]);

                _outerChildrenLeftIndex++;
            }

            // Right segments are drawn from the outermost in, each from the previous point or the
            // stem out to rightPoints[index], highlighted when all children from position
            // leftPoints.Count + index on are. Example: one left point and right points at 150 and
            // 200: index 1 runs 150→200 using child 2; index 0 runs 100→150 using children 1 and
            // 2.
            for (int index = rightPoints.Count - 1; index >= 0; index--)
            {
                int skip = leftPoints.Count + index;

                _outerChildrenLeft = AllHighlightedFrom(highlightStates, skip);
                UpdateBranchAnimation();
                _connectorKind = GetConnectorKindFrom(connectorKinds, skip);

                Pen branchPen = Pen;
                // The outer end is flat unless this is the outermost segment; the end at the stem
                // is flat only when left segments also meet there.
                branchPen.EndLineCap = _outerChildrenLeft && index != rightPoints.Count - 1
                    ? PenLineCap.Flat
                    : PenLineCap.Square;
                branchPen.StartLineCap = _outerChildrenLeft && (index != 0 || leftPoints.Any())
                    ? PenLineCap.Flat
                    : PenLineCap.Square;

                drawingContext.DrawLine(branchPen, index == 0 ? familyEnd : rightPoints[index - 1],
                    rightPoints[index]);

                _outerChildrenLeftIndex++;
            }

            drawingContext.Pop();
        }

        /// <summary>
        /// True for an empty sequence, but InternalDraw returns before any of these checks when
        /// there are no children.
        /// </summary>
        private static bool AllHighlighted(IEnumerable<bool> states)
        {
            return states.All(state => state);
        }

        private static bool AllHighlightedBefore(IEnumerable<bool> states, int count)
        {
            return AllHighlighted(states.Take(count));
        }

        private static bool AllHighlightedFrom(IEnumerable<bool> states, int skip)
        {
            return AllHighlighted(states.Skip(skip));
        }

        private static bool GetState(List<bool> states, int index)
        {
            return states[index];
        }

        /// <summary>
        /// With no relationship or modifier the kind is Child. Natural gives Moved only when the
        /// setting is on and MovedPersons holds the child's id with true; Adopted, Foster, Step and
        /// Guardian give Modified.
        /// </summary>
        private ChildConnectorKind GetConnectorKind(FamilyNode parentNode, FamilyNode childNode)
        {
            var relationship = RelationshipHelper.GetChildRelationship(parentNode.Person, childNode.Person);
            ParentChildModifier? modifier = relationship?.ParentChildModifier;

            if (!modifier.HasValue)
            {
                return ChildConnectorKind.Child;
            }

            switch (modifier.Value)
            {
                case ParentChildModifier.Natural:
                    bool isMoved;
                    if (ChartSettings.HighlightMovedPersons
                        && MovedPersons.TryGetValue(childNode.Person.Id, out isMoved)
                        && isMoved)
                    {
                        return ChildConnectorKind.Moved;
                    }

                    return ChildConnectorKind.Child;
                case ParentChildModifier.Adopted:
                case ParentChildModifier.Foster:
                case ParentChildModifier.Step:
                case ParentChildModifier.Guardian:
                    return ChildConnectorKind.Modified;
                default:
                    return ChildConnectorKind.Child;
            }
        }

        /// <summary>
        /// Moved wins if present; Modified needs every entry to be Modified. For example [Modified,
        /// Child] gives Child, and [Modified, Moved] gives Moved.
        /// </summary>
        private static ChildConnectorKind GetConnectorKind(List<ChildConnectorKind> kinds)
        {
            if (kinds.Any(kind => kind == ChildConnectorKind.Moved))
            {
                return ChildConnectorKind.Moved;
            }

            if (kinds.All(kind => kind == ChildConnectorKind.Modified))
            {
                return ChildConnectorKind.Modified;
            }

            return ChildConnectorKind.Child;
        }

        /// <summary>
        /// Uses the same slice of children as AllHighlightedBefore, so a segment's kind and
        /// highlight cover the same children.
        /// </summary>
        private static ChildConnectorKind GetConnectorKindBefore(List<ChildConnectorKind> kinds, int count)
        {
            return GetConnectorKind(kinds.Take(count).ToList());
        }

        private static ChildConnectorKind GetConnectorKindFrom(List<ChildConnectorKind> kinds, int skip)
        {
            return GetConnectorKind(kinds.Skip(skip).ToList());
        }

        private static ChildConnectorKind GetKind(List<ChildConnectorKind> kinds, int index)
        {
            return kinds[index];
        }

        /// <summary>
        /// The change flag compares the current state with the stem state from the previous pass,
        /// so a stem highlighted on the first pass counts as changed.
        /// </summary>
        private void UpdateFamilyAnimation()
        {
            IsHighlighted = _outerChildrenLeft;
            HighlightAnimation = PenAnimation.CreateAnimation(IsDrawn, _outerChildrenLeft,
                _outerChildrenLeft != _outerChildrenLeftIsLast, 0);
            _outerChildrenLeftIsLast = _outerChildrenLeft;
        }

        /// <summary>
        /// An index seen for the first time gets no animation; after that, the flag says whether
        /// the state differs from that index's state in the previous pass, and the cache is updated
        /// afterwards.
        /// </summary>
        private void UpdateBranchAnimation()
        {
            IsHighlighted = _outerChildrenLeft;

            bool lastState;
            if (_outerChildrenLeftCache.TryGetValue(_outerChildrenLeftIndex, out lastState))
            {
                HighlightAnimation = PenAnimation.CreateAnimation(IsDrawn, _outerChildrenLeft,
                    _outerChildrenLeft != lastState, 0);
            }
            else
            {
                HighlightAnimation = null;
            }

            _outerChildrenLeftCache[_outerChildrenLeftIndex] = _outerChildrenLeft;
        }

        /// <summary>
        /// Works like UpdateBranchAnimation but is keyed by child position. DrawDirect and
        /// InternalDraw share this cache, so after the layout setting switches, states are compared
        /// across the two layouts.
        /// </summary>
        private void UpdateChildAnimation()
        {
            IsHighlighted = _outerChildrenLeft;

            bool lastState;
            if (_outerChildrenRightCache.TryGetValue(_outerChildrenRightIndex, out lastState))
            {
                HighlightAnimation = PenAnimation.CreateAnimation(IsDrawn, _outerChildrenLeft,
                    _outerChildrenLeft != lastState, 0);
            }
            else
            {
                HighlightAnimation = null;
            }

            _outerChildrenRightCache[_outerChildrenRightIndex] = _outerChildrenLeft;
        }
    }
}
