using System.Collections.Generic;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// Picks the files of the tree by name: those whose file name is in Names.
    /// </summary>
    internal sealed class MediaFilter
    {
        internal List<string> Names { get; set; } = new List<string>();

        internal bool Matches(PackagedFile file) => file != null && Names.Contains(file.FileName);
    }
}
