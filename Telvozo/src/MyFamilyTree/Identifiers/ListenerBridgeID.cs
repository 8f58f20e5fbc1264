/*
 * Reports facts about the running Windows system: a formatted description string, a release name,
 * and a set of version checks. UpdatePrinter takes one of two paths depending on whether the build
 * reaches 10.0.10586. Older systems fill the template from Environment.OSVersion alone. Newer ones
 * also read one number and one text value from a key under the local machine hive. Both paths
 * format with the current UI culture and then apply one text replacement, and every template, key
 * path and value name is fetched from VerifyDistributedParam by integer index.
 */
#pragma warning disable 108 // new keyword hiding
#pragma warning disable 114 // new keyword hiding
namespace MyFamilyTree.Identifiers
{
    using System;
    using System.Text;
    using Microsoft.Win32;

    internal static class ListenerBridgeID
    {
        /// <summary>
        /// The result is the indexed template filled by string.Format, with every occurrence of one
        /// indexed substring then replaced by another.
        /// </summary>
        public static string UpdatePrinter()
        {
            OperatingSystem os = (OperatingSystem)MapDistributedParam();

            // Below build 10586 the service pack and the major, minor and build numbers all come
            // from OperatingSystem, and the registry is never opened.
            if (!ManageDistributedParam())
            {
                return (string)CountDistributedParam(
                    InvokeDistributedParam(
                        RemoveDistributedParam(),
                        VerifyDistributedParam(165892),
                        new object[]
                        {
                            LoginDistributedParam(),
                            WriteDistributedParam() ? VerifyDistributedParam(42362) : VerifyDistributedParam(42354),
                            CheckDistributedParam(os),
                            InstantiateDistributedParam(RateDistributedParam(os)),
                            ForgotDistributedParam(RateDistributedParam(os)),
                            CalculateDistributedParam(RateDistributedParam(os))
                        }),
                    VerifyDistributedParam(165962),
                    VerifyDistributedParam(35294));
            }

            // These defaults remain when the subkey is absent, so formatting still proceeds with 0
            // and an empty string.
            int registryNumber = 0;
            string registryText = string.Empty;

            // The view follows the operating system's bitness, not the process's, so a 32-bit
            // process on 64-bit Windows reads the 64-bit view.
            RegistryView view = WriteDistributedParam() ? RegistryView.Registry64 : RegistryView.Registry32;
            RegistryKey key = (RegistryKey)RevertDistributedParam(RegisterDistributedParam(RegistryHive.LocalMachine, view), VerifyDistributedParam(165970));

            if (key != null)
            {
                // GetValue returns null for a missing value; the int cast then throws, while the
                // string cast just yields null.
                registryNumber = (int)AssetDistributedTokenizer(key, VerifyDistributedParam(166062));
                registryText = (string)AssetDistributedTokenizer(key, VerifyDistributedParam(166072));
                PrepareDistributedTokenizer(key);
            }

            // The second template mixes sources: the text and number come from the registry, but
            // the build number still comes from OperatingSystem.
            return (string)CountDistributedParam(
                InvokeDistributedParam(
                    RemoveDistributedParam(),
                    VerifyDistributedParam(166094),
                    new object[]
                    {
                        LoginDistributedParam(),
                        WriteDistributedParam() ? VerifyDistributedParam(42362) : VerifyDistributedParam(42354),
                        registryText,
                        CalculateDistributedParam(RateDistributedParam(os)),
                        registryNumber
                    }),
                VerifyDistributedParam(165962),
                VerifyDistributedParam(35294));
        }

