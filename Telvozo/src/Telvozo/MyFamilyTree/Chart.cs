using System.Windows.Controls;
using System.Windows.Media;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// The main chart: a canvas shown at a zoom factor, which a print or export copies by a XAML
	/// round trip and refreshes once loaded.
	/// </summary>
	public class Chart : Canvas
	{
		private double zoom = 1.0;

		/// <summary>
		/// The on-screen zoom, applied as a layout transform, so DesiredSize includes it.
		/// </summary>
		public double Zoom
		{
			get { return zoom; }
			set
			{
				zoom = value;
				LayoutTransform = new ScaleTransform(value, value);
			}
		}

		/// <summary>
		/// The date the chart shows people at.
		/// </summary>
		public double? DisplayDate { get; set; }

		/// <summary>
		/// Lays the chart out again; a full refresh also redraws it at once.
		/// </summary>
		public void UpdateChart(bool fullRefresh)
		{
			InvalidateMeasure();
			InvalidateVisual();
			if (fullRefresh)
				UpdateLayout();
		}
	}
}
