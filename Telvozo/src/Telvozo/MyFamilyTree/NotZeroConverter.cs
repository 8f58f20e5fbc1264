/*
 * Maps a double to whether it is nonzero; zero and NaN both give false, since NaN compares false,
 * and a non-double value yields null.
 */
using System;
using System.Globalization;

namespace Telvozo.MyFamilyTree
{
    public class NotZeroConverter : ConverterMarkupExtension<NotZeroConverter>
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is double)
            {
                double number = (double)value;
                return Math.Abs(number) > 0;
            }

            return null;
        }
    }
}