        /// <summary>
        /// Starts from OperatingSystem.ToString() and swaps in an indexed string only for
        /// recognised NT major/minor pairs; for example 6.1 selects index 166260, while 6.4 or 5.0
        /// keep the ToString text.
        /// </summary>
        internal static string Name
        {
            get
            {
                OperatingSystem os = (OperatingSystem)MapDistributedParam();
                string name = os.ToString();

                // Non-NT platforms return the ToString text without any lookup.
                if (os.Platform != PlatformID.Win32NT)
                {
                    return name;
                }

                switch (os.Version.Major)
                {
                    case 5:
                        switch (os.Version.Minor)
                        {
                            case 1:
                                name = (string)VerifyDistributedParam(166172);
                                break;
                            case 2:
                                name = (string)VerifyDistributedParam(166198);
                                break;
                        }
                        break;

                    case 6:
                        switch (os.Version.Minor)
                        {
                            case 0:
                                name = (string)VerifyDistributedParam(166228);
                                break;
                            case 1:
                                name = (string)VerifyDistributedParam(166260);
                                break;
                            case 2:
                                name = (string)VerifyDistributedParam(166284);
                                break;
                            case 3:
                                name = (string)VerifyDistributedParam(166308);
                                break;
                        }
                        break;

                    // Every 10.x version maps to the same string, whatever its minor or build
                    // number.
                    case 10:
                        name = (string)VerifyDistributedParam(166336);
                        break;
                }

                return name;
            }
        }

        /// <summary>
        /// True on NT 5.1 or later.
        /// </summary>
        internal static bool InsertPrinter()
        {
            return IsVersionAtLeast(5, 1, 0, 0);
        }

        public static bool RunningOnVista
        {
            get
            {
                return IsVersionAtLeast(6, 0, 0, 0);
            }
        }

        internal static bool DeletePrinter()
        {
            return IsVersionAtLeast(6, 1, 0, 0);
        }

        internal static bool ComparePrinter()
        {
            return IsVersionAtLeast(6, 2, 0, 0);
        }

        internal static bool CreatePrinter()
        {
            return IsVersionAtLeast(6, 3, 0, 0);
        }

        public static bool RunningOnWin10
        {
            get
            {
                return IsVersionAtLeast(10, 0, 0, 0);
            }
        }

        /// <summary>
        /// Unlike RunningOnWin10, this also requires build 10586, so 10.0.10240 gives false.
        /// </summary>
        public static bool AssetPrinter()
        {
            return IsVersionAtLeast(10, 0, 10586, 0);
        }

        public static bool StopPrinter()
        {
            return IsVersionAtLeast(10, 0, 14393, 0);
        }

        public static bool LoginPrinter()
        {
            return IsVersionAtLeast(10, 0, 15063, 0);
        }

        public static bool VisitPrinter()
        {
            return IsVersionAtLeast(10, 0, 16299, 0);   // RS3 and above
        }

        public static bool ChangePrinter()
        {
            return IsVersionAtLeast(10, 0, 17134, 0);   // RS4 and above
        }

        /// <summary>
        /// Version comparison runs component by component, so 10.0.14393.0 against a 10.0.10586.0
        /// threshold is not less and gives true; any non-NT platform gives false before comparing.
        /// </summary>
        private static bool IsVersionAtLeast(int major, int minor = 0, int build = 0, int revision = 0)
        {
            return Environment.OSVersion.Platform == PlatformID.Win32NT && !(Environment.OSVersion.Version < new Version(major, minor, build, revision));
        }

        private static bool IsVersion(int major, int minor)
        {
            // Only the major and minor components are compared; build and revision are ignored.
            return Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version.Major == major && Environment.OSVersion.Version.Minor == minor;
        }

        /// <summary>
        /// True for any 6.3 build or for 10.0.16299 and later; 6.0 to 6.2 and 10.0 builds below
        /// 16299 give false.
        /// </summary>
        public static bool QueryPrinter()
        {
            return IsVersion(6, 3) || VisitPrinter();
        }

        /// <summary>
        /// Below Windows 10 this returns false without calling CheckDic; otherwise it passes a zero
        /// length and a 1024-capacity buffer and is true for any return code other than 15700.
        /// </summary>
        public static bool IsRunningAsUwp
        {
            get
            {
                const int NoPackageError = 15700;

                if (!RunningOnWin10)
                {
                    return false;
                }

                StringBuilder packageFullNameBuffer = new StringBuilder(1024);
                int length = 0;

                return Telvozo.States.StubCodeState.CheckDic(ref length, ref packageFullNameBuffer) != NoPackageError;
            }
        }

        internal static bool IncludePrinter()
        {
            return InsertPrinter();
        }

