using System.Collections.Generic;
using FamilyTree.Persistence;
using PackagedFileHelpers;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// Makes the entries of the multimedia page for its view modes and reads the properties of
    /// their files.
    /// </summary>
    internal sealed class MultimediaLoader
    {
        internal MultimediaViewModel Owner;

        /// <summary>The tags the list is narrowed to.</summary>
        internal List<TagViewModel> tags;

        internal MultimediaItemViewModel CreateItem(PackagedFile file) => new MultimediaItemViewModel(file);

        internal MultimediaItemViewModel CreateFolderItem(PackagedFile file) => new MultimediaItemViewModel(file);

        internal MultimediaItemViewModel CreateDetailItem(PackagedFile file) => new MultimediaItemViewModel(file);

        internal MultimediaItemViewModel CreateTypedItem(PackagedFile file) => new MultimediaItemViewModel(file);

        /// <summary>An entry for a file of the current person.</summary>
        internal MultimediaItemViewModel CreatePersonItem(PackagedFile file) => new MultimediaItemViewModel(file, FamilyTreeContext.Instance.People.Current);

        /// <summary>Reads the properties of the files of a batch of entries.</summary>
        internal void ProcessBatch(IEnumerable<MultimediaItemViewModel> batch)
        {
            foreach (MultimediaItemViewModel item in batch)
            {
                if (item.PackagedFile != null)
                    PackagedFileUtil.LoadFileProperties(item.PackagedFile);
            }
        }
    }
}
