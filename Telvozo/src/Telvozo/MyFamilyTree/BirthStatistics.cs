/*
 * Computes birth statistics for everyone in Data.Instance.People: counts per decade (or per
 * century when decades are too many), per month and per star sign, plus the earliest and most
 * recent visible male and female births. RefreshStatistics clears the static result fields and
 * then runs the separate refresh methods in parallel, each filling its own field. The instance
 * properties only read those static fields, so every instance, including the lazily created
 * Instance, shows the same data. OnDataUpdated must run after a refresh so that bound listeners
 * re-read the new values.
 */
using Telvozo.MyFamilyTreeLocalization;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Telvozo.MyFamilyTreeLocalization.Properties;

namespace Telvozo.MyFamilyTree
{
    class BirthStatistics : PropertyChangedBase
    {
        /// <summary>
        /// Each sequence is a deferred Select over a captured lookup, so every enumeration or
        /// Count() re-runs the name formatting.
        /// </summary>
        static IEnumerable<NameCount> birthsByDecade;
        static IEnumerable<NameCount> birthsByMonth;
        static IEnumerable<NameCount> birthsByCentury;
        static IEnumerable<NameCount> starSignCount;
        /// <summary>
        /// Label1 holds the "born on" text or a question mark, and Label2 holds the person's name
        /// or null.
        /// </summary>
        static PersonCount earliestMaleBirth;
        static PersonCount earliestFemaleBirth;
        static PersonCount mostRecentMaleBirth;
        static PersonCount mostRecentFemaleBirth;
        
        /// <summary>
        /// Shows centuries once decades exceed 25. For example, births spanning 1500 to 1990 give
        /// 50 decades, so century rows are used. Before the first refresh both fields are null.
        /// After a refresh with no dated births, the empty decade list is returned.
        /// </summary>
        public IEnumerable<NameCount> BirthsByDecade { get { return (birthsByDecade != null) && (birthsByDecade.Count() <= 25) ? birthsByDecade : birthsByCentury; } }
        public IEnumerable<NameCount> BirthsByMonth { get { return birthsByMonth; } }
        public IEnumerable<NameCount> StarSignCount { get { return starSignCount; } }
        public PersonCount EarliestMaleBirth { get { return earliestMaleBirth; } }
        public PersonCount EarliestFemaleBirth { get { return earliestFemaleBirth; } }
        public PersonCount MostRecentMaleBirth { get { return mostRecentMaleBirth; } }
        public PersonCount MostRecentFemaleBirth { get { return mostRecentFemaleBirth; } }

        static BirthStatistics instance;
        /// <summary>
        /// Created on first access. The constructor is public, but the state lives in static
        /// fields, so separate instances do not hold separate statistics.
        /// </summary>
        public static BirthStatistics Instance => instance ?? (instance = new BirthStatistics());

        public BirthStatistics() 
        {

        }

        /// <summary>
        /// Raises a change notification for every exposed property so bindings re-read the static
        /// fields. It does not recompute anything itself.
        /// </summary>
        internal void OnDataUpdated()
        {
            OnPropertyChanged(nameof(BirthsByDecade));
            OnPropertyChanged(nameof(BirthsByMonth));
            OnPropertyChanged(nameof(StarSignCount));
            OnPropertyChanged(nameof(EarliestMaleBirth));
            OnPropertyChanged(nameof(EarliestFemaleBirth));
            OnPropertyChanged(nameof(MostRecentMaleBirth));
            OnPropertyChanged(nameof(MostRecentFemaleBirth));
        }

