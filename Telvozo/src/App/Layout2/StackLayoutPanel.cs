/*
 * Stacks child tree nodes top to bottom at X zero, leaving a settable gap between rows.
 * ArrangeNodes both measures and, when its flag is set, places them.
 */
using System;
using System.Windows;

namespace App.Layout2
{
    internal sealed class StackLayoutPanel : App.Layout.TreeLayoutPanel
    {
        private double rowMargin;

        public StackLayoutPanel()
        {
            Startup.Bootstrapper.cwdq();
        }

        internal double GetOffset()
        {
            return rowMargin;
        }

        internal void SetOffset(double value)
        {
            rowMargin = value;
        }

        /// <summary>
        /// With heights 20 and 30 and offset 5, the rows sit at Y 0 and 25 and the result height is
        /// 55. No children gives 0 by 0.
        /// </summary>
        protected override Size ArrangeNodes(bool arrange)
        {
            double num = 0.0;
            Rect rect = default(Rect);
            Size result = new Size(0.0, 0.0);
            foreach (Diagram.TreeNode node in GetChildrenView())
            {
                rect.X = 0.0;
                rect.Y = num;
                rect.Width = node.Width;
                rect.Height = node.DesiredSize.Height;
                if (arrange)
                {
                    node.Arrange(rect);
                    node.Location = rect.TopLeft;
                }
                result.Width = Math.Max(result.Width, node.DesiredSize.Width);
                // Set, not summed, so the gap after the last row is not counted.
                result.Height = num + node.DesiredSize.Height;
                num += rect.Height + GetOffset();
            }
            return result;
        }
    }
}
