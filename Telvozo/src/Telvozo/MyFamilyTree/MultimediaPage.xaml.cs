using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using FamilyTree.Persistence;
using FileDialogs;
using Genealogy.Shell;
using LocalizedResources = Telvozo.MyFamilyTreeLocalization.Properties.Resources;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// The multimedia screen: the tree's files (<see cref="MultimediaViewModel"/>), the part that adds
	/// files from disk, the scanner or the webcam (<see cref="MultimediaViewManager"/>), renaming a
	/// file (<see cref="RenameViewManager"/>), the edits of the shown picture, and the slideshow (F5).
	/// </summary>
	public partial class MultimediaPage : UserControl
	{
		private readonly MultimediaViewModel viewModel = new MultimediaViewModel();
		private Point pressed;

		public MultimediaPage()
		{
			InitializeComponent();
			DataContext = viewModel;
			Loaded += OnLoaded;
			Unloaded += OnUnloaded;
		}

		private void OnLoaded(object sender, RoutedEventArgs e)
		{
			ApplicationHub.Instance.AddReset(OnSlideshow);
			AppEventManager.Instance.SlideshowRequested += OnSlideshow;
			MultimediaViewManager.Instance.PropertyChanged += OnPartChanged;
			RenameViewManager.Instance.PropertyChanged += OnPartChanged;
			FamilyTreeContext.Instance.Multimedia.CollectionChanged += OnMultimediaChanged;
			OnPartChanged(null, null);
			viewModel.RefreshMultimedia();
		}

		private void OnUnloaded(object sender, RoutedEventArgs e)
		{
			ApplicationHub.Instance.RemoveReset(OnSlideshow);
			AppEventManager.Instance.SlideshowRequested -= OnSlideshow;
			MultimediaViewManager.Instance.PropertyChanged -= OnPartChanged;
			RenameViewManager.Instance.PropertyChanged -= OnPartChanged;
			FamilyTreeContext.Instance.Multimedia.CollectionChanged -= OnMultimediaChanged;
			Webcam.Dispose();
			viewModel.Dispose();
		}

		/// <summary>
		/// The tree's files changed, here or elsewhere (a webcam save, Tools > Resolve all files):
		/// the page lists them again.
		/// </summary>
		private void OnMultimediaChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			viewModel.RefreshMultimedia();
		}

		private void OnSlideshow(object sender, EventArgs e)
		{
			SlideshowWindow.Run(viewModel, Window.GetWindow(this));
		}

		/// <summary>
		/// The add part shows in the MultimediaAdd view; the name is edited in the RenameEdit view.
		/// </summary>
		private void OnPartChanged(object sender, PropertyChangedEventArgs e)
		{
			AddPanel.Visibility = MultimediaViewManager.Instance.CurrentView == MultimediaViewManager.MultimediaView.MultimediaAdd ? Visibility.Visible : Visibility.Collapsed;
			bool editing = RenameViewManager.Instance.CurrentView == RenameViewManager.RenameView.RenameEdit;
			FileNameBox.IsReadOnly = !editing;
			RenameButton.Visibility = editing ? Visibility.Collapsed : Visibility.Visible;
			ConfirmRenameButton.Visibility = CancelRenameButton.Visibility = editing ? Visibility.Visible : Visibility.Collapsed;
		}

		private void OnViewClick(object sender, RoutedEventArgs e)
		{
			MultimediaViewManager.Instance.CurrentView = MultimediaViewManager.MultimediaView.MultimediaView;
		}

		private void OnAddClick(object sender, RoutedEventArgs e)
		{
			MultimediaViewManager.Instance.CurrentView = MultimediaViewManager.MultimediaView.MultimediaAdd;
		}

		private void OnAddFileClick(object sender, RoutedEventArgs e)
		{
			string[] files = FileDialogHelper.ShowFileDialog(FileDialogHelper.DialogMode.Open, FileDialogHelper.FileType.AllMultimedia, LocalizedResources.Multimedia_AddExistingFile, string.Empty, null, true);
			if (files != null)
			{
				viewModel.ImportMultimediaFiles(files.ToList());
			}
		}

		private void OnScanClick(object sender, RoutedEventArgs e)
		{
			viewModel.ShareSelection();
		}

		private void OnDeleteClick(object sender, RoutedEventArgs e)
		{
			viewModel.UnlinkMultimediaFromPeople();
		}

		private void OnResolveFileClick(object sender, RoutedEventArgs e)
		{
			viewModel.ShowSelectedFile();
		}

		private void OnResolveAllClick(object sender, RoutedEventArgs e)
		{
			viewModel.ResolveMissingFiles();
		}

		private void OnPrintClick(object sender, RoutedEventArgs e)
		{
			viewModel.PrintSelection();
		}

		private void OnRenameClick(object sender, RoutedEventArgs e)
		{
			RenameViewManager.Instance.CurrentView = RenameViewManager.RenameView.RenameEdit;
		}

		private void OnConfirmRenameClick(object sender, RoutedEventArgs e)
		{
			FileNameBox.GetBindingExpression(TextBox.TextProperty).UpdateSource();
			viewModel.CurrentItem?.PackagedFile.OnPropertyChanged(nameof(PackagedFile.DisplayName));
			RenameViewManager.Instance.CurrentView = RenameViewManager.RenameView.RenameView;
		}

		private void OnCancelRenameClick(object sender, RoutedEventArgs e)
		{
			FileNameBox.GetBindingExpression(TextBox.TextProperty).UpdateTarget();
			RenameViewManager.Instance.CurrentView = RenameViewManager.RenameView.RenameView;
		}

		private void OnRotateClick(object sender, RoutedEventArgs e)
		{
			viewModel.RotatePhoto((PhotoRotateFlip)((Button)sender).Tag);
		}

		private void OnColorClick(object sender, RoutedEventArgs e)
		{
			viewModel.ApplyColorFilter((PhotoColor)((Button)sender).Tag);
		}

		private void OnBrightnessContrastClick(object sender, RoutedEventArgs e)
		{
			viewModel.AdjustBrightnessContrast();
		}

		private void OnSaveClick(object sender, RoutedEventArgs e)
		{
			viewModel.SaveAdjustments();
		}

		private void OnRestoreClick(object sender, RoutedEventArgs e)
		{
			viewModel.RevertToOriginal();
		}

		private void OnRedEyeClick(object sender, RoutedEventArgs e)
		{
			viewModel.ShowRedEye = true;
		}

		private void OnCropClick(object sender, RoutedEventArgs e)
		{
			viewModel.EnableCrop = true;
			PictureCrop.IsFrozen = false;
		}

		private void OnApplyCropClick(object sender, RoutedEventArgs e)
		{
			Rect region = PictureCrop.CropRegion;
			viewModel.CropPhoto(new Rect(region.X / Picture.ActualWidth, region.Y / Picture.ActualHeight, region.Width / Picture.ActualWidth, region.Height / Picture.ActualHeight));
			PictureCrop.IsFrozen = true;
		}

		/// <summary>
		/// With red-eye on, the point pressed is mended; the editor takes it in fractions of the
		/// picture.
		/// </summary>
		private void OnPictureMouseDown(object sender, MouseButtonEventArgs e)
		{
			pressed = e.GetPosition(Picture);
			if (viewModel.ShowRedEye)
			{
				viewModel.CorrectRedEye(pressed.X / Picture.ActualWidth, pressed.Y / Picture.ActualHeight);
			}
		}

		/// <summary>
		/// While cropping, the region dragged over the picture is the crop's, in the picture's
		/// units as the crop draws it; the crop's overlay takes the presses while it is shown.
		/// </summary>
		private void OnPictureMouseUp(object sender, MouseButtonEventArgs e)
		{
			if (viewModel.EnableCrop)
			{
				PictureCrop.CropRegion = new Rect(pressed, e.GetPosition(Picture));
			}
		}
	}
}
