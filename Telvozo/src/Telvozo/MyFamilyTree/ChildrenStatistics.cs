/*
 * Computes child-related statistics over the people in Data.Instance.People and exposes them as
 * bindable properties. Refresh runs nine independent queries in parallel, and each one rebuilds
 * exactly one static field with a fresh PersonCount or NameCountCollection. The instance getters
 * only read those static fields, so every instance sees the same values. A consumer calls Refresh
 * to recompute and then RefreshBindings on Instance so bound views reread the new objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telvozo.MyFamilyTreeLocalization;
using Telvozo.MyFamilyTreeLocalization.Properties;
using System.Threading.Tasks;

namespace Telvozo.MyFamilyTree
{
    class ChildrenStatistics : PropertyChangedBase
    {
        /// <summary>
        /// Lower bounds for the age buckets in SetAgeAtFirstChildCount; an age falls into the
        /// largest bound not above it, and the largest bound is the open-ended top bucket.
        /// </summary>
        private static readonly int[] ageAtFirstChildGroups;
        /// <summary>
        /// Lower bounds for the children-count buckets in SetChildrenPerPersonCount, used the same
        /// way as ageAtFirstChildGroups; each count must be at least the smallest bound, because
        /// Last throws when no element matches.
        /// </summary>
        private static readonly int[] childrenGroups;

        private static PersonCount youngestMaleParent;
        private static PersonCount youngestFemaleParent;
        private static PersonCount oldestMaleParent;
        private static PersonCount oldestFemaleParent;
        private static PersonCount motherWithMostChildren;
        private static PersonCount fatherWithMostChildren;

        private static NameCountCollection childrenPerPersonCount;
        private static NameCountCollection ageAtFirstChildFather;
        private static NameCountCollection ageAtFirstChildMother;

        /// <summary>
        /// Lazily created by Instance; it holds no per-instance data, since the statistics
        /// themselves live in the static fields above.
        /// </summary>
        private static ChildrenStatistics instance;

        public PersonCount YoungestMaleParent
        {
            get { return youngestMaleParent; }
        }

        public PersonCount YoungestFemaleParent
        {
            get { return youngestFemaleParent; }
        }

        public PersonCount OldestMaleParent
        {
            get { return oldestMaleParent; }
        }

        public PersonCount OldestFemaleParent
        {
            get { return oldestFemaleParent; }
        }

        public PersonCount MotherWithMostChildren
        {
            get { return motherWithMostChildren; }
        }

        public PersonCount FatherWithMostChildren
        {
            get { return fatherWithMostChildren; }
        }

        public NameCountCollection ChildrenPerPersonCount
        {
            get { return childrenPerPersonCount; }
        }

        /// <summary>
        /// Always yields two collections, fathers first and mothers second, matching the parent
        /// argument values 1 and 2 passed by Refresh.
        /// </summary>
        public IEnumerable<IEnumerable<NameCount>> AgeAtFirstChildCount
        {
            get { return new List<NameCountCollection>() { ageAtFirstChildFather, ageAtFirstChildMother }; }
        }

        public static ChildrenStatistics Instance
        {
            get { return instance ?? (instance = new ChildrenStatistics()); }
        }

        /// <summary>
        /// Raises PropertyChanged for every exposed property, because Refresh replaces the static
        /// objects without notifying anyone; until this runs, bindings keep showing the previous
        /// objects.
        /// </summary>
        public void RefreshBindings()
        {
            OnPropertyChanged(nameof(YoungestMaleParent));
            OnPropertyChanged(nameof(YoungestFemaleParent));
            OnPropertyChanged(nameof(OldestMaleParent));
            OnPropertyChanged(nameof(OldestFemaleParent));
            OnPropertyChanged(nameof(MotherWithMostChildren));
            OnPropertyChanged(nameof(FatherWithMostChildren));
            OnPropertyChanged(nameof(ChildrenPerPersonCount));
            OnPropertyChanged(nameof(AgeAtFirstChildCount));
        }

        public static void Refresh()
        {
            // The nine tasks can run concurrently because each assigns a different static field
            // and only reads the shared people data; Parallel.Invoke returns only after all of
            // them finish.
            System.Threading.Tasks.Parallel.Invoke(
                () => SetYoungestMaleParent(),
                () => SetYoungestFemaleParent(),
                () => SetOldestMaleParent(),
                () => SetOldestFemaleParent(),
                () => SetMotherWithMostChildren(),
                () => SetFatherWithMostChildren(),
                () => SetChildrenPerPersonCount(),
                () => SetAgeAtFirstChildCount(1),
                () => SetAgeAtFirstChildCount(2));
        }

        private static void SetYoungestMaleParent()
        {
            // Skips people with no first child before ordering, then takes the lowest second tuple
            // item; with ties, the stable OrderBy keeps the one that comes first in People.
            var oldestMale =
                (from p in Data.Instance.People
                where PrivacyHelper.IsPersonVisible(p)
                where p.Biology.Gender == Gender.Male
                select new { p, child=AgeCalculator.GetFirstChild(p) })
                .Where(a => a.child != null)
                .OrderBy(a => a.child.Item2)
                .Select(a => new { Person = a.p, Child = a.child.Item1, Age = a.child.Item3 })
                .FirstOrDefault();

            // When no visible male has a first child, Label1 falls back to the question-mark
            // resource, and the null-conditional operators leave Person and Label2 null.
            ChildrenStatistics.youngestMaleParent = new PersonCount
            {
                Label1 = oldestMale != null ? string.Format(LocalizationManager.CurrentUICulture, Resources.Statistics_AFatherAtXYears, oldestMale?.Age) : Resources.QuestionMark,
                Person = oldestMale?.Person,
                Label2 = oldestMale?.Person?.PrimaryName.NamesSurname,
            };
        }

        private static void SetYoungestFemaleParent()
        {
            var oldestFemale =
                (from p in Data.Instance.People
                 where PrivacyHelper.IsPersonVisible(p)
                 where p.Biology.Gender == Gender.Female
                 select new { p, child = AgeCalculator.GetFirstChild(p) })
                .Where(a => a.child != null)
                .OrderBy(a => a.child.Item2)
                .Select(a => new { Person = a.p, Child = a.child.Item1, Age = a.child.Item3 })
                .FirstOrDefault();

            ChildrenStatistics.youngestFemaleParent = new PersonCount
            {
                Label1 = oldestFemale != null ? string.Format(LocalizationManager.CurrentUICulture, Resources.Statistics_AMotherAtXYears, oldestFemale?.Age) : Resources.QuestionMark,
                Person = oldestFemale?.Person,
                Label2 = oldestFemale?.Person?.PrimaryName.NamesSurname,
            };
        }

        /// <summary>
        /// The same query as SetYoungestMaleParent, except that OrderByDescending picks the highest
        /// second tuple item.
        /// </summary>
        private static void SetOldestMaleParent()
        {
            var oldestMale =
                (from p in Data.Instance.People
                 where PrivacyHelper.IsPersonVisible(p)
                 where p.Biology.Gender == Gender.Male
                 select new { p, child = AgeCalculator.GetFirstChild(p) })
                .Where(a => a.child != null)
                .OrderByDescending(a => a.child.Item2)
                .Select(a => new { Person = a.p, Child = a.child.Item1, Age = a.child.Item3 })
                .FirstOrDefault();

            ChildrenStatistics.oldestMaleParent = new PersonCount
            {
                Label1 = oldestMale != null ? string.Format(LocalizationManager.CurrentUICulture, Resources.Statistics_AFatherAtXYears, oldestMale?.Age) : Resources.QuestionMark,
                Person = oldestMale?.Person,
                Label2 = oldestMale?.Person?.PrimaryName.NamesSurname,
            };
        }

        private static void SetOldestFemaleParent()
        {
            var oldestFemale =
                (from p in Data.Instance.People
                 where PrivacyHelper.IsPersonVisible(p)
                 where p.Biology.Gender == Gender.Female
                 select new { p, child = AgeCalculator.GetFirstChild(p) })
                .Where(a => a.child != null)
                .OrderByDescending(a => a.child.Item2)
                .Select(a => new { Person = a.p, Child = a.child.Item1, Age = a.child.Item3 })
                .FirstOrDefault();

            ChildrenStatistics.oldestFemaleParent = new PersonCount
            {
                Label1 = oldestFemale != null ? string.Format(LocalizationManager.CurrentUICulture, Resources.Statistics_AMotherAtXYears, oldestFemale?.Age) : Resources.QuestionMark,
                Person = oldestFemale?.Person,
                Label2 = oldestFemale?.Person?.PrimaryName.NamesSurname,
            };
        }

        /// <summary>
        /// Only visible females with at least one natural child count, so the result stays null
        /// rather than returning a woman with zero children; on equal counts the earliest in People
        /// wins.
        /// </summary>
        private static void SetMotherWithMostChildren()
        {
            var mother =
                (from p in Data.Instance.People
                 where PrivacyHelper.IsPersonVisible(p)
                 where p.Biology.Gender == Gender.Female
                 where p.NaturalChildren.Count > 0
                 orderby p.NaturalChildren.Count descending
                 select p)
                .FirstOrDefault();

            ChildrenStatistics.motherWithMostChildren = new PersonCount
            {
                Label1 = mother != null ? string.Format(LocalizationManager.CurrentUICulture, Resources.Statistics_AMotherXTimes, mother?.NaturalChildren.Count) : Resources.QuestionMark,
                Person = mother,
                Label2 = mother?.PrimaryName.NamesSurname,
                Label3 = mother?.ChildrenRelationshipText,
            };
        }

        private static void SetFatherWithMostChildren()
        {
            var father =
                (from p in Data.Instance.People
                 where PrivacyHelper.IsPersonVisible(p)
                 where p.Biology.Gender == Gender.Male
                 where p.NaturalChildren.Count > 0
                 orderby p.NaturalChildren.Count descending
                 select p)
                .FirstOrDefault();

            ChildrenStatistics.fatherWithMostChildren = new PersonCount
            {
                Label1 = father != null ? string.Format(LocalizationManager.CurrentUICulture, Resources.Statistics_AFatherXTimes, father?.NaturalChildren.Count) : Resources.QuestionMark,
                Person = father,
                Label2 = father?.PrimaryName.NamesSurname,
                Label3 = father?.ChildrenRelationshipText,
            };
        }

        /// <summary>
        /// Counts every person with at least one natural child, with no gender or visibility
        /// filter, and keeps the raw counts for both the buckets and the average.
        /// </summary>
        private static void SetChildrenPerPersonCount()
        {
            var children =
                (from p in Data.Instance.People
                 where p.NaturalChildren.Any()
                 select p.NaturalChildren.Count).ToList();

            // Maps each count to the largest bound not above it; for example, if the bounds were 1
            // to 5, a count of 7 lands in bucket 5.
            var grouped = children.ToLookup(childrenCount => ChildrenStatistics.childrenGroups.Last(x => childrenCount >= x));

            var max = ChildrenStatistics.childrenGroups.Max();

            // Emits one row for each integer from 1 to the largest bound, and a lookup key with no
            // entries gives an empty sequence, so empty buckets show a count of 0.
            var count = 
                from m in Enumerable.Range(1, max)
                select new NameCount
                {
                    // Only the top bucket gets the "+" suffix, since it also collects every count
                    // above max.
                    Name = string.Format(LocalizationManager.CurrentUICulture, Resources.NameCount_ChildrenCountFromTo, m, m == max ? "+" : string.Empty),
                    Count = grouped[m].Count()
                };

            // Average throws on an empty sequence, so an empty tree reports 0 instead.
            ChildrenStatistics.childrenPerPersonCount = new NameCountCollection() { Average = children.Any() ? children.Average() : 0 };
            CollectionUtilities.CollectionExtensions.AddRange(ChildrenStatistics.childrenPerPersonCount, count);
        }

        /// <summary>
        /// parent 1 selects males, and any other value selects females; the result goes to the
        /// father or mother field to match.
        /// </summary>
        private static void SetAgeAtFirstChildCount(int parent)
        {
            var ages =
                (from p in Data.Instance.People
                 where p.Biology.Gender == (parent == 1 ? Gender.Male : Gender.Female)
                 select new { p, age=AgeCalculator.AgeAtFirstChild(p) })
                .Where(a => a.age.HasValue)
                .Select(a => a.age)
                .ToList();

            // Ages without a value were already filtered out, so each remaining age is placed in
            // the largest bound at or below it; an age below the smallest bound would make Last
            // throw.
            var grouped = ages.ToLookup(age => ChildrenStatistics.ageAtFirstChildGroups.Last(ceiling => age >= ceiling));

            var max = ChildrenStatistics.ageAtFirstChildGroups.Max();

            // Row keys must match the bound values, since grouped[m] only finds ages whose bucket
            // key is exactly m.
            var count =
                from m in StepEnumerable.Range(10, max, 10)
                select new NameCount
                {
                    // The top row is formatted with only its lower bound because it is open-ended;
                    // every other row shows a ten-year span, for example 20 becomes 20 to 29.
                    Name = (m == max) ?
                        string.Format(LocalizationManager.CurrentUICulture, Resources.NameCount_AgeAtFirstChildFromTo, m) :
                        string.Format(LocalizationManager.CurrentUICulture, Resources.NameCount_AgeAtFirstChildFromTo, m, m + 9),
                    Count = grouped[m].Count()
                };

            // Both branches build a new collection before filling it, so readers never see a
            // half-cleared collection, only the old object or the newly assigned one.
            if (parent == 1)
            {
                ChildrenStatistics.ageAtFirstChildFather = new NameCountCollection() { Average = ages.Any() ? ages.Average() : 0 };
                CollectionUtilities.CollectionExtensions.AddRange(ageAtFirstChildFather, count);
            }
            else
            {
                ChildrenStatistics.ageAtFirstChildMother = new NameCountCollection() { Average = ages.Any() ? ages.Average() : 0 };
                CollectionUtilities.CollectionExtensions.AddRange(ageAtFirstChildMother, count);
            }
        }
    }
}
