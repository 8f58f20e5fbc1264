/*
 * Ranks the ten most frequent female first names, male first names and surnames among people whose
 * names pass the privacy filter. RecomputeStatistics stores the queries in shared static fields,
 * then NotifyAllChanged tells bindings to read them again; before the first recompute the
 * properties return null.
 */
namespace FamilyTreeStatistics4
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Timers;
    using Telvozo.MyFamilyTree;
    using Telvozo.MyFamilyTreeLocalization.Properties;
    using FamilyTree.Persistence;
    using PersonVisibility;

    class NameStatistics : PropertyChangedBase
    {
        static IEnumerable<NameCount> female;
        static IEnumerable<NameCount> male;
        static IEnumerable<NameCount> surname;

        public IEnumerable<Telvozo.MyFamilyTree.NameCount> FemaleNamesCount => female;
        public IEnumerable<Telvozo.MyFamilyTree.NameCount> MaleNamesCount => male;
        public IEnumerable<Telvozo.MyFamilyTree.NameCount> SurnamesCount => surname;

        /// <summary>
        /// The results sit in static fields, so every instance sees the same lists.
        /// </summary>
        static object instance = null;
        public static NameStatistics Instance => (instance is null) ? (NameStatistics)(instance = new NameStatistics()) : (NameStatistics)instance;

        internal void NotifyAllChanged()
        {
            OnPropertyChanged(nameof(FemaleNamesCount));

            OnPropertyChanged(nameof(MaleNamesCount));

            OnPropertyChanged(nameof(SurnamesCount));
        }

        internal static void RecomputeStatistics()
        {
            // LINQ is deferred, so these tasks only build the queries; people are filtered and
            // counted each time a property is enumerated.
            Parallel.Invoke(() =>
            {
                // For example Anna three times and Eva twice give Anna 3, then Eva 2; ties keep
                // source order.
                female = FamilyTreeContext.Instance.People.Where(p => PrivacyFilter.IsNameVisible(p)).Where(p => p.Biology.Sex == Sex.Female && !string.IsNullOrWhiteSpace(p.PrimaryName.FirstName) && p.PrimaryName.FirstName != Resources.Unknown).GroupBy(p => p.PrimaryName.FirstName).OrderByDescending(g => g.Count()).Select(g => new NameCount() { Name = g.Key, Count = g.Count() }).Take(10);
            },
            () =>
            {
                male = ((FamilyTreeContext)FamilyTreeContext.Instance).People.Where(p => PrivacyFilter.IsNameVisible(p)).Where(p => p.Biology.Sex == Sex.Male && !string.IsNullOrWhiteSpace(p.PrimaryName.FirstName) && p.PrimaryName.FirstName != Resources.Unknown).GroupBy(p => p.PrimaryName.FirstName).OrderByDescending(g => g.Count()).Select(g => new NameCount() { Name = g.Key, Count = g.Count() }).Take(10);
            },
            () =>
            {
                // Surnames are trimmed before grouping, so "Smith " joins "Smith"; no sex or
                // unknown-name filter applies here.
                surname = ((FamilyTreeContext)FamilyTreeContext.Instance).People.Where(p => PrivacyFilter.IsNameVisible(p)).Where(p => !string.IsNullOrWhiteSpace(p.PrimaryName.Surname))
                .GroupBy(p => p.PrimaryName.Surname.Trim()).OrderByDescending(g => g.Count()).Select(g => new NameCount() { Name = g.Key, Count = g.Count() }).Take(10);
            }
            );
        }
    }
}
