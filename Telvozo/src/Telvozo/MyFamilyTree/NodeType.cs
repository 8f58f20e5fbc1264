namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// What a node of a chart stands for, which decides how it is drawn: the primary person
    /// (the default), a relative, a placeholder to add someone, a missing ancestor; Small and
    /// Medium kinds are the same in the smaller node sizes.
    /// </summary>
    public enum NodeType
    {
        Primary,
        Related,
        Spouse,
        Sibling,
        SiblingLeft,
        SiblingRight,
        HalfSiblingLeft,
        HalfSiblingRight,
        Adopted,
        Ancestor,
        Ascendant,
        Empty,
        Add,
        AddAncestor,
        MissingAncestor,
        SmallRelated,
        SmallEmpty,
        SmallAdd,
        SmallAncestor,
        SmallAddAncestor,
        SmallMissingAncestor,
        MediumEmpty,
        MediumAdd,
        MediumAncestor,
        MediumAddAncestor,
        MediumMissingAncestor
    }
}
