namespace Startup
{
    /// <summary>
    /// The obfuscator's runtime hooks that constructors, static constructors and some helpers call
    /// first (cwdq, Initialize, EnsureInitialized) and its reset calls. The obfuscator's runtime
    /// is not part of the tree and nothing a caller reads comes from it, so each does nothing.
    /// </summary>
    internal static class Bootstrapper
    {
        internal static void cwdq()
        {
        }

        internal static void Initialize()
        {
        }

        internal static void EnsureInitialized()
        {
        }

        internal static void Reset()
        {
        }

        internal static void ResetData()
        {
        }

        internal static void ResetState()
        {
        }

        internal static void ResetCounters()
        {
        }
    }
}
