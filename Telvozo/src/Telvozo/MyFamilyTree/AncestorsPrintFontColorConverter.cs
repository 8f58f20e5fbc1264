using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// Converter to supply the text colour of ancestor items, using black while printing.
    /// </summary>
	public class AncestorsPrintFontColorConverter : ConverterMarkupExtension<AncestorsPrintFontColorConverter>
    { 
        /// <summary>
        /// Returns the correct colour, depending on whether the application is printing or not.
        /// </summary>
        /// <param name="value">The item whose colour is being bound.</param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns>Returns <see cref="Brushes.Black"/> while printing, otherwise the control text brush.</returns>
        #region IValueConverter Members
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Looked up before the print check; TryFindResource gives null when the key is
            // missing, so the converter may return null outside printing.
            SolidColorBrush b;
            b = (SolidColorBrush)Application.Current.TryFindResource((SystemColors.ControlTextBrushKey));
            // Both the normal and the profile printing actions force black text so the chart
            // prints legibly whatever the screen theme is.
            if (ApplicationViewManager.Instance.CurrentAction == ApplicationViewManager.ApplicationAction.Printing ||
                ApplicationViewManager.Instance.CurrentAction == ApplicationViewManager.ApplicationAction.PrintingProfile)
                return Brushes.Black;
            return b;
        }
        #endregion IValueConverter Members
    }
}
