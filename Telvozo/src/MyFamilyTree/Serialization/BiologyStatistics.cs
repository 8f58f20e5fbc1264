/*
 * Counts how the people in the family tree data are spread over six biological traits and exposes
 * each count as a sequence of name and count pairs. UpdateStatistics rebuilds all six sequences
 * into static fields, and the properties of the lazily created singleton read those fields back,
 * so every instance sees the same data. Run UpdateStatistics before RaiseDistributionsChanged,
 * because the notifications only prompt listeners to re-read what was last stored. Before the
 * first update every property returns null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Telvozo.MyFamilyTree;
using Telvozo.Listeners;

namespace MyFamilyTree.Serialization
{
    class BiologyStatistics : PropertyChangedBase
    {
        #region Properties

        /// <summary>
        /// This property and the five below each return a static field, so the values are shared by
        /// all instances and change only when UpdateStatistics runs.
        /// </summary>
        public IEnumerable<NameCount> GenderDistribution
        {
            get { return m_GenderDistribution; }
        }
        static private IEnumerable<NameCount> m_GenderDistribution;

        public IEnumerable<NameCount> EyeColorDistribution
        {
            get { return m_EyeColorDistribution; }
        }
        static private IEnumerable<NameCount> m_EyeColorDistribution;

        public IEnumerable<NameCount> HairColorDistribution
        {
            get { return m_HairColorDistribution; }
        }
        static private IEnumerable<NameCount> m_HairColorDistribution;

        public IEnumerable<NameCount> BloodGroupDistribution
        {
            get { return m_BloodGroupDistribution; }
        }
        static private IEnumerable<NameCount> m_BloodGroupDistribution;

        public IEnumerable<NameCount> HaplogroupYDistribution
        {
            get { return m_HaplogroupYDistribution; }
        }
        static private IEnumerable<NameCount> m_HaplogroupYDistribution;

        public IEnumerable<NameCount> HaplogroupMDistribution
        {
            get { return m_HaplogroupMDistribution; }
        }
        static private IEnumerable<NameCount> m_HaplogroupMDistribution;

        #endregion

        public static BiologyStatistics Instance
        {
            // Creates the instance on first read and hands back that same object on later reads.
            get { return m_Instance ?? (m_Instance = new BiologyStatistics()); }
        }
        private static BiologyStatistics m_Instance;

        internal void RaiseDistributionsChanged()
        {
            // This raises six change notifications and nothing else. It does not recompute
            // anything, so the display re-reads whatever UpdateStatistics last stored.
            OnPropertyChanged((string)MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(176404));
            OnPropertyChanged((string)MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(176444));
            OnPropertyChanged((string)MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(176490));
            OnPropertyChanged((string)MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(176540));
            OnPropertyChanged((string)MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(176590));
            OnPropertyChanged((string)MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(176634));
        }

        internal static void UpdateStatistics()
        {
            // Runs the six updates concurrently and returns only after all of them finish. Each
            // update writes a different field, so none overwrites another's result. An exception
            // thrown in any of them comes out of this call wrapped in an AggregateException.
            Parallel.Invoke(
                UpdateGenderDistribution,
                UpdateEyeColorDistribution,
                UpdateHairColorDistribution,
                UpdateBloodGroupDistribution,
                UpdateHaplogroupYDistribution,
                UpdateHaplogroupMDistribution
            );
        }

        static private void UpdateGenderDistribution()
        {
            // The lookup is built here, but the query stored below is deferred, so its names and
            // counts are produced each time the property is enumerated. A lookup gives an empty
            // sequence for a key it lacks, so every enum value gets a row, and a gender no one has
            // shows a Count of 0.
            var people = (from p in FamilyTreeData.Instance.People select p).ToLookup(p => p.Biology.Gender);
            m_GenderDistribution = from gender in (Gender[])Enum.GetValues(typeof(Gender))
                                   orderby gender
                                   select new NameCount { Name = (string)MyFamilyTree.Workers.EnumLocalizationExtensions.LocalizedValue(gender), Count = people[gender].Count() };
        }

        static private void UpdateEyeColorDistribution()
        {
            // Only the left eye color is counted, so a person whose eyes differ is counted under
            // the left color alone.
            var people = (from p in FamilyTreeData.Instance.People select p).ToLookup(p => p.Biology.LeftEyeColor);
            m_EyeColorDistribution = from color in (EyeColor[])Enum.GetValues(typeof(EyeColor))
                                     orderby color
                                     select new NameCount { Name = (string)MyFamilyTree.Workers.EnumLocalizationExtensions.LocalizedValue(color), Count = people[color].Count() };
        }

        static private void UpdateHairColorDistribution()
        {
            var people = (from p in FamilyTreeData.Instance.People select p).ToLookup(p => p.Biology.HairColor);
            m_HairColorDistribution = from color in (HairColor[])Enum.GetValues(typeof(HairColor))
                                      orderby color
                                      select new NameCount { Name = (string)MyFamilyTree.Workers.EnumLocalizationExtensions.LocalizedValue(color), Count = people[color].Count() };
        }

        static private void UpdateBloodGroupDistribution()
        {
            var people = (from p in FamilyTreeData.Instance.People select p).ToLookup(p => p.Biology.BloodGroup);
            m_BloodGroupDistribution = from @group in (BloodGroup[])Enum.GetValues(typeof(BloodGroup))
                                       orderby @group
                                       select new NameCount { Name = (string)MyFamilyTree.Workers.EnumLocalizationExtensions.LocalizedValue(@group), Count = people[@group].Count() };
        }

        static private void UpdateHaplogroupYDistribution()
        {
            // This query is fully deferred: it reads the people list when the property is
            // enumerated, not when this method runs. Each YDNA entry counts once, so a person with
            // two entries adds two. Null or blank haplogroups are grouped under the localized
            // Unknown label. Only haplogroups that occur appear, in order of first occurrence
            // rather than sorted. For example, entries I1, blank, I1 give I1 with 2 and Unknown
            // with 1.
            m_HaplogroupYDistribution = from p in FamilyTreeData.Instance.People
                                        from y in p.Biology.YDNA
                                        group y by (!String.IsNullOrWhiteSpace(y.Haplogroup) ? y.Haplogroup : Telvozo.MyFamilyTreeLocalization.Properties.Resources.Unknown) into g
                                        select new NameCount { Name = g.Key, Count = g.Count() };
        }

        static private void UpdateHaplogroupMDistribution()
        {
            // Uses the same grouping as the Y query but over MtDNA entries, and it also reads the
            // people list only when enumerated.
            m_HaplogroupMDistribution = from p in FamilyTreeData.Instance.People
                                        from mt in p.Biology.MtDNA
                                        group mt by (!String.IsNullOrWhiteSpace(mt.Haplogroup) ? mt.Haplogroup : Telvozo.MyFamilyTreeLocalization.Properties.Resources.Unknown) into g
                                        select new NameCount { Name = g.Key, Count = g.Count() };
        }

        public BiologyStatistics()
        {
            Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
        }
    }

}
