using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using EditorInputBindings;
using FamilyTree.Persistence;
using FileCommands;
using FileDialogs;
using Model;
using Navigation;
using Reports;
using Reports.Places;
using LocalizedResources = Telvozo.MyFamilyTreeLocalization.Properties.Resources;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// The main window: the File menu runs the file workflow, the Reports menu saves a report of the
	/// open tree to a file, the Tools menu opens the statistics, on-this-day and find-and-replace
	/// dialogs, key presses go to the shortcut keys and the shown view follows
	/// <see cref="ViewNavigator"/>, which the file workflow moves (its Password and Protection views
	/// open as a dialog).
	/// </summary>
	public partial class MainWindow : Window
	{
		public MainWindow()
		{
			InitializeComponent();
			DataContext = ViewNavigator.Instance;

			NewMenuItem.Click += (sender, e) => FileWorkflow.ConfirmDiscardChanges();
			OpenMenuItem.Click += (sender, e) => FileWorkflow.Open();
			SaveMenuItem.Click += (sender, e) => FileWorkflow.SaveCurrentFile();
			SaveAsMenuItem.Click += (sender, e) => FileWorkflow.SaveFamily();
			SaveACopyMenuItem.Click += (sender, e) => FileWorkflow.ShowSaveCopyDialog();
			SaveEncryptedCopyMenuItem.Click += (sender, e) => FileWorkflow.ShowEncryptedCopyDialog();
			BackupMenuItem.Click += (sender, e) => FileWorkflow.ShowBackupDialog();
			ProtectMenuItem.Click += (sender, e) => FileWorkflow.Protect();
			ImportMenuItem.Click += (sender, e) => FileWorkflow.ConfirmSaveBeforeClose();
			ExportMenuItem.Click += (sender, e) => FileWorkflow.ShowExportGedcomDialog();
			ExportTreeMenuItem.Click += (sender, e) => FileWorkflow.ShowExportGedcomDialogForTree();
			PrintMenuItem.Click += (sender, e) => AppEventManager.Instance.Print();
			CloseMenuItem.Click += (sender, e) => FileWorkflow.CloseToWelcome();
			StatisticsMenuItem.Click += (sender, e) => ShowToolDialog(new StatisticsDialog());
			OnThisDayMenuItem.Click += (sender, e) => ShowToolDialog(new OnThisDayDialog());
			FindReplaceMenuItem.Click += (sender, e) => ShowToolDialog(new FindReplaceDialog());

			// One item a report type, in the enum's order, before the places report; the report
			// builder writes no body for None, Witnesses and MedicalHistory.
			int index = 0;
			foreach (WebReportType reportType in Enum.GetValues(typeof(WebReportType)))
			{
				if (reportType == WebReportType.None || reportType == WebReportType.Witnesses || reportType == WebReportType.MedicalHistory)
				{
					continue;
				}
				MenuItem item = new MenuItem { Header = reportType.LocalizedValue(), Tag = reportType };
				item.Click += OnWebReportClick;
				ReportsMenu.Items.Insert(index++, item);
			}

			PreviewKeyDown += OnPreviewKeyDown;
			Closing += OnClosing;
			ViewNavigator.Instance.PropertyChanged += OnViewChanged;
		}

		/// <summary>
		/// The Password and Protection views open as a dialog once the workflow has moved there.
		/// </summary>
		private void OnViewChanged(object sender, PropertyChangedEventArgs e)
		{
			ViewNavigator.ViewName view = ViewNavigator.Instance.CurrentView;
			if (e.PropertyName != nameof(ViewNavigator.CurrentView) || (view != ViewNavigator.ViewName.Password && view != ViewNavigator.ViewName.Protection))
			{
				return;
			}
			Dispatcher.BeginInvoke(new Action(() =>
			{
				if (ViewNavigator.Instance.CurrentView == view)
				{
					ShowToolDialog(new PasswordDialog(view));
				}
			}));
		}

		/// <summary>
		/// Saves the chosen HTML report of the open tree: a person's report is of the current
		/// person, a family's of the current person's first family.
		/// </summary>
		private void OnWebReportClick(object sender, RoutedEventArgs e)
		{
			string[] files = FileDialogHelper.ShowFileDialog(FileDialogHelper.DialogMode.Save, FileDialogHelper.FileType.Html, LocalizedResources.Reports_Export, string.Empty, null, true);
			if (files == null || string.IsNullOrEmpty(files[0]))
			{
				return;
			}
			Person person = FamilyTreeContext.Instance.People.Current;
			WebReportViewModel viewModel = new WebReportViewModel();
			viewModel.ResetSelection();
			viewModel.ReportType = (WebReportType)((MenuItem)sender).Tag;
			viewModel.SelectedPerson = person;
			viewModel.SelectedFamily = FamilyTreeContext.Instance.Family.AllFamilies.FirstOrDefault(f => f.Husband == person || f.Wife == person);
			// The report's privacy rules follow the Reports action while it is written.
			ViewNavigator.Instance.CurrentAction = ViewNavigator.ActionKind.Reports;
			new ReportBuilder().ExportHtml(viewModel, files[0]);
			ViewNavigator.Instance.CurrentAction = ViewNavigator.ActionKind.None;
		}

		/// <summary>
		/// Saves the places of everyone in the open tree as a KML (or zipped KMZ) map file.
		/// </summary>
		private void OnPlacesReportClick(object sender, RoutedEventArgs e)
		{
			string[] files = FileDialogHelper.ShowFileDialog(FileDialogHelper.DialogMode.Save, FileDialogHelper.FileType.Kml, LocalizedResources.Places_Export, string.Empty, null, true);
			if (files == null || string.IsNullOrEmpty(files[0]))
			{
				return;
			}
			ViewNavigator.Instance.CurrentAction = ViewNavigator.ActionKind.Reports;
			PlacesReportBuilder.TryWriteReport(FamilyTreeContext.Instance.People, files[0], (PlacesReportType)((MenuItem)sender).Tag);
			ViewNavigator.Instance.CurrentAction = ViewNavigator.ActionKind.None;
		}

		private void ShowToolDialog(DPIWindow dialog)
		{
			dialog.Owner = this;
			dialog.ShowDialog();
			dialog.Dispose();
		}

		private void OnPreviewKeyDown(object sender, KeyEventArgs e)
		{
			InputBindingRegistrar.HandlePreviewKeyDown(e);
		}

		/// <summary>
		/// Closing asks to save first, unless a save made for closing has just finished.
		/// </summary>
		private void OnClosing(object sender, CancelEventArgs e)
		{
			if (App.CloseNoWarn)
			{
				return;
			}
			if (!FileWorkflow.TryCloseFile())
			{
				e.Cancel = true;
				return;
			}
			App.SetClosing(true);
		}
	}
}
