/*
 * Decides whether two AtDNA records hold the same content and computes a hash that agrees with
 * that test. The id, name and description are compared directly. The STR, SNP and note lists go to
 * three collection comparers built in the constructor. GetHashCode folds the same six parts so
 * that equal records hash alike.
 */
namespace Telvozo.Maps
{
    using Telvozo.Listeners;
    using Telvozo.Mocks;
    using Telvozo.MyFamilyTree;
    using Telvozo.Stubs;
    using global::MyFamilyTree.Messages;
    using global::MyFamilyTree.Serialization;
    
    partial class AtDNAEqualityComparer : ObjectBaseComparer<AtDNA>
    {
        /// <summary>
        /// Each collection comparer passes per-element checks to the element comparer assigned in
        /// the constructor.
        /// </summary>
        ObjectCollectionComparer<AtDNASNP> snpComparer;
        ObjectCollectionComparer<AtDNASTR> strComparer;
        ObjectCollectionComparer<Note> noteComparer;

        public AtDNAEqualityComparer()
        {
            ContextPublisherStub.VerifyFailureUtils();
            snpComparer = new ObjectCollectionComparer<AtDNASNP>() { Comparer = new AtDNASNPEqualityComparer() };
            strComparer = new ObjectCollectionComparer<AtDNASTR>() { Comparer = new AtDNASTREqualityComparer() };
            noteComparer = new ObjectCollectionComparer<Note>() { Comparer = new ServicePrototype() };
            ResetSupportedRole(this);
        }

        internal static void ResetSupportedRole(object instance)
        {
        }
        
        /// <summary>
        /// Returns false when either argument is null, including when both are. The &amp;&amp;
        /// chain stops at the first mismatch, so the id and string checks run before the collection
        /// comparisons.
        /// </summary>
        public override bool Equals(AtDNA first, AtDNA second)
        {
            if (first == null || second == null)
            {
                return false;
            }

            return IsIdEqual(first, second)
                && TextExtensions.AreEqual(first.Name, second.Name, false)
                && TextExtensions.AreEqual(first.Description, second.Description, false)
                && strComparer.Equals(first.STRs, second.STRs)
                && snpComparer.Equals(first.SNPs, second.SNPs)
                && noteComparer.Equals(first.Notes.Notes, second.Notes.Notes);
        }

        public override int GetHashCode(AtDNA obj)
        {
            // A null name and an empty name both contribute 0, so they hash alike; the description
            // is handled the same way.
            int nameHash = string.IsNullOrEmpty(obj.Name) ? 0 : obj.Name.GetHashCode();
            int descriptionHash = string.IsNullOrEmpty(obj.Description) ? 0 : obj.Description.GetHashCode();

            // Hashing starts from a fixed seed and folds in each part in turn, so reordering these
            // calls changes the resulting hash values.
            int hash = FnvHashFolding.Offset;

            GetIdHashCode(obj, ref hash);
            FnvHashFolding.FoldIn(ref hash, nameHash);
            FnvHashFolding.FoldIn(ref hash, descriptionHash);
            FnvHashFolding.FoldIn(ref hash, strComparer.GetHashCode(obj.STRs));
            FnvHashFolding.FoldIn(ref hash, snpComparer.GetHashCode(obj.SNPs));
            FnvHashFolding.FoldIn(ref hash, noteComparer.GetHashCode(obj.Notes.Notes));

            return hash;
        }
    }
}
