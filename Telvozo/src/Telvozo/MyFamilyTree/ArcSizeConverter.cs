/*
 * Turns a double diameter into the arc radii as a Size of half the diameter each way, e.g. 100
 * gives 50 by 50. Non-positive or non-double input returns a default Point, not a Size.
 */
using System;
using System.Globalization;
using System.Windows;

namespace Telvozo.MyFamilyTree
{
    public class ArcSizeConverter : ConverterMarkupExtension<ArcSizeConverter>
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is double)
            {
                double size = (double)value;
                if (size > 0)
                    return new Size(size / 2, size / 2);
            }

            return default(Point);
        }
    }
}
