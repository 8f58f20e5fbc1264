/*
 * Works out whether newer application or language-pack builds exist, stores the answer in
 * application settings, and builds the version and about strings that read those settings. The
 * static constructor creates one shared HttpClient and starts a check without awaiting it.
 * CheckForUpdatesAsync stops early for UWP or organization licenses, when automatic checking is
 * off, within half a day of a check that found nothing, or when offline. Otherwise it downloads a
 * five-line manifest, verifies its RSA signature, compares versions for the process bitness, and
 * raises Changed so the text properties are read again.
 */
using Telvozo.MyFamilyTree.Properties;
using System;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using App.Security.Rsa;
using Licensing;
using Localization3;
using SystemInfo;
using LocalizationResources = Telvozo.MyFamilyTreeLocalization.Properties.Resources;

namespace Updates {
  internal abstract class UpdateChecker {
    /// <summary>
    /// No byte-order mark, and invalid characters throw, so the bytes handed to signature
    /// verification are exactly the UTF-8 of the received text.
    /// </summary>
    private static readonly UTF8Encoding UTF8NoBOM;
    private static readonly HttpClient HttpClient;

    /// <summary>
    /// Runs once, before the type is first used; the started check is not awaited, so type
    /// initialization finishes while the request is still running.
    /// </summary>
    static UpdateChecker() {
      Startup.Bootstrapper.cwdq();
      UTF8NoBOM = new UTF8Encoding(false, true);
      HttpClient httpClient = new HttpClient();
      // Bounds each request to three seconds; a timeout throws and is absorbed by the catch in
      // CheckForUpdatesAsync.
      httpClient.Timeout = TimeSpan.FromSeconds(3);
      HttpClient = httpClient;

      CheckForUpdatesAsync();
    }

    internal static event EventHandler Changed;

    /// <summary>
    /// Copying the delegate to a local keeps an unsubscribe between the null test and the call from
    /// causing a null invocation; sender is null because the event is static.
    /// </summary>
    internal static void RaiseChanged() {
      EventHandler handler = Changed;
      if (handler != null) {
        handler(null, EventArgs.Empty);
      }
    }

    /// <summary>
    /// Matches the first early return in CheckForUpdatesAsync, which clears both flags under the
    /// same conditions.
    /// </summary>
    public static bool ManualCheckForUpdatesEnabled {
      get {
        if (!OsInfo.IsRunningAsUwp) {
          return !LicenseInfo.IsOrganization;
        }
        else {
          return false;
        }
      }
    }

    /// <summary>
    /// When the flag is false the second argument is empty, and Trim removes any leading or
    /// trailing whitespace the format leaves around it.
    /// </summary>
    public static string AboutText {
      get {
        if (OsInfo.IsRunningAsUwp || LicenseInfo.IsOrganization) {
          return VersionText;
        }

        string updateAvailable = Settings.Default.Updates_ApplicationUpdateAvailable ? LocalizationResources.About_UpdateAvailable : string.Empty;
        return string.Format(CultureInfo.CurrentCulture, StringTable.cwao(13630), VersionText, updateAvailable).Trim();
      }
    }

    public static string UpdateStatusText {
      get {
        if (OsInfo.IsRunningAsUwp || LicenseInfo.IsOrganization) {
          return LanguagePackText;
        }

        string updateAvailable = Settings.Default.Updates_LanguagePackUpdateAvailable ? LocalizationResources.About_UpdateAvailable : string.Empty;
        return string.Format(CultureInfo.CurrentCulture, StringTable.cwao(13630), LanguagePackText, updateAvailable).Trim();
      }
    }

    public static string VersionText {
      get {
        Version version = Assembly.GetExecutingAssembly().GetName().Version;
        return string.Format(CultureInfo.CurrentCulture, StringTable.cwao(51198), LocalizationResources.About_Version, version, ProcessBitness);
      }
    }

    public static string LanguagePackText {
      get {
        return string.Format(CultureInfo.CurrentCulture, StringTable.cwao(51198), LocalizationResources.About_LanguagePack, LocalizationResources.LanguagePackIdentifier, ProcessBitness);
      }
    }

    public static string ProcessBitness {
      get {
        string bitness = Environment.Is64BitProcess ? StringTable.cwao(172834) : StringTable.cwao(172826);
        return string.Format(CultureInfo.CurrentCulture, StringTable.cwao(296966), bitness);
      }
    }

    /// <summary>
    /// True unless the current culture name equals one of the four listed names.
    /// </summary>
    public static bool LanguagePackInstalled {
      get {
        string name = CultureInfo.CurrentCulture.Name;
        return name != StringTable.cwao(55532)
          && name != StringTable.cwao(270930)
          && name != StringTable.cwao(270944)
          && name != StringTable.cwao(88098);
      }
    }

