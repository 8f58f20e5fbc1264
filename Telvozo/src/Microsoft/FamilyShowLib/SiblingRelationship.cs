namespace Microsoft.FamilyShowLib;

public class SiblingRelationship : Relationship
{
    public SiblingRelationship()
    {
        RelationshipType = RelationshipType.Sibling;
    }
}
