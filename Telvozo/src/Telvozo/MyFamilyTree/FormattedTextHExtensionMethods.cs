using Localization3;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// Helpers for formatted note texts.
    /// </summary>
    internal static class FormattedTextHExtensionMethods
    {
        /// <summary>
        /// The format a new, empty note is written in; the note editors give it to the blank note
        /// they add (the same lookup the note editor and the importers use).
        /// </summary>
        internal static string FormatString => StringTable.GetString(14098);
    }
}
