/*
 * Provides the arithmetic for calendar and astronomical calculations: floor-based remainders,
 * conversion between fractions and mixed-radix digits, power series with the constant coefficient
 * first, degree-based trigonometry, and search or summation loops driven by caller predicates.
 * Every method is static and stateless, so calls can come in any order. Atan2 normalises its
 * result through CalculateSupportedList, which forwards to Modulo. ToMixedRadix rounds through
 * WriteSupportedList, so changing these wrappers also changes their callers.
 */
using System;
using System.Runtime.CompilerServices;



namespace MyFamilyTree.Workers
{
    /// <summary>
    /// Static numeric helpers; angles in Sin, Cos, Tan, Atan2, Arcsin and Arccos are in degrees, while the
    /// *SupportedList wrappers pass radians straight to Math.
    /// </summary>
    internal static class CalendarMath
    {
        /// <summary>
        /// Rounds halves upward: 2.5 gives 3 and -2.5 gives -2, while WriteSupportedList's
        /// Math.Round gives 2 for 2.5.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double Round(double x) { return System.Math.Floor(x + 0.5); }



        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double Modulo(double ident, double connection)
        {
            // The result takes the divisor's sign, not the dividend's as C#'s % does: Modulo(-30,
            // 360) = -30 - 360 * floor(-0.083) = 330. A zero divisor makes the product NaN, so the
            // result is NaN.
            return ident - connection * System.Math.Floor(ident / connection);
        }

        /// <summary>
        /// For positive cfg the result lies in (0, cfg], giving cfg where Modulo gives 0. With cfg
        /// 3, reference 7 gives 10 + 3 * floor(-2.33) = 1, and reference 6 gives 9 + 3 * (-2) = 3.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double Modulo_Ruby(double reference, double cfg) { return cfg + reference + cfg * System.Math.Floor(reference / (-1.0 * cfg)); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double ExtraModulo(double config, double second, double third)
        {
            if(second == third) { return config; }
            // Shifts config into [second, third) by whole widths. For example, -190 with bounds
            // -180 and 180 gives -190 - 360 * floor(-10/360) = 170.
            return config - (third - second) * System.Math.Floor((config - second) / (third - second));
        }


        /// <summary>
        /// Splits setup into a leading whole part plus one digit per radix; counter must be an
        /// int[], and the result has counter.Length + 1 entries. With setup 1.5 and counter {24,
        /// 60}, mul becomes {1440, 60, 1}, setup becomes 2160, and the loop yields {1, 12, 0}.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double[] ToMixedRadix(double setup, object counter, bool ispool)
        {
            int k = ((Array)counter).Length;
            double[] results = new double[k + 1];
            var mul = new int[k + 1];
            mul[k] = 1;
            for (int i = k - 1; i >= 0; i--)
            {
                mul[i] = ((int[])counter)[i] * mul[i + 1];
            }

            // Scaling to the smallest unit lets ispool round to a whole smallest unit before
            // digits are taken. Without ispool, the final floor drops any fraction below that
            // unit.
            setup *= mul[0];
            if (ispool)
            {
                setup = WriteSupportedList(setup);
            }

            for (int j = 0; j <= k; j++)
            {
                // Each digit is the floor of what remains, so for negative input only the leading
                // entry is negative: -0.5 with {24, 60} gives {-1, 12, 0}.
                results[j] = Math.Floor(setup / mul[j]);
                setup -= results[j] * mul[j];
            }
            return results;
        }


        /// <summary>
        /// The inverse of ToMixedRadix: {1, 12, 0} with {24, 60} gives 1 + 12/24 + 0/1440 =
        /// 1.5. var1 may hold up to attr.Length + 1 entries; more would index past S.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double FromMixedRadix(object var1, object attr)
        {// sum(var1[i]/S[i]), S[i] = product(attr[j], j=0..i-1);
            int n = ((Array)attr).Length;
            double[] S = new double[n + 1]; S[0] = 1;
            for(int i = 0; i < n; i++)
            {
                S[i + 1] = ((int[])attr)[i] * S[i];
            }
            int m = ((Array)var1).Length;
            double sum = 0.0; int j;
            // Only var1's own length is summed, so a shorter array treats the missing lower digits
            // as zero.
            for(j = 0; j < m;j++)
            {
                sum += ((double[])var1)[j] / S[j];
            }
            return sum;
        }

