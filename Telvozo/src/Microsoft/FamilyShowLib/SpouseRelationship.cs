using System;

namespace Microsoft.FamilyShowLib;

public class SpouseRelationship : Relationship
{
    public SpouseRelationship()
    {
        RelationshipType = RelationshipType.Spouse;
    }

    public SpouseModifier SpouseModifier { get; set; }
    public DateTime? MarriageDate { get; set; }
    public DateTime? DivorceDate { get; set; }
}
