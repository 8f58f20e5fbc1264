/*
 * Holds small single-purpose methods that act as the steps of report queries over people and their
 * facts. Each check wraps a person with a computed age or day number, may fan out to related
 * persons or facts and pair them with the wrapper, tests the result against a settings threshold
 * or another day, and projects back to the Person or Fact to report. The signatures line up as
 * selector, collection selector, result selector, predicate and grouping projection, so each
 * section's methods chain in that order. No method reads instance state; thresholds come from
 * Settings.Default on every call.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using Calculations;
using Telvozo.MyFamilyTree;
using Telvozo.MyFamilyTree.Properties;
using DateConversion;
using FamilyTree.Relations;

namespace Reports
{
    internal partial class ReportBuilder
    {
        private sealed partial class DelegateCache
        {
            /// <summary>
            /// Runs once, before the type is first used, and stores the single instance created
            /// here in SortKeySelectors; since no method reads fields, that one instance serves
            /// every call.
            /// </summary>
            static DelegateCache()
            {
                SortKeySelectors = new DelegateCache();
            }

            // maxMarriageAge - people who are old when their last marriage began
            internal PersonAge<Person, int?> WrapWithMarriageAge(Person p)
            {
                // Pairs the person with the age in years from GetLastSpouseAgeYears; a null age is
                // carried along unchanged and makes the threshold test below return false.
                return new PersonAge<Person, int?>(p, Calculations.AgeCalculator.GetLastSpouseAgeYears(p));
            }

            internal bool IsMarriageAgeTooHigh(PersonAge<Person, int?> a)
            {
                // Lifted comparison on int?: a null age yields false, so people without an age
                // never match. The bound is inclusive; for example, with Reports_MaxMarriageAge at
                // 60, an age of 60 matches and 59 does not.
                return a.age >= Settings.Default.Reports_MaxMarriageAge;
            }

            /// <summary>
            /// Projects the wrapper back to the person, so the query result holds people rather
            /// than wrappers.
            /// </summary>
            internal Person GetPerson(PersonAge<Person, int?> a)
            {
                return a.p;
            }

            // minMarriageAge people - who are too young when their first marriage begins
            internal PersonAge<Person, int?> WrapWithMinMarriageAge(Person p)
            {
                // Uses the first-spouse age, whereas WrapWithMarriageAge uses the last-spouse age.
                return new PersonAge<Person, int?>(p, Calculations.AgeCalculator.GetFirstSpouseAgeYears(p));
            }

            internal bool IsMarriageAgeTooLow(PersonAge<Person, int?> a)
            {
                // Strict and lifted: with a minimum of 16, age 15 matches, 16 does not, and a null
                // age never matches.
                return a.age < Settings.Default.Reports_MinMarriageAge;
            }

            internal Person GetMinAgePerson(PersonAge<Person, int?> a)
            {
                return a.p;
            }

            // maxSpouseAgeDifference
            internal IEnumerable<Person> GetRelatedPersons(Person p)
            {
                // Supplies the related people that PairPersons joins to the source person, one
                // pair each; a person with none produces no pairs.
                return RelationExtensions.GetPeopleByRelationKind1(p);
            }

            internal PersonPair<Person, Person> PairPersons(Person p, Person s)
            {
                // Keeps the source person first as p; GetSpouseFromPair later returns that first
                // member.
                return new PersonPair<Person, Person>(p, s);
            }

            internal bool IsSpouseAgeGapTooLarge(PersonPairAge<PersonPair<Person, Person>, Age> a)
            {
                // A null ageDifference is rejected before Years is read, so the dereference never
                // sees null. The gap must exceed the setting strictly: with a limit of 20, a
                // 21-year gap matches and exactly 20 does not.
                return a.ageDifference != null && a.ageDifference.Years > Settings.Default.Reports_MaxSpouseAgeDifference;
            }

            internal Person GetSpouseFromPair(PersonPairAge<PersonPair<Person, Person>, Age> a)
            {
                // Returns the first member p, which is the source person given to PairPersons, not
                // the related one.
                return a.GetPair().p;
            }

            internal bool HasMoreThanTwoRelations(Person p)
            {
                // Count() walks the whole sequence; three or more related people match, while
                // exactly two do not.
                return RelationExtensions.GetPeopleByRelationKind10(p).Count() > 2;
            }

            internal bool HasSingleRelation(Person p)
            {
                // Exactly one related person; zero and two both fail, and the empty case is what
                // HasNoRelations tests.
                return RelationExtensions.GetPeopleByRelationKind10(p).Count() == 1;
            }

            // facts before birth
            internal PersonBirthDay<Person, double?> WrapWithBirthDay(Person p)
            {
                // The birth day comes from GetPrimaryFixedDate; a missing BirthDate passes null to
                // the helper instead of throwing here.
                return new PersonBirthDay<Person, double?>(p, DateHelper.GetPrimaryFixedDate(p.BirthDate?.DisplayDate));
            }

            internal IEnumerable<Fact> GetPersonFacts(PersonBirthDay<Person, double?> a)
            {
                // Expands each wrapped person into their facts; PairWithFact then rejoins each
                // fact to the same wrapper so the birth day travels with it.
                return a.p.Facts;
            }

            internal BirthDayFact<PersonBirthDay<Person, double?>, Fact> PairWithFact(PersonBirthDay<Person, double?> a, Fact fact)
            {
                return new BirthDayFact<PersonBirthDay<Person, double?>, Fact>(a, fact);
            }

            internal bool IsNotExcludedFact(BirthDayFact<PersonBirthDay<Person, double?>, Fact> a)
            {
                // String inequality is ordinal and case-sensitive, so only facts tagged exactly
                // INITIAL_BIRTH are dropped from the before-birth check.
                return a.fact.Tag != "INITIAL_BIRTH";
            }

            internal BirthFactDay<BirthDayFact<PersonBirthDay<Person, double?>, Fact>, double?> WrapWithFactDay(BirthDayFact<PersonBirthDay<Person, double?>, Fact> a)
            {
                // The fact day uses GetSecondFixedDate while the birth day used
                // GetPrimaryFixedDate, so the two sides of the comparison come from different
                // helpers.
                return new BirthFactDay<BirthDayFact<PersonBirthDay<Person, double?>, Fact>, double?>(a, DateHelper.GetSecondFixedDate(a.fact?.FactDate?.DisplayDate));
            }

            internal bool IsFactBeforeBirth(BirthFactDay<BirthDayFact<PersonBirthDay<Person, double?>, Fact>, double?> a)
            {
                // If either day is null the lifted comparison returns false, so undated facts or
                // people are never reported; a fact on the birth day itself does not count as
                // before birth.
                return a.fDay < a.GetPersonFact().GetPersonDay().day;
            }

            internal Person GetFactOwner(BirthFactDay<BirthDayFact<PersonBirthDay<Person, double?>, Fact>, double?> a)
            {
                // Unwraps two levels to reach the owning person; together with GetFact this gives
                // the key and element for grouping facts by person.
                return a.GetPersonFact().GetPersonDay().p;
            }

            internal Fact GetFact(BirthFactDay<BirthDayFact<PersonBirthDay<Person, double?>, Fact>, double?> a)
            {
                return a.GetPersonFact().fact;
            }

            internal PersonFacts<Person, List<Fact>> GroupFactsByPerson(IGrouping<Person, Fact> g)
            {
                // ToList materialises each group, so the result holds a list of that person's
                // matching facts rather than the lazy grouping.
                return new PersonFacts<Person, List<Fact>>(g.Key, g.ToList());
            }

            // facts after death
            internal PersonBirthDay<Person, double?> WrapWithDeathDay(Person p)
            {
                // For the after-death check the person's day is the death day from
                // GetSecondFixedDate, stored in the same PersonBirthDay wrapper used for birth
                // days.
                return new PersonBirthDay<Person, double?>(p, DateHelper.GetSecondFixedDate(p.DeathDate?.DisplayDate));
            }

            internal IEnumerable<Fact> GetDeathFacts(PersonBirthDay<Person, double?> a)
            {
                return a.p.Facts;
            }

            internal BirthDayFact<PersonBirthDay<Person, double?>, Fact> PairWithDeathFact(PersonBirthDay<Person, double?> a, Fact fact)
            {
                return new BirthDayFact<PersonBirthDay<Person, double?>, Fact>(a, fact);
            }

            internal bool IsLivingNonExcludedFact(BirthDayFact<PersonBirthDay<Person, double?>, Fact> a)
            {
                // Keeps facts flagged IsLivingFact except those whose tag is exactly
                // Project.IsLivingFact.
                return a.fact.IsLivingFact && a.fact.Tag != "Project.IsLivingFact";
            }

            internal BirthFactDay<BirthDayFact<PersonBirthDay<Person, double?>, Fact>, double?> WrapWithLivingFactDay(BirthDayFact<PersonBirthDay<Person, double?>, Fact> a)
            {
                // Here the fact day comes from GetPrimaryFixedDate, the reverse of the
                // before-birth section.
                return new BirthFactDay<BirthDayFact<PersonBirthDay<Person, double?>, Fact>, double?>(a, DateHelper.GetPrimaryFixedDate(a.fact?.FactDate?.DisplayDate));
            }

            internal bool IsFactAfterDeath(BirthFactDay<BirthDayFact<PersonBirthDay<Person, double?>, Fact>, double?> a)
            {
                // Strictly after: a fact on the death day itself is not reported, and a null on
                // either side yields false.
                return a.fDay > a.GetPersonFact().GetPersonDay().day;
            }

            internal Person GetLivingFactOwner(BirthFactDay<BirthDayFact<PersonBirthDay<Person, double?>, Fact>, double?> a)
            {
                return a.GetPersonFact().GetPersonDay().p;
            }

            internal Fact GetLivingFact(BirthFactDay<BirthDayFact<PersonBirthDay<Person, double?>, Fact>, double?> a)
            {
                return a.GetPersonFact().fact;
            }

            internal PersonFacts<Person, List<Fact>> GroupLivingFactsByPerson(IGrouping<Person, Fact> g)
            {
                // Same materialisation as GroupFactsByPerson, one list per person.
                return new PersonFacts<Person, List<Fact>>(g.Key, g.ToList());
            }

            // facts before death
            internal PersonBirthDay<Person, double?> WrapWithDeathDate(Person p)
            {
                // Unlike WrapWithDeathDay, this section takes the death day from
                // GetPrimaryFixedDate.
                return new PersonBirthDay<Person, double?>(p, DateHelper.GetPrimaryFixedDate(p.DeathDate?.DisplayDate));
            }

            internal IEnumerable<Fact> GetDeathFactsOfPerson(PersonBirthDay<Person, double?> a)
            {
                return a.p.Facts;
            }

            internal BirthDayFact<PersonBirthDay<Person, double?>, Fact> PairWithDeathDateFact(PersonBirthDay<Person, double?> a, Fact fact)
            {
                return new BirthDayFact<PersonBirthDay<Person, double?>, Fact>(a, fact);
            }

            internal bool IsDeceasedNonExcludedFact(BirthDayFact<PersonBirthDay<Person, double?>, Fact> a)
            {
                // Keeps facts that are not living facts and not tagged exactly DEAT, so the death
                // fact itself is not tested against the death day.
                return a.fact.Tag != "DEAT" && !a.fact.IsLivingFact;
            }

            internal BirthFactDay<BirthDayFact<PersonBirthDay<Person, double?>, Fact>, double?> WrapWithDeceasedFactDay(BirthDayFact<PersonBirthDay<Person, double?>, Fact> a)
            {
                // The fact day here uses GetSecondFixedDate.
                return new BirthFactDay<BirthDayFact<PersonBirthDay<Person, double?>, Fact>, double?>(a, DateHelper.GetSecondFixedDate(a.fact?.FactDate?.DisplayDate));
            }

            internal bool IsDeceasedFactBeforeDay(BirthFactDay<BirthDayFact<PersonBirthDay<Person, double?>, Fact>, double?> a)
            {
                // Matches facts whose day falls strictly before the stored death day; a null on
                // either side gives false.
                return a.fDay < a.GetPersonFact().GetPersonDay().day;
            }

            internal Person GetDeceasedFactOwner(BirthFactDay<BirthDayFact<PersonBirthDay<Person, double?>, Fact>, double?> a)
            {
                return a.GetPersonFact().GetPersonDay().p;
            }

            internal Fact GetDeceasedFact(BirthFactDay<BirthDayFact<PersonBirthDay<Person, double?>, Fact>, double?> a)
            {
                return a.GetPersonFact().fact;
            }

            internal PersonFacts<Person, List<Fact>> GroupDeceasedFactsByPerson(IGrouping<Person, Fact> g)
            {
                return new PersonFacts<Person, List<Fact>>(g.Key, g.ToList());
            }

            internal bool HasNoRelations(Person p)
            {
                // Any() stops at the first related person, so this is true only for an empty
                // sequence.
                return !RelationExtensions.GetPeopleByRelationKind10(p).Any();
            }

            internal IEnumerable<Person> GetRelations(Person p)
            {
                return RelationExtensions.GetPeopleByRelationKind10(p);
            }

            internal IEnumerable<Person> GetNamedRelations(Person p)
            {
                return RelationExtensions.GetPeopleByRelationKind16(p);
            }

            internal ParentChildPair<Person, Person> PairParentChild(Person p, Person c)
            {
                // The parent is stored as p and the child as c; GetChildSoundexCode keys on c and
                // GetParentFromPair returns p.
                return new ParentChildPair<Person, Person>(p, c);
            }

            internal string GetChildSoundexCode(ParentChildPair<Person, Person> a)
            {
                // PrimaryName is dereferenced without a null check, so every child reaching this
                // key selector must have one.
                return a.c.PrimaryName.FirstNameSoundexCode;
            }

            internal Person GetParentFromPair(ParentChildPair<Person, Person> a)
            {
                return a.p;
            }

            internal bool HasDuplicateSoundexGroup(IGrouping<string, Person> g)
            {
                // Two or more members share the code; a single-member group is not reported.
                return g.Count() > 1;
            }

            internal bool HasMultipleOffspring(Person p)
            {
                // True for two or more people from GetPeopleByRelationKind16.
                return RelationExtensions.GetPeopleByRelationKind16(p).Count() > 1;
            }

            internal bool IsFemaleChild(Person c)
            {
                return c.Biology.Sex == Sex.Female;
            }

            internal string GetNameCode(Person c)
            {
                // Same key as GetChildSoundexCode, read directly from the person.
                return c.PrimaryName.FirstNameSoundexCode;
            }

            internal bool HasDuplicateNameGroup(IGrouping<string, Person> g)
            {
                return g.Count() > 1;
            }

            internal bool IsMale(Person c)
            {
                return c.Biology.Sex == Sex.Male;
            }

            internal string GetFamilyName(Person c)
            {
                // Returns the first-name Soundex code, the same key GetNameCode uses.
                return c.PrimaryName.FirstNameSoundexCode;
            }

            internal bool HasDuplicateFamilyGroup(IGrouping<string, Person> g)
            {
                // Two or more people sharing the code make a reportable group.
                return g.Count() > 1;
            }

            internal bool IsFemalePerson(Person p)
            {
                return p.Biology.Sex == Sex.Female;
            }

            internal PersonAge<Person, int?> WrapWithParentAge(Person p)
            {
                // Age in years from GetLastChildAgeYears; a null age passes through to the test
                // below.
                return new PersonAge<Person, int?>(p, Calculations.AgeCalculator.GetLastChildAgeYears(p));
            }

            internal bool IsParentAgeTooHigh(PersonAge<Person, int?> a)
            {
                // Inclusive and lifted: with a limit of 60, ages 60 and above match and a null age
                // never does.
                return a.age >= Settings.Default.Reports_MaxParentAge;
            }

            internal Person GetParentFromAge(PersonAge<Person, int?> a)
            {
                return a.p;
            }

            internal bool IsFemaleByBiology(Person p)
            {
                return p.Biology.Sex == Sex.Female;
            }

            internal PersonAge<Person, int?> WrapWithMaternityAge(Person p)
            {
                // Uses the first-child age, in contrast to WrapWithParentAge.
                return new PersonAge<Person, int?>(p, Calculations.AgeCalculator.GetFirstChildAgeYears(p));
            }

            internal bool IsWithinParentAge(PersonAge<Person, int?> a)
            {
                // Inclusive range from 0 to Reports_MinParentAge: with a setting of 14, ages 0
                // through 14 match, -1 and 15 do not, and null fails both comparisons.
                return a.age >= 0 && a.age <= Settings.Default.Reports_MinParentAge;
            }

            internal Person GetAgedPerson(PersonAge<Person, int?> a)
            {
                return a.p;
            }

            internal PersonAge2<Person, double?> WrapWithBirthDayOnly(Person c)
            {
                // Stores the person as c with their birth day from GetPrimaryFixedDate.
                return new PersonAge2<Person, double?>(c, DateHelper.GetPrimaryFixedDate(c.BirthDate?.DisplayDate));
            }

            internal IEnumerable<Person> GetPersonRelations(PersonAge2<Person, double?> a)
            {
                // Fans out to the people from GetPeopleByRelationKind10 of the wrapped person c;
                // each becomes p in PairWithRelative.
                return RelationExtensions.GetPeopleByRelationKind10(a.c);
            }

            internal AgePairing<PersonAge2<Person, double?>, Person> PairWithRelative(PersonAge2<Person, double?> a, Person p)
            {
                return new AgePairing<PersonAge2<Person, double?>, Person>(a, p);
            }

            internal bool IsFemaleSpouse(AgePairing<PersonAge2<Person, double?>, Person> a)
            {
                return a.p.Biology.Sex == Sex.Female;
            }

            internal bool IsDeceasedSpouse(AgePairing<PersonAge2<Person, double?>, Person> a)
            {
                // Only a related person whose IsLiving is false passes.
                return a.p.IsLiving == false;
            }

            internal DeathDayPair<AgePairing<PersonAge2<Person, double?>, Person>, double?> WrapWithDeathDayOfSpouse(AgePairing<PersonAge2<Person, double?>, Person> a)
            {
                // Death day of the related person p via GetSecondFixedDate, compared next with c's
                // birth day.
                return new DeathDayPair<AgePairing<PersonAge2<Person, double?>, Person>, double?>(a, DateHelper.GetSecondFixedDate(a.p.DeathDate?.DisplayDate));
            }

            internal bool IsDeathBeforeDay(DeathDayPair<AgePairing<PersonAge2<Person, double?>, Person>, double?> a)
            {
                // True when the related person's death day is strictly earlier than the wrapped
                // person's birth day; nulls give false.
                return a.deathDay < a.GetPairing().GetPersonDay().day;
            }

            internal Person GetSpouseOfDeath(DeathDayPair<AgePairing<PersonAge2<Person, double?>, Person>, double?> a)
            {
                // Returns the wrapped person c, not the related person whose death was tested.
                return a.GetPairing().GetPersonDay().c;
            }

            internal PersonAge2<Person, double?> WrapWithBirthDayOfChild(Person c)
            {
                return new PersonAge2<Person, double?>(c, DateHelper.GetPrimaryFixedDate(c.BirthDate?.DisplayDate));
            }

            internal IEnumerable<Person> GetChildRelations(PersonAge2<Person, double?> a)
            {
                return RelationExtensions.GetPeopleByRelationKind10(a.c);
            }

            internal AgePairing<PersonAge2<Person, double?>, Person> PairWithChild(PersonAge2<Person, double?> a, Person p)
            {
                return new AgePairing<PersonAge2<Person, double?>, Person>(a, p);
            }

            internal bool IsDeceasedFemaleChild(AgePairing<PersonAge2<Person, double?>, Person> a)
            {
                // Combines the sex and IsLiving tests in one predicate, where the spouse section
                // uses two.
                return a.p.Biology.Sex == Sex.Female && !a.p.IsLiving;
            }

            internal BirthDayPair<AgePairing<PersonAge2<Person, double?>, Person>, double?> WrapWithBirthDayForChild(AgePairing<PersonAge2<Person, double?>, Person> a)
            {
                // Birth day of the related person p, compared next with the wrapped person's birth
                // day.
                return new BirthDayPair<AgePairing<PersonAge2<Person, double?>, Person>, double?>(a, DateHelper.GetPrimaryFixedDate(a.p.BirthDate?.DisplayDate));
            }

            internal bool IsBirthAfterDay(BirthDayPair<AgePairing<PersonAge2<Person, double?>, Person>, double?> a)
            {
                // Strictly later: a related person born the same day as c does not match, and
                // nulls give false.
                return a.birthDay > a.GetSource().GetPersonDay().day;
            }

            internal Person GetChildOfBirth(BirthDayPair<AgePairing<PersonAge2<Person, double?>, Person>, double?> a)
            {
                // Returns the wrapped person c.
                return a.GetSource().GetPersonDay().c;
            }

            internal bool IsEligibleFemaleParent(Person p)
            {
                // Only deceased females go on to the death-versus-birth comparison.
                return p.Biology.Sex == Sex.Female && p.IsLiving == false;
            }

            internal PersonBirthDay<Person, double?> WrapWithDeathDayOfParent(Person p)
            {
                // Death day from GetSecondFixedDate, held in the wrapper's day field.
                return new PersonBirthDay<Person, double?>(p, DateHelper.GetSecondFixedDate(p.DeathDate?.DisplayDate));
            }

            internal IEnumerable<Person> GetParentRelations(PersonBirthDay<Person, double?> a)
            {
                return RelationExtensions.GetPeopleByRelationKind16(a.p);
            }

            internal BirthPersonRelation<PersonBirthDay<Person, double?>, Person> PairWithParent(PersonBirthDay<Person, double?> a, Person c)
            {
                return new BirthPersonRelation<PersonBirthDay<Person, double?>, Person>(a, c);
            }

            internal BirthDayPair<BirthPersonRelation<PersonBirthDay<Person, double?>, Person>, double?> WrapWithBirthDayOfParent(BirthPersonRelation<PersonBirthDay<Person, double?>, Person> a)
            {
                // The birth day is read from the related person c. The comparison that follows
                // therefore tests that person's birth against the wrapped person's stored death
                // day.
                return new BirthDayPair<BirthPersonRelation<PersonBirthDay<Person, double?>, Person>, double?>(a, DateHelper.GetPrimaryFixedDate(a.c.BirthDate?.DisplayDate));
            }

            internal bool IsBirthOnOrAfterDay(BirthDayPair<BirthPersonRelation<PersonBirthDay<Person, double?>, Person>, double?> a)
            {
                // Inclusive: a birth on the same day as the stored death day matches; a null on
                // either side does not.
                return a.birthDay >= a.GetSource().GetPersonDay().day;
            }

            internal Person GetParentOfBirth(BirthDayPair<BirthPersonRelation<PersonBirthDay<Person, double?>, Person>, double?> a)
            {
                // Returns the wrapped person p, not the related person c whose birth was read.
                return a.GetSource().GetPersonDay().p;
            }

            internal PersonBirthDay<Person, double?> WrapWithBirthDayOfSibling(Person p)
            {
                return new PersonBirthDay<Person, double?>(p, DateHelper.GetPrimaryFixedDate(p.BirthDate?.DisplayDate));
            }

            internal IEnumerable<Person> GetSiblingRelations(PersonBirthDay<Person, double?> a)
            {
                // Related people from GetPeopleByRelationKind16, each paired as c.
                return RelationExtensions.GetPeopleByRelationKind16(a.p);
            }

            internal BirthPersonRelation<PersonBirthDay<Person, double?>, Person> PairWithSibling(PersonBirthDay<Person, double?> a, Person c)
            {
                return new BirthPersonRelation<PersonBirthDay<Person, double?>, Person>(a, c);
            }

            internal BirthDayPair<BirthPersonRelation<PersonBirthDay<Person, double?>, Person>, double?> WrapWithSiblingBirthDay(BirthPersonRelation<PersonBirthDay<Person, double?>, Person> a)
            {
                return new BirthDayPair<BirthPersonRelation<PersonBirthDay<Person, double?>, Person>, double?>(a, DateHelper.GetPrimaryFixedDate(a.c.BirthDate?.DisplayDate));
            }

            internal bool IsSiblingBornAfter(BirthDayPair<BirthPersonRelation<PersonBirthDay<Person, double?>, Person>, double?> a)
            {
                // Operands are reversed compared with IsBirthAfterDay: true when the wrapped
                // person's birth day is strictly later than c's.
                return a.GetSource().GetPersonDay().day > a.birthDay;
            }

            internal Person GetSiblingOfBirth(BirthDayPair<BirthPersonRelation<PersonBirthDay<Person, double?>, Person>, double?> a)
            {
                return a.GetSource().GetPersonDay().p;
            }

            internal bool IsNotExcluded(Person p)
            {
                // True only for persons whose IsLiving is false.
                return !p.IsLiving;
            }

            internal PersonDeathRecord<Person, double?> WrapWithBirthDayForPerson(Person p)
            {
                // Birth day via GetPrimaryFixedDate, kept as birthDay for the comparison.
                return new PersonDeathRecord<Person, double?>(p, DateHelper.GetPrimaryFixedDate(p.BirthDate?.DisplayDate));
            }

            internal DeathDayRecord<PersonDeathRecord<Person, double?>, double?> WrapWithDeathDayForPair(PersonDeathRecord<Person, double?> a)
            {
                // Adds the same person's death day via GetSecondFixedDate, wrapping the birth
                // record rather than replacing it so both days stay available.
                return new DeathDayRecord<PersonDeathRecord<Person, double?>, double?>(a, DateHelper.GetSecondFixedDate(a.p.DeathDate?.DisplayDate));
            }

            internal bool IsBornAfterDeath(DeathDayRecord<PersonDeathRecord<Person, double?>, double?> a)
            {
                // Strictly after: equal birth and death days do not match, and a null day on
                // either side yields false.
                return a.GetRecord().birthDay > a.deathDay;
            }

            internal Person GetPersonOfDeath(DeathDayRecord<PersonDeathRecord<Person, double?>, double?> a)
            {
                return a.GetRecord().p;
            }

            internal double? GetFactFirstDate(Fact f)
            {
                // Dereferences FactDate and DisplayDate without null-conditional steps, so both
                // must be non-null; FirstDate itself may still be null.
                return f.FactDate.DisplayDate.FirstDate;
            }
        }
    }
}
