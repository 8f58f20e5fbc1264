using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Controls;
using App.Calendars;
using DateConversion;
using DateDisplay;
using LocalizedResources = Telvozo.MyFamilyTreeLocalization.Properties.Resources;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// The Date calculator: in the tab's mode, the duration between two dates, a date some days,
	/// months and years after (or, with negative counts, before) another, the day of the week of
	/// a date, or a date in another calendar. The dates are entered in the Gregorian calendar;
	/// the result follows each change.
	/// </summary>
	public partial class DateCalculatorScreen : UserControl
	{
		public DateCalculatorScreen()
		{
			InitializeComponent();
			StartDate = new ExactDateEditorViewModel { Date = DateTime.Today };
			EndDate = new ExactDateEditorViewModel { Date = DateTime.Today };
			CalendarBox.ItemsSource = DateFormatting2.GetCalendarNames();
			CalendarBox.SelectedIndex = 0;
			DataContext = this;
			StartDate.PropertyChanged += OnDateChanged;
			EndDate.PropertyChanged += OnDateChanged;
			DaysBox.TextChanged += (sender, e) => Calculate();
			MonthsBox.TextChanged += (sender, e) => Calculate();
			YearsBox.TextChanged += (sender, e) => Calculate();
			// Also raised by the calendar list inside the tabs.
			Modes.SelectionChanged += (sender, e) => Calculate();
			Calculate();
		}

		public ExactDateEditorViewModel StartDate { get; }

		public ExactDateEditorViewModel EndDate { get; }

		private void OnDateChanged(object sender, PropertyChangedEventArgs e)
		{
			Calculate();
		}

		private void Calculate()
		{
			CalendarDescriptor gregorian = CalendarDescriptor.GregorianCalendar;
			CustomDate start = DateHelper.CreateCustomDate(gregorian, StartDate.Year, StartDate.Month, StartDate.Day, 1, false, false);
			double startDay = start.FirstDate.Value;
			switch (Modes.SelectedIndex)
			{
				case 0:
					CustomDate end = DateHelper.CreateCustomDate(gregorian, EndDate.Year, EndDate.Month, EndDate.Day, 1, false, false);
					Age age = global::Calculations.AgeCalculator.CalculateAgeDifference(start, end, gregorian);
					double days = Math.Abs(end.FirstDate.Value - startDay);
					ResultText.Text = string.Format(CultureInfo.CurrentCulture, "{0} {1}  {2} {3}  {4} {5}\n{6} {7}  {8} {5}\n{9} {5}",
						age.Years, LocalizedResources.DateCalculator_Years, age.Months, LocalizedResources.DateCalculator_Months, age.Days, LocalizedResources.DateCalculator_Days,
						Math.Floor(days / 7), LocalizedResources.DateCalculator_Weeks, days % 7, days);
					break;
				case 1:
					CalendarDate sum = DateHelper.Add(gregorian, startDay, Count(YearsBox), Count(MonthsBox), Count(DaysBox));
					ResultText.Text = DateFormatting2.FormatJulianDay(DateHelper.ToFixedDate(gregorian, sum), gregorian, false);
					break;
				case 2:
					// The calendar's weekday of the day names the day, as the anniversary calendar
					// report names its columns.
					int weekday = CalendarRegistry.GetCalendarSystem(gregorian).GetRemainderDay(startDay);
					ResultText.Text = DateFormatting2.FormatMonthNameFor(gregorian, weekday, StartDate.Month);
					break;
				case 3:
					ResultText.Text = CalendarBox.SelectedValue == null ? string.Empty : DateFormatting2.FormatJulianDay(startDay, (CalendarDescriptor)CalendarBox.SelectedValue, false);
					break;
			}
		}

		/// <summary>
		/// A count typed in a box; none counts as 0.
		/// </summary>
		private static int Count(TextBox box)
		{
			int count;
			return int.TryParse(box.Text, NumberStyles.Integer, CultureInfo.CurrentCulture, out count) ? count : 0;
		}
	}
}
