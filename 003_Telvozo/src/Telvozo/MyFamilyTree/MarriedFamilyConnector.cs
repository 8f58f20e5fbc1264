namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// The line between two spouses of the family chart, carrying their spouse relationship.
    /// </summary>
    public class MarriedFamilyConnector : Connector
    {
        readonly bool isPrimary;

        public MarriedFamilyConnector(NodeContainer start, NodeContainer end, bool isPrimary) : base(start, end)
        {
            this.isPrimary = isPrimary;
        }

        /// <summary>Whether the line joins the chart's primary person.</summary>
        public bool IsPrimary
        {
            get { return isPrimary; }
        }

        public SpouseRelationship Relationship
        {
            get { return StartContainer.Node.Person.GetSpouseRelationship(EndContainer.Node.Person); }
        }
    }
}
