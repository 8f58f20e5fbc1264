/*
 * Provides degree-based trigonometry, floor-based rounding and modulo, splitting a value into
 * mixed-radix digits and joining it back, polynomial evaluation in ascending powers, and numeric
 * searches and sums driven by caller-supplied predicates. Floor, rounding, trig and abs calls go
 * through the small wrappers at the end, which forward to System.Math. The search and summation
 * loops stop only when a predicate says so, so a predicate that never does so makes them run
 * forever. No state is kept between calls.
 */
using System;
using System.Runtime.CompilerServices;

namespace Telvozo.MyFamilyTree
{
    internal static class MathExtensions
    {
        // Round

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double Round(double x)
        {
            // Rounds half up by flooring after adding 0.5: 2.5 gives Floor(3.0) = 3 and -2.5 gives
            // Floor(-2.0) = -2, unlike the round wrapper's to-even rounding.
            return MathExtensions.Floor(x + .5);
        }

        // Modulo

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double Modulo(double a, double b)
        {
            // Floor-based modulo, so the result takes the sign of b: Modulo(-30, 360) = -30 - 360
            // * Floor(-0.083) = 330. With b of zero the arithmetic yields NaN.
            return a - b * MathExtensions.Floor(a / b);
        }


        // Modulo_Ruby

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double Modulo_Ruby(double a, double b)
        {
            // Gives a result in (0, b] for positive b: a = 7, b = 3 gives 3 + 7 + 3 * Floor(-2.33)
            // = 1, but a = 6 gives 3 + 6 - 6 = 3, so exact multiples map to b rather than 0.
            return b + a + b * MathExtensions.Floor(a / (-1 * b));
        }


        // extraModlo

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double ExtraModulo(double a, double b, double c)
        {
            // Equal bounds leave no interval to wrap into, so a is returned unchanged instead of
            // dividing by zero.
            if (b == c)
            {
                return a;
            }
            // Wraps a into [b, c) when b < c: a = 13, b = 1, c = 13 gives 13 - 12 * Floor(12 / 12)
            // = 1.
            return a - (c - b) * MathExtensions.Floor((a - b) / (c - b));
        }


        // Mixed-radix decomposition

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double[] Sqrts(double a, object cs, bool zerostart)
        {
            // cs must really be an int[]; the cast below throws otherwise.
            int n = ((Array)cs).Length;
            double[] rs = new double[n + 1];
            int[] m = new int[n + 1];
            // m[i] ends up as the product of cs[i..n-1], with m[n] = 1; for cs = {24, 60}, m =
            // {1440, 60, 1}.
            m[n] = 1;
            for (int i = n - 1; i >= 0; i--)
            {
                m[i] = ((int[])cs)[i] * m[i + 1];
            }

            // Converts a from whole units into a count of the smallest unit: 1.5 becomes 2160 with
            // the example radices.
            a *= m[0];

            if (zerostart)
            {
                // Math.Round snaps the count to a whole number so float error such as 719.9999
                // does not floor down a digit.
                a = MathExtensions.round(a);
            }

            for (int j = 0; j <= n; j++)
            {
                // Peels digits from the largest place down; for a = 2160, rs = {1, 12, 0}, so the
                // result has n + 1 entries and rs[0] is the whole-unit part.
                rs[j] = MathExtensions.Floor(a / m[j]);
                a -= rs[j] * m[j];
            }

            return rs;
        }


        // Mixed-radix composition

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double Equation(object a, object b)
        {
            // Reverses Sqrts: bae[i] is the product of b[0..i-1], and each a[i] is divided by it.
            // For a = {1, 12, 0}, b = {24, 60}: bae = {1, 24, 1440}, sum = 1 + 0.5 + 0 = 1.5. a
            // must be a double[] no longer than n + 1.
            double sum = 0;

            int n = ((Array)b).Length;

            double[] bae = new double[n + 1];

            bae[0] = 1;

            for (int i = 0; i < n; i++)
            {
                bae[i + 1] = ((int[])b)[i] * bae[i];
            }

            for (int i = 0; i < ((Array)a).Length; i++)
            {
                sum += ((double[])a)[i] / bae[i];
            }

            return sum;
        }


