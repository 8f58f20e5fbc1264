/*
 * Decides whether a fact row stays visible in a filtered fact list. A row passes only if a current
 * person is selected and, when that person is living, the fact is marked as a living fact. After
 * that, an empty search keeps the row; otherwise the row is kept as soon as one of its fields
 * matches the search through the base class's matching helpers. Checks run in a fixed order, some
 * only when an option set through the internal properties is on.
 */
namespace FamilyTree.Filters
{
    // Filters a list of facts by a user-entered search term.
    sealed class FactViewFilter : Telvozo.MyFamilyTree.FlagFilter
    {
        /// <summary>
        /// Backing fields for the internal option properties; they start false, so every check
        /// gated on an option is skipped until it is set.
        /// </summary>
        bool matchNames, matchDates, matchPlaces, matchSources, matchAgencies, matchCauses, matchReligions;

        // Called as search filter
        public override bool FilterCallback(object view)  // View is a FactViewModel
        {
            // The explicit cast throws if the view is some other type, while a null view passes
            // through and is rejected just below.
            Telvozo.MyFamilyTree.FactViewModel fact = (Telvozo.MyFamilyTree.FactViewModel) view;

            if (fact == null)
            { return false; }

            // The selected person comes from the shared context singleton on every call, so the
            // same fact can pass or fail depending on who is currently selected.
            var current = ((FamilyTree.Persistence.FamilyTreeContext) FamilyTree.Persistence.FamilyTreeContext.Instance).People.Current;
            if (current == null)
            { return false; }

            // This privacy rule runs before the empty-search shortcut, so such facts stay hidden
            // even when no search term is entered.
            if (current.IsLiving && !fact.CurrentFact.IsLivingFact)
            { return false; } // Person is living but this fact is private; always exclude

            if (IsEmpty) // If no search string, match all
            { return true; }

            // Search on all flags that are enabled
            if (MatchesSimple(fact.CurrentFact.LocalizedTag))
            { return true; }

            if (MatchDates)
            {
                if (MatchesSimple(fact.Details))
                { return true; }
            }

            if (MatchDates)
            {
                int? number = fact.NumberDetails;
                // A missing number gives null text; a value such as 1850 is matched as the text
                // "1850".
                string numberText = number.HasValue ? number.Value.ToString(System.Globalization.CultureInfo.CurrentCulture) : null;
                if (MatchesSimple(numberText))
                { return true; }
            }

            if (MatchDates)
            {
                var enumDetails = fact.EnumDetails;
                if (MatchesSimple(enumDetails == null ? null : enumDetails.DisplayValue))
                { return true; }
            }

            // Date-aware matching of the first date runs only for date-like queries; the date
            // summary text below is matched as plain text in any case.
            if (IsDateQuery())
            {
                if (MatchesDate(fact.FactDate.DisplayDate.FirstDate))
                { return true; }
            }

            if (MatchesSimple(fact.FactDate.DisplayDate.TextSummary))
            { return true; }

            // Place descriptions use phonetic matching rather than the simple text match used
            // elsewhere.
            if (MatchesPhonetic(fact.PlaceDetails.Description))
            { return true; }

            // Temple text is only considered for facts the validator classes as LDS ordinances.
            if (DistanceCalculators.FactValidator.IsLdsOrdinance(fact.CurrentFact))
            {
                if (MatchesSimple(fact.Temple))
                { return true; }
            }

            if (MatchAgencies)
            {
                if (MatchesSimple(fact.ResponsibleAgency))
                { return true; }
            }

            if (MatchReligions)
            {
                if (MatchesSimple(fact.ReligiousAffiliation))
                { return true; }
            }

            if (MatchCauses)
            {
                if (MatchesSimple(fact.Cause))
                { return true; }
            }

            if (MatchCauses)
            {
                // Notes are checked in order and the first matching note ends the search.
                foreach (Telvozo.MyFamilyTree.Note note in fact.Notes.Notes)
                {
                    if (MatchesSimple(note.Text))
                    { return true; }
                }
            }

            if (MatchReligions)
            {
                if (MatchesSimple(fact.Address.TextSummary))
                { return true; }
            }

            // Reached only when no enabled check matched.
            return false;
        }

        internal bool MatchNames
        {
            get { return matchNames; }
            set { matchNames = value; }
        }

        internal bool MatchDates
        {
            get { return matchDates; }
            set { matchDates = value; }
        }

        internal bool MatchPlaces
        {
            get { return matchPlaces; }
            set { matchPlaces = value; }
        }

        internal bool MatchSources
        {
            get { return matchSources; }
            set { matchSources = value; }
        }

        internal bool MatchAgencies
        {
            get { return matchAgencies; }
            set { matchAgencies = value; }
        }

        internal bool MatchCauses
        {
            get { return matchCauses; }
            set { matchCauses = value; }
        }

        internal bool MatchReligions
        {
            get { return matchReligions; }
            set { matchReligions = value; }
        }
    }
}
