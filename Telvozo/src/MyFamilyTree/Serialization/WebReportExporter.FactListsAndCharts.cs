/*
 * Builds four sections of an XML web report from the family tree data. Three of them write a
 * heading and then a body element into the element passed in: per-person fact lists, chains of
 * linked entries from CreateAttribute, and per-parent groups of natural children. The fourth
 * section is delegated to CheckHelper. Each heading is made with
 * PushHelper(RunDistributedWatcher(169214), …) and each body with
 * PushHelper(RunDistributedWatcher(169178), …). Items in a run are joined by the
 * RunDistributedWatcher(38380) separator, which is blanked for the final item so nothing trails
 * it.
 */
namespace MyFamilyTree.Serialization
{
    using Telvozo.Dispatcher;
    using Telvozo.Listeners;
    using Telvozo.Mocks;
    using Telvozo.MyFamilyTree;
    using Telvozo.Services;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Xml.Linq;

    internal partial class WebReportExporter
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ManageHelper(XElement def)
        {
            // Returns before anything is written, so a failed check leaves def untouched and emits
            // no heading at all.
            if (!ChangeDistributedCandidate(SelectDistributedWatcher())) return;

            // Each projected entry carries a Person and its Facts; the grouping means a person
            // appears once however many matching facts were flattened out for them.
            var lots = ((FamilyTreeData)CloneDistributedCreator()).People
                .Select(PageEvent.m_AttrEvent.CallException)
                .SelectMany(PageEvent.m_AttrEvent.PushException, PageEvent.m_AttrEvent.InsertException)
                .Where(PageEvent.m_AttrEvent.TestException)
                .Select(PageEvent.m_AttrEvent.ListException)
                .Where(PageEvent.m_AttrEvent.DeleteException)
                .GroupBy(PageEvent.m_AttrEvent.FindException, PageEvent.m_AttrEvent.CompareException)
                .Select(PageEvent.m_AttrEvent.LogoutException)
                .ToList();

            // The heading is written before the emptiness test, so an enabled section always shows
            // a heading even when there are no entries.
            InitDistributedVal(def, PushHelper(RunDistributedWatcher(169214), (string)DefineDistributedCandidate(), false, new ListenerPrototypeFilter[0]));

            if (lots.Any())
            {
                var lot = PushHelper(RunDistributedWatcher(169178), "", false, new ListenerPrototypeFilter[0]);
                foreach (var t in lots)
                {
                    // Per person: the person element, a fixed fragment, the facts, then a closing
                    // LogoutDistributedVal() element.
                    InitDistributedVal(lot, IncludeHelper(t.Person, false, true));
                    InitDistributedVal(lot, RunDistributedWatcher(141752));

                    var i = 1;
                    var line = (string)RunDistributedWatcher(38380);
                    // The count comes from RevertDistributedReader rather than from the loop
                    // itself; the separator is dropped when the 1-based index i reaches it, e.g.
                    // with 3 facts, facts 1 and 2 carry the separator and fact 3 carries an empty
                    // string.
                    var count = RevertDistributedReader(t.Facts);
                    foreach (var fact in t.Facts)
                    {
                        if (i == count) line = string.Empty;

                        InitDistributedVal(lot, VisitDistributedReader(RunDistributedWatcher(50558), InterruptDistributedCreator(fact), DisableDistributedVal(TestDistributedVal(fact)), line));

                        i++;
                    }

                    InitDistributedVal(lot, LogoutDistributedVal());
                }

                InitDistributedVal(def, lot);
            }
            else
            {
                // With no entries the body holds only the RegisterDistributedReader() text.
                InitDistributedVal(def, PushHelper(RunDistributedWatcher(169178), (string)RegisterDistributedReader(), false, new ListenerPrototypeFilter[0]));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void GetHelper(XElement spec)
        {
            var people = ((FamilyTreeData)CloneDistributedCreator()).People.Where(PageEvent.m_AttrEvent.CreateException);

            // The filtered people, the spec element and a title are passed on, and CheckHelper
            // writes this section itself.
            CheckHelper(DeleteDistributedCandidate(SelectDistributedWatcher()), spec, people, (string)PatchDistributedCandidate(), true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void CustomizeHelper(object config)
        {
            // The same StopDistributedCandidate check is repeated below, so a body is written only
            // if it still holds after the heading has been emitted.
            if (!StopDistributedCandidate(SelectDistributedWatcher())) return;

            var charts = CreateAttribute().ToList();

            InitDistributedVal(config, PushHelper(RunDistributedWatcher(169214), (string)ConcatDistributedCandidate(), false, new ListenerPrototypeFilter[0]));

            if (charts.Any() && StopDistributedCandidate(SelectDistributedWatcher()))
            {
                var num = 1;
                foreach (var king in charts)
                {
                    // Each chart gets its own 1-based numbered heading, formatted through
                    // RegisterDistributedCreator with num.
                    InitDistributedVal(config, PushHelper(RunDistributedWatcher(169214), (string)RegisterDistributedCreator(RunDistributedWatcher(29816), PostDistributedCandidate(), num), false, new ListenerPrototypeFilter[0]));

                    var item = PushHelper(RunDistributedWatcher(169178), "", false, new ListenerPrototypeFilter[0]);
                    var team = king.ToList();
                    // team.Last() needs every chart to have at least one entry. A one-entry chart
                    // skips the loop and yields an empty body.
                    var now = team.Last();
                    // Walks adjacent pairs. For [A, B, C] the output is C (with a value from A's
                    // connection), then A (value from B's), then B (value from C's), then plain C,
                    // and each is followed by LogoutDistributedVal().
                    for (var i = 0; i < CallDistributedCandidate(team) - 1; i++)
                    {
                        var time = team[i];
                        var next = team[i + 1];

                        // Only on the first pair is the chart's last entry written ahead of the
                        // walk, labelled with the first entry's connection and
                        // CompareDistributedCandidate().
                        if (i == 0)
                        {
                            InitDistributedVal(item, RegisterDistributedCreator(RunDistributedWatcher(29816), GetName(now, false, false, true), CancelDistributedConnection(CalcDistributedConnection(InsertDistributedConnection(time)), CompareDistributedCandidate())));
                            InitDistributedVal(item, LogoutDistributedVal());
                        }

                        InitDistributedVal(item, RegisterDistributedCreator(RunDistributedWatcher(29816), GetName(time, false, false, true), CancelDistributedConnection(CalcDistributedConnection(InsertDistributedConnection(next)), CreateDistributedCandidate())));
                        InitDistributedVal(item, LogoutDistributedVal());

                        // On the final pair the closing entry is written by name alone, since no
                        // later entry supplies a connection for it.
                        if (i == CallDistributedCandidate(team) - 2)
                        {
                            InitDistributedVal(item, GetName(next, false, false, true));
                            InitDistributedVal(item, LogoutDistributedVal());
                        }
                    }

                    InitDistributedVal(config, item);
                    num++;
                }
            }
            else
            {
                // Empty or disabled charts get the RegisterDistributedReader() text in place of a
                // body.
                InitDistributedVal(config, PushHelper(RunDistributedWatcher(169178), (string)RegisterDistributedReader(), false, new ListenerPrototypeFilter[0]));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void VerifyHelper(XElement ident)
        {
            // Tests only whether any group passes StopException. This section, unlike the others,
            // returns without writing a heading when nothing qualifies.
            var items = ((FamilyTreeData)CloneDistributedCreator()).People
                .SelectMany(PageEvent.m_AttrEvent.DestroyException, PageEvent.m_AttrEvent.ViewException)
                .GroupBy(PageEvent.m_AttrEvent.AssetException, PageEvent.m_AttrEvent.SelectException)
                .Where(PageEvent.m_AttrEvent.StopException)
                .Any();

            if (!items || !InterruptDistributedCandidate(SelectDistributedWatcher())) return;

            InitDistributedVal(ident, PushHelper(RunDistributedWatcher(169214), (string)PublishDistributedCandidate(), false, new ListenerPrototypeFilter[0]));

            var main = PushHelper(RunDistributedWatcher(169178), "", false, new ListenerPrototypeFilter[0]);

            // The enumerator is driven by hand through EnableDistributedCreator and Current. The
            // finally blocks pass it to InterruptDistributedVal even when writing throws.
            var people = ((FamilyTreeData)CloneDistributedCreator()).People.Where(PageEvent.m_AttrEvent.ResetException).GetEnumerator();
            try
            {
                while (EnableDistributedCreator(people))
                {
                    var person = people.Current;

                    // Natural children are grouped under two separate filters and the two sets of
                    // groups are concatenated, so one child may appear in both.
                    var scopes = person.NaturalChildren
                        .Where(PageEvent.m_AttrEvent.LoginException)
                        .GroupBy(PageEvent.m_AttrEvent.PatchException)
                        .Where(PageEvent.m_AttrEvent.VisitException)
                        .ToList();

                    scopes.AddRange(person.NaturalChildren
                        .Where(PageEvent.m_AttrEvent.ValidateException)
                        .GroupBy(PageEvent.m_AttrEvent.ChangeException)
                        .Where(PageEvent.m_AttrEvent.StartException));

                    if (scopes.Any())
                    {
                        foreach (var group in scopes)
                        {
                            // The person header is repeated for every group, so a parent with two
                            // qualifying groups is listed twice.
                            InitDistributedVal(main, IncludeHelper(person, false, true));
                            InitDistributedVal(main, RunDistributedWatcher(141752));

                            var i = 1;
                            var vec = (string)RunDistributedWatcher(38380);
                            var children = group.GetEnumerator();
                            try
                            {
                                while (EnableDistributedCreator(children))
                                {
                                    var child = children.Current;
                                    // group.Count() is recomputed for each child and compared with
                                    // the 1-based i; for a group of 3, children 1 and 2 get the
                                    // separator and child 3 gets an empty string.
                                    if (i == group.Count()) vec = string.Empty;

                                    InitDistributedVal(main, RegisterDistributedCreator(RunDistributedWatcher(27000), CountDistributedCreator(InsertDistributedVal(child)), vec));

                                    i++;
                                }
                            }
                            finally
                            {
                                if (children != null) InterruptDistributedVal(children);
                            }

                            InitDistributedVal(main, LogoutDistributedVal());
                        }
                    }
                }
            }
            finally
            {
                if (people != null) InterruptDistributedVal(people);
            }

            InitDistributedVal(ident, main);
        }
    }
}
