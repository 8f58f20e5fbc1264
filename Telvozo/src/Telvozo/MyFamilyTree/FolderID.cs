namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// The files kept for all sessions in the program's local data folder
    /// (FoldersManager.GetGlobalFolderPath). DEFAULT is the one the recent files list is saved in.
    /// </summary>
    internal enum FolderID
    {
        DEFAULT
    }
}
