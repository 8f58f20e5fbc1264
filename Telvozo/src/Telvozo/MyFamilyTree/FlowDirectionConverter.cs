/*
 * Picks a FlowDirection for the bound string, judged by its first line alone through
 * BidiAlgorithm.IsLeftToRightText.
 */
using System;
using System.Globalization;
using System.Windows;
using Bidi;

namespace Telvozo.MyFamilyTree
{
    public sealed class FlowDirectionConverter : ConverterMarkupExtension<FlowDirectionConverter>
    {
        public override Object Convert(Object value, Type targetType, Object parameter, CultureInfo culture)
        {
            String[] alphabetsStrings = (value as String)?.Split(new String[] { Environment.NewLine }, StringSplitOptions.None);
            // A non-string value or a blank first line falls back to the main window's direction,
            // or to left-to-right when there is no main window.
            if (alphabetsStrings == null || alphabetsStrings.Length == 0 || String.IsNullOrWhiteSpace(alphabetsStrings[0]))
            {
                return Application.Current.MainWindow?.FlowDirection ?? FlowDirection.LeftToRight;
            }

            return BidiAlgorithm.IsLeftToRightText(alphabetsStrings[0])
                ? FlowDirection.LeftToRight
                : FlowDirection.RightToLeft;
        }
    }
}
