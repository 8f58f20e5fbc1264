/*
 * Lazily yields integers from start up to end inclusive, either at a fixed step or with special
 * handling around zero.
 */
using System.Collections.Generic;

namespace Ranges
{
    internal static class SteppedRanges
    {
        /// <summary>
        /// Yields start, start+step and so on while not past end, and nothing when start exceeds
        /// end.
        /// </summary>
        internal static IEnumerable<int> StepRange(int start, int end, int step)
        {
            for (int value = start; value <= end; value += step)
            {
                yield return value;
            }
        }

        internal static IEnumerable<int> ReverseStepRange(int start, int end, int step)
        {
            for (int value = start; value <= end; value += step)
            {
                if (value == 0)
                {
                    yield return -1;
                    yield return 1;
                    continue;
                }

                yield return value;

                if (value == 1)
                {
                    value = 0;
                }
                else if (value == -1)
                {
                    // After -1 the next value is 1, and after 1 it is step; start -3, end 4, step
                    // 2 gives -3, -1, 1, 2, 4.
                    value = value - step + 2;
                }
            }
        }
    }
}
