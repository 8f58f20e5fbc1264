using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using DateDisplay;
using LocalizedResources = Telvozo.MyFamilyTreeLocalization.Properties.Resources;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// The world events of <see cref="OnThisDayManager"/> (the file of the current language), each
	/// with its date in the calendar chosen for display, as the report builder writes them.
	/// </summary>
	internal class OnThisDayDialog : DPIWindow
	{
		public OnThisDayDialog()
		{
			SetDialogFrame(LocalizedResources.MainWindow_OnThisDay, 600);

			CalendarDescriptor calendar = DateFormatting2.GetCurrentCalendarDescriptor();
			GridView columns = new GridView();
			columns.Columns.Add(new GridViewColumn { Width = 150, DisplayMemberBinding = new Binding("Date") });
			columns.Columns.Add(new GridViewColumn { Width = 400, DisplayMemberBinding = new Binding("Description") });
			ListView events = new ListView
			{
				View = columns,
				Height = 400,
				ItemsSource = OnThisDayManager.Instance.Events.Select(e => new { Date = DateFormatting2.FormatJulianDay(e.Days, calendar, false), e.Description }).ToList()
			};

			StackPanel panel = new StackPanel { Margin = new Thickness(10) };
			panel.Children.Add(events);
			panel.Children.Add(new Button { Content = LocalizedResources.Dialogs_Close, IsCancel = true, MinWidth = 80, HorizontalAlignment = HorizontalAlignment.Right, Margin = new Thickness(0, 15, 0, 0) });
			Content = panel;
		}
	}
}
