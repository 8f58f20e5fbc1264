using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using FamilyTree.Persistence;
using FileDialogs;
using Navigation;
using LocalizedResources = Telvozo.MyFamilyTreeLocalization.Properties.Resources;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// The Merge screen, in the steps of MergeViewManager: choose another tree file, review what
	/// each of its records does (the open tree's record it is paired with and the merge option),
	/// then merge and see how many records were added and how many merged.
	/// </summary>
	public partial class MergeScreen : UserControl
	{
		private DataCollection incoming;
		private FileLoader loader;
		private List<MatchViewModel> matches;

		public MergeScreen()
		{
			InitializeComponent();
			MergeViewManager.Instance.PropertyChanged += OnMergeViewChanged;
			Unloaded += (sender, e) =>
			{
				MergeViewManager.Instance.PropertyChanged -= OnMergeViewChanged;
				loader?.Close();
			};
			MergeViewManager.Instance.CurrentView = MergeViewManager.MergeView.MergeSelectFile;
			OnMergeViewChanged(this, null);
		}

		private void OnMergeViewChanged(object sender, PropertyChangedEventArgs e)
		{
			MergeViewManager.MergeView view = MergeViewManager.Instance.CurrentView;
			SelectFilePanel.Visibility = view == MergeViewManager.MergeView.MergeSelectFile ? Visibility.Visible : Visibility.Collapsed;
			ActionsPanel.Visibility = view == MergeViewManager.MergeView.MergeActions ? Visibility.Visible : Visibility.Collapsed;
			CompletePanel.Visibility = view == MergeViewManager.MergeView.MergeComplete ? Visibility.Visible : Visibility.Collapsed;
		}

		/// <summary>
		/// The chosen file is opened by the tree file loader as a tree of its own; each of its
		/// records is listed with the records of the open tree it may match. Its working files,
		/// which hold its stories, stay until the merge is done or left.
		/// </summary>
		private void OnSelectFileClick(object sender, RoutedEventArgs e)
		{
			string[] files = FileDialogHelper.ShowFileDialog(FileDialogHelper.DialogMode.Open, FileDialogHelper.FileType.Merge, LocalizedResources.Merge_SelectAFile, string.Empty, null, true);
			if (files == null || string.IsNullOrEmpty(files[0]))
			{
				return;
			}
			incoming = new DataCollection();
			loader = new FileLoader(string.Empty);
			loader.Load(incoming, files[0], null);
			if (!loader.IsLoaded())
			{
				loader.Close();
				return;
			}
			matches = Mergers.GetMergeMatchGroups(FamilyTreeContext.Instance.Family, incoming).Select(group => new MatchViewModel(group)).ToList();
			MatchList.ItemsSource = matches;
			MergeViewManager.Instance.CurrentView = MergeViewManager.MergeView.MergeActions;
		}

		private void OnMergeClick(object sender, RoutedEventArgs e)
		{
			Mergers.MergeTrees(matches, FamilyTreeContext.Instance.Family, incoming, FamilyTreeContext.Instance.GetDatabase(), loader.GetDatabase());
			loader.Close();
			int added = matches.Count(match => match.SelectedObject.ExistingItem == null);
			AddedCount.Text = added.ToString(CultureInfo.CurrentCulture);
			// A pair left at Keep keeps the fields of the open tree's record: it is not counted as merged.
			MergedCount.Text = matches.Count(match => match.SelectedObject.ExistingItem != null && match.Option != MergeOption.Keep).ToString(CultureInfo.CurrentCulture);
			MergeViewManager.Instance.CurrentView = MergeViewManager.MergeView.MergeComplete;
		}

		private void OnCancelClick(object sender, RoutedEventArgs e)
		{
			loader.Close();
			MergeViewManager.Instance.CurrentView = MergeViewManager.MergeView.MergeSelectFile;
		}

		private void OnFinishClick(object sender, RoutedEventArgs e)
		{
			ViewNavigator.Instance.CurrentView = ViewNavigator.ViewName.Chart;
		}
	}
}
