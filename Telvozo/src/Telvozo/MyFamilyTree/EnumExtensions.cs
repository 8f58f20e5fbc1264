using System;
using Telvozo.MyFamilyTreeLocalization;

namespace Telvozo.MyFamilyTree
{
    internal static class EnumExtensions
    {
        /// <summary>
        /// Returns the localized text of this enum if possible, or a fallback.
        /// </summary>
        /// <param name="source">The enum.</param>
        /// <returns>Localized text or fallback.</returns>
        internal static string LocalizedValue(this Enum source)
        {
            // The enum member name, not its numeric value, is the lookup key.
            return LocalizationManager.GetStringWithFallBack(source.ToString());
        }
    }
}
