/*
 * Draws the connector lines that join one parent anchor to its child anchors in a family chart.
 * Draw picks between a straight line from the parent centre to each child centre and, when simple
 * tree lines are shown, a stem, a horizontal bar and one drop per child. Both styles work out a
 * related flag and a link kind for each child. Each segment's pen comes from the Pen property,
 * which reads the kind, highlight and animation fields that the state updaters set just before
 * that line. Per-segment flags are kept between calls in index-keyed dictionaries, so a later Draw
 * can tell where a flag changed.
 */
namespace Rendering
{
	using System;
	using System.Collections.Concurrent;
	using System.Collections.Generic;
	using System.Linq;
	using System.Windows;
	using System.Windows.Media;
	using System.Windows.Media.Animation;
	using Telvozo.MyFamilyTree;
	using Telvozo.FamilyTreeQueries;
	using cx;
	using Genealogy4;
	using FadeEffects;
	using Diagram;
	using FamilyTree.Charts;
	using TreeDrawing;
	using Layout;
	using FamilyChartNodes;
	using Localization3;
	using Startup;

	internal sealed class FamilyLinkRenderer
	{
		private bool isRelated;
		private bool wasRelated;
		/// <summary>
		/// Holds the last related flag for each horizontal bar segment, keyed by horizontalIndex.
		/// verticalStates does the same for each child drop or direct line, keyed by verticalIndex,
		/// and both drawing styles share that key space.
		/// </summary>
		private readonly Dictionary<int, bool> horizontalStates;
		private readonly Dictionary<int, bool> verticalStates;
		private int horizontalIndex;
		private int verticalIndex;
		private LinkKind linkKind;
		private bool highlighted;
		private bool drawn;
		private DoubleAnimation animation;
		private readonly NodeAnchor root;
		/// <summary>
		/// Flags keyed by person Id. GetLinkKind reports a natural link only when the child's entry
		/// exists and is true.
		/// </summary>
		private readonly ConcurrentDictionary<string, bool> idFlags;
		private readonly List<NodeAnchor> children;
		private double verticalOffset;

		/// <summary>
		/// Reads whichever kind, animation and highlight the fields hold at that moment, so callers
		/// set those first. Returns null when no base pen is found. Callers then set caps on the
		/// pen they got for each segment.
		/// </summary>
		private System.Windows.Media.Pen Pen => GetBasePen() != null ? OpacityHelper.ClonePenWithBrush(GetBasePen(), GetAnimation(), IsHighlighted(), !UseRoundCaps()) : (System.Windows.Media.Pen)null;

		private System.Windows.Media.Pen GetBasePen()
		{
			// The pen key depends only on linkKind: Natural, Care and every other kind each look
			// up their own key text.
			switch (linkKind)
			{
				case LinkKind.Natural:
					return TreeRenderer.FindPen(LookupText(50630), true);
				case LinkKind.Care:
					return TreeRenderer.FindPen(LookupText(50564), true);
				default:
					return TreeRenderer.FindPen(LookupText(50690), true);
			}
		}

		private bool IsHighlighted() => highlighted;

		private void SetHighlighted(bool value)
		{
			highlighted = value;
		}

		private bool IsDrawn() => drawn;

		private void SetDrawn(bool value)
		{
			drawn = value;
		}

		private DoubleAnimation GetAnimation() => animation;

		private void SetAnimation(DoubleAnimation value)
		{
			animation = value;
		}

		private NodeAnchor GetRoot() => root;

		internal TreeNode GetNode() => GetRoot()?.Node;

		internal ConcurrentDictionary<string, bool> GetIdFlags() => idFlags;

		internal List<NodeAnchor> GetChildren() => children;

		internal double GetVerticalOffset() => verticalOffset;

		internal void SetVerticalOffset(double value)
		{
			verticalOffset = value;
		}

		internal double GetRootX() => GetRoot().GetBottomCenter().X;

		internal double GetRootY() => GetRoot().GetBottomCenter().Y;

