using System;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// A historical event listed by the "on this day" report: its date, what happened, and its
    /// day number by which the report orders and filters events.
    /// </summary>
    [Serializable]
    public class OnThisDayEvent
    {
        public CustomDate Date { get; set; }
        public string Description { get; set; }
        public double Days { get; set; }
    }
}
