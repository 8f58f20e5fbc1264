namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// Which people an export takes: the selected people, the selected person's tree, or the
    /// people of the chart.
    /// </summary>
    public enum ExportPeopleOption
    {
        SelectedPeople,
        SelectedTree,
        Chart
    }
}
