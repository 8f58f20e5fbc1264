namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// The file being purged from the multimedia page, and the test for the entries that show it.
    /// </summary>
    internal sealed class ItemContext
    {
        internal PackagedFile File { get; set; }

        internal bool MatchesItemFile(MultimediaItemViewModel item)
        {
            return item?.PackagedFile != null && item.PackagedFile.Id == File.Id;
        }
    }
}
