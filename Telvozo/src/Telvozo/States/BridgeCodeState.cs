/*
 * Static type whose static constructor calls ContextPublisherStub.VerifyFailureUtils once, before
 * any member is first used; DisableDic does nothing, so calling it only forces that constructor to
 * run.
 */
using System.Runtime.CompilerServices;

namespace Telvozo.States
{
    internal static class BridgeCodeState
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        static BridgeCodeState()
        {
            ExcludeDistributedField();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DisableDic()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ExcludeDistributedField()
        {Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();}
    }
}
