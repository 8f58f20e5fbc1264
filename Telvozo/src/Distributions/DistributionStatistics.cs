/*
 * Counts the people in the family tree by sex, eye colour, hair colour, blood group, and Y-DNA and
 * mtDNA haplogroup, and shares the results through one lazily created instance for data binding.
 * ComputeDistributions runs six independent tasks in parallel, and each task writes only its own
 * static field. The instance properties read those fields, and NotifyDistributionsChanged makes
 * bound listeners read them again. The enum-based categories list every enum value in value order,
 * zero counts included, while the haplogroup categories list only groups that occur.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Telvozo.MyFamilyTree;
using Enums;
using FamilyTree.Persistence;
using Localization3;
using MyFamilyTreeResources = Telvozo.MyFamilyTreeLocalization.Properties.Resources;

namespace Distributions
{
    class DistributionStatistics : PropertyChangedBase
    {
        /// <summary>
        /// Yields each distinct eye colour from facts carrying any of the three tags, with Custom
        /// as the fallback when a detail can't be parsed. A person with no such fact yields
        /// NotYetKnown. Two facts both reading Blue yield Blue once.
        /// </summary>
        internal static IEnumerable<EyeColor> EyeColorsOf(Person p)
        {
            // ToList runs the query once, so Any and Distinct don't each re-run it.
            var list = (from f in p.Facts where f.Tag == StringTable.cwao(37410) || f.Tag == StringTable.cwao(43824) || f.Tag == StringTable.cwao(43784) select EnumLocalization.ParseEnumOrDefault(f.Details, EyeColor.Custom)).ToList();
            if (list.Any())
            {
                foreach (var e in list.Distinct())
                    yield return e;
            }
            else
            {
                yield return EyeColor.NotYetKnown;
            }
        }

        /// <summary>
        /// Null until ComputeDistributions has run once.
        /// </summary>
        private static IEnumerable<NameCount> sexDistribution, eyeColorDistribution, hairColorDistribution, bloodGroupDistribution, haplogroupYDistribution, haplogroupMDistribution;

        public IEnumerable<NameCount> SexDistribution { get { return sexDistribution; } }
        public IEnumerable<NameCount> EyeColorDistribution { get { return eyeColorDistribution; } }
        public IEnumerable<NameCount> HairColorDistribution { get { return hairColorDistribution; } }
        public IEnumerable<NameCount> BloodGroupDistribution { get { return bloodGroupDistribution; } }
        public IEnumerable<NameCount> HaplogroupYDistribution { get { return haplogroupYDistribution; } }
        public IEnumerable<NameCount> HaplogroupMDistribution { get { return haplogroupMDistribution; } }

        private static DistributionStatistics instance;//Singleton

        public static DistributionStatistics Instance
        {
            // The instance is created on first access and reused afterwards.
            get { return instance ?? (instance = new DistributionStatistics()); }
        }

        /// <summary>
        /// Raises one notification for each property name taken from the string table. Call it
        /// after ComputeDistributions so listeners see the new values.
        /// </summary>
        internal void NotifyDistributionsChanged()
        { OnPropertyChanged(StringTable.cwao(287782)); OnPropertyChanged(StringTable.cwao(287816)); OnPropertyChanged(StringTable.cwao(287862)); OnPropertyChanged(StringTable.cwao(287912)); OnPropertyChanged(StringTable.cwao(287962)); OnPropertyChanged(StringTable.cwao(288006)); }

        internal static void ComputeDistributions()
        {
            Parallel.Invoke(() =>
            {
                // Indexing a lookup with a missing key returns an empty sequence. A Sex value with
                // no people therefore gets a count of 0 instead of throwing.
                var list = FamilyTreeContext.Instance.People.Select(p => p).ToLookup(p => (p.Biology as Biology).Sex);
                sexDistribution = from m in (Sex[])Enum.GetValues(typeof(Sex))
                           orderby m
                           select new NameCount { Name = EnumLocalization.LocalizedValue(m), Count = list[m].Count() };
            }, () =>
            {
                // A person with two eye colours is counted under both, so these totals can exceed
                // the number of people.
                var list = FamilyTreeContext.Instance.People.SelectMany(p => EyeColorsOf(p), (p, e) => e).ToLookup(e => e);
                eyeColorDistribution = from m in (EyeColor[])Enum.GetValues(typeof(EyeColor))
                       orderby m
                       select new NameCount { Name = EnumLocalization.LocalizedValue(m), Count = list[m].Count() };
            }, () =>
            {
                // Only the first fact with the hair tag is used. When the fact is missing, an
                // empty string is parsed, with NotYetKnown as the fallback.
                var list = FamilyTreeContext.Instance.People.Select(p => p).ToLookup(p => EnumLocalization.ParseEnumOrDefault(p.Facts.FirstOrDefault(f => f.Tag == StringTable.cwao(37378))?.Details ?? string.Empty, HairColor.NotYetKnown));
                hairColorDistribution = from m in (HairColor[])Enum.GetValues(typeof(HairColor))
                       orderby m
                       select new NameCount { Name = EnumLocalization.LocalizedValue(m), Count = list[m].Count() };
            }, () =>
            {
                // Uses the same first-fact rule and fallback as hair colour.
                var list = FamilyTreeContext.Instance.People.Select(p => p).ToLookup(p => EnumLocalization.ParseEnumOrDefault(p.Facts.FirstOrDefault(f => f.Tag == StringTable.cwao(43862))?.Details ?? string.Empty, BloodGroup.NotYetKnown));
                bloodGroupDistribution = from m in (BloodGroup[])Enum.GetValues(typeof(BloodGroup))
                       orderby m
                       select new NameCount { Name = EnumLocalization.LocalizedValue(m), Count = list[m].Count() };
            }, () =>
            {
                // Counts Y-DNA records, not people, and groups blank haplogroups under the
                // localized Unknown. The query is deferred, so it reads People again each time it
                // is enumerated.
                haplogroupYDistribution =
                from person in FamilyTreeContext.Instance.People
                from adna in person.Biology.YDNA
                group adna by (string.IsNullOrWhiteSpace(adna.Haplogroup) ? MyFamilyTreeResources.Unknown : adna.Haplogroup) into grouped
                select new NameCount { Name = grouped.Key, Count = grouped.Count() };
            }, () =>
            {
                // Counts mtDNA records with the same Unknown grouping and the same deferred
                // reading as the Y-DNA query.
                haplogroupMDistribution =
                from person in FamilyTreeContext.Instance.People
                from mdna in person.Biology.MtDNA
                group mdna by (string.IsNullOrWhiteSpace(mdna.Haplogroup) ? MyFamilyTreeResources.Unknown : mdna.Haplogroup) into grouped
                select new NameCount { Name = grouped.Key, Count = grouped.Count() };
            });
        }
    }
}
