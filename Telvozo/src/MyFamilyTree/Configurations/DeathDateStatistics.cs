/*
 * Computes death-date statistics over every person in FamilyTreeData.Instance.People and keeps
 * them in static fields that the instance properties expose for binding. CalculateStatistics first
 * resets every result to an empty value, then runs eight independent calculations in parallel,
 * each of which replaces its own field with a newly built result. RaiseStatisticsChanged must be
 * called afterwards so that listeners re-read the properties. Decade counts are replaced by
 * coarser period counts when they would give more than 25 bars.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telvozo.MyFamilyTree;
using System.Threading.Tasks;
using Telvozo.Listeners;
using Telvozo.MyFamilyTreeLocalization;
using System.Runtime.CompilerServices;
using LocalizedResources = Telvozo.MyFamilyTreeLocalization.Properties.Resources;

namespace MyFamilyTree.Configurations
{
    /// <summary>
    /// Every result field is static, so all instances, including the one returned by Instance,
    /// share the same figures.
    /// </summary>
    internal class DeathDateStatistics : PropertyChangedBase
    {
        public IEnumerable<NameCount> DeathsByDecade
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Null only before the first CalculateStatistics run. The threshold of 25 matches
                // the one in CalculateDeathsByDecade, which fills _DeathsByPeriod only when it is
                // crossed, so the period list returned here is the populated one. Count()
                // enumerates the deferred query, re-running its formatting each time.
                if (_DeathsByDecade == null || _DeathsByDecade.Count() > 25)
                {
                    return _DeathsByPeriod;
                }
                return _DeathsByDecade;
            }
        }

        public IEnumerable<NameCount> DeathsByMonth
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _DeathsByMonth;
            }
        }
        public PersonCount MostRecentMaleDeath
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _MostRecentMaleDeath;
            }
        }
        public PersonCount MostRecentFemaleDeath
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _MostRecentFemaleDeath;
            }
        }
        public PersonCount EarliestFemaleDeath
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _EarliestFemaleDeath;
            }
        }
        public PersonCount EarliestMaleDeath
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _EarliestMaleDeath;
            }
        }
        public IEnumerable<IEnumerable<NameCount>> LivingDeceased
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Male entries come first and female second; each inner list holds a Living count
                // followed by a Deceased count.
                return new List<IEnumerable<NameCount>> { _MaleLivingDeceased, _FemaleLivingDeceased };
            }
        }
        static object _instance;
        public static DeathDateStatistics Instance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // The instance is created on first access and then reused.
                return (DeathDateStatistics)(_instance ?? (_instance = new DeathDateStatistics()));
            }
        }
        static IEnumerable<NameCount> _MaleLivingDeceased;

        static IEnumerable<NameCount> _DeathsByDecade;

        static IEnumerable<NameCount> _DeathsByPeriod;

        static IEnumerable<NameCount> _DeathsByMonth;

        static IEnumerable<NameCount> _FemaleLivingDeceased;

        static PersonCount _MostRecentMaleDeath;

        static PersonCount _MostRecentFemaleDeath;

        static PersonCount _EarliestFemaleDeath;

        static PersonCount _EarliestMaleDeath;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void RaiseStatisticsChanged()
        {
            // Raises seven change notifications in sequence, with each property name taken from a
            // lookup by number; a notification that is removed or reordered here changes which
            // bound properties refresh.
            OnPropertyChanged((string)Workers.CustomerCustomer.DeleteGenericInitializer(177188));
            OnPropertyChanged((string)Workers.CustomerCustomer.DeleteGenericInitializer(177220));
            OnPropertyChanged((string)Workers.CustomerCustomer.DeleteGenericInitializer(177250));
            OnPropertyChanged((string)Workers.CustomerCustomer.DeleteGenericInitializer(177292));
            OnPropertyChanged((string)Workers.CustomerCustomer.DeleteGenericInitializer(177330));
            OnPropertyChanged((string)Workers.CustomerCustomer.DeleteGenericInitializer(177376));
            OnPropertyChanged((string)Workers.CustomerCustomer.DeleteGenericInitializer(177418));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CalculateStatistics()
        {
            // Each result is reset before the parallel run. A calculation that returns early, such
            // as a tree with no usable death dates, therefore leaves an empty list rather than
            // figures from an earlier run.
            _MaleLivingDeceased = new List<NameCount>();
            _DeathsByDecade = new List<NameCount>();
            _DeathsByPeriod = new List<NameCount>();
            _DeathsByMonth = new List<NameCount>();
            _FemaleLivingDeceased = new List<NameCount>();
            _MostRecentMaleDeath = new PersonCount();
            _MostRecentFemaleDeath = new PersonCount();
            _EarliestFemaleDeath = new PersonCount();
            _EarliestMaleDeath = new PersonCount();

            // Parallel.Invoke blocks until all eight delegates finish and wraps any exceptions in
            // an AggregateException. Each delegate assigns only its own fields, except that
            // CalculateDeathsByDecade can also fill _DeathsByPeriod, which no other delegate
            // touches.
            Parallel.Invoke(CalculateDeathsByDecade, CalculateDeathsByMonth, CalculateMostRecentMaleDeath, CalculateMostRecentFemaleDeath, CalculateEarliestFemaleDeath, CalculateEarliestMaleDeath, CalculateMaleLivingDeceased, CalculateFemaleLivingDeceased);
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        static void CalculateFemaleLivingDeceased()
        {
            var additions = new List<NameCount>();
            // Counts every female person regardless of privacy visibility, unlike the earliest and
            // most-recent queries. People whose gender is neither female nor male are counted in
            // neither split.
            additions.Add(new NameCount { Name = LocalizedResources.Living, Count = FamilyTreeData.Instance.People.Count(spec => spec.IsLiving && spec.Biology.Gender == Gender.Female) });
            additions.Add(new NameCount { Name = LocalizedResources.Deceased, Count = FamilyTreeData.Instance.People.Count(value => !value.IsLiving && value.Biology.Gender == Gender.Female) });
            // The result is assigned only after both counts are built, so a reader sees the empty
            // list from the reset or the complete pair.
            _FemaleLivingDeceased = additions;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        static void CalculateMaleLivingDeceased()
        {
            var additions = new List<NameCount>();
            // Same split as the female version, filtered to Gender.Male.
            additions.Add(new NameCount { Name = LocalizedResources.Living, Count = FamilyTreeData.Instance.People.Count(init => init.IsLiving && init.Biology.Gender == Gender.Male) });
            additions.Add(new NameCount { Name = LocalizedResources.Deceased, Count = FamilyTreeData.Instance.People.Count(person => !person.IsLiving && person.Biology.Gender == Gender.Male) });
            _MaleLivingDeceased = additions;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        static void CalculateDeathsByPeriod()
        {
            var calendar = Telvozo.Authentication.CalendarDateFormatter.CurrentCalendarDescriptor;
            // Sorting before ToLookup matters: the lookup keeps groups in the order of each key's
            // first appearance, so First() and Last() below are the earliest and latest periods by
            // Item1 and then Item3.
            var groups = FamilyTreeData.Instance.People
                .Select(p => new { p, date = p.DeathDate?.DisplayDate })
                .Where(dated => dated.date != null)
                .Select(dated => new { x = dated, period = Telvozo.Watchers.CalendarDateHelpers.Century(calendar, dated.date) })
                .Where(entry => entry.period != null)
                .OrderBy(entry => entry.period.Item1)
                .ThenBy(entry => entry.period.Item3)
                .Select(entry => new { entry.x.p, entry.period })
                .ToLookup(entry => entry.period);

            // With no datable deaths _DeathsByPeriod stays as the empty list set by
            // CalculateStatistics.
            if (groups.Count == 0)
            {
                return;
            }

            // The range from first to last key is filled in by GetCenturies. A period with no
            // deaths gets Count 0 because the lookup indexer returns an empty sequence for a
            // missing key. The result is a deferred query, recomputed on each enumeration.
            _DeathsByPeriod = Telvozo.Watchers.CalendarDateHelpers.GetCenturies(calendar, groups.First().Key, groups.Last().Key).Select(period => new NameCount
            {
                Name = Telvozo.Authentication.CalendarDateFormatter.FormatDateParts(0, 0, period.Item2, period.Item1, false, false, calendar, true, 1) ?? string.Empty,
                Count = groups[period].Count(),
            });
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        static void CalculateDeathsByDecade()
        {
            var calendar = Telvozo.Authentication.CalendarDateFormatter.CurrentCalendarDescriptor;
            // Same pipeline as CalculateDeathsByPeriod but keyed by Decade. Dates for which Decade
            // returns null are dropped.
            var groups = FamilyTreeData.Instance.People
                .Select(p => new { p, date = p.DeathDate?.DisplayDate })
                .Where(dated => dated.date != null)
                .Select(dated => new { x = dated, decade = Telvozo.Watchers.CalendarDateHelpers.Decade(calendar, dated.date) })
                .Where(entry => entry.decade != null)
                .OrderBy(entry => entry.decade.Item1)
                .ThenBy(entry => entry.decade.Item3)
                .Select(entry => new { entry.x.p, entry.decade })
                .ToLookup(entry => entry.decade);

            if (groups.Count == 0)
            {
                return;
            }

            // Produces one entry per decade in the span, with empty decades counted as 0. For
            // example, deaths from the 1700s through the 1990s span about thirty decades.
            _DeathsByDecade = Telvozo.Watchers.CalendarDateHelpers.GetDecades(calendar, groups.First().Key, groups.Last().Key).Select(decade => new NameCount
            {
                Name = Telvozo.Authentication.CalendarDateFormatter.FormatDateParts(0, 0, decade.Item2, decade.Item1, false, false, calendar, true, 1) ?? string.Empty,
                Count = groups[decade].Count(),
            });

            // More than 25 decades, as in the example above, triggers the period calculation. The
            // DeathsByDecade getter applies the same test to choose which list to show, so both
            // must keep the same threshold.
            if (_DeathsByDecade.Count() > 25)
            {
                CalculateDeathsByPeriod();
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        static void CalculateDeathsByMonth()
        {
            var calendar = Telvozo.Authentication.CalendarDateFormatter.CurrentCalendarDescriptor;
            // The chart's order and labels come from this name list, not from the data.
            var monthNames = (IEnumerable<string>)Telvozo.Authentication.CalendarDateFormatter.GetMonthNames(calendar);
            var groups = FamilyTreeData.Instance.People
                .Select(p => new { p, date = p.DeathDate?.DisplayDate })
                .Where(dated => dated.date != null)
                .Where(dated => Telvozo.Watchers.CalendarDateHelpers.HasNoSingleMonth(calendar, dated.date) == false)
                .Select(dated => new { x = dated, month = Telvozo.Authentication.CalendarDateFormatter.GetChartMonthRelativeMonthFormat(calendar, dated.date.FirstDate) })
                .Where(entry => entry.month != null)
                .Select(entry => new { entry.x.p, entry.month })
                .ToLookup(entry => entry.month);

            // Blank entries in the month name list are skipped. A month with no deaths gets Count
            // 0 through the lookup indexer.
            _DeathsByMonth = monthNames.Where(month => string.IsNullOrWhiteSpace(month) == false).Select(month => new NameCount
            {
                Name = month,
                Count = groups[month].Count(),
            });
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        static void CalculateMostRecentMaleDeath()
        {
            // Only male people who are visible and whose death information is visible qualify.
            // IsExactOrValidRange then drops dates it rejects, including a null DisplayDate, so
            // the non-null dereference in the sort key follows this filter.
            var person = FamilyTreeData.Instance.People
                .Where(p => p.Biology.Gender == Gender.Male && Licensing.PrivacyVisibility.IsPersonVisible(p) && Licensing.PrivacyVisibility.IsDeathInformationVisible(p, false))
                .Where(p => Telvozo.Watchers.CalendarDateHelpers.IsExactOrValidRange(p.DeathDate?.DisplayDate))
                .OrderByDescending(p => Telvozo.Watchers.CalendarDateHelpers.GetFirstFixedDate(p.DeathDate.DisplayDate))
                .FirstOrDefault();

            // With no qualifying person the label is a question mark and Label2 is null.
            var label = person != null
                ? string.Format(LocalizationManager.CurrentUICulture, LocalizedResources.Statistics_DiedOnX, person.DeathDate?.DisplayDate?.TextSummary)
                : LocalizedResources.QuestionMark;
            var surname = person != null ? person.PrimaryName.NamesSurname : null;

            _MostRecentMaleDeath = new PersonCount { Label1 = label, Label2 = surname };
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        static void CalculateMostRecentFemaleDeath()
        {
            // Mirrors CalculateMostRecentMaleDeath, filtered to Gender.Female.
            var person = FamilyTreeData.Instance.People
                .Where(p => p.Biology.Gender == Gender.Female && Licensing.PrivacyVisibility.IsPersonVisible(p) && Licensing.PrivacyVisibility.IsDeathInformationVisible(p, false))
                .Where(p => Telvozo.Watchers.CalendarDateHelpers.IsExactOrValidRange(p.DeathDate?.DisplayDate))
                .OrderByDescending(p => Telvozo.Watchers.CalendarDateHelpers.GetFirstFixedDate(p.DeathDate.DisplayDate))
                .FirstOrDefault();

            var label = person != null
                ? string.Format(LocalizationManager.CurrentUICulture, LocalizedResources.Statistics_DiedOnX, person.DeathDate?.DisplayDate?.TextSummary)
                : LocalizedResources.QuestionMark;
            var surname = person != null ? person.PrimaryName.NamesSurname : null;

            _MostRecentFemaleDeath = new PersonCount { Label1 = label, Label2 = surname };
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        static void CalculateEarliestFemaleDeath()
        {
            var person = FamilyTreeData.Instance.People
                .Where(p => p.Biology.Gender == Gender.Female && Licensing.PrivacyVisibility.IsPersonVisible(p) && Licensing.PrivacyVisibility.IsDeathInformationVisible(p, false))
                .Where(p => Telvozo.Watchers.CalendarDateHelpers.IsExactOrValidRange(p.DeathDate?.DisplayDate))
                .OrderBy(p => Telvozo.Watchers.CalendarDateHelpers.GetFirstFixedDate(p.DeathDate.DisplayDate))
                .FirstOrDefault();

            var label = person != null
                ? string.Format(LocalizationManager.CurrentUICulture, LocalizedResources.Statistics_DiedOnX, person.DeathDate?.DisplayDate?.TextSummary)
                : LocalizedResources.QuestionMark;
            var surname = person != null ? person.PrimaryName.NamesSurname : null;

            _EarliestFemaleDeath = new PersonCount { Label1 = label, Label2 = surname };
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        static void CalculateEarliestMaleDeath()
        {
            // Mirrors CalculateEarliestFemaleDeath, filtered to Gender.Male.
            var person = FamilyTreeData.Instance.People
                .Where(p => p.Biology.Gender == Gender.Male && Licensing.PrivacyVisibility.IsPersonVisible(p) && Licensing.PrivacyVisibility.IsDeathInformationVisible(p, false))
                .Where(p => Telvozo.Watchers.CalendarDateHelpers.IsExactOrValidRange(p.DeathDate?.DisplayDate))
                .OrderBy(p => Telvozo.Watchers.CalendarDateHelpers.GetFirstFixedDate(p.DeathDate.DisplayDate))
                .FirstOrDefault();

            var label = person != null
                ? string.Format(LocalizationManager.CurrentUICulture, LocalizedResources.Statistics_DiedOnX, person.DeathDate?.DisplayDate?.TextSummary)
                : LocalizedResources.QuestionMark;
            var surname = person != null ? person.PrimaryName.NamesSurname : null;

            _EarliestMaleDeath = new PersonCount { Label1 = label, Label2 = surname };
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DeathDateStatistics()
        {
            // Runs on every construction, including the first access to Instance.
            Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
        }
    }
}
