using System;
using System.Windows;
using System.Windows.Controls;
using LocalizedResources = Telvozo.MyFamilyTreeLocalization.Properties.Resources;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// Shown on the first run: asks which online services the program may use. OK stores the
    /// choices in the permission settings; closing the window otherwise leaves them as they were.
    /// </summary>
    internal class PermissionsDialogWindow : Window, IDisposable
    {
        private readonly CheckBox enableAutoUpdateCheck;
        private readonly CheckBox enableMapsGeocoding;
        private readonly Button okButton;

        public PermissionsDialogWindow()
        {
            Title = LocalizedResources.Dialogs_Permissions;
            SizeToContent = SizeToContent.WidthAndHeight;
            ResizeMode = ResizeMode.NoResize;
            ShowInTaskbar = false;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;

            enableAutoUpdateCheck = new CheckBox { Content = LocalizedResources.Dialogs_EnableAutoUpdateCheck, IsChecked = Properties.Settings.Default.Permissions_EnableAutoUpdateCheck, Margin = new Thickness(0, 10, 0, 0) };
            enableMapsGeocoding = new CheckBox { Content = LocalizedResources.Dialogs_EnableMapsAndGeocoding, IsChecked = Properties.Settings.Default.Permissions_EnableMapsGeocoding, Margin = new Thickness(0, 5, 0, 0) };

            okButton = new Button { Content = LocalizedResources.Dialogs_OK, IsDefault = true, MinWidth = 80 };
            okButton.Click += OnOkClick;

            var buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right, Margin = new Thickness(0, 15, 0, 0) };
            buttons.Children.Add(okButton);

            var panel = new StackPanel { Margin = new Thickness(10) };
            panel.Children.Add(new TextBlock { Text = LocalizedResources.Dialogs_PermissionsMessage, TextWrapping = TextWrapping.Wrap, MaxWidth = 400 });
            panel.Children.Add(enableAutoUpdateCheck);
            panel.Children.Add(enableMapsGeocoding);
            panel.Children.Add(buttons);
            Content = panel;
        }

        private void OnOkClick(object sender, RoutedEventArgs e)
        {
            var settings = Properties.Settings.Default;
            settings.Permissions_EnableAutoUpdateCheck = enableAutoUpdateCheck.IsChecked == true;
            settings.Permissions_EnableMapsGeocoding = enableMapsGeocoding.IsChecked == true;
            settings.Save();
            DialogResult = true;
        }

        public void Dispose()
        {
            okButton.Click -= OnOkClick;
        }
    }
}
