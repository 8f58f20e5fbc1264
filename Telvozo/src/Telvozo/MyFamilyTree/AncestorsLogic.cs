/*
 * Builds the data behind an ancestors view: a starting column holding the primary person, then
 * columns of parent pairs, with each node registered in the inherited Nodes list and linked by
 * connectors kept here. ResolveSchenanigans turns the nodes of a group collection into parent
 * pairs, filling absent parents with newly created persons. CreateVerticalSpouseColumn lays those
 * pairs out as groups whose spacing shrinks toward the last generation. Each column builder adds
 * connectors as it goes, so Connectors grows with every call until Clear empties it along with the
 * base state. MinimumDate and MaximumDate give the earliest and latest of the birth, death,
 * marriage and divorce dates found in nodes and spouse connectors.
 */
using System;

using System.Collections.Generic;

using System.Linq;






namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// Handles the logic for ancestors view
    /// </summary>
    class AncestorsLogic : Logic
    {
        #region Private Fields

        /// <summary>
        /// Filled by ExpandChildToRight and ExpandChildToSpouse; MinimumDate and MaximumDate read
        /// the SpouseConnectorCollection entries among them.
        /// </summary>
        private readonly List<Connector> connectors = new List<Connector>();

        #endregion

        #region Public Properties

        public List<Connector> Connectors
        {
            // Returns the field itself rather than a copy, so callers see later additions and the
            // effect of Clear.
            get { return connectors; }
        }

        /// <summary>
        /// Takes the smallest of four minima. A missing date counts as now, and so does a spouse
        /// connector that lacks a current marriage date or an ended relationship's divorce date.
        /// When there are no spouse connectors, DefaultIfEmpty yields a null that the p != null
        /// test turns into now. When Nodes is empty, DefaultIfEmpty supplies 0, so the birth and
        /// death minima, and thus the result, become 0.
        /// </summary>
        public double MinimumDate
        {
            get
            {
                double now = DateHelpers.NowAsDouble();

                // Important date is birth date of person
                double birthDates = Nodes
                    .Select(p => p.Node.Person.BirthDate != null &&
                                 p.Node.Person.BirthDate.DisplayDate != null
                                     ? p.Node.Person.BirthDate.DisplayDate.FirstDate ?? now
                                     : now)
                    .DefaultIfEmpty()
                    .Min();

                // Important date is death date of person
                double deathDates = Nodes
                    .Select(p => p.Node.Person.DeathDate != null &&
                                 p.Node.Person.DeathDate.DisplayDate != null
                                     ? p.Node.Person.DeathDate.DisplayDate.FirstDate ?? now
                                     : now)
                    .DefaultIfEmpty()
                    .Min();

                // Important date is date of current relationship
                double marriageDates = connectors
                    .OfType<SpouseConnectorCollection>()
                    .DefaultIfEmpty()
                    .Select(p => p != null && p.Relationship != null && p.Relationship.IsCurrent &&
                                 p.Relationship.PrimaryMarriage != null &&
                                 p.Relationship.PrimaryMarriage.FactDate != null &&
                                 p.Relationship.PrimaryMarriage.FactDate.DisplayDate != null
                                     ? p.Relationship.PrimaryMarriage.FactDate.DisplayDate.FirstDate ?? now
                                     : now)
                    .DefaultIfEmpty()
                    .Min();

                // Important date is divorce date of ended relationship
                double divorceDates = connectors
                    .OfType<SpouseConnectorCollection>()
                    .DefaultIfEmpty()
                    .Select(p => p != null && p.Relationship != null && !p.Relationship.IsCurrent &&
                                 p.Relationship.PrimaryDivorce != null &&
                                 p.Relationship.PrimaryDivorce.FactDate != null &&
                                 p.Relationship.PrimaryDivorce.FactDate.DisplayDate != null
                                     ? p.Relationship.PrimaryDivorce.FactDate.DisplayDate.FirstDate ?? now
                                     : now)
                    .DefaultIfEmpty()
                    .Min();

                // Example: birth 10, death 40, divorce now and marriage 25 give 10.
                return new[] { birthDates, deathDates, divorceDates, marriageDates }.Min();
            }
        }

        /// <summary>
        /// Mirrors MinimumDate with Max. Because every missing date counts as now, the result is at
        /// least now whenever a node lacks a birth or death date or a spouse connector lacks a
        /// qualifying date. When Nodes is empty, the birth and death terms are 0 rather than now.
        /// </summary>
        public double MaximumDate
        {
            get
            {
                double now = DateHelpers.NowAsDouble();

                // Important date is birth date of person
                double birthDates = Nodes
                    .Select(p => p.Node.Person.BirthDate != null &&
                                 p.Node.Person.BirthDate.DisplayDate != null
                                     ? p.Node.Person.BirthDate.DisplayDate.FirstDate ?? now
                                     : now)
                    .DefaultIfEmpty()
                    .Max();

                // Important date is death date of person
                double deathDates = Nodes
                    .Select(p => p.Node.Person.DeathDate != null &&
                                 p.Node.Person.DeathDate.DisplayDate != null
                                     ? p.Node.Person.DeathDate.DisplayDate.FirstDate ?? now
                                     : now)
                    .DefaultIfEmpty()
                    .Max();

                // Important date is date of current relationship
                double marriageDates = connectors
                    .OfType<SpouseConnectorCollection>()
                    .DefaultIfEmpty()
                    .Select(p => p != null && p.Relationship != null && p.Relationship.IsCurrent &&
                                 p.Relationship.PrimaryMarriage != null &&
                                 p.Relationship.PrimaryMarriage.FactDate != null &&
                                 p.Relationship.PrimaryMarriage.FactDate.DisplayDate != null
                                     ? p.Relationship.PrimaryMarriage.FactDate.DisplayDate.FirstDate ?? now
                                     : now)
                    .DefaultIfEmpty()
                    .Max();

                // Important date is divorce date of ended relationship
                double divorceDates = connectors
                    .OfType<SpouseConnectorCollection>()
                    .DefaultIfEmpty()
                    .Select(p => p != null && p.Relationship != null && !p.Relationship.IsCurrent &&
                                 p.Relationship.PrimaryDivorce != null &&
                                 p.Relationship.PrimaryDivorce.FactDate != null &&
                                 p.Relationship.PrimaryDivorce.FactDate.DisplayDate != null
                                     ? p.Relationship.PrimaryDivorce.FactDate.DisplayDate.FirstDate ?? now
                                     : now)
                    .DefaultIfEmpty()
                    .Max();

                return new[] { birthDates, deathDates, divorceDates, marriageDates }.Max();
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Turns each node of each group into at most one parent pair, in group and node order; a
        /// null collection gives an empty list. The case depends on the count of NaturalParents:
        /// two or more pair the first two, one pairs it with a new Person, and none pairs two new
        /// Persons. A node whose id equals one of its first two parents, or its only parent, adds
        /// nothing.
        /// </summary>
        public static List<ParentSet> ResolveSchenanigans(GroupCollection setupTree)
        {
            List<ParentSet> parentsp = new List<ParentSet>();

            if (setupTree != null)
            {
                foreach (Group group in setupTree.Groups)
                {
                    foreach (Node node in group.Nodes)
                    {
                        // Fall A: Vorhandene Person hat beide leiblichen Eltern.
                        // Kind -> ist Kind von -> Vati -- Heiratet -- Mutti.
                        if (node.Person.NaturalParents.Count >= 2 &&
                            node.Person.Id != node.Person.NaturalParents[0].Id &&
                            node.Person.Id != node.Person.NaturalParents[1].Id)
                        {
                            ParentSet ps = new ParentSet(node.Person.NaturalParents[0], node.Person.NaturalParents[1]);
                            parentsp.Add(ps);
                        }
                        // Fall B: Vorhande Person hat nur einen Elternteil => vervollständige.
                        if (node.Person.NaturalParents.Count == 1 &&
                            node.Person.Id != node.Person.NaturalParents[0].Id)
                        {
                            // The known parent always takes the first slot. The new Person is
                            // built from the same appo(138376) value that
                            // CreateVerticalSpouseColumn compares each parent's PrimaryName.Names
                            // against.
                            ParentSet ps = new ParentSet(node.Person.NaturalParents[0], new Person(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.appo(138376), string.Empty));
                            parentsp.Add(ps);
                        }
                        // Fall C: Vorhande Person hat keine festgestellt Eltern.
                        if (node.Person.NaturalParents.Count < 1)
                        {
                            ParentSet ps = new ParentSet(new Person(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.appo(138376), string.Empty), new Person(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.appo(138376), string.Empty));
                            parentsp.Add(ps);
                        }
                    }
                }
            }

            return parentsp;
        }

        /// <summary>
        /// Starts the view: one column with one group holding the given person as the Primary node
        /// at the given scale. The container is added to Nodes before ExpandChildToRight runs,
        /// because that method looks the person up again with GetNodeContainer.
        /// </summary>
        public AncestorsColumn CreateAncestorsColumn(Person p, double scale)
        {
            AncestorsColumn newColumn = new AncestorsColumn();
            AncestorsGroup newGroup;
            AncestorsNode newNode;

            newGroup = new AncestorsGroup();
            newNode = new AncestorsNode
            {
                Person = p,
                NodeType = NodeType.Primary,
                Scale = scale
            };
            newGroup.Add(newNode);
            Nodes.Add(new NodeContainer(newNode, newGroup, newColumn));
            newColumn.Add(newGroup);

            // Adds a spouse and a child connector collection for the primary node; the date
            // properties read these SpouseConnectorCollection entries.
            ExpandChildToRight(newNode);

            return newColumn;
        }

        /// <summary>
        /// Builds one column from parent pairs, with one group of two nodes per pair, and links
        /// each pair to a child through ExpandChildToSpouse. Returns null when every node's name
        /// equals the appo(138376) value, which includes an empty setupTree. The nodes and
        /// connectors added along the way stay in Nodes and connectors even then.
        /// </summary>
        public AncestorsColumn CreateVerticalSpouseColumn(List<ParentSet> setupTree, double generation, double lastGeneration)
        {
            AncestorsColumn newColumn = new AncestorsColumn();

            // Generations up to lastGeneration - 3 get the factor 50 that widens spacing; the last
            // two generations get 0.
            double hasBigDistance = generation >= lastGeneration - 2 ? 0 : 50; // Relevant for pyramid broadening

            foreach (ParentSet ps in setupTree)
            {
                AncestorsGroup newGroup = new AncestorsGroup();

                // The spacing depends only on generation and lastGeneration, so every group in one
                // call gets the same NodeSpace.
                double scaleDifference = Math.Pow(2, lastGeneration - 2);
                double nodeSpaceMax = Math.Pow(2, generation);
                double nodeSpaceMult = (scaleDifference - nodeSpaceMax) * hasBigDistance;
                double nodeSpaceAdd = scaleDifference * 15;
                // Example with lastGeneration 5: generation 1 gives (8 - 2) * 50 + 120 = 420,
                // divided by 2 is 210. Generation 3 gives (0 + 120) / 8 = 15, so higher
                // generations sit closer together.
                double nodeSpace = (nodeSpaceMult + nodeSpaceAdd) / nodeSpaceMax;

                newGroup.NodeSpace = nodeSpace;

                NodeType myType = NodeType.Related;
                NodeType myAlternativeType = NodeType.Empty;

                // The final generation, lastGeneration - 1, overrides the spacing with a fixed 7.5
                // and uses the small node types.
                if (generation == lastGeneration - 1)
                {
                    newGroup.NodeSpace = 7.5;
                    myType = NodeType.SmallRelated;
                    myAlternativeType = NodeType.SmallEmpty;
                }

                // Overwritten for each pair; because all groups share one NodeSpace, the column
                // ends with that value.
                newColumn.GroupSpace = newGroup.NodeSpace;
                newColumn.Add(newGroup);

                // A parent whose PrimaryName.Names equals the appo(138376) value gets the Empty
                // variant instead of Related; the second parent below is typed the same way.
                AncestorsNode newNode = new AncestorsNode
                {
                    Person = ps.FirstParent,
                    NodeType = ps.FirstParent.PrimaryName.Names == btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.appo(138376) ? myAlternativeType : myType,
                    Scale = 1
                };
                newGroup.Add(newNode);

                Nodes.Add(new NodeContainer(newNode, newGroup, newColumn));

                AncestorsNode newNodeNext = new AncestorsNode
                {
                    Person = ps.SecondParent,
                    NodeType = ps.SecondParent.PrimaryName.Names == btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.appo(138376) ? myAlternativeType : myType,
                    Scale = 1
                };
                newGroup.Add(newNodeNext);

                Nodes.Add(new NodeContainer(newNodeNext, newGroup, newColumn));

                // Uses the first child of FirstParent that Any accepts; if none does, the pair
                // gets no connector to a child.
                Person p = ps.FirstParent.Children.FirstOrDefault(q => Any(q));
                if (p != null)
                {
                    ExpandChildToSpouse(ps, p);
                }
            }

            // Returns the column as soon as one node has a name other than the appo(138376) value.
            foreach (Group group in newColumn.Groups)
            {
                foreach (Node node in group.Nodes)
                {
                    if (node.Person.PrimaryName.Names != btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.appo(138376))
                    {
                        return newColumn;
                    }
                }
            }

            // Empty => no connection
            return null;
        }

        /// <summary>
        /// Joins both parents' containers and the child's container in one
        /// MarriedFamilyChildConnector, looking up each with GetNodeContainer.
        /// </summary>
        private void ExpandChildToSpouse(ParentSet p, Person child)
        {
            NodeContainer parent1;
            NodeContainer parent2;
            NodeContainer parent3;

            parent1 = GetNodeContainer(p.FirstParent);
            parent2 = GetNodeContainer(p.SecondParent);
            parent3 = GetNodeContainer(child);

            connectors.Add(new MarriedFamilyChildConnector(parent1, parent2, parent3));
        }

        /// <summary>
        /// Attaches a spouse and a child connector collection to the container of the given node's
        /// person.
        /// </summary>
        private void ExpandChildToRight(AncestorsNode p)
        {
            NodeContainer p1;

            p1 = GetNodeContainer(p.Person);

            connectors.Add(new SpouseConnectorCollection(p1));
            connectors.Add(new ChildConnectorCollection(p1));
        }

        /// <summary>
        /// Resets the base state first and then the connectors, so the next build starts with
        /// neither nodes nor connectors from the previous one.
        /// </summary>
        public override void Clear()
        {
            base.Clear();
            connectors.Clear();
        }

        #endregion
    }
}
