namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// GEDCOM tags read by the citation reader of the line-driven GEDCOM import.
    /// </summary>
    internal static class TagConstants
    {
        internal const string Source = "SOUR";
        internal const string Quality = "QUAY";
        internal const string Event = "EVEN";
        internal const string Role = "ROLE";
        internal const string Multimedia = "OBJE";
        internal const string Text = "TEXT";
        internal const string Time = "TIME";
    }
}
