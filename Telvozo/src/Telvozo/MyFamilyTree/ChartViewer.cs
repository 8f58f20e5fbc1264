using System.Windows.Controls;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// Scrolls the main chart it holds.
	/// </summary>
	public class ChartViewer : ScrollViewer
	{
		public ChartViewer()
		{
			HorizontalScrollBarVisibility = ScrollBarVisibility.Auto;
			VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
			Content = new Chart();
		}

		public Chart Chart
		{
			get { return Content as Chart; }
		}
	}
}