        internal static void RefreshStatistics()
        {
            // Every field is reset first so a refresher that returns early leaves an empty result
            // rather than data from the previous tree.
            birthsByCentury = new List<NameCount>();
            birthsByMonth = new List<NameCount>();
            birthsByDecade = new List<NameCount>();
            starSignCount = new List<NameCount>();
            earliestMaleBirth = new PersonCount();
            earliestFemaleBirth = new PersonCount();
            mostRecentMaleBirth = new PersonCount();
            mostRecentFemaleBirth = new PersonCount();

            // Blocks until every refresher finishes. The refreshers can run together because each
            // writes a different field. Century counts are not listed here because
            // RefreshBirthsByDecade computes them only when needed.
            Parallel.Invoke(
                RefreshBirthsByDecade,
                RefreshBirthsByMonth,
                RefreshBirthsByStarSign,
                RefreshEarliestMaleBirth,
                RefreshEarliestFemaleBirth,
                RefreshMostRecentMaleBirth,
                RefreshMostRecentFemaleBirth);
        }

        static void RefreshBirthsByCentury()
        {
            CalendarDescriptor descriptor = DateFormatter.CurrentCalendarDescriptor;
            // Groups dated people by century key, ordered so the lookup's first and last keys are
            // the earliest and latest centuries.
            var list = (from p in Data.Instance.People
                        let date = p.BirthDate?.DisplayDate
                        where date != null
                        let century = DateHelpers.Century(descriptor, date)
                        where century != null
                        orderby century.Item1, century.Item3
                        select new { p, century }).ToLookup(i => i.century);

            // With no usable dates the field keeps the empty list set by RefreshStatistics.
            if (list.Count == 0)
                return;

            // Generates every century between the first and last keys. A century with no births
            // gets a count of 0, because the lookup indexer returns an empty group for an absent
            // key. This relies on GetCenturies producing keys equal to those from Century.
            birthsByCentury = DateHelpers.GetCenturies(descriptor, list.First().Key, list.Last().Key).Select(c => new NameCount()
            {
                Name = DateFormatter.FormatDateParts(0, 0, c.Item2, c.Item1, false, false, descriptor, true, 1) ?? String.Empty,
                Count = list[c].Count()
            });
        }


        static void RefreshBirthsByDecade()
        {
            CalendarDescriptor descriptor = DateFormatter.CurrentCalendarDescriptor;
            // Same grouping as the century version, but keyed by decade.
            var list = (from p in Data.Instance.People
                        let date = p.BirthDate?.DisplayDate
                        where date != null
                        let decade = DateHelpers.Decade(descriptor, date)
                        where decade != null
                        orderby decade.Item1, decade.Item3
                        select new { p, decade }).ToLookup(i => i.decade);

            if (list.Count == 0)
                return;

            // Fills in every decade from the earliest to the latest key, giving count 0 where
            // nobody was born, so the row count reflects the span of years rather than the number
            // of births.
            birthsByDecade = DateHelpers.GetDecades(descriptor, list.First().Key, list.Last().Key).Select(d => new NameCount()
            {
                Name = DateFormatter.FormatDateParts(0, 0, d.Item2, d.Item1, false, false, descriptor, true, 1) ?? String.Empty,
                Count = list[d].Count()
            });

            // Century counts are computed only here, matching the 25-row limit applied by the
            // BirthsByDecade property.
            if (birthsByDecade.Count() > 25)
                RefreshBirthsByCentury();
        }

        static void RefreshBirthsByMonth()
        {
            CalendarDescriptor descriptor = DateFormatter.CurrentCalendarDescriptor;
            var months = DateFormatter.GetMonthNames(descriptor);
            // Dates that do not resolve to a single month are dropped. The remaining dates are
            // keyed by the month label used for charts.
            var list = (from p in Data.Instance.People
                        let date = p.BirthDate?.DisplayDate
                        where date != null
                        where !DateHelpers.HasNoSingleMonth(descriptor, date)
                        let month = DateFormatter.GetChartMonthRelativeMonthFormat(descriptor, date.FirstDate)
                        where month != null
                        select new { p, month }).ToLookup(i => i.month);
            // Counts are matched by label against the calendar's month names, skipping blank
            // names, so each month appears in calendar order with 0 where empty.
            birthsByMonth = months.Where(m => !String.IsNullOrWhiteSpace(m)).Select(m => new NameCount() { Name = m, Count = list[m].Count() });
        }

