/*
 * Builds the XML time line sections of the web report from people's events. PostHelper takes a
 * given set of people and flattens their events into date-sorted items. It limits them to either
 * the whole span or the last configured number of decades, then emits a date header element
 * followed by one element per event. PopHelper reads people from the tree data and groups their
 * event items by a key chosen from the place settings. It orders those groups and emits a header
 * with a count plus an events element per group. Both return null when nothing is left after
 * filtering, and both build their elements through PushHelper and IncludeHelper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telvozo.Authentication;
using Telvozo.Listeners;
using Telvozo.MyFamilyTree;
using Telvozo.MyFamilyTreeLocalization;
using Telvozo.MyFamilyTreeLocalization.Properties;
using Telvozo.Services;
using MyFamilyTree;
using MyFamilyTree.Licensing;
using MyFamilyTree.Messages;
using MyFamilyTree.Workers;
using System.Xml.Linq;
using Telvozo.Watchers;

namespace MyFamilyTree.Serialization
{
    partial class WebReportExporter
    {
        /// <summary>
        /// Builds the time line grouped by date
        /// </summary>
        /// <param name="src">List of candidates to be included in the time line</param>
        /// <returns>XML representation of the time line</returns>
        private XElement PostHelper(IEnumerable<Person> src)
        {
            // The watcher carries the sort direction: setterPool is -1 when the descending setting
            // is on and 1 otherwise. Its StopTask orders the items below, and its date bounds are
            // filled in later before ResetTask filters with it.
            var m_VisitorPool = new SystemAnnotationWatcher()
            {
                setterPool = Telvozo.MyFamilyTree.Properties.Settings.Default.Reports_TimeLineSortDescending ? -1 : 1
            };

            //filter the items
            var m_ScopePool = src.Where(PageEvent.m_AttrEvent.RevertDescriptor).SelectMany(PageEvent.m_AttrEvent.OrderRole, PageEvent.factoryClient ?? (PageEvent.factoryClient = PageEvent.m_AttrEvent.SetupRole)).Where(PageEvent._AlgoClient ?? (PageEvent._AlgoClient = PageEvent.m_AttrEvent.SetRole)).Where(PageEvent.m_DispatcherClient ?? (PageEvent.m_DispatcherClient = PageEvent.m_AttrEvent.InitRole)).Select(PageEvent.m_IteratorClient ?? (PageEvent.m_IteratorClient = PageEvent.m_AttrEvent.AwakeRole)).OrderBy(m_VisitorPool.StopTask).Select(PageEvent._ExpressionClient ?? (PageEvent._ExpressionClient = PageEvent.m_AttrEvent.RunRole)).ToList();
            //no items, return null
            if (!m_ScopePool.Any()) return null;

            //get minimum
            m_VisitorPool._ComparatorPool = m_ScopePool.Min(PageEvent._ProccesorClient ?? (PageEvent._ProccesorClient = PageEvent.m_AttrEvent.ReflectRole));
            //get maximum
            m_VisitorPool.printerPool = m_ScopePool.Max(PageEvent.m_RecordClient ?? (PageEvent.m_RecordClient = PageEvent.m_AttrEvent.PostRole));

            //if the time line is for the last 10 x n years
            if (!Telvozo.MyFamilyTree.Properties.Settings.Default.Reports_TimeLineAllDecades)
            {
                // Example: with a latest date in 1995 and three decades configured, the first
                // argument to Add is -30. The shifted date's year and era are then used to build 1
                // January of that year, which replaces the earlier minimum as the range start.
                var m_LocatorPool = CalendarConverters.GetConverter(CalendarDateFormatter.CurrentCalendarDescriptor);
                var m_RescuerClient = Telvozo.MyFamilyTree.Properties.Settings.Default.Reports_TimeLineNumberOfDecades;
                var m_UpdaterClient = CalendarDateHelpers.GetDate(CalendarDateFormatter.CurrentCalendarDescriptor, m_VisitorPool.printerPool);
                // subtract the number of decades
                var m_HandlerClient = m_LocatorPool.Add(
                    -10 * m_RescuerClient,
                    0,
                    0,
                    m_UpdaterClient);
                // saturate at the beginning
                m_VisitorPool._ComparatorPool = CalendarDateHelpers.GetFixedDate(CalendarDateFormatter.CurrentCalendarDescriptor,
                    new Date(
                        m_HandlerClient.Year, // year
                        1, // month
                        1, // day
                        m_HandlerClient.Era, // era
                        false, // questionable
                        null
                    )).Value;
            }

            //filter the items
            var m_EditorPool = m_ScopePool.Where(m_VisitorPool.ResetTask).ToList();
            //no items, return null
            if (!m_EditorPool.Any()) return null;

            // GroupBy keeps keys in order of first appearance, so the groups inherit the sort
            // applied by StopTask above. Each group is then reshaped by CalcRole into a group
            // keyed by a two-part tuple.
            var m_SynchronizerClient = m_EditorPool.GroupBy(PageEvent._TemplateClient ?? (PageEvent._TemplateClient = PageEvent.m_AttrEvent.PopRole)).Select(PageEvent.observerClient ?? (PageEvent.observerClient = PageEvent.m_AttrEvent.CalcRole)).ToList();

            // The root element is returned even when every group is skipped for a null key, so the
            // result can be an empty time line rather than null.
            var _Pool = PushHelper(Strings.Reports_TimeLines, "", false);
            // These three filters tag different element kinds: the date headers, the individual
            // events and the shared group marker below.
            var m_ServiceClient = new ListenerPrototypeFilter(Strings.Reports_FiltersGroup, Strings.Reports_FilterTimeLineDifferentPeople);
            var m_InitializerClient = new ListenerPrototypeFilter(Strings.Reports_FiltersGroup, Strings.Reports_FilterTimeLineSamePerson);
            var m_CreatorClient = new ListenerPrototypeFilter(Strings.Reports_FiltersGroup, Strings.Reports_FilterTimeLineSameEvent);

            // This one element is added to every date header. LINQ to XML clones an element that
            // already has a parent when it is added again, so each header gets its own copy.
            var m_IssuerClient = PushHelper(Strings.Reports_FilterName, Strings.Reports_GroupActive, false, m_CreatorClient);
            foreach (var m_GetterClient in m_SynchronizerClient)
            {
                // Groups whose key is null are dropped entirely, together with all of their
                // events.
                if (m_GetterClient.Key != null)
                {
                    // The key's second part is passed as the year argument and its first part,
                    // cast to int, as the month. The two leading zeros leave the remaining parts
                    // out of the formatted text.
                    var m_IteratorPool = CalendarDateFormatter.FormatDateParts(0, 0, m_GetterClient.Key.Item2, (int)m_GetterClient.Key.Item1, false, false, CalendarDateFormatter.CurrentCalendarDescriptor, true, 1);

                    var m_FactoryPool = PushHelper(Strings.Reports_Events, null, false, m_ServiceClient);
                    m_FactoryPool.Add(m_IssuerClient);
                    m_FactoryPool.Add(PushHelper(Strings.Reports_Date, m_IteratorPool, false));

                    // Date headers and their events are added as siblings under the root, not
                    // nested, so order alone ties an event to its header.
                    _Pool.Add(m_FactoryPool);

                    // Distinct removes repeated items within a date group, so an event reached
                    // twice is listed once.
                    foreach (var m_ObserverPool in m_GetterClient.Distinct().ToList())
                    {
                        var m_ReceiverClient = PushHelper(Strings.Reports_Events, null, false, m_InitializerClient);
                        // A missing text summary becomes an empty string rather than null, so the
                        // format call still produces the prefix.
                        m_ReceiverClient.Add(string.Format(Strings.Reports_DatePrefix, m_ObserverPool.Date.TextSummary ?? string.Empty));
                        // who
                        if (((WebReportSettings)exporterConnection).SetupReg())
                        {
                            // Person-first wording: the person link comes before the event
                            // description.
                            m_ReceiverClient.Add(IncludeHelper(m_ObserverPool.Person, true, false));
                            m_ReceiverClient.Add(string.Format(Strings.Reports_EventPrefix, DefiniteArticleText.LocalizedText(m_ObserverPool.Description)));
                        }
                        else
                        {
                            // Event-first wording: the description comes first, then an "of"
                            // phrase matched to the person's gender, then the person link without
                            // the flag used above.
                            m_ReceiverClient.Add(string.Format(Strings.Reports_Event, DefiniteArticleText.LocalizedText(m_ObserverPool.Description)));
                            m_ReceiverClient.Add(string.Format(Strings.Reports_Definitive, DefiniteArticleText.OfX(m_ObserverPool.Person.Biology.Gender, Telvozo.MyFamilyTreeLocalization.Properties.Resources.Definitive_Of)));
                            m_ReceiverClient.Add(IncludeHelper(m_ObserverPool.Person, false, false));
                        }
                        // where
                        m_ReceiverClient.Add(string.Format(Strings.Reports_Event, DefiniteArticleText.InPlace(m_ObserverPool.Place)));
                        m_ReceiverClient.Add(string.Empty);
                        // Each event ends with a location filter element, created with true as its
                        // third argument, unlike the other calls.
                        m_ReceiverClient.Add(PushHelper(Strings.Reports_FilterLocation, null, true));

                        _Pool.Add(m_ReceiverClient);
                    }
                }
            }

            return _Pool;
        }

        /// <summary>
        /// Builds the time line grouped by the configured key
        /// </summary>
        /// <returns>XML representation of the time line</returns>
        private XElement PopHelper()
        {
            // The settings object is read twice to fill both pools, which LoginTask then uses to
            // filter the items.
            var m_VisitorPool = new AttributePool()
            {
                m_HelperPool = CompareDistributedConnection(SelectDistributedWatcher()),
                m_RegPool = CallDistributedConnection(SelectDistributedWatcher())
            };
            // get the list
            var m_ScopePool = ((FamilyTreeData)CloneDistributedCreator()).People.Where(PageEvent.m_DefinitionClient ?? (PageEvent.m_DefinitionClient = PageEvent.m_AttrEvent.ResolveRole)).SelectMany(PageEvent._DecoratorClient ?? (PageEvent._DecoratorClient = PageEvent.m_AttrEvent.ConnectRole), PageEvent._ProducerClient ?? (PageEvent._ProducerClient = PageEvent.m_AttrEvent.RestartRole)).Where(m_VisitorPool.LoginTask).Select(PageEvent._PolicyClient ?? (PageEvent._PolicyClient = PageEvent.m_AttrEvent.AddRole)).ToList();
            // if the list is empty, finish
            if (!m_ScopePool.Any()) return null;

            // sort key of the groups
            Func<IGrouping<string, ReportDataItem>, object> m_SorterClient;
            // A non-default column sort selects NewRole as the group sort key; otherwise PrintRole
            // is used.
            if (CreateDistributedConnection(SelectDistributedWatcher()) != default(PlacesColumnSort))
            {
                m_SorterClient = PageEvent.eventClient ?? (PageEvent.eventClient = PageEvent.m_AttrEvent.NewRole);
            }
            else
            {
                m_SorterClient = PageEvent.registryClient ?? (PageEvent.registryClient = PageEvent.m_AttrEvent.PrintRole);
            }

            Func<ReportDataItem, string> m_CreatorClient;
            // grouping key
            if (InterruptDistributedConnection(SelectDistributedWatcher()) != default(PlacesGroup))
            {
                m_CreatorClient = PageEvent.m_CreatorClient ?? (PageEvent.m_CreatorClient = PageEvent.m_AttrEvent.PrepareRole);
            }
            else
            {
                m_CreatorClient = PageEvent._ClientClient ?? (PageEvent._ClientClient = PageEvent.m_AttrEvent.MoveRole);
            }
            // group by name
            var m_IssuerPool = m_ScopePool.GroupBy(m_CreatorClient);
            // sort ascending or descending
            m_IssuerPool = PushDistributedIdentifier(SelectDistributedWatcher()) ? m_IssuerPool.OrderByDescending(m_SorterClient) : m_IssuerPool.OrderBy(m_SorterClient);
            var m_ClientPool = PushHelper(Strings.Reports_TimeLines, "", false);
            foreach (var m_SenderClient in m_IssuerPool)
            {
                // The count is taken before Distinct, so a duplicated item raises the header count
                // but appears once in the list below.
                m_ClientPool.Add(PushHelper(Strings.Reports_Group, (string)RegisterDistributedCreator(Strings.Reports_GroupNameWithCount, m_SenderClient.Key, m_SenderClient.Count()), false));
                // Every group has at least one item, so each events element gets at least one
                // entry. As in PostHelper, the header and events elements are siblings under the
                // root.
                var m_ModifierClient = PushHelper(Strings.Reports_Events, "", false);

                foreach (var m_CreatorPool in m_SenderClient.Distinct().OrderBy(PageEvent.poolClient ?? (PageEvent.poolClient = PageEvent.m_AttrEvent.DefineRole)))
                {
                    // Same choice between person-first and event-first wording as in PostHelper,
                    // here read through PublishDistributedConnection on the exporter connection.
                    if (PublishDistributedConnection(exporterConnection))
                    {
                        m_ModifierClient.Add(IncludeHelper(m_CreatorPool.Person, true, false));
                        m_ModifierClient.Add(CalcDistributedIdentifier(Strings.Reports_EventPrefix, AddDistributedConnection(m_CreatorPool.Description)));
                    }
                    else
                    {
                        m_ModifierClient.Add(CalcDistributedIdentifier(Strings.Reports_Event, AddDistributedConnection(m_CreatorPool.Description)));
                        m_ModifierClient.Add(CalcDistributedIdentifier(Strings.Reports_Definitive, CancelDistributedConnection(CalcDistributedConnection(InsertDistributedConnection(m_CreatorPool.Person)), OrderDistributedConnection())));
                        m_ModifierClient.Add(IncludeHelper(m_CreatorPool.Person, false, false));
                    }
                    // Unlike PostHelper, the date comes after the person and event text, because
                    // here the groups are keyed by place rather than date.
                    m_ModifierClient.Add(CalcDistributedIdentifier(Strings.Reports_EventPrefix, CloneDistributedConnection(m_CreatorPool.Date)));

                    m_ModifierClient.Add(PushHelper(Strings.Reports_FilterLocation, null, true));
                }

                m_ClientPool.Add(m_ModifierClient);
            }

            return m_ClientPool;
        }
    }
}
