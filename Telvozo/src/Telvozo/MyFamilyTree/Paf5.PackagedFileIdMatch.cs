/*
 * Tests whether a packaged file's Id equals the stored packagedFileId, comparing both as strings.
 */
using System.Runtime.CompilerServices;

namespace Telvozo.MyFamilyTree
{
    internal partial class Paf5
    {
        private sealed partial class PackagedFileIdMatch
        {
            internal string packagedFileId;

            internal bool Matches(PackagedFile packagedFile)
            {
                return AreEqual(packagedFile.Id, packagedFileId);
            }

            internal static bool AreEqual(object a, object b)
            {
                // The casts make == compare text rather than references, and two nulls count as
                // equal.
                return (string)a == (string)b;
            }
        }
    }
}
