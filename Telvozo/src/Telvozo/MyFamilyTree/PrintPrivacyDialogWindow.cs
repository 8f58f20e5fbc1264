using System;
using System.Windows;
using System.Windows.Controls;
using LocalizedResources = Telvozo.MyFamilyTreeLocalization.Properties.Resources;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// Asks before printing whether private information and living people are hidden. Continue
    /// stores the two choices in the printing settings and, when the user picks to use them each
    /// time, turns the prompt off; Cancel leaves the settings as they were.
    /// </summary>
    internal class PrintPrivacyDialogWindow : Window, IDisposable
    {
        private readonly CheckBox hidePrivateInformation;
        private readonly CheckBox hideLivingPeople;
        private readonly CheckBox useTheseSettingsEachTime;
        private readonly Button continueButton;

        public PrintPrivacyDialogWindow()
        {
            Title = LocalizedResources.Printers_Privacy;
            SizeToContent = SizeToContent.WidthAndHeight;
            ResizeMode = ResizeMode.NoResize;
            ShowInTaskbar = false;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;

            hidePrivateInformation = new CheckBox { Content = LocalizedResources.Printers_HidePrivateInformation, IsChecked = Properties.Settings.Default.Printing_HidePrivateInformation, Margin = new Thickness(0, 5, 0, 0) };
            hideLivingPeople = new CheckBox { Content = LocalizedResources.Printers_HideLivingPeople, IsChecked = Properties.Settings.Default.Printing_HideLivingPeople, Margin = new Thickness(0, 5, 0, 0) };
            useTheseSettingsEachTime = new CheckBox { Content = LocalizedResources.Printers_UseTheseSettingsEachTime, IsChecked = !Properties.Settings.Default.Printing_Prompt, Margin = new Thickness(0, 10, 0, 0) };

            continueButton = new Button { Content = LocalizedResources.Printers_Continue, IsDefault = true, MinWidth = 80, Margin = new Thickness(0, 0, 5, 0) };
            continueButton.Click += OnContinueClick;
            var cancelButton = new Button { Content = LocalizedResources.Printers_Cancel, IsCancel = true, MinWidth = 80 };

            var buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right, Margin = new Thickness(0, 15, 0, 0) };
            buttons.Children.Add(continueButton);
            buttons.Children.Add(cancelButton);

            var panel = new StackPanel { Margin = new Thickness(10) };
            panel.Children.Add(new TextBlock { Text = LocalizedResources.Printers_PrivacyInstruction, TextWrapping = TextWrapping.Wrap, MaxWidth = 400 });
            panel.Children.Add(hidePrivateInformation);
            panel.Children.Add(hideLivingPeople);
            panel.Children.Add(useTheseSettingsEachTime);
            panel.Children.Add(buttons);
            Content = panel;
        }

        private void OnContinueClick(object sender, RoutedEventArgs e)
        {
            var settings = Properties.Settings.Default;
            settings.Printing_HidePrivateInformation = hidePrivateInformation.IsChecked == true;
            settings.Printing_HideLivingPeople = hideLivingPeople.IsChecked == true;
            settings.Printing_Prompt = useTheseSettingsEachTime.IsChecked != true;
            settings.Save();
            DialogResult = true;
        }

        public void Dispose()
        {
            continueButton.Click -= OnContinueClick;
        }
    }
}
