/*
 * Exposes a SecureString's contents as an ordinary managed string only for the length of a
 * caller's callback. The contents are copied into an unmanaged Unicode buffer and read into a
 * string. That string is passed to the callback. The buffer is then zeroed and freed in a finally
 * block, whether the callback returns or throws.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Telvozo.MyFamilyTree
{
    class SecureStringHelper
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static T ExecuteWithInsecureString<T>(SecureString secureString, Func<string, T> doAction)
        {
            IntPtr ptrUnmanagedString = IntPtr.Zero;
            string insecureString = String.Empty;
            GCHandle handle = GCHandle.Alloc(insecureString, GCHandleType.Pinned); 
            try
            {
                ptrUnmanagedString = Marshal.SecureStringToGlobalAllocUnicode(secureString);
                insecureString = Marshal.PtrToStringUni(ptrUnmanagedString);
                return doAction(insecureString);
            }
            finally
            {
                insecureString = null;
                handle.Free();
                // This runs after the callback, so the callback must not keep the string for later
                // use.
                Marshal.ZeroFreeGlobalAllocUnicode(ptrUnmanagedString);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void UseInsecureString(SecureString secureString, Action<string> action)
        {
            // Returning a dummy 0 lets a void action reuse the generic path, so the cleanup stays
            // in one place.
            ExecuteWithInsecureString(secureString, (s) => { action(s); return 0; });
        }
    }
}
