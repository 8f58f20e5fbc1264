namespace Microsoft.FamilyShowLib;

public class ChildRelationship : Relationship
{
    public ChildRelationship()
    {
        RelationshipType = RelationshipType.Child;
    }

    public ParentChildModifier ParentChildModifier { get; set; }
}
