/*
 * Draws the descendant connector lines from a person's node down to the child nodes under each
 * spouse, and animates their thickness when a line's connected state changes between draws. Draw
 * checks the display settings and calls DrawChildrenBranch. That method walks spouses and children
 * and computes the points. For each segment it sets the shared currentAnyChildren flag, calls a
 * Set*Brush method to pick the animation, then reads Pen. The dictionaries keep each segment's
 * last state across draws, keyed by the level counters, so this call order must be kept.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace Telvozo.MyFamilyTree
{
	public class DescendantChildConnectorCollection
	{
		#region Brush fields and properties

		/// <summary>
		/// Set just before each Set*Brush call and read as the current segment's highlighted state.
		/// </summary>
		private bool currentAnyChildren = false;
		/// <summary>
		/// Last drawn state per key, kept across Draw calls so a change can be detected; a missing
		/// key counts as false.
		/// </summary>
		private readonly Dictionary<int, bool> levelsAnyNextChildren = new Dictionary<int, bool>();
		private readonly Dictionary<int, Dictionary<int, bool>> levelsChildrenLevelsAllNext = new Dictionary<int, Dictionary<int, bool>>();
		private readonly Dictionary<int, Dictionary<int, bool>> levelsChildrenSpousesAllNext = new Dictionary<int, Dictionary<int, bool>>();
		/// <summary>
		/// Index of the spouse group being drawn; spouses without children are skipped and do not
		/// advance it.
		/// </summary>
		private int levelNum = 0;
		private int childLevelNum = 0;
		private int childSpouseLevelNum = 0;
		private ConnectorType connectorType;

		private Pen BasePen
		{
			get
			{
				return Global.GetPen("DescendantConnectorPen", true);
			}
		}

		private Pen Pen
		{
			get
			{
				// Rebuilt from the animation fields on every read, so it must be read after the
				// matching Set*Brush call.
				if (BasePen != null)
				{
					return Util.GetPenSmoothed(BasePen, AnimThickness, AnimIsCurrentlyGroupedOrSelected, !Global.IsInMeetingMode);
				}

				return null;
			}
		}

		private DoubleAnimation animThickness;

		private DoubleAnimation AnimThickness
		{
			get { return animThickness; }
			set { animThickness = value; }
		}

		private bool animIsCurrentlyGroupedOrSelected;

		private bool AnimIsCurrentlyGroupedOrSelected
		{
			get { return animIsCurrentlyGroupedOrSelected; }
			set { animIsCurrentlyGroupedOrSelected = value; }
		}

		private bool animIsInDesign;

		private bool AnimIsInDesign
		{
			get { return animIsInDesign; }
			set { animIsInDesign = value; }
		}

		#endregion Brush fields and properties
		private readonly GroupNodeContainer startContainer;

		private GroupNodeContainer StartContainer
		{
			get { return startContainer; }
		}

		public DescendantChildConnectorCollection(GroupNodeContainer startContainer)
		{
			this.startContainer = startContainer;
		}

		#region Draw Connectors
		internal void Draw(DrawingContext dc)
		{
			if(dc == null)
			{
				throw new NullReferenceException();
			}

			if (!DisplaySettings.ShowConnectors)
			{
				return;
			}

			if (DisplaySettings.ShowDescendantConnectors)
			{
				DrawChildrenBranch(dc);
				// Set only after drawing, so the first draw passes false to AnimateThickness and
				// later draws pass true.
				AnimIsInDesign = true;
			}
		}

		private void DrawChildrenBranch(DrawingContext dc)
		{
			AncestorsNode node = StartContainer?.Node as AncestorsNode;

			if (node == null)
				return;

			Point childPoint = StartContainer.BottomLeft;

			childPoint.Offset(30, 0);

			levelNum = 0;
			foreach (AncestorSpouseNode spouseNode in node.SpouseNodes)
			{
				// Applied before the skip below, so every spouse row moves the start down even
				// when it has no children.
				childPoint.Offset(0, 35); // 35 is the node height. This is important when there are multiple spouses of a single person.

				if (!spouseNode.ChildNodes.Any())
					continue;

				List<bool> nextChildren = new List<bool>();
				List<AncestorSpouseNode> childNodes = spouseNode.ChildNodes;
				foreach (AncestorSpouseNode child in childNodes)
				{
					nextChildren.Add(ConnectorHelper.IsConnected(StartContainer.Node, child));
				}

				List<Point> Points = new List<Point>();

				Point firstPoint = new Point(Math.Ceiling(childPoint.X), Math.Floor(childPoint.Y + 10));
				Points.Add(firstPoint);

				currentAnyChildren = AllChildrenTrue(nextChildren);
				SetBrush();
				connectorType = GetConnectorType();
				Pen parentPen = Pen;
				// Point is a struct, so this changes only the local copy: the list keeps the
				// unextended point, and only the drawn stub is lengthened by half the pen width to
				// close the joint.
				firstPoint.Offset(0, parentPen.Thickness * 0.5);
				dc.DrawLine(parentPen, childPoint, firstPoint);

				childSpouseLevelNum = 0;
				for (int i=0; i < childNodes.Count; i++)
				{
					Point previousPoint = Points[childSpouseLevelNum];

					// The first child sits 12.5 below the stub end, each later child 35 below the
					// previous one.
					double offset = 35;
					if (childSpouseLevelNum == 0)
					{
						offset = 12.5;
					}

					Point spousePoint = new Point(previousPoint.X, previousPoint.Y + offset);
					Point spouseMarker = new Point(Math.Ceiling(previousPoint.X + 10), spousePoint.Y);
					Points.Add(spousePoint);

					// Each horizontal tick is highlighted by that child's own connection flag.
					currentAnyChildren = SpouseConnectionCurrentState(nextChildren);
					SetSpouseBrush();
					connectorType = GetConnectorType();
					Pen spousePen = Pen;
					spousePoint.Offset(spousePen.Thickness * 0.5, 0);
					dc.DrawLine(spousePen, spousePoint, spouseMarker);

					childSpouseLevelNum++;
				}

				childLevelNum = 0;
				// Reversing both lists makes the segments run bottom up. With flags [true, false,
				// true], segment 0 (last child to middle) checks [true] and is highlighted, while
				// segments 1 and 2 check [true, false] and are not. A segment is highlighted only
				// if every child below it is connected.
				Points.Reverse();
				nextChildren.Reverse();
				for (int i = 0; i < Points.Count - 1; i++)
				{
					currentAnyChildren = AllChildrenTrue(nextChildren, i + 1);
					SetChildBrush();
					connectorType = GetConnectorType();
					Pen childPen = Pen;

					Point endPoint = Points[i + 1];
					Point startPoint = Points[i];
					startPoint.Offset(0, childPen.Thickness * 0.5);
					endPoint.Offset(0, childPen.Thickness * 0.5);
					dc.DrawLine(childPen, startPoint, endPoint);

					childLevelNum++;
				}

				levelNum++;
				// Points.Count - 1 equals the number of children, so this skips past the rows just
				// drawn.
				childPoint.Offset(0, (Points.Count - 1) * 35);
			}
		}

		internal static ConnectorType GetConnectorType()
		{
			return ConnectorType.Child;
		}

		/// <summary>
		/// An empty sequence yields true.
		/// </summary>
		private bool AllChildrenTrue(IEnumerable<bool> children)
		{
			// Determine if all children are true.
			return !children.Any(state => state == false);
		}

		private bool AllChildrenTrue(IEnumerable<bool> children, int times)
		{
			// If times exceeds the count, Take returns all elements.
			IEnumerable<bool> childTemp = children.Take(times);
			return AllChildrenTrue(childTemp);
		}

		private bool SpouseConnectionCurrentState(List<bool> spouse)
		{
			// childSpouseLevelNum equals the loop index here, so this reads the current child's
			// flag.
			return spouse[childSpouseLevelNum];
		}

		private void SetBrush()
		{
			AnimIsCurrentlyGroupedOrSelected = currentAnyChildren;

			bool currentState;
			if (!levelsAnyNextChildren.TryGetValue(levelNum, out currentState))
			{
				levelsAnyNextChildren[levelNum] = false;
			}

			// The third argument is true only when the state differs from the one stored for this
			// spouse group on the previous draw.
			AnimThickness = Util.AnimateThickness(AnimIsInDesign, currentAnyChildren, currentAnyChildren != currentState, 0);

			levelsAnyNextChildren[levelNum] = currentAnyChildren;
		}

		private void SetChildBrush()
		{
			AnimIsCurrentlyGroupedOrSelected = currentAnyChildren;

			Dictionary<int, bool> levelAllMemberNext;
			if (!levelsChildrenLevelsAllNext.TryGetValue(levelNum, out levelAllMemberNext))
			{
				levelAllMemberNext = new Dictionary<int, bool>();
				levelsChildrenLevelsAllNext[levelNum] = levelAllMemberNext;
			}

			bool currentAllChildrenNext;
			if (!levelAllMemberNext.TryGetValue(childLevelNum, out currentAllChildrenNext))
			{
				levelAllMemberNext[childLevelNum] = false;
			}

			// Keyed by spouse group and bottom-up segment index, so each vertical segment tracks
			// its own change independently.
			AnimThickness = Util.AnimateThickness(AnimIsInDesign, currentAnyChildren, currentAnyChildren != currentAllChildrenNext, 0);

			levelAllMemberNext[childLevelNum] = currentAnyChildren;
		}

		private void SetSpouseBrush()
		{
			AnimIsCurrentlyGroupedOrSelected = currentAnyChildren;

			Dictionary<int, bool> levelAllSpouseNext;
			if (!levelsChildrenSpousesAllNext.TryGetValue(levelNum, out levelAllSpouseNext))
			{
				levelAllSpouseNext = new Dictionary<int, bool>();
				levelsChildrenSpousesAllNext[levelNum] = levelAllSpouseNext;
			}

			bool currentAllSpousesNext;
			if (!levelAllSpouseNext.TryGetValue(childSpouseLevelNum, out currentAllSpousesNext))
			{
				levelAllSpouseNext[childSpouseLevelNum] = false;
			}

			// Keyed by spouse group and child index, so each tick animates only when its own
			// child's connection changes.
			AnimThickness = Util.AnimateThickness(AnimIsInDesign, currentAnyChildren, currentAnyChildren != currentAllSpousesNext, 0);

			levelAllSpouseNext[childSpouseLevelNum] = currentAnyChildren;
		}
		#endregion Draw Connectors
	}
}
