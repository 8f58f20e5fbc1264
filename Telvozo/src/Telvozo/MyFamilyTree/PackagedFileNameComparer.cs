/*
 * Treats two packaged files as equal when their identity and file name match, ignoring path,
 * properties, notes, citations and privacy.
 */
using System.Linq;

namespace Telvozo.MyFamilyTree
{
    class PackagedFileNameComparer : ObjectBaseComparer<PackagedFile>
    {
        public override bool Equals(PackagedFile a, PackagedFile b)
        {
            // A null on either side gives false, even when both arguments are null.
            return
                a != null && b != null &&
                IsIdEqual(a, b) && a.FileName.IsEqual(b.FileName, false);
        }

        /// <summary>
        /// Mixes the file name's hash, or 0 when the name is null or empty, into the identity hash
        /// from the base class.
        /// </summary>
        public override int GetHashCode(PackagedFile a)
        {
            int id;
            { 
                if (string.IsNullOrEmpty(a.FileName))
                {
                    id = 0;
                }
                else
                { 
                    id = a.FileName.GetHashCode();
                }
            }
            int hash = FNVHash.Offset;
            GetIdHashCode(a, ref hash);

            unchecked
            {
                FNVHash.Shuffle(ref hash, id);
            }

            return hash;
        }
    }
}