        static void RefreshBirthsByStarSign()
        {
            // GetStarSign yields -1 for undetermined signs. That group is never read because only
            // keys 0 to 11 are queried below.
            var list = (from p in Data.Instance.People
                        let date = p.BirthDate?.DisplayDate
                        where date != null
                        let starSign = GetStarSign(date)
                        select new { p, starSign }).ToLookup(i => i.starSign);
            // Array order must match the indices returned by StarSignFromDate: 0 is Aquarius
            // through 11 Capricorn.
            var starsigns = new string[12] { Resources.Aquarius, Resources.Pisces, Resources.Aries, Resources.Taurus,
                    Resources.Gemini, Resources.Cancer, Resources.Leo, Resources.Virgo, Resources.Libra, Resources.Scorpio,
                    Resources.Sagittarius, Resources.Capricorn };
            starSignCount = Enumerable.Range(0, 12).Select(m => new NameCount() { Name = starsigns[m], Count = list[m].Count() });
        }

        static void RefreshEarliestMaleBirth()
        {
            // Filters for visible men whose birth details are visible and whose date is exact or a
            // valid range, then takes the smallest first fixed date. The orderby dereferences
            // BirthDate without a null check, so it relies on IsExactOrValidRange rejecting a
            // missing date. Because OrderBy is stable, ties keep the order of People.
            Person person = (from p in Data.Instance.People where p.Biology.Gender == Gender.Male && PrivacyHelper.IsPersonVisible(p) && PrivacyHelper.IsBirthInformationVisible(p, false) && DateHelpers.IsExactOrValidRange(p.BirthDate?.DisplayDate) orderby DateHelpers.GetFirstFixedDate(p.BirthDate.DisplayDate) select p).FirstOrDefault();
            // With no matching person the label is a question mark and the name stays null.
            String label1 = person != null ? String.Format(LocalizationManager.CurrentUICulture, Resources.Statistics_BornOnX, person.BirthDate?.DisplayDate?.TextSummary) : Resources.QuestionMark;
            String label2 = person != null ? person.PrimaryName.NamesSurname : null;
            PersonCount count = new PersonCount();
            count.Label1 = label1;
            count.Label2 = label2;
            earliestMaleBirth = count;
        }


        static void RefreshEarliestFemaleBirth()
        {
            String label1, label2;
            PersonCount count;
            // Same query as for men, filtered on Female instead.
            Person person = (from p in Data.Instance.People where p.Biology.Gender == Gender.Female && PrivacyHelper.IsPersonVisible(p) && PrivacyHelper.IsBirthInformationVisible(p, false) && DateHelpers.IsExactOrValidRange(p.BirthDate?.DisplayDate) orderby DateHelpers.GetFirstFixedDate(p.BirthDate.DisplayDate) select p).FirstOrDefault();
            label1 = person != null ? String.Format(LocalizationManager.CurrentUICulture, Resources.Statistics_BornOnX, person.BirthDate?.DisplayDate?.TextSummary) : Resources.QuestionMark;
            label2 = person != null ? person.PrimaryName.NamesSurname : null;
            count = new PersonCount();
            count.Label1 = label1;
            count.Label2 = label2;
            earliestFemaleBirth = count;
        }


        static void RefreshMostRecentMaleBirth()
        {
            String label1, label2;
            PersonCount count;
            // Descending order ranks by the start of each date range, not its end, so a range is
            // judged by its earliest possible day.
            Person person = (from p in Data.Instance.People where p.Biology.Gender == Gender.Male && PrivacyHelper.IsPersonVisible(p) && PrivacyHelper.IsBirthInformationVisible(p, false) && DateHelpers.IsExactOrValidRange(p.BirthDate?.DisplayDate) orderby DateHelpers.GetFirstFixedDate(p.BirthDate.DisplayDate) descending select p).FirstOrDefault();
            label1 = person != null ? String.Format(LocalizationManager.CurrentUICulture, Resources.Statistics_BornOnX, person.BirthDate?.DisplayDate?.TextSummary) : Resources.QuestionMark;
            label2 = person != null ? person.PrimaryName.NamesSurname : null;
            count = new PersonCount();
            count.Label1 = label1;
            count.Label2 = label2;
            mostRecentMaleBirth = count;
        }

