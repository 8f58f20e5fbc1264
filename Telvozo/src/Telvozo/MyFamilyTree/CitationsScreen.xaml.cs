using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using FamilyLinks;
using FamilyTree.Persistence;
using MyFamilyTree.Licensing;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// The Citations screen: the tree's citations (those the citation filters do not hide), found
	/// by text through <see cref="CitationsFilter"/>, and in the parts of
	/// <see cref="CitationViewManager"/> the selected citation's source and texts, the items it is
	/// linked to with the items it can be linked to, and the citations that can replace it.
	/// </summary>
	public partial class CitationsScreen : UserControl
	{
		private readonly CitationsFilter filter = new CitationsFilter();
		private readonly List<CitationViewModel> citations;

		public CitationsScreen()
		{
			InitializeComponent();
			FamilyDataQueries queries = FamilyTreeContext.Instance.GetFamilyView();
			citations = queries.CitationsMatchingFirst().Distinct().Select(c => new CitationViewModel(c)).ToList();
			CitationList.ItemsSource = citations;
			CollectionViewSource.GetDefaultView(citations).Filter = filter.FilterCallback;
			SourceBox.ItemsSource = FamilyTreeContext.Instance.Sources.Select(s => new SourceViewModel(s)).ToList();
			AvailableLinks.ItemsSource = queries.AvailableLinks().ToList();
			Parts.SelectedIndex = (int)CitationViewManager.Instance.CurrentView;
		}

		private Citation Current => (CitationList.SelectedItem as CitationViewModel)?.Citation;

		/// <summary>
		/// The items the selected citation is linked to, and the other citations.
		/// </summary>
		private void OnCitationSelected(object sender, SelectionChangedEventArgs e)
		{
			Citation citation = Current;
			Links.ItemsSource = FamilyTreeContext.Instance.GetFamilyView().BuildLinks().Where(l => l.Citation == citation).ToList();
			Replacements.ItemsSource = citations.Where(c => c.Citation != citation).ToList();
		}

		private void OnPartSelected(object sender, SelectionChangedEventArgs e)
		{
			if (e.Source == Parts)
			{
				CitationViewManager.Instance.CurrentView = (CitationViewManager.CitationView)Parts.SelectedIndex;
			}
		}

		/// <summary>
		/// A box's edit is written when it loses focus, the source's when it is picked; the citation
		/// lists are told, as the citation tells no change itself.
		/// </summary>
		private void OnEdited(object sender, RoutedEventArgs e)
		{
			Current?.OnPropertyChanged(nameof(Citation.DisplayTitle));
			Current?.OnPropertyChanged(nameof(Citation.Page));
		}

		private void OnFilterChanged(object sender, TextChangedEventArgs e)
		{
			filter.Parse(((TextBox)sender).Text);
			CollectionViewSource.GetDefaultView(citations).Refresh();
		}

		/// <summary>
		/// The chosen item carries the selected citation too.
		/// </summary>
		private void OnLinkClick(object sender, RoutedEventArgs e)
		{
			Citation citation = Current;
			if (citation != null && AvailableLinks.SelectedItem is LinkViewModel link && !link.Citations.Citations.Contains(citation))
			{
				link.Citations.Add(citation);
				AppEventManager.Instance.OnCitationLinksChanged(citation);
				OnCitationSelected(sender, null);
			}
		}

		private void OnUnlinkClick(object sender, RoutedEventArgs e)
		{
			if (Links.SelectedItem is LinkViewModel link)
			{
				link.Citations.Remove(link.Citation);
				AppEventManager.Instance.OnCitationLinksChanged(link.Citation);
				OnCitationSelected(sender, null);
			}
		}

		/// <summary>
		/// The selected citation takes every field of the chosen one (its source, page, texts, date,
		/// notes and media).
		/// </summary>
		private void OnReplaceClick(object sender, RoutedEventArgs e)
		{
			if (Current != null && Replacements.SelectedItem is CitationViewModel replacement)
			{
				CitationValueMapper.Map(Current, replacement.Citation);
				CitationList.Items.Refresh();
			}
		}
	}
}
