namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// The form the fan chart is drawn in; the settings hold 0, the first form, by default.
    /// </summary>
    public enum FanChartMode
    {
    }
}
