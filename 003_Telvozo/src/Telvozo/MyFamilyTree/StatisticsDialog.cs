using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Enums;
using FamilyTreeStatistics2;
using Statistics;
using LocalizedResources = Telvozo.MyFamilyTreeLocalization.Properties.Resources;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// The statistics of the open tree: the summary figures of <see cref="TreeStatistics"/>,
	/// counted afresh when the dialog opens, and the lists of <see cref="Demographics"/> (common
	/// surnames, sexes, living and deceased, age groups).
	/// </summary>
	internal class StatisticsDialog : DPIWindow
	{
		public StatisticsDialog()
		{
			SetDialogFrame(LocalizedResources.MainWindow_Statistics, 460);

			TreeStatistics.RecalculateStatistics();
			TreeStatistics figures = TreeStatistics.Instance;
			Demographics demographics = new Demographics();

			StackPanel panel = new StackPanel { Margin = new Thickness(10) };
			panel.Children.Add(new TextBlock { Text = LocalizedResources.Statistics_Summary });
			AddFigure(panel, LocalizedResources.Statistics_People, figures.PeopleCount);
			AddFigure(panel, LocalizedResources.Statistics_Males, figures.MalesCount);
			AddFigure(panel, LocalizedResources.Statistics_Females, figures.FemalesCount);
			AddFigure(panel, EnumLocalization.LocalizedValue(Sex.Unknown), figures.UnknownSexCount);
			AddFigure(panel, LocalizedResources.Living, figures.LivingCount);
			AddFigure(panel, LocalizedResources.Deceased, figures.DeceasedCount);
			AddFigure(panel, LocalizedResources.Statistics_Surnames, figures.SurnamesCount);
			AddFigure(panel, LocalizedResources.Statistics_Names, figures.FirstNamesCount);
			AddFigure(panel, LocalizedResources.Statistics_TotalRecordedEvents, figures.FactsCount);
			AddFigure(panel, LocalizedResources.Statistics_Families, figures.FamiliesCount);
			AddFigure(panel, LocalizedResources.Statistics_Relationships, figures.RelationshipCount);
			AddFigure(panel, LocalizedResources.Statistics_Generations, figures.MaxGenerations);
			AddFigure(panel, LocalizedResources.Statistics_EarliestEvent, figures.MinYear);
			AddFigure(panel, LocalizedResources.Statistics_MostRecentEvent, figures.MaxYear);
			AddFigure(panel, LocalizedResources.Statistics_Photos, figures.PhotosCount);
			AddFigure(panel, LocalizedResources.Statistics_Multimedia, figures.MultimediaCount);
			AddFigure(panel, LocalizedResources.Statistics_Stories, figures.NotesCount);
			AddFigure(panel, LocalizedResources.Statistics_Citations, figures.CitationsCount);
			AddFigure(panel, LocalizedResources.Statistics_Sources, figures.SourcesCount);
			AddFigure(panel, LocalizedResources.Statistics_Repositories, figures.RepositoriesCount);
			AddFigure(panel, LocalizedResources.Statistics_Places, figures.PlacesCount);
			AddFigure(panel, LocalizedResources.Statistics_Addresses, figures.AddressesCount);
			AddFigure(panel, LocalizedResources.Statistics_Tasks, figures.TasksCount);

			AddCounts(panel, LocalizedResources.Statistics_CommonLastNames, demographics.GetTopNames());
			AddCounts(panel, LocalizedResources.Statistics_Sexes, demographics.SexDistribution);
			AddCounts(panel, LocalizedResources.Statistics_LivingVsDeceased, demographics.GetLivingDeceasedCounts());
			AddCounts(panel, LocalizedResources.Statistics_Ages, demographics.GetAgeGroupCounts());

			Button close = new Button { Content = LocalizedResources.Dialogs_Close, IsCancel = true, MinWidth = 80, HorizontalAlignment = HorizontalAlignment.Right, Margin = new Thickness(0, 15, 0, 0) };
			panel.Children.Add(close);
			Content = new ScrollViewer { Content = panel, MaxHeight = 700, VerticalScrollBarVisibility = ScrollBarVisibility.Auto };
		}

		private static void AddFigure(StackPanel panel, string label, string value)
		{
			DockPanel row = new DockPanel { Margin = new Thickness(0, 3, 0, 0) };
			TextBlock figure = new TextBlock { Text = value };
			DockPanel.SetDock(figure, Dock.Right);
			row.Children.Add(figure);
			row.Children.Add(new TextBlock { Text = label });
			panel.Children.Add(row);
		}

		/// <summary>
		/// One list of names with their counts under its heading.
		/// </summary>
		private static void AddCounts(StackPanel panel, string heading, IEnumerable<NameCount> counts)
		{
			panel.Children.Add(new TextBlock { Text = heading, Margin = new Thickness(0, 15, 0, 5) });
			GridView columns = new GridView();
			columns.Columns.Add(new GridViewColumn { Width = 300, DisplayMemberBinding = new Binding(nameof(NameCount.Name)) });
			columns.Columns.Add(new GridViewColumn { Width = 80, DisplayMemberBinding = new Binding(nameof(NameCount.Count)) });
			panel.Children.Add(new ListView { ItemsSource = counts, View = columns });
		}
	}
}
