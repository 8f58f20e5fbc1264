/*
 * Gives the top-centre point where an arc starts inside a square of the bound size, e.g. 100 gives
 * (50, 0), matching angle zero in ArcEndPointConverter. Non-positive or non-double input yields
 * (0, 0).
 */
using System;
using System.Globalization;
using System.Windows;

namespace Telvozo.MyFamilyTree
{
    public class ArcStartPointConverter : ConverterMarkupExtension<ArcStartPointConverter>
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is double)
            {
                double size = (double)value;
                if (size > 0)
                    return new Point(size / 2, 0);
            }

            return default(Point);
        }
    }
}
