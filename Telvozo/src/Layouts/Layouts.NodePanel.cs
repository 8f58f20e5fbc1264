/*
 * Lays the child tree nodes out in a single left-to-right row, all 25 units below the top with 10
 * units after each node, and returns the size of that row. When the stored available width is
 * larger than the row, the row is widened to it and centered.
 */
using System.Linq;
using System.Windows;
using Diagram;
using App.Layout;

namespace Layouts
{
    sealed class NodePanel : TreeLayoutPanel
    {

        double availableWidth;
        double availableHeight;
        int group;
        int row;

        internal double GetAvailableWidth() {
            return availableWidth;
        }
        internal void SetAvailableWidth(double value) {
            availableWidth = value;
        }
        internal double GetAvailableHeight() {
            return availableHeight;
        }
        internal void SetAvailableHeight(double value) {
            availableHeight = value;
        }
        internal int Group {
            get {
                return group;
            }
            set {
                group = value;
            }
        }
        internal int Row {
            get {
                return row;
            }
            set {
                row = value;
            }
        }


        public NodePanel()
        {
        }

        protected override Size ArrangeNodes(bool arrange)
        {
            double x = 0.0;
            Rect rect = default(Rect);
            Size size = new Size(0.0, 0.0);
            // Each node adds its width plus 10 of spacing, trailing gap included: widths 40 and 60
            // give 120.
            size.Width = GetChildrenView().Sum((TreeNode n) => n.DesiredSize.Width + 10.0);
            // Max throws on an empty sequence, so at least one child is required.
            size.Height = GetChildrenView().Max((TreeNode n) => n.DesiredSize.Height) + 25.0;
            if (GetAvailableWidth() > size.Width)
            {
                double extra = GetAvailableWidth() - size.Width;
                size.Width += extra;
                // Half the surplus goes before the first node: available 200 against 120 starts at
                // x = 40.
                x = extra * 0.5;
            }
            foreach (TreeNode node in GetChildrenView())
            {
                rect.X = x;
                rect.Y = 25.0;
                Size desired = node.DesiredSize;
                rect.Width = desired.Width;
                rect.Height = desired.Height;
                // With arrange false only the returned size is computed and no node is moved.
                if (arrange)
                {
                    node.Arrange(rect);
                    node.Location = rect.TopLeft;
                }
                x += rect.Width + 10.0;
            }
            return size;
        }
    }
}
