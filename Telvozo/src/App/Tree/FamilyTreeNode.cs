using System;
using System.Collections.Generic;
using Telvozo.MyFamilyTree;

namespace App.Tree
{
	/// <summary>
	/// Node element, parent or child node, with list of child nodes
	/// </summary>
	internal sealed class FamilyTreeNode : AncestorsNode
	{
		/// <summary>
		/// List of child nodes.
		/// </summary>
		public List<FamilyTreeNode> ChildNodes { get; }

		/// <summary>
		/// Node constructor
		/// </summary>
		/// <param name="type">Type of node</param>
		/// <param name="text">Label of node</param>
		/// <param name="id">ID of node</param>
		/// <param name="children">Child nodes of node</param>
		public FamilyTreeNode(NodeType type, string text, int id, IEnumerable<FamilyTreeNode> children = null) : base(type, text, 0, id, null, null, false)
		{
			// The list is always created, so ChildNodes is never null even when no children are
			// given.
			ChildNodes = new List<FamilyTreeNode>();

			if (children != null)
			{
				// The given nodes are copied into a new list; later changes to that sequence do
				// not affect this node.
				ChildNodes.AddRange(children);
			}
		}
	}
}
