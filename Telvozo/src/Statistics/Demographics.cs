/*
 * Builds small tables of NameCount rows from the people in the shared FamilyTreeContext.Instance
 * for statistics reports: common surnames, sex, living versus deceased, and age groups. Each
 * report reads the people list when it is called. Lookups return an empty group for a missing key,
 * so an absent category gives a count of zero instead of failing. The enum-based reports walk the
 * enum values rather than the data, so a category with no people still appears.
 */
using Telvozo.MyFamilyTree;
using Enums;
using FamilyTree.Persistence;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Statistics
{
    internal class Demographics
    {
        // Name commonality report
        #region Reports
        internal IEnumerable<NameCount> GetTopNames()
        {
            // Surnames with counts greater than 1, by decreasing frequency
            var commonSurnames = FamilyTreeContext.Instance.People
                                 .Where(p => !string.IsNullOrWhiteSpace(p.PrimaryName?.Surname))
                                 .GroupBy(p => p.PrimaryName.Surname.Trim())
                                 .OrderBy(g => g.Count())
                                 .Where(g => g.Count() > 1)
                                 .OrderByDescending(g => g.Count())
                                 .Select(g => new NameCount
                                 {
                                     Name = g.Key,
                                     Count = g.Count()
                                 })
                                 .Take(20)
                                 .ToList();

            // If no surname occurs more than once, the list is empty and max, min and average all
            // fall back to 1. With counts 5, 3 and 3 the values are Max 5, Min 3 and Average about
            // 3.67.
            var maximumCount = commonSurnames.Any() ? commonSurnames.Max(n => n.Count) : 1;
            var minimumCount = commonSurnames.Any() ? commonSurnames.Min(n => n.Count) : 1;
            var averageCount = commonSurnames.Any() ? commonSurnames.Average(n => n.Count) : 1;
            // Every row carries the same list-wide max, min and average beside its own count.
            return commonSurnames.Select(g => new NameCount { Name = g.Name, Count = g.Count, Average = averageCount, Min = minimumCount, Max = maximumCount });
        }


        // Sex distribution report
        internal IEnumerable<NameCount> SexDistribution
        {
            // The lookup is built each time the getter runs, but the returned query is deferred
            // and is evaluated only when enumerated.
            get
            {
                // People by known sex
                var ByGender = FamilyTreeContext.Instance.People.Select(p => p).ToLookup(p => p.Biology.Sex);
                // NotYetKnown and Unknown are left out. Rows are sorted by their localized names,
                // so the order depends on the current culture.
                return from Sex m in System.Enum.GetValues(typeof(Sex))
                       where m != Sex.NotYetKnown
                       where m != Sex.Unknown
                       orderby EnumLocalization.LocalizedValue(m)
                       select new NameCount
                       {
                           Name = EnumLocalization.LocalizedValue(m),
                           Count = ByGender[m].Count()
                       };
            }
        }


        // Living and deceased people
        internal IEnumerable<NameCount> GetLivingDeceasedCounts()
        {
            // Both rows are always returned; a group with no people reports 0.
            var ByPerson = FamilyTreeContext.Instance.People
                           .Select(p => p)
                           .ToLookup(p => p.IsLiving);
            return new List<NameCount>()
            {
                new NameCount { Name = Telvozo.MyFamilyTreeLocalization.Properties.Resources.Living,
                                        Count = ByPerson[true].Count() },
                new NameCount { Name = Telvozo.MyFamilyTreeLocalization.Properties.Resources.Deceased,
                                        Count = ByPerson[false].Count() },
            };
        }


        // Age groups
        internal IEnumerable<NameCount> GetAgeGroupCounts()
        {
            // AgeGroup.Error is skipped. The other groups come out in the order that
            // Enum.GetValues returns them, which is by underlying value.
            var ByAgeGroup = FamilyTreeContext.Instance.People.Select(p => p).ToLookup(p => p.AgeGroup);
            return from AgeGroup m in System.Enum.GetValues(typeof(AgeGroup))
                   where m != AgeGroup.Error
                   select new NameCount
                   {
                       Name = EnumLocalization.LocalizedValue(m),
                       Count = ByAgeGroup[m].Count()
                   };
        }
        #endregion Reports
    }
}
