/*
 * Builds name-and-count sequences for charts from the people in Data.Instance.People: the most
 * common surnames, the gender split, living versus deceased, and age groups. Each property queries
 * the shared people list again every time it is read, so the numbers follow the current data.
 */
using System.Collections.Generic;
using System.Linq;
using Telvozo.MyFamilyTreeLocalization.Properties;
namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// Contains properties about the current LINQ filter query.
    /// </summary>
    class FilterStatistics
    {
        internal IEnumerable<NameCount> TopSurnames
        {
            get
            {
                // Surnames are trimmed before grouping, so "Smith " and "Smith" count together,
                // and blank surnames are skipped. Groups with only one person are dropped, and the
                // final descending order keeps the 15 largest. For example, 20 Smiths, 3 Joneses
                // and 1 Brown give Smith 20 and Jones 3.
                return
                    (from p in Data.Instance.People
                    where !string.IsNullOrWhiteSpace(p.PrimaryName.Surname) // ignore unset surnames
                    group p by p.PrimaryName.Surname.Trim()
                    into g
                    orderby g.Count()
                    where g.Count() > 1
                    orderby g.Count() descending
                    select new NameCount { Name = g.Key, Count = g.Count() }).Take(15);
            }
        }


        internal IEnumerable<NameCount> GenderDistribution
        {
            get
            {
                var genders =
                    (from p in Data.Instance.People
                    select p).ToLookup(p => p.Biology.Gender);
                // A lookup returns an empty group for a missing key, so a gender nobody has still
                // appears with count 0. NotYetKnown and Unknown are left out, and rows sort by
                // their localized name, so the order depends on the UI language.
                return from m in (Gender[])Gender.GetValues(typeof(Gender))
                       where m != Gender.NotYetKnown && m != Gender.Unknown
                       orderby m.LocalizedValue()
                       select new NameCount
                       {
                           Name = m.LocalizedValue(),
                           Count = genders[m].Count()
                       };
            }
        }

        internal IEnumerable<NameCount> LifeStatuses
        {
            get
            {
                var groups =
                    (from p in Data.Instance.People
                    select p).ToLookup(p => p.IsLiving);
                // Both rows are always returned, even when a count is 0.
                return new List<NameCount>() 
                {
                    new NameCount { Name = Resources.Living, Count = groups[true].Count() },
                    new NameCount { Name = Resources.Deceased, Count = groups[false].Count() },
                };
            }
        }

        internal IEnumerable<NameCount> AgeGroupDistribution
        {
            get
            {
                var ages =
                    (from p in Data.Instance.People
                    select p).ToLookup(p => p.AgeGroup);
                // Every age group except Error gets a row, with count 0 when empty, in the enum's
                // value order.
                return from m in (AgeGroup[])AgeGroup.GetValues(typeof(AgeGroup))
                       where m != AgeGroup.Error // the default value
                       select new NameCount
                       {
                           Name = m.LocalizedValue(),
                           Count = ages[m].Count()
                       };
            }
        }
    }
}
