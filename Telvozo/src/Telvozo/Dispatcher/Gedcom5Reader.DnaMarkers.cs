using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Telvozo.Authentication;
using Telvozo.MyFamilyTree;
using Telvozo.Watchers;

namespace Telvozo.Dispatcher
{
    internal partial class Gedcom5Reader
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void InstantiateSetter(object mtDna)
        {
            // Depth of the element being read, captured before the loop so CreateSetter can tell
            // when reading has left it.
            int? startLevel = ((GedcomLineBase)_WorkerThread).Level;
            // One SNP object is filled from every child of this element. It is added after the
            // loop even when no child matched or the loop stopped early.
            MtDNASNP snp = new MtDNASNP();

            while (ReadDistributedParser())
            {
                // When m_ComposerThread is set, reading stops at once, and whatever has been
                // filled so far is still added.
                if (m_ComposerThread)
                    break;
                MapDistributedParser();
                if (CreateSetter(startLevel))
                    break;

                int? level = ((GedcomLineBase)_WorkerThread).Level;
                // Only entries at depth 3 are read as fields. Anything else, including deeper
                // nesting, goes to ViewSetter.
                if (level == 3)
                {
                    string name = (string)ManageDistributedParser(_WorkerThread);
                    // Only one child name is recognised here. Every other name at this depth goes
                    // to ViewSetter instead of being stored.
                    if (LoginDistributedParser(name, VerifyDistributedParser(156564)))
                        SetDistributedCallback(snp, ConcatDistributedExporter(_WorkerThread));
                    else
                        ViewSetter("", null);
                }
                else
                {
                    ViewSetter("", null);
                }
            }

            ((MtDNA)mtDna).SNPs.Add(snp);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void InterruptSetter(object asset, object second)
        {
            // Same depth-bounded loop as InstantiateSetter, but the fields of this element sit at
            // depth 2.
            int? startLevel = ((GedcomLineBase)_WorkerThread).Level;
            YDNA ydna = new YDNA();

            while (ReadDistributedParser())
            {
                if (m_ComposerThread)
                    break;
                MapDistributedParser();
                if (CreateSetter(startLevel))
                    break;

                int? level = ((GedcomLineBase)_WorkerThread).Level;
                if (level == 2)
                {
                    string name = (string)ManageDistributedParser(_WorkerThread);
                    // The names are compared in this order, and the first match wins. The last two
                    // branches take no value from the reader, and the final one also receives the
                    // second argument.
                    if (LoginDistributedParser(name, VerifyDistributedParser(156608)))
                        CollectDistributedCallback(ydna, ConcatDistributedExporter(_WorkerThread));
                    else if (LoginDistributedParser(name, VerifyDistributedParser(156594)))
                        FlushDistributedCallback(ydna, ConcatDistributedExporter(_WorkerThread));
                    else if (LoginDistributedParser(name, VerifyDistributedParser(156622)))
                        StartDistributedCallback(ydna, ConcatDistributedExporter(_WorkerThread));
                    else if (LoginDistributedParser(name, VerifyDistributedParser(156636)))
                        ResolveDistributedCallback(ydna);
                    else if (LoginDistributedParser(name, VerifyDistributedParser(156694)))
                        NewDistributedCallback(ydna);
                    else if (LoginDistributedParser(name, VerifyDistributedParser(55426)))
                        DisableDistributedExporter(second, ydna);
                    else
                        ViewSetter("", null);
                }
                else
                {
                    ViewSetter("", null);
                }
            }

            ((Biology)asset).YDNA.Add(ydna);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void CheckSetter(object ident)
        {
            // Same pattern as the other setters. The depth is taken before the loop so it ends
            // with this element.
            int? startLevel = ((GedcomLineBase)_WorkerThread).Level;
            YDNASTR ydna = new YDNASTR();

            while (ReadDistributedParser())
            {
                if (m_ComposerThread)
                    break;
                MapDistributedParser();
                if (CreateSetter(startLevel))
                    break;

                int? level = ((GedcomLineBase)_WorkerThread).Level;
                if (level == 3)
                {
                    string name = (string)ManageDistributedParser(_WorkerThread);
                    if (LoginDistributedParser(name, VerifyDistributedParser(156708)))
                        ReadDistributedCallback(ydna, ConcatDistributedExporter(_WorkerThread));
                    else if (LoginDistributedParser(name, VerifyDistributedParser(156722)))
                        MapDistributedCallback(ydna, ConcatDistributedExporter(_WorkerThread));
                    else
                        ViewSetter("", null);
                }
                else
                {
                    ViewSetter("", null);
                }
            }

            ((YDNA)ident).STRs.Add(ydna);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void IncludeSetter(object setup)
        {
            // Same pattern. Each recognised child writes one field of the YDNASNP, which is added
            // to the SNPs of the given YDNA.
            int? startLevel = ((GedcomLineBase)_WorkerThread).Level;
            YDNASNP snp = new YDNASNP();

            while (ReadDistributedParser())
            {
                if (m_ComposerThread)
                    break;
                MapDistributedParser();
                if (CreateSetter(startLevel))
                    break;

                int? level = ((GedcomLineBase)_WorkerThread).Level;
                if (level == 3)
                {
                    string name = (string)ManageDistributedParser(_WorkerThread);
                    if (LoginDistributedParser(name, VerifyDistributedParser(156650)))
                        ManageDistributedCallback(snp, ConcatDistributedExporter(_WorkerThread));
                    else if (LoginDistributedParser(name, VerifyDistributedParser(156666)))
                        RemoveDistributedCallback(snp, ConcatDistributedExporter(_WorkerThread));
                    else if (LoginDistributedParser(name, VerifyDistributedParser(156680)))
                        VerifyDistributedCallback(snp, ConcatDistributedExporter(_WorkerThread));
                    else
                        ViewSetter("", null);
                }
                else
                {
                    ViewSetter("", null);
                }
            }

            ((YDNA)setup).SNPs.Add(snp);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void UpdateSetter(object ident)
        {
            // Left lazy, so the VisitMap filter runs while this sequence is being enumerated
            // below.
            IEnumerable<GedcomMediaObject> broadcasters = _MockThread
                .Where(ThreadRegistry.m_ConnectionRegistry.VisitMap)
                .Select(ThreadRegistry.m_ConnectionRegistry.ValidateMap);
            // ToList is required because FirstOrDefault and Any run against this list on every
            // pass of the do-while. Without it the filter and projection would run again each
            // time.
            List<GedcomMediaObject> accounts = _MockThread
                .Where(ThreadRegistry.m_ConnectionRegistry.ChangeMap)
                .Select(ThreadRegistry.m_ConnectionRegistry.StartMap)
                .ToList();

            IEnumerator<GedcomMediaObject> enumerator = broadcasters.GetEnumerator();
            try
            {
                while (ComputeDistributedParser(enumerator))
                {
                    GedcomMediaObject current = enumerator.Current;
                    CollectionRegistry registry = new CollectionRegistry();
                    // Starts the chain at the current entry. Each match found below moves this on
                    // to the linked entry, so the search follows the links step by step.
                    registry._BroadcasterRegistry = (string)SearchDistributedParser(current);

                    GedcomMediaObject linked;
                    // The do-while runs at least once and stops when PatchMap matches nothing in
                    // the list. After it ends, linked holds the result of the last FirstOrDefault,
                    // which may be null.
                    do
                    {
                        linked = accounts.FirstOrDefault(registry.LoginMap);
                        if (linked != null)
                        {
                            // The linked entry's value is combined with the current entry's value,
                            // and the result is written back to the current entry.
                            RestartDistributedPool(current, PatchDistributedExporter(DestroyDistributedCallback(linked), DestroyDistributedCallback(current)));
                            registry._BroadcasterRegistry = (string)SearchDistributedParser(linked);
                        }
                    }
                    while (accounts.Any(registry.PatchMap));

                    GedcomMediaObject target = current;
                    string linkedId = linked != null ? linked.Id : null;
                    // When the GetDistributedParser check fails for the last linked id, the merge
                    // goes the other way: the linked entry becomes the target and takes the
                    // current entry's value.
                    if (!GetDistributedParser(linkedId))
                    {
                        target = linked;
                        RestartDistributedPool(target, DestroyDistributedCallback(current));
                    }

                    string value = (string)DefineDistributedExporter(LoginDistributedCallback(VerifyDistributedParser(59604)), VerifyDistributedParser(16402), WriteDistributedCallback(target));
                    // The target is written and passed to ConnectDistributedPool only when
                    // CheckDistributedCallback accepts it. Otherwise it goes to ViewSetter
                    // together with its QueryDistributedPool result.
                    if (CheckDistributedCallback(DestroyDistributedCallback(target), value))
                    {
                        RestartDistributedPool(target, value);
                        ConnectDistributedPool(ident, null, target);
                    }
                    else
                    {
                        ViewSetter((string)RateDistributedCallback(), QueryDistributedPool(target));
                    }
                }
            }
            finally
            {
                // The enumerator is released in finally, so it is freed even if a step inside the
                // loop throws.
                if (enumerator != null)
                    PushDistributedParser(enumerator);
            }
        }
    }
}
