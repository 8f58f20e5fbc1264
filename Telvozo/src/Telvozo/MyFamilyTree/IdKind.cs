namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// What kind of id a CustomUniqueId holds; each kind has its own GEDCOM tag.
    /// </summary>
    public enum IdKind
    {
        UserReferenceNumber,
        AutomatedRecordId,
        AncestralFileNumber,
        PermanentRecordFileNumber,
        ExternalReferenceId,
        Uid
    }
}
