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
        // The two custom citation tags the GEDCOM writer carries over (GedcomExport.3 looks them up by number).
        internal static readonly string CustomCitationTag = btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.appo(149212);
        internal static readonly string CustomCitationTagAlternative = btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.appo(149924);
    }
}