        static void RefreshMostRecentFemaleBirth()
        {
            String label1, label2;
            PersonCount count;
            // Same descending query as for men, filtered on Female.
            Person person = (from p in Data.Instance.People where p.Biology.Gender == Gender.Female && PrivacyHelper.IsPersonVisible(p) && PrivacyHelper.IsBirthInformationVisible(p, false) && DateHelpers.IsExactOrValidRange(p.BirthDate?.DisplayDate) orderby DateHelpers.GetFirstFixedDate(p.BirthDate.DisplayDate) descending select p).FirstOrDefault();
            label1 = person != null ? String.Format(LocalizationManager.CurrentUICulture, Resources.Statistics_BornOnX, person.BirthDate?.DisplayDate?.TextSummary) : Resources.QuestionMark;
            label2 = person != null ? person.PrimaryName.NamesSurname : null;
            count = new PersonCount();
            count.Label1 = label1;
            count.Label2 = label2;
            mostRecentFemaleBirth = count;
        }
        
        /// <summary>
        /// Returns a sign only when every day of the date's range falls in one sign. A range whose
        /// ends are more than 31 apart, or an unknown bound, gives -1.
        /// </summary>
        static int GetStarSign(object date)
        {
            double? first = DateHelpers.GetMinFixedDate(date);
            double? last = DateHelpers.GetMaxFixedDate(date);
            if (!last.HasValue || !first.HasValue)
                return -1;
            if (last > first + 31)
                return -1;

            // Both ends are converted to Gregorian dates so the fixed sign boundaries apply in any
            // display calendar. For example, a range from 1 to 31 March gives Pisces (1) and Aries
            // (2), so it returns -1, while an exact 25 March gives 2.
            int firstSign = StarSignFromDate(DateHelpers.GetDate(CalendarDescriptor.GregorianCalendar, first.Value));
            int lastSign = StarSignFromDate(DateHelpers.GetDate(CalendarDescriptor.GregorianCalendar, last.Value));
            if (firstSign != lastSign)
                return -1;
            return firstSign;
        }


        /// <summary>
        /// Maps a Gregorian month and day to a sign index using fixed boundary days. For example,
        /// 19 February gives 1 and 31 December gives 11.
        /// </summary>
        static int StarSignFromDate(Date? date)
        {
            if (date != null)
            {
                double month = date.Month, day = date.Day;
                if (month == 1.0d && day >= 20.0d || month == 2.0d && day <= 18.0d)
                    return 0;
                if (month == 2.0d && day >= 19.0d || month == 3.0d && day <= 20.0d)
                    return 1;
                if (month == 3.0d && day >= 21.0d || month == 4.0d && day <= 19.0d)
                    return 2;
                if (month == 4.0d && day >= 20.0d || month == 5.0d && day <= 20.0d)
                    return 3;
                if (month == 5.0d && day >= 21.0d || month == 6.0d && day <= 21.0d)
                    return 4;
                if (month == 6.0d && day >= 22.0d || month == 7.0d && day <= 22.0d)
                    return 5;
                if (month == 7.0d && day >= 23.0d || month == 8.0d && day <= 22.0d)
                    return 6;
                if (month == 8.0d && day >= 23.0d || month == 9.0d && day <= 22.0d)
                    return 7;
                if (month == 9.0d && day >= 23.0d || month == 10.0d && day <= 22.0d)
                    return 8;
                if (month == 10.0d && day >= 23.0d || month == 11.0d && day <= 21.0d)
                    return 9;
                if (month == 11.0d && day >= 22.0d || month == 12.0d && day <= 21.0d)
                    return 10;
                // Capricorn spans the year end, so it needs both a December and a January clause.
                if (month == 12.0d && day >= 22.0d || month == 1.0d && day <= 19.0d)
                    return 11;
                // Reached only for month or day values outside every range above.
                return -1;
            }
            return -1;
        }
    }
}
