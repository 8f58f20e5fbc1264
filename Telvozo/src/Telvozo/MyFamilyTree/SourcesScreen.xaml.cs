using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using FamilyTree.Persistence;
using Filters;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// The Sources screen: the tree's sources and, in the parts of <see cref="SourceViewManager"/>,
	/// the current source with its data events, repository citations and call numbers, the sources
	/// that can replace it, the repository of the selected citation and the repositories that can
	/// replace that one.
	/// </summary>
	public partial class SourcesScreen : UserControl
	{
		// One model for the run: it follows the shown view and part from its creation.
		private static readonly EditSourceViewModel Model = new EditSourceViewModel();

		private readonly SourceItemFilter sourceFilter = new SourceItemFilter();
		private readonly IdTitleFilter repositoryFilter = new IdTitleFilter();

		public SourcesScreen()
		{
			Resources["Repositories"] = FamilyTreeContext.Instance.Repositories;
			InitializeComponent();
			Model.Current = null;
			DataContext = Model;
			Parts.SelectedIndex = (int)SourceViewManager.Instance.CurrentView;
			ShowSources();
		}

		/// <summary>
		/// Lists the sources, and the sources and repositories that can replace the current ones.
		/// </summary>
		private void ShowSources()
		{
			List<SourceViewModel> sources = FamilyTreeContext.Instance.Sources.Select(s => new SourceViewModel(s)).ToList();
			SourceList.ItemsSource = sources;
			SourceList.SelectedItem = sources.FirstOrDefault(s => s.Source == Model.Current);
			sourceFilter.Id = Model.Current?.Id;
			ReplacementSources.ItemsSource = Filtered(FamilyTreeContext.Instance.Sources.Select(s => new SourceViewModel(s)), sourceFilter);
			repositoryFilter.Id = Model.CurrentRepository?.Id;
			ReplacementRepositories.ItemsSource = Filtered(FamilyTreeContext.Instance.Repositories.Select(r => new RepositoryViewModel(r)), repositoryFilter);
		}

		private static List<T> Filtered<T>(IEnumerable<T> items, Filter filter)
		{
			List<T> list = items.ToList();
			CollectionViewSource.GetDefaultView(list).Filter = filter.FilterCallback;
			return list;
		}

		private void OnSourceSelected(object sender, SelectionChangedEventArgs e)
		{
			if (SourceList.SelectedItem is SourceViewModel selected)
			{
				Model.Current = selected.Source;
				// The replacement lists leave out the source and repository now current.
				sourceFilter.Id = Model.Current.Id;
				repositoryFilter.Id = Model.CurrentRepository?.Id;
				CollectionViewSource.GetDefaultView(ReplacementSources.ItemsSource).Refresh();
				CollectionViewSource.GetDefaultView(ReplacementRepositories.ItemsSource).Refresh();
			}
		}

		private void OnPartSelected(object sender, SelectionChangedEventArgs e)
		{
			if (e.Source == Parts)
			{
				SourceViewManager.Instance.CurrentView = (SourceViewManager.SourceView)Parts.SelectedIndex;
				ShowSources();
			}
		}

		private void OnAddSourceClick(object sender, RoutedEventArgs e)
		{
			Model.NewSource();
			ShowSources();
		}

		private void OnAddEventClick(object sender, RoutedEventArgs e) => Model.AddDataEvent();

		private void OnDeleteEventClick(object sender, RoutedEventArgs e) => Model.RemoveDataEvent();

		private void OnAddRepositoryCitationClick(object sender, RoutedEventArgs e) => Model.AddRepository();

		private void OnDeleteRepositoryCitationClick(object sender, RoutedEventArgs e) => Model.RemoveRepository();

		private void OnAddCallNumberClick(object sender, RoutedEventArgs e) => Model.AddCallNumber();

		private void OnDeleteCallNumberClick(object sender, RoutedEventArgs e) => Model.RemoveCallNumber();

		private void OnNewRepositoryClick(object sender, RoutedEventArgs e) => Model.NewRepository();

		private void OnDeleteRepositoryClick(object sender, RoutedEventArgs e) => Model.DeleteRepository();

		/// <summary>
		/// A box's edit is written when it loses focus; the source, data-event and repository lists
		/// are told, as their records tell no change themselves.
		/// </summary>
		private void OnEdited(object sender, RoutedEventArgs e)
		{
			(SourceList.SelectedItem as SourceViewModel)?.OnPropertyChanged(nameof(SourceViewModel.DisplayTitle));
			Model.CurrentSourceDataEvent?.OnPropertyChanged(nameof(SourceDataEvent.Place));
			Model.CurrentRepository?.OnPropertyChanged(nameof(Repository.Title));
		}

		private void OnSourceFilterChanged(object sender, TextChangedEventArgs e)
		{
			sourceFilter.Parse(((TextBox)sender).Text);
			CollectionViewSource.GetDefaultView(ReplacementSources.ItemsSource).Refresh();
		}

		private void OnRepositoryFilterChanged(object sender, TextChangedEventArgs e)
		{
			repositoryFilter.Parse(((TextBox)sender).Text);
			CollectionViewSource.GetDefaultView(ReplacementRepositories.ItemsSource).Refresh();
		}

		private void OnReplaceSourceClick(object sender, RoutedEventArgs e)
		{
			if (Model.Current != null && ReplacementSources.SelectedItem is SourceViewModel replacement)
			{
				Model.ReplaceSource(replacement.Source);
				ShowSources();
			}
		}

		private void OnReplaceRepositoryClick(object sender, RoutedEventArgs e)
		{
			if (Model.CurrentRepository != null && ReplacementRepositories.SelectedItem is RepositoryViewModel replacement)
			{
				Model.ReplaceRepository(replacement.Repository);
				ShowSources();
			}
		}
	}
}
