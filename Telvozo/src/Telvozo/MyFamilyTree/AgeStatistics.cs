/*
 * Computes age statistics over Data.Instance.People for display: the oldest men and women ever
 * recorded, the oldest and youngest living men and women, a histogram of living ages, and separate
 * male and female histograms of age at death. StartDataIndexerTasksOnBackgroundThreadInternal
 * clears the shared static results and runs nine independent indexers in parallel, each writing
 * only its own field. OnPeopleChangedInternal then raises a change notification for every public
 * property, so bindings reread them through the singleton. Notifications show fresh values only
 * once the indexers have finished.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CollectionUtilities;
using Telvozo.MyFamilyTreeLocalization;
using Telvozo.MyFamilyTreeLocalization.Properties;

namespace Telvozo.MyFamilyTree
{
    class AgeStatistics : PropertyChangedBase
    {
        /// <summary>
        /// Lower bounds of the ten-year age buckets, from 0 to 150; the largest value, 150, is the
        /// top bucket and collects every age at or above it.
        /// </summary>
        private static readonly List<int> s_ceilings = new List<int> { 0, 10, 20, 30, 40, 50, 60, 70, 80, 90, 100, 110, 120, 130, 140, 150 };
        /// <summary>
        /// Results are static and shared by all callers, and the instance properties only read
        /// them; each field is replaced whole by exactly one indexer.
        /// </summary>
        private static PersonCount m_oldestEverMale;
        private static PersonCount m_oldestEverFemale;
        private static PersonCount m_oldestLivingMale;
        private static PersonCount m_oldestLivingFemale;
        private static PersonCount m_youngestLivingMale;
        private static PersonCount m_youngestLivingFemale;
        private static NameCountCollection m_livingAgeCount;
        private static NameCountCollection m_deceasedAgeCountMale;
        private static NameCountCollection m_deceasedAgeCountFemale;

        public PersonCount OldestEverMale { get { return m_oldestEverMale; } }
        public PersonCount OldestEverFemale { get { return m_oldestEverFemale; } }
        public PersonCount OldestLivingMale { get { return m_oldestLivingMale; } }
        public PersonCount OldestLivingFemale { get { return m_oldestLivingFemale; } }
        public PersonCount YoungestLivingMale { get { return m_youngestLivingMale; } }
        public PersonCount YoungestLivingFemale { get { return m_youngestLivingFemale; } }
        public NameCountCollection LivingAgeCount { get { return m_livingAgeCount; } }
        /// <summary>
        /// Always two series in a fixed order: index 0 holds the male ages at death and index 1 the
        /// female.
        /// </summary>
        public IEnumerable<IEnumerable<NameCount>> DeceasedAgeCount
        {
            get
            {
                return new List<NameCountCollection>
                {
                    m_deceasedAgeCountMale,
                    m_deceasedAgeCountFemale,
                };
            }
        }

        #region Singleton

        static AgeStatistics m_singletonStatisticsHolder;

        /// <summary>
        /// Created lazily on first read; the instance carries no data of its own and exists so that
        /// property-change notifications have a sender.
        /// </summary>
        public static AgeStatistics Instance
        {
            get { return m_singletonStatisticsHolder ?? (m_singletonStatisticsHolder = new AgeStatistics()); }
        }

        #endregion Singleton

        /// <summary>
        /// Raises a notification for each of the eight public properties so that every bound view
        /// rereads the current static results.
        /// </summary>
        internal void OnPeopleChangedInternal()
        {
            this.OnPropertyChanged(() => this.OldestEverMale);
            this.OnPropertyChanged(() => this.OldestEverFemale);
            this.OnPropertyChanged(() => this.OldestLivingMale);
            this.OnPropertyChanged(() => this.OldestLivingFemale);
            this.OnPropertyChanged(() => this.YoungestLivingMale);
            this.OnPropertyChanged(() => this.YoungestLivingFemale);
            this.OnPropertyChanged(() => this.LivingAgeCount);
            this.OnPropertyChanged(() => this.DeceasedAgeCount);
        }

        /// <summary>
        /// Resets every result first, so a reader during the run sees empty collections and default
        /// records rather than a mix of old and new.
        /// </summary>
        internal static void StartDataIndexerTasksOnBackgroundThreadInternal()
        {
            m_oldestEverMale = default(PersonCount);
            m_oldestEverFemale = default(PersonCount);
            m_oldestLivingMale = default(PersonCount);
            m_oldestLivingFemale = default(PersonCount);
            m_youngestLivingMale = default(PersonCount);
            m_youngestLivingFemale = default(PersonCount);
            m_livingAgeCount = new NameCountCollection();
            m_deceasedAgeCountMale = new NameCountCollection();
            m_deceasedAgeCountFemale = new NameCountCollection();

            // Parallel.Invoke returns only after all nine delegates complete; each writes a
            // different field, so the runs do not overwrite each other.
            Parallel.Invoke(
                OldestEverMaleIndexer,
                OldestEverFemaleIndexer,
                OldestLivingMaleIndexer,
                OldestLivingFemaleIndexer,
                YoungestLivingMaleIndexer,
                YoungestLivingFemaleIndexer,
                LivingAgeCountIndexer,
                DeceasedAgeCountIndexerMale,
                DeceasedAgeCountIndexerFemale);
        }

        /// <summary>
        /// Candidates must be visible and have a visible lifespan and a known age in days; the
        /// largest day count wins, so two men both labelled 90 years are ranked by days.
        /// </summary>
        private static void OldestEverMaleIndexer()
        {
            var ofInterest =
                from p in Data.Instance.People
                where p.Biology.Gender == Gender.Male && PrivacyHelper.IsPersonVisible(p)
                let age = AgeCalculator.CalculateDaysAge(p)
                where age.HasValue && PrivacyHelper.IsLifespanVisible(p)
                orderby age descending
                select p;

            // An empty candidate set yields null, which every label below handles as the no-result
            // case.
            var person = ofInterest.FirstOrDefault();
            var n = new PersonCount();
            // The ranking uses the day count, but the label shows person.Age.
            n.Label1 = person == null ? Resources.QuestionMark : string.Format(LocalizationManager.CurrentUICulture, Resources.Statistics_AgedXYears, person.Age);
            n.Label2 = person == null ? null : person.PrimaryName.NamesSurname;
            // Joins birth and death details with an en dash and trims the spaces; with no person
            // this gives " – ", trimmed to "–".
            n.Label3 = ((person == null ? null : person.BirthYearAndPlace) + " – " + (person == null ? null : person.DeathYearAndPlace)).Trim();
            m_oldestEverMale = n;
        }
        /// <summary>
        /// Same as the male version, filtered on Gender.Female.
        /// </summary>
        private static void OldestEverFemaleIndexer()
        {
            var ofInterest =
                from p in Data.Instance.People
                where p.Biology.Gender == Gender.Female && PrivacyHelper.IsPersonVisible(p)
                let age = AgeCalculator.CalculateDaysAge(p)
                where age.HasValue && PrivacyHelper.IsLifespanVisible(p)
                orderby age descending
                select p;

            var person = ofInterest.FirstOrDefault();
            var n = new PersonCount();
            n.Label1 = person == null ? Resources.QuestionMark : string.Format(LocalizationManager.CurrentUICulture, Resources.Statistics_AgedXYears, person.Age);
            n.Label2 = person == null ? null : person.PrimaryName.NamesSurname;
            n.Label3 = ((person == null ? null : person.BirthYearAndPlace) + " – " + (person == null ? null : person.DeathYearAndPlace)).Trim();
            m_oldestEverFemale = n;
        }

        /// <summary>
        /// Like the oldest-ever query, but restricted to living people, so only the birth details
        /// go in the third label.
        /// </summary>
        private static void OldestLivingMaleIndexer()
        {
            var ofInterest =
                from p in Data.Instance.People
                where p.Biology.Gender == Gender.Male && PrivacyHelper.IsPersonVisible(p) && p.IsLiving
                let age = AgeCalculator.CalculateDaysAge(p)
                where age.HasValue && PrivacyHelper.IsLifespanVisible(p)
                orderby age descending
                select p;

            var person = ofInterest.FirstOrDefault();
            var n = new PersonCount();
            n.Label1 = person == null ? Resources.QuestionMark : string.Format(LocalizationManager.CurrentUICulture, Resources.Statistics_AgedXYears, person.Age);
            n.Label2 = person == null ? null : person.PrimaryName.NamesSurname;
            // A living person has no death details, so only birth year and place are shown.
            n.Label3 = person == null ? null : person.BirthYearAndPlace;
            m_oldestLivingMale = n;
        }
        /// <summary>
        /// Same as the living-male version, filtered on Gender.Female.
        /// </summary>
        private static void OldestLivingFemaleIndexer()
        {
            var ofInterest =
                from p in Data.Instance.People
                where p.Biology.Gender == Gender.Female && PrivacyHelper.IsPersonVisible(p) && p.IsLiving
                let age = AgeCalculator.CalculateDaysAge(p)
                where age.HasValue && PrivacyHelper.IsLifespanVisible(p)
                orderby age descending
                select p;

            var person = ofInterest.FirstOrDefault();
            var n = new PersonCount();
            n.Label1 = person == null ? Resources.QuestionMark : string.Format(LocalizationManager.CurrentUICulture, Resources.Statistics_AgedXYears, person.Age);
            n.Label2 = person == null ? null : person.PrimaryName.NamesSurname;
            n.Label3 = person == null ? null : person.BirthYearAndPlace;
            m_oldestLivingFemale = n;
        }

        /// <summary>
        /// Same filter as the oldest living male, but ascending order puts the fewest days first.
        /// </summary>
        private static void YoungestLivingMaleIndexer()
        {
            var ofInterest =
                from p in Data.Instance.People
                where p.Biology.Gender == Gender.Male && PrivacyHelper.IsPersonVisible(p) && p.IsLiving
                let age = AgeCalculator.CalculateDaysAge(p)
                where age.HasValue && PrivacyHelper.IsLifespanVisible(p)
                orderby age ascending
                select p;

            var person = ofInterest.FirstOrDefault();
            var n = new PersonCount();
            n.Label1 = person == null ? Resources.QuestionMark : string.Format(LocalizationManager.CurrentUICulture, Resources.Statistics_AgedXYears, person.Age);
            n.Label2 = person == null ? null : person.PrimaryName.NamesSurname;
            n.Label3 = person == null ? null : person.BirthYearAndPlace;
            m_youngestLivingMale = n;
        }
        /// <summary>
        /// Same as the youngest living male, filtered on Gender.Female.
        /// </summary>
        private static void YoungestLivingFemaleIndexer()
        {
            var ofInterest =
                from p in Data.Instance.People
                where p.Biology.Gender == Gender.Female && PrivacyHelper.IsPersonVisible(p) && p.IsLiving
                let age = AgeCalculator.CalculateDaysAge(p)
                where age.HasValue && PrivacyHelper.IsLifespanVisible(p)
                orderby age ascending
                select p;

            var person = ofInterest.FirstOrDefault();
            var n = new PersonCount();
            n.Label1 = person == null ? Resources.QuestionMark : string.Format(LocalizationManager.CurrentUICulture, Resources.Statistics_AgedXYears, person.Age);
            n.Label2 = person == null ? null : person.PrimaryName.NamesSurname;
            n.Label3 = person == null ? null : person.BirthYearAndPlace;
            m_youngestLivingFemale = n;
        }

        /// <summary>
        /// Counts living people with a known Age into ten-year buckets and stores their average
        /// age; unlike the record holders, this applies no privacy checks.
        /// </summary>
        private static void LivingAgeCountIndexer()
        {
            var ofInterest =
                (from p in Data.Instance.People
                 where p.IsLiving && p.Age.HasValue
                 select p.Age).ToList();

            // For example, 37 maps to 30, 150 and 163 both map to 150, and a negative age matches
            // no bound and falls to the default 0.
            var grouped = ofInterest.ToLookup(a => AgeStatistics.s_ceilings.LastOrDefault(c => a >= c)); // from list choose value just below a
            var m = AgeStatistics.s_ceilings.Max();
            // Every bucket gets a row, even an empty one, because looking up a missing key in an
            // ILookup gives an empty sequence and so a count of 0; the bucket at 150 uses the
            // open-ended label, and any other c is labelled c to c+9, so 30 reads as 30 to 39.
            var n =
                from c in StepEnumerable.Range(0, m, 10)
                select new NameCount { Name = c == m ? string.Format(LocalizationManager.CurrentUICulture, Resources.Statistics_AgeExtremeUp, c) : string.Format(LocalizationManager.CurrentUICulture, Resources.Statistics_AgeRange, c, c + 9), Count = grouped[c].Count() }
                ;
            // An empty list gives an average of 0 instead of calling Average on no elements; the
            // deferred bucket query runs when AddRange enumerates it.
            m_livingAgeCount = new NameCountCollection { Average = ofInterest.Any() ? ofInterest.Average() : 0 };
            m_livingAgeCount.AddRange(n);
        }

        /// <summary>
        /// Same bucketing as the living histogram, applied to men who are not living and have a
        /// known Age, which here is their age at death.
        /// </summary>
        private static void DeceasedAgeCountIndexerMale()
        {
            var ofInterest =
                (from p in Data.Instance.People
                 where p.Biology.Gender == Gender.Male && !p.IsLiving && p.Age.HasValue
                 select p.Age).ToList();

            var grouped = ofInterest.ToLookup(a => AgeStatistics.s_ceilings.LastOrDefault(c => a >= c)); // from list choose value just below a
            var m = AgeStatistics.s_ceilings.Max();
            var n =
                from c in StepEnumerable.Range(0, m, 10)
                select new NameCount { Name = c == m ? string.Format(LocalizationManager.CurrentUICulture, Resources.Statistics_AgeExtremeUp, c) : string.Format(LocalizationManager.CurrentUICulture, Resources.Statistics_AgeRange, c, c + 9), Count = grouped[c].Count() }
                ;
            // Average is 0 when no deceased man has a known age.
            m_deceasedAgeCountMale = new NameCountCollection { Average = ofInterest.Any() ? ofInterest.Average() : 0 };
            m_deceasedAgeCountMale.AddRange(n);
        }
        /// <summary>
        /// Same as the male version, filtered on Gender.Female.
        /// </summary>
        private static void DeceasedAgeCountIndexerFemale()
        {
            var ofInterest =
                (from p in Data.Instance.People
                 where p.Biology.Gender == Gender.Female && !p.IsLiving && p.Age.HasValue
                 select p.Age).ToList();

            var grouped = ofInterest.ToLookup(a => AgeStatistics.s_ceilings.LastOrDefault(c => a >= c)); // from list choose value just below a
            var m = AgeStatistics.s_ceilings.Max();
            var n =
                from c in StepEnumerable.Range(0, m, 10)
                select new NameCount { Name = c == m ? string.Format(LocalizationManager.CurrentUICulture, Resources.Statistics_AgeExtremeUp, c) : string.Format(LocalizationManager.CurrentUICulture, Resources.Statistics_AgeRange, c, c + 9), Count = grouped[c].Count() }
                ;
            // Average is 0 when no deceased woman has a known age.
            m_deceasedAgeCountFemale = new NameCountCollection { Average = ofInterest.Any() ? ofInterest.Average() : 0 };
            m_deceasedAgeCountFemale.AddRange(n);
        }
    }
}
