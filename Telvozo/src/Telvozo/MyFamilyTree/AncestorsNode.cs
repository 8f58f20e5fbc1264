using System.Collections.Generic;
using App.Tree;
using Diagram;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// A person's box in the ancestors chart, shown through its NodeLogic (the person found by
    /// id; the primary person is never filtered), with the nodes of the person's spouses, each
    /// holding the children's nodes. The chart passes the ancestor slot (its number within the
    /// generation), the generation, the id of the parent whose side the slot is on, the child's
    /// id and whether the slot may be added to; no member reads these back yet.
    /// </summary>
    internal class AncestorsNode : TreeNode
    {
        private readonly List<FamilyTreeNode> spouseNodes = new List<FamilyTreeNode>();

        public AncestorsNode()
        {
            InitializeNode();
        }

        public AncestorsNode(NodeType type, string personId, int index, int generation, string sideId, string childId, bool canAdd)
        {
            NodeType = type;
            NodeLogic = new NodeLogic(personId, type == NodeType.Primary);
            NodeLogic.PropertyChanged += NodeLogic_PropertyChanged;
            InitializeNode();
        }

        public List<FamilyTreeNode> SpouseNodes
        {
            get { return spouseNodes; }
        }
    }
}
