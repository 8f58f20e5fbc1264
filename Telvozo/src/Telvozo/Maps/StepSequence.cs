using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;
using Telvozo.MyFamilyTreeLocalization;

namespace Telvozo.Maps
{
    static class StepSequence
    {
        /// <summary>
        /// Yields start, start+step, … up to and including end. It yields nothing when start
        /// &gt; end. step must be positive or the loop never ends.
        /// </summary>
        internal static IEnumerable<int> Range(int start, int end, int step)
        {
            for (int position = start; position <= end; position += step)
            {
                yield return position;
            }
        }
        /// <summary>
        /// Stepped range with no year zero: the values run from -1 straight to 1.
        /// </summary>
        internal static IEnumerable<int> InverseTo(int start, int end, int step)
        {
            for (int position = start; position <= end; position += step)
            {
                // A step that lands exactly on zero yields -1 and 1 in its place.
                if (position == 0)
                {
                    yield return -1;
                    yield return 1;
                }
                else
                {
                    yield return position;
                    if (position == 1)
                    {
                        // Counting on from 0 makes the value after 1 equal to the step, as if 1
                        // sat at zero.
                        position = 0;
                    }
                    if (position == -1)
                    {
                        // The next increment then lands on 1, since -1 - s + 2 + s = 1.
                        position = position - step + 2;
                    }
                }
            }
        }
    }
}
