using System.Windows.Controls;
using LocalizedResources = Telvozo.MyFamilyTreeLocalization.Properties.Resources;

namespace Navigation
{
	/// <summary>
	/// Shown while an action runs: the status of the action of
	/// <see cref="ViewNavigator.CurrentAction"/> (loading, saving or exporting), which
	/// <see cref="ViewNavigator.BeginAction"/> sets before it shows this screen.
	/// </summary>
	public partial class LoadingScreen : UserControl
	{
		public LoadingScreen()
		{
			InitializeComponent();
			ViewNavigator.ActionKind action = ViewNavigator.Instance.CurrentAction;
			StatusText.Text = action == ViewNavigator.ActionKind.Saving ? LocalizedResources.SavingStatus
				: action == ViewNavigator.ActionKind.ExportingGedcom ? LocalizedResources.ExportingStatus : LocalizedResources.LoadingStatus;
		}
	}
}
