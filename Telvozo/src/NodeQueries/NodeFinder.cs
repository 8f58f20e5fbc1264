/*
 * Keeps a list of anchors, each tying a tree node to a panel, and finds an anchor by node, by
 * person or by person id within a panel row. Every lookup is a linear scan that returns the first
 * match or null. Row-based lookups all use MatchesPersonAndRow and then filter on node type. Clear
 * and GetBounds extend the base date model using the same list.
 */
using Telvozo.MyFamilyTree;
using Diagram;
using FamilyTreeDates2;
using Layout;
using Layouts;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace NodeQueries
{
	internal class NodeFinder : NodeDateModel
	{
		private readonly List<NodeAnchor> entries;

		public NodeFinder()
		{
			this.entries = new List<NodeAnchor>();
		}

		/// <summary>
		/// Returns the live list rather than a copy, so callers add anchors here and every search
		/// sees them.
		/// </summary>
		internal List<NodeAnchor> Entries()
		{
			return this.entries;
		}

		internal TreeNode FindNodeForPerson(Person p)
		{
			NodeAnchor entry = this.FindEntryForPerson(p);
			if (entry == null)
			{
				return null;
			}
			return entry.Node;
		}

		internal NodeAnchor FindEntryForNode(TreeNode n)
		{
			// A null node gives a null id, which Equals never matches, so the result is null.
			return this.Entries().FirstOrDefault(e => e.Node.Id.Equals(n?.Id, StringComparison.Ordinal));
		}

		internal NodeAnchor FindEntryForPerson(Person p)
		{
			return this.Entries().FirstOrDefault(e => e.Node.NodeLogic.Person.Id.Equals(p?.Id, StringComparison.Ordinal));
		}

		internal NodeAnchor FindEntryByNameAndRow(string id, int row)
		{
			return this.Entries().FirstOrDefault(e => MatchesPersonAndRow(e, id, row));
		}

		/// <summary>
		/// Prefers any non-spouse node of the person in that row and falls back to a spouse node
		/// only when none exists.
		/// </summary>
		internal NodeAnchor FindSpouseEntryByRow(string id, int row)
		{
			List<NodeAnchor> list = this.Entries().Where(e => MatchesPersonAndRow(e, id, row)).ToList();
			NodeAnchor notSpouse = list.FirstOrDefault(e => e.Node.NodeType != NodeType.Spouse);
			if (notSpouse != null)
			{
				return notSpouse;
			}
			return list.FirstOrDefault(e => e.Node.NodeType == NodeType.Spouse);
		}

		internal NodeAnchor FindRelatedEntry(string id, int row)
		{
			return this.Entries().FirstOrDefault(e =>
			{
				if (!MatchesPersonAndRow(e, id, row))
				{
					return false;
				}
				NodeType type = e.Node.NodeType;
				// The default node type counts as related, alongside Related and Adopted.
				return type == default(NodeType) || type == NodeType.Related || type == NodeType.Adopted;
			});
		}

		internal NodeAnchor FindLinkedEntry(string id, int row, int parentId, NodeType nodeType)
		{
			return this.Entries().FirstOrDefault(e =>
			{
				if (!MatchesPersonAndRow(e, id, row))
				{
					return false;
				}
				// This cast succeeds because MatchesPersonAndRow has already rejected anchors
				// whose group is not a NodePanel.
				NodePanel panel = (NodePanel)e.Group;
				if (e.Node.NodeType == NodeType.Spouse && nodeType == NodeType.Spouse && panel.Group == parentId)
				{
					return true;
				}
				NodeType type = e.Node.NodeType;
				// Adopted and related anchors match only a Related request.
				if (type == NodeType.Adopted || type == NodeType.Related)
				{
					return nodeType == NodeType.Related;
				}
				return false;
			});
		}

		internal override void Clear()
		{
			base.Clear();
			this.Entries().Clear();
		}

		internal override Rect GetBounds(Person person)
		{
			// An unknown or null person yields Rect.Empty, not a zero-size rectangle.
			Rect result = Rect.Empty;
			if (person == null)
			{
				return result;
			}
			NodeAnchor entry = this.FindEntryForPerson(person);
			if (entry == null)
			{
				return result;
			}
			Point topLeft = entry.TopLeft;
			double x = topLeft.X;
			topLeft = entry.TopLeft;
			result = new Rect(x, topLeft.Y, entry.Node.ActualWidth, entry.Node.ActualHeight);
			return result;
		}

		private static bool MatchesPersonAndRow(NodeAnchor entry, string id, int row)
		{
			NodePanel panel = entry.Group as NodePanel;
			if (panel == null || panel.Row != row)
			{
				return false;
			}
			return entry.Node.NodeLogic.Person.Id == id;
		}
	}
}
