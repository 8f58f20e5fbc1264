/*
 * Draws chart text so it follows the right-to-left or left-to-right UI direction reported by
 * LocalizationManager. DrawFlowTransformation mirrors the drawing with a pushed transform, draws,
 * and pops it, using the object-typed wrappers below. CreateFormattedText builds text with the
 * same culture and direction.
 */
namespace MyFamilyTree.Configurations
{
    using System.Windows;
    using System.Windows.Media;
    using Telvozo.MyFamilyTreeLocalization;
    internal partial class ChartTextHelper
    {
        internal static void DrawFlowTransformation(object drawingContext, object formattedText, double x, double y)
        {
            // With a null context, nothing is drawn.
            if (drawingContext == null)
            {
                return;
            }

            // This stays null in left-to-right mode, which selects the plain draw at (x, y) below.
            MatrixTransform transform = null;
            if (FlowDirection.RightToLeft == LocalizationManager.CurrentUIFlowDirection)
            {
                // This matrix flips the horizontal axis and moves the origin to (x, y). A
                // text-space point (10, 5) lands at (x - 10, y + 5), so the text is anchored at
                // (x, y) and runs leftwards.
                transform = new MatrixTransform(-1, 0, 0, 1, x, y);
            }

            if (transform != null)
            {
                // The pop must follow the push, or the mirror would stay on the context for later
                // drawing.
                ViewDistributedMock(drawingContext, transform);
                InitDistributedMock(drawingContext, formattedText, new Point(0, 0));
                FindDistributedMock(drawingContext);
            } else
            {
                InitDistributedMock(drawingContext, formattedText, new Point(x, y));
            }
        }

        internal static FormattedText CreateFormattedText(object text, double fontSize, object fontFamily, object brush)
        {
            // The typeface always uses normal style, weight and stretch. The casts throw unless
            // text is a string, fontFamily a FontFamily and brush a Brush.
            return new FormattedText((string)text, System.Globalization.CultureInfo.CurrentUICulture, LocalizationManager.CurrentUIFlowDirection, new Typeface((System.Windows.Media.FontFamily)fontFamily, System.Windows.FontStyles.Normal, System.Windows.FontWeights.Normal, System.Windows.FontStretches.Normal), fontSize, (Brush)brush);
        }

        public ChartTextHelper()
        {
            Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
            QueryDistributedMock(this);
        }

        internal static void QueryDistributedMock(object instance)
        {
        }

        internal static FlowDirection CustomizeDistributedMock()
        {
            return Telvozo.MyFamilyTreeLocalization.LocalizationManager.CurrentUIFlowDirection;
        }

        internal static void ViewDistributedMock(object drawingContext, object transform)
        {
            ((DrawingContext)drawingContext).PushTransform((Transform)transform);
        }

        internal static void InitDistributedMock(object drawingContext, object formattedText, System.Windows.Point origin)
        {
            ((DrawingContext)drawingContext).DrawText((System.Windows.Media.FormattedText)formattedText, origin);
        }

        internal static void FindDistributedMock(object drawingContext)
        {
            ((DrawingContext)drawingContext).Pop();
        }
    }
}
