namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// How the charts show a person's dates: in full (the settings' default) or the year alone.
    /// </summary>
    public enum ChartDateDisplayMode
    {
        Full,
        YearOnly
    }
}
