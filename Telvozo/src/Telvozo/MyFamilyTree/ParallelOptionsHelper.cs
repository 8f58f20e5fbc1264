using System;
using System.Threading.Tasks;

namespace Telvozo.MyFamilyTree
{
    class ParallelOptionsHelper
    {
        internal static int NumberOfCores
        {
            get;
            private set;
        }

        internal static ParallelOptions Options
        {
            get;
            private set;
        }

        internal static int DoubledDegreeOfParallelism
        {
            get;
            private set;
        }

        /// <summary>
        /// Stores the number of CPU cores and twice that number, and creates parallel options limited to the number of cores.
        /// </summary>
        internal static void Initialize()
        {
            // Initialize must run before any other member is used. Until then the counts are zero
            // and Options is null.
            NumberOfCores = GetProcessorCount();
            // Double the core count, for example 8 on a 4-core machine.
            DoubledDegreeOfParallelism = NumberOfCores * 2; // Twice the number of cores
            Options = new ParallelOptions();
            // Parallel loops using these options run at most one task per core, for example 4 on a
            // 4-core machine.
            Options.MaxDegreeOfParallelism = GetProcessorCount();
        }

        /// <summary>
        /// Returns the number of cores on the user's computer
        /// </summary>
        internal static int GetProcessorCount()
        {
            return Environment.ProcessorCount;
        }
    }
}
