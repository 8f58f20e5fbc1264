namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// Holds the entry being unlinked from the multimedia page and tells which owners and which
    /// other entries still refer to its file.
    /// </summary>
    internal sealed class MultimediaItemComparer
    {
        internal MultimediaItemViewModel TargetItem { get; set; }

        /// <summary>The owner still lists the target's file.</summary>
        internal bool ContainsTargetFile(IMultimedia owner)
        {
            return owner?.Multimedia != null && owner.Multimedia.Contains(TargetItem.PackagedFile.Id);
        }

        /// <summary>The entry shows the same file as the target.</summary>
        internal bool SameFileAs(MultimediaItemViewModel item)
        {
            return item?.PackagedFile != null && item.PackagedFile.Id == TargetItem.PackagedFile.Id;
        }
    }
}
