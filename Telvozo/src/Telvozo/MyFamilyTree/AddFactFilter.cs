/*
 * Decides whether a FactItem stays in a filtered list: facts of any category the caller has
 * switched off are hidden first, and the rest pass when the filter text is empty or matches the
 * fact's display string.
 */
using System;
using System.Windows;

namespace Telvozo.MyFamilyTree
{
    public sealed class AddFactFilter : Filter
    {
        bool filterIndividual;
        bool filterLDS;
        bool filterFamily;

        internal bool FilterIndividual { get { return filterIndividual; } set { filterIndividual = value; } }
        internal bool FilterLDS { get { return filterLDS; } set { filterLDS = value; } }
        internal bool FilterFamily { get { return filterFamily; } set { filterFamily = value; } }

        public override bool FilterCallback(object item)
        {
            // A direct cast, so an item of another type throws instead of being filtered out; only
            // a null item reaches the false branch below.
            var fact = (FactItem)item;

            if (fact == null)
            {
                return false;
            }

            if (FilterFamily && (fact.Type == FactType.Family || fact.Type == FactType.FamilyLDS))
            {
                return false;
            }

            if (FilterIndividual && (fact.Type == FactType.Attribute || fact.Type == FactType.Individual))
            {
                return false;
            }

            // FamilyLDS facts are hidden by either FilterFamily or FilterLDS, since both checks
            // list that type.
            if (FilterLDS && (fact.Type == FactType.LDS || fact.Type == FactType.FamilyLDS))
            {
                return false;
            }

            // The category checks come first, so a hidden category stays hidden even when there is
            // no filter text.
            if (IsEmpty)
            {
                return true;
            }

            if (Matches(fact.DisplayString))
            {
                return true;
            }

            return false;
        }
    }
}
