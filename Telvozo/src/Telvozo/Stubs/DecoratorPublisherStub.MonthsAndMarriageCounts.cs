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
    internal partial class DecoratorPublisherStub : PropertyChangedBase
    {
        /// <summary>
        /// Builds lookups over the people in the tree. The loop repeats the pipeline until
        /// AlwaysTrue returns true, taking a fresh QueryDistributedBase result for
        /// m_RegistryDic before each further pass.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void CollectReader()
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
                dispatcher.eventDic = ((BridgeSystemListener) InitDistributedBase()).People
                            .SelectMany(DecoratorPublisherStub.PolicySchemaDeSerializer.instanceValue.SetProc, DecoratorPublisherStub.PolicySchemaDeSerializer.instanceValue.InitProc)
                            .Select(DecoratorPublisherStub.PolicySchemaDeSerializer.instanceValue.AwakeProc)
                            .Where(dispatcher.ViewProc)
                            .Select(dispatcher.AssetProc)
                            .Where(DecoratorPublisherStub.PolicySchemaDeSerializer.instanceValue.RunProc)
                            .Select(DecoratorPublisherStub.PolicySchemaDeSerializer.instanceValue.ReflectProc)
                            .ToLookup(DecoratorPublisherStub.PolicySchemaDeSerializer.instanceValue.PostProc);
                // This query is deferred. accountProxy holds the query, not the filtered names, so
                // it is evaluated whenever it is enumerated.
                accountProxy = ((IEnumerable<string>) m_NameCache)
                            .Where(DecoratorPublisherStub.PolicySchemaDeSerializer.instanceValue.PopProc)
                            .Select(dispatcher.SelectProc);
                
                if (AlwaysTrue())
                {
                    break;
                }
                
                dispatcher.m_RegistryDic = QueryDistributedBase();
            }
        }
        /// <summary>
        /// Fills m_WriterProxy with name counts for the values 1 through the highest value in
        /// errorProxy, and stores the average of the collected values alongside the list.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ReadReader()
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
                m_GeneratorCache = ((BridgeSystemListener) InitDistributedBase()).People
                            .Where(DecoratorPublisherStub.PolicySchemaDeSerializer.instanceValue.CalcProc)
                            .Select(DecoratorPublisherStub.PolicySchemaDeSerializer.instanceValue.ResolveProc)
                            .Select(DecoratorPublisherStub.PolicySchemaDeSerializer.instanceValue.ConnectProc)
                            .ToList();
                m_SchemaCache._CreatorDic = m_GeneratorCache.ToLookup(DecoratorPublisherStub.PolicySchemaDeSerializer.instanceValue.RestartProc);
            }
            // The range is built only on this branch, so m_ResultCache stays null on every other
            // path before it reaches FillList.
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
            
            m_WriterProxy = new ClassBridge()
            {
                Average = m_GeneratorCache.Any() ? m_GeneratorCache.Average() : 0d
            };
            FieldConnection.FillList((ICollection<NameCount>) m_WriterProxy, m_ResultCache);
            AlwaysFalse();
        }
        /// <summary>
        /// Same shape as ReadReader, but it writes to structProxy and takes its range bound from
        /// errorProxy.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void InstantiateReader()
        {
            var m_PoolCache = new PoolDic();
            List<int> m_GeneratorCache = null;
            
            AlwaysTrue();
            if (!AlwaysFalse())
            {
                m_GeneratorCache = ((BridgeSystemListener) InitDistributedBase()).People
                    .Where(DecoratorPublisherStub.PolicySchemaDeSerializer.instanceValue.AddProc)
                    .Select(DecoratorPublisherStub.PolicySchemaDeSerializer.instanceValue.PrintProc)
                    .Select(DecoratorPublisherStub.PolicySchemaDeSerializer.instanceValue.NewProc)
                    .ToList();
            }
            
            m_PoolCache.dicDic = m_GeneratorCache.ToLookup(DecoratorPublisherStub.PolicySchemaDeSerializer.instanceValue.MoveProc);
            m_PoolCache.m_ValueDic = ((IEnumerable<int>) errorProxy).Max();
            // Each value from 1 through the maximum is mapped by LoginProc, so values above the
            // maximum never appear in the chart.
            var m_ClassDic = Enumerable.Range(1, m_PoolCache.m_ValueDic).Select(m_PoolCache.LoginProc);
            structProxy = new ClassBridge()
            {
                Average = m_GeneratorCache.Any() ? m_GeneratorCache.Average() : 0d
            };
            FieldConnection.FillList((ICollection<NameCount>) structProxy, m_ClassDic);
        }
        /// <summary>
        /// Groups the values in buckets of 10 from 0 up to the highest value in m_ServiceProxy, and
        /// records their average in m_TokenizerProxy.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void InterruptReader()
        {
            IEnumerable<NameCount> m_ResultCache = null;
            
            if (AlwaysTrue())
            {
                var m_ListenerCache = new ListenerDic();
                var m_StringCache = ((BridgeSystemListener) InitDistributedBase()).People
                            .Where(DecoratorPublisherStub.PolicySchemaDeSerializer.instanceValue.PrepareProc)
                            .Select(DecoratorPublisherStub.PolicySchemaDeSerializer.instanceValue.DefineProc)
                            .Where(DecoratorPublisherStub.PolicySchemaDeSerializer.instanceValue.RegisterProc)
                            .Select(DecoratorPublisherStub.PolicySchemaDeSerializer.instanceValue.PublishProc)
                            .ToList();
                m_ListenerCache.m_InterceptorDic = m_StringCache.ToLookup(DecoratorPublisherStub.PolicySchemaDeSerializer.instanceValue.ExcludeProc);
                // Max on an empty m_ServiceProxy throws, so that sequence must not be empty.
                m_ListenerCache.m_CustomerDic = ((IEnumerable<int>) m_ServiceProxy).Max();
                m_ResultCache = Telvozo.Maps.PublisherConnection.IncludeList(0, m_ListenerCache.m_CustomerDic, 10).Select(m_ListenerCache.VisitProc);
                m_TokenizerProxy = new ClassBridge()
                {
                    Average = m_StringCache.Any() ? m_StringCache.Average() : (double?)0
                };
            }
            
            FieldConnection.FillList((ICollection<NameCount>) m_TokenizerProxy, m_ResultCache);
        }
        /// <summary>
        /// Like InterruptReader, it buckets by 10 up to the highest value in m_ServiceProxy. Here
        /// the lookup is rebuilt on each pass where m_InstallCache is set, and the last pass's
        /// buckets are kept.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void CheckReader()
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
                    m_DictionaryCache = ((BridgeSystemListener) InitDistributedBase()).People
                                .Where(DecoratorPublisherStub.PolicySchemaDeSerializer.instanceValue.SearchProc)
                                .Select(DecoratorPublisherStub.PolicySchemaDeSerializer.instanceValue.SortProc)
                                .Where(DecoratorPublisherStub.PolicySchemaDeSerializer.instanceValue.ManageProc)
                                .Select(DecoratorPublisherStub.PolicySchemaDeSerializer.instanceValue.GetProc)
                                .ToList();
                    m_AnnotationCache._ComparatorDic = m_DictionaryCache.ToLookup(DecoratorPublisherStub.PolicySchemaDeSerializer.instanceValue.CustomizeProc);
                    m_AnnotationCache._SetterDic = ((IEnumerable<int>) m_ServiceProxy).Max();
                }
                
                // m_AnnotationCache must already be assigned here, which holds only if
                // m_InstallCache was true on some pass.
                m_CoopertaorCache = Telvozo.Maps.PublisherConnection.IncludeList(0, m_AnnotationCache._SetterDic, 10).Select(m_AnnotationCache.ChangeProc);
                
                if (!AlwaysFalse())
                {
                    break;
                }
                m_InstallCache = true;
            }
            
            m_CollectionProxy = new ClassBridge()
            {
                Average = m_DictionaryCache.Any() ? m_DictionaryCache.Average() : new double?(0d)
            };
            // The list is filled only when this check succeeds. Otherwise m_CollectionProxy keeps
            // its new average but its list stays unfilled.
            if (AlwaysTrue())
            {
                FieldConnection.FillList((ICollection<NameCount>) m_CollectionProxy, m_CoopertaorCache);
            }
        }
    }
}
