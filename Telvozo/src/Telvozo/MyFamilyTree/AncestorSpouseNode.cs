using System.Collections.Generic;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// A spouse's node beside a person of the descendants view, holding the nodes of the
    /// children the two have together.
    /// </summary>
    public class AncestorSpouseNode : GroupNode
    {
        private readonly List<AncestorSpouseNode> childNodes = new List<AncestorSpouseNode>();

        public List<AncestorSpouseNode> ChildNodes
        {
            get { return childNodes; }
        }
    }
}
