/*
 * Decides whether a person may be offered as an existing person to link to the current person
 * through a chosen relationship. FilterCallback rejects anything that is not a Person, every item
 * while CurrentPerson is null, the current person itself and read-only people. It then drops
 * people already linked in a way that conflicts with RelationshipTypeFilter and people whose
 * gender differs from GenderFilter. Survivors go to the base PeopleFilter for its own check, so
 * the options must be set before the filter runs.
 */
namespace Telvozo.MyFamilyTree
{
	using System;
	using System.Linq;

	public sealed class ExistingFilter : PeopleFilter
	{
		public ExistingRelationshipOption RelationshipTypeFilter { get; set; }
		public GenderFilter GenderFilter { get; set; }
		public ParentChildModifier ParentChildModifier { get; set; }
		public Person CurrentPerson { get; set; }

		public override bool FilterCallback(object item)
		{
			var test = item as Person;
			if (test == null)
				return false;

			var current = this.CurrentPerson;
			if (current == null)
				return false;

			if (ReferenceEquals(current, test))    // exclude self
				return false;

			if (test.IsReadOnly)
				return false;

			// Each flag is true when the tested person appears in the named collection of the
			// current person, e.g. the first means test is among current's Parents.
			bool isCurrentParentOfTest = current.Parents.Contains(test);
			bool isCurrentChildOfTest = current.Children.Contains(test);
			bool isCurrentSpouseOfTest = current.Spouses.Contains(test);
			bool isCurrentSiblingOfTest = current.Siblings.Contains(test);

			var relationshipTypeFilter = this.RelationshipTypeFilter;
			// Any option not listed here adds no relationship exclusion.
			switch (relationshipTypeFilter)
			{
				case ExistingRelationshipOption.Parent:
					if (isCurrentParentOfTest || isCurrentChildOfTest || isCurrentSpouseOfTest)
						return false;
					break;
				case ExistingRelationshipOption.SpousePartner:
					if (isCurrentSpouseOfTest)
						return false;
					break;
				case ExistingRelationshipOption.Child:
					if (isCurrentParentOfTest || isCurrentChildOfTest || isCurrentSpouseOfTest)
						return false;
					// A sibling is rejected only when the link being added is Natural; with any
					// other modifier a sibling can still be chosen.
					if (this.ParentChildModifier == ParentChildModifier.Natural && isCurrentSiblingOfTest)
						return false;
					break;
				case ExistingRelationshipOption.Sibling:
					if (isCurrentParentOfTest || isCurrentChildOfTest || isCurrentSiblingOfTest)
						return false;
					break;
			}

			// An exact gender match is required for the listed values; any other GenderFilter
			// value applies no gender restriction.
			switch (this.GenderFilter)
			{
				case GenderFilter.Male:
					if (test.Biology.Gender != MyFamilyTree.Gender.Male)
						return false;
					break;
				case GenderFilter.Female:
					if (test.Biology.Gender != MyFamilyTree.Gender.Female)
						return false;
					break;
				case GenderFilter.Other:
					if (test.Biology.Gender != MyFamilyTree.Gender.Other)
						return false;
					break;
				case GenderFilter.Unknown:
					if (test.Biology.Gender != MyFamilyTree.Gender.Unknown)
						return false;
					break;
				case GenderFilter.NotYetKnown:
					if (test.Biology.Gender != MyFamilyTree.Gender.NotYetKnown)
						return false;
					break;
			}

			// Reached only after every exclusion above has passed.
			return base.FilterCallback(item);
		}
	}
}
