/*
 * Checks whether an integer falls in a fixed set of accepted byte values; creating an instance
 * also runs the bootstrapper's initialization.
 */
namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// Provides helper methods for validation of byte.
    /// </summary>
    partial class ByteValidator
    {
        public ByteValidator()
        {
            Startup.Bootstrapper.Initialize();
        }

        /// <summary>
        /// True for 0x00–0x7F, five higher ranges and 0xFE alone; negative values and anything
        /// above 0xFE are rejected.
        /// </summary>
        internal static bool IsAllowedByte(int a)
        {
            return (a >= 0x00 && a <= 0x7F)
                || (a >= 0xA1 && a <= 0xAE)
                || (a >= 0xB0 && a <= 0xBA)
                || (a >= 0xBC && a <= 0xC6)
                || (a >= 0xCD && a <= 0xCF)
                || (a >= 0xE0 && a <= 0xFC)
                || a == 0xFE;
        }
    }
}
