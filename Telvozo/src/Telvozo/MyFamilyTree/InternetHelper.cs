using Telvozo.MyFamilyTreeLocalization.Properties;
using System;
using System.Net;
using System.Text;
using System.Windows;
using qc;
using static qc.NativeMethods;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// Provides members to get an internet connecting state.
    /// </summary>
    static class InternetHelper
    {
        /// <summary>
        /// The program's own website, under which the help pages lie.
        /// </summary>
        internal static string DedicatedWebsiteUrl => Resources.Website_MyFamilyTree;

        /// <summary>
        /// Visits a website with the default browser.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void NavigateToWebsite(object address)
        {
            // Null or empty addresses are ignored without any message. A non-string argument
            // throws InvalidCastException.
            if (String.IsNullOrEmpty((string)address))
                return;

            // Only addresses that start with one of the known website prefixes are opened.
            // Anything else shows an error dialog instead of starting a process.
            if (IsUri(address))
            {
                ProcessHelper.StartProcess((string)address, string.Empty);
            }
            else
            {
                MessageBox.WPFMessageBox.Show(MyFamilyTreeLocalization.Properties.Resources.Dialogs_InvalidURL, MyFamilyTreeLocalization.Properties.Resources.Dialogs_Error, MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// Downloads a text in a website.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static string DownloadText(object address)
        {
            // Returns null without attempting the request when the system reports no connection.
            if (!IsInternetConnected())
                return null;

            // Any failure, such as a malformed address, a timeout or a network error, also yields
            // null. Callers therefore cannot tell a failure apart from being offline.
            try
            {
                Uri uri = new Uri((string)address);
                using (WebClient client = new TimeoutWebClient())
                {
                    // The downloaded bytes are decoded as UTF-8.
                    client.Encoding = Encoding.UTF8;
                    // Leading and trailing whitespace is removed, so a body of "  1.2\n" becomes
                    // "1.2".
                    return client.DownloadString(uri).Trim();
                }
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// Returns whether the address is the URL of a website.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool IsUri(object address)
        {
            // The prefix checks ignore case, so an address with an uppercase scheme still matches.
            // A null address throws here.
            string text = (string)address;

            if (text.StartsWith(Resources.Website_MyFamilyTree, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            if (text.StartsWith(Resources.Website_MyFamilyTreeBackupCloudStorage, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            if (text.StartsWith(Resources.Website_Generic, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            return text.StartsWith(Resources.Website_Other, StringComparison.OrdinalIgnoreCase);
        }
        /// <summary>
        /// Gets whether the system is connected to the Internet.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool IsInternetConnected()
        {
            // Only the boolean result is used, and the returned flags are discarded.
            ConnectionState flags = default(ConnectionState);
            return NativeMethods.InternetGetConnectedState(ref flags, 0);
        }
    }
}
