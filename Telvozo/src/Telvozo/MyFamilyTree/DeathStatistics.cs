/*
 * Computes death statistics over the people in `Data.Instance.People` for chart and summary
 * display. `Calculate` first resets every result to an empty list or a default value, then runs
 * eight independent calculators in parallel, each writing its own static field. `NotifyChanged`
 * raises change notifications so bindings on the shared `Instance` re-read those fields, so it
 * belongs after `Calculate`. Decade counts fall back to century counts when there would be more
 * than 25 decade buckets.
 */
using Telvozo.MyFamilyTreeLocalization;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using LocalizationResources = Telvozo.MyFamilyTreeLocalization.Properties.Resources;
namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// Results live in static fields, so every instance, including the lazily created singleton,
    /// exposes the same values.
    /// </summary>
    class DeathStatistics : PropertyChangedBase
    {
        static IEnumerable<NameCount> deathsByCentury;
        static IEnumerable<NameCount> deathsByDecade;
        /// <summary>
        /// Picks the decade series while it has at most 25 buckets, otherwise the century series;
        /// with 30 decades, for example, the centuries are shown. `deathsByDecade` is a deferred
        /// query, so `Count()` and each later enumeration rerun the projection and name formatting.
        /// </summary>
        public IEnumerable<NameCount> DeathsByDecade => (deathsByDecade != null && deathsByDecade.Count() <= 25) ? deathsByDecade : deathsByCentury;
        static IEnumerable<NameCount> deathsByMonth;
        public IEnumerable<NameCount> DeathsByMonth => deathsByMonth;
        static PersonCount mostRecentMaleDeath;
        public PersonCount MostRecentMaleDeath => mostRecentMaleDeath;
        static PersonCount mostRecentFemaleDeath;
        public PersonCount MostRecentFemaleDeath => mostRecentFemaleDeath;
        static PersonCount earliestFemaleDeath;
        public PersonCount EarliestFemaleDeath => earliestFemaleDeath;
        static PersonCount earliestMaleDeath;
        public PersonCount EarliestMaleDeath => earliestMaleDeath;
        static IEnumerable<NameCount> maleLivingDeceased;
        static IEnumerable<NameCount> femaleLivingDeceased;
        /// <summary>
        /// Male counts come first and female second, each as a Living then Deceased pair.
        /// </summary>
        public IEnumerable<IEnumerable<NameCount>> LivingDeceased => new List<IEnumerable<NameCount>> { maleLivingDeceased, femaleLivingDeceased };
        static DeathStatistics instance;
        public static DeathStatistics Instance => instance ?? (instance = new DeathStatistics());
        /// <summary>
        /// Only raises notifications; it computes nothing and reports whatever the last `Calculate`
        /// stored.
        /// </summary>
        internal void NotifyChanged()
        {
            OnPropertyChanged(nameof(DeathsByDecade));
            OnPropertyChanged(nameof(DeathsByMonth));
            OnPropertyChanged(nameof(MostRecentMaleDeath));
            OnPropertyChanged(nameof(MostRecentFemaleDeath));
            OnPropertyChanged(nameof(EarliestFemaleDeath));
            OnPropertyChanged(nameof(EarliestMaleDeath));
            OnPropertyChanged(nameof(LivingDeceased));
        }
        /// <summary>
        /// Resetting first means a calculator that returns early, such as the decade one with no
        /// dated deaths, leaves an empty list rather than stale data. `Parallel.Invoke` blocks
        /// until all eight finish, and it rethrows their failures wrapped in an
        /// `AggregateException`.
        /// </summary>
        internal static void Calculate()
        {
            deathsByCentury = new List<NameCount>();
            deathsByDecade = new List<NameCount>();
            deathsByMonth = new List<NameCount>();
            maleLivingDeceased = new List<NameCount>();
            femaleLivingDeceased = new List<NameCount>();
            mostRecentMaleDeath = default(PersonCount);
            mostRecentFemaleDeath = default(PersonCount);
            earliestFemaleDeath = default(PersonCount);
            earliestMaleDeath = default(PersonCount);
            Parallel.Invoke(new Action[]
            {
                CalculateDeathsByDecade,
                CalculateDeathsByMonth,
                CalculateMostRecentMaleDeath,
                CalculateMostRecentFemaleDeath,
                CalculateEarliestFemaleDeath,
                CalculateEarliestMaleDeath,
                CalculateMaleLivingDeceased,
                CalculateFemaleLivingDeceased
            });
        }
        /// <summary>
        /// People whose gender is neither female nor male are not counted, and privacy is not
        /// checked here, unlike in the earliest and most recent lookups.
        /// </summary>
        static void CalculateFemaleLivingDeceased()
        {
            List<NameCount> list = new List<NameCount>();
            list.Add(new NameCount
            {
                Name = LocalizationResources.Living,
                Count = Data.Instance.People.Count(p => p.IsLiving && p.Biology.Gender == Gender.Female)
            });
            list.Add(new NameCount
            {
                Name = LocalizationResources.Deceased,
                Count = Data.Instance.People.Count(p => !p.IsLiving && p.Biology.Gender == Gender.Female)
            });
            femaleLivingDeceased = list;
        }
        static void CalculateMaleLivingDeceased()
        {
            List<NameCount> list = new List<NameCount>();
            list.Add(new NameCount
            {
                Name = LocalizationResources.Living,
                Count = Data.Instance.People.Count(p => p.IsLiving && p.Biology.Gender == Gender.Male)
            });
            list.Add(new NameCount
            {
                Name = LocalizationResources.Deceased,
                Count = Data.Instance.People.Count(p => !p.IsLiving && p.Biology.Gender == Gender.Male)
            });
            maleLivingDeceased = list;
        }
        /// <summary>
        /// Runs only from `CalculateDeathsByDecade`, on the same parallel task, and only after the
        /// decade series has more than 25 entries.
        /// </summary>
        static void CalculateDeathsByCentury()
        {
            CalendarDescriptor descriptor = DateFormatter.CurrentCalendarDescriptor;
            var list = Data.Instance.People
                .Select(p => new { p, date = p.DeathDate?.DisplayDate })
                .Where(t => t.date != null)
                .Select(t => new { t, century = DateHelpers.Century(descriptor, t.date) })
                .Where(t => t.century != null)
                .OrderBy(t => t.century.Item1)
                .ThenBy(t => t.century.Item3)
                .Select(t => new { t.t.p, t.century })
                .ToLookup(i => i.century);
            // With no usable death dates, the empty list from `Calculate` stays in place.
            if (list.Count == 0)
                return;
            // `GetCenturies` fills the whole span between the first and last keys. The lookup
            // indexer returns an empty sequence for a key with no deaths, so gap centuries count
            // zero.
            deathsByCentury = DateHelpers.GetCenturies(descriptor, list.First().Key, list.Last().Key).Select(c => new NameCount
            {
                Name = DateFormatter.FormatDateParts(new int?(0), 0, c.Item2, c.Item1, false, false, descriptor, true, 1) ?? string.Empty,
                Count = list[c].Count()
            });
        }
        static void CalculateDeathsByDecade()
        {
            CalendarDescriptor descriptor = DateFormatter.CurrentCalendarDescriptor;
            // Sorting before `ToLookup` matters because a lookup yields groups in the order their
            // keys first appear. That makes `First()` and `Last()` the lowest and highest decade
            // keys used below.
            var list = Data.Instance.People
                .Select(p => new { p, date = p.DeathDate?.DisplayDate })
                .Where(t => t.date != null)
                .Select(t => new { t, decade = DateHelpers.Decade(descriptor, t.date) })
                .Where(t => t.decade != null)
                .OrderBy(t => t.decade.Item1)
                .ThenBy(t => t.decade.Item3)
                .Select(t => new { t.t.p, t.decade })
                .ToLookup(i => i.decade);
            if (list.Count == 0)
                return;
            // Every decade from the first to the last gets an entry, and decades without deaths
            // count zero. Names are formatted lazily, each time the sequence is enumerated.
            deathsByDecade = DateHelpers.GetDecades(descriptor, list.First().Key, list.Last().Key).Select(d => new NameCount
            {
                Name = DateFormatter.FormatDateParts(new int?(0), 0, d.Item2, d.Item1, false, false, descriptor, true, 1) ?? string.Empty,
                Count = list[d].Count()
            });
            // At 25 decades or fewer the century series is never built, and `DeathsByDecade` uses
            // the decade list.
            if (deathsByDecade.Count() <= 25)
                return;
            CalculateDeathsByCentury();
        }
        static void CalculateDeathsByMonth()
        {
            // Deaths are grouped by the month of their first date, and dates that
            // `HasNoSingleMonth` rejects are skipped.
            CalendarDescriptor descriptor = DateFormatter.CurrentCalendarDescriptor;
            string[] months = DateFormatter.GetMonthNames(descriptor);
            var list = Data.Instance.People
                .Select(p => new { p, date = p.DeathDate?.DisplayDate })
                .Where(t => t.date != null)
                .Where(t => !DateHelpers.HasNoSingleMonth(descriptor, t.date))
                .Select(t => new { t, month = DateFormatter.GetChartMonthRelativeMonthFormat(descriptor, t.date.FirstDate) })
                .Where(t => t.month != null)
                .Select(t => new { t.t.p, t.month })
                .ToLookup(i => i.month);
            // The output follows the calendar's month-name order, with blank names dropped. A
            // month counts only the deaths whose key string equals that name exactly, and months
            // with none count zero. This list is built even when no death has a usable month,
            // giving all zeros.
            deathsByMonth = months.Where(m => !string.IsNullOrWhiteSpace(m)).Select(m => new NameCount
            {
                Name = m,
                Count = list[m].Count()
            });
        }
        static void CalculateMostRecentMaleDeath()
        {
            // Only males who are visible, whose death information is visible and whose death date
            // passes `IsExactOrValidRange` are compared, newest first fixed date first.
            // `OrderByDescending` is stable, so on a tie the person earlier in `People` wins.
            Person person = Data.Instance.People.Where(p => p.Biology.Gender == Gender.Male && PrivacyHelper.IsPersonVisible(p) && PrivacyHelper.IsDeathInformationVisible(p, false)).Where(p => DateHelpers.IsExactOrValidRange(p.DeathDate?.DisplayDate)).OrderByDescending(p => DateHelpers.GetFirstFixedDate(p.DeathDate.DisplayDate)).FirstOrDefault();
            // When nobody qualifies, `Label1` is the question-mark resource and `Label2` is null.
            mostRecentMaleDeath = new PersonCount()
            {
                Label1 = person == null ? LocalizationResources.QuestionMark : string.Format(LocalizationManager.CurrentUICulture, LocalizationResources.Statistics_DiedOnX, new object[]
                {
                    person?.DeathDate?.DisplayDate?.TextSummary
                }),
                Label2 = person?.PrimaryName.NamesSurname
            };
        }
        static void CalculateMostRecentFemaleDeath()
        {
            // Same selection as the male version with the gender flipped, and with the same
            // question-mark result when no one qualifies.
            Person person = Data.Instance.People.Where(p => p.Biology.Gender == Gender.Female && PrivacyHelper.IsPersonVisible(p) && PrivacyHelper.IsDeathInformationVisible(p, false)).Where(p => DateHelpers.IsExactOrValidRange(p.DeathDate?.DisplayDate)).OrderByDescending(p => DateHelpers.GetFirstFixedDate(p.DeathDate.DisplayDate)).FirstOrDefault();
            mostRecentFemaleDeath = new PersonCount()
            {
                Label1 = person == null ? LocalizationResources.QuestionMark : string.Format(LocalizationManager.CurrentUICulture, LocalizationResources.Statistics_DiedOnX, new object[]
                {
                    person?.DeathDate?.DisplayDate?.TextSummary
                }),
                Label2 = person?.PrimaryName.NamesSurname
            };
        }
        static void CalculateEarliestFemaleDeath()
        {
            // Ascending order puts the earliest first fixed date first. Ties go to the person who
            // comes first in `People`.
            Person person = Data.Instance.People.Where(p => p.Biology.Gender == Gender.Female && PrivacyHelper.IsPersonVisible(p) && PrivacyHelper.IsDeathInformationVisible(p, false)).Where(p => DateHelpers.IsExactOrValidRange(p.DeathDate?.DisplayDate)).OrderBy(p => DateHelpers.GetFirstFixedDate(p.DeathDate.DisplayDate)).FirstOrDefault();
            earliestFemaleDeath = new PersonCount()
            {
                Label1 = person == null ? LocalizationResources.QuestionMark : string.Format(LocalizationManager.CurrentUICulture, LocalizationResources.Statistics_DiedOnX, new object[]
                {
                    person?.DeathDate?.DisplayDate?.TextSummary
                }),
                Label2 = person?.PrimaryName.NamesSurname
            };
        }
        static void CalculateEarliestMaleDeath()
        {
            // Mirrors the female earliest lookup for males. The labels are the formatted
            // death-date summary and the primary name's `NamesSurname`.
            Person person = Data.Instance.People.Where(p => p.Biology.Gender == Gender.Male && PrivacyHelper.IsPersonVisible(p) && PrivacyHelper.IsDeathInformationVisible(p, false)).Where(p => DateHelpers.IsExactOrValidRange(p.DeathDate?.DisplayDate)).OrderBy(p => DateHelpers.GetFirstFixedDate(p.DeathDate.DisplayDate)).FirstOrDefault();
            earliestMaleDeath = new PersonCount()
            {
                Label1 = person == null ? LocalizationResources.QuestionMark : string.Format(LocalizationManager.CurrentUICulture, LocalizationResources.Statistics_DiedOnX, new object[]
                {
                    person?.DeathDate?.DisplayDate?.TextSummary
                }),
                Label2 = person?.PrimaryName.NamesSurname
            };
        }
    }
}
