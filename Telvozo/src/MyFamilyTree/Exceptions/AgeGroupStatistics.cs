/*
 * Computes age statistics over FamilyTreeData.Instance.People and exposes them for binding through
 * change notifications. CalculateStatistics resets nine static fields to empty values, then runs
 * nine calculators in parallel, each writing only its own field. Six calculators pick one extreme
 * person each and format three labels. Three bucket ages into groups and average them. All
 * instances share the static fields, and CalculateStatistics raises no notifications, so a caller
 * must call RaiseStatisticsChanged on the instance that views bind to after recalculating.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Telvozo.Listeners;
using Telvozo.Maps;
using Telvozo.Mocks;
using Telvozo.MyFamilyTree;
using Telvozo.MyFamilyTreeLocalization;
using Telvozo.MyFamilyTreeLocalization.Properties;
using Telvozo.Shared;
using Telvozo.Stubs;
using MyFamilyTree.Licensing;
using MyFamilyTree.Workers;

#endregion

namespace MyFamilyTree.Exceptions
{
    /// <summary>
    ///     Statistics on the ages of the people in the family tree.
    /// </summary>
    internal class AgeGroupStatistics : PropertyChangedBase
    {
        /// <summary>
        ///     The lower bounds of the age groups.
        /// </summary>
        private static readonly IEnumerable<int> _ageGroups;

        /// <summary>
        ///     The oldest male ever recorded.
        /// </summary>
        private static PersonCount _oldestEverMale;

        /// <summary>
        ///     The oldest female ever recorded.
        /// </summary>
        private static PersonCount _oldestEverFemale;

        /// <summary>
        ///     The oldest living male.
        /// </summary>
        private static PersonCount _oldestLivingMale;

        /// <summary>
        ///     The oldest living female.
        /// </summary>
        private static PersonCount _oldestLivingFemale;

        /// <summary>
        ///     The youngest living male.
        /// </summary>
        private static PersonCount _youngestLivingMale;

        /// <summary>
        ///     The youngest living female.
        /// </summary>
        private static PersonCount _youngestLivingFemale;

        /// <summary>
        ///     The age count of the living.
        /// </summary>
        private static NameCountSeries _livingAgeCount;

        /// <summary>
        ///     The age count of the deceased males.
        /// </summary>
        private static NameCountSeries _deceasedMaleAgeCount;

        /// <summary>
        ///     The age count of the deceased females.
        /// </summary>
        private static NameCountSeries _deceasedFemaleAgeCount;

        /// <summary>
        ///     The instance.
        /// </summary>
        private static AgeGroupStatistics _instance;

        /// <summary>
        ///     Gets the oldest ever male.
        /// </summary>
        /// <value>The oldest ever male.</value>
        public PersonCount OldestEverMale
        {
            // Reads the shared static field, so every instance returns the same value; it is null
            // until CalculateStatistics first runs.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _oldestEverMale; }
        }

        /// <summary>
        ///     Gets the oldest ever female.
        /// </summary>
        /// <value>The oldest ever female.</value>
        public PersonCount OldestEverFemale
        {
            // Like the other getters, this returns whatever the most recent calculation stored, or
            // the empty placeholder while a calculation is still running.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _oldestEverFemale; }
        }

        /// <summary>
        ///     Gets the oldest living male.
        /// </summary>
        /// <value>The oldest living male.</value>
        public PersonCount OldestLivingMale
        {
            // Set by CalculateOldestLivingMale, whose third label holds birth details only,
            // without death details.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _oldestLivingMale; }
        }

        /// <summary>
        ///     Gets the oldest living female.
        /// </summary>
        /// <value>The oldest living female.</value>
        public PersonCount OldestLivingFemale
        {
            // Set by CalculateOldestLivingFemale, which filters on IsLiving in addition to gender
            // and visibility.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _oldestLivingFemale; }
        }

        /// <summary>
        ///     Gets the youngest living male.
        /// </summary>
        /// <value>The youngest living male.</value>
        public PersonCount YoungestLivingMale
        {
            // Set by CalculateYoungestLivingMale, which sorts by ascending age instead of
            // descending.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _youngestLivingMale; }
        }

        /// <summary>
        ///     Gets the youngest living female.
        /// </summary>
        /// <value>The youngest living female.</value>
        public PersonCount YoungestLivingFemale
        {
            // Set by CalculateYoungestLivingFemale, which is the ascending-order counterpart of
            // CalculateOldestLivingFemale.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _youngestLivingFemale; }
        }

        /// <summary>
        ///     Gets the age count of the living.
        /// </summary>
        /// <value>The age count living.</value>
        public NameCountSeries LivingAgeCount
        {
            // Covers living people of both genders in one series, unlike the deceased counts,
            // which are split by gender.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _livingAgeCount; }
        }

        /// <summary>
        ///     Gets the age count of the deceased.
        /// </summary>
        /// <value>The age count of the deceased.</value>
        public IEnumerable<IEnumerable<NameCount>> DeceasedAgeCount
        {
            // Each read builds a new two-element list with the male series at index 0 and the
            // female series at index 1, so consumers can rely on that position order.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return new List<NameCountSeries>
                           {
                               _deceasedMaleAgeCount,
                               _deceasedFemaleAgeCount
                           };
            }
        }

        /// <summary>
        ///     Gets the instance.
        /// </summary>
        /// <value>The instance.</value>
        public static AgeGroupStatistics Instance
        {
            // The instance is created on first access and reused afterwards. The constructor is
            // public, so other instances can exist, but they all read the same static statistics.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _instance ?? (_instance = new AgeGroupStatistics());
            }
        }

        /// <summary>
        ///     Initializes new instance of the <see cref="AgeGroupStatistics" /> class.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public AgeGroupStatistics()
        {
            // Runs this check on every construction, including the lazy creation through Instance.
            ContextPublisherStub.VerifyFailureUtils();
        }

        /// <summary>
        ///     Raises the change notifications for the statistics.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void RaiseStatisticsChanged()
        {
            // Raises eight notifications in a fixed sequence, each with a property name fetched by
            // number. CalculateStatistics is static and cannot raise these itself, so this call
            // must follow a recalculation for bound views to re-read the new values.
            OnPropertyChanged((string) CustomerCustomer.DeleteGenericInitializer(175334));
            OnPropertyChanged((string) CustomerCustomer.DeleteGenericInitializer(175366));
            OnPropertyChanged((string) CustomerCustomer.DeleteGenericInitializer(175402));
            OnPropertyChanged((string) CustomerCustomer.DeleteGenericInitializer(175434));
            OnPropertyChanged((string) CustomerCustomer.DeleteGenericInitializer(175470));
            OnPropertyChanged((string) CustomerCustomer.DeleteGenericInitializer(175506));
            OnPropertyChanged((string) CustomerCustomer.DeleteGenericInitializer(175546));
            OnPropertyChanged((string) CustomerCustomer.DeleteGenericInitializer(175586));
        }

        /// <summary>
        ///     Recalculates the statistics.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CalculateStatistics()
        {
            // Every field is replaced with an empty object before the parallel work starts.
            // Getters read during the calculation therefore see blanks rather than stale results,
            // and a calculator that fails leaves its field empty instead of null.
            _oldestEverMale = new PersonCount();
            _oldestEverFemale = new PersonCount();
            _oldestLivingMale = new PersonCount();
            _oldestLivingFemale = new PersonCount();
            _youngestLivingMale = new PersonCount();
            _youngestLivingFemale = new PersonCount();
            // The three series are replaced again inside their calculators. These empty ones only
            // cover the window before each calculator finishes.
            _livingAgeCount = new NameCountSeries();
            _deceasedMaleAgeCount = new NameCountSeries();
            _deceasedFemaleAgeCount = new NameCountSeries();

            // Parallel.Invoke blocks until all nine actions finish and wraps any exceptions in an
            // AggregateException. The actions can run concurrently because each one assigns a
            // different field. They only read People, so that collection must not change while
            // this runs.
            Parallel.Invoke(
                new Action[]
                    {
                        CalculateOldestEverMale,
                        CalculateOldestEverFemale,
                        CalculateOldestLivingMale,
                        CalculateOldestLivingFemale,
                        CalculateYoungestLivingMale,
                        CalculateYoungestLivingFemale,
                        CalculateLivingAgeCount,
                        CalculateDeceasedMaleAgeCount,
                        CalculateDeceasedFemaleAgeCount
                    });
        }

        /// <summary>
        ///     Calculates the oldest male ever recorded.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void CalculateOldestEverMale()
        {
            // Filters by gender and person visibility, computes the age in days, and drops anyone
            // without an age or with a hidden lifespan. It sorts oldest first and takes the first,
            // giving null on no match. Ordering by days separates people with the same age in
            // years. On an exact tie, the stable sort keeps the one that comes earlier in People.
            Person person = FamilyTreeData.Instance.People
                .Where(p => p.Biology.Gender == Gender.Male && PrivacyVisibility.IsPersonVisible(p))
                .Select(p => new { p, age = AgeCalculations.CalculateDaysAge(p) })
                .Where(x => x.age.HasValue && PrivacyVisibility.IsLifespanVisible(x.p))
                .OrderByDescending(x => x.age)
                .Select(x => x.p)
                .FirstOrDefault();

            // The ranking uses the age in days, but the label shows person.Age. With no match the
            // label is the question-mark resource.
            string ageText = person != null
                                 ? string.Format(LocalizationManager.CurrentUICulture,
                                                 Resources.Statistics_AgedXYears,
                                                 person.Age)
                                 : Resources.QuestionMark;
            // Stays null when no person matched, so the second label is empty in that case.
            string name = person != null ? person.PrimaryName.NamesSurname : null;
            // string.Concat treats null parts as empty. With no person, only the fetched separator
            // remains. Trim then removes surrounding whitespace when the birth or death part is
            // missing.
            string details = string.Concat(person != null ? person.BirthYearAndPlace : null,
                                           (string) CustomerCustomer.DeleteGenericInitializer(29346),
                                           person != null ? person.DeathYearAndPlace : null);

            // A single assignment publishes a fully built object, so readers never see a
            // half-filled PersonCount.
            _oldestEverMale = new PersonCount
                                  {
                                      Label1 = ageText,
                                      Label2 = name,
                                      Label3 = details.Trim()
                                  };
        }

        /// <summary>
        ///     Calculates the oldest female ever recorded.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void CalculateOldestEverFemale()
        {
            // Same pipeline as CalculateOldestEverMale with the gender test switched to female. A
            // change to one should normally be mirrored in the other.
            Person person = FamilyTreeData.Instance.People
                .Where(p => p.Biology.Gender == Gender.Female && PrivacyVisibility.IsPersonVisible(p))
                .Select(p => new { p, age = AgeCalculations.CalculateDaysAge(p) })
                .Where(x => x.age.HasValue && PrivacyVisibility.IsLifespanVisible(x.p))
                .OrderByDescending(x => x.age)
                .Select(x => x.p)
                .FirstOrDefault();

            // Formats the years value with the current UI culture. The question-mark resource
            // marks the case where no female qualified.
            string ageText = person != null
                                 ? string.Format(LocalizationManager.CurrentUICulture,
                                                 Resources.Statistics_AgedXYears,
                                                 person.Age)
                                 : Resources.QuestionMark;
            // Null when no person was found, matching the male counterpart.
            string name = person != null ? person.PrimaryName.NamesSurname : null;
            // Joins birth and death details around the fetched separator. Trim below tidies the
            // result when one side is null.
            string details = string.Concat(person != null ? person.BirthYearAndPlace : null,
                                           (string) CustomerCustomer.DeleteGenericInitializer(29346),
                                           person != null ? person.DeathYearAndPlace : null);

            // Replaces the placeholder set in CalculateStatistics with the final labels.
            _oldestEverFemale = new PersonCount
                                    {
                                        Label1 = ageText,
                                        Label2 = name,
                                        Label3 = details.Trim()
                                    };
        }

        /// <summary>
        ///     Calculates the oldest living male.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void CalculateOldestLivingMale()
        {
            // Adds p.IsLiving to the filter, so the person with the largest day age among visible,
            // living males wins. As in the other pickers, anyone with no computable age or a
            // hidden lifespan is skipped.
            Person person = FamilyTreeData.Instance.People
                .Where(p => p.Biology.Gender == Gender.Male && PrivacyVisibility.IsPersonVisible(p) &&
                            p.IsLiving)
                .Select(p => new { p, age = AgeCalculations.CalculateDaysAge(p) })
                .Where(x => x.age.HasValue && PrivacyVisibility.IsLifespanVisible(x.p))
                .OrderByDescending(x => x.age)
                .Select(x => x.p)
                .FirstOrDefault();

            // The age label comes from person.Age, while the ranking above used the age in days.
            string ageText = person != null
                                 ? string.Format(LocalizationManager.CurrentUICulture,
                                                 Resources.Statistics_AgedXYears,
                                                 person.Age)
                                 : Resources.QuestionMark;
            // Null when no living male qualifies, which leaves the second label empty.
            string name = person != null ? person.PrimaryName.NamesSurname : null;
            // Living people have no death details, so only birth details are shown. This value is
            // not trimmed and stays null when nobody matched.
            string details = person != null ? person.BirthYearAndPlace : null;

            // Label3 may be null here, unlike in the oldest-ever results, where Concat always
            // yields a string.
            _oldestLivingMale = new PersonCount
                                    {
                                        Label1 = ageText,
                                        Label2 = name,
                                        Label3 = details
                                    };
        }

        /// <summary>
        ///     Calculates the oldest living female.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void CalculateOldestLivingFemale()
        {
            // Female counterpart of CalculateOldestLivingMale. The filter order puts the gender
            // and visibility checks before computing the age in days.
            Person person = FamilyTreeData.Instance.People
                .Where(p => p.Biology.Gender == Gender.Female && PrivacyVisibility.IsPersonVisible(p) &&
                            p.IsLiving)
                .Select(p => new { p, age = AgeCalculations.CalculateDaysAge(p) })
                .Where(x => x.age.HasValue && PrivacyVisibility.IsLifespanVisible(x.p))
                .OrderByDescending(x => x.age)
                .Select(x => x.p)
                .FirstOrDefault();

            // Uses the same resource format as the other pickers, with the question mark when no
            // match is found.
            string ageText = person != null
                                 ? string.Format(LocalizationManager.CurrentUICulture,
                                                 Resources.Statistics_AgedXYears,
                                                 person.Age)
                                 : Resources.QuestionMark;
            // Null when the query returned no one.
            string name = person != null ? person.PrimaryName.NamesSurname : null;
            // Contains birth details only, because the person is living.
            string details = person != null ? person.BirthYearAndPlace : null;

            // The assignment replaces the empty placeholder once the query and formatting are
            // done.
            _oldestLivingFemale = new PersonCount
                                      {
                                          Label1 = ageText,
                                          Label2 = name,
                                          Label3 = details
                                      };
        }

        /// <summary>
        ///     Calculates the youngest living male.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void CalculateYoungestLivingMale()
        {
            // OrderBy sorts ascending, so the smallest day age wins. Someone born most recently is
            // picked even if they are zero years old.
            Person person = FamilyTreeData.Instance.People
                .Where(p => p.Biology.Gender == Gender.Male && PrivacyVisibility.IsPersonVisible(p) &&
                            p.IsLiving)
                .Select(p => new { p, age = AgeCalculations.CalculateDaysAge(p) })
                .Where(x => x.age.HasValue && PrivacyVisibility.IsLifespanVisible(x.p))
                .OrderBy(x => x.age)
                .Select(x => x.p)
                .FirstOrDefault();

            // A zero-year-old yields a formatted zero here rather than the question mark. The
            // question mark appears only when no one qualifies.
            string ageText = person != null
                                 ? string.Format(LocalizationManager.CurrentUICulture,
                                                 Resources.Statistics_AgedXYears,
                                                 person.Age)
                                 : Resources.QuestionMark;
            // Null when no visible living male with a visible lifespan exists.
            string name = person != null ? person.PrimaryName.NamesSurname : null;
            // Null in the same case, leaving the third label unset.
            string details = person != null ? person.BirthYearAndPlace : null;

            // Written once at the end, like the other calculators.
            _youngestLivingMale = new PersonCount
                                      {
                                          Label1 = ageText,
                                          Label2 = name,
                                          Label3 = details
                                      };
        }

        /// <summary>
        ///     Calculates the youngest living female.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void CalculateYoungestLivingFemale()
        {
            // Ascending counterpart of CalculateOldestLivingFemale, with the same filters and tie
            // rule.
            Person person = FamilyTreeData.Instance.People
                .Where(p => p.Biology.Gender == Gender.Female && PrivacyVisibility.IsPersonVisible(p) &&
                            p.IsLiving)
                .Select(p => new { p, age = AgeCalculations.CalculateDaysAge(p) })
                .Where(x => x.age.HasValue && PrivacyVisibility.IsLifespanVisible(x.p))
                .OrderBy(x => x.age)
                .Select(x => x.p)
                .FirstOrDefault();

            // The question mark is used only for an empty result.
            string ageText = person != null
                                 ? string.Format(LocalizationManager.CurrentUICulture,
                                                 Resources.Statistics_AgedXYears,
                                                 person.Age)
                                 : Resources.QuestionMark;
            // Null when nothing matched.
            string name = person != null ? person.PrimaryName.NamesSurname : null;
            // Contains birth details only, or null when nothing matched.
            string details = person != null ? person.BirthYearAndPlace : null;

            // Publishes the result in the shared static field.
            _youngestLivingFemale = new PersonCount
                                        {
                                            Label1 = ageText,
                                            Label2 = name,
                                            Label3 = details
                                        };
        }

        /// <summary>
        ///     Calculates the age count of the living.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void CalculateLivingAgeCount()
        {
            // Uses the years value person.Age and applies no gender, person-visibility or
            // lifespan-visibility check. The count therefore covers every living person with an
            // age.
            List<int?> ages = FamilyTreeData.Instance.People
                .Where(p => p.IsLiving)
                .Where(p => p.Age.HasValue)
                .Select(p => p.Age)
                .ToList();

            // Each age is keyed by the last lower bound in _ageGroups that it reaches, which
            // relies on the bounds being in ascending order. For example, with bounds 0, 10, 20
            // and so on, age 34 is keyed 30. An age below every bound gets LastOrDefault's default
            // of 0.
            ILookup<int, int?> agesByGroup = ages.ToLookup(age => _ageGroups.LastOrDefault(group => age >= group));
            // The largest bound is the open-ended top group. Max throws if _ageGroups is empty.
            int highestGroup = _ageGroups.Max();

            // Builds one entry per step of 10 starting at 0. A group equal to highestGroup gets
            // the one-argument format. Any other group gets the two-argument format with the group
            // and group + 9, so 30 gives 30 and 39. The ILookup indexer returns an empty sequence
            // for a missing key, so empty groups count 0. Groups from _ageGroups that are not on a
            // step of 10 never appear.
            IEnumerable<NameCount> counts = StepSequence.Range(0, highestGroup, 10)
                .Select(group => new NameCount
                                     {
                                         Name = group == highestGroup
                                                    ? string.Format(LocalizationManager.CurrentUICulture,
                                                                    (string) CustomerCustomer.DeleteGenericInitializer(217584),
                                                                    group)
                                                    : string.Format(LocalizationManager.CurrentUICulture,
                                                                    (string) CustomerCustomer.DeleteGenericInitializer(217566),
                                                                    group,
                                                                    group + 9),
                                         Count = agesByGroup[group].Count()
                                     });

            // With no ages the average is set to 0 instead of being computed. Otherwise it is the
            // mean of the years values.
            _livingAgeCount = new NameCountSeries { Average = ages.Any() ? ages.Average() : 0d };
            // The group counts are added after the series object exists. Until this line runs, the
            // field briefly holds a series with the average but no entries.
            CollectionHelpers.AddItems<NameCount>(_livingAgeCount, counts);
        }

        /// <summary>
        ///     Calculates the age count of the deceased males.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void CalculateDeceasedMaleAgeCount()
        {
            // Picks deceased males with a years value. There is no visibility filter here, unlike
            // the person pickers.
            List<int?> ages = FamilyTreeData.Instance.People
                .Where(p => p.Biology.Gender == Gender.Male && !p.IsLiving && p.Age.HasValue)
                .Select(p => p.Age)
                .ToList();

            // Uses the same keying as the living count. An age at or above the top bound falls
            // into the top group, for example 104 with a top bound of 100.
            ILookup<int, int?> agesByGroup = ages.ToLookup(age => _ageGroups.LastOrDefault(group => age >= group));
            // Identifies the last group, which gets the open-ended label below.
            int highestGroup = _ageGroups.Max();

            // Same grouping and labelling as CalculateLivingAgeCount. Changes to the group labels
            // should be applied in all three places.
            IEnumerable<NameCount> counts = StepSequence.Range(0, highestGroup, 10)
                .Select(group => new NameCount
                                     {
                                         Name = group == highestGroup
                                                    ? string.Format(LocalizationManager.CurrentUICulture,
                                                                    (string) CustomerCustomer.DeleteGenericInitializer(217584),
                                                                    group)
                                                    : string.Format(LocalizationManager.CurrentUICulture,
                                                                    (string) CustomerCustomer.DeleteGenericInitializer(217566),
                                                                    group,
                                                                    group + 9),
                                         Count = agesByGroup[group].Count()
                                     });

            // Zero is the average for an empty list, so an empty tree still yields a series.
            _deceasedMaleAgeCount = new NameCountSeries { Average = ages.Any() ? ages.Average() : 0d };
            // Adds every group entry, including those with a count of 0, so the male and female
            // series line up group by group.
            CollectionHelpers.AddItems<NameCount>(_deceasedMaleAgeCount, counts);
        }

        /// <summary>
        ///     Calculates the age count of the deceased females.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void CalculateDeceasedFemaleAgeCount()
        {
            // Female counterpart of CalculateDeceasedMaleAgeCount. It has the same filter apart
            // from gender.
            List<int?> ages = FamilyTreeData.Instance.People
                .Where(p => p.Biology.Gender == Gender.Female && !p.IsLiving && p.Age.HasValue)
                .Select(p => p.Age)
                .ToList();

            // Keys each age by the highest bound it reaches, with 0 as the fallback.
            ILookup<int, int?> agesByGroup = ages.ToLookup(age => _ageGroups.LastOrDefault(group => age >= group));
            // The top bound decides which entry gets the single-value label.
            int highestGroup = _ageGroups.Max();

            // Produces the same group sequence as the male series, so the two DeceasedAgeCount
            // entries have matching lengths and labels.
            IEnumerable<NameCount> counts = StepSequence.Range(0, highestGroup, 10)
                .Select(group => new NameCount
                                     {
                                         Name = group == highestGroup
                                                    ? string.Format(LocalizationManager.CurrentUICulture,
                                                                    (string) CustomerCustomer.DeleteGenericInitializer(217584),
                                                                    group)
                                                    : string.Format(LocalizationManager.CurrentUICulture,
                                                                    (string) CustomerCustomer.DeleteGenericInitializer(217566),
                                                                    group,
                                                                    group + 9),
                                         Count = agesByGroup[group].Count()
                                     });

            // A list with no ages gives an average of 0.
            _deceasedFemaleAgeCount = new NameCountSeries { Average = ages.Any() ? ages.Average() : 0d };
            // Fills the series after assigning it to the field. Readers running during this step
            // may see a partly filled series.
            CollectionHelpers.AddItems<NameCount>(_deceasedFemaleAgeCount, counts);
        }
    }
}
