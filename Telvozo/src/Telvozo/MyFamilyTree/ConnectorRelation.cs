namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// Whom an ancestral spouse-child connector joins: the proband to a partner, a partner to the proband, or a child.
    /// </summary>
    public enum ConnectorRelation
    {
        Child,
        ProbandPartner,
        PartnerProband
    }
}