		/// <summary>
		/// Takes the leftmost X among the root's bottom centre and each child's bottom centre. Min
		/// throws on an empty children list, and GetMaxChildX mirrors this.
		/// </summary>
		internal double GetMinChildX() => MinOf(GetPosition(GetRoot()).X, GetChildren().Select(c => c.GetBottomCenter().X).Min());

		internal double GetMaxChildX() => MaxOf(GetPosition(GetRoot()).X, GetChildren().Select(c => c.GetBottomCenter().X).Max());

		/// <summary>
		/// Returns the row of the root's group when that group is a Layouts.NodePanel, otherwise 0.
		/// </summary>
		internal int Row
		{
			get
			{
				int r;
				Layouts.NodePanel grp = GetGroup(GetRoot()) as Layouts.NodePanel;
				if (grp != null)
				{ r = grp.Row; }
				else
				{ r = 0; }
				return r;
			}
		}

		/// <summary>
		/// Copies the given children into its own list, so later changes to the caller's list do
		/// not reach it. A null list leaves no children.
		/// </summary>
		public FamilyLinkRenderer(NodeAnchor ConnOne, List<NodeAnchor> Children)
		{
			Bootstrapper.cwdq();
			horizontalStates = new Dictionary<int, bool>();
			verticalStates = new Dictionary<int, bool>();
			idFlags = new ConcurrentDictionary<string, bool>();
			children = new List<NodeAnchor>();
			root = ConnOne;
			if (Children != null)
			{ GetChildren().AddRange(Children); }
		}

		/// <summary>
		/// Setting drawn after the first pass makes every later call pass true as the drawn
		/// argument to CreateOpacityAnimation.
		/// </summary>
		internal void Draw(DrawingContext visual)
		{
			if (visual == null)
			{ throw new InvalidOperationException((string)LookupText(50514)); }
			if (IsGuidelineEnabled())
			{
				DrawTreeLines(visual);
			}
			else
			{
				DrawDirectLines(visual);
			}
			SetDrawn(true);
		}

		/// <summary>
		/// Draws one straight line per child, updating the vertical state at that child's index
		/// before reading Pen. An empty children list draws nothing.
		/// </summary>
		private void DrawDirectLines(DrawingContext context)
		{
			var related = new List<bool>();
			var kinds = new List<LinkKind>();
			verticalIndex = 0;
			foreach (var child in GetChildren())
			{
				related.Add(AreRelated(GetRoot().Node, child.Node));
				kinds.Add(GetLinkKind((FamilyChartNode)GetNodeObject(GetRoot()), (FamilyChartNode)GetNodeObject(child)));
				isRelated = ValueAt(related, verticalIndex);
				UpdateVerticalState();
				linkKind = KindAt(kinds, verticalIndex);
				context.DrawLine(Pen, GetCenter(GetRoot()), child.Center);
				verticalIndex++;
			}
		}

