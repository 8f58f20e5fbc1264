/*
 * Stacks the group panels in one column and gives every group and its children the width of the
 * widest child. ArrangeGroups makes three passes over the groups view: it finds the largest child
 * desired width, applies that width, then places each group from the top with Spacing between
 * groups and returns the overall size.
 */
using Telvozo.MyFamilyTree;
using Diagram;
using System;
using System.Windows;
using App.Layout;

namespace Arrangement
{
    sealed class GroupPanel : GroupPanels.GroupPanel
    {
        double spacing;

        internal double Spacing
        {
            get { return spacing; }
            set { spacing = value; }
        }

        public GroupPanel()
        {
            Location = new Point();
        }

        protected override Size ArrangeGroups(bool arrange)
        {
            var left = 10.0;
            var top = 10.0;
            var rect = new Rect();
            var extent = new Size();
            double maxWidth = 0;
            foreach (TreeLayoutPanel group in GetGroupsView())
            {
                // The widest child is read from DesiredSize, so the children must already have
                // been measured.
                foreach (var child in group.GetChildrenView())
                {
                    var size = child.DesiredSize;
                    if (size.Width > maxWidth) maxWidth = size.Width;
                }
            }
            foreach (TreeLayoutPanel group in GetGroupsView())
            {
                foreach (var child in group.GetChildrenView())
                {
                    child.Width = maxWidth;
                }
                group.Width = maxWidth;
            }
            foreach (TreeLayoutPanel group in GetGroupsView())
            {
                rect.X = left;
                rect.Y = top;
                rect.Width = group.Width;
                Size size = group.DesiredSize;
                rect.Height = size.Height;

                // When arrange is false, no group is placed and only the size is computed.
                if (arrange)
                {
                    group.Arrange(rect);
                    ((LocationElement)group).Location = rect.TopLeft;
                }

                var width = extent.Width;
                size = group.DesiredSize;
                extent.Width = Math.Max(width, size.Width);

                double height = top;
                size = group.DesiredSize;
                // Each pass overwrites this value, so it ends as the last group's top plus its
                // height. For example, heights 50 and 30 with Spacing 5 give tops 10 and 65, which
                // makes it 95.
                extent.Height = height + size.Height;
                top += rect.Height + Spacing;
            }
            // Adds 20 to each dimension, so the example height becomes 115.
            return new Size(extent.Width + 20, extent.Height + 20);
        }
    }
}
