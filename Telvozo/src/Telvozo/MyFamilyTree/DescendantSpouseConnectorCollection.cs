/*
 * Draws a spouse connector from a start node down to each of its spouses: a short stub, one
 * horizontal branch per spouse, and a vertical trunk joining them. The constructor builds one
 * container per spouse, but only when the start node is an AncestorsNode of type Spouse. On each
 * Draw, highlight and arrow states are read per spouse, and a pen is chosen per piece from the
 * arrow state. Previous highlight states are kept between draws, per trunk segment and per spouse,
 * so that each thickness animation is told whether its state changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;
using TreeNodeType = Telvozo.MyFamilyTree.NodeType;

namespace Telvozo.MyFamilyTree
{
    public class DescendantSpouseConnectorCollection
    {
        /// <summary>
        /// Highlight state of the piece being drawn; _lastAnimatePen holds only the start stub's
        /// state from the previous draw.
        /// </summary>
        private bool _animatePen;
        private bool _lastAnimatePen;

        /// <summary>
        /// Previous highlight per trunk segment, keyed by segment index counted from the bottom;
        /// _lastStates does the same per spouse branch, keyed by spouse index.
        /// </summary>
        private readonly Dictionary<int, bool> _states;
        private readonly Dictionary<int, bool> _lastStates;

        private int _index;
        private int _childIndex;
        private ArrowState _arrowState;
        private DoubleAnimation? _penThicknessAnimation;
        private bool _hasPenThicknessAnimation;
        private bool _trySetPenThicknessAnimation;
        
        private readonly GroupNodeContainer _startContainer;
        private readonly List<GroupNodeContainer> _spouses;

        private Pen ArrowPen
        {
            get
            {
                // Up and Down map to their own named pens; every other state uses the
                // ConnectorPenCurrent pen.
                switch (_arrowState)
                {
                    case ArrowState.Up:
                        return ConnectorPens.FindPen("ConnectorPenUp", true);
                    case ArrowState.Down:
                        return ConnectorPens.FindPen("ConnectorPenDown", true);
                    default:
                        return ConnectorPens.FindPen("ConnectorPenCurrent", true);
                }
            }
        }

        /// <summary>
        /// Reads ArrowPen again on each access, so the pen follows whatever _arrowState was set
        /// just before; the last argument is true outside print mode.
        /// </summary>
        private Pen? Pen => ArrowPen is null ? null : Fragments.PenAnimation.Apply(ArrowPen, PenThicknessAnimation, HasPenThicknessAnimation, !ConnectorPens.IsPrintMode());

        private DoubleAnimation? PenThicknessAnimation
        {
            get => _penThicknessAnimation;
            set
            {
                _penThicknessAnimation = value;
            }
        }
        private bool HasPenThicknessAnimation
        {
            get => _hasPenThicknessAnimation;
            set
            {
                _hasPenThicknessAnimation = value;
            }
        }
        private bool TrySetPenThicknessAnimation
        {
            get => _trySetPenThicknessAnimation;
            set
            {
                _trySetPenThicknessAnimation = value;
            }
        }
        
        private GroupNodeContainer StartContainer => _startContainer;
        private List<GroupNodeContainer> Spouses => _spouses;

        internal double FirstSpouseOffset { get => Fragments.TreeManager.FirstDescendantSpouseOffset(StartContainer, Spouses); }
        internal double LastSpouseOffset { get => Fragments.TreeManager.LastDescendantSpouseOffset(StartContainer, Spouses); }

        /// <summary>
        /// A null container, or a node that is not an AncestorsNode, leaves Spouses empty, and
        /// DrawConnectors then draws nothing.
        /// </summary>
        public DescendantSpouseConnectorCollection(GroupNodeContainer startContainer)
        {
            _states = new();
            _lastStates = new();
            _spouses = new();

            _startContainer = startContainer;

            var startNode = StartContainer?.Node as AncestorsNode;

            if (startNode is null) return;

            if (startNode.NodeType == TreeNodeType.Spouse)
            {
                Spouses.AddRange(startNode.SpouseNodes.Select(CreateSpouseContainer));
            }
        }

        internal void Draw(DrawingContext drawingContext)
        {
            if (drawingContext is null) throw new NullReferenceException();

            if (!TreeOptions.ShowSpouseConnectors()) return;

            DrawConnectors(drawingContext);

            // Set only after the first draw, so animations created during the first Draw receive
            // false for this flag.
            TrySetPenThicknessAnimation = true;
        }

        private void DrawConnectors(DrawingContext drawingContext)
        {
            if (!Spouses.Any()) return;

            var startNode = StartContainer?.Node as AncestorsNode;

            if (startNode is null) return;

            List<bool> spouseStates = new();
            List<ArrowState> spouseArrowStates = new();
            List<bool> reversedStates = new();
            List<ArrowState> reversedArrowStates = new();

            foreach (var spouse in Spouses)
            {
                spouseStates.Add(Fragments.TreeManager.IsSpouseHighlighted(StartContainer.Node, spouse.Node));
                spouseArrowStates.Add(Fragments.TreeManager.GetArrowState(StartContainer.Node, spouse.Node));
            }

            // Walks spouses last to first; a highlighted spouse copies the arrow state of the
            // entry before it. For example, A=Up and B=Down, both highlighted, give reversed
            // states [Down, Down].
            Spouses.Reverse();

            foreach (var spouse in Spouses)
            {
                var highlighted = Fragments.TreeManager.IsSpouseHighlighted(StartContainer.Node, spouse.Node);
                var arrowState = Fragments.TreeManager.GetArrowState(StartContainer.Node, spouse.Node);

                reversedArrowStates.Add(highlighted && reversedArrowStates.Any() ? reversedArrowStates.Last() : arrowState);
                reversedStates.Add(highlighted);
            }

            // Restores the original order, so spouseStates indexes still match Spouses and the
            // offset properties on later calls.
            Spouses.Reverse();

            var childCount = 0;
            List<Point> points = new();

            // The stub starts 10 right of the container's bottom-left corner, and the elbow is 10
            // below, rounded up; the elbow is the top point of the trunk.
            var start = StartContainer.BottomLeft;
            start.Offset(10, 0);

            var elbow = new Point(start.X, Math.Ceiling(start.Y + 10));
            points.Add(elbow);

            // The stub is highlighted only if every spouse is; its arrow is Down or Up only if
            // every reversed state agrees, otherwise Current.
            _animatePen = AllBooleans(spouseStates);
            UpdateStartAnimation();
            _arrowState = TrySetDescendantArrowState(reversedArrowStates);

            var pen = Pen;
            // Extends the stub by half the pen width so its end covers the corner where the trunk
            // meets it.
            elbow.Offset(0, pen.Thickness * 0.5);
            drawingContext.DrawLine(pen, start, elbow);

            _childIndex = 0;

            // Indexes into spouseStates assume SpouseNodes has the same count and order as
            // Spouses, which holds because Spouses was built from it.
            foreach (var spouseNode in startNode.SpouseNodes)
            {
                var previous = points[_childIndex];
                // The first branch sits 12.5 below the elbow; each later one sits 35 below the
                // previous branch plus 35 per shown child of the previous spouse. With the elbow
                // at y=110, the first branch is at 122.5; if that spouse shows 2 children, the
                // second is at 122.5+35+70=227.5.
                var gap = _childIndex == 0 ? 12.5 : 35;
                var childOffset = childCount * 35;

                var lineStart = new Point(previous.X, previous.Y + gap + childOffset);
                // Each branch is 10 wide; its end x is rounded up.
                var lineEnd = new Point(Math.Ceiling(previous.X + 10), lineStart.Y);

                points.Add(lineStart);

                _animatePen = GetState(spouseStates, _childIndex);
                UpdateSpouseAnimation();
                _arrowState = GetArrowState(spouseArrowStates, _childIndex);

                var spousePen = Pen;
                lineStart.Offset(spousePen.Thickness * 0.5, 0);
                drawingContext.DrawLine(spousePen, lineStart, lineEnd);

                // Computed after drawing, so it spaces the next branch, not this one.
                childCount = TreeOptions.ShowSpouseChildren() ? spouseNode.ChildNodes.Count : 0;

                _childIndex++;
            }

            _index = 0;

            // Points now run bottom-up: last spouse branch first, elbow last.
            points.Reverse();

            for (var i = 0; i < points.Count - 1; i++)
            {
                var count = i + 1;

                // Segment i is highlighted only if the bottom i+1 spouses are all highlighted; the
                // topmost segment, reaching the elbow, needs every spouse highlighted.
                _animatePen = AllBooleans(reversedStates, count);
                UpdateSegmentAnimation();
                _arrowState = TrySetDescendantArrowState(reversedArrowStates, count);

                var segmentPen = Pen;
                var segmentEnd = points[i + 1];
                var segmentStart = points[i];

                // Both ends shift down by half the pen width, matching the offset used on the
                // stub.
                segmentStart.Offset(0, segmentPen.Thickness * 0.5);
                segmentEnd.Offset(0, segmentPen.Thickness * 0.5);

                drawingContext.DrawLine(segmentPen, segmentStart, segmentEnd);

                _index++;
            }
        }

        /// <summary>
        /// Returns true for an empty sequence.
        /// </summary>
        private static bool AllBooleans(IEnumerable<bool> booleans) => booleans.All(state => state);
        private static bool AllBooleans(IEnumerable<bool> booleans, int count) => AllBooleans(booleans.Take(count));

        private static bool GetState(List<bool> states, int index) => states[index];

        private static ArrowState TrySetDescendantArrowState(List<ArrowState> arrowStates)
        {
            // An empty list also yields Down, since All is true on no elements.
            if (arrowStates.All(ar => ar == ArrowState.Down)) return ArrowState.Down;

            if (arrowStates.All(ar => ar == ArrowState.Up)) return ArrowState.Up;

            return ArrowState.Current;
        }
        private static ArrowState TrySetDescendantArrowState(List<ArrowState> arrowState, int count) => TrySetDescendantArrowState(arrowState.Take(count).ToList());

        private static ArrowState GetArrowState(List<ArrowState> arrowStates, int index) => arrowStates[index];

        private void UpdateStartAnimation()
        {
            HasPenThicknessAnimation = _animatePen;

            PenThicknessAnimation = Fragments.PenAnimation.CreateThicknessAnimation(TrySetPenThicknessAnimation, _animatePen, _animatePen != _lastAnimatePen, 0);

            _lastAnimatePen = _animatePen;
        }

        private void UpdateSegmentAnimation()
        {
            HasPenThicknessAnimation = _animatePen;

            // Seeding false means a segment's first draw counts as a change whenever it is
            // highlighted; TryGetValue then always succeeds.
            if (!_states.ContainsKey(_index)) _states[_index] = false;

            PenThicknessAnimation = _states.TryGetValue(_index, out var previous)
                ? Fragments.PenAnimation.CreateThicknessAnimation(TrySetPenThicknessAnimation, _animatePen, _animatePen != previous, 0)
                : null;

            _states[_index] = _animatePen;
        }

        private void UpdateSpouseAnimation()
        {
            HasPenThicknessAnimation = _animatePen;

            // Same seeding per spouse index as the segment states above.
            if (!_lastStates.ContainsKey(_childIndex)) _lastStates[_childIndex] = false;

            PenThicknessAnimation = _lastStates.TryGetValue(_childIndex, out var previous)
                ? Fragments.PenAnimation.CreateThicknessAnimation(TrySetPenThicknessAnimation, _animatePen, _animatePen != previous, 0)
                : null;

            _lastStates[_childIndex] = _animatePen;
        }

        private GroupNodeContainer CreateSpouseContainer(AncestorSpouseNode spouseNode)
        {
            // Spouse containers share the start container's group and element; the casts throw if
            // those are not Group and LocationElement.
            return new GroupNodeContainer(spouseNode, (Group)StartContainer.Group, (LocationElement)StartContainer.Element);
        }
    }
}
