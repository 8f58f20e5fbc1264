using Startup;

namespace Markers
{
    /// <summary>
    /// Symbols that mark the birth and death of a person.
    /// </summary>
    internal class LifeMarkers
    {
        /// <summary>
        /// A Birth Symbol
        /// </summary>
        internal const string Birth = @"*";
        /// <summary>
        /// A Death Symbol
        /// </summary>
        internal const string Death = @"✝";

        public LifeMarkers()
        {
            // Every new instance repeats the static initialization, so it runs once per object
            // rather than once per type.
            Initialize();
        }

        internal static void Initialize()
        {
            Bootstrapper.cwdq();
        }
    }
}
