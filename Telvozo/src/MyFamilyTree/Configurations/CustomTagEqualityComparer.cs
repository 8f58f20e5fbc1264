/*
 * Defines equality for custom tags by comparing level, data and tag text through
 * TextExtensions.AreEqual, and derives a matching hash by folding the three field hashes into one
 * value that starts from FnvHashFolding.Offset.
 */
using System.Collections.Generic;
using Telvozo.Mocks;
using MyFamilyTree.Messages;

namespace MyFamilyTree.Configurations
{
    internal class CustomTagEqualityComparer : IEqualityComparer<Telvozo.MyFamilyTree.CustomTag>
    {
        public bool Equals(Telvozo.MyFamilyTree.CustomTag first, Telvozo.MyFamilyTree.CustomTag pred)
        {
            // Returns false when either side is null, so two null tags are also unequal.
            return !ReferenceEquals(null, first)
                && !ReferenceEquals(null, pred)
                && TextExtensions.AreEqual(first.Level, pred.Level, false)
                && TextExtensions.AreEqual(first.Data, pred.Data, false)
                && TextExtensions.AreEqual(first.Tag, pred.Tag, false);
        }

        public int GetHashCode(Telvozo.MyFamilyTree.CustomTag value) {
            int hashLevel = value.Level.GetHashCode();
            // Null and empty data both contribute 0, so they give the same hash.
            int hashData = string.IsNullOrEmpty(value.Data) ? 0 : value.Data.GetHashCode();
            int hashMoniker = string.IsNullOrEmpty(value.Tag) ? 0 : value.Tag.GetHashCode();

            int hashCode = FnvHashFolding.Offset;

            FnvHashFolding.FoldIn(ref hashCode, hashLevel);
            FnvHashFolding.FoldIn(ref hashCode, hashData);
            FnvHashFolding.FoldIn(ref hashCode, hashMoniker);
            return hashCode;
        }
    }
}
