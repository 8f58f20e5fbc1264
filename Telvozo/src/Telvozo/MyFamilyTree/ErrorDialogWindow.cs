using System;
using System.Windows;
using System.Windows.Controls;
using ErrorReporting;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// Shows an error: the message, or the error's own message, over its details. An error shown
	/// here is queued for the error report when the dialog closes, with the screenshot taken
	/// before it opened.
	/// </summary>
	public class ErrorDialogWindow : DPIWindow
	{
		private readonly Exception error;
		private readonly bool isUnhandled;
		private readonly string screenshot;

		/// <summary>
		/// The dialog for the last error reported.
		/// </summary>
		public ErrorDialogWindow()
			: this(null, null, ReportingService.GetLastException(), true, null)
		{
		}

		public ErrorDialogWindow(string message, string details, Exception error, bool isUnhandled, string screenshot)
		{
			this.error = error;
			this.isUnhandled = isUnhandled;
			this.screenshot = screenshot;

			Title = (string)ReportingService.GetErrorTitle();
			Width = 480;
			SizeToContent = SizeToContent.Height;
			ResizeMode = ResizeMode.NoResize;
			WindowStartupLocation = WindowStartupLocation.CenterScreen;

			StackPanel panel = new StackPanel { Margin = new Thickness(12) };
			panel.Children.Add(new TextBlock { Text = message ?? error?.Message, TextWrapping = TextWrapping.Wrap });

			string detailText = details ?? error?.ToString();
			if (!string.IsNullOrEmpty(detailText))
				panel.Children.Add(new TextBox { Text = detailText, IsReadOnly = true, TextWrapping = TextWrapping.Wrap, MaxHeight = 200, VerticalScrollBarVisibility = ScrollBarVisibility.Auto, Margin = new Thickness(0, 8, 0, 0) });

			Button ok = new Button { Content = Telvozo.MyFamilyTreeLocalization.Properties.Resources.Dialogs_Close, IsDefault = true, IsCancel = true, MinWidth = 75, HorizontalAlignment = HorizontalAlignment.Right, Margin = new Thickness(0, 12, 0, 0) };
			ok.Click += (sender, e) => Close();
			panel.Children.Add(ok);

			Content = panel;
		}

		protected override void OnClosed(EventArgs e)
		{
			base.OnClosed(e);

			if (error != null)
				ReportingService.SubmitLog(error, !isUnhandled, screenshot);
		}
	}
}
