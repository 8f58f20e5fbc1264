using System;
using System.Globalization;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// Shows an enum value by its localized text (EnumExtensions.LocalizedValue); any other value
    /// is shown as it is.
    /// </summary>
    public class LocalizedValueConverter : ConverterMarkupExtension<LocalizedValueConverter>
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Enum enumValue = value as Enum;
            return enumValue == null ? value : enumValue.LocalizedValue();
        }
    }
}
