using Telvozo.MyFamilyTree;
using FamilyTree.Relations;
using System;
using System.Linq;

namespace FamilyTreeFilters2
{
    /// <summary>
    /// Filter class for Person lists.
    /// </summary>
    internal class PersonFilter : Filtering.PersonFilter
    {
        // data model
        private ExistingRelationshipOption relationshipOption;
        private SexFilterOption sexFilter;
        private ParentChildModifier parentChildModifier;
        private Person currentPerson;
        private bool includeDeceased;
        private bool includeLiving;

        /// <summary>
        /// Gets the relationship to the <see cref="CurrentPerson"/> that is being looked for.
        /// </summary>
        /// <remarks>
        /// People who already hold this relationship to <see cref="CurrentPerson"/>
        /// are left out of the list while <see cref="GetIncludeDeceased"/> is set.
        /// </remarks>
        public ExistingRelationshipOption GetRelationshipOption()
        {
            return relationshipOption;
        }

        /// <summary>
        /// Sets the relationship to the <see cref="CurrentPerson"/> that is being looked for.
        /// </summary>
        public void SetRelationshipOption(ExistingRelationshipOption value)
        {
            // change the backing field
            relationshipOption = value;
        }

        /// <summary>
        /// Gets or sets the sex filter.
        /// </summary>
        public SexFilterOption SexFilter
        {
            get => sexFilter;
            set
            {
                // change the backing field
                sexFilter = value;
            }
        }

        /// <summary>
        /// Gets or sets the parent-child modifier.
        /// </summary>
        /// <remarks>
        /// Used together with <see cref="ExistingRelationshipOption.Child"/> to decide
        /// whether existing relations of the given kind are left out as well.
        /// </remarks>
        public ParentChildModifier ParentChildModifier
        {
            get => parentChildModifier;
            set
            {
                // change the backing field
                parentChildModifier = value;
            }
        }

        /// <summary>
        /// Gets or sets the current person to use in the existing relationship filter.
        /// </summary>
        public Person CurrentPerson
        {
            get => currentPerson;
            set
            {
                // change the backing field
                currentPerson = value;
            }
        }

        /// <summary>
        /// Gets whether people who already hold the selected relationship
        /// to the current person are left out of the filtered list.
        /// </summary>
        public bool GetIncludeDeceased()
        {
            return includeDeceased;
        }

        /// <summary>
        /// Sets whether people who already hold the selected relationship
        /// to the current person are left out of the filtered list.
        /// </summary>
        public void SetIncludeDeceased(bool value)
        {
            // change the backing field
            includeDeceased = value;
        }

        /// <summary>
        /// Gets whether the sex filter is applied.
        /// </summary>
        public bool GetIncludeLiving()
        {
            return includeLiving;
        }

        /// <summary>
        /// Sets whether the sex filter is applied.
        /// </summary>
        public void SetIncludeLiving(bool value)
        {
            // change the backing field
            includeLiving = value;
        }

        /// <summary>
        /// Initialises a new instance of <see cref="PersonFilter"/> with the preset values:
        /// <list type="bullet">
        /// <item>
        /// <term>Current person</term>
        /// <description><see langword="null"/></description>
        /// </item>
        /// <item>
        /// <term>Leave out existing relations</term>
        /// <description>Yes</description>
        /// </item>
        /// <item>
        /// <term>Apply the sex filter</term>
        /// <description>Yes</description>
        /// </item>
        /// <item>
        /// <term>Fields to search</term>
        /// <description>
        /// Id, name, surname, nickname, sex, birth date, death date, prefix, suffix,
        /// names and surname, full names and full surname, age
        /// </description>
        /// </item>
        /// </list>
        /// </summary>
        public PersonFilter() : base()
        {
            // preset values
            includeDeceased = true;
            includeLiving = true;
            // Every search field starts switched on, so search text can match any of them until a
            // field is turned off.
            Id =
            Name =
            Surname =
            Nickname =
            Sex =
            BirthDate =
            DeathDate =
            Prefix =
            Suffix =
            NamesSurname =
            FullNamesFullSurname =
            Age = true;
            // Both extra flags are preset on along with the search fields.
            SetExtraFlagA(true);
            SetExtraFlagB(true);
        }

