namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// What the user chose to do with an incoming record that matches one in the open tree.
    /// </summary>
    public enum MergeOption
    {
        Keep,
        Replace,
        MergeWithExisting,
        MergeWithDuplicate
    }
}
