namespace Microsoft.FamilyShowLib;

public enum RelationshipType
{
    Child,
    Parent,
    Spouse,
    Sibling
}
