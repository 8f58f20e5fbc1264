using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// Converter to supply the background colour of ancestor items, transparent while printing.
    /// </summary>
    public class AncestorsPrintBackgroundColorConverter : ConverterMarkupExtension<AncestorsPrintBackgroundColorConverter>
     { 
        /// <summary>
        /// Returns the correct colour, depending on whether the application is printing or not.
        /// </summary>
        /// <param name="value">The item whose colour is being bound.</param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns>Returns <see cref="Brushes.Transparent"/> while printing, otherwise the control brush.</returns>
        #region IValueConverter Members
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Screen display uses the system control brush; either printing action gives a
            // transparent background so no fill colour is printed.
            if ((ApplicationViewManager.Instance.CurrentAction != ApplicationViewManager.ApplicationAction.Printing) &&
                ApplicationViewManager.Instance.CurrentAction != ApplicationViewManager.ApplicationAction.PrintingProfile)
            {
                // Returns null if the resource cannot be found, leaving the target without a
                // background.
                return Application.Current.TryFindResource((SystemColors.ControlBrushKey));
            }
            else
            {               
                return Brushes.Transparent;
            }
        }
        #endregion IValueConverter Members
    }
}
