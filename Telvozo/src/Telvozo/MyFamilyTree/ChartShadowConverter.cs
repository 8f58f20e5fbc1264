/*
 * Ignores the bound value and returns the application resource keyed ChartShadow when it exists
 * and is an Effect; otherwise, or with no running Application, returns null.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Media.Effects;

namespace Telvozo.MyFamilyTree
{
    public sealed class ChartShadowConverter : ConverterMarkupExtension<ChartShadowConverter>
    {
        public override Object Convert(Object value, Type targetType, Object parameter, CultureInfo culture)
        {
            if (Application.Current?.TryFindResource("ChartShadow") is Effect result)
            {
                return result;
            }

            return null;
        }
    }
}
