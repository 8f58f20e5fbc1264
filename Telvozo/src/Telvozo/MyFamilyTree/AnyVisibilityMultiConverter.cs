/*
 * Returns Collapsed when any bound value that is a Visibility equals Visible, and Visible
 * otherwise, including when no value is a Visibility; values of other types are ignored.
 */
using System;
using System.Linq;
using System.Windows;

namespace Telvozo.MyFamilyTree
{
    public class AnyVisibilityMultiConverter : ConverterMarkupExtension<AnyVisibilityMultiConverter>
    {
        public override object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return values.OfType<Visibility>().Any(value => value == Visibility.Visible ) ?
                        Visibility.Collapsed : Visibility.Visible;
        }
    }
}
