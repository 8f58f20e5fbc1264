using System.Windows;
using System.Windows.Controls;
using Navigation;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// The first person of a new tree: names, surname, sex and birth place fill a new person as
	/// the readers create one, Add puts it in the open tree as the current person and shows the
	/// chart, Cancel goes back to the Welcome view as the workflow's screens do.
	/// </summary>
	public partial class NewFamilyScreen : UserControl
	{
		private readonly Person person = Person.NewPersonWithEmptyName();

		public NewFamilyScreen()
		{
			InitializeComponent();
			DataContext = person;
		}

		private void OnAddClick(object sender, RoutedEventArgs e)
		{
			NewFamilyHelper.AddFirstPerson(person, BirthDateBox.Text);
			ViewNavigator.NavigateTo(ViewNavigator.ViewName.Chart);
		}

		private void OnCancelClick(object sender, RoutedEventArgs e)
		{
			ViewNavigator.ResetToWelcome();
		}
	}
}
