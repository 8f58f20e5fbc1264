/*
 * Opens and downloads web links. NavigateToWebsite ignores a blank link, hands one that IsUri
 * accepts to ParserInvocationClass.FlushDic, and otherwise shows a localized invalid-URL error
 * box. DownloadText first asks the WinINet connection check, then fetches the text as UTF-8
 * through a ParamsCodeWatcher. It returns the text trimmed, or null when offline or on any
 * failure. IsUri compares the start of the link, ignoring case, with prefixes read from a text
 * table.
 */
using System;

using Telvozo.Watchers;

namespace MyFamilyTree.Licensing
{
    internal static class WebLinkHelper
    {
        /// <summary>
        /// Its result gates DownloadText: when false, no web request is made.
        /// </summary>
        internal static bool IsInternetConnected()
        {
            // InternetGetConnectedState fills these flags by ref, but only its bool result is
            // used. Its second argument must be 0.
            var action = default(qc.NativeMethods.ConnectionState);
            return qc.NativeMethods.InternetGetConnectedState(ref action, 0);
        }
        internal static void NavigateToWebsite(System.Object url)
        {
            // The blank check also keeps a null url out of IsUri, whose StartsWith call needs a
            // string.
            if (ResetDistributedField(url))
            {
                return;
            }

            if (IncludeDistributedField(url))
            {
                QueryDistributedField(url);
            }
            else
            {
                // Shows the localized invalid-URL text under the error caption, with one OK button
                // and the stop icon.
                DisableDistributedField(ConnectDistributedField(), TestDistributedField(), System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
            }
        }
        internal static string DownloadText(System.Object spec)
        {
            if (CollectDistributedField() == false)
            {
                return null;
            }

            try {
                var uri = new System.Uri((string)spec);
                // The helpers cast wc to System.Net.WebClient, so ParamsCodeWatcher must be one.
                // Disposal is left to the using block.
                using (var wc = new ParamsCodeWatcher())
                {
                    // Encoding must be set before DownloadString so the response bytes are decoded
                    // as UTF-8.
                    SortDistributedField(wc, FlushDistributedField());
                    return (string) GetDistributedField(VisitDistributedField(wc, uri));
                }
            } catch {
                // Covers a malformed spec as well as network errors, so callers get the same null
                // as when offline.
                return null;
            }
        }
        internal static bool IsUri(System.Object url)
        {
            // ReflectDistributedField always returns false, so this branch reduces to a plain
            // prefix test. In all, the method returns true when the link starts with any one of
            // four table prefixes.
            if (ReflectDistributedField() == false && ComputeDistributedField(url, SetupDistributedField(149262), System.StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            if (ComputeDistributedField(url, SetupDistributedField(149274), System.StringComparison.OrdinalIgnoreCase) == false && ComputeDistributedField(url, SetupDistributedField(149316), System.StringComparison.OrdinalIgnoreCase) == false)
            {
                return ComputeDistributedField(url, SetupDistributedField(149334), System.StringComparison.OrdinalIgnoreCase);
            }

            return true;
        }
        internal static bool ValidateDistributedField() {return true;}
        internal static bool ReflectDistributedField() {return false;}
        internal static bool ResetDistributedField(System.Object text) {return string.IsNullOrEmpty ((string) text);}
        internal static bool IncludeDistributedField(System.Object url) {return IsUri (url);}
        internal static void QueryDistributedField(System.Object url) {MyFamilyTree.Classes.ParserInvocationClass.FlushDic(url);}
        internal static System.Object ConnectDistributedField() {return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Dialogs_InvalidURL;}
        internal static System.Object TestDistributedField() {return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Dialogs_Error;}
        internal static System.Windows.MessageBoxResult DisableDistributedField(System.Object message, System.Object caption, System.Windows.MessageBoxButton button, System.Windows.MessageBoxImage icon) {return MessageBox.WPFMessageBox.Show ((string) message, (string) caption, button, icon);}
        internal static bool CollectDistributedField() {return IsInternetConnected();}
        internal static System.Object FlushDistributedField() {return System.Text.Encoding.UTF8;}
        internal static void SortDistributedField(System.Object client, System.Object encoding) {((System.Net.WebClient) client).Encoding = (System.Text.Encoding) encoding;}
        internal static System.Object VisitDistributedField(System.Object client, System.Object uri) {return ((System.Net.WebClient) client).DownloadString ((System.Uri) uri);}
        internal static System.Object GetDistributedField(System.Object text) {return ((string) text).Trim ();}
        internal static void SearchDistributedField(System.Object disposable) {((System.IDisposable) disposable).Dispose();}
        internal static System.Object SetupDistributedField(System.Int32 id) {return MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer (id);}
        internal static bool ComputeDistributedField(System.Object text, System.Object prefix, System.StringComparison comparison) {return ((string) text).StartsWith ((string) prefix, comparison);}
    }
}
