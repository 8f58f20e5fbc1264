namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// How many generations the family chart shows. All, Ancestors and Descendants (values 0 to 2) are unbounded and are replaced by Custom where the chart limits the generations; ImmediateFamily shows one generation each way; Custom takes the chosen limits.
    /// </summary>
    public enum FamilyChartGenerationOption
    {
        All,
        Ancestors,
        Descendants,
        ImmediateFamily,
        Custom
    }
}
