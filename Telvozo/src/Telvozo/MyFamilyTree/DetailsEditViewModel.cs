using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DateConversion;
using DetailsNavigation;
using FamilyTree.Persistence;
using FamilyTreeLoading;
using FileIo2;
using Localization3;
using Navigation;
using Telvozo.FamilyTreeQueries;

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

		/// <summary>
		/// Gives the fact the day the date editor shows, as an exact Gregorian date. A day equal
		/// to the first day of the fact's date leaves the date as it is, so an about or a range
		/// date stays until another day is picked.
		/// </summary>
		internal static void SetFactDate(Fact fact, DateTime? day)
		{
			if (fact != null && day.HasValue && day != fact.FactDate?.DateTime)
				fact.FactDate = DateHelper.ToEarliestCustomDate(new[] { day.Value });
		}

		/// <summary>The link a new relative takes: a father or a mother is a parent.</summary>
		internal static ExistingRelationshipOption AsExisting(AddRelationshipOption option)
		{
			switch (option)
			{
				case AddRelationshipOption.Spouse:
					return ExistingRelationshipOption.SpousePartner;
				case AddRelationshipOption.Child:
					return ExistingRelationshipOption.Child;
				case AddRelationshipOption.Sibling:
					return ExistingRelationshipOption.Sibling;
				default:
					return ExistingRelationshipOption.Parent;
			}
		}

		/// <summary>
		/// Puts the new person in the tree as the current person's father, mother, spouse, child
		/// or sibling; a new father is male and a new mother female.
		/// </summary>
		internal void AddRelative(AddRelationshipOption option, Person relative)
		{
			if (option == AddRelationshipOption.Father)
				relative.Sex = Sex.Male;
			else if (option == AddRelationshipOption.Mother)
				relative.Sex = Sex.Female;
			FamilyTreeContext.Instance.People.Add(relative);
			ConnectExisting(relative, AsExisting(option));
		}

		/// <summary>
		/// Links a person of the tree to the current person through the tree writer: as a parent,
		/// a spouse, a child, or a sibling (a child of each of the current person's parents).
		/// The tree's links are then listed again on each person they join.
		/// </summary>
		internal void ConnectExisting(Person relative, ExistingRelationshipOption option)
		{
			Person person = this.CurrentPerson;
			DataCollection family = FamilyTreeContext.Instance.Family;
			List<Person> linked = new List<Person> { person, relative };
			switch (option)
			{
				case ExistingRelationshipOption.Parent:
					FamilyTreeWriter.AddParentChildLink(family, relative, person, ParentChildModifier.Natural, null, null, null);
					break;
				case ExistingRelationshipOption.SpousePartner:
					FamilyTreeWriter.AddSpouseRelationship(family, person, relative, SpouseRelationshipStatus.Current, null, null, null, null, null, null, null, null, null, null, null, null, null, null);
					break;
				case ExistingRelationshipOption.Child:
					FamilyTreeWriter.AddChild(family, person, relative, ParentChildModifier.Natural, null, null, null);
					break;
				case ExistingRelationshipOption.Sibling:
					// Siblings are children of the same parents: a person with none takes the
					// sibling's, else an unnamed father and mother, as the upgrade of older trees
					// gives siblings without parents (FamilyTreeExporter.AddFamilyMembers).
					if (!person.HasParents)
						foreach (Person parent in relative.HasParents ? relative.Parents : NewParents(family))
							FamilyTreeWriter.AddChild(family, parent, person, ParentChildModifier.Natural, null, null, null);
					linked.AddRange(person.Parents);
					foreach (Person parent in person.Parents.Except(relative.Parents))
						FamilyTreeWriter.AddChild(family, parent, relative, ParentChildModifier.Natural, null, null, null);
					break;
			}
			foreach (Person each in linked)
				FamilyTreeLoader2.LinkPersonRelationships(each, family);
		}

		/// <summary>A married father and mother with empty names, new in the tree.</summary>
		private static List<Person> NewParents(DataCollection family)
		{
			Person father = Person.NewPersonWithEmptyName();
			father.Sex = Sex.Male;
			Person mother = Person.NewPersonWithEmptyName();
			mother.Sex = Sex.Female;
			family.PeopleCollection.Add(father);
			family.PeopleCollection.Add(mother);
			FamilyTreeWriter.AddSpouseRelationship(family, father, mother, SpouseRelationshipStatus.Current, null, null, null, null, null, null, null, null, null, null, null, null, null, null);
			return new List<Person> { father, mother };
		}

		/// <summary>
		/// Makes the name the current person's primary name: it is ticked and the others are
		/// not, and the person's one primary name is then fixed on it.
		/// </summary>
		internal void SetPrimaryName(Name name)
		{
			foreach (Name other in this.CurrentPerson.Names.Names)
				other.IsPrimary = other == name;
			this.CurrentPerson.FixPrimaryName();
		}

		/// <summary>
		/// Moves a child of the current person one place up (-1) or down (1) among the children,
		/// in their order, and numbers every child's birth order in the new order.
		/// </summary>
		internal void MoveChild(Person child, int by)
		{
			List<Person> children = RelationshipQueries.GetParentChildLinksOrdered(this.CurrentPerson).Select(l => l.Child).Distinct().ToList();
			int place = children.IndexOf(child) + by;
			if (child == null || place < 0 || place >= children.Count)
				return;
			children.Remove(child);
			children.Insert(place, child);
			for (int i = 0; i < children.Count; i++)
				children[i].BirthOrder = i;
		}

		/// <summary>
		/// Moves a spouse of the current person one place up (-1) or down (1) among the couples,
		/// and numbers the current person's side of every couple in the new order.
		/// </summary>
		internal void MoveSpouse(Person spouse, int by)
		{
			Person person = this.CurrentPerson;
			List<SpouseLink> couples = RelationshipQueries.GetSpouseRelationships(person).ToList();
			SpouseLink couple = couples.FirstOrDefault(l => l.GetOtherPerson(person) == spouse);
			int place = couples.IndexOf(couple) + by;
			if (couple == null || place < 0 || place >= couples.Count)
				return;
			couples.Remove(couple);
			couples.Insert(place, couple);
			for (int i = 0; i < couples.Count; i++)
				SetOrder(couples[i], person, i);
		}

		internal void ResetBirthOrder()
		{
			foreach (Person child in this.CurrentPerson.Children)
				child.BirthOrder = -1;
		}

		internal void ResetSpouseOrder()
		{
			foreach (SpouseLink couple in this.CurrentPerson.SpouseLinks)
				SetOrder(couple, this.CurrentPerson, -1);
		}

		/// <summary>The order is SpouseOrder on Person1's side of the couple and PersonOrder on Person2's.</summary>
		private static void SetOrder(SpouseLink couple, Person person, int order)
		{
			if (couple.Person1 == person)
				couple.SpouseOrder = order;
			else
				couple.PersonOrder = order;
		}
	}
}
