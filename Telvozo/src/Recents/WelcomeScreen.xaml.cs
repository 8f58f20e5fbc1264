using System.Windows;
using System.Windows.Controls;
using FileCommands;
using Navigation;

namespace Recents
{
	/// <summary>
	/// The start with no tree open: open a tree, start a new one, import a GEDCOM file, the
	/// options, and the recent files the file workflow keeps in <see cref="RecentFileList"/>, each
	/// opened as the start opens a tree named on the command line.
	/// </summary>
	public partial class WelcomeScreen : UserControl
	{
		public WelcomeScreen()
		{
			InitializeComponent();
			DataContext = RecentFileList.Instance;
		}

		private void OnOpenClick(object sender, RoutedEventArgs e)
		{
			FileWorkflow.Open();
		}

		private void OnNewClick(object sender, RoutedEventArgs e)
		{
			FileWorkflow.ConfirmDiscardChanges();
		}

		private void OnImportClick(object sender, RoutedEventArgs e)
		{
			FileWorkflow.ConfirmSaveBeforeClose();
		}

		private void OnOptionsClick(object sender, RoutedEventArgs e)
		{
			ViewNavigator.Instance.CurrentView = ViewNavigator.ViewName.Options;
		}

		private void OnRecentFileClick(object sender, RoutedEventArgs e)
		{
			FileWorkflow.CloseFile(((FrameworkElement)sender).DataContext);
		}

		private void OnRemoveClick(object sender, RoutedEventArgs e)
		{
			RecentFileList.Instance.RemoveRecentFile((string)((FrameworkElement)sender).DataContext);
		}
	}
}
