using System.Xml.Serialization;

namespace Microsoft.FamilyShowLib;

/// <summary>
/// A link from a person to the person named by PersonId; RelationshipType tells which kind of
/// link the subclass is.
/// </summary>
[XmlInclude(typeof(ParentRelationship))]
[XmlInclude(typeof(ChildRelationship))]
[XmlInclude(typeof(SpouseRelationship))]
[XmlInclude(typeof(SiblingRelationship))]
public abstract class Relationship
{
    public string PersonId { get; set; }
    public RelationshipType RelationshipType { get; set; }
}
