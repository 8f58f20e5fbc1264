using System.Collections.ObjectModel;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// The counts of a statistics chart, one per band (such as ages 10 to 19), with the average
    /// of the values counted.
    /// </summary>
    public class AgeAverageStatistics : ObservableCollection<NameCount>
    {
        public double Average { get; set; }
    }
}
