/*
 * Decides whether a candidate Person passes, given a current person and a chosen relationship
 * option. It rejects non-persons, read-only entries, the current person itself, and people already
 * related in ways that clash with the option. It then demands a matching gender if a gender filter
 * is set, and finally defers to the base search filter. The four properties are plain fields that
 * the caller sets before filtering; if CurrentPerson is left null, every candidate is rejected.
 */
using System;
using Telvozo.MyFamilyTree;

namespace Telvozo.Dispatcher
{
	internal sealed class ExistingRelationshipFilter : global::Telvozo.Watchers.PeopleSearchFilter
	{
		private ExistingRelationshipOption m_RelationshipOption;
        private GenderFilter genderFilter;
        private ParentChildModifier parentChildModifier;
        private Person m_CurrentPerson;

        public ExistingRelationshipOption ExistingRelationshipOption
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.m_RelationshipOption;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.m_RelationshipOption = value;
            }
        }

        public GenderFilter GenderFilter
		{
    		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    		get
    		{
    			return this.genderFilter;
    		}
    	
    		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    		set
    		{
    			this.genderFilter = value;
    		}
		}

        public ParentChildModifier ParentChildModifier
		{
    		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    		get
    		{
    			return this.parentChildModifier;
    		}
    	
    		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    		set
    		{
    			this.parentChildModifier = value;
    		}
		}

        public Person CurrentPerson
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.m_CurrentPerson;
            }
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.m_CurrentPerson = value;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override bool FilterCallback(object task)
        {
            // Read once into a local, so every check below uses the same current person.
            Person currentPerson = this.CurrentPerson;
            Person person = task as Person;
            if (person == null || person.IsReadOnly)
                return false;
            // With no current person there is nothing to compare against, and nobody can be
            // related to themselves, so both cases reject.
            if (currentPerson == null || ReferenceEquals(currentPerson, person))
                return false;

            // All four memberships are computed up front, even though most options use only some
            // of them.
            bool isParent = currentPerson.Parents.Contains(person);
            bool isChild = currentPerson.Children.Contains(person);
            bool isSpouse = currentPerson.Spouses.Contains(person);
            bool isSibling = currentPerson.Siblings.Contains(person);

            // Options not listed here apply no relationship exclusion. For example, with Child and
            // a ParentChildModifier of Natural, a candidate who is already the current person's
            // sibling is rejected; with any other modifier, that sibling passes this switch.
            switch (this.ExistingRelationshipOption)
            {
                case ExistingRelationshipOption.SpousePartner:
                    if (isSpouse)
                        return false;
                    break;
                // The Sibling option rejects existing parents, children and siblings, but an
                // existing spouse passes.
                case ExistingRelationshipOption.Sibling:
                    if (isParent | isChild | isSibling)
                        return false;
                    break;
                case ExistingRelationshipOption.Parent:
                    if (isParent | isChild | isSpouse)
                        return false;
                    break;
                case ExistingRelationshipOption.Child:
                    if (isParent | isChild | isSpouse)
                        return false;
                    // Both operands are plain bools, so the non-short-circuit & gives the same
                    // result as &&.
                    if ((this.ParentChildModifier == ParentChildModifier.Natural) & isSibling)
                        return false;
                    break;
            }

            // Each named GenderFilter value requires an exact Gender match, and any other filter
            // value skips the gender test entirely. For example, GenderFilter.Female rejects a
            // candidate whose Biology.Gender is Male or Unknown.
            switch (this.GenderFilter)
            {
                case GenderFilter.NotYetKnown:
                    if (person.Biology.Gender != Telvozo.MyFamilyTree.Gender.NotYetKnown)
                        return false;
                    break;
                case GenderFilter.Male:
                    if (person.Biology.Gender != Telvozo.MyFamilyTree.Gender.Male)
                        return false;
                    break;
                case GenderFilter.Female:
                    if (person.Biology.Gender != Telvozo.MyFamilyTree.Gender.Female)
                        return false;
                    break;
                case GenderFilter.Other:
                    if (person.Biology.Gender != Telvozo.MyFamilyTree.Gender.Other)
                        return false;
                    break;
                case GenderFilter.Unknown:
                    if (person.Biology.Gender != Telvozo.MyFamilyTree.Gender.Unknown)
                        return false;
                    break;
            }

            // Passing every check here only makes the candidate eligible; the base filter's result
            // is the final answer.
            return base.FilterCallback(task);
        }
	}

}
