namespace SystemInfo
{
#pragma warning disable S3011

    using System;
    using System.Globalization;
    using System.Text;
    using Localization3;
    using Microsoft.Win32;
    using qc;
    using StringExtensions;

    /// <summary>
    /// A static service class to query system information.
    /// </summary>
    internal static class OsInfo
    {
        /// <summary>
        /// Gets a string with OS version information
        /// </summary>
        /// <returns>The OS family, bitness, service pack and version</returns>
        public static string GetDescription()
        {
            // Windows 10 and later take their details from the registry, and older systems take
            // them from Environment.OSVersion.
            var (family, servicePack, version, bitness) = IsWindows10OrLater()
                ? DesktopOsDetails
                : LegacyOsDetails;
            var description = string.Format(CultureInfo.CurrentCulture, "OSFamily: {0} ({1}), containing ServicePack {2} and Version '{3}'", family, bitness, servicePack, version);
            // The final text swaps one localized string for another using an ordinal,
            // case-sensitive match.
            return StringHelpers.ReplaceWith(description, StringTable.GetString(136058), StringTable.GetString(19724), StringComparison.Ordinal);
        }

        /// <summary>
        /// Gets the system info details from the runtime environment (used before Windows 10)
        /// </summary>
        private static (string Family, string ServicePack, string Version, string Bitness) LegacyOsDetails
        {
            get
            {
                var family = IsWindows81OrLater() ? "Iot" : "Windows";
                var environmentInfo = Environment.OSVersion;
                // Only major.minor.build is kept, for example 6.3.9600. The revision is dropped.
                var version = string.Format(CultureInfo.CurrentCulture, "{0}.{1}.{2}", environmentInfo.Version.Major, environmentInfo.Version.Minor, environmentInfo.Version.Build);

                return (family, environmentInfo.ServicePack, version, Environment.Is64BitOperatingSystem ? "64 Bit" : "32 Bit");
            }
        }

        /// <summary>
        /// Gets the system info details for desktop Windows apps
        /// </summary>
        private static (string Family, string ServicePack, string Version, string Bitness) DesktopOsDetails
        {
            get
            {
                var is64BitOs = Environment.Is64BitOperatingSystem;
                var releaseId = 0;
                var csdVersion = string.Empty;
                var currentVersion = string.Empty;
                var family = string.Empty;
                var buildLabEx = string.Empty;

                // The registry view matches the OS bitness, so a 32-bit process on a 64-bit OS
                // reads the native CurrentVersion key rather than the redirected 32-bit copy.
                var baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, is64BitOs ? RegistryView.Registry64 : RegistryView.Registry32);
                var subKey = baseKey.OpenSubKey("SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion");
                if (subKey is not null)
                {
                    releaseId = Convert.ToInt32(subKey.GetValue("CurrentBuildNumber"), CultureInfo.InvariantCulture);
                    csdVersion = (string)subKey.GetValue("CSDVersion");
                    currentVersion = (string)subKey.GetValue("DisplayVersion");
                    family = (string)subKey.GetValue("ProductName");
                    buildLabEx = (string)subKey.GetValue("BuildLabEx");
                    // The subkey is released here because it is not held past the reads above.
                    subKey.Dispose();
                }

                baseKey.Dispose();

                if (IsWindows11OrLater())
                {
                    // ProductName in the registry can still read "Windows 10" on Windows 11, so
                    // the name is corrected from the version check.
                    family = family.Replace("Windows 10", "Windows 11");
                }

                // A missing DisplayVersion reads as null and falls back to CSDVersion. The version
                // shows as "BuildLabEx (build number)", and an unreadable subkey leaves both parts
                // empty with a build number of 0.
                return (family, $"Build {currentVersion ?? csdVersion}", string.Format(CultureInfo.CurrentCulture, "{0} ({1})", buildLabEx, releaseId), is64BitOs ? "64 Bit" : "32 Bit");
            }
        }

        /// <summary>
        /// Queries the OS using IsOsVersionOrGreater(6,3,0,0) call
        /// </summary>
        /// <returns>Indicator that <i>CURRENT OS VERSION</i> is 8.1 or greater</returns>
        internal static bool IsWindows81OrLater()
        {
            return IsOSVersion(6, 3);
        }

        /// <summary>
        /// Queries the OS using IsOsVersionOrGreater(10,0,0,0) call
        /// </summary>
        /// <returns>Indicator that <i>CURRENT OS VERSION</i> is 10 or greater</returns>
        public static bool RunningOnWin10 => IsOSVersion(10);

        /// <summary>
        /// Queries the OS using IsOsVersionOrGreater(11,0,0,0) and IsOsVersionOrGreater(10,0,22000,0) calls
        /// </summary>
        /// <returns>Indicator that <i>CURRENT OS VERSION</i> is 11</returns>
        public static bool IsWindows11OrLater()
        {
            return
                IsOSVersion(11) ||
                IsOSVersion(10, 0, 22000);
        }

        /// <summary>
        /// Queries the OS using IsOsVersionOrGreater(10,0,16299,0) call
        /// </summary>
        /// <returns>Indicator that <i>CURRENT OS VERSION</i> is 10.0.16299 or greater</returns>
        public static bool IsWindows10Version1709OrLater()
        {
            // This is true on an exact 6.3 match or on build 16299 and later of 10.0.
            return
                IsWindowsVersion(6, 3) ||
                IsOSVersion(10, 0, 16299);
        }

        /// <summary>
        /// Queries the OS using IsOsVersionOrGreater(10,0,0,0) call
        /// </summary>
        /// <returns>Indicator that <i>CURRENT OS VERSION</i> is 10 or greater</returns>
        internal static bool IsWindows10OrLater()
        {
            return RunningOnWin10;
        }

        /// <summary>
        /// Gets a value indicating whether the running application is a Universal Windows app or launched from an appx'ed package
        /// (e.g. as part of a Desktop Extension or Desktop Bridge package)
        /// </summary>
        public static bool IsRunningAsUwp
        {
            get
            {
                // The package family name API is used only from Windows 10 on, so older systems
                // return false before the native call.
                if (!IsWindows10OrLater())
                {
                    return false;
                }

                var sb = new StringBuilder(1024);
                var length = 0;

                // The length of 0 asks only for the needed size. A process with no package
                // identity gets 15700, and any other result, including a buffer-too-small error,
                // counts as packaged.
                return
                    NativeMethods.GetCurrentPackageFamilyName(
                        ref length, ref sb) !=
                    15700;
            }
        }

        /// <summary>
        /// Queries whether the OS version equals the given major and minor version
        /// </summary>
        /// <param name="major">The major version</param>
        /// <param name="minor">The minor version</param>
        /// <returns>Indicator that <i>CURRENT OS VERSION</i> equals the given version</returns>
        internal static bool IsWindowsVersion(int major, int minor)
        {
            // The OS version must match the given major and minor parts; build and revision
            // are ignored.
            return Environment.OSVersion.Platform == PlatformID.Win32NT &&
                   Environment.OSVersion.Version.Major == major && Environment.OSVersion.Version.Minor == minor;
        }

        private static bool IsOSVersion(int major, int minor = 0, int build = 0, int rev = 0)
        {
            // Missing parts default to 0, so IsOSVersion(10) matches any 10.x.y.z, and the check
            // is false on non-NT platforms.
            return Environment.OSVersion.Platform == PlatformID.Win32NT &&
                   Environment.OSVersion.Version.CompareTo(new Version(major, minor, build, rev)) >= 0;
        }
    }
}
