/*
 * Compares Privacy objects by value. Equals matches the IsReadOnly and IsPrivate flags, and
 * GetHashCode folds those same two flags into a seed, so objects that compare equal also hash
 * alike. Static accessors read each flag from an object argument, and the constructor runs a stub
 * check before returning.
 */
using Telvozo.MyFamilyTree;
using Telvozo.Mocks;
using Telvozo.Stubs;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace MyFamilyTree.Factories
{
    internal partial class PrivacyEqualityComparer : IEqualityComparer<Privacy>
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Equals(Privacy setup, Privacy cust)
        {
            // Either argument being null returns false, so even two null references count as
            // unequal; otherwise only the two flags decide.
            if (setup == null || cust == null)
            {
                return false;
            }
            // IsReadOnly is checked first, and a mismatch returns before IsPrivate is read.
            if (SelectSupportedStatus(setup) != SelectSupportedStatus(cust))
            {
                return false;
            }
            return LogoutSupportedStatus(setup) == LogoutSupportedStatus(cust);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetHashCode(Privacy res)
        {
            // The seed comes from FnvHashFolding.Offset. IsReadOnly and then IsPrivate are folded
            // in, which are the same fields Equals compares, so equal objects produce the same
            // hash.
            int hashCode = SetSupportedStatus();
            FnvHashFolding.FoldIn(ref hashCode, SelectSupportedStatus(res).GetHashCode());
            FnvHashFolding.FoldIn(ref hashCode, LogoutSupportedStatus(res).GetHashCode());
            return hashCode;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PrivacyEqualityComparer()
        {
            // The stub check runs before the instance hook, and the hook has an empty body.
            StartSupportedStatus();
            ResolveSupportedStatus(this);
        }

        internal static void ResolveSupportedStatus(object instance)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool SelectSupportedStatus(object a)
        {
            // The cast assumes a Privacy argument; any other type throws InvalidCastException.
            return ((Privacy)a).IsReadOnly;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool LogoutSupportedStatus(object a)
        {
            return ((Privacy)a).IsPrivate;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool FillSupportedStatus()
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool PrintSupportedStatus()
        {
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int SetSupportedStatus()
        {
            return FnvHashFolding.Offset;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void StartSupportedStatus()
        {
            ContextPublisherStub.VerifyFailureUtils();
        }
    }
}
