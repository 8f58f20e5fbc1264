using System.Collections.Generic;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// The nodes of a chart that stand side by side (a person with spouses, a line of siblings),
    /// kept in order with the space between them.
    /// </summary>
    public class Group : LocationElement
    {
        private readonly List<Node> nodes = new List<Node>();

        public List<Node> Nodes
        {
            get { return nodes; }
        }

        public double NodeSpace { get; set; }

        public void Add(Node node)
        {
            nodes.Add(node);
        }

        public void Reverse()
        {
            nodes.Reverse();
        }
    }
}
