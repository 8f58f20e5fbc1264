namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// How the fan and ancestors charts colour their boxes; the settings hold 0, the first mode, by default. The charts read it through the chart settings.
    /// </summary>
    public enum ChartColorMode
    {
    }
}
