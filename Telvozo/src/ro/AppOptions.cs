using System;
using System.Threading.Tasks;

namespace ro
{
    /// <summary>
    /// The parallel settings shared by the loops over people, facts and package parts: at most one
    /// task per core, and work split into twice as many partitions as there are cores so the
    /// cores stay busy when some partitions take longer.
    /// </summary>
    internal static class AppOptions
    {
        internal static readonly ParallelOptions Options = new ParallelOptions { MaxDegreeOfParallelism = GetThreadCount() };

        internal static int GetThreadCount()
        {
            return Environment.ProcessorCount;
        }

        internal static int GetPartitionCount()
        {
            return GetThreadCount() * 2;
        }

        internal static int GetPartitionSize()
        {
            return GetPartitionCount();
        }
    }
}
