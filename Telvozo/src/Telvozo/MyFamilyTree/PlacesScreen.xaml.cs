using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using FamilyTree.Persistence;
using FileDialogs;
using Navigation;
using Reports.Places;
using Telvozo.MapCountries;
using WPFMapControl;
using LocalizedResources = Telvozo.MyFamilyTreeLocalization.Properties.Resources;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// The Places screen: the places of the tree's facts, each marked when resolved; the selected
	/// place's description and coordinates, resolved through the geocoder in the parts of
	/// <see cref="PlaceEditorViewManager"/>; and the places of everyone saved as a KML or KMZ map.
	/// </summary>
	public partial class PlacesScreen : UserControl
	{
		public PlacesScreen()
		{
			InitializeComponent();
			PlaceList.ItemsSource = FamilyTreeContext.Instance.GetFamilyView().PlacesFromFacts().Select(p => new PlaceViewModel(p)).ToList();
			// The country settings choose the stored country when first made.
			CountrySettings settings = CountrySettings.Instance;
			CountryBox.ItemsSource = CountrySettings.AvailableCountries;
			CountryBox.SelectedItem = CountrySettings.GetSelectedCountry();
			ShowPart(PlaceEditorViewManager.PlaceEditorView.PlaceEditorEdit);
		}

		private void ShowPart(PlaceEditorViewManager.PlaceEditorView part)
		{
			PlaceEditorViewManager.Instance.CurrentView = part;
			SearchingPart.Visibility = part == PlaceEditorViewManager.PlaceEditorView.PlaceEditorSearching ? Visibility.Visible : Visibility.Collapsed;
			ResultsPart.Visibility = part == PlaceEditorViewManager.PlaceEditorView.PlaceEditorResults ? Visibility.Visible : Visibility.Collapsed;
			ErrorPart.Visibility = part == PlaceEditorViewManager.PlaceEditorView.PlaceEditorError ? Visibility.Visible : Visibility.Collapsed;
		}

		private void OnPlaceSelected(object sender, SelectionChangedEventArgs e)
		{
			Editor.DataContext = (PlaceList.SelectedItem as PlaceViewModel)?.Place;
			ShowPart(PlaceEditorViewManager.PlaceEditorView.PlaceEditorEdit);
		}

		/// <summary>
		/// A box's edit is written when it loses focus; the place list is told, as the place tells
		/// no change itself.
		/// </summary>
		private void OnPlaceEdited(object sender, RoutedEventArgs e)
		{
			(PlaceList.SelectedItem as PlaceViewModel)?.OnPropertyChanged(string.Empty);
		}

		private void OnCountrySelected(object sender, SelectionChangedEventArgs e)
		{
			CountrySettings.SetSelectedCountry(CountryBox.SelectedItem);
		}

		/// <summary>
		/// Looks the description up in the geocoding cache, else through the search provider in the
		/// chosen country, once the user has allowed maps and geocoding.
		/// </summary>
		private void OnResolveClick(object sender, RoutedEventArgs e)
		{
			if (Editor.DataContext is Place place)
			{
				ShowPart(PlaceEditorViewManager.PlaceEditorView.PlaceEditorSearching);
				if (!Properties.Settings.Default.Permissions_EnableMapsGeocoding)
				{
					ShowPart(PlaceEditorViewManager.PlaceEditorView.PlaceEditorError);
					return;
				}
				CountrySettings.ApplyMapSearchSettings();
				Results.ItemsSource = SearchResultsCache.Instance.Find(place.Description ?? string.Empty);
				ShowPart(PlaceEditorViewManager.PlaceEditorView.PlaceEditorResults);
			}
		}

		/// <summary>
		/// The place takes the coordinates of the chosen result.
		/// </summary>
		private void OnResultChosen(object sender, RoutedEventArgs e)
		{
			if (Editor.DataContext is Place place && Results.SelectedItem is SearchResult result)
			{
				place.Latitude = result.Latitude.ToString(CultureInfo.InvariantCulture);
				place.Longitude = result.Longitude.ToString(CultureInfo.InvariantCulture);
				Editor.DataContext = null;
				Editor.DataContext = place;
				PlaceList.Items.Refresh();
			}
			ShowPart(PlaceEditorViewManager.PlaceEditorView.PlaceEditorEdit);
		}

		private void OnCancelClick(object sender, RoutedEventArgs e)
		{
			ShowPart(PlaceEditorViewManager.PlaceEditorView.PlaceEditorEdit);
		}

		/// <summary>
		/// Saves the places of everyone in the open tree as a KML (or zipped KMZ) map file of the
		/// chosen kind.
		/// </summary>
		private void OnExportClick(object sender, RoutedEventArgs e)
		{
			string[] files = FileDialogHelper.ShowFileDialog(FileDialogHelper.DialogMode.Save, FileDialogHelper.FileType.Kml, LocalizedResources.Places_Export, string.Empty, null, true);
			if (files == null || string.IsNullOrEmpty(files[0]))
			{
				return;
			}
			ViewNavigator.Instance.CurrentAction = ViewNavigator.ActionKind.Reports;
			bool written = PlacesReportBuilder.TryWriteReport(FamilyTreeContext.Instance.People, files[0], (PlacesReportType)((ComboBoxItem)ReportType.SelectedItem).Tag);
			ViewNavigator.Instance.CurrentAction = ViewNavigator.ActionKind.None;
			if (!written)
				global::MessageBox.WPFMessageBox.Show(string.Format(CultureInfo.CurrentCulture, LocalizedResources.Dialogs_CannotCreateFile, files[0]), LocalizedResources.Dialogs_Error, MessageBoxButton.OK, MessageBoxImage.Exclamation);
		}
	}
}
