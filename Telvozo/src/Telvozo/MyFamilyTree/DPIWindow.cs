using System;
using System.Windows;
using System.Windows.Controls;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// The base of the program's dialogs. Help is offered only inside one. A dialog is disposed
	/// once it is closed, which lets go of its content and data.
	/// </summary>
	public class DPIWindow : Window, IDisposable
	{
		/// <summary>
		/// The screen's pixels per inch on this window's monitor (96 at 100% scaling, 144 at
		/// 150%), by which monitor pixels are turned into device-independent units.
		/// </summary>
		internal double PixelsPerInch => System.Windows.Media.VisualTreeHelper.GetDpi(this).PixelsPerInchX;

		/// <summary>The window's present width in monitor pixels.</summary>
		internal double CurrentWidthInPixels => ActualWidth * System.Windows.Media.VisualTreeHelper.GetDpi(this).DpiScaleX;

		/// <summary>The window's present height in monitor pixels.</summary>
		internal double CurrentHeightInPixels => ActualHeight * System.Windows.Media.VisualTreeHelper.GetDpi(this).DpiScaleY;

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Lays the dialog out as the file dialogs are: a fixed width, as tall as its content, not
		/// resizable, centred on its owner.
		/// </summary>
		protected void SetDialogFrame(string title, double width)
		{
			Title = title;
			Width = width;
			SizeToContent = SizeToContent.Height;
			ResizeMode = ResizeMode.NoResize;
			ShowInTaskbar = false;
			WindowStartupLocation = WindowStartupLocation.CenterOwner;
		}

		/// <summary>
		/// The row at the foot of a dialog: its default button, then the button that cancels.
		/// </summary>
		protected static StackPanel CreateButtonRow(string acceptText, RoutedEventHandler accept, string cancelText)
		{
			Button acceptButton = new Button { Content = acceptText, IsDefault = true, MinWidth = 80, Margin = new Thickness(0, 0, 5, 0) };
			acceptButton.Click += accept;
			StackPanel buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right, Margin = new Thickness(0, 15, 0, 0) };
			buttons.Children.Add(acceptButton);
			buttons.Children.Add(new Button { Content = cancelText, IsCancel = true, MinWidth = 80 });
			return buttons;
		}

		/// <summary>
		/// Lets the user pick a folder; the folder given is kept when the choice is cancelled.
		/// </summary>
		protected static string ChooseFolder(string folder)
		{
			using (System.Windows.Forms.FolderBrowserDialog dialog = new System.Windows.Forms.FolderBrowserDialog { SelectedPath = folder })
			{
				return dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK ? dialog.SelectedPath : folder;
			}
		}

		protected virtual void Dispose(bool disposing)
		{
			if (!disposing)
				return;

			DataContext = null;
			Content = null;
		}
	}
}
