using System;
using Telvozo.MyFamilyTree;
using App.Hashing;

namespace FileComparers
{
    class PackagedFileNameComparer : Telvozo.MyFamilyTree.ObjectBaseComparer<Telvozo.MyFamilyTree.PackagedFile>
    {
        /// <summary>
        /// Two files match when their identifiers match or their file names match. A null on either
        /// side never matches, not even two nulls.
        /// </summary>
        public override bool Equals(Telvozo.MyFamilyTree.PackagedFile a, Telvozo.MyFamilyTree.PackagedFile b)
        {
            if ((a == null) || (b == null))
            {
                return false;
            }
            if (IsIdEqual(a, b))
            {
                return true;
            }
            return Telvozo.MyFamilyTree.StringComparers.FileNameComparer.Equals(a.FileName, b.FileName);
        }

        public override int GetHashCode(Telvozo.MyFamilyTree.PackagedFile a)
        {
            // Equal files may share only an identifier or only a file name, so every file gets the same hash.
            int hash = 0;
            return hash;
        }
    }
}
