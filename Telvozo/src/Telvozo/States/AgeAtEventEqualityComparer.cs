/*
 * Treats two ages at an event as equal when their ids match and their prefix, years, months, days
 * and type are all equal. The hash is built from the id and those same five values.
 */
using System.Runtime.CompilerServices;
using Telvozo.Mocks;
using Telvozo.Stubs;

namespace Telvozo.States
{
    /// <summary>
    /// Compares two <see cref="MyFamilyTree.AgeAtEvent"/>s.
    /// </summary>
    internal partial class AgeAtEventEqualityComparer : Telvozo.MyFamilyTree.ObjectBaseComparer<Telvozo.MyFamilyTree.AgeAtEvent>
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Equals(Telvozo.MyFamilyTree.AgeAtEvent x, Telvozo.MyFamilyTree.AgeAtEvent y)
        {
            // Null on either side gives false, so a null age never equals anything, not even
            // another null.
            if (x == null || y == null)
            {
                return false;
            }

            if (!IsIdEqual(x, y))
            {
                return false;
            }

            // Each field is compared in turn, and the first difference ends the check.
            if (x.Prefix != y.Prefix)
            {
                return false;
            }

            if (x.Years != y.Years)
            {
                return false;
            }

            if (x.Months != y.Months)
            {
                return false;
            }

            if (x.Days != y.Days)
            {
                return false;
            }

            return x.Type == y.Type;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int GetHashCode(Telvozo.MyFamilyTree.AgeAtEvent age)
        {
            int hash = FnvHashFolding.Offset;
            GetIdHashCode(age, ref hash);
            // Fields are folded in a different order than Equals checks them, which does not
            // affect consistency. What matters is that every value hashed here is also compared in
            // Equals, so ages that Equals accepts get the same hash.
            FnvHashFolding.FoldIn(ref hash, age.Prefix.GetHashCode());
            FnvHashFolding.FoldIn(ref hash, age.Days.GetHashCode());
            FnvHashFolding.FoldIn(ref hash, age.Months.GetHashCode());
            FnvHashFolding.FoldIn(ref hash, age.Years.GetHashCode());
            FnvHashFolding.FoldIn(ref hash, age.Type.GetHashCode());
            return hash;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public AgeAtEventEqualityComparer()
        {
            ContextPublisherStub.VerifyFailureUtils();
            ExcludeSupportedTag(this);
        }

        internal static void ExcludeSupportedTag(object instance)
        {
        }
    }
}
