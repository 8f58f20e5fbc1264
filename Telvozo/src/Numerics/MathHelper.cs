/*
 * Provides stateless double helpers: clamping, floored modulo and range wrapping, splitting a
 * value into mixed-radix parts and summing them back, power-series polynomials, degree-based
 * trigonometry, and search and summation loops driven by delegates. Many members are thin layers
 * over System.Math, some stacked several deep; FloorToDouble, for example, goes through FloorValue
 * and Floor to reach Math.Floor. No state is kept beyond two constants, and the search loops stop
 * only when the caller's delegates say so.
 */
using System;
using System.Runtime.CompilerServices;

namespace Numerics
{
    internal abstract class MathHelper
    {
        /// <summary>
        /// Multiplier applied to degree arguments before the radian-based Math trig calls below.
        /// </summary>
        private const double DegreesToRadians = 0.017453292519943295;
        private const double RadiansToDegrees = 57.29577951308232;

        internal static T Clamp<T>(T value, T min, T max) where T : IComparable<T>
        {
            // The lower bound is tested first, so if min exceeds max, a value below min returns
            // min.
            if (value.CompareTo(min) < 0)
            {
                return min;
            }
            if (value.CompareTo(max) > 0)
            {
                return max;
            }
            return value;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static double FloorValue(double value)
        {
            return Floor(value);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static double CeilingValue(double value)
        {
            return Ceiling(value);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static double Abs(double value)
        {
            return Math.Abs(value);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static double PowerValue(double value, double exponent)
        {
            return Pow(value, exponent);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static double Min(double x, double y)
        {
            return MinOf(x, y);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static double Max(double x, double y)
        {
            return MaxOf(x, y);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static double SignOf(double value)
        {
            return Math.Sign(value);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static double SquareRoot(double value)
        {
            return Sqrt(value);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static double Round(double x)
        {
            // Rounds halves upward, not to even: 2.5 gives 3, and -2.5 gives -2.
            return Floor(x + 0.5);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static double Modulo(double value, double divisor)
        {
            // Floored modulo, so the result takes the divisor's sign: Modulo(-30, 360) = -30 - 360
            // * Floor(-0.083) = 330.
            return value - divisor * Floor(value / divisor);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static double ReverseModulo(double value, double divisor)
        {
            // For a positive divisor this lands in (0, divisor] rather than [0, divisor). With
            // 360, a value of 0 gives 360, and 400 gives 760 + 360 * Floor(-1.11) = 40.
            return divisor + value + divisor * Math.Floor(value / (-1d * divisor));
        }

        internal static double WrapToRange(double value, double lower, double upper)
        {
            // Equal bounds skip the wrap, which would divide by zero. Otherwise the value wraps
            // into [lower, upper): with -180 and 180, 190 becomes 190 - 360 * Floor(370 / 360) =
            // -170.
            if (lower != upper)
            {
                return value - (upper - lower) * Floor((value - lower) / (upper - lower));
            }
            return value;
        }

        /// <summary>
        /// Splits value into radices.Length + 1 parts: its whole-number part, then counts of each
        /// successively smaller unit. With radices {24, 60}, 1.5 gives {1, 12, 0}; with no radices
        /// the result is {Floor(value)}.
        /// </summary>
        internal static double[] SolveTriangularSystem(double value, int[] radices, bool roundFirst)
        {
            int length = radices.Length;
            int count = length + 1;
            double[] parts = new double[count];
            int[] factors = new int[count];
            // factors[j] is the product of radices from j onward, so {24, 60} gives {1440, 60, 1}.
            factors[length] = 1;
            for (int j = length - 1; j >= 0; j--)
            {
                factors[j] = radices[j] * factors[j + 1];
            }

            int i = 0;
            value *= factors[0];
            if (roundFirst)
            {
                // Value is now counted in smallest units, so 1.5 became 2160. Math.Round rounds
                // halves to even here, unlike the Round helper.
                value = Math.Round(value);
            }

            for (int k = 0; k < count; k++)
            {
                // Each part takes whole units of the current size and carries the remainder: 2160
                // yields 1, then 720 / 60 = 12, then 0.
                parts[i] = FloorToDouble(value / factors[k]);
                value -= parts[i] * factors[k];
                i++;
            }

            return parts;
        }

        /// <summary>
        /// Reverses SolveTriangularSystem with factors built from the front, 1, 24, 1440 for {24,
        /// 60}, so {1, 12, 0} sums to 1 + 12/24 + 0 = 1.5. parts must have at most radices.Length +
        /// 1 entries, or factors is indexed past its end.
        /// </summary>
        internal static double SumOfRatios(double[] parts, int[] radices)
        {
            double sum = 0d;
            int length = radices.Length;
            double[] factors = new double[length + 1];
            factors[0] = 1d;
            for (int f = 0; f < length; f++)
            {
                factors[f + 1] = radices[f] * factors[f];
            }

            for (int g = 0; g < parts.Length; g++)
            {
                sum += parts[g] / factors[g];
            }

            return sum;
        }

        /// <summary>
        /// These evaluators take coefficients in ascending powers, c0 being the constant term, and
        /// multiply out each power. Decic takes eleven coefficients for degree ten.
        /// </summary>
        internal static double Linear(double x, double c0, double c1)
        {
            return c0 + c1 * x;
        }

        internal static double Quadratic(double x, double c0, double c1, double c2)
        {
            return c0 + c1 * x + c2 * x * x;
        }

        internal static double Cubic(double x, double c0, double c1, double c2, double c3)
        {
            return c0 + c1 * x + c2 * x * x + c3 * x * x * x;
        }

        internal static double Quartic(double x, double c0, double c1, double c2, double c3, double c4)
        {
            return c0 + c1 * x + c2 * x * x + c3 * x * x * x + c4 * x * x * x * x;
        }

        internal static double Quintic(double x, double c0, double c1, double c2, double c3, double c4, double c5)
        {
            return c0 + c1 * x + c2 * x * x + c3 * x * x * x + c4 * x * x * x * x + c5 * x * x * x * x * x;
        }

        internal static double Sextic(double x, double c0, double c1, double c2, double c3, double c4, double c5, double c6)
        {
            return c0 + c1 * x + c2 * x * x + c3 * x * x * x + c4 * x * x * x * x + c5 * x * x * x * x * x + c6 * x * x * x * x * x * x;
        }

        internal static double Septic(double x, double c0, double c1, double c2, double c3, double c4, double c5, double c6, double c7)
        {
            return c0 + c1 * x + c2 * x * x + c3 * x * x * x + c4 * x * x * x * x + c5 * x * x * x * x * x + c6 * x * x * x * x * x * x + c7 * x * x * x * x * x * x * x;
        }

        internal static double Decic(double x, double c0, double c1, double c2, double c3, double c4, double c5, double c6, double c7, double c8, double c9, double c10)
        {
            return c0 + c1 * x + c2 * x * x + c3 * x * x * x + c4 * x * x * x * x + c5 * x * x * x * x * x + c6 * x * x * x * x * x * x + c7 * x * x * x * x * x * x * x + c8 * x * x * x * x * x * x * x * x + c9 * x * x * x * x * x * x * x * x * x + c10 * x * x * x * x * x * x * x * x * x * x;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static double SinDegrees(double degrees)
        {
            return Sin(degrees * DegreesToRadians);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static double CosDegrees(double degrees)
        {
            return Cos(degrees * DegreesToRadians);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static double TanDegrees(double degrees)
        {
            return Tan(degrees * DegreesToRadians);
        }

        /// <summary>
        /// Returns degrees in [0, 360), measured from the positive x axis toward positive y, or NaN
        /// at the origin.
        /// </summary>
        internal static double Atan2Degrees(double y, double x)
        {
            if (y == 0d && x == 0d)
            {
                return double.NaN;
            }

            // Handled apart to avoid dividing by zero: positive y gives 90, and negative y wraps
            // -90 to 270.
            if (x == 0d)
            {
                return ModuloValue(SignValue(y) * 90d, 360d);
            }

            double angle = Atan(y / x) * RadiansToDegrees;
            // x is nonzero here, so this branch is x > 0, where Atan already points the right way:
            // y = -1, x = 1 gives -45, wrapped to 315.
            if (x >= 0d)
            {
                return Modulo(angle, 360d);
            }

            // For x < 0, Atan points the opposite way, so 180 is added: y = 1, x = -1 gives -45 +
            // 180 = 135.
            return ModuloValue(angle + 180d, 360d);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static double AsinDegrees(double value)
        {
            return Math.Asin(value) * RadiansToDegrees;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static double AcosDegrees(double value)
        {
            return Acos(value) * RadiansToDegrees;
        }

        /// <summary>
        /// Bisection for the point where predicate turns from false to true, assuming it is false
        /// near lower and true near upper. Convergence is checked before each split, and the
        /// midpoint of the last bracket is returned. There is no iteration cap, so isConverged must
        /// eventually hold.
        /// </summary>
        internal static double Min(double lower, double upper, Func<double, bool> predicate, Func<double, double, bool> isConverged)
        {
            double low = lower;
            double high = upper;
            while (true)
            {
                double middle = (low + high) / 2d;
                if (isConverged(low, high))
                {
                    return middle;
                }
                if (predicate(middle))
                {
                    high = middle;
                }
                else
                {
                    low = middle;
                }
            }
        }

        /// <summary>
        /// Steps by one from start and returns the first value satisfying predicate.
        /// </summary>
        internal static double Min(double start, Func<double, bool> predicate)
        {
            double value = start;
            while (true)
            {
                if (predicate(value))
                {
                    return value;
                }
                value++;
            }
        }

        /// <summary>
        /// Finds x where function(x) reaches y modulo 360. A wrapped difference in [0, 180) counts
        /// as at or past y: a difference of 5 moves high down, while -5 wraps to 355 and moves low
        /// up. This assumes function rises through y once within the range, and the search stops at
        /// width 1e-05.
        /// </summary>
        internal static double Inverse(double lower, double upper, Func<double, double> function, double y)
        {
            return Min(lower, upper,
                x => Modulo(function(x) - y, 360d) < 180d,
                (low, high) => high - low < 1e-05);
        }

        /// <summary>
        /// Returns the last value from start upward for which predicate holds, or start - 1 if it
        /// fails at once.
        /// </summary>
        internal static double Max(double start, Func<double, bool> predicate)
        {
            double value = start;
            while (true)
            {
                if (!predicate(value))
                {
                    return value - 1d;
                }
                value++;
            }
        }

        /// <summary>
        /// Sums term(start), term(start + 1), and so on while condition holds; the sum is 0 if it
        /// fails at start.
        /// </summary>
        internal static double SumWhile(double start, Func<double, bool> condition, Func<double, double> term)
        {
            double index = start;
            double sum = 0d;
            while (condition(index))
            {
                sum += term(index);
                index++;
            }
            return sum;
        }

        /// <summary>
        /// A count of zero or less gives 0.
        /// </summary>
        internal static double SumRange(int count, Func<int, double> term)
        {
            double sum = 0d;
            for (int i = 0; i < count; i++)
            {
                sum += term(i);
            }
            return sum;
        }

        internal static bool IsInteger(double value)
        {
            // double.Epsilon is the smallest positive double, so only an exactly zero remainder
            // passes: -2.0 is an integer and 3.0000001 is not. Infinities give a NaN remainder,
            // which fails.
            return AbsoluteValue(value % 1d) < double.Epsilon;
        }

        internal static bool IsNaNValue(double value)
        {
            return IsNaN(value);
        }

        /// <summary>
        /// Floor and the members after it are one-line forwards, mostly to System.Math or double,
        /// with a few pointing back to helpers above, such as ModuloValue to Modulo.
        /// </summary>
        internal static double Floor(double value)
        {
            return Math.Floor(value);
        }

        internal static double Ceiling(double value)
        {
            return Math.Ceiling(value);
        }

        internal static double Pow(double value, double exponent)
        {
            return Math.Pow(value, exponent);
        }

        internal static double MinOf(double x, double y)
        {
            return Math.Min(x, y);
        }

        internal static double MaxOf(double x, double y)
        {
            return Math.Max(x, y);
        }

        internal static double Sqrt(double value)
        {
            return Math.Sqrt(value);
        }

        internal static double FloorToDouble(double value)
        {
            return FloorValue(value);
        }

        internal static double Sin(double radians)
        {
            return Math.Sin(radians);
        }

        internal static double Cos(double radians)
        {
            return Math.Cos(radians);
        }

        internal static double Tan(double radians)
        {
            return Math.Tan(radians);
        }

        internal static double SignValue(double value)
        {
            return SignOf(value);
        }

        internal static double ModuloValue(double value, double divisor)
        {
            return Modulo(value, divisor);
        }

        internal static double Atan(double value)
        {
            return Math.Atan(value);
        }

        internal static double Acos(double value)
        {
            return Math.Acos(value);
        }

        internal static double AbsoluteValue(double value)
        {
            return Abs(value);
        }

        internal static bool IsNaN(double value)
        {
            return double.IsNaN(value);
        }
    }
}
