using System;
using System.Linq;
using System.Windows.Controls;
using DateDisplay;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// The world events of <see cref="OnThisDayManager"/> (the file of the current language) that
	/// fell on today's day and month, each with its date in the calendar chosen for display, as
	/// the report builder writes them.
	/// </summary>
	public partial class OnThisDayScreen : UserControl
	{
		public OnThisDayScreen()
		{
			InitializeComponent();
			CalendarDescriptor calendar = DateFormatting2.GetCurrentCalendarDescriptor();
			DateTime today = DateTime.Today;
			EventsList.ItemsSource = OnThisDayManager.Instance.Events.Where(e => DateHelpers.ToDateTime(e.Days).Month == today.Month && DateHelpers.ToDateTime(e.Days).Day == today.Day).Select(e => new { Date = DateFormatting2.FormatJulianDay(e.Days, calendar, false), e.Description }).ToList();
		}
	}
}