        /// <summary>
        /// Each Polynomial overload evaluates its first argument in the power series whose
        /// coefficients follow, in ascending powers.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double Polynomial(double instance, double map, double role)
            => map + role * instance;

        /// <summary>
        /// Example: Polynomial(2, 1, 3, 4) = 1 + 3*2 + 4*2*2 = 23.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double Polynomial(double reference, double pred, double tag, double cust2)
            => pred + tag * reference + cust2 * reference * reference;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double Polynomial(double v, double cont, double temp, double last2, double key3)
            => cont + temp * v + last2 * v * v + key3 * v * v * v;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double Polynomial(double init, double cont, double state, double info2, double res3, double first4) => cont + state * init + info2 * init * init + res3 * init * init * init + first4 * init * init * init * init;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double Polynomial(double init, double counter, double dic, double def2, double pol3, double x4, double ident5) => counter + dic * init + def2 * init * init + pol3 * init * init * init + x4 * init * init * init * init + ident5 * init * init * init * init * init;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double Polynomial(double value, double token, double filter, double connection2, double pred3, double task4, double attr5, double first6) => token + filter * value + connection2 * value * value + pred3 * value * value * value + task4 * value * value * value * value + attr5 * value * value * value * value * value + first6 * value * value * value * value * value * value; [MethodImpl(MethodImplOptions.NoInlining)]

        internal static double Polynomial(double i, double map, double dir, double value2, double caller3, double res4, double pred5, double asset6, double counter7)
            => map + dir * i + value2 * i * i + caller3 * i * i * i + res4 * i * i * i * i + pred5 * i * i * i * i * i + asset6 * i * i * i * i * i * i + counter7 * i * i * i * i * i * i * i;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double Polynomial(double def, double reg, double pool, double token2, double result3, double asset4, double t5, double info6, double caller7, double spec8, double key9, double caller10)
            => reg + pool * def + token2 * def * def + result3 * def * def * def + asset4 * def * def * def * def + t5 * def * def * def * def * def + info6 * def * def * def * def * def * def + caller7 * def * def * def * def * def * def * def + spec8 * def * def * def * def * def * def * def * def + key9 * def * def * def * def * def * def * def * def * def + caller10 * def * def * def * def * def * def * def * def * def * def;

        /// <summary>
        /// Sin, Cos and Tan convert degrees to radians before calling Math. Tan(90) gives a huge
        /// finite value, not infinity, because no double equals π/2 exactly.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double Sin(double last)
            => Math.Sin(last * Math.PI / 180.0);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double Cos(double value)
            => Math.Cos(value * Math.PI / 180.0);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double Tan(double ident)
            => Math.Tan(ident * Math.PI / 180.0);


        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double Atan2(double def, double reg)
        {
            // def plays the y role and reg the x role. The result is a degree angle in [0, 360).
            if (reg == 0 && def == 0) { return double.NaN; }
            if (reg == 0)
            { // def is not 0
                // On the vertical axis the sign of def picks 90 or -90, and the modulo turns -90
                // into 270.
                return CalculateSupportedList(Math.Sign(def) * 90, 360.0);
            }
            double arcTg = Math.Atan(def / reg) * 180.0 / Math.PI; // is (-90, 90)
            if (reg >= 0) // в 1 и 4 четвертях
            {
                // Here reg is nonzero, so only positive reg reaches this branch: def -1, reg 1
                // gives -45, normalised to 315.
                return CalculateSupportedList(arcTg, 360.0);
            }
            else
            {
                // Negative reg points into the opposite half-plane, so 180 is added: def 1, reg -1
                // gives -45 + 180 = 135.
                return CalculateSupportedList(arcTg + 180.0, 360.0);
            }
        }