        /// <summary>
        /// Performs filter logic and returns a value indicating whether the object
        /// passes through the filter.
        /// </summary>
        /// <param name="item">The object to test for filter acceptance.</param>
        /// <returns>
        /// <see langword="true"/> if the object passes through the filter;
        /// otherwise, <see langword="false"/>.
        /// </returns>
        public override bool FilterCallback(object item)
        {
            // Read once so that every check below works against the same current person for this
            // item.
            Person current = CurrentPerson;

            // accept people and replacement people only
            Person person = item as Person;
            if (person == null)
            {
                // A replacement entry is unwrapped to its Person, so the later checks and the base
                // filter always see a Person. Any other item type is rejected.
                ReplacementPersonViewModel replacement = item as ReplacementPersonViewModel;
                if (replacement == null) return false;
                person = replacement.Person;
            }

            // read-only people are never offered
            if (person.IsReadOnly) return false;

            // without a current person there is nobody to relate to
            if (current == null) return false;

            // the current person is never offered
            if (current.Id == person.Id) return false;

            // leave out people who already hold the relationship in question
            if (GetIncludeDeceased())
            {
                // All four lookups run for every item, whatever the relationship option is. Each
                // Contains scans the returned people. The switch then picks which of the four
                // results count.
                bool inKind8 = RelationExtensions.GetPeopleByRelationKind8(current).Contains(person);
                bool inKind14 = RelationExtensions.GetPeopleByRelationKind14(current).Contains(person);
                bool inKind1 = RelationExtensions.GetPeopleByRelationKind1(current).Contains(person);
                bool inKind19 = RelationExtensions.GetPeopleByRelationKind19(current).Contains(person);

                // When no option is chosen, this step rejects nobody and only the later checks
                // apply.
                switch (GetRelationshipOption())
                {
                    case ExistingRelationshipOption.Parent:
                        // Parent and Child reject the same three kinds. Child also checks kind 19
                        // below.
                        if (inKind8 || inKind14 || inKind1) return false;
                        break;

                    case ExistingRelationshipOption.SpousePartner:
                        // For SpousePartner only kind 1 counts. Someone in kind 8 or 14 can still
                        // be offered.
                        if (inKind1) return false;
                        break;

                    case ExistingRelationshipOption.Child:
                        if (inKind8 || inKind14 || inKind1) return false;
                        // Kind 19 only counts for Child when RelationshipHelper.bjbo accepts the
                        // current ParentChildModifier. Otherwise those people stay in the list.
                        if (RelationshipHelper.bjbo(ParentChildModifier) && inKind19) return false;
                        break;

                    case ExistingRelationshipOption.Sibling:
                        // Sibling rejects kind 19 but not kind 1, unlike Parent and Child.
                        if (inKind8 || inKind14 || inKind19) return false;
                        break;

                    // any other value is the expected case (i.e. choice not made)
                    default:
                        break;
                }
            }

            // early returns for the sex filter
            if (GetIncludeLiving())
            {
                // Each option needs an exact match on Biology.Sex. For example, a person whose sex
                // is Unknown is hidden under Male and Female. Any other SexFilter value lets every
                // sex through.
                switch (SexFilter)
                {
                    case SexFilterOption.Male:
                        if (person.Biology.Sex != Telvozo.MyFamilyTree.Sex.Male) return false;
                        break;
                    case SexFilterOption.Female:
                        if (person.Biology.Sex != Telvozo.MyFamilyTree.Sex.Female) return false;
                        break;
                    case SexFilterOption.Other:
                        if (person.Biology.Sex != Telvozo.MyFamilyTree.Sex.Other) return false;
                        break;
                    case SexFilterOption.Unknown:
                        if (person.Biology.Sex != Telvozo.MyFamilyTree.Sex.Unknown) return false;
                        break;
                    case SexFilterOption.NotYetKnown:
                        if (person.Biology.Sex != Telvozo.MyFamilyTree.Sex.NotYetKnown) return false;
                        break;

                    // there is no sex filter
                    default:
                        break;
                }
            }

            // Only people who pass every check above reach the base match on search text. The
            // unwrapped person is passed on, not the original item, so replacement entries are
            // searched by their Person's fields.
            return base.FilterCallback(person);
        }
    }
}
