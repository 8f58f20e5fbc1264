using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Telvozo.MyFamilyTree;
using App.Layout;

namespace GroupPanels{
	/// <summary>
	/// Custom panel holding groups of tree nodes.
	/// </summary>
	internal class GroupPanel : LocationElement {
		/// <summary>List of groups arranged in this panel.</summary>
		private readonly List<TreeLayoutPanel> groupList;
		/// <summary>Cached read-only view of groupList.</summary>
		private ReadOnlyCollection<TreeLayoutPanel> groupListReadOnly;

		internal ReadOnlyCollection<TreeLayoutPanel> GetGroupsView(){
			// The view is built once and wraps the live list, so later Add calls show through it.
			return groupListReadOnly ?? (groupListReadOnly = new ReadOnlyCollection<TreeLayoutPanel>(groupList));
		}

		/// <summary>Total number of children nodes in this panel.</summary>
		internal int GetTotalItemCount(){
			return groupList.Sum(g=>g.GetChildrenView().Count);
		}

		public GroupPanel()
			:base() {
			groupList = new List<TreeLayoutPanel>();
			Location = default(Point);
		}

		/// <summary>
		/// Measure each group without limits, then lay the groups out without arranging.
		/// </summary>
		protected override Size MeasureOverride(Size constraint) {
			// Groups measure at their natural size, so their desired sizes ignore this panel's
			// constraint.
			Size unlimited = new Size(double.PositiveInfinity, double.PositiveInfinity);
			foreach(TreeLayoutPanel g in groupList) {
				g.Measure(unlimited);
			}
			// The false flag asks for sizes only, so measuring moves nothing.
			return ArrangeGroups(false);
		}
		/// <summary>
		/// Arrange the groups.
		/// </summary>
		protected override Size ArrangeOverride(Size arrangeSize) {
			return ArrangeGroups(true);
		}

		/// <summary>
		/// Get the number of visual children.
		/// </summary>
		protected override int VisualChildrenCount { get { return groupList.Count; } }
		/// <summary>
		/// Get a specified visual child.
		/// </summary>
		/// <param name="i">Index of child in group list.</param>
		/// <returns>The group at index i.</returns>
		protected override Visual GetVisualChild(int i) {
			return groupList[i];
		}
		/// <summary>
		/// Add a group to the panel.
		/// </summary>
		/// <param name="group"></param>
		internal void Add(TreeLayoutPanel group) {
			groupList.Add(group);
			// Both steps are needed: the list drives VisualChildrenCount and GetVisualChild, and
			// AddVisualChild links the group into the visual tree.
			AddVisualChild(group);
		}
		/// <summary>
		/// Hide the panel, clear and remove every group, and empty the group list.
		/// </summary>
		internal void Clear() {
			this.Visibility = Visibility.Hidden;
			foreach(TreeLayoutPanel g in this.groupList) {
				g.Clear();
				// Each group is removed as a visual child before the list is emptied, keeping the
				// visual tree matched to the list.
				RemoveVisualChild(g);
			}
			groupList.Clear();
			// Dropping the cached view here means the next call builds a fresh wrapper.
			groupListReadOnly = null;
		}
		/// <summary>
		/// Lay out the groups; overridden by subclasses.
		/// </summary>
		protected virtual Size ArrangeGroups(bool b) {
			return new Size(0, 0);
		}
	}
}
