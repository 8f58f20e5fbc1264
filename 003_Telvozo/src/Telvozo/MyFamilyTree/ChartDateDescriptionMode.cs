namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// How the charts mark a date's qualifier (about, before, after...): by abbreviations (the settings' default) or by symbols.
    /// </summary>
    public enum ChartDateDescriptionMode
    {
        Abbreviations,
        Symbols
    }
}
