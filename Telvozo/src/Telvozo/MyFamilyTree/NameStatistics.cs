/*
 * Ranks the ten most common female first names, male first names and surnames among people who
 * pass the visibility check. RefreshData rebuilds the three static rankings in parallel, then
 * UpdateStatistics raises change notifications so bound views reread them. Because the rankings
 * are static, every instance sees the same lists.
 */
using Telvozo.MyFamilyTreeLocalization.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Telvozo.MyFamilyTree
{
    internal class NameStatistics : PropertyChangedBase
    {
        #region Name counts

        /// <summary>
        /// These hold deferred LINQ queries, not lists: the filtering, grouping and counting run
        /// each time a consumer enumerates them, against Data.Instance.People as it is then. They
        /// are null until RefreshData runs.
        /// </summary>
        private static IEnumerable<NameCount> femaleNamesCount;
        private static IEnumerable<NameCount> maleNamesCount;
        private static IEnumerable<NameCount> surnamesCount;

        public IEnumerable<NameCount> FemaleNamesCount { get { return femaleNamesCount; } }
        public IEnumerable<NameCount> MaleNamesCount { get { return maleNamesCount; } }
        public IEnumerable<NameCount> SurnamesCount { get { return surnamesCount; } }

        #endregion

        #region Singleton

        private static NameStatistics instance = null;

        public static NameStatistics Instance
        {
            get { return instance ?? (instance = new NameStatistics()); }
        }

        #endregion

        #region Constructor

        public NameStatistics()
        {
        }

        #endregion

        #region Compute statistics

        /// <summary>
        /// Only raises notifications and recomputes nothing, so RefreshData must run first.
        /// </summary>
        internal void UpdateStatistics()
        {
            // Update counts
            OnPropertyChanged(nameof(FemaleNamesCount));
            OnPropertyChanged(nameof(MaleNamesCount));
            OnPropertyChanged(nameof(SurnamesCount));
        }

        /// <summary>
        /// Parallel.Invoke returns only after all three assignments finish; each task writes a
        /// different field.
        /// </summary>
        internal static void RefreshData()
        {
            // Create parallel computation tasks
            var tasks = new Action[] { () => RefreshFemaleNamesCount(),
                () => RefreshMaleNamesCount(),
                () => RefreshSurnamesCount() };

            // Run tasks in parallel
            Parallel.Invoke(tasks);
        }

        /// <summary>
        /// Groups by exact first name, so differently spaced spellings count apart; equal counts
        /// keep the order in which names first appear. Example: Mary five times and Anna three
        /// gives Mary 5, then Anna 3.
        /// </summary>
        private static void RefreshFemaleNamesCount()
        {
            // Create "most common female names" list
            femaleNamesCount = Data.Instance.People
                .Where(p => PrivacyHelper.IsPersonVisible(p))
                .Where(p => p.Biology.Gender == Gender.Female && !string.IsNullOrWhiteSpace(p.PrimaryName.FirstName) && p.PrimaryName.FirstName != Resources.Unknown)
                .GroupBy(p => p.PrimaryName.FirstName).OrderByDescending(g => g.Count())
                .Select(g => new NameCount() { Name = g.Key, Count = g.Count() }).Take(10);
        }

        private static void RefreshMaleNamesCount()
        {
            // Create "most common male names" list
            maleNamesCount = Data.Instance.People
                .Where(p => PrivacyHelper.IsPersonVisible(p))
                .Where(p => p.Biology.Gender == Gender.Male && !string.IsNullOrWhiteSpace(p.PrimaryName.FirstName) && p.PrimaryName.FirstName != Resources.Unknown)
                .GroupBy(p => p.PrimaryName.FirstName).OrderByDescending(g => g.Count())
                .Select(g => new NameCount() { Name = g.Key, Count = g.Count() }).Take(10);
        }

        /// <summary>
        /// Unlike first names, surnames are trimmed before grouping, so 'Smith' and 'Smith ' count
        /// together, and names equal to Resources.Unknown are not excluded.
        /// </summary>
        private static void RefreshSurnamesCount()
        {
            // Create "most common surnames" list
            surnamesCount = Data.Instance.People
                .Where(p => PrivacyHelper.IsPersonVisible(p))
                .Where(p => !string.IsNullOrWhiteSpace(p.PrimaryName.Surname)).GroupBy(p => p.PrimaryName.Surname.Trim()).OrderByDescending(g => g.Count())
                .Select(g => new NameCount() { Name = g.Key, Count = g.Count() }).Take(10);
        }

        #endregion
    }
}
