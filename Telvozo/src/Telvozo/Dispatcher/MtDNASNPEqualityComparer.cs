/*
 * Decides equality and hash codes for single MtDNASNP entries, and MtDNAEqualityComparer uses it
 * for the elements of its SNP lists. Equals needs a matching id and matching Difference text.
 * GetHashCode starts from FnvHashFolding.Offset and folds in the id and then the Difference hash.
 */
using Telvozo.MyFamilyTree;
using Telvozo.Stubs;
using Telvozo.Mocks;
using MyFamilyTree.Messages;
using System.Runtime.CompilerServices;

namespace Telvozo.Dispatcher
{
    partial class MtDNASNPEqualityComparer : ObjectBaseComparer<MtDNASNP>
    {
        [MethodImpl(MethodImplOptions.NoInlining)]

        public override bool Equals(MtDNASNP key, MtDNASNP cont)
        {
            // A null on either side gives false before Difference is read.
            if (key == null)
            {
                return false;
            }
            if (cont == null)
            {
                return false;
            }
            if (!IsIdEqual(key, cont))
            {
                return false;
            }
            if (!TextExtensions.AreEqual(GetDifference(key), GetDifference(cont), false))
            {
                return false;
            }
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]

        public override int GetHashCode(MtDNASNP reference)
        {
            // A null or empty Difference adds 0, so those two cases hash alike.
            int differenceHash = 0;
            if (!IsEmpty(GetDifference(reference)))
            {
                differenceHash = GetDifference(reference).GetHashCode();
            }

            // The id is folded before Difference, the same order Equals checks them in.
            int hashCode = GetHashSeed();
            GetIdHashCode(reference, ref hashCode);
            FnvHashFolding.FoldIn(ref hashCode, differenceHash);
            return hashCode;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]

        public MtDNASNPEqualityComparer()
        {
            // Calls ContextPublisherStub.VerifyFailureUtils before the instance is returned; this
            // comparer has no fields to set up.
            VerifyEnvironment();
            PrintSupportedRole(this);
        }

        internal static void PrintSupportedRole(object instance)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDifference(object a)
        {
            return ((MtDNASNP)a).Difference;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsEmpty(object a)
        {
            return string.IsNullOrEmpty((string)a);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetHashSeed()
        {
            return FnvHashFolding.Offset;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void VerifyEnvironment()
        {
            ContextPublisherStub.VerifyFailureUtils();
        }
    }
}
