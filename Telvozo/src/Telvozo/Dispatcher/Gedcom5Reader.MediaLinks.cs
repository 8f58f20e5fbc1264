using System;
using System.Collections.Generic;
using System.Linq;
using ThreadingTask = System.Threading.Tasks;

using Telvozo.MyFamilyTree;

namespace Telvozo.Dispatcher
{
    partial class Gedcom5Reader
    {
        /// <summary>
        /// Collects every record that can carry media, tags each packaged file from its archive,
        /// then links each file to every record whose key matches one of its tags.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void ListSetter(object setup)
        {
            List<ObjectWithMultimediaItemBase> a;
            IEnumerable<Citation> b, c, d, e;
            IEnumerable<Fact> f;
            IEnumerable<Person> g;
            IEnumerable<Source> i;
            IEnumerable<Author> m;
            IEnumerable<SpouseRelationship> n;

            a = new List<ObjectWithMultimediaItemBase>();

            // Each ?? caches its delegate in a static field on first use, so later calls reuse the
            // same instance.
            b = (setup as DataCollection).PeopleCollection
                .SelectMany(
                    ThreadRegistry._IssuerRegistry ?? (ThreadRegistry._IssuerRegistry = ThreadRegistry.m_ConnectionRegistry.EnableMap),
                    ThreadRegistry.m_GetterRegistry ?? (ThreadRegistry.m_GetterRegistry = ThreadRegistry.m_ConnectionRegistry.RateMap))
                .SelectMany(
                    ThreadRegistry.m_FactoryRegistry ?? (ThreadRegistry.m_FactoryRegistry = ThreadRegistry.m_ConnectionRegistry.MapMap),
                    ThreadRegistry._AlgoRegistry ?? (ThreadRegistry._AlgoRegistry = ThreadRegistry.m_ConnectionRegistry.ForgotMap));

            c = (setup as DataCollection).PeopleCollection
                .SelectMany(
                    ThreadRegistry._DispatcherRegistry ?? (ThreadRegistry._DispatcherRegistry = ThreadRegistry.m_ConnectionRegistry.CloneMap),
                    ThreadRegistry.iteratorRegistry ?? (ThreadRegistry.iteratorRegistry = ThreadRegistry.m_ConnectionRegistry.DisableMap))
                .SelectMany(
                    ThreadRegistry.m_ExpressionRegistry ?? (ThreadRegistry.m_ExpressionRegistry = ThreadRegistry.m_ConnectionRegistry.CountMap),
                    ThreadRegistry.m_ProccesorRegistry ?? (ThreadRegistry.m_ProccesorRegistry = ThreadRegistry.m_ConnectionRegistry.ComputeMap));

            d = (setup as DataCollection).PeopleCollection
                .SelectMany(
                    ThreadRegistry.m_RecordRegistry ?? (ThreadRegistry.m_RecordRegistry = ThreadRegistry.m_ConnectionRegistry.RevertMap),
                    ThreadRegistry._TemplateRegistry ?? (ThreadRegistry._TemplateRegistry = ThreadRegistry.m_ConnectionRegistry.OrderClass));

            e = (setup as DataCollection).PeopleCollection
                .SelectMany(
                    ThreadRegistry.observerRegistry ?? (ThreadRegistry.observerRegistry = ThreadRegistry.m_ConnectionRegistry.SetupClass),
                    ThreadRegistry.definitionRegistry ?? (ThreadRegistry.definitionRegistry = ThreadRegistry.m_ConnectionRegistry.SetClass))
                .SelectMany(
                    ThreadRegistry.m_DecoratorRegistry ?? (ThreadRegistry.m_DecoratorRegistry = ThreadRegistry.m_ConnectionRegistry.InitClass),
                    ThreadRegistry._ProducerRegistry ?? (ThreadRegistry._ProducerRegistry = ThreadRegistry.m_ConnectionRegistry.AwakeClass));

            f = (setup as DataCollection).PeopleCollection
                .SelectMany(
                    ThreadRegistry._PolicyRegistry ?? (ThreadRegistry._PolicyRegistry = ThreadRegistry.m_ConnectionRegistry.RunClass),
                    ThreadRegistry.registryRegistry ?? (ThreadRegistry.registryRegistry = ThreadRegistry.m_ConnectionRegistry.ReflectClass));

            g = (setup as DataCollection).PeopleCollection
                .Select(ThreadRegistry.m_EventRegistry ?? (ThreadRegistry.m_EventRegistry = ThreadRegistry.m_ConnectionRegistry.PostClass));

            i = (setup as DataCollection).SourceCollection
                .Select(ThreadRegistry.clientRegistry ?? (ThreadRegistry.clientRegistry = ThreadRegistry.m_ConnectionRegistry.PopClass));

            // Authors come from ComputeDistributedPool rather than a collection on the data, and
            // the result is cast to Author directly.
            m = ((IEnumerable<Author>)ComputeDistributedPool(setup))
                .Select(ThreadRegistry.m_CreatorRegistry ?? (ThreadRegistry.m_CreatorRegistry = ThreadRegistry.m_ConnectionRegistry.CalcClass));

            n = (setup as DataCollection).PeopleCollection
                .SelectMany(
                    ThreadRegistry.poolRegistry ?? (ThreadRegistry.poolRegistry = ThreadRegistry.m_ConnectionRegistry.ResolveClass),
                    ThreadRegistry.m_ValueRegistry ?? (ThreadRegistry.m_ValueRegistry = ThreadRegistry.m_ConnectionRegistry.ConnectClass));

            // The order of AddRange calls only sets the order in which records are visited below;
            // each record's list of files is filled in file order regardless.
            a.AddRange(g);
            a.AddRange(i);
            a.AddRange(m);
            a.AddRange(n);
            a.AddRange(b);
            a.AddRange(c);
            a.AddRange(e);
            a.AddRange(d);
            a.AddRange(f);

            // Tagging must finish for every file before the linking loop below reads the tags, so
            // the two passes cannot be merged.
            foreach (PackagedFile p in (setup as DataCollection).PackagedFileCollection)
            {
                // Files whose key has no entry in m_RefThread get no tags here and so are never
                // linked to any record.
                if (m_RefThread.ContainsKey((string)SearchDistributedParser(p)))
                {
                    string s = m_RefThread[(string)SearchDistributedParser(p)];

                    foreach (KeyValuePair<string, string> x in baseThread)
                    {
                        // Every pattern in baseThread is tested, so a file can gain several tags;
                        // a pattern that matches more than once adds the same tag again.
                        if (LoginDistributedParser(x.Value, s))
                        {
                            ((PackagedFileProperties)ReflectDistributedCallback(p)).Tags.Add((string)((object[])RestartDistributedMapping(x.Key, new char[] { '|' }))[0]);
                        }
                    }
                }
            }

            foreach (PackagedFile p in (setup as DataCollection).PackagedFileCollection)
            {
                // This pass visits every record for every file, so its cost grows with files times
                // records.
                foreach (ObjectWithMultimediaItemBase o in a)
                {
                    if (((PackagedFileProperties)ReflectDistributedCallback(p)).Tags.Contains((string)SearchDistributedParser(o)))
                    {
                        // A record tagged by one file through more than one path gets that file's
                        // key once per matching path, since Multimedia is not checked before
                        // adding.
                        o.Multimedia.Add((string)SearchDistributedParser(p));
                    }
                }
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void DeleteSetter(object init)
        {
            // Notes are processed in parallel, so the per-item delegate must not rely on any item
            // being processed before another.
            ThreadingTask::Parallel.ForEach(global::MyFamilyTree.Licensing.EnumerableExtensions.SplitRoundRobin<Note>((init as DataCollection).ResolveCustomer(), PopDistributedMapping()), (ThreadingTask::ParallelOptions)ExcludeDistributedMapping(), ThreadRegistry.dicRegistry ?? (ThreadRegistry.dicRegistry = ThreadRegistry.m_ConnectionRegistry.RestartClass));
            // People are processed only after every note has finished, because Parallel.ForEach
            // returns only when all its items are done.
            ThreadingTask::Parallel.ForEach(global::MyFamilyTree.Licensing.EnumerableExtensions.SplitRoundRobin<Person>((init as DataCollection).PeopleCollection, PopDistributedMapping()), (ThreadingTask::ParallelOptions)ExcludeDistributedMapping(), ThreadRegistry.customerRegistry ?? (ThreadRegistry.customerRegistry = ThreadRegistry.m_ConnectionRegistry.AddClass));
        }
    }
}
