namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// The reports screen. Its list of report types is filtered by the search text through
	/// MyFamilyTree.Serialization.ServiceOrder.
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
	}
}