        /// <summary>
        /// Returned as object, so every caller casts back to OperatingSystem.
        /// </summary>
        internal static object MapDistributedParam()
        {
            return Environment.OSVersion;
        }

        internal static bool ManageDistributedParam()
        {
            return AssetPrinter();
        }

        internal static object RemoveDistributedParam()
        {
            return Telvozo.MyFamilyTreeLocalization.LocalizationManager.CurrentUICulture;
        }

        /// <summary>
        /// All templates, key paths and value names come through this lookup; callers cast the
        /// result to string.
        /// </summary>
        internal static object VerifyDistributedParam(int index)
        {
            return MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(index);
        }

        internal static object LoginDistributedParam()
        {
            return Name;
        }

        internal static bool WriteDistributedParam()
        {
            return Environment.Is64BitOperatingSystem;
        }

        internal static object CheckDistributedParam(object a)
        {
            return ((OperatingSystem)a).ServicePack;
        }

        internal static object RateDistributedParam(object a)
        {
            return ((OperatingSystem)a).Version;
        }

        internal static int InstantiateDistributedParam(object a)
        {
            return ((Version)a).Major;
        }

        internal static int ForgotDistributedParam(object a)
        {
            return ((Version)a).Minor;
        }

        internal static int CalculateDistributedParam(object a)
        {
            return ((Version)a).Build;
        }

        /// <summary>
        /// The arguments must be a format provider, a format string and an object array; a wrong
        /// type throws InvalidCastException, and a placeholder index beyond the array throws
        /// FormatException.
        /// </summary>
        internal static object InvokeDistributedParam(object a, object b, object c)
        {
            return string.Format((IFormatProvider)a, (string)b, (object[])c);
        }

        /// <summary>
        /// string.Replace changes every occurrence and throws if the search string is null or
        /// empty.
        /// </summary>
        internal static object CountDistributedParam(object a, object b, object c)
        {
            return ((string)a).Replace((string)b, (string)c);
        }

        /// <summary>
        /// The returned base key is not closed by this class; only subkeys opened from it are
        /// closed.
        /// </summary>
        internal static object RegisterDistributedParam(RegistryHive a, RegistryView b)
        {
            return RegistryKey.OpenBaseKey(a, b);
        }

        /// <summary>
        /// Opens the subkey read-only and returns null when it does not exist, which is what
        /// UpdatePrinter's null check relies on.
        /// </summary>
        internal static object RevertDistributedParam(object a, object b)
        {
            return ((RegistryKey)a).OpenSubKey((string)b);
        }

        internal static object AssetDistributedTokenizer(object a, object b)
        {
            return ((RegistryKey)a).GetValue((string)b);
        }

        /// <summary>
        /// Called only after both values have been read, since GetValue needs the handle open.
        /// </summary>
        internal static void PrepareDistributedTokenizer(object a)
        {
            ((RegistryKey)a).Close();
        }

        /// <summary>
        /// Always true, independent of the system.
        /// </summary>
        internal static bool NewDistributedParam()
        {
            return true;
        }

        /// <summary>
        /// Always false, independent of the system.
        /// </summary>
        internal static bool ReadDistributedParam()
        {
            return false;
        }

        internal static PlatformID ChangeDistributedTokenizer(object a)
        {
            return ((OperatingSystem)a).Platform;
        }

        /// <summary>
        /// Negative, zero or positive as the first version is lower than, equal to or higher than
        /// the second.
        /// </summary>
        internal static int DefineDistributedTokenizer(object a, object b)
        {
            return ((Version)a).CompareTo((Version)b);
        }

        /// <summary>
        /// Matches major and minor exactly, so 6.3 with any build counts.
        /// </summary>
        internal static bool DeleteDistributedTokenizer(int major, int minor)
        {
            return IsVersion(major, minor);
        }

        internal static bool PatchDistributedTokenizer()
        {
            return VisitPrinter();
        }

        internal static bool StopDistributedTokenizer()
        {
            return RunningOnWin10;
        }

        internal static bool ConcatDistributedTokenizer()
        {
            return InsertPrinter();
        }
    }
}
