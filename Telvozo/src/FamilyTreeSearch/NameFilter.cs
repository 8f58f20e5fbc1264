/*
 * Decides whether a Person passes a name search: excluded ids are rejected first, an empty filter
 * accepts everyone else, and otherwise any one of the person's names must match.
 */
using Telvozo.MyFamilyTree;
using System;
using System.Collections.Generic;

namespace FamilyTreeSearch
{
    sealed class NameFilter : Filter
    {

        public NameFilter()
        {
            this.theNameParentalIds = new List<string>();
        }

        /// <summary>
        /// Returns the live list rather than a copy, so callers add excluded ids to it directly.
        /// </summary>
        internal List<string> ExcludedIds
        {
            get { return this.theNameParentalIds; }
        }

        public override Boolean FilterCallback(Object a_itemToTest)
        {
            Person p;

            p = (Person)a_itemToTest;

            if (p == null)
                return false;

            // Runs before the IsEmpty check, so excluded people stay out even when the filter has
            // no criteria.
            if (this.ExcludedIds.Contains(p.Id))
                return false;

            if (this.IsEmpty)
                return true;

            using (IEnumerator<Name> names = p.Names.Names.GetEnumerator())
            {
                while (names.MoveNext())
                {
                    Name n;

                    n = names.Current;
                    // The combined name is matched plainly and the first name and surname
                    // phonetically; the first hit ends the search.
                    if (this.MatchesSimple(n.FullNamesFullSurname))
                        return true;
                    if (this.MatchesPhonetic(n.FirstName))
                        return true;
                    if (this.MatchesPhonetic(n.Surname))
                        return true;
                }
            }

            return false;
        }

        private readonly List<string> theNameParentalIds;
    }
}
