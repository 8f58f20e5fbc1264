namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// What an export does with the tree's multimedia files.
    /// </summary>
    public enum ExportMultimediaOption
    {
        DoNotExport,
        Linked,
        CopyFiles,
        ExportAsFiles,
        ExportInPackage
    }
}
