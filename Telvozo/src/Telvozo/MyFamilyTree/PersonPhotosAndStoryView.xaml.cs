using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using FamilyTree.Persistence;
using FileDialogs;
using Genealogy.Shell;
using Imaging;
using LocalizedResources = Telvozo.MyFamilyTreeLocalization.Properties.Resources;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// The photos and story of the current person: the person's files (<see cref="MultimediaViewModel"/>
	/// in its mode 10), which follow the current person, their portrait, face and crest, and the
	/// slideshow (F5); the current person's story in <see cref="PersonStoryPanel"/>.
	/// </summary>
	public partial class PersonPhotosAndStoryView : UserControl
	{
		private readonly MultimediaViewModel viewModel = new MultimediaViewModel { ViewMode = 10 };

		public PersonPhotosAndStoryView()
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
			((INotifyPropertyChanged)FamilyTreeContext.Instance.People).PropertyChanged += OnPeopleChanged;
			viewModel.RefreshMultimedia();
		}

		private void OnUnloaded(object sender, RoutedEventArgs e)
		{
			ApplicationHub.Instance.RemoveReset(OnSlideshow);
			AppEventManager.Instance.SlideshowRequested -= OnSlideshow;
			((INotifyPropertyChanged)FamilyTreeContext.Instance.People).PropertyChanged -= OnPeopleChanged;
			viewModel.Dispose();
		}

		private void OnPeopleChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == nameof(ObservableCollectionBase<Person>.Current))
			{
				viewModel.RefreshMultimedia();
			}
		}

		private void OnSlideshow(object sender, EventArgs e)
		{
			SlideshowWindow.Run(viewModel, Window.GetWindow(this));
		}

		private void OnAddClick(object sender, RoutedEventArgs e)
		{
			string[] files = FileDialogHelper.ShowFileDialog(FileDialogHelper.DialogMode.Open, FileDialogHelper.FileType.Images, LocalizedResources.Photos_AddNewImage, string.Empty, null, true);
			if (files != null)
			{
				viewModel.AddPhotosToPerson(files.ToList());
			}
		}

		private void OnScanClick(object sender, RoutedEventArgs e)
		{
			string file = WIAHelper.GetScannerOutputFile();
			if (!string.IsNullOrEmpty(file))
			{
				viewModel.AddPhotosToPerson(new List<string> { file });
			}
		}

		private void OnSetPrimaryClick(object sender, RoutedEventArgs e)
		{
			viewModel.AttachToPerson();
		}

		private void OnNoPrimaryClick(object sender, RoutedEventArgs e)
		{
			viewModel.ClearPrimaryImage();
		}

		private void OnDetectFaceClick(object sender, RoutedEventArgs e)
		{
			viewModel.AssignFaceToPerson();
		}

		private void OnSelectFaceClick(object sender, RoutedEventArgs e)
		{
			ImageHelper.ShowFacePicker(viewModel.CurrentPerson, Window.GetWindow(this));
		}

		private void OnNoCrestClick(object sender, RoutedEventArgs e)
		{
			viewModel.ClearFamilyCrest();
		}

		private void OnDeleteClick(object sender, RoutedEventArgs e)
		{
			viewModel.UnlinkMultimediaFromPeople();
		}

		private void OnPrintClick(object sender, RoutedEventArgs e)
		{
			viewModel.PrintSelection();
		}
	}
}
