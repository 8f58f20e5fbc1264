using System;
using System.ComponentModel;
using System.Windows;

using FamilyTree.Persistence;

namespace Telvozo.MyFamilyTree
{
	public sealed class FamilyCrestViewModel : PropertyChangedBase
	{
		Person person;

		public FamilyCrestViewModel()
		{
			// The crest follows the current person: a change of the tree's current person (a change
			// notice of its people) runs Instance_Changed, which takes the present one now.
			((INotifyPropertyChanged)FamilyTreeContext.Instance.People).PropertyChanged += this.Instance_Changed;
			this.Instance_Changed(this, EventArgs.Empty);
		}

		/// <summary>
		/// Stops following the current person, once the screen that shows the crest is gone.
		/// </summary>
		internal void Detach()
		{
			((INotifyPropertyChanged)FamilyTreeContext.Instance.People).PropertyChanged -= this.Instance_Changed;
			if (this.person != null)
			{
				this.person.PropertyChanged -= this.Person_PropertyChanged;
			}
		}

		public string FamilyCrest
		{
			get
			{
				// Returns an empty string when there is no current person or no crest, never null.
				return this.person?.FamilyCrest?.FullyQualifiedPath ?? string.Empty;
			}
		}

		void Instance_Changed(object sender, EventArgs e)
		{
			// Unhooks the previous person first so a replaced person no longer raises FamilyCrest
			// here.
			if (this.person != null)
			{
				this.person.PropertyChanged -= this.Person_PropertyChanged;
			}
			this.person = FamilyTreeContext.Instance.People.Current;
			if (this.person != null)
			{
				this.person.PropertyChanged += this.Person_PropertyChanged;
			}
			// Raised even when the current person is unchanged or null, so bindings always
			// refresh.
			this.OnPropertyChanged("FamilyCrest");
		}

		void Person_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if ((e.PropertyName == "FamilyCrest"))
			{
				this.OnPropertyChanged("FamilyCrest");
			}
		}
	}
}
