/*
 * Tracks whether newer application and language pack builds exist, keeps the answer in application
 * settings, and turns it into localized status text and a download page address. The static
 * constructor runs CheckForUpdates on first use of the class. A check may stop early (UWP, checks
 * turned off, a recent check, no connection); otherwise it starts an asynchronous download.
 * OnUpdateInfoDownloaded then verifies a signature, compares versions for the current process
 * bitness, stores both flags and the check time, and raises UpdateStatusChanged, which the early
 * stops and failures also raise after clearing the flags.
 */
using Localization3;
using System;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using Telvozo.MyFamilyTreeLocalization;
using LocalizedResources = Telvozo.MyFamilyTreeLocalization.Properties.Resources;

namespace Telvozo.MyFamilyTree
{
    internal static class UpdateManager
    {
        /// <summary>
        /// Built to throw on text it cannot encode instead of putting in replacement characters, so
        /// the signed bytes are exactly what the text holds.
        /// </summary>
        private static readonly Encoding StrictUtf8;

        static UpdateManager()
        {
            // Assigned before CheckForUpdates starts, so the completion handler always finds the
            // encoder set.
            StrictUtf8 = new UTF8Encoding(false, true);
            CheckForUpdates();
        }

        internal static event EventHandler UpdateStatusChanged;

        public static string ApplicationUpdateStatusAsText
        {
            get
            {
                // UWP builds never report updates, so only the version text is shown.
                if (OSInfo.IsRunningAsUwp)
                {
                    return CurrentApplicationVersionAsText;
                }
                // Trim drops the spacing the format leaves when the update suffix is empty.
                return string.Format(StringTable.Get(22946), CurrentApplicationVersionAsText,
                    Properties.Settings.Default.ApplicationUpdateAvailable ? LocalizedResources.About_UpdateAvailable : string.Empty).Trim();
            }
        }

        public static string LanguagePackUpdateStatusAsText
        {
            get
            {
                if (OSInfo.IsRunningAsUwp)
                {
                    return CurrentLanguagePackVersionAsText;
                }
                return string.Format(StringTable.Get(22946), CurrentLanguagePackVersionAsText,
                    Properties.Settings.Default.LanguagePackUpdateAvailable ? LocalizedResources.About_UpdateAvailable : string.Empty).Trim();
            }
        }

        public static string CurrentApplicationVersionAsText
        {
            get
            {
                Version version = Assembly.GetExecutingAssembly().GetName().Version;
                return string.Format(LocalizationManager.CurrentUICulture, StringTable.Get(22964),
                    LocalizedResources.About_Version, version, ProcessArchitectureAsText);
            }
        }

        public static string CurrentLanguagePackVersionAsText
        {
            get
            {
                return string.Format(LocalizationManager.CurrentUICulture, StringTable.Get(22946),
                    LocalizedResources.LanguagePackIdentifier, ProcessArchitectureAsText);
            }
        }

        public static string ProcessArchitectureAsText
        {
            get
            {
                return string.Format(LocalizationManager.CurrentUICulture, StringTable.Get(178514),
                    Environment.Is64BitProcess ? StringTable.Get(35548) : StringTable.Get(35540));
            }
        }

        public static bool LanguagePackInstalled
        {
            get
            {
                // The pack counts as installed whenever the UI culture matches neither of these
                // two names.
                return LocalizationManager.CurrentUICulture.Name != StringTable.Get(141572)
                    && LocalizationManager.CurrentUICulture.Name != StringTable.Get(141558);
            }
        }

        public static void OpenDownloadPage()
        {
            string applicationVersion = string.Format(CultureInfo.InvariantCulture, StringTable.Get(178526),
                Assembly.GetExecutingAssembly().GetName().Version);
            string languagePackVersion = string.Empty;
            if (LanguagePackInstalled)
            {
                // Only the first space-separated token of the identifier is used, the same token
                // OnUpdateInfoDownloaded parses as the installed pack version.
                languagePackVersion = string.Format(CultureInfo.InvariantCulture, StringTable.Get(178540),
                    LocalizedResources.LanguagePackIdentifier.Split(new char[] { ' ' }).First());
            }
            // The bitness argument is empty for a 32-bit process, and the language pack part is
            // empty when no pack is installed.
            InternetHelper.NavigateToWebsite(string.Format(CultureInfo.InvariantCulture, StringTable.Get(178556),
                Environment.Is64BitProcess ? StringTable.Get(35548) : string.Empty, applicationVersion, languagePackVersion));
        }

