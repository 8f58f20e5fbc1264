/*
 * Formats a slider's numeric year as text in the current UI culture, writing negative years as
 * positive numbers followed by the localized BCE marker.
 */
using System;
using System.Globalization;
using Telvozo.MyFamilyTreeLocalization;
using Telvozo.MyFamilyTreeLocalization.Properties;

namespace Telvozo.MyFamilyTree
{
    public class TimeSliderYearConverter : ConverterMarkupExtension<TimeSliderYearConverter>
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null value counts as year 0.
            double year = value == null ? 0: (double) value;
            if (year < 0)
            {
                // For example, -500.4 is negated and rounded by {0:0} to 500.
                return string.Format(LocalizationManager.CurrentUICulture, "{0:0} {1}", -year, Resources.BCE);
            }
            else
            {
                return year.ToString(LocalizationManager.CurrentUICulture);
            }
        }
    }
}
