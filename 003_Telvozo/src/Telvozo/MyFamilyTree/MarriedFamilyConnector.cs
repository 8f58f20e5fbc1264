namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// The line between two spouses of the family chart, carrying their spouse relationship.
    /// </summary>
    public class MarriedFamilyConnector : Connector
    {
        readonly bool isFirstSpouse;

        public MarriedFamilyConnector(NodeContainer start, NodeContainer end, bool isFirstSpouse) : base(start, end)
        {
            this.isFirstSpouse = isFirstSpouse;
        }

        /// <summary>Whether the end is the first spouse of the start's list (only the first is).</summary>
        public bool IsFirstSpouse
        {
            get { return isFirstSpouse; }
        }

        public SpouseRelationship Relationship
        {
            get { return StartContainer.Node.Person.GetSpouseRelationship(EndContainer.Node.Person); }
        }
    }
}