        internal static void CheckForUpdates()
        {
            if (OSInfo.IsRunningAsUwp)
            {
                Properties.Settings.Default.ApplicationUpdateAvailable = false;
                Properties.Settings.Default.LanguagePackUpdateAvailable = false;
                OnUpdateStatusChanged();
                return;
            }

            if (!Properties.Settings.Default.Permissions_EnableAutoUpdateCheck)
            {
                Properties.Settings.Default.ApplicationUpdateAvailable = false;
                Properties.Settings.Default.LanguagePackUpdateAvailable = false;
                OnUpdateStatusChanged();
                return;
            }

            // The two-day wait applies only while no update is flagged; once one is, every call
            // checks again.
            if (!Properties.Settings.Default.ApplicationUpdateAvailable
                && !Properties.Settings.Default.LanguagePackUpdateAvailable)
            {
                DateTime now = DateTime.Now;
                DateTime lastChecked = Properties.Settings.Default.LastCheckedForUpdate;
                // Integer division counts whole days, so 2 days 23 hours gives 2 and skips, while
                // 3 days gives 3 and checks.
                if ((now.Ticks - lastChecked.Ticks) / TimeSpan.TicksPerDay <= 2L)
                {
                    return;
                }
            }

            if (!InternetHelper.IsInternetConnected())
            {
                return;
            }

            // An address that cannot be made into a Uri runs no check, as a failed check does.
            if (!Uri.TryCreate(StringTable.Get(178692), UriKind.Absolute, out Uri address))
            {
                return;
            }
            TimeoutWebClient client = new TimeoutWebClient();
            client.Encoding = Encoding.UTF8;
            // The result arrives on OnUpdateInfoDownloaded, which also disposes the client.
            client.DownloadStringCompleted += OnUpdateInfoDownloaded;
            try
            {
                client.DownloadStringAsync(address);
            }
            catch
            {
                // Only a synchronous failure to start the download ends up here, so the client is
                // released at once.
                if (client != null)
                {
                    client.Dispose();
                }
            }
        }

        internal static void OnUpdateStatusChanged()
        {
            // Copying the delegate first means a handler removed after the null test cannot cause
            // a null call. Sender is null because the class is static.
            EventHandler handler = UpdateStatusChanged;
            if (handler == null)
            {
                return;
            }
            handler(null, EventArgs.Empty);
        }

        private static void OnUpdateInfoDownloaded(object sender, DownloadStringCompletedEventArgs eventArgs)
        {
            if (eventArgs.Cancelled)
            {
                return;
            }
            if (eventArgs.Error != null)
            {
                return;
            }

            string result = eventArgs.Result;
            TimeoutWebClient client = sender as TimeoutWebClient;
            if (client != null)
            {
                client.Dispose();
            }

            // Exactly five pieces are needed: a signature line and four version lines. Text ending
            // in a newline splits into six and is rejected.
            string[] lines = result != null ? result.Split(new char[] { '\n' }) : null;
            if (lines != null && lines.Length == 5)
            {
                string signature = lines[0];
                // The signed part begins right after the signature, so it keeps the leading
                // newline. For "SIG\n1.0\n…" it starts at "\n1.0".
                string signedContent = result.Substring(signature.Length);
                if (Crypto.RSAEncryption.VerifyData(StrictUtf8.GetBytes(signedContent), signature,
                    StringTable.Get(210424), StringTable.Get(158796)))
                {
                    Version application64Version = new Version(lines[1]);
                    Version application32Version = new Version(lines[2]);
                    Version languagePack64Version = new Version(lines[3]);
                    Version languagePack32Version = new Version(lines[4]);
                    Version installedLanguagePackVersion = new Version(LocalizedResources.LanguagePackIdentifier.Split(new char[] { ' ' }).First());
                    Version installedApplicationVersion = Assembly.GetExecutingAssembly().GetName().Version;

                    // Only the versions for this process bitness are compared. A 32-bit process on
                    // a 64-bit system uses the 32-bit lines.
                    Properties.Settings.Default.ApplicationUpdateAvailable = Environment.Is64BitProcess
                        ? application64Version > installedApplicationVersion
                        : application32Version > installedApplicationVersion;
                    Properties.Settings.Default.LanguagePackUpdateAvailable = Environment.Is64BitProcess
                        ? languagePack64Version > installedLanguagePackVersion
                        : languagePack32Version > installedLanguagePackVersion;
                    // The time is stored only after a verified answer, so a rejected answer leaves
                    // the old time and the next call checks again.
                    Properties.Settings.Default.LastCheckedForUpdate = DateTime.Now;
                    OnUpdateStatusChanged();
                    return;
                }
            }

            // A wrong line count or a failed signature check clears both flags, so no update is
            // ever reported from unverified data.
            Properties.Settings.Default.ApplicationUpdateAvailable = false;
            Properties.Settings.Default.LanguagePackUpdateAvailable = false;
            OnUpdateStatusChanged();
        }
    }
}
