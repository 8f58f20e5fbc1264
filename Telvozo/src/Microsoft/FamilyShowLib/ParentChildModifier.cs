namespace Microsoft.FamilyShowLib;

/// <summary>
/// The import casts this to the program's ParentChildModifier by number.
/// </summary>
public enum ParentChildModifier
{
    Natural,
    Adopted,
    Foster
}
