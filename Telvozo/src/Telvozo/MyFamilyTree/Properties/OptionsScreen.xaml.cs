using System;
using System.Windows;
using System.Windows.Controls;

namespace Telvozo.MyFamilyTree.Properties
{
	/// <summary>
	/// The program's options, bound both ways to <see cref="Settings.Default"/> (the settings the
	/// date display, the living estimate, the recent files and the theme read), saved by
	/// <see cref="SettingsManager.SaveSettings"/> when the screen is left; Revert resets them all.
	/// </summary>
	public partial class OptionsScreen : UserControl
	{
		public OptionsScreen()
		{
			InitializeComponent();
			TimeFormatBox.ItemsSource = Enum.GetValues(typeof(TimeFormat));
			DataContext = Settings.Default;
			Unloaded += (sender, e) => SettingsManager.SaveSettings();
		}

		private void OnRevertClick(object sender, RoutedEventArgs e)
		{
			SettingsManager.ResetAllSettings();
		}
	}
}
