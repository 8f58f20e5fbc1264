/*
 * Lays out a family chart as rows of groups of nodes and records the parent-child and spouse
 * connectors between them. CountContext builds the focus person's row with their siblings and
 * spouses, and also sets the static gender filter that every later relative list applies.
 * ComputeContext and RevertContext each build a row from a list of people, and the four Context
 * methods that take a FamilyRow gather the parents or children of that row's people to feed the
 * next row. Every node placed is registered through GetNodes() in a NodeContainer that holds its
 * group and row, and connectors are made only by looking those containers up, so people must be
 * placed before they can be linked. Child connectors collect in annotationItem and spouse
 * connectors in m_StubItem until SearchGenericPublisher clears them, and VisitGenericCode and
 * ChangeGenericCode scan nodes and spouse connectors for the earliest and latest dates, using
 * today for any that are missing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using Telvozo;
using Telvozo.MyFamilyTree;
using Telvozo.Stubs;
using Telvozo.Watchers;
using MyFamilyTree.Configurations;
using MyFamilyTree.Identifiers;

namespace Telvozo.Records
{
    partial class FamilyChartBuilder : ChartLogicBase
    {
        #region Fields

        /// <summary>
        /// Child connectors made by ReflectContainer. A connector is added only when the list does
        /// not already contain an equal one. ResolveContainer hands out this same list, and
        /// SearchGenericPublisher clears it.
        /// </summary>
        private readonly List<ChildFamilyConnector> annotationItem = new List<ChildFamilyConnector>();

        /// <summary>
        /// Spouse connectors made by CalcContainer, added without any duplicate check.
        /// RestartContainer returns this list itself, and both date-range methods read it, so the
        /// range depends on which links exist when they run.
        /// </summary>
        private readonly List<MarriedFamilyConnector> m_StubItem = new List<MarriedFamilyConnector>();

        /// <summary>
        /// Gender of the last person passed to CountContext. It is static, so a CountContext call
        /// on any builder changes it for every builder. AwakeGenericInitializer compares relatives
        /// against it while the filter is switched on.
        /// </summary>
        private static Gender paramItem;

        /// <summary>
        /// Switches the gender filter on. CountContext sets it to true only when LoginAnnotation()
        /// is true and the focus person is Male or Female; in every other case the filter lets
        /// everyone through. ReflectContainer also copies it onto each child connector.
        /// </summary>
        private static bool m_BridgeItem;

        /// <summary>
        /// Node filter used when collecting parents. It keeps Related and Primary nodes, and keeps
        /// Spouse nodes too when DisplaySpouseAncestors is set.
        /// </summary>
        private static readonly Func<Node, bool> schemaItem;

        /// <summary>
        /// Stricter node filter used when collecting children. It keeps only Related and Primary
        /// nodes, so spouse nodes never add children to the next row.
        /// </summary>
        private static readonly Func<Node, bool> _ServiceItem;

        /// <summary>
        /// Gender filter applied to every relative list in this class: parents, children, spouses
        /// and both kinds of siblings.
        /// </summary>
        private static readonly Func<Person, bool> _ErrorItem;

        /// <summary>
        /// Returns OrderedParents; used by InvokeContext.
        /// </summary>
        private static readonly Func<Person, List<Person>> _PrototypeItem;

        /// <summary>
        /// Returns OrderedNaturalParents; used by WriteContext.
        /// </summary>
        private static readonly Func<Person, List<Person>> _PredicateItem;

        /// <summary>
        /// Returns Children; used by EnableContext.
        /// </summary>
        private static readonly Func<Person, List<Person>> m_InvocationItem;

        /// <summary>
        /// Returns NaturalChildren; used by RateContext.
        /// </summary>
        private static readonly Func<Person, List<Person>> _ProcessItem;
        #endregion

        /// <summary>
        /// Runs PublishFailureQueue before anything else, then binds the static filters and
        /// selectors to methods of the one shared ClassParamWorker instance. The first read of
        /// serviceCustomer runs ClassParamWorker's static constructor, which creates that instance,
        /// so the delegates are never bound to null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static FamilyChartBuilder()
        {
            PublishFailureQueue();
            schemaItem = ClassParamWorker.serviceCustomer.SetGenericInitializer;
            _ServiceItem = ClassParamWorker.serviceCustomer.InitGenericInitializer;
            _ErrorItem = ClassParamWorker.serviceCustomer.AwakeGenericInitializer;
            _PrototypeItem = ClassParamWorker.serviceCustomer.RunGenericInitializer;
            _PredicateItem = ClassParamWorker.serviceCustomer.ReflectGenericInitializer;
            m_InvocationItem = ClassParamWorker.serviceCustomer.PostGenericInitializer;
            _ProcessItem = ClassParamWorker.serviceCustomer.PopGenericInitializer;
        }

        #region Methods
        /// <summary>
        /// Returns the live child-connector list, not a copy. Later changes made by this builder,
        /// including the clear in SearchGenericPublisher, show through to whoever holds it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal List<ChildFamilyConnector> ResolveContainer()
        {
            return annotationItem;
        }

        /// <summary>
        /// Returns the live spouse-connector list, with the same sharing as ResolveContainer.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal List<MarriedFamilyConnector> RestartContainer()
        {
            return m_StubItem;
        }

        /// <summary>
        /// Earliest date on the chart: the minimum over every placed person's birth and death
        /// dates, the marriage dates of current spouse links and the divorce dates of all other
        /// spouse links. Any missing date counts as today. For example, births of 1900.5 and none
        /// give a birth minimum of 1900.5, while a category with no dates at all yields today. With
        /// no spouse links, DefaultIfEmpty feeds in a single null connector, which the dispatcher
        /// also maps to today. With no nodes at all, the outer DefaultIfEmpty adds 0.0 instead.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override double VisitGenericCode()
        {
            // The fallback must be set before the selectors run, because they return it for every
            // missing date.
            MapperOrderDispatcher dispatcher = new MapperOrderDispatcher();
            dispatcher.bridgeCustomer = SetFailureReponse();
            double birthMin = GetNodes().Select<NodeContainer, double>(dispatcher.StartGenericSystem).DefaultIfEmpty().Min();
            double deathMin = GetNodes().Select<NodeContainer, double>(dispatcher.QueryGenericSystem).DefaultIfEmpty().Min();
            double marriageMin = m_StubItem.DefaultIfEmpty().Select<MarriedFamilyConnector, double>(dispatcher.ConcatGenericSystem).DefaultIfEmpty().Min();
            double divorceMin = m_StubItem.DefaultIfEmpty().Select<MarriedFamilyConnector, double>(dispatcher.InvokeGenericSystem).DefaultIfEmpty().Min();
            return new double[] { birthMin, deathMin, divorceMin, marriageMin }.Min();
        }

        /// <summary>
        /// Latest date, computed the same way as VisitGenericCode but with Max in place of Min and
        /// the same fallback of today. Because missing dates become today, the result is never
        /// earlier than today whenever any date is missing or there are no spouse links.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override double ChangeGenericCode()
        {
            // The factory's fallback must be set before the selectors below read it.
            CandidateServiceFactory factory = new CandidateServiceFactory();
            factory._SchemaCustomer = SetFailureReponse();
            double birthMax = GetNodes().Select<NodeContainer, double>(factory.WriteGenericSystem).DefaultIfEmpty().Max();
            double deathMax = GetNodes().Select<NodeContainer, double>(factory.EnableGenericSystem).DefaultIfEmpty().Max();
            double marriageMax = m_StubItem.DefaultIfEmpty().Select<MarriedFamilyConnector, double>(factory.RateGenericSystem).DefaultIfEmpty().Max();
            double divorceMax = m_StubItem.DefaultIfEmpty().Select<MarriedFamilyConnector, double>(factory.MapGenericSystem).DefaultIfEmpty().Max();
            return new double[] { birthMax, deathMax, divorceMax, marriageMax }.Max();
        }

        /// <summary>
        /// Collects the parents of a row's people to build the row above. It flattens every group's
        /// nodes and keeps Related and Primary nodes, plus Spouse nodes when DisplaySpouseAncestors
        /// is on. It then takes each node person's OrderedParents, applies the gender filter and
        /// drops repeats, so a parent shared by two siblings in the row appears once. The group and
        /// node selectors are cached in ClassParamWorker's static fields on the first call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal List<Person> InvokeContext(FamilyRow row)
        {
            return row.Groups.SelectMany(FamilyChartBuilder.ClassParamWorker.m_ErrorCustomer
                ?? (FamilyChartBuilder.ClassParamWorker.m_ErrorCustomer = FamilyChartBuilder.ClassParamWorker.serviceCustomer.ForgotGenericSystem))
                .Where(schemaItem).Select(FamilyChartBuilder.ClassParamWorker._PrototypeCustomer
                    ?? (FamilyChartBuilder.ClassParamWorker._PrototypeCustomer = FamilyChartBuilder.ClassParamWorker.serviceCustomer.CloneGenericSystem))
                        .SelectMany(_PrototypeItem).Where(_ErrorItem).Distinct().ToList();
        }

        /// <summary>
        /// Same as InvokeContext but follows OrderedNaturalParents, so adoptive or other
        /// non-natural parents are left out. It uses its own pair of cached selectors.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal List<Person> WriteContext(FamilyRow instance)
        {
            return instance.Groups.SelectMany(FamilyChartBuilder.ClassParamWorker.m_PredicateCustomer
                ?? (FamilyChartBuilder.ClassParamWorker.m_PredicateCustomer = FamilyChartBuilder.ClassParamWorker.serviceCustomer.DisableGenericSystem))
                .Where(schemaItem).Select(FamilyChartBuilder.ClassParamWorker.invocationCustomer
                    ?? (FamilyChartBuilder.ClassParamWorker.invocationCustomer = FamilyChartBuilder.ClassParamWorker.serviceCustomer.CountGenericSystem))
                        .SelectMany(_PredicateItem).Where(_ErrorItem).Distinct().ToList();
        }

        /// <summary>
        /// Collects the children of a row's Related and Primary nodes, gender-filtered and without
        /// repeats. Take applies to the combined list, not to each parent: with MaxChildren 3 and
        /// parents A (c1, c2) and B (c3, c4), only c1, c2 and c3 are kept.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal List<Person> EnableContext(FamilyRow asset)
        {
            return asset.Groups.SelectMany(FamilyChartBuilder.ClassParamWorker._ProcessCustomer
                ?? (FamilyChartBuilder.ClassParamWorker._ProcessCustomer = FamilyChartBuilder.ClassParamWorker.serviceCustomer.ComputeGenericSystem))
                .Where(_ServiceItem).Select(FamilyChartBuilder.ClassParamWorker.m_AccountCustomer
                    ?? (FamilyChartBuilder.ClassParamWorker.m_AccountCustomer = FamilyChartBuilder.ClassParamWorker.serviceCustomer.RevertGenericSystem))
                        .SelectMany(m_InvocationItem).Where(_ErrorItem).Distinct().Take(ChartDisplaySettings.MaxChildren).ToList();
        }

        /// <summary>
        /// NaturalChildren counterpart of EnableContext, with the same row-wide MaxChildren cap and
        /// the same Related/Primary node filter.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal List<Person> RateContext(FamilyRow res)
        {
            return res.Groups.SelectMany(FamilyChartBuilder.ClassParamWorker._WriterCustomer
                ?? (FamilyChartBuilder.ClassParamWorker._WriterCustomer =
                FamilyChartBuilder.ClassParamWorker.serviceCustomer.OrderGenericInitializer))
                .Where(_ServiceItem).Select(FamilyChartBuilder.ClassParamWorker.structCustomer
                    ?? (FamilyChartBuilder.ClassParamWorker.structCustomer = FamilyChartBuilder.ClassParamWorker.serviceCustomer.SetupGenericInitializer))
                        .SelectMany(_ProcessItem).Where(_ErrorItem).Distinct().Take(ChartDisplaySettings.MaxChildren).ToList();
        }

        /// <summary>
        /// Current, engaged and unmarried spouses together, gender-filtered and without repeats,
        /// then ordered from the latest marriage date down and cut to MaxSpouses. The sort key is
        /// double.MaxValue when no marriage date is known, so undated partners come first and are
        /// the last to be cut. Returns null for a null person.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal List<Person> MapContext(Person asset)
        {
            // The helper carries the person into the sort-key delegate, which needs both partners
            // to find their relationship.
            FamilyChartBuilder.PublisherAnnotationWatcher _publisherAnnotationWatcher = new FamilyChartBuilder.PublisherAnnotationWatcher();
            _publisherAnnotationWatcher.person = asset;
            if (_publisherAnnotationWatcher.person == null)
            {
                return null;
            }
            return _publisherAnnotationWatcher.person.CurrentSpouses.Concat(_publisherAnnotationWatcher.person.EngagedSpouses).Concat(_publisherAnnotationWatcher.person.UnmarriedSpouses).Where(_ErrorItem).Distinct().OrderByDescending<Person, double>(_publisherAnnotationWatcher.CalcGenericInitializer).Take(ChartDisplaySettings.MaxSpouses).ToList();
        }

        /// <summary>
        /// PreviousSpouses only, with the same gender filter, ordering by marriage date, MaxSpouses
        /// cap and null handling as MapContext.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal List<Person> ForgotContext(Person last)
        {
            FamilyChartBuilder.MappingErrorMessage _mappingErrorMessage = new FamilyChartBuilder.MappingErrorMessage();
            _mappingErrorMessage.person = last;
            Person person = _mappingErrorMessage.person;
            if (person == null)
            {
                return null;
            }
            return person.PreviousSpouses.Where(_ErrorItem).Distinct().OrderByDescending<Person, double>(_mappingErrorMessage.ResolveGenericInitializer).Take(ChartDisplaySettings.MaxSpouses).ToList();
        }

        /// <summary>
        /// Natural siblings, gender-filtered, without repeats and capped at MaxSiblings. A null
        /// person gives null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal List<Person> CloneContext(Person item)
        {
            if (item == null)
            {
                return null;
            }
            return item.NaturalSiblings.Where(_ErrorItem).Distinct().Take(ChartDisplaySettings.MaxSiblings).ToList();
        }

        /// <summary>
        /// Half siblings with the same filter, cap and null handling as CloneContext.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal List<Person> DisableContext(Person param)
        {
            if (param == null)
            {
                return null;
            }
            return param.HalfSiblings.Where(_ErrorItem).Distinct().Take(ChartDisplaySettings.MaxSiblings).ToList();
        }

        /// <summary>
        /// Builds the focus person's row. It first stores that person's gender and decides whether
        /// the gender filter is on, so every relative list built afterwards, here and in later
        /// calls, is filtered against this person. The person must not be null, because its Biology
        /// is read before anything else. The Primary node uses scale cfg, and siblings and spouses
        /// use scale control. Groups join the row as spouses, then primary, then siblings; the
        /// primary group is always added, and the other two only when they hold nodes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public FamilyRow CountContext(Person setup, double cfg, double control)
        {
            FamilyGroup primaryGroup = new FamilyGroup();
            FamilyGroup spouseGroup = new FamilyGroup();
            FamilyGroup siblingGroup = new FamilyGroup();
            FamilyRow familyRow = new FamilyRow();
            // For example, with the filter on and a Female focus person, later lists keep only
            // Female, Other, Unknown and NotYetKnown relatives.
            paramItem = ResolveFailureReponse(StartFailureReponse(setup));
            m_BridgeItem = NewFailureReponse() && (paramItem == Gender.Male || paramItem == Gender.Female);

            FamilyNode familyNode = new FamilyNode();
            // These helpers set the same four node properties that the object initializers
            // elsewhere set directly.
            MapFailureReponse(familyNode, ReadFailureReponse());
            ManageFailureReponse(familyNode, setup);
            RemoveFailureReponse(familyNode, NodeType.Primary);
            VerifyFailureReponse(familyNode, cfg);
            LoginFailureReponse(primaryGroup, familyNode);
            GetNodes().Add(new NodeContainer(familyNode, primaryGroup, familyRow));

            // Natural siblings become Sibling nodes and half siblings become SiblingLeft nodes,
            // all in the one sibling group.
            if (WriteFailureReponse())
            {
                SetupContainer(familyRow, siblingGroup, CloneContext(setup), NodeType.Sibling, control);
                if (CheckFailureReponse())
                {
                    SetupContainer(familyRow, siblingGroup, DisableContext(setup), NodeType.SiblingLeft, control);
                }
            }

            // Both spouse lists are collected so that PostContainer can link the focus person to
            // each of them afterwards.
            List<Person> spouses = new List<Person>();
            if (RateFailureReponse())
            {
                List<Person> currentSpouses = MapContext(setup);
                spouses.AddRange(currentSpouses);
                SetContainer(familyRow, spouseGroup, currentSpouses, control);
            }
            if (InstantiateFailureReponse())
            {
                List<Person> previousSpouses = ForgotContext(setup);
                spouses.AddRange(previousSpouses);
                SetContainer(familyRow, spouseGroup, previousSpouses, control);
            }
            // Reversing puts previous spouses before current ones and flips the date order within
            // each list: for example, [C1, C2, P1] becomes [P1, C2, C1].
            if (spouseGroup.Nodes.Any())
            {
                ForgotFailureReponse(spouseGroup);
                CalculateFailureReponse(familyRow, spouseGroup);
            }
            // Spouse nodes are already registered, so links can be made before the groups join the
            // row. With no group given, the lookups use only the row. Only the first spouse in the
            // list gets true as the connector's last argument.
            PostContainer(spouses, setup, familyRow, null);
            CalculateFailureReponse(familyRow, primaryGroup);
            if (siblingGroup.Nodes.Any())
            {
                CalculateFailureReponse(familyRow, siblingGroup);
            }
            return familyRow;
        }

        /// <summary>
        /// Builds a row with one group per person in ident. A person who is also in pred becomes a
        /// Related node. Anyone else is skipped unless DisplayNonBiologicals and map3stop are both
        /// true, in which case they become an Adopted node. Person nodes use scale helper and
        /// spouse nodes use pred2. Spouses are added only under ShowSpouses and their own flags and
        /// are linked within this group, and then the person is linked to any parents that pass
        /// ContainsPerson.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public FamilyRow ComputeContext(List<Person> ident, List<Person> pred, double helper, double pred2, bool map3stop)
        {
            FamilyRow familyRow = new FamilyRow();
            foreach (Person item in ident)
            {
                FamilyGroup familyGroup = new FamilyGroup();
                NodeType nodeType = NodeType.Related;
                if (!pred.Contains(item))
                {
                    if (!(ChartDisplaySettings.DisplayNonBiologicals && map3stop))
                    {
                        continue;
                    }
                    nodeType = NodeType.Adopted;
                }
                FamilyNode item2 = new FamilyNode
                {
                    DisplayPhotos = ChartDisplaySettings.DisplayPhotos,
                    Person = item,
                    NodeType = nodeType,
                    Scale = helper
                };
                familyGroup.Add(item2);
                GetNodes().Add(new NodeContainer(item2, familyGroup, familyRow));
                if (ChartDisplaySettings.ShowSpouses)
                {
                    List<Person> list = new List<Person>();
                    if (ChartDisplaySettings.DisplayCurrentSpouse)
                    {
                        List<Person> list2 = this.MapContext(item);
                        list.AddRange(list2);
                        this.SetContainer(familyRow, familyGroup, list2, pred2);
                    }
                    if (ChartDisplaySettings.DisplayPreviousSpouses)
                    {
                        List<Person> list3 = this.ForgotContext(item);
                        list.AddRange(list3);
                        this.SetContainer(familyRow, familyGroup, list3, pred2);
                    }
                    this.PostContainer(list, item, familyRow, familyGroup);
                }
                this.AwakeContainer(item);
                // The group was filled person first, then spouses, so reversing turns [P, S1, S2]
                // into [S2, S1, P].
                familyGroup.Reverse();
                familyRow.Add(familyGroup);
            }
            return familyRow;
        }

        /// <summary>
        /// Builds a row from config with the same Related/Adopted rule as ComputeContext. Each
        /// group can also get aunts and uncles and half siblings, and its direction is chosen per
        /// person by OrderContainer. Spouses and natural siblings who are themselves in config are
        /// left out, since they already have their own group in this row; half siblings are not
        /// filtered that way. Each person and their spouses are linked to their children, and after
        /// the loop every pair in config with a spouse relationship is linked.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public FamilyRow RevertContext(List<Person> config, List<Person> second, double temp, double asset2, bool containst3)
        {
            FamilyRow familyRow = new FamilyRow();
            // Counter for OrderContainer. It advances for every person, including those skipped
            // below, so its parity follows positions in config.
            int cont = 0;
            foreach (Person current in config)
            {
                FamilyGroup familyGroup = new FamilyGroup();
                // Called before the skip test so that the counter stays in step with the config
                // indexes.
                bool util = OrderContainer(config, ref cont, current);
                NodeType nodeType = NodeType.Related;
                if (!second.Contains(current))
                {
                    if (!(ChartDisplaySettings.DisplayNonBiologicals && containst3))
                    {
                        continue;
                    }
                    nodeType = NodeType.Adopted;
                }
                FamilyNode familyNode = new FamilyNode
                {
                    DisplayPhotos = ChartDisplaySettings.DisplayPhotos,
                    Person = current,
                    NodeType = nodeType,
                    Scale = temp
                };
                familyGroup.Add(familyNode);
                GetNodes().Add(new NodeContainer(familyNode, familyGroup, familyRow));
                List<Person> list = new List<Person>();
                if (ChartDisplaySettings.DisplayCurrentSpouse)
                {
                    // Except keeps MapContext's order but drops spouses listed in config, as well
                    // as any repeats.
                    list.AddRange(this.MapContext(current).Except(config));
                    this.SetContainer(familyRow, familyGroup, list, asset2);
                }
                List<Person> list2 = new List<Person>();
                if (ChartDisplaySettings.DisplayPreviousSpouses)
                {
                    list2.AddRange(this.ForgotContext(current).Except(config));
                    this.SetContainer(familyRow, familyGroup, list2, asset2);
                }
                // Siblings appear only under DisplayAuntsUncles, and half siblings only when both
                // flags are set. When util is true, both lists are reversed and half siblings get
                // SiblingLeft instead of SiblingRight.
                if (ChartDisplaySettings.DisplayAuntsUncles)
                {
                    List<Person> list3 = this.CloneContext(current).Except(config).ToList<Person>();
                    if (util)
                    {
                        list3.Reverse();
                    }
                    this.SetupContainer(familyRow, familyGroup, list3, NodeType.Sibling, asset2);
                    if (ChartDisplaySettings.DisplayHalfSiblings)
                    {
                        List<Person> list4 = this.DisableContext(current);
                        if (util)
                        {
                            list4.Reverse();
                        }
                        this.SetupContainer(familyRow, familyGroup, list4, util ? NodeType.SiblingLeft : NodeType.SiblingRight, asset2);
                    }
                }
                // Links this person, then each shown spouse, to their children that pass
                // ContainsPerson.
                this.RunContainer(current);
                if (ChartDisplaySettings.DisplayCurrentSpouse)
                {
                    this.InitContainer(list.ToList<Person>());
                }
                if (ChartDisplaySettings.DisplayPreviousSpouses)
                {
                    this.InitContainer(list2.ToList<Person>());
                }
                // The spouse links use this group as part of the lookup scope, so they attach to
                // the nodes placed in this group.
                this.PostContainer(((IEnumerable<Person>)list).Concat(list2).ToList<Person>(), current, familyRow, familyGroup);
                // When util is true, the whole group (person, spouses and siblings) is flipped,
                // and LoginContext receives the same flag.
                if (util)
                {
                    familyGroup.Reverse();
                }
                familyGroup.LoginContext(util);
                familyRow.Add(familyGroup);
            }
            // Links every pair in config that has a spouse relationship, searched with the row
            // alone as the scope.
            this.PopContainer(config, familyRow, null);
            return familyRow;
        }

        /// <summary>
        /// Decides whether the current person's group is flipped. The default alternates by
        /// position: index 0 is true, 1 is false, 2 is true. If the person has a spouse and the
        /// next person in v is one of their spouses, the result is true; if the previous person is
        /// one of their spouses, it is false, and that later check wins. Example: with [A, B, C]
        /// and A married to B, A is true (even index, spouse next), B is false (spouse before) and
        /// C is true.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool OrderContainer(IList<Person> v, ref int cont, object util)
        {
            // Before the increment, cont holds the current index; after it, cont holds the next
            // index. So v[cont] below is the next person and v[cont - 2] is the previous one.
            bool flag = (cont++ % 2) == 0;
            bool hasSpouse = ((Person)util).HasSpouse;
            int count = v.Count;
            if (hasSpouse)
            {
                // Bounds check, because the last person has no one after them.
                if (count > cont)
                {
                    if (((Person)util).Spouses.Contains(v[cont]))
                    {
                        flag = true;
                    }
                }
            }
            // The index test requires at least one person before this one.
            if (hasSpouse && 0 <= cont - 2 && ((Person)util).Spouses.Contains(v[cont - 2]))
            {
                flag = false;
            }
            return flag;
        }

        /// <summary>
        /// Places one node of the given type and scale for each person, in input order, adds it to
        /// the group and registers it with that group and row.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetupContainer(FamilyRow v, FamilyGroup cfg, IEnumerable<Person> control, NodeType key2, double t3)
        {
            foreach (Person current in control)
            {
                FamilyNode item = new FamilyNode
                {
                    DisplayPhotos = ChartDisplaySettings.DisplayPhotos,
                    Person = current,
                    NodeType = key2,
                    Scale = t3
                };
                cfg.Add(item);
                GetNodes().Add(new NodeContainer(item, cfg, v));
            }
        }

        /// <summary>
        /// Same as SetupContainer, with the node type fixed to Spouse.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetContainer(FamilyRow last, FamilyGroup second, IEnumerable<Person> pool, double init2)
        {
            foreach (Person current in pool)
            {
                FamilyNode item = new FamilyNode
                {
                    DisplayPhotos = ChartDisplaySettings.DisplayPhotos,
                    Person = current,
                    NodeType = NodeType.Spouse,
                    Scale = init2
                };
                second.Add(item);
                GetNodes().Add(new NodeContainer(item, second, last));
            }
        }

        /// <summary>
        /// Links each given person to their children through RunContainer.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitContainer(IEnumerable<Person> param)
        {
            foreach (Person current in param)
            {
                RunContainer(current);
            }
        }

        /// <summary>
        /// Links res to each parent for which both pass ContainsPerson. The parent is the
        /// connector's source, and true is passed as the last flag. The helper object carries this
        /// builder and res into the filter, and its cached delegate lives only for this call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AwakeContainer(Person res)
        {
            FamilyChartBuilder.TokenizerCustomer _TokenizerCustomer = new FamilyChartBuilder.TokenizerCustomer();
            _TokenizerCustomer.collectionCustomer = this;
            _TokenizerCustomer._BroadcasterCustomer = res;
            using (IEnumerator<Person> enumerator = _TokenizerCustomer._BroadcasterCustomer.Parents.Where(_TokenizerCustomer.threadCustomer ?? (_TokenizerCustomer.threadCustomer = _TokenizerCustomer.ConnectGenericInitializer)).GetEnumerator())
            {
                // Advances the enumerator, so the loop ends once the filtered sequence is
                // exhausted.
                while (CountFailureReponse(enumerator))
                {
                    Person current = enumerator.Current;
                    // The relationship is taken from the parent's side and cast. A null result
                    // makes ReflectContainer do nothing.
                    ReflectContainer(current, _TokenizerCustomer._BroadcasterCustomer, (ChildRelationship)InvokeFailureReponse(current, _TokenizerCustomer._BroadcasterCustomer), true);
                }
            }
        }

        /// <summary>
        /// Counterpart of AwakeContainer from the parent's side. It links person to each child that
        /// passes ContainsPerson and passes false as the last flag.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RunContainer(Person person)
        {
            FamilyChartBuilder.ConnectionCustomer _ConnectionCustomer = new FamilyChartBuilder.ConnectionCustomer();
            _ConnectionCustomer.proxyCustomer = this;
            _ConnectionCustomer.adapterCustomer = person;
            using (IEnumerator<Person> enumerator = _ConnectionCustomer.adapterCustomer.Children.Where(_ConnectionCustomer.m_FilterCustomer ?? (_ConnectionCustomer.m_FilterCustomer = _ConnectionCustomer.RestartGenericInitializer)).GetEnumerator())
            {
                while (CountFailureReponse(enumerator))
                {
                    Person current = enumerator.Current;
                    ReflectContainer(_ConnectionCustomer.adapterCustomer, current, (ChildRelationship)InvokeFailureReponse(_ConnectionCustomer.adapterCustomer, current), false);
                }
            }
        }

        /// <summary>
        /// Creates a child connector from task's container to every node container whose person has
        /// the same Id as attr. A child placed more than once therefore gets one connector per
        /// placement. Nothing happens if either person or the relationship is null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ReflectContainer(Person task, Person attr, ChildRelationship temp, bool rejectpred2)
        {
            FamilyChartBuilder.SerializerErrorMessage _SerializerErrorMessage = new FamilyChartBuilder.SerializerErrorMessage();
            _SerializerErrorMessage.itemCustomer = attr;
            if (task == null || _SerializerErrorMessage.itemCustomer == null || temp == null)
            {
                return;
            }
            // The parent's container is looked up by person alone, and that single container is
            // the source of every connector made below.
            NodeContainer nodeContainer = this.GetNodeContainer(task);
            using (IEnumerator<NodeContainer> enumerator = GetNodes().Where(_SerializerErrorMessage.AddGenericInitializer).GetEnumerator())
            {
                while (CountFailureReponse(enumerator))
                {
                    NodeContainer current = enumerator.Current;
                    ChildFamilyConnector item = new ChildFamilyConnector(nodeContainer, current);
                    // The modifier comes from the relationship. The other values come from display
                    // settings, the static gender-filter switch and the caller's flag.
                    AssetFailureQueue(item, RevertFailureReponse(temp));
                    ChangeFailureQueue(item, PrepareFailureQueue());
                    DefineFailureQueue(item, m_BridgeItem);
                    PatchFailureQueue(item, DeleteFailureQueue());
                    StopFailureQueue(item, rejectpred2);
                    // Contains relies on the connector type's own equality, so a connector equal
                    // to one already listed is dropped.
                    if (annotationItem.Contains(item))
                    {
                        continue;
                    }
                    annotationItem.Add(item);
                }
            }
        }

        /// <summary>
        /// Links vis to each spouse in first, using vis's spouse relationship to that spouse. With
        /// vis null, every relationship is null and nothing is linked. The last argument is true
        /// only for the first item: for [S1, S2, S3] it is true, false, false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PostContainer(IEnumerable<Person> first, Person vis, LocationElement pool, LocationElement map2)
        {
            int num = 0;
            foreach (Person current in first)
            {
                this.CalcContainer(pool, map2, vis, current, vis == null ? null : vis.GetSpouseRelationship(current), (num <= 0));
                num++;
            }
        }

        /// <summary>
        /// Visits each unordered pair once. For 3 people the pairs are (0,1), (0,2) and (1,2), or
        /// n(n-1)/2 pairs in all. Pairs with no spouse relationship are skipped inside
        /// CalcContainer.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PopContainer(IList<Person> value, LocationElement ord, LocationElement pool)
        {
            for (int cont = 0; cont < value.Count; cont++)
            {
                Person person3 = value[cont];
                for (int j = cont + 1; j < value.Count; j++)
                {
                    Person person4 = value[j];
                    this.CalcContainer(ord, pool, person3, person4, person3.GetSpouseRelationship(person4), true);
                }
            }
        }

        /// <summary>
        /// Makes one spouse connector between the containers of tag and def2. The containers are
        /// looked up in value alone when cust is null, or in value and cust together otherwise. If
        /// any input is null or either container is not found, nothing is added. Unlike child
        /// connectors, spouse connectors are added without a duplicate check.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CalcContainer(LocationElement value, LocationElement cust, Person tag, Person def2, SpouseRelationship reg3, bool istoken4 = true)
        {
            if (tag == null || def2 == null || reg3 == null)
            {
                return;
            }
            NodeContainer primaryContainer = cust == null ? this.GetNodeContainer(tag, value) : this.GetNodeContainer(tag, value, cust);
            NodeContainer secondaryContainer = cust == null ? this.GetNodeContainer(def2, value) : this.GetNodeContainer(def2, value, cust);
            if (primaryContainer == null || secondaryContainer == null)
            {
                return;
            }
            MarriedFamilyConnector marriedFamilyConnector = new MarriedFamilyConnector(primaryContainer, secondaryContainer, istoken4);
            PostFailureQueue(marriedFamilyConnector, ConcatFailureQueue());
            CallFailureQueue(marriedFamilyConnector, CompareFailureQueue());
            m_StubItem.Add(marriedFamilyConnector);
        }

        /// <summary>
        /// Runs the base first, then empties both connector lists in place. Callers that still hold
        /// the lists from ResolveContainer or RestartContainer will see them empty.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SearchGenericPublisher()
        {
            base.SearchGenericPublisher();
            CreateFailureQueue(m_StubItem);
            InterruptFailureQueue(annotationItem);
        }

        /// <summary>
        /// Today as a double date value; this is the fallback for every missing date in the range
        /// scans.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double SetFailureReponse()
        {
            return Telvozo.Watchers.CalendarDateHelpers.Today();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool SelectFailureReponse()
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool LogoutFailureReponse()
        {
            return false;
        }

        /// <summary>
        /// Cast helpers. Each takes object and casts it, so passing the wrong type throws
        /// InvalidCastException, and a null argument throws NullReferenceException when its member
        /// is read.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object StartFailureReponse(object a)
        {
            return ((Person)a).Biology;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Gender ResolveFailureReponse(object a)
        {
            return ((Biology)a).Gender;
        }

        /// <summary>
        /// Gates the gender filter in CountContext, together with the focus person's gender.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool NewFailureReponse()
        {
            return ChartDisplaySettings.LoginAnnotation();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ReadFailureReponse()
        {
            return ChartDisplaySettings.DisplayPhotos;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void MapFailureReponse(object a, bool isvalue)
        {
            ((FamilyNode)a).DisplayPhotos = isvalue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ManageFailureReponse(object a, object b)
        {
            ((Node)a).Person = (Person)b;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RemoveFailureReponse(object a, NodeType param)
        {
            ((Node)a).NodeType = param;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void VerifyFailureReponse(object a, double instance)
        {
            ((Node)a).Scale = instance;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void LoginFailureReponse(object a, object b)
        {
            ((Group)a).Add((Node)b);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool WriteFailureReponse()
        {
            return ChartDisplaySettings.DisplaySiblings;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CheckFailureReponse()
        {
            return ChartDisplaySettings.DisplayHalfSiblings;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool RateFailureReponse()
        {
            return ChartDisplaySettings.DisplayCurrentSpouse;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool InstantiateFailureReponse()
        {
            return ChartDisplaySettings.DisplayPreviousSpouses;
        }

        /// <summary>
        /// Reverses the group in place; CountContext uses it on the spouse group.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ForgotFailureReponse(object a)
        {
            ((Group)a).Reverse();
        }

        /// <summary>
        /// Appends a group to the row, so the order of these calls in CountContext sets the order
        /// of its groups.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CalculateFailureReponse(object a, object b)
        {
            ((GroupCollection)a).Add((Group)b);
        }

        /// <summary>
        /// Returns the parent's relationship to the child as object; callers cast it to
        /// ChildRelationship.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InvokeFailureReponse(object a, object b)
        {
            return ((Person)a).GetChildRelationship((Person)b);
        }

        /// <summary>
        /// Advances the enumerator and returns false once the sequence is exhausted.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CountFailureReponse(object a)
        {
            return ((System.Collections.IEnumerator)a).MoveNext();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RegisterFailureReponse(object a)
        {
            ((IDisposable)a).Dispose();
        }

        /// <summary>
        /// Reads the modifier that AssetFailureQueue copies onto each child connector.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static ParentChildModifier RevertFailureReponse(object a)
        {
            return ((ChildRelationship)a).ParentChildModifier;
        }

        /// <summary>
        /// Setter helpers that copy one value or flag onto a connector, as listed in
        /// ReflectContainer and CalcContainer.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AssetFailureQueue(object a, ParentChildModifier res)
        {
            ((ChildFamilyConnector)a).DisableClient(res);
        }

        /// <summary>
        /// This setting, like those read by DeleteFailureQueue, ConcatFailureQueue and
        /// CompareFailureQueue, becomes a connector flag.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool PrepareFailureQueue()
        {
            return ChartDisplaySettings.SelectAnnotation();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ChangeFailureQueue(object a, bool overridev)
        {
            ((ChildFamilyConnector)a).MapClient(overridev);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DefineFailureQueue(object a, bool writelast)
        {
            ((ChildFamilyConnector)a).WriteClient(writelast);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool DeleteFailureQueue()
        {
            return ChartDisplaySettings.SetOrder();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PatchFailureQueue(object a, bool acceptreference)
        {
            ((ChildFamilyConnector)a).QueryClient(acceptreference);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void StopFailureQueue(object a, bool isfirst)
        {
            ((ChildFamilyConnector)a).ValidateClient(isfirst);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ConcatFailureQueue()
        {
            return ChartDisplaySettings.ConnectOrder();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PostFailureQueue(object a, bool isvalue)
        {
            ((MarriedFamilyConnector)a).PopCreator(isvalue);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CompareFailureQueue()
        {
            return ChartDisplaySettings.PrintOrder();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CallFailureQueue(object a, bool evaluatev)
        {
            ((MarriedFamilyConnector)a).ConnectCreator(evaluatev);
        }

        /// <summary>
        /// Clears the spouse-connector list in place; the next one clears the child-connector list.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CreateFailureQueue(object a)
        {
            ((List<MarriedFamilyConnector>)a).Clear();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InterruptFailureQueue(object a)
        {
            ((List<ChildFamilyConnector>)a).Clear();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PublishFailureQueue()
        {
            ContextPublisherStub.VerifyFailureUtils();
        }
        #endregion

        private sealed partial class MapperOrderDispatcher
        {
            /// <summary>
            /// Fallback returned for every missing date. VisitGenericCode sets it to today before
            /// use, and it stays 0 if it is never set. This type's methods read dates through
            /// DisplayDate.FirstDate.
            /// </summary>
            public double bridgeCustomer;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public MapperOrderDispatcher()
            {
                RunFailureInstance();
                FillFailureInstance(this);
            }

            internal static void FillFailureInstance(object instance)
            {
            }

            #region Methods
            /// <summary>
            /// Birth date of the container's person, read through DisplayDate.FirstDate. A null
            /// date at either level gives the fallback.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal double StartGenericSystem(NodeContainer asset)
            {
                CustomDate birthDate = (CustomDate)LogoutFailureInstance(SelectFailureInstance(PrintFailureInstance(asset)));
                CustomDate displayDate = birthDate == null ? null : birthDate.DisplayDate;
                double? firstDate = displayDate == null ? null : displayDate.FirstDate;
                return firstDate ?? bridgeCustomer;
            }

            /// <summary>
            /// Death date, read through the same chain with the same fallback.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal double QueryGenericSystem(NodeContainer asset)
            {
                CustomDate deathDate = (CustomDate)SetFailureInstance(SelectFailureInstance(PrintFailureInstance(asset)));
                CustomDate displayDate = deathDate == null ? null : deathDate.DisplayDate;
                double? firstDate = displayDate == null ? null : displayDate.FirstDate;
                return firstDate ?? bridgeCustomer;
            }

            /// <summary>
            /// Marriage date of a current spouse link. A null connector, a link with no
            /// relationship and a link that is not current all give the fallback, so former
            /// marriages never set the minimum.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal double ConcatGenericSystem(MarriedFamilyConnector last)
            {
                if (last == null)
                {
                    return bridgeCustomer;
                }
                SpouseRelationship relationship = last.Relationship;
                if (relationship == null || !relationship.IsCurrent)
                {
                    return bridgeCustomer;
                }
                Fact marriage = (Fact)ResolveFailureInstance(StartFailureInstance(last));
                CustomDate factDate = marriage == null ? null : marriage.FactDate;
                CustomDate displayDate = factDate == null ? null : factDate.DisplayDate;
                double? firstDate = displayDate == null ? null : displayDate.FirstDate;
                return firstDate ?? bridgeCustomer;
            }

            /// <summary>
            /// Divorce date, read only for links that are not current; this is the opposite case to
            /// ConcatGenericSystem. For a current link the fallback is returned even if a divorce
            /// fact exists.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal double InvokeGenericSystem(MarriedFamilyConnector connector)
            {
                SpouseRelationship relationship = connector == null ? null : connector.Relationship;
                if (relationship == null || NewFailureInstance(StartFailureInstance(connector)))
                {
                    return bridgeCustomer;
                }
                Fact divorce = (Fact)ReadFailureInstance(StartFailureInstance(connector));
                CustomDate factDate = divorce == null ? null : divorce.FactDate;
                CustomDate displayDate = factDate == null ? null : factDate.DisplayDate;
                double? firstDate = displayDate == null ? null : displayDate.FirstDate;
                return firstDate ?? bridgeCustomer;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void RunFailureInstance()
            {
                ContextPublisherStub.VerifyFailureUtils();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool ComputeFailureInstance()
            {
                return true;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool PushFailureInstance()
            {
                return false;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object PrintFailureInstance(object a)
            {
                return ((NodeContainer)a).Node;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object SelectFailureInstance(object a)
            {
                return ((Node)a).Person;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object LogoutFailureInstance(object a)
            {
                return ((Person)a).BirthDate;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object SetFailureInstance(object a)
            {
                return ((Person)a).DeathDate;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object StartFailureInstance(object a)
            {
                return ((MarriedFamilyConnector)a).Relationship;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object ResolveFailureInstance(object a)
            {
                return ((SpouseRelationship)a).PrimaryMarriage;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool NewFailureInstance(object a)
            {
                return ((SpouseRelationship)a).IsCurrent;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object ReadFailureInstance(object a)
            {
                return ((SpouseRelationship)a).PrimaryDivorce;
            }
            #endregion
        }

        private sealed partial class CandidateServiceFactory
        {
            #region Fields
            /// <summary>
            /// Fallback for ChangeGenericCode, set to today before use; it is 0 if never set.
            /// </summary>
            public double _SchemaCustomer;
            #endregion

            [MethodImpl(MethodImplOptions.NoInlining)]
            public CandidateServiceFactory()
            {
                RemoveFailureInstance();
                VerifyFailureInstance(this);
            }

            internal static void VerifyFailureInstance(object instance)
            {
            }

            #region Methods
            /// <summary>
            /// Mirrors StartGenericSystem for the maximum scan: the birth date, or the fallback.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal double WriteGenericSystem(NodeContainer param)
            {
                CustomDate birthDate = (CustomDate)CheckFailureInstance(WriteFailureInstance(LoginFailureInstance(param)));
                CustomDate displayDate = birthDate == null ? null : birthDate.DisplayDate;
                double? firstDate = displayDate == null ? null : displayDate.FirstDate;
                return firstDate ?? _SchemaCustomer;
            }

            /// <summary>
            /// Death date, or the fallback.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal double EnableGenericSystem(NodeContainer config)
            {
                CustomDate deathDate = (CustomDate)RateFailureInstance(WriteFailureInstance(LoginFailureInstance(config)));
                CustomDate displayDate = deathDate == null ? null : deathDate.DisplayDate;
                double? firstDate = displayDate == null ? null : displayDate.FirstDate;
                return firstDate ?? _SchemaCustomer;
            }

            /// <summary>
            /// Marriage date of current links only; all other cases give the fallback.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal double RateGenericSystem(MarriedFamilyConnector last)
            {
                if (last == null)
                {
                    return _SchemaCustomer;
                }
                SpouseRelationship relationship = last.Relationship;
                if (relationship == null || !relationship.IsCurrent)
                {
                    return _SchemaCustomer;
                }
                Fact marriage = (Fact)ForgotFailureInstance(InstantiateFailureInstance(last));
                CustomDate factDate = marriage == null ? null : marriage.FactDate;
                CustomDate displayDate = factDate == null ? null : factDate.DisplayDate;
                double? firstDate = displayDate == null ? null : displayDate.FirstDate;
                return firstDate ?? _SchemaCustomer;
            }

            /// <summary>
            /// Divorce date of links that are not current; current links give the fallback.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal double MapGenericSystem(MarriedFamilyConnector init)
            {
                SpouseRelationship relationship = init == null ? null : init.Relationship;
                if (relationship == null || CalculateFailureInstance(InstantiateFailureInstance(init)))
                {
                    return _SchemaCustomer;
                }
                Fact divorce = (Fact)InvokeFailureInstance(InstantiateFailureInstance(init));
                CustomDate factDate = divorce == null ? null : divorce.FactDate;
                CustomDate displayDate = factDate == null ? null : factDate.DisplayDate;
                double? firstDate = displayDate == null ? null : displayDate.FirstDate;
                return firstDate ?? _SchemaCustomer;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void RemoveFailureInstance()
            {
                ContextPublisherStub.VerifyFailureUtils();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool MapFailureInstance()
            {
                return true;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool ManageFailureInstance()
            {
                return false;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object LoginFailureInstance(object a)
            {
                return ((NodeContainer)a).Node;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object WriteFailureInstance(object a)
            {
                return ((Node)a).Person;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object CheckFailureInstance(object a)
            {
                return ((Person)a).BirthDate;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object RateFailureInstance(object a)
            {
                return ((Person)a).DeathDate;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object InstantiateFailureInstance(object a)
            {
                return ((MarriedFamilyConnector)a).Relationship;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object ForgotFailureInstance(object a)
            {
                return ((SpouseRelationship)a).PrimaryMarriage;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool CalculateFailureInstance(object a)
            {
                return ((SpouseRelationship)a).IsCurrent;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object InvokeFailureInstance(object a)
            {
                return ((SpouseRelationship)a).PrimaryDivorce;
            }
            #endregion
        }

        [Serializable]
        private sealed partial class ClassParamWorker
        {
            #region Fields
            /// <summary>
            /// Single shared instance whose methods back every static delegate in
            /// FamilyChartBuilder.
            /// </summary>
            public static readonly FamilyChartBuilder.ClassParamWorker serviceCustomer;

            /// <summary>
            /// Lazily cached delegates, each assigned on first use by one Context method. The four
            /// Group-to-Nodes delegates do the same work, as do the four Node-to-Person ones, but
            /// each is cached separately.
            /// </summary>
            public static Func<Group, IEnumerable<Node>> m_ErrorCustomer;

            public static Func<Node, Person> _PrototypeCustomer;

            public static Func<Group, IEnumerable<Node>> m_PredicateCustomer;

            public static Func<Node, Person> invocationCustomer;

            public static Func<Group, IEnumerable<Node>> _ProcessCustomer;

            public static Func<Node, Person> m_AccountCustomer;

            public static Func<Group, IEnumerable<Node>> _WriterCustomer;

            public static Func<Node, Person> structCustomer;
            #endregion

            /// <summary>
            /// Creates the shared instance, which happens before serviceCustomer is first read.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            static ClassParamWorker()
            {
                RevertFailureInstance();
                serviceCustomer = new FamilyChartBuilder.ClassParamWorker();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public ClassParamWorker()
            {
                RevertFailureInstance();
                AssetFailureProducer(this);
            }

            internal static void AssetFailureProducer(object instance)
            {
            }

            #region Methods
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal IEnumerable<Node> ForgotGenericSystem(Group task)
            {
                return task.Nodes;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal Person CloneGenericSystem(Node res)
            {
                return (Person)PrepareFailureProducer(res);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal IEnumerable<Node> DisableGenericSystem(Group ident)
            {
                return ident.Nodes;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal Person CountGenericSystem(Node instance)
            {
                return (Person)PrepareFailureProducer(instance);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal IEnumerable<Node> ComputeGenericSystem(Group spec)
            {
                return spec.Nodes;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal Person RevertGenericSystem(Node last)
            {
                return (Person)PrepareFailureProducer(last);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal IEnumerable<Node> OrderGenericInitializer(Group ident)
            {
                return ident.Nodes;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal Person SetupGenericInitializer(Node info)
            {
                return (Person)PrepareFailureProducer(info);
            }

            /// <summary>
            /// Node filter for the parent row. Related and Primary pass, and Spouse passes only
            /// with DisplaySpouseAncestors. Sibling, Adopted and any other type fail; for example,
            /// a Spouse node with that setting off returns false at the settings check.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool SetGenericInitializer(Node value)
            {
                if (ChangeFailureProducer(value) == NodeType.Related)
                {
                    return true;
                }
                if (ChangeFailureProducer(value) == NodeType.Primary)
                {
                    return true;
                }
                if (!DefineFailureProducer())
                {
                    return false;
                }
                return ChangeFailureProducer(value) == NodeType.Spouse;
            }

            /// <summary>
            /// Node filter for the child row: Related or Primary only.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool InitGenericInitializer(Node info)
            {
                return ChangeFailureProducer(info) == NodeType.Related || ChangeFailureProducer(info) == NodeType.Primary;
            }

            /// <summary>
            /// Gender filter. With the switch off, every person passes. With it on, a person passes
            /// when their gender matches the focus person's stored gender or is Other, Unknown or
            /// NotYetKnown. With a Male focus person, for example, a Female relative is dropped.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool AwakeGenericInitializer(Person def)
            {
                if (!FamilyChartBuilder.m_BridgeItem)
                {
                    return true;
                }
                Gender gender = PatchFailureProducer(DeleteFailureProducer(def));
                return gender == FamilyChartBuilder.paramItem
                    || gender == Gender.Other
                    || gender == Gender.Unknown
                    || gender == Gender.NotYetKnown;
            }

            /// <summary>
            /// Selectors that return the person's own lists; callers flatten them and remove
            /// repeats.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal List<Person> RunGenericInitializer(Person person)
            {
                return person.OrderedParents;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal List<Person> ReflectGenericInitializer(Person def)
            {
                return def.OrderedNaturalParents;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal List<Person> PostGenericInitializer(Person first)
            {
                return first.Children;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal List<Person> PopGenericInitializer(Person def)
            {
                return def.NaturalChildren;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void RevertFailureInstance()
            {
                ContextPublisherStub.VerifyFailureUtils();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool CountFailureInstance()
            {
                return true;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool RegisterFailureInstance()
            {
                return false;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object PrepareFailureProducer(object a)
            {
                return ((Node)a).Person;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static NodeType ChangeFailureProducer(object a)
            {
                return ((Node)a).NodeType;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool DefineFailureProducer()
            {
                return ChartDisplaySettings.DisplaySpouseAncestors;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object DeleteFailureProducer(object a)
            {
                return ((Person)a).Biology;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static Gender PatchFailureProducer(object a)
            {
                return ((Biology)a).Gender;
            }
            #endregion
        }

        private sealed partial class PublisherAnnotationWatcher
        {
            /// <summary>
            /// The person whose spouses MapContext is sorting; it is set before the sort key is
            /// used.
            /// </summary>
            public Person person;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public PublisherAnnotationWatcher()
            {
                PostFailureProducer();
                CompareFailureProducer(this);
            }

            internal static void CompareFailureProducer(object instance)
            {
            }

            #region Methods
            /// <summary>
            /// Sort key for MapContext: the first date of the primary marriage between reference
            /// and the stored person, read from FactDate.FirstDate rather than DisplayDate. With no
            /// relationship, marriage or date the key is double.MaxValue, so in the descending sort
            /// those partners come before all dated ones.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal double CalcGenericInitializer(Person reference)
            {
                SpouseRelationship relationship = (SpouseRelationship)CallFailureProducer(reference, person);
                Fact marriage = relationship == null ? null : relationship.PrimaryMarriage;
                CustomDate factDate = marriage == null ? null : marriage.FactDate;
                double? firstDate = factDate == null ? null : factDate.FirstDate;
                return firstDate ?? double.MaxValue;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void PostFailureProducer()
            {
                ContextPublisherStub.VerifyFailureUtils();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool StopFailureProducer()
            {
                return true;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool ConcatFailureProducer()
            {
                return false;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object CallFailureProducer(object a, object b)
            {
                return ((Person)a).GetSpouseRelationship((Person)b);
            }
            #endregion
        }

        private sealed partial class MappingErrorMessage
        {
            /// <summary>
            /// Same role as PublisherAnnotationWatcher.person, for the previous spouses sorted by
            /// ForgotContext.
            /// </summary>
            public Person person;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public MappingErrorMessage()
            {
                PublishFailureProducer();
                AddFailureProducer(this);
            }

            internal static void AddFailureProducer(object instance)
            {
            }

            #region Methods
            /// <summary>
            /// Sort key for ForgotContext, computed like CalcGenericInitializer, so undated
            /// previous spouses sort first.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal double ResolveGenericInitializer(Person instance)
            {
                SpouseRelationship relationship = (SpouseRelationship)InsertFailureProducer(instance, person);
                Fact marriage = relationship == null ? null : relationship.PrimaryMarriage;
                CustomDate factDate = marriage == null ? null : marriage.FactDate;
                double? firstDate = factDate == null ? null : factDate.FirstDate;
                return firstDate ?? double.MaxValue;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void PublishFailureProducer()
            {
                ContextPublisherStub.VerifyFailureUtils();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool CreateFailureProducer()
            {
                return true;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool InterruptFailureProducer()
            {
                return false;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object InsertFailureProducer(object a, object b)
            {
                return ((Person)a).GetSpouseRelationship((Person)b);
            }
            #endregion
        }

        private sealed partial class TokenizerCustomer
        {
            /// <summary>
            /// Builder whose ContainsPerson the filter calls.
            /// </summary>
            public FamilyChartBuilder collectionCustomer;

            /// <summary>
            /// Child whose parents AwakeContainer is linking.
            /// </summary>
            public Person _BroadcasterCustomer;

            /// <summary>
            /// Filter delegate, created at most once per helper object.
            /// </summary>
            public Func<Person, bool> threadCustomer;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public TokenizerCustomer()
            {
                CancelFailureProducer();
                CloneFailureProducer(this);
            }

            internal static void CloneFailureProducer(object instance)
            {
            }

            #region Methods
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool ConnectGenericInitializer(Person parent)
            {
                // Both the parent and the child must pass ContainsPerson, or no link is made for
                // this pair.
                return collectionCustomer.ContainsPerson(parent) && collectionCustomer.ContainsPerson(_BroadcasterCustomer);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void CancelFailureProducer()
            {
                ContextPublisherStub.VerifyFailureUtils();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool CalcFailureProducer()
            {
                return true;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool OrderFailureProducer()
            {
                return false;
            }
            #endregion
        }

        private sealed partial class ConnectionCustomer
        {
            #region Fields
            /// <summary>
            /// Builder whose ContainsPerson the filter calls.
            /// </summary>
            public FamilyChartBuilder proxyCustomer;

            /// <summary>
            /// Parent whose children RunContainer is linking.
            /// </summary>
            public Person adapterCustomer;

            /// <summary>
            /// Filter delegate, created at most once per helper object.
            /// </summary>
            public Func<Person, bool> m_FilterCustomer;
            #endregion

            [MethodImpl(MethodImplOptions.NoInlining)]
            public ConnectionCustomer()
            {
                AwakeFailureProducer();
                MoveFailureProducer(this);
            }

            internal static void MoveFailureProducer(object instance)
            {
            }

            #region Methods
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool RestartGenericInitializer(Person first)
            {
                // This is the same requirement from the parent's side: both ends must pass
                // ContainsPerson.
                return proxyCustomer.ContainsPerson(adapterCustomer) && proxyCustomer.ContainsPerson(first);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void AwakeFailureProducer()
            {
                ContextPublisherStub.VerifyFailureUtils();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool EnableFailureProducer()
            {
                return true;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool RestartFailureProducer()
            {
                return false;
            }
            #endregion
        }

        private sealed partial class SerializerErrorMessage
        {
            /// <summary>
            /// Child whose placements ReflectContainer is looking for.
            /// </summary>
            public Person itemCustomer;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public SerializerErrorMessage()
            {
                PopFailureProducer();
                ExcludeFailureProducer(this);
            }

            internal static void ExcludeFailureProducer(object instance)
            {
            }

            #region Methods
            /// <summary>
            /// Matches containers by person Id rather than by object reference, using ordinal
            /// string Equals, so two Person objects with the same Id both match. The container's
            /// person Id must be a non-null string.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool AddGenericInitializer(NodeContainer key)
            {
                return FindFailureProducer(InitFailureProducer(ViewFailureProducer(CustomizeFailureProducer(key))),
                    InitFailureProducer(itemCustomer));
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void PopFailureProducer()
            {
                ContextPublisherStub.VerifyFailureUtils();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool ListFailureProducer()
            {
                return true;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool DestroyFailureProducer()
            {
                return false;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object CustomizeFailureProducer(object a)
            {
                return ((NodeContainer)a).Node;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object ViewFailureProducer(object a)
            {
                return ((Node)a).Person;
            }

            /// <summary>
            /// The Id is cast to string, so ObjectBase.Id must hold a string for this to succeed.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object InitFailureProducer(object a)
            {
                return ((ObjectBase)a).Id;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool FindFailureProducer(object a, object b)
            {
                return ((string)a).Equals((string)b);
            }
            #endregion
        }
    }
}
