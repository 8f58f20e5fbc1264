/*
 * Keeps a list of TreeNode children registered as visual children and leaves their layout to
 * ArrangeNodes, which measure calls with false and arrange with true; here it returns a zero size.
 */
using Telvozo.MyFamilyTree;
using Diagram;
using System.Windows;
using System.Windows.Media;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace App.Layout
{
    internal class TreeLayoutPanel : LocationElement
	{
		private readonly List<TreeNode> children;

		private ReadOnlyCollection<TreeNode> childrenView;

		/// <summary>
		/// Built once and wrapping the live list, so later adds show through it; Clear resets it.
		/// </summary>
		internal ReadOnlyCollection<TreeNode> GetChildrenView() => 
			this.childrenView ?? (this.childrenView = new ReadOnlyCollection<TreeNode>(this.children));


		public TreeLayoutPanel()
		{
			InitializeDependencies();
			this.children = new List<TreeNode>();
			this.Location = default(Point);
		}

		protected override Size MeasureOverride(Size oel)
		{
			// Infinite space lets each node report its natural size before ArrangeNodes runs.
			Size availableSize = new Size(double.PositiveInfinity, double.PositiveInfinity);
			foreach (TreeNode current in this.children)
			{
				current.Measure(availableSize);
			}
			return this.ArrangeNodes(false);
		}

		protected override Size ArrangeOverride(Size oel) => 
			this.ArrangeNodes(true);

		protected override int VisualChildrenCount => 
			children.Count;

		protected override Visual GetVisualChild(int index) =>
			children[index];

		internal void Add(TreeNode node)
		{
			this.children.Add(node);
			base.AddVisualChild(node);
		}

		internal void Clear()
		{
			foreach (TreeNode current in this.children)
			{
				// Each node is cleared and detached from the visual tree before the list is
				// emptied.
				current.Clear();
				this.RemoveVisualChild(current);
			}
			this.children.Clear();
			this.childrenView = null;
		}

		internal void ReverseChildren()
		{
			// Reversal changes the index order GetVisualChild returns.
			this.children.Reverse();
		}

		protected virtual Size ArrangeNodes(bool a) => 
			new Size(0.0, 0.0);

		internal static void InitializeDependencies()
		{
			Startup.Bootstrapper.cwdq();
		}
	}
}
