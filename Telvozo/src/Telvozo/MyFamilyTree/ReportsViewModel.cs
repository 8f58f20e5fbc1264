using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;
using MyFamilyTree.Serialization;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// The reports screen. Its list of report types is filtered by the search text through
	/// MyFamilyTree.Serialization.ReportTypeFilter.
	/// </summary>
	public class ReportsViewModel : ObjectBase
	{
		/// <summary>
		/// One report type in the list, with the group it is shown under.
		/// </summary>
		public class ReportTypeViewModel : ObjectBase
		{
			public WebReportType ReportType { get; set; }

			public WebReportGroupType ReportGroup { get; set; }
		}

		private readonly ReportTypeFilter search = new ReportTypeFilter();
		private string searchText;

		/// <summary>
		/// Every report type the report builder writes a body for (not None, Witnesses and
		/// MedicalHistory), in the enum's order, with its group, which the search also matches.
		/// </summary>
		public ReportsViewModel()
		{
			ReportTypes = new ListCollectionView(Enum.GetValues(typeof(WebReportType)).Cast<WebReportType>()
				.Where(t => t != WebReportType.None && t != WebReportType.Witnesses && t != WebReportType.MedicalHistory)
				.Select(t => new ReportTypeViewModel { ReportType = t, ReportGroup = GetReportGroup(t) }).ToList());
			ReportTypes.Filter = search.FilterCallback;
		}

		public ICollectionView ReportTypes { get; }

		public string SearchText
		{
			get { return searchText; }
			set
			{
				searchText = value;
				search.FilterText = value;
				ReportTypes.Refresh();
				OnPropertyChanged(nameof(SearchText));
			}
		}

		/// <summary>
		/// A report of a person or of a family is grouped by its subject (as
		/// WebReportViewModel.HasReportSubject asks for one); the checks of the tree's dates are
		/// diagnostic; the others are topics of the whole tree.
		/// </summary>
		private static WebReportGroupType GetReportGroup(WebReportType type)
		{
			switch (type)
			{
				case WebReportType.Ahnentafel:
				case WebReportType.Relatives:
				case WebReportType.Story:
				case WebReportType.Person:
				case WebReportType.PersonTimeline:
				case WebReportType.Kinship:
				case WebReportType.Associations:
				case WebReportType.Progeny:
				case WebReportType.DNA:
					return WebReportGroupType.ReportsPerson;
				case WebReportType.Family:
				case WebReportType.FamilyTimeline:
					return WebReportGroupType.ReportsFamily;
				case WebReportType.DistinctivePeople:
				case WebReportType.DatesAges:
					return WebReportGroupType.ReportsDiagnostic;
				default:
					return WebReportGroupType.ReportsTopic;
			}
		}
	}
}
