using System;
namespace App.Security
{
    abstract class IdentityHelper
    {
        internal static readonly Object SyncLock;

        internal static readonly Object PlaceholderValue;

        internal static Object Instance;
        /// <summary>
        /// Returns the current Windows user's account domain SID as a string. It returns null when
        /// there is no identity or user SID, and an empty string when any step throws, so the two
        /// failure results differ.
        /// </summary>
        private static System.String GetAccountDomainSidValue()
        {
            try
            {
                object identity = GetCurrentWindowsIdentity();

                if (identity == null)
                {
                    return null;
                }

                object userSid = GetUserSid(identity);

                if (userSid == null)
                {
                    return null;
                }

                // A user SID with no account domain part makes GetAccountDomainSid yield null.
                // Reading Value on it then throws, which the catch turns into an empty string.
                return (string)(GetSidValue(GetAccountDomainSid(userSid)));
            }
            catch
            {
                return string.Empty;
            }
        }
        internal static object GetCurrentWindowsIdentity()

        {
            return System.Security.Principal.WindowsIdentity.GetCurrent();
        }


        /// <summary>
        /// Each of these helpers takes an object and casts it, so passing the wrong type throws
        /// InvalidCastException.
        /// </summary>
        internal static object GetUserSid(object a)
        {
            return ((System.Security.Principal.WindowsIdentity)a).User;
        }


        internal static object GetAccountDomainSid(object a)
        {
            return ((System.Security.Principal.SecurityIdentifier)a).AccountDomainSid;
        }
        internal static object GetSidValue(object a)
        {
            return ((System.Security.Principal.IdentityReference)a).Value;
        }

        internal static bool IsInstanceEmpty()
        {
            return (Instance == null);
        }


        /// <summary>
        /// A null Instance comes back as null, while an object of another type throws on the cast.
        /// </summary>
        internal static IdentityHelper GetInstance()
        {
            return (IdentityHelper)Instance;
        }


        internal static void RunCleanup()
        {
            Startup.Bootstrapper.cwdq();
        }


        internal static object CreateDefault()
        {
            return AppEnvironment.GuidEncoder.NewGuidString();
        }
    }
}
