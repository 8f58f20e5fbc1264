using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using FamilyTree.Persistence;
using FileDialogs;
using Model;
using Navigation;
using Reports;
using LocalizedResources = Telvozo.MyFamilyTreeLocalization.Properties.Resources;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// The Reports screen: the report types with their search, the report's subject and
	/// options, a preview of the report and saving it as an HTML file. WebReport writes both (the
	/// report builder the types it has no body for); the preview is written to a temporary file,
	/// while ReportsViewManager shows Loading.
	/// </summary>
	public partial class ReportsScreen : UserControl
	{
		private readonly WebReportViewModel report = new WebReportViewModel();

		/// <summary>
		/// The subject starts as the current person and the first family of which they are a
		/// partner.
		/// </summary>
		public ReportsScreen()
		{
			InitializeComponent();
			DataContext = new ReportsViewModel();
			FamilyTreeContext tree = FamilyTreeContext.Instance;
			List<Family> families = tree.Family.AllFamilies.ToList();
			PersonBox.ItemsSource = tree.People;
			FamilyBox.ItemsSource = families;
			SourceBox.ItemsSource = tree.Sources;
			RepositoryBox.ItemsSource = tree.Repositories;
			report.ResetSelection();
			report.SelectedPerson = tree.People.Current;
			report.SelectedFamily = families.FirstOrDefault(f => f.Husband == report.SelectedPerson || f.Wife == report.SelectedPerson);
			ReportPanel.DataContext = report;

			ReportsViewManager.Instance.PropertyChanged += OnReportViewChanged;
			Unloaded += (sender, e) => ReportsViewManager.Instance.PropertyChanged -= OnReportViewChanged;
			ReportsViewManager.Instance.CurrentView = ReportsViewManager.ReportView.ReportPreviewing;
			OnReportViewChanged(this, null);
		}

		/// <summary>
		/// Loading is shown in place of the preview.
		/// </summary>
		private void OnReportViewChanged(object sender, PropertyChangedEventArgs e)
		{
			bool loading = ReportsViewManager.Instance.CurrentView == ReportsViewManager.ReportView.ReportLoading;
			LoadingText.Visibility = loading ? Visibility.Visible : Visibility.Collapsed;
			PreviewBrowser.Visibility = loading ? Visibility.Collapsed : Visibility.Visible;
		}

		/// <summary>
		/// The report is written once Loading is drawn, then shown.
		/// </summary>
		private void OnPreviewClick(object sender, RoutedEventArgs e)
		{
			ReportsViewManager.Instance.CurrentView = ReportsViewManager.ReportView.ReportLoading;
			Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
			{
				string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".html");
				if (Export(path))
				{
					PreviewBrowser.Navigate(new Uri(path));
				}
				ReportsViewManager.Instance.CurrentView = ReportsViewManager.ReportView.ReportPreviewing;
			}));
		}

		private void OnSaveClick(object sender, RoutedEventArgs e)
		{
			string[] files = FileDialogHelper.ShowFileDialog(FileDialogHelper.DialogMode.Save, FileDialogHelper.FileType.Html, LocalizedResources.Reports_Export, string.Empty, null, true);
			if (files == null || string.IsNullOrEmpty(files[0]))
			{
				return;
			}
			Export(files[0]);
		}

		/// <summary>
		/// Writes the chosen report type; its privacy rules follow the Reports action while it is
		/// written. False when the report has no subject or could not be written. The options
		/// are the view model's fields that ReportBuilder reads where WebReport reads these:
		/// IncludeSources where it copies no icons (IsTextOnly), IncludeChildren for the script's
		/// sizes and menu (HasJavaScript), the DPI scales as the zooms; ResetSelection sets
		/// IncludeNotes and IsCompact as ResetField sets DisableEmbed and ShowMaps. The to-do list
		/// takes the Source and Repository pickers' ids, as ReportBuilder's task filter does.
		/// </summary>
		private bool Export(string path)
		{
			ReportsViewModel.ReportTypeViewModel type = ReportTypeList.SelectedItem as ReportsViewModel.ReportTypeViewModel;
			if (type != null)
			{
				report.ReportType = type.ReportType;
			}
			ViewNavigator.Instance.CurrentAction = ViewNavigator.ActionKind.Reports;
			bool exported;
			switch (report.ReportType)
			{
				// WebReport has no body for these.
				case WebReportType.Progeny:
				case WebReportType.Associations:
				case WebReportType.TreeList:
				case WebReportType.ContactAddressList:
					exported = new ReportBuilder().ExportHtml(report, path);
					break;
				default:
					exported = report.HasReportSubject() && new WebReport().WriteHtmlFile(new WebReportOptions
					{
						ReportType = report.ReportType, SelectedPerson = report.SelectedPerson, SelectedFamily = report.SelectedFamily,
						IsTextOnly = report.IncludeSources, HasJavaScript = report.IncludeChildren, SizeZoom = report.DpiScaleX, FontSizeZoom = report.DpiScaleY,
						DisableEmbed = report.IncludeNotes, ShowMaps = report.IsCompact, TaskSourceId = report.TaskSourceId, TaskRepositoryId = report.TaskRepositoryId
					}, path);
					break;
			}
			ViewNavigator.Instance.CurrentAction = ViewNavigator.ActionKind.None;
			return exported;
		}
	}
}
