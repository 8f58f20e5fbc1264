/*
 * Treats two child relationships as equal when the base class id comparison passes and their
 * ParentChildModifier values are equal. The hash is built from the id together with that modifier.
 */
using System.Runtime.CompilerServices;
using Telvozo.Mocks;
using Telvozo.Stubs;

namespace Telvozo.Records
{
    /// <summary>
    /// Compare two <see cref="MyFamilyTree.ChildRelationship"/>s
    /// </summary>
    /// <remarks>
    /// This will check if two <see cref="MyFamilyTree.ChildRelationship"/>s are identical.
    /// </remarks>
    internal partial class ChildRelationshipEqualityComparer : Telvozo.MyFamilyTree.ObjectBaseComparer<Telvozo.MyFamilyTree.ChildRelationship>
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ChildRelationshipEqualityComparer(bool checkId = false)
        {
            ContextPublisherStub.VerifyFailureUtils();
            TestSupportedTag(this);
            // Defaults to false; the family comparer sets it again after construction so that it
            // follows the family's own setting.
            CheckId = checkId;
        }

        internal static void TestSupportedTag(object instance)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Equals(Telvozo.MyFamilyTree.ChildRelationship x, Telvozo.MyFamilyTree.ChildRelationship y)
        {
            // Null on either side, including both, gives false rather than equality.
            if (x == null || y == null)
            {
                return false;
            }

            if (!IsIdEqual(x, y))
            {
                return false;
            }

            return x.ParentChildModifier == y.ParentChildModifier;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int GetHashCode(Telvozo.MyFamilyTree.ChildRelationship relationship)
        {
            int hash = FnvHashFolding.Offset;
            GetIdHashCode(relationship, ref hash);
            // Only the id hash and the modifier are folded in, which mirrors the two things Equals
            // compares.
            FnvHashFolding.FoldIn(ref hash, relationship.ParentChildModifier.GetHashCode());
            return hash;
        }
    }
}
