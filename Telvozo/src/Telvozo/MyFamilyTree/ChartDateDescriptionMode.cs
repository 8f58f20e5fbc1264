namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// How the chart labels mark a date's description and the birth, death and living notes:
    /// with abbreviations or with symbols.
    /// </summary>
    public enum ChartDateDescriptionMode
    {
        Abbreviations,
        Symbols
    }
}
