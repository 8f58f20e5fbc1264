using System.IO;
using System.Windows;
using System.Windows.Controls;
using App.Passwords;
using FamilyTree.Persistence;
using FileCommands;
using Navigation;
using LocalizedResources = Telvozo.MyFamilyTreeLocalization.Properties.Resources;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// The password and protection views, whose screens are lost, as a dialog the main window
	/// opens when the file workflow shows them. The Password view's input step opens the pending
	/// protected file with the password; its create step gives the pending protected save its
	/// password; the Protection view ties the saved tree to its owner's password and saves it.
	/// Cancelling drops the pending state and leaves the view, as the workflow's screens do.
	/// </summary>
	internal class PasswordDialog : DPIWindow
	{
		private readonly bool input;
		private readonly bool protection;
		private readonly PasswordBox password = new PasswordBox { Margin = new Thickness(0, 5, 0, 0) };
		private readonly PasswordBox confirm = new PasswordBox { Margin = new Thickness(0, 5, 0, 0) };
		private readonly TextBlock mismatch = new TextBlock { Text = LocalizedResources.Password_PasswordsDoNotMatch, Visibility = Visibility.Collapsed, Margin = new Thickness(0, 5, 0, 0) };

		public PasswordDialog(ViewNavigator.ViewName view)
		{
			protection = view == ViewNavigator.ViewName.Protection;
			input = !protection && PasswordViewModel.Instance.CurrentView == PasswordViewModel.PasswordView.PasswordInput;

			StackPanel panel = new StackPanel { Margin = new Thickness(10) };
			if (input)
			{
				SetDialogFrame(LocalizedResources.Dialogs_Password, 380);
				panel.Children.Add(new TextBlock { Text = LocalizedResources.Password_EnterPasswordFor + " " + Path.GetFileName(FileWorkflow.GetExportState().GetSavePath()), TextWrapping = TextWrapping.Wrap });
				panel.Children.Add(password);
			}
			else
			{
				SetDialogFrame(protection ? LocalizedResources.MainWindow_ProtectFile : LocalizedResources.Password_ChooseAPassword, 380);
				panel.Children.Add(new TextBlock { Text = LocalizedResources.Password_NewPassword });
				panel.Children.Add(password);
				panel.Children.Add(new TextBlock { Text = LocalizedResources.Password_Confirm, Margin = new Thickness(0, 10, 0, 0) });
				panel.Children.Add(confirm);
				panel.Children.Add(mismatch);
			}
			string accept = input ? LocalizedResources.Password_Open : protection ? LocalizedResources.Password_Protect : LocalizedResources.Password_Save;
			panel.Children.Add(CreateButtonRow(accept, OnAcceptClick, LocalizedResources.Password_Cancel));
			Content = panel;
			Loaded += (sender, e) => password.Focus();
		}

		private void OnAcceptClick(object sender, RoutedEventArgs e)
		{
			if (!input && password.Password != confirm.Password)
			{
				mismatch.Visibility = Visibility.Visible;
				return;
			}
			DialogResult = true;

			if (input)
			{
				FileWorkflow.SetPendingFile(password.SecurePassword);
			}
			else if (protection)
			{
				ProtectionHandler.NewOwnership(FamilyTreeContext.Instance.Family, password.Password);
				FileWorkflow.SaveCurrentFile();
			}
			else
			{
				FileWorkflow.SetPasswordAndSave(password.SecurePassword);
			}
		}

		protected override void OnClosed(System.EventArgs e)
		{
			base.OnClosed(e);
			if (DialogResult == true)
			{
				return;
			}
			// As the workflow's own screens back out: the pending state goes, and the chart shows,
			// or the Welcome view when no tree is open.
			FileWorkflow.GetExportState().ResetExportSettings();
			ViewNavigator.NavigateTo(FamilyTreeContext.Instance.People.Count == 0 ? ViewNavigator.ViewName.Welcome : ViewNavigator.ViewName.Chart);
		}
	}
}
