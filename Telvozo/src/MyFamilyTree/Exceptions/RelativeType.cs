/*
 * Lists family relations, from specific kinds such as Father or HalfSister to generic ones such as
 * Parent, Spouse or None.
 */
namespace MyFamilyTree.Exceptions
{
    /// <summary>
    /// Each value is set explicitly; together they cover 0 through 19 with no gaps.
    /// </summary>
    internal enum RelativeType
    {
        Sibling = 5,
        Husband = 6,
        Wife = 7,
        Spouse = 8,
        Child = 11,
        None = 15,
        SpousePartner = 16,
        Father = 0,
        Mother = 1,
        Parent = 2,
        Brother = 3,
        Sister = 4,
        Son = 9,
        Daughter = 10,
        HalfBrother = 12,
        HalfSister = 13,
        HalfSibling = 14,
        Engaged = 17,
        Former = 18,
        Unmarried = 19
    }
}
