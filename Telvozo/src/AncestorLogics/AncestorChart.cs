/*
 * Builds an ancestor chart as rows of layout panels. CreateChart places the primary person from an
 * id map keyed by position number. Each later LayoutNodes call adds one generation of
 * father/mother pairs whose keys are double their child's key and that plus one. Every node is
 * registered through Add in the inherited node, entry and logic lists, and a pair whose child key
 * exists gets a SpouseConnector back to that child's entry. Because a child key k is looked up at
 * Entries position k-1, CreateChart must run first and LayoutNodes must then be called for
 * generations 0, 1, 2 and onward in order.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using System.Linq;
using App.Layout;
using App.Layout2;
using App.Tree;
using Arrangement;
using DateConversion;
using Diagram;
using FamilyTree.Charts;
using FamilyTreeDrawing;
using FamilyTreeView;
using Layout;
using NodeQueries;

namespace AncestorLogics
{
        internal sealed class AncestorChart : NodeFinder
        {
                /// <summary>
                /// Maps a position number to an id: 1 is the primary person, and the parents of
                /// position k sit at 2k and 2k+1, as LayoutNodes computes them. It stays null until
                /// CreateChart runs.
                /// </summary>
                private Dictionary<int, string> ancestorIds;

                /// <summary>
                /// Box drawers, tags and connectors are created once in the constructor and only
                /// emptied by Clear, so the getters always return the same list instances.
                /// </summary>
                private readonly List<AncestorLineDrawer> boxes;

                private readonly List<FamilyTree.Rendering.TreeRenderer> tags;

                private readonly List<SpouseConnector> connectors;

                internal List<AncestorLineDrawer> GetBoxes()
                {
                        return boxes;
                }

                internal List<FamilyTree.Rendering.TreeRenderer> GetTags()
                {
                        return tags;
                }

                internal List<SpouseConnector> GetConnectors()
                {
                        return connectors;
                }

                /// <summary>
                /// Takes the minimum over birth dates, death dates, box left bounds and connector
                /// values. When the box or connector list is empty, today's fixed date stands in
                /// for it, so the result is then never later than today.
                /// </summary>
                internal override double GetEarliestDate()
                {
                        double today = DateHelper.GetTodayFixedDate();
                        double boxMin = GetBoxes().Any() ? GetBoxes().Select(box => box.ComputeLeftBound()).Min() : today;
                        double connectorMin = GetConnectors().Any() ? GetConnectors().Select(connector => connector.GetNodeSpacing()).Min() : today;
                        return new double[] { ComputeMinBirthDate(), ComputeMinDeathDate(), boxMin, connectorMin }.Min();
                }

                /// <summary>
                /// Mirrors GetEarliestDate with maxima. When the box or connector list is empty,
                /// today's fixed date stands in for it, so the result is then never earlier than
                /// today.
                /// </summary>
                internal override double GetLatestDate()
                {
                        double today = DateHelper.GetTodayFixedDate();
                        double boxMax = GetBoxes().Any() ? GetBoxes().Select(box => box.ComputeRightBound()).Max() : today;
                        double connectorMax = GetConnectors().Any() ? GetConnectors().Select(connector => connector.GetLineSpacing()).Max() : today;
                        return new double[] { ComputeMaxBirthDate(), ComputeMaxDeathDate(), boxMax, connectorMax }.Max();
                }

                internal override int NodeCount
                {
                        get
                        {
                                // Only real people are counted: placeholder, missing, add and
                                // empty node types are left out.
                                int count = Entries().Count(entry =>
                                {
                                        Telvozo.MyFamilyTree.NodeType type = entry.Node.NodeType;
                                        return type == Telvozo.MyFamilyTree.NodeType.Primary
                                                || type == Telvozo.MyFamilyTree.NodeType.Ancestor
                                                || type == Telvozo.MyFamilyTree.NodeType.MediumAncestor
                                                || type == Telvozo.MyFamilyTree.NodeType.SmallAncestor;
                                });
                                NodeAnchor primary = Entries().FirstOrDefault(entry => entry.Node.NodeType == Telvozo.MyFamilyTree.NodeType.Primary);
                                Telvozo.MyFamilyTree.AncestorsNode primaryNode = (primary == null ? null : primary.Node) as Telvozo.MyFamilyTree.AncestorsNode;
                                // Spouses and their children are counted only for a primary node
                                // of AncestorsNode type, and only when the chart settings show
                                // spouses. Children are added on top of spouses and never counted
                                // without them.
                                if (primaryNode == null || !ChartViewModel.GetAncestorsShowSpouses())
                                {
                                        return count;
                                }
                                count += primaryNode.SpouseNodes.Count;
                                if (ChartViewModel.GetAncestorsShowChildren())
                                {
                                        count += primaryNode.SpouseNodes.Sum(spouse => spouse.ChildNodes.Count);
                                }
                                return count;
                        }
                }

                public GroupPanel CreateChart()
                {
                        GroupPanel column;
                        Telvozo.MyFamilyTree.AncestorsNode primary;
                        StackLayoutPanel group;
                        // The map is built for the configured generation count plus 2.
                        ancestorIds = TreeDrawing.TreeRenderer.BuildAncestorIds(Telvozo.MyFamilyTree.Properties.Settings.Default.Chart_AncestorsGenerations + 2);
                        group = new StackLayoutPanel();
                        column = new GroupPanel();
                        // The indexer throws if key 1 is absent, unlike the TryGetValue lookups in
                        // LayoutNodes.
                        primary = new Telvozo.MyFamilyTree.AncestorsNode(Telvozo.MyFamilyTree.NodeType.Primary, ancestorIds[1], 0, 0, null, null, false);
                        Add(group, column, primary);
                        // This must follow Add, because the decoration looks up the primary's
                        // entry in the entries that Add fills.
                        AddPrimaryDecorations(primary);
                        return column;
                }

                /// <summary>
                /// Lays out the parents of row generation, creating nodes at generation+1. It
                /// returns null when no node in the new row has a type other than Empty or
                /// SmallEmpty.
                /// </summary>
                public GroupPanel LayoutNodes(int generation, int generations)
                {
                        // The last rows of deep charts shrink. For example, with generations 6,
                        // row 4 is medium (4 > 2 and 4 >= 4) and row 5 is small (5 > 3 and 5 >=
                        // 5), while row 3 keeps full size. Small wins over medium when both hold.
                        bool useMedium = generation > 2 && generation >= generations - 2;
                        bool useSmall = generation > 3 && generation >= generations - 1;

                        double nodeSize;
                        double nodeSpacing;
                        if (useSmall)
                        {
                                nodeSize = 15;
                                nodeSpacing = 6;
                        }
                        else if (useMedium)
                        {
                                nodeSize = 25;
                                nodeSpacing = 8;
                        }
                        else
                        {
                                nodeSize = 50;
                                nodeSpacing = 15;
                        }

                        double leafSize;
                        double leafSpacing;
                        // The leaf size depends only on the total depth and fixes the full row
                        // width that every row is spread across.
                        if (generations - 1 > 3)
                        {
                                leafSize = 15;
                                leafSpacing = 6;
                        }
                        else if (generations - 1 > 2)
                        {
                                leafSize = 25;
                                leafSpacing = 8;
                        }
                        else
                        {
                                leafSize = 50;
                                leafSpacing = 15;
                        }

                        // Keys 2 and 3 are the primary's father and mother. Their ids tag each
                        // node with the side of the tree it belongs to, or empty text when they
                        // are unknown.
                        string fatherSideId;
                        if (!ancestorIds.TryGetValue(2, out fatherSideId))
                        {
                                fatherSideId = string.Empty;
                        }
                        string motherSideId;
                        if (!ancestorIds.TryGetValue(3, out motherSideId))
                        {
                                motherSideId = string.Empty;
                        }

                        // Row generation has 2^(generation+1) slots. For example, generation 1
                        // gives count 4, so it walks index 0 and 2 and creates keys 4 to 7.
                        int count = (int)Math.Pow(2, generation + 1);
                        // With generations 3, leafSize 50 and leafSpacing 15 give 8 * 65 = 520.
                        double totalWidth = (int)Math.Pow(2, generations) * (leafSize + leafSpacing);
                        GroupPanel column = new GroupPanel();

                        for (int index = 0; index < count; index += 2)
                        {
                                StackLayoutPanel group = new StackLayoutPanel();
                                group.SetOffset(nodeSpacing);
                                // The spacing is the base node spacing plus an even share of the
                                // leftover width. For example, with width 520, count 2, size 50
                                // and spacing 15, it is 15 + (520 - 130) / 2 = 210.
                                group.SetOffset(group.GetOffset() + (totalWidth - count * (nodeSize + nodeSpacing)) / count);

                                Telvozo.MyFamilyTree.NodeType presentType = Telvozo.MyFamilyTree.NodeType.Ancestor;
                                Telvozo.MyFamilyTree.NodeType emptyType = Telvozo.MyFamilyTree.NodeType.Empty;
                                // The idle state of the tree renderer decides whether an unknown
                                // parent shows as missing or as an add slot. The size-specific
                                // branches below repeat that choice.
                                Telvozo.MyFamilyTree.NodeType placeholderType = TreeDrawing.TreeRenderer.IsActionIdle()
                                        ? Telvozo.MyFamilyTree.NodeType.MissingAncestor
                                        : Telvozo.MyFamilyTree.NodeType.AddAncestor;
                                if (useSmall)
                                {
                                        presentType = Telvozo.MyFamilyTree.NodeType.SmallAncestor;
                                        emptyType = Telvozo.MyFamilyTree.NodeType.SmallEmpty;
                                        placeholderType = TreeDrawing.TreeRenderer.IsActionIdle()
                                                ? Telvozo.MyFamilyTree.NodeType.SmallMissingAncestor
                                                : Telvozo.MyFamilyTree.NodeType.SmallAddAncestor;
                                }
                                else if (useMedium)
                                {
                                        presentType = Telvozo.MyFamilyTree.NodeType.MediumAncestor;
                                        emptyType = Telvozo.MyFamilyTree.NodeType.MediumEmpty;
                                        placeholderType = TreeDrawing.TreeRenderer.IsActionIdle()
                                                ? Telvozo.MyFamilyTree.NodeType.MediumMissingAncestor
                                                : Telvozo.MyFamilyTree.NodeType.MediumAddAncestor;
                                }

                                // Each pass sets the same value, so the column ends up with the
                                // row's group offset.
                                column.Spacing = group.GetOffset();

                                // This is the child key of the pair. For example, count 4 and
                                // index 2 give (4 + 2) / 2 = 3, whose parents are keys 6 and 7.
                                int childIndex = (int)Math.Floor((count + index) / 2d);
                                string childId;
                                bool hasChild = ancestorIds.TryGetValue(childIndex, out childId);

                                string fatherId;
                                // A known parent takes the present type. An unknown parent with a
                                // known child becomes a placeholder, and one with no known child
                                // is drawn empty.
                                Telvozo.MyFamilyTree.NodeType fatherType = ancestorIds.TryGetValue(count + index, out fatherId)
                                        ? presentType
                                        : (hasChild ? placeholderType : emptyType);
                                Telvozo.MyFamilyTree.AncestorsNode father = new Telvozo.MyFamilyTree.AncestorsNode(
                                        fatherType,
                                        fatherId,
                                        index,
                                        generation + 1,
                                        (double)index / count < 0.5 ? fatherSideId : motherSideId,
                                        childId,
                                        generation == generations - 1 && !TreeDrawing.TreeRenderer.IsActionIdle());

                                int motherIndex = index + 1;
                                string motherId;
                                Telvozo.MyFamilyTree.NodeType motherType = ancestorIds.TryGetValue(count + motherIndex, out motherId)
                                        ? presentType
                                        : (hasChild ? placeholderType : emptyType);
                                Telvozo.MyFamilyTree.AncestorsNode mother = new Telvozo.MyFamilyTree.AncestorsNode(
                                        motherType,
                                        motherId,
                                        motherIndex,
                                        generation + 1,
                                        (double)motherIndex / count < 0.5 ? fatherSideId : motherSideId,
                                        childId,
                                        generation == generations - 1 && !TreeDrawing.TreeRenderer.IsActionIdle());

                                Add(group, column, father, mother);
                                if (hasChild)
                                {
                                        // Entries position childIndex-1 holds key childIndex only
                                        // because every earlier row added all of its slots in key
                                        // order, starting with the primary at position 0.
                                        ConnectNodes(father, mother, Entries()[childIndex - 1].Node);
                                }
                        }

                        // The scan stops at the first node whose type is neither Empty nor
                        // SmallEmpty.
                        foreach (TreeLayoutPanel group in column.GetGroupsView())
                        {
                                foreach (TreeNode node in group.GetChildrenView())
                                {
                                        if (node.NodeType != Telvozo.MyFamilyTree.NodeType.Empty && node.NodeType != Telvozo.MyFamilyTree.NodeType.SmallEmpty)
                                        {
                                                return column;
                                        }
                                }
                        }
                        return null;
                }

                /// <summary>
                /// The order of registration matters: the entries list doubles as the key-to-entry
                /// index used by LayoutNodes. Each node is placed in group, and group is added to
                /// column once per call.
                /// </summary>
                private void Add(StackLayoutPanel group, GroupPanel column, params Telvozo.MyFamilyTree.AncestorsNode[] nodes)
                {
                        foreach (Telvozo.MyFamilyTree.AncestorsNode node in nodes)
                        {
                                GetNodes().Add(node);
                                Entries().Add(new NodeAnchor(node, group, column));
                                GetNodeLogics().Add(node.NodeLogic);
                                group.Add(node);
                        }
                        column.Add(group);
                }

                /// <summary>
                /// Resolves each node to its anchor so that the connector links the father, mother
                /// and child entries.
                /// </summary>
                private void ConnectNodes(TreeNode father, TreeNode mother, TreeNode child)
                {
                        NodeAnchor fatherEntry;
                        NodeAnchor motherEntry;
                        NodeAnchor childEntry;
                        fatherEntry = FindEntryForNode(father);
                        motherEntry = FindEntryForNode(mother);
                        childEntry = FindEntryForNode(child);
                        GetConnectors().Add(new SpouseConnector(fatherEntry, motherEntry, childEntry));
                }

                private void AddPrimaryDecorations(Telvozo.MyFamilyTree.AncestorsNode node)
                {
                        NodeAnchor entry;
                        // The entry is found by the person behind the node's logic rather than by
                        // the node itself.
                        entry = FindEntryForPerson((Telvozo.MyFamilyTree.Person)node.NodeLogic.Person);
                        GetBoxes().Add(new AncestorLineDrawer(entry));
                        GetTags().Add(new FamilyTree.Rendering.TreeRenderer(entry));
                }

                internal override void Clear()
                {
                        base.Clear();
                        // The null check covers Clear running before CreateChart has built the
                        // map.
                        if (ancestorIds != null) ancestorIds.Clear();
                        GetConnectors().Clear();
                        GetBoxes().Clear();
                        GetTags().Clear();
                }

                public AncestorChart()
                {
                        boxes = new List<AncestorLineDrawer>();
                        tags = new List<FamilyTree.Rendering.TreeRenderer>();
                        connectors = new List<SpouseConnector>();
                }
        }
}
