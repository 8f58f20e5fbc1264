/*
 * Returns increasing int ids from one static counter, starting at int.MinValue + 1 and wrapping
 * back there after int.MaxValue.
 */
namespace Counters {
    internal abstract class SequenceCounter {
        private static int counter = int.MinValue;
        internal static int NextId()
        {
            if (counter == int.MaxValue) {
                counter = int.MinValue;
            }
            return counter = counter + 1;
        }
    }
}