		/// <summary>
		/// Needs at least one child, because First() throws on an empty list. Flags and kinds are
		/// gathered for all children first, since the stem and bar segments each depend on a group
		/// of children.
		/// </summary>
		private void DrawTreeLines(DrawingContext context)
		{
			var related = new List<bool>();
			var kinds = new List<LinkKind>();
			foreach (var child in GetChildren())
			{
				related.Add(AreRelated(GetNodeObject(GetRoot()), GetNodeObject(child)));
				kinds.Add(GetLinkKind((FamilyChartNode)GetNodeObject(GetRoot()), (FamilyChartNode)GetNodeObject(child)));
			}

			var firstChildTop = GetAnchor(GetChildren().First());
			// Example: a root bottom at Y 100 and a first child top at Y 141 give gap 41 and barY
			// 141 - 20.5 - offset. With offset 0 that is 120.5, floored to 120 for barPoint; a
			// positive vertical offset raises the bar.
			var gap = Math.Floor(firstChildTop.Y - GetPosition(GetRoot()).Y);
			var barY = GetAnchor(GetChildren().First()).Y - gap * 0.5 - GetVerticalOffset();
			// Coordinates are rounded (X up, bar Y down) so segments that meet share whole-number
			// coordinates.
			var rootPoint = new Point(RoundUp(GetRoot().GetTopCenter().X), RoundUp(GetPosition(GetRoot()).Y));
			var barPoint = new Point(RoundUp(GetAnchor(GetRoot()).X), RoundDown(barY));

			// Guidelines sit half a connector thickness past the stem X and the bar Y, matching
			// the line centres. The pushed set stays in effect until PopContext at the end.
			var guidelines = new GuidelineSet();
			var halfThickness = ChartViewModel.GetConnectorThickness() * 0.5;
			AddGuideline(GetXGuidelines(guidelines), rootPoint.X + halfThickness);
			AddGuideline(GetYGuidelines(guidelines), barPoint.Y + halfThickness);
			PushGuidelines(context, guidelines);

			// The stem is highlighted only if every child is related. Its kind is Natural if any
			// child link is Natural, Care if all are Care, otherwise Child.
			isRelated = AllTrue(related);
			ResetState();
			linkKind = CombineKinds(kinds);
			var stemPen = Pen;
			SetStartCap(stemPen, TreeRenderer.IsActionIdle() ? PenLineCap.Flat : PenLineCap.Round);
			DrawLineSegment(context, stemPen, rootPoint, barPoint);

			var leftPoints = new List<Point>();
			var rightPoints = new List<Point>();
			// Shifts the bar down a full thickness so drops start below the stem's end. With
			// thickness 2 and bar Y 120, drops start at Y 122.
			barPoint.Offset(0, halfThickness * 2);
			verticalIndex = 0;
			foreach (var child in GetChildren())
			{
				var dropStart = new Point(RoundUp(GetAnchor(child).X), barPoint.Y);
				var dropEnd = new Point(RoundUp(child.GetTopCenter().X), RoundUp(GetAnchor(child).Y));
				isRelated = ValueAt(related, verticalIndex);
				UpdateVerticalState();
				linkKind = KindAt(kinds, verticalIndex);
				var dropPen = Pen;
				dropPen.EndLineCap = UseRoundCaps() ? PenLineCap.Flat : PenLineCap.Round;
				DrawLineSegment(context, dropPen, dropStart, dropEnd);
				// Moves each drop's top back up half a thickness onto the bar's centre line (122
				// to 121 in the example), then sorts it to the left or right of the stem by X.
				dropStart.Offset(0, -halfThickness);
				if (dropStart.X < barPoint.X)
				{ leftPoints.Add(dropStart); }
				else
				{ rightPoints.Add(dropStart); }
				verticalIndex++;
			}
			// The net shift of barPoint is half a thickness (120 to 121), matching the drop tops
			// so bar segments meet the stem on one line.
			barPoint.Offset(0, -halfThickness);

			// Left segments run from each left drop to the next, and the last one to the stem.
			// Segment i lies on the path of children 0 through i, so it is related only when all
			// of them are. The index arithmetic treats the first leftPoints.Count children as the
			// left ones, so it relies on children being ordered by X.
			horizontalIndex = 0;
			for (var i = 0; i < CountPoints(leftPoints); i++)
			{
				var count = i + 1;
				isRelated = AllTrueBefore(related, count);
				UpdateHorizontalState();
				linkKind = CombineBefore(kinds, count);
				var segmentPen = Pen;
				var isLast = i == CountPoints(leftPoints) - 1;
				// Inner ends of related segments use flat caps so adjacent segments join. Outer
				// ends, and both ends of an unrelated segment, use square caps. The end at the
				// stem stays square when no right segment continues the bar.
				segmentPen.StartLineCap = isRelated && i != 0 ? PenLineCap.Flat : PenLineCap.Square;
				SetEndCap(segmentPen, isRelated && !(isLast && !rightPoints.Any()) ? PenLineCap.Flat : PenLineCap.Square);
				DrawLineSegment(context, segmentPen, leftPoints[i], isLast ? barPoint : leftPoints[i + 1]);
				horizontalIndex++;
			}

			// Right segments are walked from the outermost inward, and horizontalIndex keeps
			// counting from the left ones. Segment i covers children leftPoints.Count + i through
			// the last, and it starts at the stem when i is 0. Example: with two left and three
			// right children, i = 1 covers children 3 and 4.
			for (var i = CountPoints(rightPoints) - 1; i >= 0; i--)
			{
				var start = CountPoints(leftPoints) + i;
				isRelated = AllTrueFrom(related, start);
				UpdateHorizontalState();
				linkKind = CombineFrom(kinds, start);
				var segmentPen = Pen;
				segmentPen.EndLineCap = isRelated && i != CountPoints(rightPoints) - 1 ? PenLineCap.Flat : PenLineCap.Square;
				SetStartCap(segmentPen, isRelated && !(i == 0 && !leftPoints.Any()) ? PenLineCap.Flat : PenLineCap.Square);
				context.DrawLine(segmentPen, i == 0 ? barPoint : rightPoints[i - 1], rightPoints[i]);
				horizontalIndex++;
			}

			PopContext(context);
		}

