using Telvozo.MyFamilyTree;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Telvozo.Maps;
using Telvozo.Mocks;
using Telvozo.States;
using Telvozo.Shared;
using Telvozo.Listeners;
using MyFamilyTree;

namespace Telvozo.Stubs
{
    internal partial class MarriageStatistics : PropertyChangedBase
    {
        /// <summary>
        /// Builds lookups over the people in the tree. The loop repeats the pipeline until
        /// AlwaysTrue returns true, taking a fresh QueryDistributedBase result for
        /// m_RegistryDic before each further pass.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void CalculateMarriagesByMonth()
        {
            var dispatcher = new ParserOrderDispatcher();
            if (AlwaysTrue())
            {
                dispatcher.m_RegistryDic = QueryDistributedBase();
            }
            while (true)
            {
                // The name list is built from the registry as it stands at the start of this pass,
                // so it must come after any reassignment of m_RegistryDic.
                var m_NameCache = CollectDistributedBase(dispatcher.m_RegistryDic);
                // The lookup is keyed by PostProc over the flattened results. Duplicate keys are
                // grouped rather than rejected, so repeated names add to one group.
                dispatcher.eventDic = ((FamilyTreeData) InitDistributedBase()).People
                            .SelectMany(MarriageStatistics.PolicySchemaDeSerializer.instanceValue.SetProc, MarriageStatistics.PolicySchemaDeSerializer.instanceValue.InitProc)
                            .Select(MarriageStatistics.PolicySchemaDeSerializer.instanceValue.AwakeProc)
                            .Where(dispatcher.ViewProc)
                            .Select(dispatcher.AssetProc)
                            .Where(MarriageStatistics.PolicySchemaDeSerializer.instanceValue.RunProc)
                            .Select(MarriageStatistics.PolicySchemaDeSerializer.instanceValue.ReflectProc)
                            .ToLookup(MarriageStatistics.PolicySchemaDeSerializer.instanceValue.PostProc);
                // This query is deferred. marriagesByMonth holds the query, not the filtered names, so
                // it is evaluated whenever it is enumerated.
                marriagesByMonth = ((IEnumerable<string>) m_NameCache)
                            .Where(MarriageStatistics.PolicySchemaDeSerializer.instanceValue.PopProc)
                            .Select(dispatcher.SelectProc);
                
                if (AlwaysTrue())
                {
                    break;
                }
                
                dispatcher.m_RegistryDic = QueryDistributedBase();
            }
        }
        /// <summary>
        /// Fills marriageCountMale with name counts for the values 1 through the highest value in
        /// errorProxy, and stores the average of the collected values alongside the list.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void CalculateMarriageCountMale()
        {
            var m_SchemaCache = new ClassPredicateLicense();
            List<int> m_GeneratorCache = null;
            IEnumerable<NameCount> m_ResultCache = null;
            AlwaysFalse();
            
            var loaded = AlwaysTrue();
            if (loaded)
            {
                // ToList fixes the values once, so the lookup and the average below read the same
                // set.
                m_GeneratorCache = ((FamilyTreeData) InitDistributedBase()).People
                            .Where(MarriageStatistics.PolicySchemaDeSerializer.instanceValue.CalcProc)
                            .Select(MarriageStatistics.PolicySchemaDeSerializer.instanceValue.ResolveProc)
                            .Select(MarriageStatistics.PolicySchemaDeSerializer.instanceValue.ConnectProc)
                            .ToList();
                m_SchemaCache._CreatorDic = m_GeneratorCache.ToLookup(MarriageStatistics.PolicySchemaDeSerializer.instanceValue.RestartProc);
            }
            // The range is built only on this branch, so m_ResultCache stays null on every other
            // path before it reaches AddItems.
            if (!loaded || AlwaysTrue())
            {
                if (loaded)
                {
                    // Max throws on an empty sequence. errorProxy must therefore hold at least one
                    // value when loaded is true.
                    m_SchemaCache._ClientDic = ((IEnumerable<int>) errorProxy).Max();
                }
                // Enumerable.Range(1, n) yields 1..n. For n = 3 that is 1, 2, 3, and n = 0 yields
                // nothing. It throws if n is negative.
                m_ResultCache = Enumerable.Range(1, m_SchemaCache._ClientDic).Select(m_SchemaCache.StopProc);
            }
            
            marriageCountMale = new NameCountSeries()
            {
                Average = m_GeneratorCache.Any() ? m_GeneratorCache.Average() : 0d
            };
            CollectionHelpers.AddItems((ICollection<NameCount>) marriageCountMale, m_ResultCache);
            AlwaysFalse();
        }
        /// <summary>
        /// Same shape as CalculateMarriageCountMale, but it writes to marriageCountFemale and takes its range bound from
        /// errorProxy.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void CalculateMarriageCountFemale()
        {
            var m_PoolCache = new PoolDic();
            List<int> m_GeneratorCache = null;
            
            AlwaysTrue();
            if (!AlwaysFalse())
            {
                m_GeneratorCache = ((FamilyTreeData) InitDistributedBase()).People
                    .Where(MarriageStatistics.PolicySchemaDeSerializer.instanceValue.AddProc)
                    .Select(MarriageStatistics.PolicySchemaDeSerializer.instanceValue.PrintProc)
                    .Select(MarriageStatistics.PolicySchemaDeSerializer.instanceValue.NewProc)
                    .ToList();
            }
            
            m_PoolCache.dicDic = m_GeneratorCache.ToLookup(MarriageStatistics.PolicySchemaDeSerializer.instanceValue.MoveProc);
            m_PoolCache.m_ValueDic = ((IEnumerable<int>) errorProxy).Max();
            // Each value from 1 through the maximum is mapped by LoginProc, so values above the
            // maximum never appear in the chart.
            var m_ClassDic = Enumerable.Range(1, m_PoolCache.m_ValueDic).Select(m_PoolCache.LoginProc);
            marriageCountFemale = new NameCountSeries()
            {
                Average = m_GeneratorCache.Any() ? m_GeneratorCache.Average() : 0d
            };
            CollectionHelpers.AddItems((ICollection<NameCount>) marriageCountFemale, m_ClassDic);
        }
        /// <summary>
        /// Groups the values in buckets of 10 from 0 up to the highest value in m_ServiceProxy, and
        /// records their average in ageAtFirstMarriageMale.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void CalculateAgeAtFirstMarriageMale()
        {
            IEnumerable<NameCount> m_ResultCache = null;
            
            if (AlwaysTrue())
            {
                var m_ListenerCache = new ListenerDic();
                var m_StringCache = ((FamilyTreeData) InitDistributedBase()).People
                            .Where(MarriageStatistics.PolicySchemaDeSerializer.instanceValue.PrepareProc)
                            .Select(MarriageStatistics.PolicySchemaDeSerializer.instanceValue.DefineProc)
                            .Where(MarriageStatistics.PolicySchemaDeSerializer.instanceValue.RegisterProc)
                            .Select(MarriageStatistics.PolicySchemaDeSerializer.instanceValue.PublishProc)
                            .ToList();
                m_ListenerCache.m_InterceptorDic = m_StringCache.ToLookup(MarriageStatistics.PolicySchemaDeSerializer.instanceValue.ExcludeProc);
                // Max on an empty m_ServiceProxy throws, so that sequence must not be empty.
                m_ListenerCache.m_CustomerDic = ((IEnumerable<int>) m_ServiceProxy).Max();
                m_ResultCache = Telvozo.Maps.StepSequence.Range(0, m_ListenerCache.m_CustomerDic, 10).Select(m_ListenerCache.VisitProc);
                ageAtFirstMarriageMale = new NameCountSeries()
                {
                    Average = m_StringCache.Any() ? m_StringCache.Average() : (double?)0
                };
            }
            
            CollectionHelpers.AddItems((ICollection<NameCount>) ageAtFirstMarriageMale, m_ResultCache);
        }
        /// <summary>
        /// Like CalculateAgeAtFirstMarriageMale, it buckets by 10 up to the highest value in m_ServiceProxy. Here
        /// the lookup is rebuilt on each pass where m_InstallCache is set, and the last pass's
        /// buckets are kept.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void CalculateAgeAtFirstMarriageFemale()
        {
            InitializerAnnotationWatcher m_AnnotationCache = null;
            List<int?> m_DictionaryCache = null;
            IEnumerable<NameCount> m_CoopertaorCache;
            var m_InstallCache = !AlwaysFalse();
            if (m_InstallCache)
            {
                AlwaysFalse();
            }
            
            while (true)
            {
                if (m_InstallCache)
                {
                    m_AnnotationCache = new InitializerAnnotationWatcher();
                    m_DictionaryCache = ((FamilyTreeData) InitDistributedBase()).People
                                .Where(MarriageStatistics.PolicySchemaDeSerializer.instanceValue.SearchProc)
                                .Select(MarriageStatistics.PolicySchemaDeSerializer.instanceValue.SortProc)
                                .Where(MarriageStatistics.PolicySchemaDeSerializer.instanceValue.ManageProc)
                                .Select(MarriageStatistics.PolicySchemaDeSerializer.instanceValue.GetProc)
                                .ToList();
                    m_AnnotationCache._ComparatorDic = m_DictionaryCache.ToLookup(MarriageStatistics.PolicySchemaDeSerializer.instanceValue.CustomizeProc);
                    m_AnnotationCache._SetterDic = ((IEnumerable<int>) m_ServiceProxy).Max();
                }
                
                // m_AnnotationCache must already be assigned here, which holds only if
                // m_InstallCache was true on some pass.
                m_CoopertaorCache = Telvozo.Maps.StepSequence.Range(0, m_AnnotationCache._SetterDic, 10).Select(m_AnnotationCache.ChangeProc);
                
                if (!AlwaysFalse())
                {
                    break;
                }
                m_InstallCache = true;
            }
            
            ageAtFirstMarriageFemale = new NameCountSeries()
            {
                Average = m_DictionaryCache.Any() ? m_DictionaryCache.Average() : new double?(0d)
            };
            // The list is filled only when this check succeeds. Otherwise ageAtFirstMarriageFemale keeps
            // its new average but its list stays unfilled.
            if (AlwaysTrue())
            {
                CollectionHelpers.AddItems((ICollection<NameCount>) ageAtFirstMarriageFemale, m_CoopertaorCache);
            }
        }
    }
}
