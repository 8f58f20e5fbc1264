using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DateConversion;
using FamilyTree.Persistence;
using FileDialogs;
using LocalizedResources = Telvozo.MyFamilyTreeLocalization.Properties.Resources;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// The dated events of everyone in the tree (each person's <see cref="Person.Events"/> and the
	/// facts of the person's couples), one <see cref="TimelineEvent"/> each, within a span of days
	/// that zooms and moves, with the world events of that span
	/// (<see cref="WorldHistoryDateRange"/> over <see cref="OnThisDayManager"/>).
	/// </summary>
	public partial class TimelineScreen : UserControl
	{
		private readonly List<TimelineEvent> events = new List<TimelineEvent>();
		private double from;
		private double to;

		public TimelineScreen()
		{
			InitializeComponent();
			foreach (Person person in FamilyTreeContext.Instance.People)
			{
				foreach (Fact fact in person.Events.Concat(person.SpouseLinks.SelectMany(l => l.Facts)))
				{
					double? first = fact.FactDate?.FirstDate;
					if (first.HasValue)
					{
						events.Add(new TimelineEvent { Start = first.Value, End = fact.FactDate.SecondDate ?? first.Value, Person = person, Fact = fact });
					}
				}
			}
			// The span starts a year either side of the events (a hundred years to today with none).
			to = events.Count == 0 ? DateHelper.GetTodayFixedDate() : events.Max(e => e.End) + 365;
			from = events.Count == 0 ? to - 36525 : events.Min(e => e.Start) - 365;
			ShowSpan();
		}

		private bool IsShown(TimelineEvent e)
		{
			string tag = e.Fact.Tag;
			if (tag == Person.BirthTag)
				return BirthsBox.IsChecked == true;
			if (tag == Person.DeathTag)
				return DeathsBox.IsChecked == true;
			if (tag == SpouseRelationship.MarriageTag)
				return MarriagesBox.IsChecked == true;
			return OtherBox.IsChecked == true;
		}

		private void ShowSpan()
		{
			EventGrid.ItemsSource = events.InRanges(from, to).Where(IsShown).OrderBy(e => e.Start).ToList();
			WorldHistoryDateRange span = new WorldHistoryDateRange { startdate = from, endDate = to };
			WorldList.ItemsSource = WorldBox.IsChecked == true ? OnThisDayManager.Instance.Events.Where(span.CheckPoint).ToList() : null;
			FromText.Text = Year(from);
			ToText.Text = Year(to);
		}

		private static string Year(double day)
		{
			return (string)new TimeSliderYearConverter().Convert((double)DateHelper.GetGregorianYear(day), typeof(string), null, CultureInfo.CurrentCulture);
		}

		private void MoveTo(double start, double end)
		{
			from = start;
			to = end;
			ShowSpan();
		}

		private void OnChanged(object sender, RoutedEventArgs e)
		{
			ShowSpan();
		}

		private void OnZoomInClick(object sender, RoutedEventArgs e)
		{
			double quarter = (to - from) / 4;
			MoveTo(from + quarter, to - quarter);
		}

		private void OnZoomOutClick(object sender, RoutedEventArgs e)
		{
			double half = (to - from) / 2;
			MoveTo(from - half, to + half);
		}

		private void OnMoveLeftClick(object sender, RoutedEventArgs e)
		{
			double half = (to - from) / 2;
			MoveTo(from - half, to - half);
		}

		private void OnMoveRightClick(object sender, RoutedEventArgs e)
		{
			double half = (to - from) / 2;
			MoveTo(from + half, to + half);
		}

		private void OnFindFirstClick(object sender, RoutedEventArgs e)
		{
			TimelineEvent first = events.Where(IsShown).OrderBy(x => x.Start).FirstOrDefault();
			if (first != null)
				MoveTo(first.Start, first.Start + to - from);
		}

		private void OnFindLastClick(object sender, RoutedEventArgs e)
		{
			TimelineEvent last = events.Where(IsShown).OrderBy(x => x.End).LastOrDefault();
			if (last != null)
				MoveTo(last.End - (to - from), last.End);
		}

		private void OnExportClick(object sender, RoutedEventArgs e)
		{
			string[] files = FileDialogHelper.ShowFileDialog(FileDialogHelper.DialogMode.Save, FileDialogHelper.FileType.Csv, LocalizedResources.Timeline_Export, string.Empty, null, true);
			if (files != null && !string.IsNullOrEmpty(files[0]))
			{
				CSVReport.Export(EventGrid, files[0]);
			}
		}
	}
}
