/*
 * Decides equality and hash codes for AtDNASNP entries by id, RSID, chromosome, genotype and
 * position. Equals stops at the first field that differs. GetHashCode starts from
 * FnvHashFolding.Offset and folds in the id and then each field's string hash in the same order.
 * Every field is read through a getter that returns object, and IsEmpty treats it as text.
 */
using Telvozo.MyFamilyTree;
using Telvozo.Stubs;
using Telvozo.Mocks;
using MyFamilyTree.Messages;
using System.Runtime.CompilerServices;

namespace Telvozo.Maps
{
    partial class AtDNASNPEqualityComparer : ObjectBaseComparer<AtDNASNP>
    {
        [MethodImpl(MethodImplOptions.NoInlining)]

        public override bool Equals(AtDNASNP item, AtDNASNP ord)
        {
            // A null on either side gives false, so no property is read from a null entry.
            if (item == null)
            {
                return false;
            }
            if (ord == null)
            {
                return false;
            }
            if (!IsIdEqual(item, ord))
            {
                return false;
            }
            if (!TextExtensions.AreEqual(GetRsid(item), GetRsid(ord), false))
            {
                return false;
            }
            if (!TextExtensions.AreEqual(GetChromosome(item), GetChromosome(ord), false))
            {
                return false;
            }
            if (!TextExtensions.AreEqual(GetGenotype(item), GetGenotype(ord), false))
            {
                return false;
            }
            // Position is compared as text like the other fields, even though GetPosition hands it
            // back as object.
            if (!TextExtensions.AreEqual(GetPosition(item), GetPosition(ord), false))
            {
                return false;
            }
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]

        public override int GetHashCode(AtDNASNP def)
        {
            // Each field hash starts at 0 and stays 0 when the text is null or empty, so an entry
            // with Genotype "" and one with Genotype null fold the same value into that slot.
            int rsidHash = 0;
            if (!IsEmpty(GetRsid(def)))
            {
                rsidHash = GetRsid(def).GetHashCode();
            }
            int chromosomeHash = 0;
            if (!IsEmpty(GetChromosome(def)))
            {
                chromosomeHash = GetChromosome(def).GetHashCode();
            }
            int genotypeHash = 0;
            if (!IsEmpty(GetGenotype(def)))
            {
                genotypeHash = GetGenotype(def).GetHashCode();
            }
            int positionHash = 0;
            // Position must be a string or null for the cast inside IsEmpty to succeed.
            if (!IsEmpty(GetPosition(def)))
            {
                positionHash = GetPosition(def).GetHashCode();
            }

            // Folds the seed, then the id, then the four field hashes in the order Equals compares
            // them.
            int hashCode = GetHashSeed();
            GetIdHashCode(def, ref hashCode);
            FnvHashFolding.FoldIn(ref hashCode, rsidHash);
            FnvHashFolding.FoldIn(ref hashCode, chromosomeHash);
            FnvHashFolding.FoldIn(ref hashCode, genotypeHash);
            FnvHashFolding.FoldIn(ref hashCode, positionHash);
            return hashCode;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]

        public AtDNASNPEqualityComparer()
        {
            // Calls ContextPublisherStub.VerifyFailureUtils before anything else in construction.
            VerifyEnvironment();
            GetSupportedRole(this);
        }

        internal static void GetSupportedRole(object instance)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetPosition(object a)
        {
            return ((AtDNASNP)a).Position;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetRsid(object a)
        {
            return ((AtDNASNP)a).RSID;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetChromosome(object a)
        {
            return ((AtDNASNP)a).Chromosome;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetGenotype(object a)
        {
            return ((AtDNASNP)a).Genotype;
        }
        /// <summary>
        /// Null and "" both count as empty; any value that is not a string makes the cast throw.
        /// </summary>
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
