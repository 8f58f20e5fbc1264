using System.Linq;
using System.Windows.Controls;
using DateDisplay;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// The world events of <see cref="OnThisDayManager"/> (the file of the current language), each
	/// with its date in the calendar chosen for display, as the report builder writes them.
	/// </summary>
	public partial class OnThisDayScreen : UserControl
	{
		public OnThisDayScreen()
		{
			InitializeComponent();
			CalendarDescriptor calendar = DateFormatting2.GetCurrentCalendarDescriptor();
			EventsList.ItemsSource = OnThisDayManager.Instance.Events.Select(e => new { Date = DateFormatting2.FormatJulianDay(e.Days, calendar, false), e.Description }).ToList();
		}
	}
}
