using System;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// One event of a person as the time-line and place reports list it. Items sort by FixedDate,
    /// the first day of the event's date.
    /// </summary>
    public class ReportDataItem : IComparable<ReportDataItem>
    {
        public Person Person { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Details { get; set; }
        public string Tag { get; set; }
        public bool IsAttribute { get; set; }
        public CustomDate Date { get; set; }
        public double FixedDate { get; set; }
        /// <summary>The era, decade and year the date falls in, by which items are grouped.</summary>
        public Tuple<int, int?, int> Decade { get; set; }
        public string Place { get; set; }
        /// <summary>KML coordinates of the place.</summary>
        public string Coordinates { get; set; }
        /// <summary>How the person is related to the report's root person.</summary>
        public string Relationship { get; set; }

        public ReportDataItem()
        {
        }

        /// <summary>
        /// An item for a fact of the person: its place, description and date; it sorts by the
        /// first day of sortDate, before every dated item when that has none.
        /// </summary>
        public ReportDataItem(Person person, Place place, string description, CustomDate date, CustomDate sortDate)
        {
            Person = person;
            Place = place?.Description;
            Description = description;
            Date = date;
            FixedDate = sortDate?.FirstDate ?? double.MinValue;
        }

        public int CompareTo(ReportDataItem other)
        {
            if (other == null)
                return 1;
            return FixedDate.CompareTo(other.FixedDate);
        }
    }
}
