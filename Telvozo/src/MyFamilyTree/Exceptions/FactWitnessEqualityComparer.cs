using System;
using Telvozo.Mocks;
using Telvozo.MyFamilyTree;

namespace MyFamilyTree.Exceptions
{
    /// <summary>
    /// Compares fact witnesses on top of the base id check.
    /// </summary>
    internal class FactWitnessEqualityComparer : ObjectBaseComparer<FactWitness>
    {
        /// <summary>
        /// If Id is the same, then the record is the same
        /// </summary>
        public override bool Equals(FactWitness item1, FactWitness item2) {
            // Returns false if either witness is null, even when both are null.
            return !ReferenceEquals(null, item1)
                && !ReferenceEquals(null, item2)
                && IsIdEqual(item1, item2)
                && string.Equals(item1.Id, item2.Id)
                && object.Equals(item1.PersonId, item2.PersonId)
                && item1.Type == item2.Type;
        }

        /// <summary>
        /// The id, person and type of a fact witness determine its hash code
        /// </summary>
        public override int GetHashCode(FactWitness item) {
            // The base id hash is folded in first, before the person and type values.
            int hashCode = FnvHashFolding.Offset;
            GetIdHashCode(item, ref hashCode);

            int hashPeopleId = item.PersonId.GetHashCode();
            int hashFactWitnessType = item.Type.GetHashCode();

            // The fold order here fixes the hash value, so keep it stable wherever these hashes
            // are compared.
            FnvHashFolding.FoldIn(ref hashCode, hashPeopleId);
            FnvHashFolding.FoldIn(ref hashCode, hashFactWitnessType);

            return hashCode;
        }
    }
}
