namespace Microsoft.FamilyShowLib;

/// <summary>
/// The import casts this to the program's SpouseModifier by number.
/// </summary>
public enum SpouseModifier
{
    Current,
    Former
}
