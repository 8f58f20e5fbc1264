/*
 * Computes the current Windows user's account domain SID as a string, once per process in the
 * static constructor, and keeps it in pipeUid.
 */
namespace Telvozo.MyFamilyTree
{
    using System.Security;
    using System.Security.Principal;

    internal static class IPCConstants
    {
        internal static readonly object pipeUid;

        static IPCConstants()
        {
            pipeUid = GetPipeUniqueIdentifier();
        }

        private static string GetPipeUniqueIdentifier()
        {
            try
            {
                return WindowsIdentity.GetCurrent().User?.AccountDomainSid?.Value;
            }
            catch (SecurityException)
            { }

            // Reached only when a SecurityException was thrown. A missing user or domain SID
            // yields null instead.
            return string.Empty;
        }
    }
}
