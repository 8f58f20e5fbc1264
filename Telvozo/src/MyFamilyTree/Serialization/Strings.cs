namespace MyFamilyTree.Serialization
{
    /// <summary>
    /// The HTML tags, class names and text formats of the time-line and grouped-events sections
    /// that WebReportExporter writes, as its plain-named twin Telvozo.MyFamilyTree.WebReport
    /// (CreateTimeLine, CreatePlacesReport) writes them.
    /// </summary>
    internal static class Strings
    {
        /// <summary>The section that holds the whole time line or the groups.</summary>
        internal const string Reports_TimeLines = "div";
        /// <summary>A date column, an event row, or the events of one group.</summary>
        internal const string Reports_Events = "div";
        internal const string Reports_FilterName = "div";
        /// <summary>The empty element that ends each event row.</summary>
        internal const string Reports_FilterLocation = "div";
        /// <summary>The heading of a date column.</summary>
        internal const string Reports_Date = "h3";
        /// <summary>The heading of a group.</summary>
        internal const string Reports_Group = "h2";

        internal const string Reports_FiltersGroup = "class";
        internal const string Reports_FilterTimeLineDifferentPeople = "Timeline";
        internal const string Reports_FilterTimeLineSamePerson = "TimelineHeadline";
        internal const string Reports_FilterTimeLineSameEvent = "TimelineBody";
        internal const string Reports_GroupActive = "SummaryDetail";

        internal const string Reports_DatePrefix = "{0:}";
        internal const string Reports_EventPrefix = ": {0}";
        internal const string Reports_Event = "{0}";
        internal const string Reports_Definitive = " {0} ";

        /// <summary>The group heading: the group's name, then its number of events.</summary>
        internal static string Reports_GroupNameWithCount
        {
            get { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_PlacesHeader; }
        }
    }
}
