using System.Windows;
using System.Windows.Controls;
using App.Printing;
using LocalizedResources = Telvozo.MyFamilyTreeLocalization.Properties.Resources;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// Shows the element it is handed as it will print, and prints it on the printer the user
	/// picks. Both modes print the element as it is shown.
	/// </summary>
	internal class PrintPreview : DPIWindow
	{
		private readonly ScrollViewer preview;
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
			StackPanel buttons = CreateButtonRow(LocalizedResources.Dialogs_Export, OnPrintClick, LocalizedResources.Printers_Cancel);
			DockPanel.SetDock(buttons, Dock.Bottom);
			panel.Children.Add(buttons);
			panel.Children.Add(preview);
			Content = panel;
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

			PrintDialog dialog = new PrintDialog();
			if (dialog.ShowDialog() != true)
				return;

			dialog.PrintVisual(element, title ?? string.Empty);
			DialogResult = true;
		}
	}
}
