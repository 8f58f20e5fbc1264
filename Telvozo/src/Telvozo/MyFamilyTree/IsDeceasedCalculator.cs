/*
 * Decides whether a Person in the family tree should be treated as deceased, using the person's
 * living flag and age or the dated events of the person and their close relatives. The constructor
 * turns a maximum age and several year offsets into fixed day-count cutoffs measured back from the
 * current moment, so every check made by one instance uses the same "now". IsDeceased runs the
 * checks in sequence and returns true at the first one that holds. Each check is true when any
 * relevant date falls before its cutoff.
 */
using System.Linq;

namespace Telvozo.MyFamilyTree
{
    class IsDeceasedCalculator
    {
        /// <summary>
        /// Cutoffs are day counts on the same scale as DateHelpers.NowAsDouble and
        /// DateHelpers.ToFirstDate, and a date counts as old when its value is smaller than the
        /// cutoff.
        /// </summary>
        readonly double factCutoffDay;
        readonly double childMarriageCutoffDay;
        readonly double parentMarriageCutoffDay;
        readonly double childBirthCutoffDay;
        readonly double parentBirthCutoffDay;
        readonly double spouseBirthCutoffDay;
        readonly double siblingBirthCutoffDay;
        readonly int deceasedAgeLimit;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public IsDeceasedCalculator(int deceasedAge, int enoughAfterChildBirthYears = 16, int recentSpouseDate = 30, int recentChildDate = 12, int recentSiblingDate = 51, int recentFactDate = 5, int oldPersonUnknownDeathYears = 40)
        {
            // Read once, so all cutoffs share one reference point, and an instance kept for a long
            // time keeps comparing against its creation time.
            double num = DateHelpers.NowAsDouble();

            // 365.2425 is the average Gregorian year length in days, which converts the age limit
            // in years to days.
            double deceasedAgeInYears = 365.2425 * deceasedAge;

            factCutoffDay = num - deceasedAgeInYears;
            // Each cutoff starts at now minus the age limit and is then shifted by its own
            // parameter: adding moves it later and subtracting moves it earlier. With deceasedAge
            // 100 and the defaults, child marriage sits 84 years back (100 − 16), child birth 88,
            // spouse birth 105, parent marriage 130, sibling birth 140 and parent birth 151.
            childMarriageCutoffDay = num - deceasedAgeInYears + enoughAfterChildBirthYears * 365.2425;
            // The parameter used for each shift is the one in the code: recentSpouseDate moves the
            // parent marriage cutoff, recentSiblingDate the parent birth cutoff, recentFactDate
            // the spouse birth cutoff and oldPersonUnknownDeathYears the sibling birth cutoff.
            parentMarriageCutoffDay = num - deceasedAgeInYears - recentSpouseDate * 365.2425;
            childBirthCutoffDay = num - deceasedAgeInYears + recentChildDate * 365.2425;
            parentBirthCutoffDay = num - deceasedAgeInYears - recentSiblingDate * 365.2425;
            spouseBirthCutoffDay = num - deceasedAgeInYears - recentFactDate * 365.2425;
            siblingBirthCutoffDay = num - deceasedAgeInYears - oldPersonUnknownDeathYears * 365.2425;

            // Kept in years, because IsOlderThanLimit compares it against Person.Age rather than
            // against a date.
            deceasedAgeLimit = deceasedAge;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        bool IsOlderThanLimit(Person person)
        {
            // An unknown age never counts, and the comparison is strict, so age 100 with a limit
            // of 100 is not older.
            if (person.Age != null)
            {
                if (person.Age > deceasedAgeLimit)
                {
                    return true;
                }
            }
            return false;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        bool HasOldFact(Person person)
        {
            // True when at least one of the person's own facts has a first date before the fact
            // cutoff. Any stops at the first match, and a person with no facts gives false.
            if (person.AllIndividualFacts.Select(fact => new { fact, day = DateHelpers.ToFirstDate(fact.FactDate.DisplayDate) }).Where(entry => entry.day < factCutoffDay).Select(entry => entry.fact).Any())
            {
                return true;
            }

            return false;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        bool HasOldChildMarriage(Person person)
        {
            // Pairs every natural child with each of that child's spouse relationships and tests
            // the date of each relationship's primary marriage. A child with no relationships
            // contributes nothing.
            if (person.NaturalChildren.SelectMany(child => child.SpouseRelationships, (child, srel) => new { child, srel }).Select(entry => new { entry, day = DateHelpers.ToFirstDate(entry.srel.PrimaryMarriage.FactDate.DisplayDate) }).Where(entry => entry.day < childMarriageCutoffDay).Select(entry => entry.entry.srel).Any())
            {
                return true;
            }

            return false;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        bool HasOldParentMarriage(Person person)
        {
            // Same shape as the child marriage check, but over the natural parents' spouse
            // relationships and against the earlier parent marriage cutoff.
            if (person.NaturalParents.SelectMany(parent => parent.SpouseRelationships, (parent, srel) => new { parent, srel }).Select(entry => new { entry, day = DateHelpers.ToFirstDate(entry.srel.PrimaryMarriage.FactDate.DisplayDate) }).Where(entry => entry.day < parentMarriageCutoffDay).Select(entry => entry.entry.srel).Any())
            {
                return true;
            }

            return false;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        bool HasOldChildBirth(Person person)
        {
            // BirthDate may be null, so its DisplayDate is passed through as null rather than
            // dereferenced. How that null is handled is up to DateHelpers.ToFirstDate.
            if (person.NaturalChildren.Select(child => new { child, day = DateHelpers.ToFirstDate(child.BirthDate?.DisplayDate) }).Where(entry => entry.day < childBirthCutoffDay).Select(entry => entry.child).Any())
            {
                return true;
            }

            return false;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        bool HasOldParentBirth(Person person)
        {
            // The parent, spouse and sibling birth checks follow the child birth pattern, each
            // against its own cutoff.
            if (person.NaturalParents.Select(parent => new { parent, day = DateHelpers.ToFirstDate(parent.BirthDate?.DisplayDate) }).Where(entry => entry.day < parentBirthCutoffDay).Select(entry => entry.parent).Any())
            {
                return true;
            }

            return false;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        bool HasOldSpouseBirth(Person person)
        {
            // With the defaults, this cutoff lies five years before the fact cutoff.
            if (person.Spouses.Select(spouse => new { spouse, day = DateHelpers.ToFirstDate(spouse.BirthDate?.DisplayDate) }).Where(entry => entry.day < spouseBirthCutoffDay).Select(entry => entry.spouse).Any())
            {
                return true;
            }

            return false;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        bool HasOldSiblingBirth(Person person)
        {
            // With the defaults, this cutoff lies forty years before the fact cutoff.
            if (person.NaturalSiblings.Select(sibling => new { sibling = sibling, day = DateHelpers.ToFirstDate(sibling.BirthDate?.DisplayDate) }).Where(entry => entry.day < siblingBirthCutoffDay).Select(entry => entry.sibling).Any())
            {
                return true;
            }

            return false;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal bool IsDeceased(Person person)
        {
            // A person not flagged as living is deceased without any date checks.
            if (!person.IsLiving)
            {
                return true;
            }

            // The result is the OR of the checks below, and their order only decides how many of
            // them run, because evaluation stops at the first true.
            if (IsOlderThanLimit(person))
            {
                return true;
            }

            if (HasOldFact(person))
            {
                return true;
            }

            if (HasOldChildMarriage(person))
            {
                return true;
            }

            if (HasOldParentMarriage(person))
            {
                return true;
            }

            if (HasOldChildBirth(person))
            {
                return true;
            }

            if (HasOldParentBirth(person))
            {
                return true;
            }

            if (HasOldSpouseBirth(person))
            {
                return true;
            }

            if (HasOldSiblingBirth(person))
            {
                return true;
            }

            // Reached only when no check found an old enough age or date, including a person with
            // no age, no facts and no relatives.
            return false;
        }
    }
}
