namespace Microsoft.FamilyShowLib;

/// <summary>
/// This type is separate from Telvozo.MyFamilyTree.Gender, so a boxed value of it matches no
/// converter case.
/// </summary>
public enum Gender
{
    Male,
    Female
}