    /// <summary>
    /// The bitness segment is filled only in a 64-bit process and is empty otherwise; the
    /// language-pack segment is filled only when LanguagePackInstalled is true.
    /// </summary>
    public static void ReportAboutInfo() {
      string VersionString = string.Format(CultureInfo.InvariantCulture, StringTable.cwao(296978), Assembly.GetExecutingAssembly().GetName().Version);
      string LanguagePackIdentifierFirstWord = string.Empty;

      if (LanguagePackInstalled) {
        LanguagePackIdentifierFirstWord = string.Format(CultureInfo.InvariantCulture, StringTable.cwao(296992), LocalizationResources.LanguagePackIdentifier.Split(new char[] { ' ' }).First());
      }

      string bitness = Environment.Is64BitProcess ? StringTable.cwao(172834) : string.Empty;
      Telvozo.MyFamilyTree.InternetHelper.NavigateToWebsite(string.Format(CultureInfo.InvariantCulture, StringTable.cwao(297008), bitness, VersionString, LanguagePackIdentifierFirstWord));
    }

    #region Update Check Logic
    internal static async Task CheckForUpdatesAsync() {
      Settings settings = Settings.Default;

      if (OsInfo.IsRunningAsUwp || LicenseInfo.IsOrganization) {
        settings.Updates_ApplicationUpdateAvailable = false;
        settings.Updates_LanguagePackUpdateAvailable = false;
        RaiseChanged();
        return;
      }

      if (!settings.Permissions_EnableAutoUpdateCheck) {
        settings.Updates_ApplicationUpdateAvailable = false;
        settings.Updates_LanguagePackUpdateAvailable = false;
        RaiseChanged();
        return;
      }

      // Skips a fresh request only when neither flag is set and the last check is at most 0.5 days
      // old; for example, 10 hours gives 0.42 and returns, while 13 hours gives 0.54 and checks.
      if (!settings.Updates_ApplicationUpdateAvailable
        && !settings.Updates_LanguagePackUpdateAvailable
        && (DateTime.Now - settings.Updates_LastCheckedForUpdate).TotalDays <= 0.5) {
        return;
      }

      if (!Telvozo.MyFamilyTree.InternetHelper.IsInternetConnected()) {
        return;
      }

      // Non-success status, timeouts and malformed versions end in the empty catch, which leaves
      // the settings unchanged and raises no Changed event.
      try {
        using (HttpResponseMessage HttpResponseMessage = await HttpClient.GetAsync(new Uri(StringTable.cwao(329044))).ConfigureAwait(false)) {
          HttpResponseMessage.EnsureSuccessStatusCode();

          string content = await HttpResponseMessage.Content.ReadAsStringAsync().ConfigureAwait(false);
          string[] splitContent = content?.Split(new char[] { '\n' });

          // Requires exactly five lines: the signature, then four versions; a trailing newline
          // adds a sixth empty element and fails this test.
          if (splitContent != null && splitContent.Length == 5) {
            string Signature = splitContent[0];
            // The signed text keeps the newline after the signature, so for "SIG\n1.0\n…" the
            // verified bytes are "\n1.0\n…".
            string SignedContent = content.Substring(Signature.Length);

            if (RsaCodec.VerifyRsaSignature(UTF8NoBOM.GetBytes(SignedContent), Signature, StringTable.cwao(329170), StringTable.cwao(13314))) {
              // Versions are parsed only after the signature verifies; a line that is not a valid
              // version throws into the catch below.
              Version AppVersion64 = new Version(splitContent[1]);
              Version AppVersion32 = new Version(splitContent[2]);
              Version LpVersion64 = new Version(splitContent[3]);
              Version LpVersion32 = new Version(splitContent[4]);
              Version InstalledLpVersion = new Version(LocalizationResources.LanguagePackIdentifier.Split(new char[] { ' ' }).First());
              Version InstalledAppVersion = Assembly.GetExecutingAssembly().GetName().Version;

              // Picks the manifest line matching the process bitness; strict greater-than means an
              // equal version reports no update.
              settings.Updates_ApplicationUpdateAvailable = Environment.Is64BitProcess ? AppVersion64 > InstalledAppVersion : AppVersion32 > InstalledAppVersion;
              settings.Updates_LanguagePackUpdateAvailable = Environment.Is64BitProcess ? LpVersion64 > InstalledLpVersion : LpVersion32 > InstalledLpVersion;
              // The check time is stored only here, so an unverified manifest or any exception
              // leaves the half-day throttle unchanged.
              settings.Updates_LastCheckedForUpdate = DateTime.Now;
              RaiseChanged();
              return;
            }
          }

          // Reached when the line count is not five or the signature fails; both flags are cleared
          // but the last-check time is not updated.
          settings.Updates_ApplicationUpdateAvailable = false;
          settings.Updates_LanguagePackUpdateAvailable = false;
          RaiseChanged();
        }
      }
      catch {
      }
    }
    #endregion
  }
}