        // Polynomial

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double Polynomial(double x, double p, double q)
        {
            // Coefficients are in ascending powers of x, with p as the constant term; every
            // overload follows this order.
            return p + q * x;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double Polynomial(double x, double p, double q, double r)
        {
            return p + q * x + r * x * x;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double Polynomial(double x, double p, double q, double r, double s)
        {
            return p + q * x + r * x * x + s * x * x * x;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double Polynomial(double x, double p, double q, double r, double s, double t)
        {
            return p + q * x + r * x * x + s * x * x * x + t * x * x * x * x;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double Polynomial(double x, double p, double q, double r, double s, double t, double u)
        {
            return p + q * x + r * x * x + s * x * x * x + t * x * x * x * x + u * x * x * x * x * x;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double Polynomial(double x, double p, double q, double r, double s, double t, double u, double v)
        {
            return p + q * x + r * x * x + s * x * x * x + t * x * x * x * x + u * x * x * x * x * x + v * x * x * x * x * x * x;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double Polynomial(double x, double p, double q, double r, double s, double t, double u, double v, double w)
        {
            return p + q * x + r * x * x + s * x * x * x + t * x * x * x * x + u * x * x * x * x * x + v * x * x * x * x * x * x + w * x * x * x * x * x * x * x;
        }


        /// <summary>
        /// The coefficients a, b and c follow w and multiply x^8, x^9 and x^10.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double Polynomial(double x, double p, double q, double r, double s, double t, double u, double v, double w, double a, double b, double c)
        {
            return p + q * x + r * x * x + s * x * x * x + t * x * x * x * x + u * x * x * x * x * x + v * x * x * x * x * x * x + w * x * x * x * x * x * x * x + a * x * x * x * x * x * x * x * x + b * x * x * x * x * x * x * x * x * x + c * x * x * x * x * x * x * x * x * x * x;
        }


        // Trigonometric function

        // Angle notation is in degrees.

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double Sin(double angle)
        {
            // Converts degrees to radians before calling the radian-based wrapper.
            return MathExtensions.sin(angle * Math.PI / 180);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double Cos(double angle)
        {
            return MathExtensions.cos(angle * Math.PI / 180);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double Tan(double angle)
        {
            return MathExtensions.tan(angle * Math.PI / 180);
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double Atan2(double y, double x)
        {
            // Returns the direction of (x, y) in degrees within [0, 360).
            double angle;
            // For x > 0, atan already gives the right angle in (-90, 90); y = -1, x = 1 gives -45,
            // later wrapped to 315.
            if (y != 0d && x > 0d)  // 第１＆第４象限
            {
                angle = MathExtensions.atan(y / x) * 180 / Math.PI;
            }
            else if (x == 0d)   // 山の形
            {
                if (0d < y)
                {
                    angle = 90;
                }
                else if (y < 0d)
                {
                    angle = 270;    
                }
                else
                {
                    // At the origin there is no direction, so NaN is returned.
                    return double.NaN;
                }
            }
            else   // 谷の形
            {
                // Reached for x < 0, or for y = 0 with x > 0 (atan(0) = 0). For x < 0, atan points
                // the opposite way, so 180 is added: y = 1, x = -1 gives -45 + 180 = 135.
                angle = MathExtensions.atan(y / x) * 180 / Math.PI;
                if (x < 0d)
                {
                    angle += 180;
                }
            }
            // Folds negative angles from the first branch into [0, 360).
            return Modulo(angle, 360); 
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double Arcsin(double val)
        {
            // Result lies in [-90, 90] degrees; inputs outside [-1, 1] give NaN.
            return MathExtensions.arcsin(val) * 180 / Math.PI;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double Arccos(double val)
        {
            return MathExtensions.arccos(val) * 180 / Math.PI;
        }



        // Optimization

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double Min(double μ, double ν, Func<double, bool> ψ, Func<double, double, bool> ϕ)
        {
            // Bisection: ψ true at the midpoint moves the upper bound down, otherwise the lower
            // bound moves up. The stop test ϕ sees the bounds before each halving, and their
            // midpoint is returned.
            double l = μ, u = ν;

            while (true)
            {
                double m = (l + u) * 0.5;

                if (ϕ.Invoke(l, u))
                {
                    return m;
                }

                if (ψ.Invoke(m))
                {
                    u = m;
                }
                else
                {
                    l = m;
                }
            }
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double Min(double y0, Func<double, bool> ψ)
        {
            // Steps upward by 1 from y0 and returns the first x where ψ holds.
            double x = y0;
            while (true)
            {
                if (ψ.Invoke(x))
                {
                    return x;
                }
                x++;
            }
        }


        /// <summary>
        /// to create the minimum number which y having the angle degree.
        /// </summary>
        /// <param name="μ">lowest bound</param>
        /// <param name="ν">highest bound</param>
        /// <param name="function">the function</param>
        /// <param name="y">the angle degree</param>
        /// <returns>x</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double MinimumX_Of(double μ, double ν, Func<double, double> function, double y)
        {
            // The predicate is true when function(x) lies 0 to 180 degrees past y, so bisection
            // homes in on where function(x) - y crosses a multiple of 360, stopping once the
            // interval is narrower than 0.00001.
            return MathExtensions.Min(μ, ν, (x) => (MathExtensions.Modulo(function.Invoke(x) - y, 360) < 180), (l, u) => ((u - l) < 0.00001));
        }


        // Σ
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double Max(double y0, Func<double, bool> ψ)
        {
            // Counts upward while ψ holds and returns the last passing x; if ψ(y0) is already
            // false, the result is y0 - 1.
            double x = y0;
            while (true)
            {
                if (!ψ.Invoke(x))
                {
                    return x - 1;
                }
                x++;
            }
        }


        /// <summary>
        /// Summation.
        /// Σ(a≦i≦b)f(i)
        /// </summary>
        /// <param name="a">initial value</param>
        /// <param name="ψ">허용 범위(허용 범위에 들어 있으면 true를 반환한다.)</param>
        /// <param name="ε">the summand</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double Summation(double a, Func<double, bool> ψ, Func<double,double> ε)
        {
            // Adds ε(i) for i = a, a + 1, … while ψ(i) holds; with a = 1, ψ = i <= 3 and ε = i * i
            // the result is 1 + 4 + 9 = 14. If ψ(a) is false, the result is 0.
            double i = a;
            double sum = 0;
            while (true)
            {
                if (!ψ.Invoke(i))
                {
                    break;
                }
                sum += ε.Invoke(i);
                i = i + 1;
            }
            return sum;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double Summation(int limit, Func<int, double> ε)
        {
            // Sums ε(0) through ε(limit - 1); a limit of zero or less yields 0.
            double outcome = 0;
            for (int i = 0; i < limit; i++)
            {
                outcome += ε.Invoke(i);
            }
            return outcome;
        }


        /// <summary>
        /// is this number is integer number?
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsInteger(double x)
        {
            // double.Epsilon is the smallest positive double, so only an exactly zero remainder
            // passes; 3.0000000001 and NaN or infinite inputs give false.
            return MathExtensions.abs(x % 1) < double.Epsilon;
        }


        // Math functions

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double Floor(double a)
        {
            return Math.Floor(a);
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double round(double a)
        {
            // Math.Round defaults to rounding midpoints to even, so 2.5 gives 2, unlike Round
            // above.
            return Math.Round(a);
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double sin(double a)
        {
            return Math.Sin(a);
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double cos(double a)
        {
            return Math.Cos(a);
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double tan(double a)
        {
            return Math.Tan(a);
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int sign(double a)
        {
            return Math.Sign(a);
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double atan(double a)
        {
            return Math.Atan(a);
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double arcsin(double a)
        {
            return Math.Asin(a);
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double arccos(double a)
        {
            return Math.Acos(a);
        }


        // Abs

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double abs(double a)
        {
            return Math.Abs(a);
        }
    }
}
