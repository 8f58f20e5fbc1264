/*
 * Finds the point on a circle's rim where an arc ends, from multi-binding values for size, value,
 * minimum and maximum, plus an optional fifth factor. The value's share of the range becomes an
 * angle measured clockwise from the top. The point is offset from the square's centre by that
 * angle's sine and cosine times the radius. Non-double or infinite inputs become NaN and make the
 * converter return Binding.DoNothing.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using App.MathUtilities;

namespace Telvozo.MyFamilyTree
{
    public class ArcEndPointConverter : ConverterMarkupExtension<ArcEndPointConverter>
    {
        /// <summary>
        /// Passing this string as ConverterParameter halves the fraction, which gives the arc's
        /// midpoint instead of its end.
        /// </summary>
        public const string ParameterMidPoint = "MidPoint";

        public override object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values == null)
                return Binding.DoNothing;

            // Indexes 0 to 3 are read without a length check, so at least four values must be
            // bound.
            double size = ToDouble(values[0]);
            double value = ToDouble(values[1]);
            double minimum = ToDouble(values[2]);
            double maximum = ToDouble(values[3]);

            if (double.IsNaN(size) || double.IsNaN(value) || double.IsNaN(minimum) || double.IsNaN(maximum))
                return Binding.DoNothing;

            // A positive fifth factor replaces the value, e.g. minimum 0, maximum 10 and factor
            // 0.5 give value 5 and fraction 0.5.
            if (values.Length == 5)
            {
                double factor = ToDouble(values[4]);
                if (!double.IsNaN(factor) && factor > 0)
                    value = (maximum - minimum) * factor;
            }

            // An empty or inverted range counts as a full circle; the fraction is not clamped, so
            // values outside the range wrap past it.
            double fraction = maximum <= minimum ? 1 : (value - minimum) / (maximum - minimum);

            if (Equals(parameter, ParameterMidPoint))
                fraction /= 2;

            // With size 100 and fraction 0.25 the angle is 90, offsetX is 50 and offsetY is 0,
            // giving (100, 50). Y is subtracted because screen Y grows downward, so fraction 0
            // gives the top, (50, 0).
            double angle = 360 * fraction;
            Point centre = new Point(size / 2, size / 2);
            double radius = size / 2;
            double offsetY = MathHelpers.CosDegrees(angle) * radius;
            double offsetX = MathHelpers.SinDegrees(angle) * radius;
            return new Point(centre.X + offsetX, centre.Y - offsetY);
        }

        /// <summary>
        /// Only a boxed double unboxes here; ints and other types, like infinities, become NaN.
        /// </summary>
        private static double ToDouble(object value)
        {
            double? number = value as double?;
            double result = number.HasValue ? number.GetValueOrDefault() : double.NaN;
            if (double.IsInfinity(result))
                return double.NaN;
            return result;
        }
    }
}
