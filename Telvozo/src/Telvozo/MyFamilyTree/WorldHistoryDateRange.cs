namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// The span of a person's life, as fixed day numbers, that world-history events are picked
    /// from: an event is in it when its day lies between the start and the end, both included.
    /// </summary>
    internal sealed class WorldHistoryDateRange
    {
        public double? startdate;

        public double? endDate;

        internal bool CheckPoint(OnThisDayEvent evt)
        {
            return evt.Days >= startdate && evt.Days <= endDate;
        }
    }
}
