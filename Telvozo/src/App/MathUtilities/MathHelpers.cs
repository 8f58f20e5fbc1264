/*
 * Static math helpers for clamping, half-up rounding, floor-based remainders, wrapping into a
 * range, degree-based trigonometry, polar-to-point conversion and three-way minimum and maximum,
 * mostly thin wrappers over System.Math. Degree methods convert to radians and then call the
 * radian wrappers. A shared object field is read through an emptiness check and a casting
 * accessor.
 */
using System.Runtime.CompilerServices;
using System.Windows;

#pragma warning disable CA1707

namespace App.MathUtilities
{
    internal abstract class MathHelpers
    {
        internal static object CachedInstance;

        /// <summary>
        /// Returns b when a is below b, otherwise c when a is above c, otherwise a; b is tested
        /// first, so when b exceeds c, a value under b yields b.
        /// </summary>
        internal static T0 Clamp<T0>(T0 a, T0 b, T0 c) where T0 : System.IComparable<T0>
        {
            if (a.CompareTo(b) < 0)
            {
                return b;
            }

            if (a.CompareTo(c) > 0)
            {
                return c;
            }

            return a;
        }

        internal static int RoundToInt(double a)
        {
            // Adding 0.5 before flooring rounds halves upward: 2.5 gives 3, and -2.5 gives -2.
            return (int)Floor(a + 0.5);
        }

        internal static double Modulo(double a, double b)
        {
            // Floor division gives the remainder the sign of b: Modulo(-1, 3) is -1 - 3*(-1) = 2.
            // A zero b yields NaN.
            return a - (b * System.Math.Floor(a / b));
        }

        internal static double CeilingModulo(double a, double b)
        {
            // For positive b the result falls in (0, b] rather than [0, b): a=7, b=3 gives 3+7-9 =
            // 1, but a=6, b=3 gives 3+6-6 = 3 where Modulo gives 0.
            return b + a + (b * Floor(a / (-1 * b)));
        }

        // Wraps a value into the interval between the two bounds.
        internal static double WrapToInterval(double a, double b, double c)
        {
            // Equal bounds would make the divisor zero, so a is returned unchanged.
            if (b == c)
            {
                return a;
            }

            // For b below c the result lies in [b, c): a=370, b=0, c=360 gives 370 - 360*1 = 10.
            return a - ((c - b) * Floor((a - b) / (c - b)));
        }

        internal static double SinDegrees(double a)
        {
            // The factor is pi/180, so 90 degrees becomes pi/2 radians.
            return SinRadians(a * 0.017453292519943295);
        }

        internal static double CosDegrees(double a)
        {
            return CosRadians(a * 0.017453292519943295);
        }

        internal static double Magnitude(double a, double b)
        {
            // Euclidean length, so (3, 4) gives 5.
            return SquareRoot(System.Math.Pow(a, 2) + Power(b, 2));
        }

        internal static Point PolarToPoint(double a, double b)
        {
            // a is the angle in degrees and b the radius: a=90, b=2 gives roughly (0, 2).
            return new Point(b * CosDegrees(a), b * SinOfDegrees(a));
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static int Min(int t1, int t2, int t3)
        {
            // Pairwise nesting gives the smallest of the three values.
            return MinInt(MinInt(t1, t2), t3);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static double Min(double t1, double t2, double t3)
        {
            return System.Math.Min(MathHelpers.MinDouble(t1, t2), t3);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static float Min(float t1, float t2, float t3)
        {
            return MinFloat(MinFloat(t1, t2), t3);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static int Max(int t1, int t2, int t3)
        {
            return MaxInt(MaxInt(t1, t2), t3);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static double Max(double t1, double t2, double t3)
        {
            return System.Math.Max(MathHelpers.MaxDouble(t1, t2), t3);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static float Max(float t1, float t2, float t3)
        {
            return MathHelpers.MaxFloat(MaxFloat(t1, t2), t3);
        }

        internal static double Floor(double a)
        {
            return System.Math.Floor(a);
        }

        internal static bool IsCacheEmpty()
        {
            return MathHelpers.CachedInstance == null;
        }

        internal static MathHelpers GetCachedInstance()
        {
            // The cast returns null when the field is empty and throws when the stored object is
            // not a MathHelpers.
            return (MathHelpers)MathHelpers.CachedInstance;
        }

        internal static double SinRadians(double a)
        {
            return System.Math.Sin(a);
        }

        internal static double CosRadians(double a)
        {
            return System.Math.Cos(a);
        }

        internal static double Power(double a, double b)
        {
            return System.Math.Pow(a, b);
        }

        internal static double SquareRoot(double a)
        {
            return System.Math.Sqrt(a);
        }

        internal static double SinOfDegrees(double a)
        {
            return SinDegrees(a);
        }

        internal static int MinInt(int a, int b)
        {
            return System.Math.Min(a, b);
        }

        internal static double MinDouble(double a, double b)
        {
            return System.Math.Min(a, b);
        }

        internal static float MinFloat(float a, float b)
        {
            return System.Math.Min(a, b);
        }

        internal static int MaxInt(int a, int b)
        {
            return System.Math.Max(a, b);
        }

        internal static double MaxDouble(double a, double b)
        {
            return System.Math.Max(a, b);
        }

        internal static float MaxFloat(float a, float b)
        {
            return System.Math.Max(a, b);
        }
    }
}
