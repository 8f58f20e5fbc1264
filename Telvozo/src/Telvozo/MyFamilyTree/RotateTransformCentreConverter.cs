/*
 * Halves a bound double to give a rotation centre coordinate, e.g. 80 gives 40; the value must be
 * a boxed double for the cast.
 */
using System;
using System.Globalization;

namespace Telvozo.MyFamilyTree
{
    public class RotateTransformCentreConverter : ConverterMarkupExtension<RotateTransformCentreConverter>
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (double)value / 2;
        }
    }
}
