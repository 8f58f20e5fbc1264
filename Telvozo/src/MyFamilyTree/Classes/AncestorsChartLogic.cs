/*
 * Builds the data for an ancestors chart: a root column holding one primary person, and columns
 * built from lists of parent pairs, where each pair becomes a group of two nodes and placeholder
 * people fill in missing parents. Every node is registered in the base class node list through a
 * NodeContainer, and the connectors between spouses, children and parent couples are collected in
 * one shared list. VisitGenericCode and ChangeGenericCode scan those nodes and spouse connectors
 * for the earliest and latest birth, death, marriage or divorce value, using today's value for
 * anything missing. SearchGenericPublisher empties the connector list after the base call.
 */
using Telvozo.MyFamilyTree;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MyFamilyTree.Classes
{
    internal partial class AncestorsChartLogic: Identifiers.ChartLogicBase
    {
        private sealed partial class BridgeDefinition
        {
            /// <summary>
            /// Fallback returned by every instance accessor below when the needed date is missing.
            /// VisitGenericCode sets it to today's value before any scan, so a missing date
            /// contributes today's value and cannot pull the minimum below a real date.
            /// </summary>
            public double schemaDefinition;

            /// <summary>
            /// Runs the stub check and an empty hook; neither touches schemaDefinition, which stays
            /// 0 until the caller assigns it.
            /// </summary>
            public BridgeDefinition()
            {
                ConcatFailureDic();
                PostFailureDic(this);
            }

            internal static void PostFailureDic(object instance)
            {
            }

            /// <summary>
            /// Returns the first date of the person's birth display date as a double, or the
            /// fallback when any link from BirthDate down is null. The container, node and person
            /// themselves are dereferenced without checks and must be non-null.
            /// </summary>
            internal double RevertQueue(NodeContainer last)
            {
                if (last.Node.Person.BirthDate?.DisplayDate?.FirstDate != null)
                    return last.Node.Person.BirthDate.DisplayDate.FirstDate.GetValueOrDefault();
                return schemaDefinition;
            }

            /// <summary>
            /// Same lookup as RevertQueue, applied to the death date.
            /// </summary>
            internal double OrderState(NodeContainer container)
            {
                if (container.Node.Person.DeathDate?.DisplayDate?.FirstDate != null)
                    return container.Node.Person.DeathDate.DisplayDate.FirstDate.GetValueOrDefault();
                return schemaDefinition;
            }

            /// <summary>
            /// Marriage value, counted only for a current relationship. A null connector (which
            /// VisitGenericCode passes when the list has no spouse connectors), a non-current
            /// relationship or any missing link in the marriage date chain all yield the fallback.
            /// </summary>
            internal double SetupState(SpouseConnectorCollection value)
            {
                if (value == null
                        || value.Relationship == null
                        || !value.Relationship.IsCurrent
                        || value.Relationship.PrimaryMarriage == null
                        || value.Relationship.PrimaryMarriage.FactDate == null
                        || value.Relationship.PrimaryMarriage.FactDate.DisplayDate == null
                        || value.Relationship.PrimaryMarriage.FactDate.DisplayDate.FirstDate == null
                    )
                    return schemaDefinition;

                return value.Relationship.PrimaryMarriage.FactDate.DisplayDate.FirstDate.GetValueOrDefault();
            }

            /// <summary>
            /// Mirror of SetupState for ended relationships: the divorce date counts only when
            /// IsCurrent is false and the whole chain down to FirstDate is present. Otherwise,
            /// including for a null connector, the fallback is returned.
            /// </summary>
            internal double SetState(SpouseConnectorCollection asset)
            {
                if (asset != null && asset.Relationship != null && !asset.Relationship.IsCurrent && asset.Relationship.PrimaryDivorce != null && asset.Relationship.PrimaryDivorce.FactDate != null && asset.Relationship.PrimaryDivorce.FactDate.DisplayDate != null && asset.Relationship.PrimaryDivorce.FactDate.DisplayDate.FirstDate != null)
                    return asset.Relationship.PrimaryDivorce.FactDate.DisplayDate.FirstDate.GetValueOrDefault();
                return schemaDefinition;
            }

            internal static void ConcatFailureDic()
            {
                Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
            }

            internal static bool PatchFailureDic()
            {
                return true;
            }

            internal static bool StopFailureDic()
            {
                return false;
            }

            /// <summary>
            /// Static accessors that cast an untyped argument and read one member. A wrong type
            /// throws InvalidCastException and a null argument throws NullReferenceException.
            /// </summary>
            internal static object CompareFailureDic(object a)
            {
                return ((NodeContainer)a).Node;
            }

            internal static object CallFailureDic(object a)
            {
                return ((Node)a).Person;
            }

            internal static object CreateFailureDic(object a)
            {
                return ((Person)a).BirthDate;
            }

            internal static object InterruptFailureDic(object a)
            {
                return ((Person)a).DeathDate;
            }

            internal static object PublishFailureDic(object a)
            {
                return ((MarriedFamilyConnector)a).Relationship;
            }

            internal static bool AddFailureDic(object a)
            {
                return ((SpouseRelationship)a).IsCurrent;
            }
        }

        private sealed partial class ServiceDefinition
        {
            /// <summary>
            /// Fallback for the latest-date scan, set to today's value by ChangeGenericCode. Every
            /// missing date therefore contributes today's value, which keeps the maximum at or
            /// after today.
            /// </summary>
            public double _ErrorDefinition;

            public ServiceDefinition()
            {
                OrderFailureDic();
                CancelFailureDic(this);
            }

            internal static void CancelFailureDic(object instance)
            {
            }

            /// <summary>
            /// Null-safe birth lookup with the same result as BridgeDefinition.RevertQueue, written
            /// with explicit checks.
            /// </summary>
            internal double InitState(NodeContainer v)
            {
                if (v.Node.Person.BirthDate == null || v.Node.Person.BirthDate.DisplayDate == null || v.Node.Person.BirthDate.DisplayDate.FirstDate == null)
                    return _ErrorDefinition;
                return v.Node.Person.BirthDate.DisplayDate.FirstDate.GetValueOrDefault();
            }

            internal double AwakeState(NodeContainer first)
            {
                if (first.Node.Person.DeathDate == null || first.Node.Person.DeathDate.DisplayDate == null || first.Node.Person.DeathDate.DisplayDate.FirstDate == null)
                    return _ErrorDefinition;
                return first.Node.Person.DeathDate.DisplayDate.FirstDate.GetValueOrDefault();
            }

            internal double RunState(SpouseConnectorCollection last)
            {
                if
                (
                    last == null
                    || last.Relationship == null
                    || !last.Relationship.IsCurrent
                    || last.Relationship.PrimaryMarriage == null
                    || last.Relationship.PrimaryMarriage.FactDate == null
                    || last.Relationship.PrimaryMarriage.FactDate.DisplayDate == null
                    || last.Relationship.PrimaryMarriage.FactDate.DisplayDate.FirstDate == null
                )
                    return _ErrorDefinition;
                return last.Relationship.PrimaryMarriage.FactDate.DisplayDate.FirstDate.GetValueOrDefault();
            }

            /// <summary>
            /// Returns the divorce value only for a non-current relationship. The divorce chain is
            /// checked with null-conditional access, but the fallback cases match
            /// BridgeDefinition.SetState.
            /// </summary>
            internal double ReflectState(SpouseConnectorCollection info)
            {
                if
                (
                    info == null
                    || info.Relationship == null
                    || info.Relationship.IsCurrent
                )
                    return _ErrorDefinition;
                var divorceDate = info.Relationship.PrimaryDivorce?.FactDate?.DisplayDate?.FirstDate;
                return divorceDate != null ? divorceDate.GetValueOrDefault() : _ErrorDefinition;
            }

            internal static void OrderFailureDic()
            {
                Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
            }

            internal static bool InsertFailureDic()
            {
                return true;
            }

            internal static bool CalcFailureDic()
            {
                return false;
            }

            /// <summary>
            /// Same untyped cast-and-read accessors as in BridgeDefinition, with the same
            /// exceptions on a wrong type or null.
            /// </summary>
            internal static object CloneFailureDic(object a)
            {
                return ((NodeContainer)a).Node;
            }

            internal static object EnableFailureDic(object a)
            {
                return ((Node)a).Person;
            }

            internal static object RestartFailureDic(object a)
            {
                return ((Person)a).BirthDate;
            }

            internal static object AwakeFailureDic(object a)
            {
                return ((Person)a).DeathDate;
            }

            internal static object MoveFailureDic(object a)
            {
                return ((MarriedFamilyConnector)a).Relationship;
            }

            internal static bool ListFailureDic(object a)
            {
                return ((SpouseRelationship)a).IsCurrent;
            }
        }


        /// <summary>
        /// Connectors collected while columns are built: spouse and child connector collections
        /// from VisitPool, and married-family child connectors from PatchPool. The date scans read
        /// its SpouseConnectorCollection entries, and SearchGenericPublisher clears it.
        /// </summary>
        private readonly List<Connector> errorTokenizer = new List<Connector>();


        /// <summary>
        /// Returns the field itself, so callers see later additions and the clear done by
        /// SearchGenericPublisher.
        /// </summary>
        public List<Telvozo.MyFamilyTree.Connector> ChangePool()
        {
            return errorTokenizer;
        }

        /// <summary>
        /// Earliest date in the chart: the minimum over every node's birth and death value and
        /// every spouse connector's marriage or divorce value, with today's value for any missing
        /// date. Example: births 10 and 30, no deaths, no spouse connectors and today 50 give
        /// Min(10, 50, 50, 50) = 10. The local names do not match their contents; childYear holds
        /// the birth minimum and minimum holds the death minimum.
        /// </summary>
        public override double VisitGenericCode()
        {

            var dates = new BridgeDefinition();

            var minimum = default(double);

            var childYear = default(double);

            var parentYear = default(double);

            var deathYear = default(double);

            // Must be set before the scans, because each Select calls the accessors lazily when
            // Min enumerates it.
            dates.schemaDefinition = ValidateDistributedService();

            // DefaultIfEmpty makes an empty node list yield a single 0 instead of letting Min
            // throw.
            childYear = Enumerable.Min(Enumerable.DefaultIfEmpty(Enumerable.Select(GetNodes(), dates.RevertQueue)));

            minimum = Enumerable.Min(Enumerable.DefaultIfEmpty(Enumerable.Select(GetNodes(), dates.OrderState)));

            // The inner DefaultIfEmpty passes one null connector when no spouse connectors exist.
            // SetupState maps it to the fallback, so in that case this term is today's value.
            parentYear = Enumerable.Min(Enumerable.DefaultIfEmpty(Enumerable.Select(Enumerable.DefaultIfEmpty(Enumerable.OfType<SpouseConnectorCollection>(errorTokenizer)), dates.SetupState)));

            deathYear = Enumerable.Min(Enumerable.DefaultIfEmpty(Enumerable.Select(Enumerable.DefaultIfEmpty(Enumerable.OfType<SpouseConnectorCollection>(errorTokenizer)), dates.SetState)));

            return Enumerable.Min(new[] { parentYear, deathYear, childYear, minimum });
        }

        /// <summary>
        /// Latest-date counterpart of VisitGenericCode, using Max and ServiceDefinition over the
        /// same four kinds of date. The result is at least today's value whenever any scanned date
        /// is missing or there are no spouse connectors.
        /// </summary>
        public override double ChangeGenericCode()
        {
            var dates = new ServiceDefinition();

            var minimum = default(double);

            var childYear = default(double);

            var parentYear = default(double);

            var deathYear = default(double);

            // Set before the lazy scans below read it.
            dates._ErrorDefinition = ValidateDistributedService();

            deathYear = Enumerable.Max(Enumerable.DefaultIfEmpty(Enumerable.Select(GetNodes(), dates.InitState)));

            parentYear = Enumerable.Max(Enumerable.DefaultIfEmpty(Enumerable.Select(GetNodes(), dates.AwakeState)));

            minimum = Enumerable.Max(Enumerable.DefaultIfEmpty(Enumerable.Select(Enumerable.DefaultIfEmpty(Enumerable.OfType<SpouseConnectorCollection>(errorTokenizer)), dates.RunState)));

            childYear = Enumerable.Max(Enumerable.DefaultIfEmpty(Enumerable.Select(Enumerable.DefaultIfEmpty(Enumerable.OfType<SpouseConnectorCollection>(errorTokenizer)), dates.ReflectState)));

            return Enumerable.Max(new[] { parentYear, deathYear, childYear, minimum });
        }

        /// <summary>
        /// Today's value as the double that both date scans use as their fallback.
        /// </summary>
        internal static double ValidateDistributedService()
        {
            return Telvozo.Watchers.CalendarDateHelpers.Today();
        }

        internal static bool FindDistributedService()
        {
            return true;
        }

        /// <summary>
        /// Builds one ParentSet per node of the GroupCollection passed as def; null gives an empty
        /// list. A node whose parent list names the person itself gets no set, so the result can be
        /// shorter than the node count. Example: parents [A, B, C] yield (A, B), parents [A] yield
        /// (A, placeholder), and no parents yield two placeholders.
        /// </summary>
        public static List<ParentSet> StopPool(object def)
        {
            var parentSets = new List<ParentSet>();

            if (def != null)
                // Create a parent set for every node, with placeholders for missing parents
                foreach (Group group in ((GroupCollection)def).Groups)
                    foreach (Node node in group.Nodes)
                    {
                        // Only the first two natural parents are used. The Id checks skip a person
                        // listed as its own parent.
                        if (node.Person.NaturalParents.Count >= 2 && node.Person.Id != node.Person.NaturalParents[0].Id && node.Person.Id != node.Person.NaturalParents[1].Id)
                            parentSets.Add(new ParentSet(node.Person.NaturalParents[0], node.Person.NaturalParents[1]));
                        // A single known parent is paired with a placeholder person whose name
                        // marks it as empty. CreateVerticalSpouseColumn later matches that name to choose the empty
                        // node type.
                        if (node.Person.NaturalParents.Count == 1 && node.Person.Id != node.Person.NaturalParents[0].Id)
                            parentSets.Add(new ParentSet(node.Person.NaturalParents[0], new Person((string)Workers.CustomerCustomer.DeleteGenericInitializer(145406), string.Empty)));
                        // With no parents both sides are placeholders, so
                        // CreateVerticalSpouseColumn still gets a group for this node.
                        if (node.Person.NaturalParents.Count < 1)
                            parentSets.Add(new ParentSet(new Person((string)Workers.CustomerCustomer.DeleteGenericInitializer(145406), string.Empty), new Person((string)Workers.CustomerCustomer.DeleteGenericInitializer(145406), string.Empty)));
                    }

            return parentSets;
        }

        /// <summary>
        /// Builds the root column: one Primary node for spec, with scale attr, in a single group.
        /// The node is registered and its spouse and child connectors are added.
        /// </summary>
        public AncestorsColumn CreateAncestorsColumn(Person spec, double attr)
        {
            var group = new AncestorsGroup();

            var column = new AncestorsColumn();

            var node = new AncestorsNode();
            ReflectDistributedService(node, spec);

            ResetDistributedService(node, NodeType.Primary);

            IncludeDistributedService(node, attr);

            QueryDistributedService(group, node);

            // The container must be registered before VisitPool runs, because VisitPool looks the
            // node up again through GetNodeContainer.
            GetNodes().Add(new NodeContainer(node, group, column));

            ConnectDistributedService(column, group);

            // Adds the spouse and child connector collections for this node's container.
            VisitPool(node);
            return column;
        }

        /// <summary>
        /// Builds one column from config, with one group of two nodes per ParentSet. NodeSpace =
        /// ((2^(proc-2) - 2^attr) * spacing + 2^(proc-2) * 15) / 2^attr. Example: proc 5 and attr 1
        /// give ((8-2)*50 + 120)/2 = 210. attr 3 gives spacing 0 and 120/8 = 15. attr 4 (proc - 1)
        /// overrides this with 7.5 and the small node types. Returns null when config is empty or
        /// every node is a placeholder.
        /// </summary>
        public AncestorsColumn CreateVerticalSpouseColumn(List<ParentSet> config, double attr, double proc)
        {
            var column = new AncestorsColumn();

            // We decrease space depending on generations
            var spacing = attr >= proc - 2.0 ? 0 : 50;
            // Spacing is 50 only while attr is below proc - 2.
            foreach (var current in config)
            {
                // We create a group
                var group = new AncestorsGroup();

                var num = Math.Pow(2.0, proc - 2.0);

                var num2 = Math.Pow(2.0, attr);

                var num3 = (num - num2) * spacing;

                var num4 = num * 15.0;
                var num5 = num3 + num4;
                var num6 = num5 / num2;
                group.NodeSpace = num6;

                var nodeType = NodeType.Related;

                var nodeType2 = NodeType.Empty;
                // The column where attr equals proc - 1 uses a fixed spacing and the small node
                // types.
                if (attr == proc - 1.0)
                {
                    group.NodeSpace = 7.5;
                    nodeType = NodeType.SmallRelated;
                    nodeType2 = NodeType.SmallEmpty;
                }

                // NodeSpace depends only on attr and proc, so every group in one call gets the
                // same value, and overwriting GroupSpace on each pass leaves that value.
                column.GroupSpace = group.NodeSpace;
                // We add the group to the column
                column.Add(group);

                // We add the nodes to the group
                var ancestorsNode = new AncestorsNode
                {
                    Person = current.FirstParent,
                    NodeType = current.FirstParent.PrimaryName.Names == Workers.CustomerCustomer.DeleteGenericInitializer(145406) ? nodeType2 : nodeType,
                    Scale = 1.0
                };
                // Each parent node is added to the group and registered before PatchPool runs,
                // because PatchPool finds both parents again through GetNodeContainer. The node
                // type is the empty variant when the parent's name compares equal to the
                // placeholder value that StopPool uses.
                group.Add(ancestorsNode);
                GetNodes().Add(new NodeContainer(ancestorsNode, group, column));

                var ancestorsNode2 = new AncestorsNode
                {
                    Person = current.SecondParent,
                    NodeType = current.SecondParent.PrimaryName.Names == Workers.CustomerCustomer.DeleteGenericInitializer(145406) ? nodeType2 : nodeType,
                    Scale = 1.0
                };
                group.Add(ancestorsNode2);
                GetNodes().Add(new NodeContainer(ancestorsNode2, group, column));

                // Picks the first child of the first parent that is already in the chart. When one
                // is found, a married-family child connector links both parents to that child;
                // otherwise this pair gets no such connector.
                var person = current.FirstParent.Children.FirstOrDefault(ValidatePool);
                if (person != null)
                    PatchPool(current, person);
            }
            // The column is returned as soon as one node is not a placeholder. Otherwise,
            // including an empty config, null is returned.
            foreach (Group existingGroup in column.Groups)
                foreach (Node node in existingGroup.Nodes)
                    if (node.Person.PrimaryName.Names != Workers.CustomerCustomer.DeleteGenericInitializer(145406))
                        return column;
            return null;
        }

        /// <summary>
        /// Looks up the containers for both parents and the child, then adds one
        /// MarriedFamilyChildConnector linking them. The lookups rely on those people having been
        /// registered.
        /// </summary>
        private void PatchPool(ParentSet parents, Person connection)
        {
            var nodeContainer = GetNodeContainer((Person)TestDistributedService(parents));
            var nodeContainer2 = GetNodeContainer((Person)DisableDistributedService(parents));
            var nodeContainer3 = GetNodeContainer(connection);
            errorTokenizer.Add(new MarriedFamilyChildConnector(nodeContainer, nodeContainer2, nodeContainer3));
        }

        /// <summary>
        /// Adds a spouse and a child connector collection for the node's container. The spouse
        /// collections are what the date scans pick up through OfType.
        /// </summary>
        private void VisitPool(AncestorsNode info)
        {
            var nodeContainer = GetNodeContainer((Person)CollectDistributedService(info));
            errorTokenizer.Add(new SpouseConnectorCollection(nodeContainer));
            errorTokenizer.Add(new ChildConnectorCollection(nodeContainer));
        }

        /// <summary>
        /// Untyped accessors and setters used by the builders. Each casts its arguments, so a wrong
        /// type throws InvalidCastException.
        /// </summary>
        internal static object TestDistributedService(object a)
        {
            return ((ParentSet)a).FirstParent;
        }

        /// <summary>
        /// Runs the base step first, then clears the connector list.
        /// </summary>
        public override void SearchGenericPublisher()
        {
            base.SearchGenericPublisher();
            FlushDistributedService(errorTokenizer);
        }

        internal static object DisableDistributedService(object a)
        {
            return ((ParentSet)a).SecondParent;
        }

        /// <summary>
        /// Filter for CreateVerticalSpouseColumn: true when the base class reports that the person
        /// is in the chart.
        /// </summary>
        private bool ValidatePool(Person ident)
        {
            return ContainsPerson(ident);
        }

        internal static object CollectDistributedService(object a)
        {
            return ((Node)a).Person;
        }

        internal static void QueryDistributedService(object a, object b)
        {
            ((Group)a).Add((Node)b);
        }

        internal static void ReflectDistributedService(object a, object b)
        {
            ((Node)a).Person = (Person)b;
        }

        internal static void ResetDistributedService(object a, NodeType param)
        {
            ((Node)a).NodeType = param;
        }

        internal static void IncludeDistributedService(object a, double instance)
        {
            ((Node)a).Scale = instance;
        }

        internal static void ConnectDistributedService(object a, object b)
        {
            ((GroupCollection)a).Add((Group)b);
        }

        /// <summary>
        /// Empties the list passed in; SearchGenericPublisher passes errorTokenizer.
        /// </summary>
        internal static void FlushDistributedService(object a)
        {
            ((List<Connector>)a).Clear();
        }

        internal static void SortDistributedService()
        {
            Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
        }

        internal static bool UpdateDistributedService()
        {
            return false;
        }
    }
}
