using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using EditorInputBindings;
using FileCommands;
using Navigation;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// The main window: the File menu runs the file workflow, key presses go to the shortcut keys
	/// and the shown view follows <see cref="ViewNavigator"/>, which the file workflow moves.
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
			BackupMenuItem.Click += (sender, e) => FileWorkflow.ShowBackupDialog();
			ProtectMenuItem.Click += (sender, e) => FileWorkflow.Protect();
			ImportMenuItem.Click += (sender, e) => FileWorkflow.ConfirmSaveBeforeClose();
			ExportMenuItem.Click += (sender, e) => FileWorkflow.ShowExportGedcomDialog();
			PrintMenuItem.Click += (sender, e) => AppEventManager.Instance.Print();
			CloseMenuItem.Click += (sender, e) => FileWorkflow.CloseToWelcome();

			PreviewKeyDown += OnPreviewKeyDown;
			Closing += OnClosing;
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
