using System.Collections.Generic;
using System.Linq;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// Picks the files of the tree whose id is among the allowed ones (the ids an object lists in
    /// its multimedia).
    /// </summary>
    internal sealed class FileNameMatcher
    {
        internal IEnumerable<string> AllowedNames { get; set; } = Enumerable.Empty<string>();

        internal bool MatchesFileName(PackagedFile file) => file != null && AllowedNames.Contains(file.Id);
    }
}
