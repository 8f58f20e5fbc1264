namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// The spouse lines drawn from one node of the ancestors chart; its relationship is the
    /// person's current spouse relationship, or the first one where none is current.
    /// </summary>
    public class SpouseConnectorCollection : Connector
    {
        public SpouseConnectorCollection(NodeContainer start) : base(start, null)
        {
        }

        public SpouseRelationship Relationship
        {
            get
            {
                SpouseRelationship first = null;
                foreach (SpouseRelationship relationship in StartContainer.Node.Person.SpouseRelationships)
                {
                    if (relationship.IsCurrent) return relationship;
                    if (first == null) first = relationship;
                }
                return first;
            }
        }
    }
}
