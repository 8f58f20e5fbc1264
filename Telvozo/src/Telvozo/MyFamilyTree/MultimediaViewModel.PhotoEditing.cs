using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.IO;
using Telvozo.MyFamilyTreeLocalization.Properties;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// Represents the VM for all media files in the application.
	/// </summary>
	public sealed partial class MultimediaViewModel : IdBase, IDisposable
	{
		/// <summary>
		/// Attach the event listeners to the current item.
		/// </summary>
		void SubscribeItemEvents()
		{
			if (this.currentItem == null)
				return;

			this.currentItem.PropertyChanged += OnCurrentItemHasChanged;

			this.currentItem.PackagedFile.PropertyChanged += OnCurrentItemPackagedFilePropertyChanged;

			// Properties2 shares the PackagedFile handler, so changes on either object are handled
			// the same way. UnsubscribeItemEvents must detach exactly this set from the same
			// currentItem before it is replaced, or the old item keeps this view model alive and
			// keeps raising events into it.
			this.currentItem.PackagedFile.Properties.PropertyChanged += OnCurrentItemPackagedFilePropertyChanged;

			this.currentItem.PackagedFile.Properties.PropertyChanged += OnCurrentItemPropertyChanged;
		}

		/// <summary>
		/// Undo the event listeners.
		/// </summary>
		void UnsubscribeItemEvents()
		{
			if (this.currentItem == null)
				return;

			this.currentItem.PropertyChanged -= OnCurrentItemHasChanged;

			this.currentItem.PackagedFile.PropertyChanged -= OnCurrentItemPackagedFilePropertyChanged;

			this.currentItem.PackagedFile.Properties.PropertyChanged -= OnCurrentItemPackagedFilePropertyChanged;

			this.currentItem.PackagedFile.Properties.PropertyChanged -= OnCurrentItemPropertyChanged;
		}

		/// <summary>
		/// Apply a color effect to the image.
		/// </summary>
		internal void ApplyColorFilter(PhotoColor colorComponent)
		{
			if (this.CurrentItem == null)
				return;

			if (!this.IsImage)
				return;

			var photo = this.CurrentItem.PackagedFile as Photo;
			if (photo == null)
				return;

			// Earlier brightness and contrast adjustments are cleared before the new file is
			// produced, so they are not shown on top of the newly edited image.
			ResetItemAdjustments();

			ResetFlags();

			RaiseAllPropertiesChanged();

			// The source is copied to a temporary file and the effect writes a new file in the
			// tree's multimedia folder, where SavePhoto points the photo, so the file the photo
			// currently points to is never overwritten. That file stays available for
			// RevertToOriginal.
			var filename = photo.GetNewFilePath();

			var tempFile = photo.GetTemporaryFilename();

			FileIo.FileHelpers.Copy(photo.FullyQualifiedPath, tempFile, false);

			PhotoEffects.PhotoEditor.ApplyColorEffect(tempFile, filename, colorComponent);

			SavePhoto(photo, filename, false);
		}

		/// <summary>
		/// Adjust the brightness and contrast of the image.
		/// </summary>
		/// <param name="magnitude">Adjustment increment</param>
		internal void AdjustBrightnessContrast(float magnitude = 1.0f, float blur = -5.0f, float mask = 14.0f)
		{
			if (this.CurrentItem == null)
				return;

			if (!this.IsImage)
				return;

			if (!(this.CurrentItem.PackagedFile is Photo))
				return;

			ResetFlags();

			RaiseAllPropertiesChanged();

			// Outside mode 30 each call sets absolute values, so repeated calls do not build up.
			// In mode 30 the step is added to the current values. With the defaults, two calls in
			// mode 30 give Brightness -10 and Contrast 28, while any other mode stays at -5 and
			// 14.
			if (this.adjustmentMode != 30)
			{
				this.CurrentItem.Brightness = blur * magnitude;

				this.CurrentItem.Contrast = mask * magnitude;
			}
			else
			{
				this.CurrentItem.Brightness = this.CurrentItem.Brightness + blur * magnitude;

				this.CurrentItem.Contrast = this.CurrentItem.Contrast + mask * magnitude;
			}
		}

		/// <summary>
		/// Rotate the image.
		/// </summary>
		internal void RotatePhoto(PhotoRotateFlip rotateFlip)
		{
			if (this.CurrentItem == null)
				return;

			if (!this.IsImage)
				return;

			var photo = this.CurrentItem.PackagedFile as Photo;
			if (photo == null)
				return;

			ResetItemAdjustments();

			ResetFlags();

			RaiseAllPropertiesChanged();

			// Rotation changes the image geometry, so stored face boxes no longer line up.
			// SavePhoto is therefore called with resetFaces set to true.
			var filename = photo.GetNewFilePath();

			var tempFile = photo.GetTemporaryFilename();

			FileIo.FileHelpers.Copy(photo.FullyQualifiedPath, tempFile, false);

			PhotoEffects.PhotoEditor.RotateFlipFile(tempFile, filename, rotateFlip);

			SavePhoto(photo, filename, true);
		}

		/// <summary>
		/// Fix red-eye at the given location.
		/// </summary>
		internal void CorrectRedEye(double x, double y)
		{
			ShowRedEye = false;

			if (this.CurrentItem == null)
				return;

			if (!this.IsImage)
				return;

			var photo = this.CurrentItem.PackagedFile as Photo;
			if (photo == null)
				return;

			ResetItemAdjustments();

			ResetFlags();

			RaiseAllPropertiesChanged();

			var filename = photo.GetNewFilePath();

			var tempFile = photo.GetTemporaryFilename();

			FileIo.FileHelpers.Copy(photo.FullyQualifiedPath, tempFile, false);

			PhotoEffects.PhotoEditor.ApplyMosaicFile(tempFile, filename, x, y);

			SavePhoto(photo, filename, false);
		}

		/// <summary>
		/// Crop the image.
		/// </summary>
		internal void CropPhoto(Rect rect)
		{
			EnableCrop = false;

			if (this.CurrentItem == null)
				return;

			if (!this.IsImage)
				return;

			var photo = this.CurrentItem.PackagedFile as Photo;
			if (photo == null)
				return;

			ResetItemAdjustments();

			ResetFlags();

			RaiseAllPropertiesChanged();

			var filename = photo.GetNewFilePath();

			var tempFile = photo.GetTemporaryFilename();

			FileIo.FileHelpers.Copy(photo.FullyQualifiedPath, tempFile, false);

			// Cropping moves image coordinates, so face boxes are reset on save as they are for
			// rotation.
			PhotoEffects.PhotoEditor.CropFile(tempFile, filename, rect.X, rect.Y, rect.Width, rect.Height);

			SavePhoto(photo, filename, true);
		}

		/// <summary>
		/// Store the edited photo and refresh the people using it.
		/// </summary>
		/// <param name="photo"></param>
		internal void SavePhoto(Photo photo, string path, bool resetFaces = false)
		{
			// If the editor produced no output file, or the file is still locked, the photo keeps
			// its current path and nothing is refreshed.
			if (!FileIo.FileHelpers.FileExists(path))
				return;

			// The first saved edit records the pre-edit path as the original. Later edits leave it
			// alone, so revert always goes back to the first version and not to the previous edit.
			if (string.IsNullOrEmpty(photo.OriginalFileName))
				photo.OriginalFileName = photo.RelativePath;

			if (FileIo.FileHelpers.IsLocked(path))
				return;

			// Update path

			photo.RelativePath = Path.Combine(Localization3.StringTable.Get(137486), Path.GetFileName(path));

			// The thumbnail path is cleared so that a stale thumbnail of the old file is not
			// shown.
			photo.ThumbnailRelativePath = null;

			// Only people whose Id matches the photo's ParentId are refreshed. A person who merely
			// lists the photo among their media is not touched here.
			foreach (var person1 in global::FamilyTree.Persistence.FamilyTreeContext.Instance.People.Where(x => string.CompareOrdinal(x.Id, photo.ParentId) == 0))
			{
				if (resetFaces)
				{
					person1.Face = null;
					person1.HasFace = false;
				}

				person1.OnPropertyChanged(Localization3.StringTable.Get(157258));

				person1.OnPropertyChanged(Localization3.StringTable.Get(50044));
			}

			this.CurrentItem.OnPropertyChanged(Localization3.StringTable.Get(207916));

			// Update cache

			this.CurrentItem.PackagedFile.OnPropertyChanged(nameof(PackagedFile.Size));

			this.CurrentItem.PackagedFile.OnPropertyChanged(Localization3.StringTable.Get(207988));

			this.CurrentItem.PackagedFile.OnPropertyChanged(Localization3.StringTable.Get(206282));

			this.CurrentItem.PackagedFile.OnPropertyChanged(Localization3.StringTable.Get(209254));

			this.CurrentItem.PackagedFile.OnPropertyChanged(Localization3.StringTable.Get(158422));
		}

		/// <summary>
		/// Revert changes.
		/// </summary>
		internal void RevertToOriginal()
		{
			if (this.CurrentItem == null)
				return;

			if (!this.IsImage)
				return;

			var photo = this.CurrentItem.PackagedFile as Photo;
			if (photo != null)
			{
				// point the photo back to the original file; a photo never edited has none
				// recorded and keeps the file it points to //

				if (!string.IsNullOrEmpty(photo.OriginalFileName))
					photo.RelativePath = photo.OriginalFileName;

				ResetItemAdjustments();
			}

			this.CurrentItem.OnPropertyChanged(Localization3.StringTable.Get(207916));

			this.CurrentItem.PackagedFile.OnPropertyChanged(nameof(PackagedFile.Size));

			this.CurrentItem.PackagedFile.OnPropertyChanged(Localization3.StringTable.Get(207988));

			this.CurrentItem.PackagedFile.OnPropertyChanged(Localization3.StringTable.Get(206282));

			this.CurrentItem.PackagedFile.OnPropertyChanged(Localization3.StringTable.Get(209254));

			this.CurrentItem.PackagedFile.OnPropertyChanged(Localization3.StringTable.Get(158422));
		}

		/// <summary>
		/// Open the current file if the privacy settings allow it.
		/// </summary>
		internal void CheckFileAccess()
		{
			if (this.CurrentItem == null)
				return;

			// Only a result of exactly true continues. Both false and a null (cancelled) answer
			// abort.
			if (PersonVisibility.PrivacyFilter.ConfirmPrintPrivacy() != true)
				return;

			// The file is opened only when IsPackagedFileVisible returns true. Any other result
			// shows the warning and stops.
			if (!PersonVisibility.PrivacyFilter.IsPackagedFileVisible(this.CurrentItem.PackagedFile, true))
			{
				MessageBox.WPFMessageBox.Show(Resources.Dialogs_OrphanedCitation, Resources.Dialogs_Orphaned, MessageBoxButton.OK, MessageBoxImage.Exclamation);
				return;
			}

			FileIo.FileHelpers.Open(this.CurrentItem.PackagedFile.FullyQualifiedPath);
		}

		/// <summary>
		/// Print the selected photos.
		/// </summary>
		internal void PrintSelection()
		{
			if (!ScannerInterop.ScannerDialogs.TryInitializeWia())
				return;

			if (PersonVisibility.PrivacyFilter.ConfirmPrintPrivacy() != true)
				return;

			// Only selected photos are printed, using their low-resolution paths. Items that are
			// null or are not photos are skipped.
			var filenames = this.itemSource.Items.Where(item => (item != null) && (item.Selected) && (item.PackagedFile is Photo)).Select(item => ((Photo)item.PackagedFile).LowResolutionFullyQualifiedPath).ToList();

			if (!filenames.Any())
			{
				MessageBox.WPFMessageBox.Show(Resources.Dialogs_PrintNothingSelected, Resources.Dialogs_Print, MessageBoxButton.OK, MessageBoxImage.Exclamation);
				return;
			}

			ScannerInterop.ScannerDialogs.PrintPhotos(filenames);
		}

		/// <summary>
		/// Import an acquired file into the media collection.
		/// </summary>
		internal void ShareSelection()
		{
			if (!ScannerInterop.ScannerDialogs.TryConnectScanner())
				return;

			var filename = ScannerInterop.ScannerDialogs.AcquireScannedFile();

			ImportMultimediaFiles(new List<string>() { filename });
		}

		/// <summary>
		/// Unset primary portrait image for person
		/// </summary>
		internal void ClearPrimaryImage()
		{
			if (this.currentItem == null)
				return;

			// Portrait and crest changes happen only when editFlags equals exactly Sharpness, not
			// when that flag is merely among others.
			if (this.editFlags != 10)
				return;

			this.itemSource.RefreshItem(this.currentItem.PackagedFile.FullyQualifiedPath);

			this.currentItem.Person.HasFace = false;

			this.currentItem.Person.Face = null;

			this.currentItem.Person.PrimaryImageId = string.Empty;

			SaveChanges();
		}

		/// <summary>
		/// Set primary portrait image and face for person
		/// </summary>
		internal void AssignFaceToPerson()
		{
			if (this.currentItem == null)
				return;

			if (this.editFlags != 10)
				return;

			this.itemSource.RefreshItem(this.currentItem.PackagedFile.FullyQualifiedPath);

			var person = this.currentItem.Person;

			// The old face data is cleared first, so a failed detection never leaves a face box
			// that belongs to the previous portrait.
			person.HasFace = false;
			person.Face = null;
			// The Id is added every time this runs, so repeated calls can add it to the person's
			// media more than once if that collection allows duplicates.
			person.Multimedia.Add(this.currentItem.PackagedFile.Id);
			person.PrimaryImageId = this.currentItem.PackagedFile.Id;

			// PrimaryImageId was just set to the file Id, so this is false only when that Id is
			// null or empty.
			if (!string.IsNullOrEmpty(person.PrimaryImageId))
			{
				var photo = global::FamilyTree.Persistence.FamilyTreeContext.Instance.Multimedia.FirstOrDefault(packagedFile => packagedFile.Id == this.currentItem.PackagedFile.Id) as Photo;
				if (photo != null && photo.IsResolved)
				{
					var faceBox = FaceDetection.FaceLocator.DetectMainFace(photo.FullyQualifiedPath, 3d);

					if (faceBox != null)
					{
						person.HasFace = true;
						person.Face = faceBox;
					}
					else
					{
						// When no face is detected automatically, the user picks the face by hand.
						// The dialog is built for the context's current person, which may differ
						// from the item's person.
						var picker = new FacePickerDialog(global::FamilyTree.Persistence.FamilyTreeContext.Instance.People.Current);
						picker.Owner = Application.Current.MainWindow;
						picker.ShowDialog();
						picker.Dispose();
					}

					person.OnPropertyChanged(Localization3.StringTable.Get(157258));

					person.OnPropertyChanged(Localization3.StringTable.Get(50044));
				}
			}

			// The collection is reloaded before saving, so the view shows the new portrait
			// assignment.
			ReloadMultimediaCollection();

			SaveChanges();
		}

		/// <summary>
		/// Unset crest image for person
		/// </summary>
		internal void ClearFamilyCrest()
		{
			if (this.currentItem == null)
				return;

			if (this.editFlags != 10)
				return;

			this.itemSource.RefreshItem(this.currentItem.PackagedFile.FullyQualifiedPath);

			this.currentItem.Person.FamilyCrestId = string.Empty;

			SaveChanges();
		}

		/// <summary>
		/// Set primary portrait image for person
		/// </summary>
		internal void AttachToPerson()
		{
			if (this.currentItem == null)
				return;

			if (this.editFlags != 10)
				return;

			this.itemSource.RefreshItem(this.currentItem.PackagedFile.FullyQualifiedPath);

			var person = this.currentItem.Person;
			person.Multimedia.Add(this.currentItem.PackagedFile.Id);
			person.PrimaryImageId = this.currentItem.PackagedFile.Id;

			ReloadMultimediaCollection();

			SaveChanges();
		}

		// Hidden-string lookup: gives the placeholder "s" + id (no texts are decoded).
		internal static string DecodeString(int id)
		{
			return (string)btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.appo(id);
		}

		// Hidden-string lookup: gives the placeholder "s" + id (no texts are decoded).
		internal static string LookupString(int id)
		{
			return (string)btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.appo(id);
		}
	}
}
