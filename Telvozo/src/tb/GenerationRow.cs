using System;
using System.Windows;
using App.Layout;
using Telvozo.MyFamilyTree;

namespace tb
{
    /// <summary>
    /// One generation of the family chart: its node panels side by side, left to right in the
    /// order added, top-aligned.
    /// </summary>
    internal sealed class GenerationRow : GroupPanels.GroupPanel
    {
        internal int Row { get; set; }

        protected override Size ArrangeGroups(bool arrange)
        {
            double left = 0;
            double height = 0;
            foreach (TreeLayoutPanel group in GetGroupsView())
            {
                Size size = group.DesiredSize;
                // A measure pass only adds up the extent; nothing is placed.
                if (arrange)
                {
                    var rect = new Rect(left, 0, size.Width, size.Height);
                    group.Arrange(rect);
                    ((LocationElement)group).Location = rect.TopLeft;
                }
                left += size.Width;
                height = Math.Max(height, size.Height);
            }
            return new Size(left, height);
        }
    }
}
