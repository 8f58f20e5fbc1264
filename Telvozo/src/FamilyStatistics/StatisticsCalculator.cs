/*
 * Computes summary statistics over the people in the shared family tree: the youngest and oldest
 * father and mother at a child's birth, the mother and father with the most related people of
 * relation kind 16, and histograms of children per parent and of parents' age at their first
 * child. ComputeAllStatistics runs nine worker methods in parallel, and each worker writes its
 * result to its own static field. The singleton's read-only properties expose those fields, and
 * NotifyStatisticsChanged raises change events for all eight properties. Calling
 * NotifyStatisticsChanged after ComputeAllStatistics returns lets bound views show the new values.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Calculations;
using AgeCalculator = Calculations.AgeCalculator;
using Telvozo.MyFamilyTree;
using Telvozo.MyFamilyTreeLocalization.Properties;
using FamilyTree.Persistence;
using FamilyTree.Relations;
using Localization3;
using PersonVisibility;
using Ranges;

namespace FamilyStatistics
{
    /// <summary>
    /// Results live in static fields rather than instance fields, so the lazily created Instance
    /// only serves as the change-notification source for bindings.
    /// </summary>
    internal class StatisticsCalculator : PropertyChangedBase
    {
        /// <summary>
        /// Cast to IEnumerable&lt;int&gt; when used, as the ascending bucket floors for parent
        /// ages; each age is keyed by the last floor that does not exceed it.
        /// </summary>
        static readonly object ParentAgeRange;
        /// <summary>
        /// Cast to IEnumerable&lt;int&gt; when used, as bucket floors for children counts, in the
        /// same way as ParentAgeRange.
        /// </summary>
        static readonly object ChildrenCountRange;
        static PersonCount youngestMaleParent;
        static PersonCount youngestFemaleParent;
        static PersonCount oldestMaleParent;
        static PersonCount oldestFemaleParent;
        static PersonCount motherMostChildren;
        static PersonCount fatherMostChildren;
        static object childrenPerPersonCount;
        static object ageAtFirstChildCountMother;
        static object ageAtFirstChildCountFather;
        static StatisticsCalculator instance = null;

        public PersonCount YoungestMaleParent { get { return youngestMaleParent; } }
        public PersonCount YoungestFemaleParent { get { return youngestFemaleParent; } }
        public PersonCount OldestMaleParent { get { return oldestMaleParent; } }
        public PersonCount OldestFemaleParent { get { return oldestFemaleParent; } }
        public PersonCount MotherWithMostChildren { get { return motherMostChildren; } }
        public PersonCount FatherWithMostChildren { get { return fatherMostChildren; } }
        public NameCountCollection ChildrenPerPersonCount { get { return (NameCountCollection)childrenPerPersonCount; } }
        /// <summary>
        /// Builds a new two-element list on every read, with the father histogram first and the
        /// mother histogram second.
        /// </summary>
        public IEnumerable<IEnumerable<NameCount>> AgeAtFirstChildCount { get { return new List<NameCountCollection>() { (NameCountCollection)ageAtFirstChildCountFather, (NameCountCollection)ageAtFirstChildCountMother }; } }
        /// <summary>
        /// Created on first access; later reads return the same object.
        /// </summary>
        public static StatisticsCalculator Instance { get { return instance ?? (instance = new StatisticsCalculator()); } }

        internal void NotifyStatisticsChanged()
        {
            // Raises one change event per exposed statistic, so a binding refreshes all eight
            // after a recompute.
            OnPropertyChanged(nameof(YoungestFemaleParent));
            OnPropertyChanged(nameof(YoungestMaleParent));
            OnPropertyChanged(nameof(OldestFemaleParent));
            OnPropertyChanged(nameof(OldestMaleParent));
            OnPropertyChanged(nameof(FatherWithMostChildren));
            OnPropertyChanged(nameof(MotherWithMostChildren));
            OnPropertyChanged(nameof(ChildrenPerPersonCount));
            OnPropertyChanged(nameof(AgeAtFirstChildCount));
        }

        internal static void ComputeAllStatistics()
        {
            // Parallel.Invoke blocks until all nine workers finish. The workers can run
            // concurrently because each assigns only its own static field and only reads the
            // shared People collection.
            Parallel.Invoke(YoungestMaleParentWork, YoungestFemaleParentWork, OldestMaleParentWork, OldestFemaleParentWork, MotherWithMostChildrenWork, FatherWithMostChildrenWork, ChildrenPerPersonCountWork, FatherAgeAtFirstChildWork, MotherAgeAtFirstChildWork);
        }

        private static void YoungestMaleParentWork()
        {
            // Keeps visible males who have first-child details, sorts ascending on the tuple's
            // second item, and takes the first match. The third item becomes the displayed age, so
            // ties go to whoever comes first in People order.
            var youngestParent = FamilyTreeContext.Instance.People
                .Where(p => PrivacyFilter.IsPersonVisible(p) && p.Biology.Sex == Sex.Male)
                .Select(p => new { p, child = AgeCalculator.GetFirstChildDetails(p) })
                .Where(a => a.child != null)
                .OrderBy(a => a.child.Item2)
                .Select(a => new { Person = a.p, Child = a.child.Item1, Age = a.child.Item3 })
                .FirstOrDefault();
            // With no match, the age label falls back to the question-mark resource and the person
            // is null.
            string label1 = youngestParent != null ? string.Format((IFormatProvider)CultureInfo.CurrentCulture, (string)Resources.Statistics_AFatherAtXYears, (object)youngestParent.Age) : Resources.QuestionMark;
            Person parent = youngestParent?.Person;
            // The name is shown only if the privacy filter allows it; otherwise the private-record
            // text is shown.
            string label2 = PrivacyFilter.IsNameVisible(parent) ? parent?.PrimaryName.NamesSurname : Resources.PrivateRecord;
            PersonCount personCount = new PersonCount();
            personCount.Label1 = label1;
            personCount.Label2 = label2;
            youngestMaleParent = personCount;
        }

        private static void YoungestFemaleParentWork()
        {
            // Same query as YoungestMaleParentWork, restricted to visible females and formatted
            // with the mother text.
            var youngestParent = FamilyTreeContext.Instance.People
                .Where(p => PrivacyFilter.IsPersonVisible(p) && p.Biology.Sex == Sex.Female)
                .Select(p => new { p, child = AgeCalculator.GetFirstChildDetails(p) })
                .Where(a => a.child != null)
                .OrderBy(a => a.child.Item2)
                .Select(a => new { Person = a.p, Child = a.child.Item1, Age = a.child.Item3 })
                .FirstOrDefault();
            string label1 = youngestParent != null ? string.Format((IFormatProvider)CultureInfo.CurrentCulture, (string)Resources.Statistics_AMotherAtXYears, (object)youngestParent.Age) : Resources.QuestionMark;
            Person parent = youngestParent?.Person;
            string label2 = PrivacyFilter.IsNameVisible(parent) ? parent?.PrimaryName.NamesSurname : Resources.PrivateRecord;
            PersonCount personCount = new PersonCount();
            personCount.Label1 = label1;
            personCount.Label2 = label2;
            youngestFemaleParent = personCount;
        }

        private static void OldestMaleParentWork()
        {
            // Uses the last-child details and sorts descending on the tuple's second item, so the
            // first result is the extreme at the other end from the youngest-parent query.
            var oldestParent = FamilyTreeContext.Instance.People
                .Where(p => PrivacyFilter.IsPersonVisible(p) && p.Biology.Sex == Sex.Male)
                .Select(p => new { p, child = AgeCalculator.GetLastChildDetails(p) })
                .Where(a => a.child != null)
                .OrderByDescending(a => a.child.Item2)
                .Select(a => new { Person = a.p, Child = a.child.Item1, Age = a.child.Item3 })
                .FirstOrDefault();
            string label1 = oldestParent != null ? string.Format((IFormatProvider)CultureInfo.CurrentCulture, (string)Resources.Statistics_AFatherAtXYears, (object)oldestParent.Age) : Resources.QuestionMark;
            Person parent = oldestParent?.Person;
            string label2 = PrivacyFilter.IsNameVisible(parent) ? parent?.PrimaryName.NamesSurname : Resources.PrivateRecord;
            PersonCount personCount = new PersonCount();
            personCount.Label1 = label1;
            personCount.Label2 = label2;
            oldestMaleParent = personCount;
        }

        private static void OldestFemaleParentWork()
        {
            // Female counterpart of OldestMaleParentWork, using the same last-child query and
            // descending order.
            var oldestParent = FamilyTreeContext.Instance.People
                .Where(p => PrivacyFilter.IsPersonVisible(p) && p.Biology.Sex == Sex.Female)
                .Select(p => new { p, child = AgeCalculator.GetLastChildDetails(p) })
                .Where(a => a.child != null)
                .OrderByDescending(a => a.child.Item2)
                .Select(a => new { Person = a.p, Child = a.child.Item1, Age = a.child.Item3 })
                .FirstOrDefault();
            string label1 = oldestParent != null ? string.Format((IFormatProvider)CultureInfo.CurrentCulture, (string)Resources.Statistics_AMotherAtXYears, (object)oldestParent.Age) : Resources.QuestionMark;
            Person parent = oldestParent?.Person;
            string label2 = PrivacyFilter.IsNameVisible(parent) ? parent?.PrimaryName.NamesSurname : Resources.PrivateRecord;
            PersonCount personCount = new PersonCount();
            personCount.Label1 = label1;
            personCount.Label2 = label2;
            oldestFemaleParent = personCount;
        }

        static void MotherWithMostChildrenWork()
        {
            // Keeps visible females with at least one kind-16 relation and picks the one with the
            // highest count. OrderByDescending is stable, so on a tie the earliest person in
            // People wins. The relation list is fetched again for the filter, the sort key and the
            // label.
            Person motherOfMostPeople = FamilyTreeContext.Instance.People
                .Where(p => PrivacyFilter.IsPersonVisible(p))
                .Where(p => p.Biology.Sex == Sex.Female)
                .Where(p => RelationExtensions.GetPeopleByRelationKind16(p).Any())
                .OrderByDescending(p => RelationExtensions.GetPeopleByRelationKind16(p).Count())
                .FirstOrDefault();
            // The label repeats the winner's count in the formatted mother text, or shows the
            // question mark when no female qualifies; in that case label2 and label3 are null.
            string label1 = (motherOfMostPeople != null) ? string.Format((IFormatProvider)CultureInfo.CurrentCulture, (string)Resources.Statistics_AMotherXTimes, (object)RelationExtensions.GetPeopleByRelationKind16(motherOfMostPeople).Count()) : Resources.QuestionMark;
            string label2 = motherOfMostPeople?.PrimaryName.NamesSurname;
            string label3 = motherOfMostPeople?.ChildrenRelationshipText;
            PersonCount personCount = new PersonCount
            {
                Label1 = label1,
                Label2 = label2,
                Label3 = label3
            };

            motherMostChildren = personCount;
        }

        static void FatherWithMostChildrenWork()
        {
            // Male mirror of MotherWithMostChildrenWork, with the same filtering, tie and null
            // behaviour.
            Person fatherOfMostPeople = FamilyTreeContext.Instance.People
                .Where(p => PrivacyFilter.IsPersonVisible(p))
                .Where(p => p.Biology.Sex == Sex.Male)
                .Where(p => RelationExtensions.GetPeopleByRelationKind16(p).Any())
                .OrderByDescending(p => RelationExtensions.GetPeopleByRelationKind16(p).Count())
                .FirstOrDefault();
            string label1 = (fatherOfMostPeople != null) ? string.Format((IFormatProvider)CultureInfo.CurrentCulture, (string)Resources.Statistics_AFatherXTimes, (object)RelationExtensions.GetPeopleByRelationKind16(fatherOfMostPeople).Count()) : Resources.QuestionMark;
            string label2 = fatherOfMostPeople?.PrimaryName.NamesSurname;
            PersonCount personCount = new PersonCount
            {
                Label1 = label1,
                Label2 = label2,
                Label3 = fatherOfMostPeople?.ChildrenRelationshipText
            };
            fatherMostChildren = personCount;
        }

        static void ChildrenPerPersonCountWork()
        {
            // Counts kind-16 relations for every person with at least one, without the visibility
            // or sex filters used elsewhere, so every count is at least 1.
            List<int> parentsAndTheirChildrenCount = FamilyTreeContext.Instance.People
                .Where(p => RelationExtensions.GetPeopleByRelationKind16(p).Any())
                .Select(p => RelationExtensions.GetPeopleByRelationKind16(p).Count())
                .ToList();
            // Keys each count by the last floor in ChildrenCountRange that is at or below it. With
            // floors 1 to 10, a count of 12 lands in key 10 and a count of 3 lands in key 3.
            ILookup<int, int> childrenCountLookup = parentsAndTheirChildrenCount.ToLookup(
                childrenCount => ((IEnumerable<int>)ChildrenCountRange).Last(ceiling => childrenCount >= ceiling));
            // The largest floor becomes the final, open-ended histogram row.
            int ceil = ((IEnumerable<int>)ChildrenCountRange).Max();

            // Produces rows 1 to ceil. Indexing an ILookup with a missing key yields an empty
            // sequence, so rows with no parents count 0. Only the last row gets the extra suffix
            // string.
            IEnumerable<NameCount> results = Enumerable.Range(1, ceil).Select(m => new NameCount
            {
                Name = string.Format((IFormatProvider)CultureInfo.CurrentCulture, StringTable.GetString(83472), (object)m, m == ceil ? StringTable.GetString(42620) : string.Empty),
                Count = childrenCountLookup[m].Count()
            });

            // The average uses the raw counts, not the buckets, and is 0 when no one has
            // relations.
            childrenPerPersonCount = new NameCountCollection
            {
                Average = parentsAndTheirChildrenCount.Any() ? parentsAndTheirChildrenCount.Average() : 0d
            };
            // The collection is assigned before its rows are added, so a reader of the field
            // during this call could see it partly filled.
            CollectionUtilities.CollectionExtensions.AddRange((ICollection<NameCount>)childrenPerPersonCount, results);
        }

        static void FatherAgeAtFirstChildWork()
        {
            // Collects the first-child age in years for every male with a known value; visibility
            // is not checked here.
            List<int?> source = FamilyTreeContext.Instance.People
                .Where(p => p.Biology.Sex == Sex.Male)
                .Select(p => new { p, age = AgeCalculator.GetFirstChildAgeYears(p) })
                .Where(p => p.age.HasValue)
                .Select(p => p.age)
                .ToList();
            // Last throws InvalidOperationException when no floor is at or below an age, so every
            // collected age must reach the smallest floor in ParentAgeRange.
            ILookup<int, int?> fatherAgeLookup = source.ToLookup(
                age => ((IEnumerable<int>)ParentAgeRange).Last(ceiling => age >= ceiling));
            int maxFatherAge = ((IEnumerable<int>)ParentAgeRange).Max();

            // Rows start at 10 and step by 10 up to the largest floor. Each row is labelled as a
            // span from m to m+9, for example 20 to 29, except the top row, which uses a
            // single-value label. A row counts ages only when the lookup holds a key equal to m.
            IEnumerable<NameCount> results = SteppedRanges.StepRange(10, maxFatherAge, 10).Select(m => new NameCount
            {
                Name = m == maxFatherAge
                    ? string.Format((IFormatProvider)CultureInfo.CurrentCulture, StringTable.GetString(329032), (object)m)
                    : string.Format((IFormatProvider)CultureInfo.CurrentCulture, StringTable.GetString(329014), (object)m, (object)(m + 9)),
                Count = fatherAgeLookup[m].Count()
            });

            // Average of int? values returns double?, so the empty-list fallback is written as a
            // nullable 0.0.
            ageAtFirstChildCountFather = new NameCountCollection
            {
                Average = source.Any() ? source.Average() : new double?(0.0)
            };
            CollectionUtilities.CollectionExtensions.AddRange((ICollection<NameCount>)ageAtFirstChildCountFather, results);
        }

        static void MotherAgeAtFirstChildWork()
        {
            // Same pipeline as FatherAgeAtFirstChildWork, but over females.
            List<int?> source = FamilyTreeContext.Instance.People
                .Where(p => p.Biology.Sex == Sex.Female)
                .Select(p => new { p, age = AgeCalculator.GetFirstChildAgeYears(p) })
                .Where(p => p.age.HasValue)
                .Select(p => p.age)
                .ToList();
            // The same Last precondition applies: every mother's age must reach the smallest floor
            // in ParentAgeRange.
            ILookup<int, int?> motherAgeLookup = source.ToLookup(
                age => ((IEnumerable<int>)ParentAgeRange).Last(ceiling => age >= ceiling));
            int maxMotherAge = ((IEnumerable<int>)ParentAgeRange).Max();

            // Rows and labels are built in the same way as in the father histogram, with the top
            // row open-ended at the largest floor.
            IEnumerable<NameCount> results = SteppedRanges.StepRange(10, maxMotherAge, 10).Select(m => new NameCount
            {
                Name = m == maxMotherAge
                    ? string.Format((IFormatProvider)CultureInfo.CurrentCulture, StringTable.GetString(329032), (object)m)
                    : string.Format((IFormatProvider)CultureInfo.CurrentCulture, StringTable.GetString(329014), (object)m, (object)(m + 9)),
                Count = motherAgeLookup[m].Count()
            });

            // Assigned to the mother field, which AgeAtFirstChildCount places second after the
            // father collection.
            ageAtFirstChildCountMother = new NameCountCollection
            {
                Average = source.Any() ? source.Average() : new double?(0.0)
            };
            CollectionUtilities.CollectionExtensions.AddRange((ICollection<NameCount>)ageAtFirstChildCountMother, results);
        }
    }
}
