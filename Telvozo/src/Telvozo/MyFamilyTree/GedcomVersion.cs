namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// The GEDCOM version an export writes.
    /// </summary>
    public enum GedcomVersion
    {
        Gedcom555,
        Gedcom70
    }
}
