namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// Whether an export writes notes as plain text or keeps their formatting.
    /// </summary>
    public enum ExportNotesOption
    {
        ExportAsPlainText,
        ExportAsFormattedText
    }
}
