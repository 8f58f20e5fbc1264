/*
 * Works out a string for the current Windows user's account domain once, when the class is first
 * used, and keeps it in pipeUid. The static constructor calls MoveSupportedPredicate and then
 * ListSupportedPredicate, which runs GetPipeUniqueIdentifier. That method chains the small
 * helpers: current identity, then user SID, then account domain SID, then its string form.
 * Failures are swallowed, so the result can be null or empty instead of an exception.
 */
using System.Security.Principal;
using Telvozo.Stubs;

namespace Telvozo.Listeners
{
    internal static class IPCConstants
    {
        /// <summary>
        /// Typed as object but holds a string, null or string.Empty, depending on where
        /// GetPipeUniqueIdentifier stops. Being readonly, it is fixed once the static constructor
        /// has run.
        /// </summary>
        internal static readonly object pipeUid;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static string GetPipeUniqueIdentifier()
        {
            try
            {
                object obj;
                // Null from either of the first two steps makes the method return null, not the
                // empty string; for example, an identity with no User SID yields null.
                if ((obj = CloneSupportedPredicate()) == null)
                {
                    obj = null;
                }
                else if ((obj = EnableSupportedPredicate(obj)) == null)
                {
                    obj = null;
                }
                else
                {
                    // A user SID with no account domain reaches AwakeSupportedPredicate as null
                    // and throws on .Value there, so that case ends in the catch and returns
                    // string.Empty.
                    obj = AwakeSupportedPredicate(RestartSupportedPredicate(obj));
                }

                return (string) obj;
            }
            catch
            {
            }

            // Reached only when one of the steps throws.
            return string.Empty;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static IPCConstants()
        {
            // Runs before the identifier is computed, so VerifyFailureUtils is called ahead of any
            // other work in this class.
            MoveSupportedPredicate();
            pipeUid = ListSupportedPredicate();
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object CloneSupportedPredicate()
        {
            return WindowsIdentity.GetCurrent();
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object EnableSupportedPredicate(object identity)
        {
            return ((WindowsIdentity) identity).User;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object RestartSupportedPredicate(object sid)
        {
            return ((SecurityIdentifier) sid).AccountDomainSid;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object AwakeSupportedPredicate(object reference)
        {
            return ((IdentityReference) reference).Value;
        }
        
        /// <summary>
        /// Constant true with no inputs or side effects; CancelSupportedPredicate below is the same
        /// with false.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool OrderSupportedPredicate()
        {
            return true;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool CancelSupportedPredicate()
        {
            return false;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void MoveSupportedPredicate()
        {
            ContextPublisherStub.VerifyFailureUtils();
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ListSupportedPredicate()
        {
            return GetPipeUniqueIdentifier();
        }
    }
}
