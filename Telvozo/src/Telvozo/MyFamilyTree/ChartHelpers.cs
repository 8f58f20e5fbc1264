/*
 * Draws chart text to match the current UI flow direction. Text is built with the current UI
 * culture and flow direction, and in right-to-left mode it is drawn under a horizontal mirror
 * anchored at the given point.
 */
using Telvozo.MyFamilyTreeLocalization;
using System.Windows;
using System.Windows.Media;

namespace Telvozo.MyFamilyTree
{
    class ChartHelpers
    {
        internal static void DrawFlowTransformation(DrawingContext drawingContext, FormattedText text, double x, double y)
        {
            if (drawingContext == null)
            {
                return;
            }

            MatrixTransform transform = null;

            if (LocalizationManager.CurrentUIFlowDirection == FlowDirection.RightToLeft)
            {
                // The matrix flips x and moves the origin to (x, y). For example, a glyph at local
                // x=10 with x=200 lands at 190.
                transform = new MatrixTransform(-1, 0, 0, 1, x, y);
            }

            if (transform != null)
            {
                drawingContext.PushTransform(transform);
                drawingContext.DrawText(text, new Point(0, 0));
                // Pop undoes the mirror so later drawing on this context isn't flipped.
                drawingContext.Pop();
            }
            else
            {
                drawingContext.DrawText(text, new Point(x, y));
            }
        }

        internal static FormattedText CreateFormattedText(string text, double pixels, FontFamily fontFamily, Brush foreground)
        {
            return new FormattedText((string)text, System.Globalization.CultureInfo.CurrentUICulture, LocalizationManager.CurrentUIFlowDirection, new Typeface(fontFamily, FontStyles.Normal, FontWeights.Normal, FontStretches.Normal), pixels, foreground);
        }
    }
}
