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

        public bool DisplayMarriageDates { get; private set; }

        public bool DisplayFiltered { get; private set; }

        internal void PopCreator(bool value) { DisplayMarriageDates = value; }

        internal void ConnectCreator(bool value) { DisplayFiltered = value; }

        public SpouseRelationship Relationship
        {
            get { return StartContainer.Node.Person.GetSpouseRelationship(EndContainer.Node.Person); }
        }
    }
}
