using MyFamilyTree.Serialization;
using Telvozo.MyFamilyTree;
using Xunit;

namespace Telvozo.Tests
{
	// The search box of the reports window: which report types stay listed for the text typed.
	public class ReportTypeSearchTests
	{
		[Fact]
		public void ReportTypeIsListedWhenItsNameOrItsGroupMatches()
		{
			var search = new ReportTypeFilter();
			var personTimeline = new ReportsViewModel.ReportTypeViewModel { ReportType = WebReportType.PersonTimeline, ReportGroup = WebReportGroupType.ReportsPerson };
			var datesAges = new ReportsViewModel.ReportTypeViewModel { ReportType = WebReportType.DatesAges, ReportGroup = WebReportGroupType.ReportsDiagnostic };

			// With no text every report type is listed; anything that is no report type never is.
			Assert.True(search.FilterCallback(datesAges));
			Assert.False(search.FilterCallback("Person timeline"));

			search.FilterText = "timeline";
			Assert.True(search.FilterCallback(personTimeline));
			Assert.False(search.FilterCallback(datesAges));

			search.FilterText = "diagnostic";
			Assert.True(search.FilterCallback(datesAges));
			Assert.False(search.FilterCallback(personTimeline));
		}
	}
}
