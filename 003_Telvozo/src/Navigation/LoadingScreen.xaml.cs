using System.Windows.Controls;

namespace Navigation
{
	/// <summary>
	/// Shown while an action runs (loading, saving, exporting): the action of
	/// <see cref="ViewNavigator.CurrentAction"/>.
	/// </summary>
	public partial class LoadingScreen : UserControl
	{
		public LoadingScreen()
		{
			InitializeComponent();
			DataContext = ViewNavigator.Instance;
		}
	}
}
