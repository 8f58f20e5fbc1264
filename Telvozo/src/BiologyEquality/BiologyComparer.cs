/*
 * Decides whether two Biology records match on sex, the three DNA values and the note list,
 * handing each nested value to a comparer from ComparerRegistry. The hash is built from the same
 * five values, so records that compare equal also hash alike as long as those comparers are
 * consistent themselves.
 */
using System.Collections.Generic;
using App.Comparers;
using App.Hashing;
using Telvozo.MyFamilyTree;

namespace BiologyEquality
{
    internal class BiologyComparer : IEqualityComparer<Biology>
    {
        public bool Equals(Biology x, Biology y)
        {
            // Two nulls are equal; a single null side gives false.
            if (ReferenceEquals(x, y))
                return true;
            if (x == null || y == null)
                return false;

            // The && chain returns false at the first mismatch, so the registry comparers run only
            // when Sex already agrees.
            return x.Sex == y.Sex
                && ComparerRegistry.GetYdnaComparer().Equals(x.YDNA, y.YDNA)
                && ComparerRegistry.GetAtDnaComparer().Equals(x.AtDNA, y.AtDNA)
                && ComparerRegistry.GetMtDnaComparer().Equals(x.MtDNA, y.MtDNA)
                && ComparerRegistry.GetNoteComparer().Equals(x.Notes.Notes, y.Notes.Notes);
        }

        public int GetHashCode(Biology x)
        {
            int hash = Fnv1aHasher.Offset;
            Fnv1aHasher.Combine(ref hash, x.Sex.GetHashCode());
            Fnv1aHasher.Combine(ref hash, ComparerRegistry.GetYdnaComparer().GetHashCode(x.YDNA));
            Fnv1aHasher.Combine(ref hash, ComparerRegistry.GetAtDnaComparer().GetHashCode(x.AtDNA));
            Fnv1aHasher.Combine(ref hash, ComparerRegistry.GetMtDnaComparer().GetHashCode(x.MtDNA));
            Fnv1aHasher.Combine(ref hash, ComparerRegistry.GetNoteComparer().GetHashCode(x.Notes.Notes));
            return hash;
        }
    }
}