        /// <summary>
        /// Results lie in [-90, 90] for Arcsin and [0, 180] for Arccos. Inputs outside [-1, 1] give
        /// NaN.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double Arcsin(double task)
            => Math.Asin(task) * 180.0 / Math.PI;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double Arccos(double asset)
            => Math.Acos(asset) * 180.0 / Math.PI;


        /// <summary>
        /// Bisection: ψ must be false below the sought boundary and true above it, because a true
        /// midpoint becomes the new upper end β. The loop has no iteration limit, so ϕ must
        /// eventually accept the bracket.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double Min(double μ, double ν, Func<double, bool> ψ, Func<double, double, bool> ϕ)
        {
            double ɑ = μ, β = ν;
            for (; ; )
            {
                double m = (ɑ + β) / 2.0;
                if (ϕ(ɑ, β)) { return m; }
                if (ψ(m))
                {
                    β = m;
                }
                else
                {
                    ɑ = m;
                }
            }

        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double Min(double d, Func<double, bool> ψ)
        {
            // Tries d, d + 1, d + 2, and so on, so a fractional d yields values with the same
            // fraction. It returns only once ψ holds.
            for (double k = d; ; k++)
            {
                if (ψ(k)) { return k; }
            }
        }

        /// <summary>
        /// Bisects [info, ord] to within 0.00001 for where the angle tag(x) reaches attr2. With
        /// attr2 90, tag 100 gives Modulo(10, 360) = 10 &lt; 180 (true), and tag 80 gives 350
        /// (false).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double MinimumX_Of(double info, double ord, Func<double, double> tag, double attr2)
            => Min(info, ord, (key) => Modulo(tag(key) - attr2, 360.0) < 180, (a, b) => b - a < 0.00001);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double Max(double d, Func<double, bool> ψ)
        {
            // Returns the value just before the first failure of ψ, so a false ψ(d) gives d - 1.
            for (double k = d; ; k++)
            {
                if (!ψ(k)) { return k - 1; }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double Summation(double config, Func<double, bool> ivk, Func<double, double> dic)
        {
            double ans = 0;
            // Stops at the first k where ivk is false, so an immediately false ivk gives 0.
            for (double k = config; ; k++)
            {
                if (ivk(k) == false) { break; }
                ans += dic(k);
            }
            return ans;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double Summation(int offsetparam, Func<int, double> pol)
        {
            double ans = 0;
            // Adds pol(0) through pol(offsetparam - 1); a zero or negative count gives 0.
            for (int i = 0; i < offsetparam; i++)
            {
                ans += pol(i);
            }
            return ans;
        }



        /// <summary>
        /// double.Epsilon is the smallest positive double, so only an exact zero remainder passes.
        /// NaN or infinity give a NaN remainder and therefore false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsInteger(double info)
            => Math.Abs(info % 1) < double.Epsilon;


        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double LoginSupportedList(double a)
            => Math.Floor(a);


        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool RemoveSupportedList() { return true; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool VerifySupportedList() { return false; }

        /// <summary>
        /// Math.Round rounds midpoints to even, so 2.5 gives 2 and 3.5 gives 4. ToMixedRadix uses
        /// this when ispool is set.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double WriteSupportedList(double a)
            => Math.Round(a);

        /// <summary>
        /// This and the following trigonometric wrappers take or return radians, unlike Sin, Cos,
        /// Tan, Arcsin and Arccos above.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double CheckSupportedList(double a)
            => Math.Sin(a);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double RateSupportedList(double a)
            => Math.Cos(a);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double InstantiateSupportedList(double a)
            => Math.Tan(a);

        /// <summary>
        /// Math.Sign throws ArithmeticException for NaN; otherwise it returns -1, 0 or 1.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ForgotSupportedList(double a)
            => Math.Sign(a);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double CalculateSupportedList(double ident, double connection)
            => Modulo(ident, connection);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double InvokeSupportedList(double a)
            => Math.Atan(a);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double CountSupportedList(double a)
            => Math.Asin(a);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double RegisterSupportedList(double a)
            => Math.Acos(a);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double RevertSupportedList(double a)
            => Math.Abs(a);
    }
}
