using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using LocalizedResources = Telvozo.MyFamilyTreeLocalization.Properties.Resources;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// The slideshow (F5) of the photos a multimedia page lists, each with its title: a click or a
	/// key shows the next one, Escape ends it.
	/// </summary>
	internal class SlideshowWindow : DPIWindow
	{
		private readonly List<string> paths;
		private readonly Dictionary<string, Tuple<string, bool>> titles;
		private readonly Image image = new Image();
		private readonly TextBlock title = new TextBlock { HorizontalAlignment = HorizontalAlignment.Center, Margin = new Thickness(5) };
		private int index = -1;

		private SlideshowWindow(MultimediaViewModel viewModel)
		{
			paths = viewModel.GetItemPaths();
			titles = viewModel.GetUniqueItemTitles();
			Title = LocalizedResources.Photos_Slideshow;
			WindowState = WindowState.Maximized;
			DockPanel panel = new DockPanel();
			DockPanel.SetDock(title, Dock.Bottom);
			panel.Children.Add(title);
			panel.Children.Add(image);
			Content = panel;
			MouseLeftButtonUp += (sender, e) => ShowNext();
			KeyDown += (sender, e) => { if (e.Key == Key.Escape) Close(); else ShowNext(); };
			ShowNext();
		}

		/// <summary>
		/// Shows the slideshow of the page's photos, when it lists any.
		/// </summary>
		internal static void Run(MultimediaViewModel viewModel, Window owner)
		{
			if (viewModel.GetItemPaths().Count == 0)
				return;

			using (SlideshowWindow window = new SlideshowWindow(viewModel) { Owner = owner })
			{
				window.ShowDialog();
			}
		}

		private void ShowNext()
		{
			index = (index + 1) % paths.Count;
			image.Source = new BitmapImage(new Uri(paths[index]));
			title.Text = titles[paths[index]].Item1;
		}
	}
}
