namespace Microsoft.FamilyShowLib;

public class ParentRelationship : Relationship
{
    public ParentRelationship()
    {
        RelationshipType = RelationshipType.Parent;
    }

    public ParentChildModifier ParentChildModifier { get; set; }
}
