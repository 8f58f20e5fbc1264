using Telvozo.MyFamilyTreeLocalization;
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using Microsoft.Win32;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    ///   Tells which version of Windows NT is running.
    /// </summary>
    internal static class OSInfo
    {
        /// <summary>
        ///   Gets a friendly full name of operating system.
        /// </summary>
        /// <remarks>
        ///   This includes the friendly name, the architecture and the version.
        ///   On Windows 10 version 1511 or higher the release details are read
        ///   from the registry.
        /// </remarks>
        /// <returns>Operating system name.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetFriendlyLongName()
        {
            Int32 lBuild = 0;
            String lName, lRelease = String.Empty;
            RegistryKey lOSNameKey;

            OperatingSystem lSystem = Environment.OSVersion;

            // The architecture text depends on the operating system, not the process, so a 32-bit
            // process on 64-bit Windows still gets the 64-bit text.
            lName = IsOperatingSystemX64() ? (String)GetString(35548) : (String)GetString(35540);

            // Release details are read from the registry only from build 10586 on; older systems,
            // including Windows 10 build 10240, take the service pack and major.minor.build path.
            if (!RunningOnWin10TH2())
            {
                // Arguments are Name, the architecture text, service pack, then major, minor and
                // build, in that order; the format string must use the same positions. The
                // trailing Replace applies the same substitution as the Windows 10 path.
                return String.Format(LocalizationManager.CurrentUICulture,
                    (String)GetString(158970),
                    Name,
                    lName,
                    lSystem.ServicePack,
                    lSystem.Version.Major,
                    lSystem.Version.Minor,
                    lSystem.Version.Build
                    ).Replace((String)GetString(159038), (String)GetString(28424));
            }

            // The view follows the operating system bitness rather than the process bitness, so a
            // 32-bit process on 64-bit Windows still reads the 64-bit hive. The base key returned
            // by OpenBaseKey is never closed here; only the subkey is.
            lOSNameKey = RegistryKey.OpenBaseKey(
                RegistryHive.LocalMachine,
                IsOperatingSystemX64() ? RegistryView.Registry64 : RegistryView.Registry32)
                .OpenSubKey((String)GetString(159046));

            // When the subkey cannot be opened, lBuild stays 0 and lRelease stays empty, and the
            // format below still runs with those values.
            if (lOSNameKey != null)
            {
                // The cast throws if the value is missing (null) or not stored as a 32-bit
                // integer; a missing release value just leaves lRelease null, which String.Format
                // prints as empty.
                lBuild = (Int32)lOSNameKey.GetValue((String)GetString(159138));
                lRelease = (String)lOSNameKey.GetValue((String)GetString(159148));
                lOSNameKey.Close();
            }

            // This format gets Name, architecture, release, the build from Environment.OSVersion,
            // and the registry value as its last argument; their positions must match the format
            // string.
            return String.Format(LocalizationManager.CurrentUICulture,
                (String)GetString(159170),
                Name,
                lName,
                lRelease,
                lSystem.Version.Build,
                lBuild
                ).Replace((String)GetString(159038), (String)GetString(28424));
        }

        /// <summary>
        ///   Gets name.
        /// </summary>
        /// <value>Friendly name.</value>
        internal static String Name
        {
            // Evaluated on every access; nothing is cached, so each read queries
            // Environment.OSVersion and the string table again.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                OperatingSystem lSystem = Environment.OSVersion;
                // Falls back to OperatingSystem.ToString() for any platform or version not matched
                // below, such as 5.0 or 6.4.
                String lRelease = lSystem.ToString();

                switch (lSystem.Platform)
                {
                    case PlatformID.Win32NT:
                        switch (lSystem.Version.Major)
                        {
                            case 5:
                                switch (lSystem.Version.Minor)
                                {
                                    case 1:
                                        lRelease = (String)GetString(159246);
                                        break;
                                    case 2:
                                        lRelease = (String)GetString(159272);
                                        break;
                                }
                                break;

                            case 6:
                                switch (lSystem.Version.Minor)
                                {
                                    case 0:
                                        lRelease = (String)GetString(159302);
                                        break;
                                    case 1:
                                        lRelease = (String)GetString(159334);
                                        break;
                                    case 2:
                                        lRelease = (String)GetString(159358);
                                        break;
                                    case 3:
                                        lRelease = (String)GetString(159382);
                                        break;
                                }
                                break;
                            // Any minor version under major 10 maps to the same name.
                            case 10:
                                lRelease = (String)GetString(159410);
                                break;
                        }
                        break;
                }

                return lRelease;
            }
        }

        /// <summary>
        ///   Gets a value indicating whether local operating system is Windows XP or higher.
        /// </summary>
        /// <remarks>
        ///   This property does not tell if it is client edition (XP) or server
        ///   version (2003).
        /// </remarks>
        /// <value><see langword="true" />, if local operating system is at least Windows XP; otherwise, <see langword="false" />.</value>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Boolean RunningOnXPOrHigher()
        {
            // 5.1 is the lowest version accepted here; 5.0 returns false.
            return CompareLocalOSVersion(5, 1, 0, 0);
        }

        /// <summary>
        ///   Gets a value indicating whether local operating system is
        ///   Windows Vista codenamed Longhorn or higher.
        /// </summary>
        /// <remarks>
        ///   This property does not tell if it is client edition (Vista) or server
        ///   version (2008).
        /// </remarks>
        /// <value><see langword="true" />, if local operating system is at least Windows Vista; otherwise, <see langword="false" />.</value>
        public static Boolean RunningOnVista
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return CompareLocalOSVersion(6); }
        }

        /// <summary>
        ///   Gets a value indicating whether local operating system is
        ///   Windows 7 or higher.
        /// </summary>
        /// <remarks>
        ///   This property does not tell if it is client edition (7) or server
        ///   version (2008 R2).
        /// </remarks>
        /// <value><see langword="true" />, if local operating system is at least Windows 7; otherwise, <see langword="false" />.</value>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Boolean RunningOnWin7()
        {
            return CompareLocalOSVersion(6, 1);
        }

        /// <summary>
        ///   Gets a value indicating whether local operating system is
        ///   Windows 8 or higher.
        /// </summary>
        /// <remarks>
        ///   This property does not tell if it is client edition (8) or server
        ///   version (2012).
        /// </remarks>
        /// <value><see langword="true" />, if local operating system is at least Windows 8; otherwise, <see langword="false" />.</value>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Boolean RunningOnWin8()
        {
            return CompareLocalOSVersion(6, 2);
        }

        /// <summary>
        ///   Gets a value indicating whether local operating system is
        ///   Windows 8.1 or higher.
        /// </summary>
        /// <remarks>
        ///   This property does not tell if it is client edition (8.1) or server
        ///   version (2012 R2).
        /// </remarks>
        /// <value><see langword="true" />, if local operating system is at least Windows 8.1; otherwise, <see langword="false" />.</value>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Boolean RunningOnWin81()
        {
            return CompareLocalOSVersion(6, 3);
        }

        /// <summary>
        ///   Gets a value indicating whether local operating system is
        ///   Windows 10 or higher.
        /// </summary>
        /// <remarks>
        ///   This property does not tell if it is client edition (10) or server
        ///   version (2016).
        /// </remarks>
        /// <value><see langword="true" />, if local operating system is at least Windows 10; otherwise, <see langword="false" />.</value>
        public static Boolean RunningOnWin10
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return CompareLocalOSVersion(10); }
        }

        /// <summary>
        ///   Gets a value indicating whether local operating system is
        ///   Windows 10 build 10586 or higher.
        /// </summary>
        /// <value><see langword="true" />, if local operating system is at least build 10586; otherwise, <see langword="false" />.</value>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Boolean RunningOnWin10TH2()
        {
            return CompareLocalOSVersion(10, 0, 10586);
        }

        /// <summary>
        ///   Gets a value indicating whether local operating system is
        ///   Windows 10 build 14393 or higher.
        /// </summary>
        /// <value><see langword="true" />, if local operating system is at least build 14393; otherwise, <see langword="false" />.</value>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Boolean RunningOnWin10RS1()
        {
            return CompareLocalOSVersion(10, 0, 14393);
        }

        /// <summary>
        ///   Gets a value indicating whether local operating system is
        ///   Windows 10 build 15063 or higher.
        /// </summary>
        /// <value><see langword="true" />, if local operating system is at least build 15063; otherwise, <see langword="false" />.</value>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Boolean RunningOnWin10RS2()
        {
            return CompareLocalOSVersion(10, 0, 15063);
        }

        /// <summary>
        ///   Gets a value indicating whether local operating system is
        ///   Windows 10 build 16299 or higher.
        /// </summary>
        /// <value><see langword="true" />, if local operating system is at least build 16299; otherwise, <see langword="false" />.</value>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Boolean RunningOnWin10RS3()
        {
            return CompareLocalOSVersion(10, 0, 16299);
        }

        /// <summary>
        ///   Gets a value indicating whether local operating system is
        ///   Windows 10 build 17134 or higher.
        /// </summary>
        /// <value><see langword="true" />, if local operating system is at least build 17134; otherwise, <see langword="false" />.</value>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Boolean RunningOnWin10RS4()
        {
            return CompareLocalOSVersion(10, 0, 17134);
        }

        /// <summary>
        ///   Gets a value indicating whether local operating system is
        ///   the specified version or higher.
        /// </summary>
        /// <param name="pMajorVersion">Major version.</param>
        /// <param name="pMinorVersion">Minor version.</param>
        /// <param name="pBuildNumber">Build number.</param>
        /// <param name="pRevision">Revision number.</param>
        /// <returns><see langword="true" />, if local operating system corresponds to or higher than the specified one; otherwise, <see langword="false" />.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Boolean CompareLocalOSVersion(
                Int32 pMajorVersion,
                Int32 pMinorVersion = 0,
                Int32 pBuildNumber = 0,
                Int32 pRevision = 0)
        {
            // Only NT-platform versions count; others always yield false. Version.CompareTo also
            // compares the revision, so CompareLocalOSVersion(10, 0, 10586) is true for
            // 10.0.10586.0 and any later build or revision, and false for 10.0.10240.
            return Environment.OSVersion.Platform == PlatformID.Win32NT &&
                    Environment.OSVersion.Version.CompareTo(new Version(pMajorVersion, pMinorVersion, pBuildNumber, pRevision)) >= 0;
        }

        /// <summary>
        ///   Determines whether the local operating system version
        ///   equals the specified major and minor version.
        /// </summary>
        /// <returns><see langword="true" /> if the local version equals the specified one; otherwise, <see langword="false" />.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Boolean CompareOSVersion(Int32 pMajorVersion, Int32 pMinorVersion)
        {
            // Only the major and minor parts are compared; build and revision are ignored.
            return Environment.OSVersion.Platform == PlatformID.Win32NT
                && Environment.OSVersion.Version.Major == pMajorVersion
                && Environment.OSVersion.Version.Minor == pMinorVersion;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Boolean RunningOnWin10WindowsUniversal()
        {
            // True on exactly 6.3, or on 10.0.16299 and later; Windows 10 builds below 16299 and
            // any other version give false.
            return CompareOSVersion(6, 3) || RunningOnWin10RS3();
        }

        /// <summary>
        /// The returned value depends on the native result code; see the getter.
        /// </summary>
        public static Boolean IsRunningAsUwp
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Before Windows 10 this always reports false without calling the native function.
                if (RunningOnWin10)
                {
                    StringBuilder packageFamilyName = new StringBuilder(1024);
                    Int32 length = 0;
                    // GetCurrentPackageFamilyName is called with a zero length, so a packaged
                    // process gets a size-related result rather than a name; any result other than
                    // 15700 is taken as packaged, so only that code means not packaged. The
                    // builder's capacity and contents are never read here.
                    return (qc.NativeMethods.GetCurrentPackageFamilyName(ref length, ref packageFamilyName) != 15700);
                }
                return false;
            }
        }

        /// <summary>
        ///   Gets a value indicating whether the program runs on the Mono runtime.
        /// </summary>
        internal static Boolean IsMonoRuntime
        {
            get { return Type.GetType("Mono.Runtime") != null; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Boolean IsOperatingSystemX86()
        {
            // Returns the XP-or-higher check, not an architecture test.
            return RunningOnXPOrHigher();
        }

        #region Environment class replacenemts

        /// <summary>
        /// The members in these regions only wrap framework calls behind Object-typed signatures;
        /// each casts its arguments and throws InvalidCastException if given the wrong type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object GetOSVersionImpl()
        { return Environment.OSVersion; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object GetString(Int32 i)
        { return btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.appo(i); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Boolean IsOperatingSystemX64()
        { return Environment.Is64BitOperatingSystem; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object GetServicePackFromEnvironment(Object pOSVersion)
        { return ((OperatingSystem)pOSVersion).ServicePack; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object GetVersionFromEnvironment(Object pOSVersion)
        { return ((OperatingSystem)pOSVersion).Version; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Int32 VersionMajorFromEnvironment(Object pVersion)
        { return ((Version)pVersion).Major; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Int32 VersionMinorFromEnvironment(Object pVersion)
        { return ((Version)pVersion).Minor; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Int32 VersionBuildFromEnvironment(Object pVersion)
        { return ((Version)pVersion).Build; }
        #endregion
        #region String class replacenemts

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object FormatFromString(Object pLocale, Object pString, Object pArgs)
        { return String.Format((IFormatProvider)pLocale, (String)pString, (Object[])pArgs); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object ReplaceFromString(Object pString, Object pFrom, Object pTo)
        { return ((String)pString).Replace((String)pFrom, (String)pTo); }
        #endregion
        #region Microsoft.Win32 replacements

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object OpenBaseKeyFromRegistry64(RegistryHive pBaseKey, RegistryView pRegistryView)
        { return RegistryKey.OpenBaseKey(pBaseKey, pRegistryView); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object OpenSubKeyFromRegistryKey(Object pKey, Object pName)
        { return ((RegistryKey)pKey).OpenSubKey((String)pName); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object GetValueFromRegistryKey(Object pKey, Object pName)
        { return ((RegistryKey)pKey).GetValue((String)pName); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CloseRegistryKey(Object pKey)
        { ((RegistryKey)pKey).Close(); }
        #endregion
        #region Boolean replacements

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Boolean GetTrue()
        { return true; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Boolean GetFalse()
        { return false; }
        #endregion
        #region PlatformID replacenemts

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static PlatformID GetPlatformIDValue(Object pOSVersion)
        { return ((OperatingSystem)pOSVersion).Platform; }
        #endregion
        #region IComparable replacenemts

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Int32 Compare(Object pLeft, Object pRight)
        { return ((Version)pLeft).CompareTo((Version)pRight); }
        #endregion
    }
}
