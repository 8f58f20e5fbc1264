using System;
using System.Windows;
using System.Windows.Controls;
using Licensing;
using LocalizedResources = Telvozo.MyFamilyTreeLocalization.Properties.Resources;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// The program's and the language pack's versions with their update notices, kept current
	/// while shown (<see cref="UpdateManager"/>), a new check for updates, and the kind of licence
	/// (<see cref="LicenseInfo"/>).
	/// </summary>
	public partial class AboutScreen : UserControl
	{
		public AboutScreen()
		{
			InitializeComponent();
			LicenceText.Text = LicenseInfo.IsOrganization ? LocalizedResources.About_OrganizationalLicense : LocalizedResources.About_PersonalLicense;
			ShowUpdateStatus(null, EventArgs.Empty);
			Loaded += (sender, e) => UpdateManager.UpdateStatusChanged += ShowUpdateStatus;
			Unloaded += (sender, e) => UpdateManager.UpdateStatusChanged -= ShowUpdateStatus;
		}

		private void ShowUpdateStatus(object sender, EventArgs e)
		{
			ApplicationStatusText.Text = UpdateManager.ApplicationUpdateStatusAsText;
			LanguagePackStatusText.Text = UpdateManager.LanguagePackUpdateStatusAsText;
		}

		private void OnCheckForUpdatesClick(object sender, RoutedEventArgs e)
		{
			UpdateManager.CheckForUpdates();
		}
	}
}
