namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// How many generations the family chart shows around the current person: parents and
    /// children only, every ancestor, every descendant, all of them, or the counts the user set.
    /// </summary>
    public enum FamilyChartGenerationOption
    {
        ImmediateFamily,
        Ancestors,
        Descendants,
        All,
        Custom
    }
}
