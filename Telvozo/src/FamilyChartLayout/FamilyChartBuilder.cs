/*
 * Builds the rows, node panels and connector renderers for a family chart. The relative helpers
 * pick relation sets from ChartViewModel display flags, and each result passes through the static
 * sex filter. BuildRows calls GenerateEntries and then groups the static entries list by row and
 * group into GenerationRow and NodePanel objects, registering each node in the NodeFinder lists.
 * After every node is placed, it turns spouseLinks into ConnectorRenderer objects and childLinks
 * into FamilyLinkRenderer objects, then marks nodes whose relatives are not all on the chart as
 * placeholders. Clear empties both the instance renderer lists and the static lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Linq;
using Charting;
using Telvozo.FamilyTreeQueries;
using Telvozo.MyFamilyTree;
using DateConversion;
using FamilyChartNodes;
using FamilyTree.Charts;
using FamilyTree.Relations;
using Layout;
using Layouts;
using NodeQueries;
using Rendering;
using tb;

namespace FamilyChartLayout
{
    internal sealed partial class FamilyChartBuilder : NodeFinder
    {
        /// <summary>
        /// Sex kept by PassesSexFilter when isSexFiltered is true; being static, it and
        /// isSexFiltered are shared by every builder instance.
        /// </summary>
        private static Sex filteredSex;
        private static bool isSexFiltered;
        /// <summary>
        /// Placements read by BuildRows, one per chart slot, giving a person's row, group and link
        /// kind; these three lists are static and are emptied only by Clear.
        /// </summary>
        private static readonly List<ChartEntry> entries = new List<ChartEntry>();
        private static readonly List<ChildLink> childLinks = new List<ChildLink>();
        private static readonly List<SpouseLink2> spouseLinks = new List<SpouseLink2>();
        /// <summary>
        /// Delegate used by every relative lookup below, always called with isSexFiltered as its
        /// first argument.
        /// </summary>
        private static readonly Func<bool, Person, bool> sexFilter = PassesSexFilter;
        /// <summary>
        /// Filled by the three-argument CreateNodeLinks from childLinks; spouseGroups is filled by
        /// the five-argument overload from spouseLinks.
        /// </summary>
        private readonly List<FamilyLinkRenderer> childGroups = new List<FamilyLinkRenderer>();
        private readonly List<ConnectorRenderer> spouseGroups = new List<ConnectorRenderer>();

        internal List<FamilyLinkRenderer> GetChildGroups()
        {
            return childGroups;
        }

        internal List<ConnectorRenderer> GetSpouseGroups()
        {
            return spouseGroups;
        }

        /// <summary>
        /// Takes the minimum of the earliest birth value, the earliest death value and the earliest
        /// connector start offset; with no spouse connectors, today's fixed date takes the
        /// connector's place, so the result is never later than today.
        /// </summary>
        internal override double GetEarliestDate()
        {
            double today = DateHelper.GetTodayFixedDate();
            double earliestLink = !GetSpouseGroups().Any()
                ? today
                : GetSpouseGroups().Min(link => link.ComputeStartOffset());

            return new[] { ComputeMinBirthDate(), ComputeMinDeathDate(), earliestLink }.Min();
        }

        /// <summary>
        /// Mirror of GetEarliestDate: the maximum of the latest birth, death and connector end
        /// values, with today's fixed date used when there are no spouse connectors, so the result
        /// is never earlier than today.
        /// </summary>
        internal override double GetLatestDate()
        {
            double today = DateHelper.GetTodayFixedDate();
            double latestLink = !GetSpouseGroups().Any()
                ? today
                : GetSpouseGroups().Max(link => link.ComputeEndOffset());

            return new[] { ComputeMaxBirthDate(), ComputeMaxDeathDate(), latestLink }.Max();
        }

        /// <summary>
        /// Counts distinct person ids across the anchors, so a person placed in two slots counts
        /// once.
        /// </summary>
        internal override int NodeCount => SequenceExtensions.DistinctBy<NodeAnchor, string>(Entries(), anchor => anchor.Node.Person.Id).Count();

        /// <summary>
        /// True when any of the first index people is in the kind-6 relation set of person; the
        /// person at index itself is not checked.
        /// </summary>
        static bool IsPrecededByRelative(int index, object person, List<Person> people)
        {
            IEnumerable<Person> relatives = RelationExtensions.GetPeopleByRelationKind6(person);
            return SequenceExtensions.Overlaps(people.Take(index), relatives);
        }

        /// <summary>
        /// Same check as IsPrecededByRelative but against the kind-1 relations that are not also
        /// kind-6 relations.
        /// </summary>
        static bool IsPrecededByOtherRelative(int index, object person, List<Person> people)
        {
            IEnumerable<Person> relatives = RelationExtensions.GetPeopleByRelationKind6(person);
            IEnumerable<Person> otherRelatives = RelationExtensions.GetPeopleByRelationKind1(person).Except(relatives);
            return SequenceExtensions.Overlaps(people.Take(index), otherRelatives);
        }

        /// <summary>
        /// Returns true when the next person is a spouse, false when only the previous person is,
        /// and true otherwise, including when there are no spouses. Example: for people [A, B] with
        /// B a spouse of A, A at index 0 gets true and B at index 1 gets false.
        /// </summary>
        static bool IsSpouseFollowing(int index, object person, List<Person> people)
        {
            var spouses = CheckForSpouses(person).ToList();

            if (spouses.Any() && people.Count > index + 1 && spouses.Contains(people[index + 1]))
            {
                return true;
            }
            if (spouses.Any() && index - 1 >= 0 && spouses.Contains(people[index - 1]))
            {
                return false;
            }
            return true;
        }

        #region Yarns

        /// <summary>
        /// Picks the relation set from the two display flags: both set gives kind 0, only current
        /// gives CurrentSpouses, only previous gives kind 5, and neither gives an empty list.
        /// </summary>
        private static List<Person> CheckForSpouses(object sspObj, List<Person> originSpouses = null)
        {
            // generate a list of possible spouses
            List<Person> spouses = new List<Person>();

            if (ChartViewModel.GetDisplayCurrentSpouse() && ChartViewModel.GetDisplayPreviousSpouses())
            {
                spouses.AddRange(RelationExtensions.GetPeopleByRelationKind0(sspObj));
            }
            else if (ChartViewModel.GetDisplayCurrentSpouse())
            {
                spouses.AddRange(RelationExtensions.CurrentSpouses(sspObj));
            }
            else if (ChartViewModel.GetDisplayPreviousSpouses())
            {
                spouses.AddRange(RelationExtensions.GetPeopleByRelationKind5(sspObj));
            }

            // Reversing happens before originSpouses are removed, so the result is in the reverse
            // of the query order.
            spouses.Reverse();
            if (originSpouses != null)
            {
                return spouses.Except(originSpouses).Where(p => sexFilter(isSexFiltered, p)).ToList();
            }
            return spouses.Where(p => sexFilter(isSexFiltered, p)).ToList();
        }

        /// <summary>
        /// Uses kind 13 only when non-biological relatives are displayed and this is the starting
        /// person; every other call uses kind 15.
        /// </summary>
        private static List<Person> CheckForChildren(object sspObj, bool isStart = false)
        {
            List<Person> children = new List<Person>();

            if (ChartViewModel.GetDisplayNonBiologicals() && isStart)
            {
                children.AddRange(RelationExtensions.GetPeopleByRelationKind13(sspObj));
            }
            else
            {
                children.AddRange(RelationExtensions.GetPeopleByRelationKind15(sspObj));
            }

            return children.Where(p => sexFilter(isSexFiltered, p)).ToList();
        }

        /// <summary>
        /// Wraps each child in a PersonEntry whose natural flag comes from the parent-child link
        /// modifier; a missing link counts as Natural, so such a child is marked natural.
        /// </summary>
        private static List<PersonEntry> GetChildEntries(object sspObj, bool isStart = false)
        {
            var parent = (Person)sspObj;

            return CheckForChildren(parent, isStart)
                .Where(p => sexFilter(isSexFiltered, p))
                .Select(child =>
                {
                    var entry = new PersonEntry { Person = child };
                    var link = RelationshipQueries.FindParentChildLink(parent, child);
                    var modifier = link == null ? ParentChildModifier.Natural : link.ParentChildModifier;
                    entry.SetNatural(!RelationshipHelper.IsNonBiological(modifier));
                    return entry;
                })
                .ToList();
        }

        /// <summary>
        /// Same kind-24/kind-25 choice as CheckForChildren; with ReverseSexes set, the parent order
        /// is flipped before filtering.
        /// </summary>
        private static List<Person> CheckForParents(object sspObj, bool isStart = false)
        {
            List<Person> parents = new List<Person>();

            if (ChartViewModel.GetDisplayNonBiologicals() && isStart)
            {
                parents.AddRange(RelationExtensions.GetPeopleByRelationKind24(sspObj));
            }
            else
            {
                parents.AddRange(RelationExtensions.GetPeopleByRelationKind25(sspObj));
            }

            if (ChartViewModel.GetReverseSexes())
            {
                parents.Reverse();
            }

            return parents.Where(p => sexFilter(isSexFiltered, p)).ToList();
        }

        /// <summary>
        /// Same as GetChildEntries in the other direction; the link is still looked up as (parent,
        /// child).
        /// </summary>
        private static List<PersonEntry> GetParentEntries(object sspObj, bool isStart = false)
        {
            var child = (Person)sspObj;

            return CheckForParents(child, isStart)
                .Where(p => sexFilter(isSexFiltered, p))
                .Select(parent =>
                {
                    var entry = new PersonEntry { Person = parent };
                    var link = RelationshipQueries.FindParentChildLink(parent, child);
                    var modifier = link == null ? ParentChildModifier.Natural : link.ParentChildModifier;
                    entry.SetNatural(!RelationshipHelper.IsNonBiological(modifier));
                    return entry;
                })
                .ToList();
        }

        /// <summary>
        /// Kind-21 relatives minus anyone already in listedPeople, then sex-filtered; a null list
        /// skips the exclusion.
        /// </summary>
        private static List<Person> GetRelatedChildren(object sspObj, List<Person> listedPeople = null)
        {
            IEnumerable<Person> children = RelationExtensions.GetPeopleByRelationKind21(sspObj);

            if (listedPeople != null)
            {
                return children.Except(listedPeople).Where(p => sexFilter(isSexFiltered, p)).ToList();
            }
            return children.Where(p => sexFilter(isSexFiltered, p)).ToList();
        }

        /// <summary>
        /// Same pattern as GetRelatedChildren for the kind-20 relation set.
        /// </summary>
        private static List<Person> GetRelatedSiblings(object sspObj, List<Person> listedPeople = null)
        {
            IEnumerable<Person> siblings = RelationExtensions.GetPeopleByRelationKind20(sspObj);

            if (listedPeople != null)
            {
                return siblings.Except(listedPeople).Where(p => sexFilter(isSexFiltered, p)).ToList();
            }
            return siblings.Where(p => sexFilter(isSexFiltered, p)).ToList();
        }

        /// <summary>
        /// Limit on ancestor rows: All and Ancestors are unbounded (int.MaxValue), Custom uses the
        /// user's ancestor count, ImmediateFamily allows one row, and Descendants or any other
        /// option allows none.
        /// </summary>
        private static int FindStartingRow()
        {
            // if a generations option is specified, these variables will shrink the displayable chart
            switch (ChartViewModel.Instance.GenerationDisplayOption)
            {
                case FamilyChartGenerationOption.All:
                case FamilyChartGenerationOption.Ancestors:
                    return int.MaxValue;
                case FamilyChartGenerationOption.Custom:
                    return ChartViewModel.Instance.MaxAncestorGenerations;
                case FamilyChartGenerationOption.Descendants:
                    return 0;
                case FamilyChartGenerationOption.ImmediateFamily:
                    return 1;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Mirror of FindStartingRow for descendants: All and Descendants are unbounded, Custom
        /// uses the descendant count, ImmediateFamily allows one row, and Ancestors or any other
        /// option allows none.
        /// </summary>
        private static int FindEndingRow()
        {
            // if a generations option is specified, these variables will shrink the displayable chart
            switch (ChartViewModel.Instance.GenerationDisplayOption)
            {
                case FamilyChartGenerationOption.All:
                case FamilyChartGenerationOption.Descendants:
                    return int.MaxValue;
                case FamilyChartGenerationOption.Ancestors:
                    return 0;
                case FamilyChartGenerationOption.ImmediateFamily:
                    return 1;
                case FamilyChartGenerationOption.Custom:
                    return ChartViewModel.Instance.MaxDescendantGenerations;
                default:
                    return 0;
            }
        }

        private static double GenerateSize(ChartEntry entry)
        {
            // Rows above zero shrink by 0.9 per row; row zero and negative rows keep full size.
            double size = entry.Row <= 0 ? 1d : Math.Pow(0.9, entry.Row);

            // This range relies on LinkKind order, where values 1 to 4 are Sibling, both
            // half-sibling kinds and Spouse. Example: a spouse in row 2 gets 0.81 * 0.8 = 0.648.
            if (entry.Type >= LinkKind.Sibling && entry.Type <= LinkKind.Spouse)
            {
                return size * 0.8;
            }
            return size;
        }

        private static NodeType ToNodeType(ChartEntry entry)
        {
            return ToNodeType(entry.Type);
        }

        /// <summary>
        /// Child and Parent have no case and fall to Related; both adopted kinds share
        /// NodeType.Adopted.
        /// </summary>
        private static NodeType ToNodeType(LinkKind type)
        {
            switch (type)
            {
                case LinkKind.Primary:
                    return NodeType.Primary;
                case LinkKind.Sibling:
                    return NodeType.Sibling;
                case LinkKind.HalfSiblingLeft:
                    return NodeType.HalfSiblingLeft;
                case LinkKind.HalfSiblingRight:
                    return NodeType.HalfSiblingRight;
                case LinkKind.Spouse:
                    return NodeType.Spouse;
                case LinkKind.AdoptedChild:
                case LinkKind.AdoptedParent:
                    return NodeType.Adopted;
                default:
                    return NodeType.Related;
            }
        }

        /// <summary>
        /// With filtering on, a person passes on matching filteredSex or having Other, Unknown or
        /// NotYetKnown; any other sex is dropped.
        /// </summary>
        private static bool PassesSexFilter(bool filterSex, Person person)
        {
            if (!filterSex)
            {
                return true;
            }

            var sex = person.Biology.Sex;
            if (sex == filteredSex)
            {
                return true;
            }
            if (sex == Sex.Other || sex == Sex.Unknown)
            {
                return true;
            }
            return sex == Sex.NotYetKnown;
        }

        #endregion

        public List<GenerationRow> BuildRows()
        {
            GenerateEntries();

            var rows = new List<GenerationRow>();
            // Rows run from the highest Row value down. Because GroupBy keeps first-appearance
            // order, groups inside a row run in ascending Group order.
            foreach (var generation in entries.OrderByDescending(entry => entry.Row).ThenBy(entry => entry.Group).GroupBy(entry => entry.Row))
            {
                var rowGroups = generation.GroupBy(entry => entry.Group).ToList();

                var generationRow = new GenerationRow();

                foreach (var entryGroup in rowGroups)
                {
                    var panel = new NodePanel();

                    foreach (var entry in entryGroup)
                    {
                        // Every entry in this generation has the same Row, so repeating the
                        // assignment leaves one value.
                        generationRow.Row = entry.Row;
                        panel.Row = entry.Row;

                        panel.Group = entry.Group;

                        var node = new FamilyChartNode(ToNodeType(entry), entry.PersonId, GenerateSize(entry));
                        panel.Add(node);

                        // Each node goes into all three NodeFinder lists, and its anchor records
                        // the panel and row it was placed in.
                        GetNodes().Add(node);
                        Entries().Add(new NodeAnchor(node, panel, generationRow));
                        GetNodeLogics().Add(node.NodeLogic);
                    }
                    generationRow.Add(panel);
                }
                rows.Add(generationRow);
            }

            // Connectors are built only after the loop above has placed every row, so each lookup
            // runs against the complete set of nodes.
            foreach (var spouseLink in spouseLinks)
            {
                CreateNodeLinks(
                    spouseLink.GetPersonId(),
                    spouseLink.SpouseNodes,
                    spouseLink.Row,
                    spouseLink.GetGroup(),
                    spouseLink.Type
                    );
            }
            foreach (var childLink in childLinks)
            {
                CreateNodeLinks(
                    childLink.GetPersonId(),
                    childLink.ChildNodes,
                    childLink.GetRow()
                    );
            }

            // A node becomes a placeholder when some person it has a relationship with is not
            // among the entries. Example: someone with three relatives, only two of whom are
            // charted, is marked.
            var linkedPersonIds = entries.Select(entry => entry.PersonId).ToList();
            foreach (var node in GetNodes())
            {
                var relationshipIds = node.Person.Relationships.Select(r => r.GetOtherNode(node.Person).Id);

                node.NodeLogic.IsPlaceholder = !SequenceExtensions.ContainsAll(linkedPersonIds, relationshipIds);
            }

            return rows;
        }

        /// <summary>
        /// The parent is looked up one row above the children (row + 1). If any child fails to
        /// resolve, no connector is added at all rather than a partial one.
        /// </summary>
        void CreateNodeLinks(string fromId, IEnumerable<string> toId, int row)
        {
            var fromNode = FindEntryByNameAndRow(fromId, row + 1);
            if (fromNode == null) { return; }

            var ajacentNodes = toId.Select(t => FindSpouseEntryByRow(t, row)).ToList();

            if (ajacentNodes.Any(s => s == null)) { return; }

            var nodeLink = new FamilyLinkRenderer(fromNode, ajacentNodes);
            GetChildGroups().Add(nodeLink);
        }

        /// <summary>
        /// Spouse connector: the source comes from FindRelatedEntry, and each target must match
        /// row, group and the node type derived from type. A single unresolved target drops the
        /// whole connector.
        /// </summary>
        void CreateNodeLinks(string fromId, IEnumerable<string> toId, int row, int group, LinkKind type)
        {
            var fromNode = FindRelatedEntry(fromId, row);
            if (fromNode == null) { return; }

            var placeholderNodes = toId.Select(t => FindLinkedEntry(t, row, group, ToNodeType(type))).ToList();

            if (placeholderNodes.Any(s => s == null)) { return; }

            var nodeLink = new ConnectorRenderer(fromNode, placeholderNodes);
            GetSpouseGroups().Add(nodeLink);
        }

        internal override void Clear()
        {
            // Besides the base lists, this empties the static lists, which BuildRows never clears
            // itself.
            base.Clear();
            GetSpouseGroups().Clear();
            GetChildGroups().Clear();
            entries.Clear();
            childLinks.Clear();
            spouseLinks.Clear();
        }

        /// <summary>
        /// One placement: which person, which generation row, which group within that row, and how
        /// the person relates to the chart.
        /// </summary>
        internal class ChartEntry
        {
            internal string PersonId { get; set; }

            internal int Row { get; set; }

            internal int Group { get; set; }

            internal LinkKind Type { get; set; }
        }

        /// <summary>
        /// Person returned by the child and parent helpers, plus whether the parent-child link is
        /// biological.
        /// </summary>
        internal class PersonEntry
        {
            private bool isNatural;

            internal Person Person { get; set; }

            internal bool IsNatural()
            {
                return isNatural;
            }

            internal void SetNatural(bool value)
            {
                isNatural = value;
            }
        }

        internal class SpouseLink2
        {
            /// <summary>
            /// Starts at -1 until SetGroup is called; it is passed unchanged to the spouse
            /// connector lookups.
            /// </summary>
            private int group = -1;
            private string personId;

            internal int GetGroup()
            {
                return group;
            }

            internal void SetGroup(int value)
            {
                group = value;
            }

            internal int Row { get; set; }

            internal LinkKind Type { get; set; }

            internal string GetPersonId()
            {
                return personId;
            }

            internal void SetPersonId(string value)
            {
                personId = value;
            }

            internal IEnumerable<string> SpouseNodes { get; set; }
        }

        /// <summary>
        /// Child connector data: Row is the children's row, and the parent is looked up one row
        /// above it.
        /// </summary>
        internal class ChildLink
        {
            private int row;
            private string personId;

            internal int GetRow()
            {
                return row;
            }

            internal void SetRow(int value)
            {
                row = value;
            }

            internal string GetPersonId()
            {
                return personId;
            }

            internal void SetPersonId(string value)
            {
                personId = value;
            }

            internal IEnumerable<string> ChildNodes { get; set; }
        }

        /// <summary>
        /// Numeric order matters: GenerateSize treats values 1 through 4 as one range.
        /// </summary>
        internal enum LinkKind
        {
            Primary = 0,
            Sibling = 1,
            HalfSiblingLeft = 2,
            HalfSiblingRight = 3,
            Spouse = 4,
            Child = 5,
            AdoptedChild = 6,
            Parent = 7,
            AdoptedParent = 8,
        }
    }
}
