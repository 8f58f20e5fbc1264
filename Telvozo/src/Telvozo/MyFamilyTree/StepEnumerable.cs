using System.Collections.Generic;

namespace Telvozo.MyFamilyTree
{
    internal static class StepEnumerable
    {
        /// <summary>
        /// Counts upwards with a given step.
        /// </summary>
        /// <param name="start">Lower limit for the count (inclusive).</param>
        /// <param name="end">Upper limit for the count (inclusive).</param>
        /// <param name="step">Step value.</param>
        /// <returns>An enumerator that can be used as a series of numbers counting upwards.</returns>
        internal static IEnumerable<int> Range(int start, int end, int step)
        {
            // With step zero or less and start not above end, this never ends; on overflow past
            // int.MaxValue the sequence wraps around.
            for (int i = start; i <= end; i += step)
            {
                yield return i;
            }
        }

        /// <summary>
        /// Counts upwards with a given step, leaving out zero.
        /// </summary>
        /// <param name="start">Lower limit for the count (inclusive).</param>
        /// <param name="end">Upper limit for the count (inclusive).</param>
        /// <param name="step">Step value.</param>
        /// <returns>An enumerator that can be used as a series of numbers counting upwards without zero.</returns>
        internal static IEnumerable<int> InverseTo(int start, int end, int step)
        {
            for (int i = start; i <= end; i += step)
            {
                // Zero is never yielded: landing on it gives -1 then 1. E.g. start -3, end 3, step
                // 2 yields -3, -1, 1, 3.
                if (i == 0)
                {
                    yield return -1;
                    yield return 1;
                }
                else
                {
                    yield return i;

                    // Resetting to zero makes the next step land on step, as if zero had been a
                    // year; with step 1, after 1 comes 2.
                    if (i == 1)
                    {
                        i = 0;
                    }

                    // Jumps so the next value is 1 rather than 0 skipping ahead. With step 2 from
                    // -1: i becomes -1, then plus 2 gives 1. With step 3 from -1: i becomes -2,
                    // then 1.
                    if (i == -1)
                    {
                        i = i - step + 2;
                    }
                }
            }
        }
    }
}
