using System.Windows.Controls;
using Statistics;

namespace FamilyTreeStatistics2
{
	/// <summary>
	/// The statistics of the open tree: the summary figures of <see cref="TreeStatistics"/>,
	/// counted afresh when the screen opens, and the lists of <see cref="Demographics"/> (common
	/// surnames, sexes, living and deceased, age groups).
	/// </summary>
	public partial class StatisticsScreen : UserControl
	{
		public StatisticsScreen()
		{
			InitializeComponent();
			TreeStatistics.RecalculateStatistics();
			DataContext = TreeStatistics.Instance;
			Demographics demographics = new Demographics();
			TopNamesList.ItemsSource = demographics.GetTopNames();
			SexesList.ItemsSource = demographics.SexDistribution;
			LivingDeceasedList.ItemsSource = demographics.GetLivingDeceasedCounts();
			AgesList.ItemsSource = demographics.GetAgeGroupCounts();
		}
	}
}
