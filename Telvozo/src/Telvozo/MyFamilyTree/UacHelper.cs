/*
 * Reports whether the current process runs with a fully elevated UAC token, and separately whether
 * its user is in the Administrators role; these can differ, since an administrator's process may
 * run unelevated.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security.Principal;

namespace Telvozo.MyFamilyTree
{
    internal static class UacHelper
    {
        private const uint TOKEN_READ = 0x00020008;

        #region Methods

        internal static bool IsProcessElevated()
        {
            uint returnLength = 0;
            IntPtr pTokenInfo = IntPtr.Zero;

            if (qc.NativeMethods.OpenProcessToken(Process.GetCurrentProcess().Handle, TOKEN_READ, out IntPtr hTokenValue))
            {
                // The elevation type is read back as one 32-bit integer, so the buffer holds
                // exactly one int.
                int iMemSize = Marshal.SizeOf(typeof(int));
                pTokenInfo = Marshal.AllocHGlobal(iMemSize);

                if (qc.NativeMethods.GetTokenInformation(hTokenValue, TokenInformationClass.TokenElevationType, pTokenInfo, (uint)iMemSize, out returnLength))
                {
                    // Only the full elevation type counts; default and limited tokens give false.
                    return Marshal.ReadInt32(pTokenInfo) == (int)TokenElevationType.TokenElevationTypeFull;
                }
                else
                    return false;
            }
            return false;
        }

        internal static bool IsProcessAdmin()
        {
            return new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator);
        }
        #endregion Methods
    }
}
