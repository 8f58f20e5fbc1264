using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using LocalizedResources = Telvozo.MyFamilyTreeLocalization.Properties.Resources;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// Imports a Family Tree Maker file: the user picks the encoding of its texts, seeing the names
	/// the file holds decoded with it, then imports it. Closing the dialog without importing goes
	/// back to the start screen.
	/// </summary>
	public class ImportFTWDialog : DPIWindow
	{
		private readonly ImportFTWViewModel viewModel;
		private bool imported;

		public ImportFTWDialog(string fileName)
		{
			viewModel = new ImportFTWViewModel(fileName);
			DataContext = viewModel;

			Title = LocalizedResources.Dialogs_Import;
			Width = 480;
			SizeToContent = SizeToContent.Height;
			ResizeMode = ResizeMode.NoResize;
			ShowInTaskbar = false;
			WindowStartupLocation = WindowStartupLocation.CenterOwner;

			ComboBox encodings = new ComboBox { ItemsSource = viewModel.Encodings, Margin = new Thickness(0, 5, 0, 0) };
			encodings.SetBinding(ComboBox.SelectedItemProperty, new Binding(nameof(ImportFTWViewModel.SelectedEncodingName)) { Mode = BindingMode.TwoWay });

			TextBox preview = new TextBox { IsReadOnly = true, TextWrapping = TextWrapping.NoWrap, Height = 200, HorizontalScrollBarVisibility = ScrollBarVisibility.Auto, VerticalScrollBarVisibility = ScrollBarVisibility.Auto, Margin = new Thickness(0, 10, 0, 0) };
			preview.SetBinding(TextBox.TextProperty, new Binding(nameof(ImportFTWViewModel.PreviewText)) { Mode = BindingMode.OneWay });
			preview.SetBinding(UIElement.VisibilityProperty, new Binding(nameof(ImportFTWViewModel.ShowPreview)) { Converter = new BooleanToVisibilityConverter() });

			Button import = new Button { Content = LocalizedResources.Dialogs_Import, IsDefault = true, MinWidth = 80, Margin = new Thickness(0, 0, 5, 0) };
			import.Click += OnImportClick;
			Button cancel = new Button { Content = LocalizedResources.Dialogs_Cancel, IsCancel = true, MinWidth = 80 };

			StackPanel buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right, Margin = new Thickness(0, 15, 0, 0) };
			buttons.Children.Add(import);
			buttons.Children.Add(cancel);

			StackPanel panel = new StackPanel { Margin = new Thickness(10) };
			panel.Children.Add(new TextBlock { Text = LocalizedResources.Dialogs_ChooseEncoding, TextWrapping = TextWrapping.Wrap });
			panel.Children.Add(encodings);
			panel.Children.Add(preview);
			panel.Children.Add(buttons);
			Content = panel;
		}

		private void OnImportClick(object sender, RoutedEventArgs e)
		{
			imported = true;
			DialogResult = true;
			viewModel.Import();
		}

		protected override void OnClosed(EventArgs e)
		{
			base.OnClosed(e);

			if (!imported)
				viewModel.Close();
		}
	}
}