		private static bool AllTrue(IEnumerable<bool> a) => a.All(state => state);

		private static bool AllTrueBefore(IEnumerable<bool> a, int b) => AllTrue(a.Take(b));

		private static bool AllTrueFrom(IEnumerable<bool> a, int b) => AllTrue(a.Skip(b));

		private static bool ValueAt(List<bool> a, int b) => a[b];

		/// <summary>
		/// Looks up the parent-child link between the two nodes' persons; no link gives Child.
		/// </summary>
		private LinkKind GetLinkKind(FamilyChartNode a, FamilyChartNode b)
		{
			bool c;
			ParentChildModifier? d = null;
			var i = RelationshipQueries.FindParentChildLink(GetPerson(a), GetPerson(b));
			if (i != null)
			{ d = i.ParentChildModifier; }
			if (!d.HasValue)
			{ return LinkKind.Child; }
			switch (d.GetValueOrDefault())
			{
				case ParentChildModifier.Natural:
				case ParentChildModifier.Sealing:
					// Natural and sealing links show as Natural only in bloodline display and when
					// the child's Id is flagged true. Otherwise they fall back to Child, like
					// modifiers not listed here.
					if (IsCompactMode()
					 && GetIdFlags().TryGetValue((string)GetId(GetPerson(b)), out c) && c)
					{ return LinkKind.Natural; }
					else
					{ return LinkKind.Child; }
				case ParentChildModifier.Adopted:
				case ParentChildModifier.Foster:
				case ParentChildModifier.Step:
				case ParentChildModifier.Guardian:
				case ParentChildModifier.Custom:
					return LinkKind.Care;
				default:
					return LinkKind.Child;
			}
		}

		/// <summary>
		/// Any Natural wins; after that, Care needs every entry to be Care. Care and Child give
		/// Child, while Care and Natural give Natural. An empty list counts as all Care.
		/// </summary>
		private static LinkKind CombineKinds(List<LinkKind> a)
		{
			if (a.Any(p => p == LinkKind.Natural)) { return LinkKind.Natural; }
			else if (a.All(p => p == LinkKind.Care)) { return LinkKind.Care; }
			else { return LinkKind.Child; }
		}

		private static LinkKind CombineBefore(List<LinkKind> a, int b) => CombineKinds(a.Take(b).ToList());

		private static LinkKind CombineFrom(List<LinkKind> a, int b) => CombineKinds(a.Skip(b).ToList());

		private static LinkKind KindAt(List<LinkKind> a, int b) => a[b];

		/// <summary>
		/// Serves the stem, which has a single slot. wasRelated keeps the stem's previous flag,
		/// starting false, so the first related stem counts as a change.
		/// </summary>
		private void ResetState()
		{
			SetHighlighted(isRelated);
			SetAnimation(OpacityHelper.CreateOpacityAnimation(IsDrawn(), isRelated, isRelated != wasRelated, 0));
			wasRelated = isRelated;
		}

		/// <summary>
		/// The first time an index is seen, no animation is set. Later calls build one that is told
		/// whether the flag differs from the stored value, and then the new flag is stored.
		/// </summary>
		private void UpdateHorizontalState()
		{
			var f = false;
			SetHighlighted(isRelated);
			if (horizontalStates.TryGetValue(horizontalIndex, out f))
			{
				SetAnimation(OpacityHelper.CreateOpacityAnimation(IsDrawn(), isRelated, isRelated != f, 0));
			}
			else
			{
				SetAnimation(null);
			}
			horizontalStates[horizontalIndex] = isRelated;
		}

