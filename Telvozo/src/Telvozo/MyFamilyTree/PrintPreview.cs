using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using App.Printing;
using LocalizedResources = Telvozo.MyFamilyTreeLocalization.Properties.Resources;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// Shows the element it is handed as it will print, and prints it on the printer the user
	/// picks. Both modes print the element as it is shown. What it shows follows
	/// <see cref="PrintViewManager"/>: the preview, the pending print, the print in progress.
	/// </summary>
	internal class PrintPreview : DPIWindow
	{
		private readonly ScrollViewer preview;
		private readonly StackPanel buttons;
		private readonly TextBlock status;
		private PrintableElement element;
		private string title;

		public PrintPreview(PrintMode mode)
		{
			Width = 800;
			Height = 600;
			ShowInTaskbar = false;
			WindowStartupLocation = WindowStartupLocation.CenterOwner;

			preview = new ScrollViewer { HorizontalScrollBarVisibility = ScrollBarVisibility.Auto, VerticalScrollBarVisibility = ScrollBarVisibility.Auto };
			DockPanel panel = new DockPanel { Margin = new Thickness(10) };
			buttons = CreateButtonRow(LocalizedResources.Printers_Print, OnPrintClick, LocalizedResources.Printers_Cancel);
			DockPanel.SetDock(buttons, Dock.Bottom);
			panel.Children.Add(buttons);
			status = new TextBlock();
			DockPanel.SetDock(status, Dock.Top);
			panel.Children.Add(status);
			panel.Children.Add(preview);
			Content = panel;

			PrintViewManager.Instance.CurrentView = PrintViewManager.PrintView.PrintPreview;
			PrintViewManager.Instance.PropertyChanged += OnPrintViewChanged;
			Closed += (sender, e) => PrintViewManager.Instance.PropertyChanged -= OnPrintViewChanged;
			OnPrintViewChanged(this, null);
		}

		/// <summary>
		/// The preview's buttons while it is looked at; while the printer is chosen the print is
		/// pending, then the print is in progress (the element stays shown, as it is printed).
		/// </summary>
		private void OnPrintViewChanged(object sender, PropertyChangedEventArgs e)
		{
			PrintViewManager.PrintView view = PrintViewManager.Instance.CurrentView;
			buttons.Visibility = view == PrintViewManager.PrintView.PrintPreview ? Visibility.Visible : Visibility.Collapsed;
			status.Visibility = view == PrintViewManager.PrintView.PrintPreview ? Visibility.Collapsed : Visibility.Visible;
			status.Text = view == PrintViewManager.PrintView.PrintProgress ? LocalizedResources.Printers_Printing : LocalizedResources.Printers_PreparingPrint;
		}

		internal void Prepare(PrintableElement element, PrintSettings settings)
		{
			this.element = element;
			title = settings.Title;
			Title = settings.Title;
			if (settings.Font != null)
				FontFamily = settings.Font;
			preview.Content = element;
		}

		internal void Prepare(PrintableElement element, string title)
		{
			Prepare(element, new PrintSettings { Title = title });
		}

		private void OnPrintClick(object sender, RoutedEventArgs e)
		{
			if (element == null)
				return;

			PrintViewManager.Instance.CurrentView = PrintViewManager.PrintView.PrintPending;
			PrintDialog dialog = new PrintDialog();
			if (dialog.ShowDialog() != true)
			{
				PrintViewManager.Instance.CurrentView = PrintViewManager.PrintView.PrintPreview;
				return;
			}

			PrintViewManager.Instance.CurrentView = PrintViewManager.PrintView.PrintProgress;
			UIDispatcherHelper.DoEvents();
			dialog.PrintVisual(element, title ?? string.Empty);
			PrintViewManager.Instance.CurrentView = PrintViewManager.PrintView.PrintPreview;
			DialogResult = true;
		}
	}
}
