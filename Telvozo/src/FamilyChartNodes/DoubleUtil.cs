using System;

namespace FamilyChartNodes
{
    /// <summary>
    /// Compares doubles within a few units of rounding, relative to their size, as WPF's layout
    /// does: 1.0 and 1.0 + 1e-16 are close, 1.0 and 1.0001 are not.
    /// </summary>
    internal static class DoubleUtil
    {
        private const double DBL_EPSILON = 2.2204460492503131e-016;

        internal static bool AreClose(double value1, double value2)
        {
            if (value1 == value2) return true;
            double eps = (Math.Abs(value1) + Math.Abs(value2) + 10.0) * DBL_EPSILON;
            double delta = value1 - value2;
            return (-eps < delta) && (eps > delta);
        }
    }
}
