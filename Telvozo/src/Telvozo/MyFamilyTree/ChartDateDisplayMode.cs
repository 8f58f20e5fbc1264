namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// How the chart labels show dates: the whole date with its description, or the year alone.
    /// </summary>
    public enum ChartDateDisplayMode
    {
        Full,
        YearOnly
    }
}