		/// <summary>
		/// Works the same way as UpdateHorizontalState, for child drops and direct lines keyed by
		/// verticalIndex.
		/// </summary>
		private void UpdateVerticalState()
		{
			var f = false;
			SetHighlighted(isRelated);
			if (verticalStates.TryGetValue(verticalIndex, out f))
			{
				SetAnimation(OpacityHelper.CreateOpacityAnimation(IsDrawn(), isRelated, isRelated != f, 0));
			}
			else
			{
				SetAnimation(null);
			}
			verticalStates[verticalIndex] = isRelated;
		}

		internal static object LookupText(int a)
		{
			return StringTable.cwao(a);
		}

		/// <summary>
		/// Returns TreeRenderer's idle-action state. Pen passes its negation to the pen helper, and
		/// drops use it to choose a flat end cap.
		/// </summary>
		internal static bool UseRoundCaps()
		{
			return TreeRenderer.IsActionIdle();
		}

		internal static Point GetPosition(object a)
		{
			return ((NodeAnchor)a).GetBottomCenter();
		}

		internal static double MinOf(double a, double b)
		{
			return System.Math.Min(a, b);
		}

		internal static double MaxOf(double a, double b)
		{
			return System.Math.Max(a, b);
		}

		internal static object GetGroup(object a)
		{
			return ((NodeAnchor)a).Group;
		}

		internal static bool IsGuidelineEnabled()
		{
			return ChartViewModel.GetDisplaySimpleTreeLines();
		}

		/// <summary>
		/// The result of SpouseDateHelpers.IsBirthOrderValid for the two nodes becomes the child's
		/// related flag, which drives highlighting.
		/// </summary>
		internal static bool AreRelated(object a, object b)
		{
			return SpouseDateHelpers.IsBirthOrderValid(a, b);
		}

		internal static object GetNodeObject(object a)
		{
			return ((NodeAnchor)a).Node;
		}

		internal static Point GetCenter(object a)
		{
			return ((NodeAnchor)a).Center;
		}

		internal static Point GetAnchor(object a)
		{
			return ((NodeAnchor)a).GetTopCenter();
		}

		internal static double RoundUp(double a)
		{
			return System.Math.Ceiling(a);
		}

		internal static double RoundDown(double a)
		{
			return System.Math.Floor(a);
		}

		internal static object GetXGuidelines(object a)
		{
			return ((GuidelineSet)a).GuidelinesX;
		}

		internal static void AddGuideline(object a, double b)
		{
			((DoubleCollection)a).Add(b);
		}

		internal static object GetYGuidelines(object a)
		{
			return ((GuidelineSet)a).GuidelinesY;
		}

		internal static void PushGuidelines(object a, object b)
		{
			((DrawingContext)a).PushGuidelineSet((GuidelineSet)b);
		}

		internal static void SetStartCap(object a, PenLineCap b)
		{
			((System.Windows.Media.Pen)a).StartLineCap = b;
		}

		internal static void DrawLineSegment(object a, object b, Point c, Point d)
		{
			((DrawingContext)a).DrawLine((System.Windows.Media.Pen)b, c, d);
		}

		internal static int CountPoints(object a)
		{
			return ((List<Point>)a).Count;
		}

		internal static void SetEndCap(object a, PenLineCap b)
		{
			((System.Windows.Media.Pen)a).EndLineCap = b;
		}

		internal static void PopContext(object a)
		{
			((DrawingContext)a).Pop();
		}

		internal static object GetPerson(object a)
		{
			return ((Telvozo.MyFamilyTree.Node)a).Person;
		}

		/// <summary>
		/// Reads the bloodline display setting, which GetLinkKind requires before it reports a
		/// Natural link.
		/// </summary>
		internal static bool IsCompactMode()
		{
			return ChartViewModel.GetDisplayBloodlines();
		}

		internal static object GetId(object a)
		{
			return ((ObjectBase)a).Id;
		}
	}
}
