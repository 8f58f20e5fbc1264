/*
 * Computes summary figures for the people in FamilyTreeContext.Instance.People: the oldest and
 * youngest man and woman, living or ever, plus age histograms and averages for the living and for
 * deceased men and women. InitializeStatistics resets the shared static fields and then refills
 * them in parallel, each worker writing only its own field. The instance properties just read
 * those statics, so every instance shows the same figures. After recomputing,
 * NotifyStatisticsChanged has to be called for bound views to re-read the properties, because
 * nothing in InitializeStatistics raises change events.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Telvozo.MyFamilyTree;
using Telvozo.MyFamilyTreeLocalization.Properties;
using PersonVisibility;
using Calculations;
using AgeCalculator = Calculations.AgeCalculator;
using CollectionUtilities;
using CollectionExtensions = CollectionUtilities.CollectionExtensions;
using Ranges;
using FamilyTree.Persistence;
using Localization3;

namespace FamilyTree.Statistics
{
    partial class LifeStatistics : PropertyChangedBase
    {
        /// <summary>
        /// Lower bounds of the age buckets; each age is filed under the last ceiling it reaches, so
        /// the values have to be in ascending order for that lookup to pick the nearest bound.
        /// </summary>
        private static readonly int[] AgeBucketCeilings;

        /// <summary>
        /// Static rather than instance state, so the parallel workers can write the results without
        /// an object and every view reading Instance sees them.
        /// </summary>
        private static PersonCount _oldestEverMale;
        private static PersonCount _oldestEverFemale;
        private static PersonCount _oldestLivingMale;
        private static PersonCount _oldestLivingFemale;
        private static PersonCount _youngestLivingMale;
        private static PersonCount _youngestLivingFemale;
        /// <summary>
        /// Each collection holds one bucket entry per histogram step plus an Average; the three are
        /// swapped whole rather than cleared and refilled.
        /// </summary>
        private static NameCountCollection _livingAgeCount;
        private static NameCountCollection _deceasedMaleAgeCount;
        private static NameCountCollection _deceasedFemaleAgeCount;

        public PersonCount OldestEverMale => _oldestEverMale;
        public PersonCount OldestEverFemale => _oldestEverFemale;
        public PersonCount OldestLivingMale => _oldestLivingMale;
        public PersonCount OldestLivingFemale => _oldestLivingFemale;
        public PersonCount YoungestLivingMale => _youngestLivingMale;
        public PersonCount YoungestLivingFemale => _youngestLivingFemale;
        public NameCountCollection LivingAgeCount => _livingAgeCount;
        /// <summary>
        /// A new list is built on every read, with the male series first and the female series
        /// second, so consumers can rely on that order.
        /// </summary>
        public IEnumerable<IEnumerable<NameCount>> DeceasedAgeCount => new List<NameCountCollection>{_deceasedMaleAgeCount, _deceasedFemaleAgeCount};

        private static LifeStatistics _instance;

        /// <summary>
        /// Created lazily on first read and kept afterwards.
        /// </summary>
        public static LifeStatistics Instance => _instance ?? (_instance = new LifeStatistics());

        /// <summary>
        /// Raises a change event for every public statistic, since all of them may change together
        /// after a recompute.
        /// </summary>
        internal void NotifyStatisticsChanged()
        {
            OnPropertyChanged(nameof(OldestEverMale));
            OnPropertyChanged(nameof(OldestEverFemale));
            OnPropertyChanged(nameof(OldestLivingMale));
            OnPropertyChanged(nameof(OldestLivingFemale));
            OnPropertyChanged(nameof(YoungestLivingMale));
            OnPropertyChanged(nameof(YoungestLivingFemale));
            OnPropertyChanged(nameof(LivingAgeCount));
            OnPropertyChanged(nameof(DeceasedAgeCount));
        }

        /// <summary>
        /// All fields are reset first, so anything that reads them while the workers run gets
        /// default labels or empty collections rather than stale figures.
        /// </summary>
        internal static void InitializeStatistics()
        {
            _oldestEverMale = default(PersonCount);
            _oldestEverFemale = default(PersonCount);
            _oldestLivingMale = default(PersonCount);
            _oldestLivingFemale = default(PersonCount);
            _youngestLivingMale = default(PersonCount);
            _youngestLivingFemale = default(PersonCount);
            _livingAgeCount = new NameCountCollection();
            _deceasedMaleAgeCount = new NameCountCollection();
            _deceasedFemaleAgeCount = new NameCountCollection();

            // Returns only once all nine workers have finished; they only read People and each
            // writes a different field.
            Parallel.Invoke(
                InitializeOldestEverMale,
                InitializeOldestEverFemale,
                InitializeOldestLivingMale,
                InitializeOldestLivingFemale,
                InitializeYoungestLivingMale,
                InitializeYoungestLivingFemale,
                InitializeLivingAgeCount,
                InitializeDeceasedAgeMaleCount,
                InitializeDeceasedAgeFemaleCount
            );
        }

        /// <summary>
        /// Finds the visible man with the most days lived, whether living or dead, and turns him
        /// into three display labels.
        /// </summary>
        private static void InitializeOldestEverMale()
        {
            // Ranks by GetDaysLived rather than Age, and drops people with no computable span or a
            // hidden lifespan; FirstOrDefault gives null when nobody qualifies.
            var oldestEverMalePerson = FamilyTreeContext.Instance.People.Where(p => p.Biology.Sex == Sex.Male && PrivacyFilter.IsPersonVisible(p)).Select(p => new {p, age = AgeCalculator.GetDaysLived(p)}).Where(a => a.age.HasValue && PrivacyFilter.IsLifespanVisible(a.p)).OrderByDescending(a => a.age).Select(a => a.p).FirstOrDefault();
            // Ranking uses days lived but the label shows the Age property; with no candidate the
            // label falls back to the question-mark resource.
            var oldestEverMaleAge = oldestEverMalePerson == null ? Resources.QuestionMark : String.Format(CultureInfo.CurrentCulture, Resources.Statistics_AgedXYears, oldestEverMalePerson.Age);
            // IsNameVisible is checked before the null test, so a hidden name reads as the
            // private-record text, while a visible name with no person yields null.
            var oldestEverMaleName = PrivacyFilter.IsNameVisible(oldestEverMalePerson) ? (oldestEverMalePerson == null ? null : oldestEverMalePerson.PrimaryName.NamesSurname) : Resources.PrivateRecord;
            var oldestEverMaleLife = oldestEverMalePerson == null ? null : oldestEverMalePerson.BirthYearAndPlace;
            var oldestEverMaleDeath = oldestEverMalePerson == null ? null : oldestEverMalePerson.DeathYearAndPlace;
            // In Label3, C# concatenation treats null parts as empty, and Trim removes the outer
            // spaces; with no person, only the separator characters remain.
            var oldestEverMale = new PersonCount
            {
                Label1 = oldestEverMaleAge,
                Label2 = oldestEverMaleName,
                Label3 = (oldestEverMaleLife + " ï¿½ " + oldestEverMaleDeath).Trim()
            };
            _oldestEverMale = oldestEverMale;
        }

        /// <summary>
        /// Same steps as InitializeOldestEverMale, filtered to women.
        /// </summary>
        private static void InitializeOldestEverFemale()
        {
            var oldestEverFemalePerson = FamilyTreeContext.Instance.People.Where(p => p.Biology.Sex == Sex.Female && PrivacyFilter.IsPersonVisible(p)).Select(p => new {p, age = AgeCalculator.GetDaysLived(p)}).Where(a => a.age.HasValue && PrivacyFilter.IsLifespanVisible(a.p)).OrderByDescending(a => a.age).Select(a => a.p).FirstOrDefault();
            var oldestEverFemaleAge = oldestEverFemalePerson == null ? Resources.QuestionMark : String.Format(CultureInfo.CurrentCulture, Resources.Statistics_AgedXYears, oldestEverFemalePerson.Age);
            var oldestEverFemaleName = PrivacyFilter.IsNameVisible(oldestEverFemalePerson) ? (oldestEverFemalePerson == null ? null : oldestEverFemalePerson.PrimaryName.NamesSurname) : Resources.PrivateRecord;
            var oldestEverFemaleLife = oldestEverFemalePerson == null ? null : oldestEverFemalePerson.BirthYearAndPlace;
            var oldestEverFemaleDeath = oldestEverFemalePerson == null ? null : oldestEverFemalePerson.DeathYearAndPlace;
            var oldestEverFemale = new PersonCount
            {
                Label1 = oldestEverFemaleAge,
                Label2 = oldestEverFemaleName,
                Label3 = (oldestEverFemaleLife + " ï¿½ " + oldestEverFemaleDeath).Trim()
            };
            _oldestEverFemale = oldestEverFemale;
        }

        /// <summary>
        /// Same ranking as the oldest-ever search, restricted to living people; Label3 carries only
        /// birth year and place because there is no death.
        /// </summary>
        private static void InitializeOldestLivingMale()
        {
            var oldestLivingMalePerson = FamilyTreeContext.Instance.People.Where(p => p.Biology.Sex == Sex.Male && PrivacyFilter.IsPersonVisible(p) && p.IsLiving).Select(p => new {p, age = AgeCalculator.GetDaysLived(p)}).Where(a => a.age.HasValue && PrivacyFilter.IsLifespanVisible(a.p)).OrderByDescending(a => a.age).Select(a => a.p).FirstOrDefault();
            var oldestLivingMaleAge = oldestLivingMalePerson == null ? Resources.QuestionMark : String.Format(CultureInfo.CurrentCulture, Resources.Statistics_AgedXYears, oldestLivingMalePerson.Age);
            var oldestLivingMaleName = PrivacyFilter.IsNameVisible(oldestLivingMalePerson) ? (oldestLivingMalePerson == null ? null : oldestLivingMalePerson.PrimaryName.NamesSurname) : Resources.PrivateRecord;
            var oldestLivingMaleLife = oldestLivingMalePerson == null ? null : oldestLivingMalePerson.BirthYearAndPlace;
            var oldestLivingMale = new PersonCount
            {
                Label1 = oldestLivingMaleAge,
                Label2 = oldestLivingMaleName,
                Label3 = oldestLivingMaleLife
            };
            _oldestLivingMale = oldestLivingMale;
        }

        /// <summary>
        /// Female counterpart of InitializeOldestLivingMale.
        /// </summary>
        private static void InitializeOldestLivingFemale()
        {
            var oldestLivingFemalePerson = FamilyTreeContext.Instance.People.Where(p => p.Biology.Sex == Sex.Female && PrivacyFilter.IsPersonVisible(p) && p.IsLiving).Select(p => new {p, age = AgeCalculator.GetDaysLived(p)}).Where(a => a.age.HasValue && PrivacyFilter.IsLifespanVisible(a.p)).OrderByDescending(a => a.age).Select(a => a.p).FirstOrDefault();
            var oldestLivingFemaleAge = oldestLivingFemalePerson == null ? Resources.QuestionMark : String.Format(CultureInfo.CurrentCulture, Resources.Statistics_AgedXYears, oldestLivingFemalePerson.Age);
            var oldestLivingFemaleName = PrivacyFilter.IsNameVisible(oldestLivingFemalePerson) ? (oldestLivingFemalePerson == null ? null : oldestLivingFemalePerson.PrimaryName.NamesSurname) : Resources.PrivateRecord;
            var oldestLivingFemaleLife = oldestLivingFemalePerson == null ? null : oldestLivingFemalePerson.BirthYearAndPlace;
            var oldestLivingFemale = new PersonCount
            {
                Label1 = oldestLivingFemaleAge,
                Label2 = oldestLivingFemaleName,
                Label3 = oldestLivingFemaleLife
            };
            _oldestLivingFemale = oldestLivingFemale;
        }

        /// <summary>
        /// Picks the living man with the fewest days lived.
        /// </summary>
        private static void InitializeYoungestLivingMale()
        {
            // OrderBy is ascending, so the first entry is the smallest day count; it is otherwise
            // identical to the oldest-living query.
            var youngestLivingMalePerson = FamilyTreeContext.Instance.People.Where(p => p.Biology.Sex == Sex.Male && PrivacyFilter.IsPersonVisible(p) && p.IsLiving).Select(p => new {p, age = AgeCalculator.GetDaysLived(p)}).Where(a => a.age.HasValue && PrivacyFilter.IsLifespanVisible(a.p)).OrderBy(a => a.age).Select(a => a.p).FirstOrDefault();
            var youngestLivingMaleAge = youngestLivingMalePerson == null ? Resources.QuestionMark : String.Format(CultureInfo.CurrentCulture, Resources.Statistics_AgedXYears, youngestLivingMalePerson.Age);
            var youngestLivingMaleName = PrivacyFilter.IsNameVisible(youngestLivingMalePerson) ? (youngestLivingMalePerson == null ? null : youngestLivingMalePerson.PrimaryName.NamesSurname) : Resources.PrivateRecord;
            var youngestLivingMaleLife = youngestLivingMalePerson == null ? null : youngestLivingMalePerson.BirthYearAndPlace;
            var youngestLivingMale = new PersonCount
            {
                Label1 = youngestLivingMaleAge,
                Label2 = youngestLivingMaleName,
                Label3 = youngestLivingMaleLife
            };
            _youngestLivingMale = youngestLivingMale;
        }

        /// <summary>
        /// Female counterpart of InitializeYoungestLivingMale.
        /// </summary>
        private static void InitializeYoungestLivingFemale()
        {
            var youngestLivingFemalePerson = FamilyTreeContext.Instance.People.Where(p => p.Biology.Sex == Sex.Female && PrivacyFilter.IsPersonVisible(p) && p.IsLiving).Select(p => new {p, age = AgeCalculator.GetDaysLived(p)}).Where(a => a.age.HasValue && PrivacyFilter.IsLifespanVisible(a.p)).OrderBy(a => a.age).Select(a => a.p).FirstOrDefault();
            var youngestLivingFemaleAge = youngestLivingFemalePerson == null ? Resources.QuestionMark : String.Format(CultureInfo.CurrentCulture, Resources.Statistics_AgedXYears, youngestLivingFemalePerson.Age);
            var youngestLivingFemaleName = PrivacyFilter.IsNameVisible(youngestLivingFemalePerson) ? (youngestLivingFemalePerson == null ? null : youngestLivingFemalePerson.PrimaryName.NamesSurname) : Resources.PrivateRecord;
            var youngestLivingFemaleLife = youngestLivingFemalePerson == null ? null : youngestLivingFemalePerson.BirthYearAndPlace;
            var youngestLivingFemale = new PersonCount
            {
                Label1 = youngestLivingFemaleAge,
                Label2 = youngestLivingFemaleName,
                Label3 = youngestLivingFemaleLife
            };
            _youngestLivingFemale = youngestLivingFemale;
        }

        /// <summary>
        /// Builds the age histogram for all living people with a known Age, of any sex and without
        /// the privacy filters used by the oldest and youngest searches.
        /// </summary>
        private static void InitializeLivingAgeCount()
        {
            // ToList fixes the set so the lookup, the Any test and the Average all see the same
            // ages.
            var livingAges = FamilyTreeContext.Instance.People
                .Where(p => p.IsLiving)
                .Where(p => p.Age.HasValue)
                .Select(p => p.Age)
                .ToList();

            // For example, if the ceilings were 0, 10, …, 100, an age of 37 matches 0 through 30,
            // the last is 30, and it lands in bucket 30. An age below every ceiling gets
            // LastOrDefault's 0.
            var livingAgesByBucket = livingAges.ToLookup(age => AgeBucketCeilings.LastOrDefault(ceiling => age >= ceiling));
            // The top ceiling marks the open-ended last bucket.
            var maxAge = AgeBucketCeilings.Max();
            // Steps of 10 from 0 produce one entry per bucket. The top step uses a format with one
            // value, and the others use a range format with m and m + 9, such as 30 and 39.
            // Indexing the lookup with a key that has no ages returns an empty sequence, so the
            // count is 0.
            var livingAgeCounts = SteppedRanges.StepRange(0, maxAge, 10).Select(m => new NameCount
            {
                Name = m == maxAge ? String.Format(CultureInfo.CurrentCulture, StringTable.GetString(329032), m) : String.Format(CultureInfo.CurrentCulture, StringTable.GetString(329014), m, m + 9),
                Count = livingAgesByBucket[m].Count()
            });

            // Average over nullable ints gives null on an empty list, so the Any test substitutes
            // 0.0 when nobody qualifies.
            var livingAverageAge = new NameCountCollection
            {
                Average = (livingAges.Any() ? livingAges.Average() : 0.0)
            };
            _livingAgeCount = livingAverageAge;
            // The buckets are added after the Average is set; the lazy Select is enumerated here,
            // while the lookup is built.
            CollectionExtensions.AddRange<NameCount>(_livingAgeCount, livingAgeCounts);
        }

        /// <summary>
        /// Histogram and average for deceased men with a known Age, built the same way as the
        /// living histogram.
        /// </summary>
        private static void InitializeDeceasedAgeMaleCount()
        {
            // No privacy filter is applied here, unlike the oldest and youngest searches.
            var malesAges = FamilyTreeContext.Instance.People
                .Where(p => p.Biology.Sex == Sex.Male && !p.IsLiving && p.Age.HasValue)
                .Select(p => p.Age)
                .ToList();

            // Uses the same bucketing rule as the living histogram, so the three series line up
            // bucket for bucket.
            var malesAgesByBucket = malesAges.ToLookup(age => AgeBucketCeilings.LastOrDefault(ceiling => age >= ceiling));
            var maxAge = AgeBucketCeilings.Max();
            var maleAgeCounts = SteppedRanges.StepRange(0, maxAge, 10).Select(m => new NameCount
            {
                Name = m == maxAge ? String.Format(CultureInfo.CurrentCulture, StringTable.GetString(329032), m) : String.Format(CultureInfo.CurrentCulture, StringTable.GetString(329014), m, m + 9),
                Count = malesAgesByBucket[m].Count()
            });

            var maleAverageAge = new NameCountCollection
            {
                Average = (malesAges.Any() ? malesAges.Average() : 0.0)
            };
            _deceasedMaleAgeCount = maleAverageAge;
            CollectionExtensions.AddRange<NameCount>(_deceasedMaleAgeCount, maleAgeCounts);
        }

        /// <summary>
        /// Female counterpart of InitializeDeceasedAgeMaleCount, which fills the second series in
        /// DeceasedAgeCount.
        /// </summary>
        private static void InitializeDeceasedAgeFemaleCount()
        {
            var femalesAges = FamilyTreeContext.Instance.People
                .Where(p => p.Biology.Sex == Sex.Female && !p.IsLiving && p.Age.HasValue)
                .Select(p => p.Age)
                .ToList();

            var femalesAgesByBucket = femalesAges.ToLookup(age => AgeBucketCeilings.LastOrDefault(ceiling => age >= ceiling));
            var maxAge = AgeBucketCeilings.Max();
            var femaleAgeCounts = SteppedRanges.StepRange(0, maxAge, 10).Select(m => new NameCount
            {
                Name = m == maxAge ? String.Format(CultureInfo.CurrentCulture, StringTable.GetString(329032), m) : String.Format(CultureInfo.CurrentCulture, StringTable.GetString(329014), m, m + 9),
                Count = femalesAgesByBucket[m].Count()
            });

            var femaleAverageAge = new NameCountCollection
            {
                Average = (femalesAges.Any() ? femalesAges.Average() : 0.0)
            };
            // The new collection replaces the field before the buckets are added, so a reader at
            // this moment may see the average with no buckets yet.
            _deceasedFemaleAgeCount = femaleAverageAge;
            CollectionExtensions.AddRange<NameCount>(_deceasedFemaleAgeCount, femaleAgeCounts);
        }
    }
}
