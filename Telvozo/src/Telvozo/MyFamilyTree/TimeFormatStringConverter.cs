/*
 * A binding converter that turns a TimeFormat value into its display format string; any other
 * value, including null, gets the string for TimeFormat.Default.
 */
using System;
using DateDisplay;

namespace Telvozo.MyFamilyTree
{
  public sealed class TimeFormatStringConverter : ConverterMarkupExtension<TimeFormatStringConverter>
  {
    public override object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      return value is TimeFormat tf ? DateFormatting2.GetTimeFormatString(tf) : DateFormatting2.GetTimeFormatString(TimeFormat.Default);
    }
  }
}
