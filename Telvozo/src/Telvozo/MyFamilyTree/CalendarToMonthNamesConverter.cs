/*
 * Converts a bound calendar descriptor into a copy of its month-name list from DateFormatter, for
 * display.
 */
using System;
using System.Windows.Data;
using System.Globalization;

namespace Telvozo.MyFamilyTree
{
    public class CalendarToMonthNamesConverter : ConverterMarkupExtension<CalendarToMonthNamesConverter>
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null value leaves the target unchanged.
            if (value == null) return Binding.DoNothing;
            return DateFormatter.GetMonthNames((CalendarDescriptor)value).Clone();
        }
    }
}
