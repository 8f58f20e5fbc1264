using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using FamilyTree.Persistence;
using LocalizedResources = Telvozo.MyFamilyTreeLocalization.Properties.Resources;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// Shows a person's primary photo and lets the user draw the rectangle of the face by hand;
	/// the rectangle is kept on the person, in pixels of the photo.
	/// </summary>
	internal class FacePickerDialog : DPIWindow
	{
		private readonly Person person;
		private readonly Image image;
		private readonly Canvas overlay;
		private readonly Rectangle selection;
		private Point start;

		public FacePickerDialog(Person person)
		{
			this.person = person;

			SetDialogFrame(LocalizedResources.PersonDetails_AutoDetectFace, 520);

			image = new Image { Stretch = Stretch.Uniform, MaxHeight = 480 };
			Photo photo = person == null ? null : FamilyTreeContext.Instance.Multimedia.FirstOrDefault(file => file.Id == person.PrimaryImageId) as Photo;
			if (photo != null && photo.IsResolved)
			{
				BitmapImage bitmap = new BitmapImage();
				bitmap.BeginInit();
				bitmap.CacheOption = BitmapCacheOption.OnLoad;
				bitmap.UriSource = new Uri(photo.FullyQualifiedPath);
				bitmap.EndInit();
				image.Source = bitmap;
			}

			selection = new Rectangle { Stroke = Brushes.Red, StrokeThickness = 2, Visibility = Visibility.Collapsed };
			overlay = new Canvas { Background = Brushes.Transparent };
			overlay.Children.Add(selection);
			overlay.MouseLeftButtonDown += OnMouseDown;
			overlay.MouseMove += OnMouseMove;
			overlay.MouseLeftButtonUp += (sender, e) => overlay.ReleaseMouseCapture();

			Grid picture = new Grid { HorizontalAlignment = HorizontalAlignment.Center };
			picture.Children.Add(image);
			picture.Children.Add(overlay);

			StackPanel panel = new StackPanel { Margin = new Thickness(10) };
			panel.Children.Add(picture);
			panel.Children.Add(CreateButtonRow(LocalizedResources.Dialogs_OK, OnOkClick, LocalizedResources.Dialogs_Cancel));
			Content = panel;
		}

		private void OnMouseDown(object sender, MouseButtonEventArgs e)
		{
			start = e.GetPosition(overlay);
			overlay.CaptureMouse();
			SetSelection(start);
			selection.Visibility = Visibility.Visible;
		}

		private void OnMouseMove(object sender, MouseEventArgs e)
		{
			if (overlay.IsMouseCaptured)
				SetSelection(e.GetPosition(overlay));
		}

		private void SetSelection(Point end)
		{
			Canvas.SetLeft(selection, Math.Min(start.X, end.X));
			Canvas.SetTop(selection, Math.Min(start.Y, end.Y));
			selection.Width = Math.Abs(end.X - start.X);
			selection.Height = Math.Abs(end.Y - start.Y);
		}

		private void OnOkClick(object sender, RoutedEventArgs e)
		{
			BitmapSource bitmap = image.Source as BitmapSource;
			if (person != null && bitmap != null && selection.Visibility == Visibility.Visible && selection.Width > 0 && selection.Height > 0 && image.ActualWidth > 0)
			{
				// The photo is shown scaled down; the rectangle is turned into pixels of the photo.
				double scale = bitmap.PixelWidth / image.ActualWidth;
				person.Face = new FaceBox
				{
					X = (int)Math.Round(Canvas.GetLeft(selection) * scale),
					Y = (int)Math.Round(Canvas.GetTop(selection) * scale),
					Width = (int)Math.Round(selection.Width * scale),
					Height = (int)Math.Round(selection.Height * scale)
				};
				person.HasFace = true;
			}
			DialogResult = true;
		}
	}
}
