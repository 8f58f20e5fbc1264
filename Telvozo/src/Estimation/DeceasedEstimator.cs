/*
 * Decides whether a person in the tree is likely dead. The constructor turns ages in years into
 * cutoff day numbers counted back from today. IsLikelyDeceased then calls the person deceased if
 * they are not flagged living, are older than the maximum age, or if any of their own facts, or
 * any birth or marriage of people returned by the relation helpers, falls before its cutoff. The
 * static members use no instance state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telvozo.MyFamilyTree;
using DateConversion;
using FamilyTree.Relations;

namespace Estimation {
    internal class DeceasedEstimator {
        private readonly double oldestFactDay;
        private readonly double childMarriageDay;
        private readonly double parentMarriageDay;
        private readonly double childBirthDay;
        private readonly double parentBirthDay;
        private readonly double spouseBirthDay;
        private readonly double siblingBirthDay;
        private readonly int maximumAge;

        /// <summary>
        /// Each cutoff starts at today minus birthAge years and shifts by one other age. With
        /// birthAge 100 and the defaults, the child marriage cutoff is 84 years back, the child
        /// birth cutoff 88, the spouse birth cutoff 105, the parent marriage cutoff 130, the
        /// sibling birth cutoff 140 and the parent birth cutoff 151.
        /// </summary>
        public DeceasedEstimator(int birthAge, int marriageAge = 16, int fileCreationAge = 30, int fileGivenUpAge = 12,
          int retirementAge = 51, int stopCarryingRetirementAge = 5,
          int deathAge = 40) {
      double day = GetCurrentDayNumber();

      // 365.2425 is the mean Gregorian year in days, so ages become fractional day spans
      // comparable with fixed day numbers.
      double fromYears = 365.2425 * birthAge;

      maximumAge = birthAge;

      oldestFactDay = day - fromYears;

      // Later than oldestFactDay: a marriage of someone of the following generation implies an
      // older person.
      childMarriageDay = day - fromYears + marriageAge * 365.2425;

      parentMarriageDay = day - fromYears - fileCreationAge * 365.2425;

      childBirthDay = day - fromYears + fileGivenUpAge * 365.2425;

      parentBirthDay = day - fromYears - retirementAge * 365.2425;

      spouseBirthDay = day - fromYears - stopCarryingRetirementAge * 365.2425;

      siblingBirthDay = day - fromYears - deathAge * 365.2425;
    }
    /// <summary>
    /// Returns null when there is no birth date. Otherwise it returns true only when the birth year
    /// plus yearOffset is later than the current year minus the life expectancy setting. With a
    /// setting of 100 and a birth exactly 100 years back, it is false at offset 0 and true at
    /// offset 1.
    /// </summary>
    internal static bool? IsBeyondLifeExpectancy(object person, int yearOffset = 0) {
      double? birthDate = ((Person)person).Birth.FactDate?.DisplayDate?.FirstDate;
      if (birthDate.HasValue) {
        birthDate = ((Person)person).Birth.FactDate.DisplayDate.FirstDate;
        double birthDay = birthDate.Value;
        int birthYear = DateHelper.GetGregorianYear(birthDay);
        int year = birthYear;
        int currentYear = DateTime.Now.Year;
        int lifeExpectancy = Telvozo.MyFamilyTree.Properties.Settings.Default.Ages_LifeExpectancy;
        int earliestYear = currentYear - lifeExpectancy;
        return year + yearOffset > earliestYear;
      }
      return default(bool?);
    }
    /// <summary>
    /// An unknown age never counts as too old.
    /// </summary>
    private bool IsOlderThanMaximumAge(Person person) {
      int? age = person.Age;
      if (age.HasValue) {
        age = person.Age;
        return age.GetValueOrDefault() > maximumAge & age.HasValue;
      }
      return false;
    }
        private bool HasOldFact(Person person) {
      // Each fact is paired with its day. If that day is null, the lifted comparison with the
      // cutoff is false, so an undated fact never triggers the rule.
      return person.AllIndividualFacts.Select((Func<Fact, DatedFact<Fact, double?>>) (fact => new DatedFact<Fact, double?>(fact, DateHelper.GetSecondFixedDate(fact.FactDate.DisplayDate)))).Where(dated => dated.day < oldestFactDay).Select(dated => dated.fact).Any();
        }
        private bool HasOldChildMarriage(Person person) {
      // Flattens every spouse link of each person GetPeopleByRelationKind16 returns, dates its
      // primary marriage, and tests it against childMarriageDay. A link with no primary marriage
      // passes a null date on.
      return RelationExtensions.GetPeopleByRelationKind16(person).SelectMany((Func<Person, IEnumerable<SpouseLink>>) (child => child.SpouseLinks),
                     (child, srel) => (new ChildSpouseLink<Person, SpouseLink>(child, srel))).Select((Func<ChildSpouseLink<Person, SpouseLink>, DatedPair<ChildSpouseLink<Person, SpouseLink>, double?>>) ((link) =>  (new DatedPair<ChildSpouseLink<Person, SpouseLink>, double?>(link, DateHelper.GetSecondFixedDate(link.srel.PrimaryMarriage?.FactDate.DisplayDate))))).Where((Func<DatedPair<ChildSpouseLink<Person, SpouseLink>, double?>, bool>) ((dated) => dated.day < childMarriageDay)).Select((Func<DatedPair<ChildSpouseLink<Person, SpouseLink>, double?>, SpouseLink>) (dated => dated.pair().srel)).Any();
        }
        private bool HasOldParentMarriage(Person person) {
      return RelationExtensions.GetPeopleByRelationKind10(person).SelectMany((Func<Person, IEnumerable<SpouseLink>>) (parent => parent.SpouseLinks),
                     (parent, srel) => (new ParentSpouseLink<Person, SpouseLink>(parent, srel))).Select((Func<ParentSpouseLink<Person, SpouseLink>, DatedPair<ParentSpouseLink<Person, SpouseLink>, double?>>) ((link) =>  (new DatedPair<ParentSpouseLink<Person, SpouseLink>, double?>(link, DateHelper.GetSecondFixedDate(link.srel.PrimaryMarriage?.FactDate.DisplayDate))))).Where((Func<DatedPair<ParentSpouseLink<Person, SpouseLink>, double?>, bool>) ((dated) => dated.day < parentMarriageDay)).Select((Func<DatedPair<ParentSpouseLink<Person, SpouseLink>, double?>, SpouseLink>) (dated => dated.pair().srel)).Any();
        }
        private bool HasOldChildBirth(Person person) {
      return RelationExtensions.GetPeopleByRelationKind16(person).Select((Func<Person, DatedChild<Person, double?>>)((child) => new DatedChild<Person, double?>(child, DateHelper.GetSecondFixedDate(child.BirthDate?.DisplayDate))))
                     .Where(dated => dated.day < childBirthDay).Select(dated => dated.child).Any();
        }
        private bool HasOldParentBirth(Person person) {
            return RelationExtensions.GetPeopleByRelationKind10(person).Select((Func<Person, DatedParent<Person, double?>>)((parent) => { return new DatedParent<Person, double?>(parent, DateHelper.GetSecondFixedDate(parent.BirthDate?.DisplayDate)); }))
                     .Where(dated => dated.day < parentBirthDay).Select(dated => dated.parent).Any();
        }
        private bool HasOldSpouseBirth(Person person) {
      return RelationExtensions.GetPeopleByRelationKind1(person).Select((Func<Person, DatedSpouse<Person, double?>>)((spouse) => { return new DatedSpouse<Person, double?>(spouse, DateHelper.GetSecondFixedDate(spouse.BirthDate?.DisplayDate)); }))
                     .Where(dated => dated.day < spouseBirthDay).Select(dated => dated.spouse).Any();
        }
        private bool HasOldSiblingBirth(Person person) {
      return RelationExtensions.GetPeopleByRelationKind22(person).Select((Func<Person, DatedSibling<Person, double?>>)((sibling) => { return new DatedSibling<Person, double?>(sibling, DateHelper.GetSecondFixedDate(sibling.BirthDate?.DisplayDate)); }))
                     .Where(dated => dated.day < siblingBirthDay).Select(dated => dated.sibling).Any();
        }
        /// <summary>
        /// The || chain stops at the first true test, so later, costlier relation scans run only
        /// when earlier tests fail. A person not flagged living counts as deceased without further
        /// checks.
        /// </summary>
        internal bool IsLikelyDeceased(Person person) {
            return !IsPersonLiving(person) || IsOlderThanMaximumAge(person) || HasOldFact(person) || HasOldChildMarriage(person) ||
                   HasOldParentMarriage(person) || HasOldChildBirth(person) || HasOldParentBirth(person) ||
                   HasOldSpouseBirth(person) || HasOldSiblingBirth(person);
        }

        internal static double GetCurrentDayNumber() { return DateHelper.GetTodayFixedDate(); }
        /// <summary>
        /// The cast throws for an argument that is not a Person.
        /// </summary>
        internal static bool IsPersonLiving(object person) { return ((Person)person).IsLiving; }
  }
}
