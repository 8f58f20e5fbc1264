/*
 * Prepares strings for display and builds WPF FormattedText from them. NormalizeText passes the
 * text through TextTransformer, composes it to Unicode Normalization Form C, then reorders it with
 * the bidi algorithm using the UI flow direction as the base level. Both FormattedText builders
 * share one path that substitutes an empty string for null and takes pixels-per-dip from the main
 * window's DPI. They differ only in whether flow direction is fixed left-to-right or taken from
 * the current UI localization.
 */
using System.Globalization;
using System.Text;
using System.Windows;
using System.Windows.Media;
using Telvozo.MyFamilyTreeLocalization;
using TextTransforms;
using Bidi;

namespace Text2 {
    internal class TextFormatter {
        internal static string NormalizeText(object text)
        {
            bool rightToLeft = GetUIFlowDirection() == FlowDirection.RightToLeft;
            text = TextTransformer.Transform(text, true, false);
            text = NormalizeString((string)text, NormalizationForm.FormC);
            // A base level of 1 means right-to-left and 0 means left-to-right.
            return BidiAlgorithm.ReorderText(text, (byte)(rightToLeft ? 1 : 0), null);
        }
        internal static FormattedText CreateFormattedText(object text, object typeface, double size, object brush)
        {
            return BuildFormattedText(text ?? string.Empty, GetCurrentCulture(), FlowDirection.LeftToRight, typeface, size, brush);
        }
        internal static FormattedText CreateLocalizedFormattedText(object text, object typeface, double size, object brush)
        {
            return BuildFormattedText(text ?? string.Empty, GetCurrentCulture(), GetUIFlowDirection(), typeface, size, brush);
        }
        internal static double ScaleFontSize(double size)
        {
            // Multiplies by 92/72, so a size of 72 becomes 92 and 18 becomes 23.
            return size * 92 / 72;
        }
        private static FormattedText BuildFormattedText(object text, CultureInfo culture, FlowDirection flowDirection, object typeface, double size, object brush)
        {
            var dpi = VisualTreeHelper.GetDpi(Application.Current.MainWindow);
            return new FormattedText((string)(text ?? string.Empty), culture, flowDirection, (Typeface)typeface, size, (Brush)brush, dpi.PixelsPerDip);
        }
        internal static FlowDirection GetUIFlowDirection() => LocalizationManager.CurrentUIFlowDirection;
        internal static string NormalizeString(string text, NormalizationForm form) => text.Normalize(form);
        internal static CultureInfo GetCurrentCulture() => CultureInfo.CurrentCulture;
    }
}
