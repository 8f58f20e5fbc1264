using System.ComponentModel;
using DetailsNavigation;
using Localization3;
using Navigation;

namespace Telvozo.MyFamilyTree
{
	public class DetailsEditViewModel : DetailsViewModelBase
	{
		public DetailsEditViewModel()
		{
			this.SaveEventArguments(ViewNavigator.ViewName.Chart);
			this.SaveEventArguments(PersonDetailsState.DetailsView.DetailsEdit);
		}

		internal void AddFact()
		{
			var person = this.CurrentPerson;
			// With no current person nothing is added.
			if (person != null)
			{
				var facts = person.Facts;
				var fact = new Fact();
				fact.Tag = "Description";
				fact.IsPrimary = true;
				facts.Add(fact);

				// Facts is changed in place, so the property change is raised by hand.
				this.CurrentPerson.OnPropertyChanged("Facts");
				this.CurrentPerson.OnPropertyChanged(StringTable.cwao(49668));
			}
		}
	}
}
