/*
 * Builds two XML report sections that list, per person, the facts surviving a chain of filters
 * over the family tree's people. Each method checks a guard, runs a LINQ pipeline whose delegates
 * are created once and cached in static PageEvent fields, groups the facts by person, then writes
 * a heading followed by either one element for the empty case or a container of per-person blocks.
 * The two methods differ only in guard, delegate set and heading text source.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Xml.Linq;
using Telvozo.Listeners;
using Telvozo.Services;
using Telvozo.Dispatcher;
using Telvozo.Mocks;

using Telvozo.MyFamilyTree;

namespace MyFamilyTree.Serialization
{
    internal partial class WebReportExporter
    {
        /// <summary>
        /// Appends a heading to setup, then either a single element from RegisterDistributedReader
        /// or the filled container.
        /// </summary>
        [MethodImpl (MethodImplOptions.NoInlining)] private void SearchHelper (XElement setup)
        {
            // When this check fails nothing is written, not even the heading.
            if (!InvokeDistributedReader (SelectDistributedWatcher ()))
                return;

            // Each delegate is created on first use by the ?? assignment and reused afterwards.
            // People become DatedPerson values, are filtered, flattened into one pair per fact,
            // filtered, wrapped again and filtered, then grouped by Person with the Fact as
            // element. GroupBy keeps people in order of their first surviving fact; ToList runs
            // the pipeline once so Any and the loop see one result.
            List<PersonFactsPair<Person, List<Fact>>> list = ((IEnumerable<Person>)((FamilyTreeData)CloneDistributedCreator ()).People)
                        .Select (PageEvent.m_ExporterCreator ?? (PageEvent.m_ExporterCreator = new Func<Person, DatedPerson<Person, Nullable<double>>> (PageEvent.m_AttrEvent.PublishException)))
                        .Where (PageEvent.m_PageCreator ?? (PageEvent.m_PageCreator = new Func<DatedPerson<Person, Nullable<double>>, bool> (PageEvent.m_AttrEvent.ExcludeException)))
                        .SelectMany (PageEvent._AttrCreator ?? (PageEvent._AttrCreator = new Func<DatedPerson<Person, Nullable<double>>, IEnumerable<Fact>> (PageEvent.m_AttrEvent.SearchException)), PageEvent._CallbackCreator ?? (PageEvent._CallbackCreator = new Func<DatedPerson<Person, Nullable<double>>, Fact, ProccesorOrderDispatcher<DatedPerson<Person, Nullable<double>>, Fact>> (PageEvent.m_AttrEvent.SortException)))
                        .Where (PageEvent.m_InterpreterCreator ?? (PageEvent.m_InterpreterCreator = new Func<ProccesorOrderDispatcher<DatedPerson<Person, Nullable<double>>, Fact>, bool> (PageEvent.m_AttrEvent.ManageException)))
                        .Select (PageEvent._InfoCreator ?? (PageEvent._InfoCreator = new Func<ProccesorOrderDispatcher<DatedPerson<Person, Nullable<double>>, Fact>, MethodStubService<ProccesorOrderDispatcher<DatedPerson<Person, Nullable<double>>, Fact>, Nullable<double>>> (PageEvent.m_AttrEvent.GetException)))
                        .Where (PageEvent.identifierCreator ?? (PageEvent.identifierCreator = new Func<MethodStubService<ProccesorOrderDispatcher<DatedPerson<Person, Nullable<double>>, Fact>, Nullable<double>>, bool> (PageEvent.m_AttrEvent.CustomizeException)))
                        .GroupBy (PageEvent.serverCreator ?? (PageEvent.serverCreator = new Func<MethodStubService<ProccesorOrderDispatcher<DatedPerson<Person, Nullable<double>>, Fact>, Nullable<double>>, Person> (PageEvent.m_AttrEvent.VerifyException)), PageEvent.m_DatabaseCreator ?? (PageEvent.m_DatabaseCreator = new Func<MethodStubService<ProccesorOrderDispatcher<DatedPerson<Person, Nullable<double>>, Fact>, Nullable<double>>, Fact> (PageEvent.m_AttrEvent.FlushException)))
                        .Select (PageEvent.m_AdvisorCreator ?? (PageEvent.m_AdvisorCreator = new Func<IGrouping<Person, Fact>, PersonFactsPair<Person, List<Fact>>> (PageEvent.m_AttrEvent.FillException)))
                        .ToList ();

            // The heading is written before the emptiness check, so it appears in both outcomes.
            InitDistributedVal (setup, PushHelper (RunDistributedWatcher (169214), (string)CountDistributedReader (), false, new ListenerPrototypeFilter[0]));

            if (!list.Any ())
            {
                // With no groups this element stands in for the container and the method stops.
                InitDistributedVal (setup, PushHelper (RunDistributedWatcher (169178), (string)RegisterDistributedReader (), false, new ListenerPrototypeFilter[0]));
                return;
            }

            // The container collects every person block before it is attached at the end.
            var lm = PushHelper (RunDistributedWatcher (169178), "", false, new ListenerPrototypeFilter[0]);

            foreach (var im in list)
            {
                InitDistributedVal (lm, IncludeHelper (im.Person, false, true));
                InitDistributedVal (lm, RunDistributedWatcher (141752));

                // iFactId is 1-based so it compares directly with the count from
                // RevertDistributedReader.
                int iFactId = 1;
                string sGroup = (string)RunDistributedWatcher (38380);

                int numsInGroup = RevertDistributedReader (im.Facts);

                foreach (var mFact in im.Facts)
                {
                    // From the position equal to numsInGroup onward sGroup stays empty; with
                    // numsInGroup 3 and three facts, facts 1 and 2 carry the
                    // RunDistributedWatcher(38380) text and fact 3 gets an empty string. If
                    // numsInGroup is 0 or above the fact count, no fact gets it.
                    if (iFactId == numsInGroup)
                        sGroup = string.Empty;

                    // Each row combines the RunDistributedWatcher(50558) element,
                    // InterruptDistributedCreator's value, TestDistributedVal's value passed
                    // through DisableDistributedVal, and sGroup.
                    InitDistributedVal (lm, VisitDistributedReader (RunDistributedWatcher (50558), InterruptDistributedCreator (mFact), DisableDistributedVal (TestDistributedVal (mFact)), sGroup));

                    iFactId++;
                }

                // Appended after the person's fact rows, so each block ends with it.
                InitDistributedVal (lm, LogoutDistributedVal ());
            }

            // The container reaches setup only once, after all blocks are written.
            InitDistributedVal (setup, lm);
        }

        /// <summary>
        /// Same layout as SearchHelper, but gated by AssetDistributedCandidate, filtered through
        /// its own cached delegates, with heading text from PrepareDistributedCandidate.
        /// </summary>
        [MethodImpl (MethodImplOptions.NoInlining)] private void SortHelper (XElement ident)
        {
            if (!AssetDistributedCandidate (SelectDistributedWatcher ()))
                return;

            // These stages use separate PageEvent fields, so changing one pipeline's delegates
            // leaves the other's untouched.
            List<PersonFactsPair<Person, List<Fact>>> list = ((IEnumerable<Person>)((FamilyTreeData)CloneDistributedCreator ()).People)
                        .Select (PageEvent.mockCreator ?? (PageEvent.mockCreator = new Func<Person, DatedPerson<Person, Nullable<double>>> (PageEvent.m_AttrEvent.RemoveException)))
                        .Where (PageEvent.configCreator ?? (PageEvent.configCreator = new Func<DatedPerson<Person, Nullable<double>>, bool> (PageEvent.m_AttrEvent.CancelException)))
                        .SelectMany (PageEvent._BaseCreator ?? (PageEvent._BaseCreator = new Func<DatedPerson<Person, Nullable<double>>, IEnumerable<Fact>> (PageEvent.m_AttrEvent.CalculateException)), PageEvent._RefCreator ?? (PageEvent._RefCreator = new Func<DatedPerson<Person, Nullable<double>>, Fact, ProccesorOrderDispatcher<DatedPerson<Person, Nullable<double>>, Fact>> (PageEvent.m_AttrEvent.CollectException)))
                        .Where (PageEvent._FacadeCreator ?? (PageEvent._FacadeCreator = new Func<ProccesorOrderDispatcher<DatedPerson<Person, Nullable<double>>, Fact>, bool> (PageEvent.m_AttrEvent.ReadException)))
                        .Select (PageEvent.m_ProductCreator ?? (PageEvent.m_ProductCreator = new Func<ProccesorOrderDispatcher<DatedPerson<Person, Nullable<double>>, Fact>, MethodStubService<ProccesorOrderDispatcher<DatedPerson<Person, Nullable<double>>, Fact>, Nullable<double>>> (PageEvent.m_AttrEvent.InstantiateException)))
                        .Where (PageEvent.m_ManagerCreator ?? (PageEvent.m_ManagerCreator = new Func<MethodStubService<ProccesorOrderDispatcher<DatedPerson<Person, Nullable<double>>, Fact>, Nullable<double>>, bool> (PageEvent.m_AttrEvent.InterruptException)))
                        .GroupBy (PageEvent.m_WatcherCreator ?? (PageEvent.m_WatcherCreator = new Func<MethodStubService<ProccesorOrderDispatcher<DatedPerson<Person, Nullable<double>>, Fact>, Nullable<double>>, Person> (PageEvent.m_AttrEvent.CheckException)), PageEvent._ValCreator ?? (PageEvent._ValCreator = new Func<MethodStubService<ProccesorOrderDispatcher<DatedPerson<Person, Nullable<double>>, Fact>, Nullable<double>>, Fact> (PageEvent.m_AttrEvent.IncludeException)))
                        .Select (PageEvent.tokenCreator ?? (PageEvent.tokenCreator = new Func<IGrouping<Person, Fact>, PersonFactsPair<Person, List<Fact>>> (PageEvent.m_AttrEvent.UpdateException)))
                        .ToList ();

            InitDistributedVal (ident, PushHelper (RunDistributedWatcher (169214), (string)PrepareDistributedCandidate (), false, new ListenerPrototypeFilter[0]));

            if (!list.Any ())
            {
                InitDistributedVal (ident, PushHelper (RunDistributedWatcher (169178), (string)RegisterDistributedReader (), false, new ListenerPrototypeFilter[0]));
                return;
            }

            var lm = PushHelper (RunDistributedWatcher (169178), "", false, new ListenerPrototypeFilter[0]);

            foreach (var im in list)
            {
                InitDistributedVal (lm, IncludeHelper (im.Person, false, true));
                InitDistributedVal (lm, RunDistributedWatcher (141752));

                int iFactId = 1;
                string sGroup = (string)RunDistributedWatcher (38380);

                int numsInGroup = RevertDistributedReader (im.Facts);

                foreach (var mFact in im.Facts)
                {
                    // Same position rule as in SearchHelper: facts from position numsInGroup
                    // onward get an empty sGroup.
                    if (iFactId == numsInGroup)
                        sGroup = string.Empty;

                    InitDistributedVal (lm, VisitDistributedReader (RunDistributedWatcher (50558), InterruptDistributedCreator (mFact), DisableDistributedVal (TestDistributedVal (mFact)), sGroup));

                    iFactId++;
                }

                InitDistributedVal (lm, LogoutDistributedVal ());
            }

            // As above, ident receives the container only after every person block is written.
            InitDistributedVal (ident, lm);
        }
    }
}
