/*
 * Works out an installed runtime release from registry values and the operating system version,
 * and exposes the results as read-only flags and strings. The static constructor runs once: it
 * checks a registry key with PopList, reads a release number and version text through
 * Registry.GetValue, formats a culture-aware description, and sets one flag per release threshold.
 * RunList, ReflectList and PostList read Environment.OSVersion on every call and choose among
 * those flags or among string ids by major, minor and build. Most remaining methods each wrap a
 * single library call or return one stored field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Telvozo.MyFamilyTreeLocalization;
using Telvozo.Stubs;
using Microsoft.Win32;
using MyFamilyTree.Exceptions;
using MyFamilyTree.Identifiers;
using MyFamilyTree.Workers;

namespace MyFamilyTree.Configurations
{
    /// <summary>
    /// All fields are static readonly and written only in the static constructor, so every accessor
    /// returns values fixed at type initialization.
    /// </summary>
    internal static class ClassThread
    {
        /// <summary>
        /// Culture-formatted description built in the static constructor; it stays empty unless
        /// both a version name and version text were found.
        /// </summary>
        private static readonly string _ResolverThread;

        /// <summary>
        /// Set to an empty string and never reassigned in this class, so ConnectList always yields
        /// an empty string.
        /// </summary>
        private static readonly string _DescriptorThread;

        /// <summary>
        /// True when the release number is at least 393295; read through AddList and
        /// PushDistributedAccount.
        /// </summary>
        private static readonly bool _RoleThread;

        /// <summary>
        /// True when the release number is at least 394254; read through NewList and
        /// FillDistributedAccount.
        /// </summary>
        private static readonly bool testsThread;

        /// <summary>
        /// True when the release number is at least 394802; read through PrepareList and
        /// SelectDistributedAccount.
        /// </summary>
        private static readonly bool exceptionThread;

        /// <summary>
        /// True when the release number is at least 460798; read through RegisterList and
        /// RunDistributedAccount.
        /// </summary>
        private static readonly bool _TaskThread;

        /// <summary>
        /// True when the release number is at least 461308; read through ExcludeList and
        /// LogoutDistributedAccount.
        /// </summary>
        private static readonly bool _RepositoryThread;

        /// <summary>
        /// True when the release number is at least 461808; read through ManageList and
        /// SetDistributedAccount.
        /// </summary>
        private static readonly bool m_ObjectThread;

        /// <summary>
        /// Release number read from the registry, or 0 when the first registry check fails;
        /// QueryDistributedAccount reads it through CustomizeList.
        /// </summary>
        private static readonly int _ProcThread;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static ClassThread()
        {
            // Runs before any field is assigned or any registry value is read.
            ValidateDistributedAccount();
            // These defaults keep CalcList and ConnectList from returning null when no branch
            // below assigns them.
            _ResolverThread = string.Empty;
            _DescriptorThread = string.Empty;
            // Both format strings are fetched up front; the detailed one receives three arguments
            // and the short one two at the formatting step below.
            string detailedFormat = (string)ReflectDistributedAccount(160532);
            string shortFormat = (string)ReflectDistributedAccount(160610);
            string versionName = string.Empty;
            string versionText = string.Empty;

            // Proceeds only when PopList finds a subkey whose full name equals this key path;
            // otherwise the second key is tried and the release stays 0, which leaves every
            // threshold flag false.
            if (ResetDistributedAccount(ReflectDistributedAccount(160680)))
            {
                // Reads the release value with 0 as the default for a missing value; this must
                // precede the switch because QueryDistributedAccount returns this very field.
                _ProcThread = (int)IncludeDistributedAccount(ReflectDistributedAccount(160680), ReflectDistributedAccount(160826), 0);
                // Maps paired release numbers to one name id each; for example 394802 and 394806
                // both pick 160906. A number outside the listed cases that is not above 461808,
                // such as 400000, leaves versionName empty.
                switch (QueryDistributedAccount())
                {
                    case 378389:
                        versionName = (string)ReflectDistributedAccount(160844);
                        break;
                    case 378675:
                    case 378758:
                        versionName = (string)ReflectDistributedAccount(160854);
                        break;
                    case 379893:
                        versionName = (string)ReflectDistributedAccount(160868);
                        break;
                    case 393295:
                    case 393297:
                        versionName = (string)ReflectDistributedAccount(160882);
                        break;
                    case 394254:
                    case 394271:
                        versionName = (string)ReflectDistributedAccount(160892);
                        break;
                    case 394802:
                    case 394806:
                        versionName = (string)ReflectDistributedAccount(160906);
                        break;
                    case 460798:
                    case 460805:
                        versionName = (string)ReflectDistributedAccount(160920);
                        break;
                    case 461308:
                    case 461310:
                        versionName = (string)ReflectDistributedAccount(160930);
                        break;
                    case 461808:
                    case 461814:
                        versionName = (string)ReflectDistributedAccount(160944);
                        break;
                    default:
                        // Since 461808 is itself a case, this covers only releases strictly above
                        // it, such as 461900.
                        if (QueryDistributedAccount() > 461808)
                            versionName = (string)ReflectDistributedAccount(160958);
                        break;
                }
                // The third argument is the default GetValue returns for a missing value, so
                // versionText equals it when nothing was read; the checks below rely on that to
                // tell whether text was found.
                versionText = IncludeDistributedAccount(ReflectDistributedAccount(160680), ReflectDistributedAccount(160990), ReflectDistributedAccount(161008)).ToString();
            }
            else if (ResetDistributedAccount(ReflectDistributedAccount(161022)))
            {
                // Only the version text is derived on this branch, by joining the value with a
                // suffix; versionName stays empty, so the fallback below decides the name.
                versionText = (string)ConnectDistributedAccount(IncludeDistributedAccount(ReflectDistributedAccount(161022), ReflectDistributedAccount(160990), ReflectDistributedAccount(161008)), ReflectDistributedAccount(161164));
            }

            // When no name was chosen but text was read, the name falls back to the first three
            // characters of that text.
            if (TestDistributedAccount(versionName) && DisableDistributedAccount(versionText, ReflectDistributedAccount(161008)))
                versionName = (string)CollectDistributedAccount(versionText, 0, 3);

            // The description is formatted only when a name exists and text was actually read;
            // otherwise _ResolverThread keeps its empty default.
            if (!TestDistributedAccount(versionName) && DisableDistributedAccount(versionText, ReflectDistributedAccount(161008)))
            {
                // A zero release, as on the second registry branch, selects the short format,
                // which omits the number.
                if (QueryDistributedAccount() != 0)
                    _ResolverThread = (string)SortDistributedAccount(FlushDistributedAccount(), detailedFormat, new object[] { versionName, versionText, QueryDistributedAccount() });
                else
                    _ResolverThread = (string)SortDistributedAccount(FlushDistributedAccount(), shortFormat, new object[] { versionName, versionText });
            }

            // Thresholds are cumulative and equal the lowest release in each switch group; for
            // example release 394802 sets the first three flags and leaves the last three false.
            if (QueryDistributedAccount() >= 393295)
                _RoleThread = true;
            if (QueryDistributedAccount() >= 394254)
                testsThread = true;
            if (QueryDistributedAccount() >= 394802)
                exceptionThread = true;
            if (QueryDistributedAccount() >= 460798)
                _TaskThread = true;
            if (QueryDistributedAccount() >= 461308)
                _RepositoryThread = true;
            if (QueryDistributedAccount() >= 461808)
                m_ObjectThread = true;
        }

        /// <summary>
        /// Gives a yes/no result from the running OS version and the release flags. Major 5, any
        /// major other than 5, 6 and 10, and unlisted minors of 6 return true without consulting a
        /// flag. On 6.0 and 6.1 a flag matters only at builds 6002 and 7601; other builds return
        /// true. On major 10, listed builds map to specific flags, and any other build, such as
        /// 17134, needs m_ObjectThread, that is a release of at least 461808.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool RunList()
        {
            Version ver = (Version)GetDistributedAccount(VisitDistributedAccount());
            int major = SearchDistributedAccount(ver);
            if (major == 5)
                return true;
            if (major == 6)
            {
                switch (SetupDistributedAccount(ver))
                {
                    case 0:
                        return ComputeDistributedAccount(ver) != 6002 || PushDistributedAccount();
                    case 1:
                        return ComputeDistributedAccount(ver) != 7601 || RunDistributedAccount();
                    case 2:
                        return FillDistributedAccount();
                    case 3:
                        return RunDistributedAccount();
                    default:
                        return true;
                }
            }
            if (major != 10)
                return true;
            int build = ComputeDistributedAccount(ver);
            if (build == 10240 || build == 10586)
                return FillDistributedAccount();
            // Build 14393 passes with _TaskThread, or else when IsRunningAsUwp is true and
            // exceptionThread is set.
            if (build == 14393)
                return RunDistributedAccount() || (PrintDistributedAccount() && SelectDistributedAccount());
            if (build == 15063)
                return RunDistributedAccount();
            if (build == 16299)
                return LogoutDistributedAccount();
            return SetDistributedAccount();
        }

        /// <summary>
        /// Returns a string id chosen from the OS version, or empty for majors other than 6 and 10,
        /// for 6.0 and 6.1 away from builds 6002 and 7601, and for unlisted minors of 6. Minors 1
        /// and 3 and most major-10 builds share id 161292, while minor 2 and builds 10240 and 10586
        /// share 161406.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string ReflectList()
        {
            Version ver = (Version)GetDistributedAccount(VisitDistributedAccount());
            int major = SearchDistributedAccount(ver);
            if (major == 6)
            {
                switch (SetupDistributedAccount(ver))
                {
                    case 0:
                        if (ComputeDistributedAccount(ver) != 6002)
                            return string.Empty;
                        return (string)ReflectDistributedAccount(161180);
                    case 1:
                        if (ComputeDistributedAccount(ver) != 7601)
                            return string.Empty;
                        return (string)ReflectDistributedAccount(161292);
                    case 2:
                        return (string)ReflectDistributedAccount(161406);
                    case 3:
                        return (string)ReflectDistributedAccount(161292);
                    default:
                        return string.Empty;
                }
            }
            if (major != 10)
                return string.Empty;
            int build = ComputeDistributedAccount(ver);
            if (build == 10240 || build == 10586)
                return (string)ReflectDistributedAccount(161406);
            return (string)ReflectDistributedAccount(161292);
        }

        /// <summary>
        /// Same OS dispatch as ReflectList with a finer split on major 10. Ids 160882, 160892 and
        /// 160944 are the ones the static constructor's switch uses for release groups 393295,
        /// 394254 and 461808, and any major-10 build not listed gets 160944.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string PostList()
        {
            Version ver = (Version)GetDistributedAccount(VisitDistributedAccount());
            int major = SearchDistributedAccount(ver);
            if (major == 6)
            {
                switch (SetupDistributedAccount(ver))
                {
                    case 0:
                        if (ComputeDistributedAccount(ver) != 6002)
                            return string.Empty;
                        return (string)ReflectDistributedAccount(160882);
                    case 1:
                        if (ComputeDistributedAccount(ver) != 7601)
                            return string.Empty;
                        return (string)ReflectDistributedAccount(161520);
                    case 2:
                        return (string)ReflectDistributedAccount(160892);
                    case 3:
                        return (string)ReflectDistributedAccount(161520);
                    default:
                        return string.Empty;
                }
            }
            if (major != 10)
                return string.Empty;
            int build = ComputeDistributedAccount(ver);
            if (build == 10240 || build == 10586)
                return (string)ReflectDistributedAccount(160892);
            if (build == 14393 || build == 15063)
                return (string)ReflectDistributedAccount(161520);
            if (build == 16299)
                return (string)ReflectDistributedAccount(161548);
            return (string)ReflectDistributedAccount(160944);
        }

        /// <summary>
        /// Returns the description built once in the static constructor, or empty when it could not
        /// be formatted.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public static string CalcList() => _ResolverThread;

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public static string ConnectList() => _DescriptorThread;

        /// <summary>
        /// This and the following accessors return flags fixed by the static constructor and
        /// recompute nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        internal static bool AddList() => _RoleThread;

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        internal static bool NewList() => testsThread;

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        internal static bool PrepareList() => exceptionThread;

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        internal static bool RegisterList() => _TaskThread;

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        internal static bool ExcludeList() => _RepositoryThread;

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        internal static bool ManageList() => m_ObjectThread;

        /// <summary>
        /// Returns the release number, which is 0 when the first registry branch was skipped.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        internal static int CustomizeList() => _ProcThread;

        /// <summary>
        /// Reports whether the parent key at id 161580 under HKEY_LOCAL_MACHINE has a direct subkey
        /// whose full Name, hive prefix included, equals spec. It lists the subkey names, opens
        /// each, and compares with case-sensitive ordinal equality; Any stops at the first match. A
        /// missing parent key yields false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool PopList(object spec)
        {
            string name = (string)spec;
            using (RegistryKey root = (RegistryKey)StartDistributedAccount(Registry.LocalMachine, ReflectDistributedAccount(161580)))
            {
                if (root != null)
                {
                    // Subkeys that cannot be opened come back null and are dropped before their
                    // Name is read.
                    return ((IEnumerable<string>)ResolveDistributedAccount(root))
                        .Select(subKeyName => root.OpenSubKey(subKeyName))
                        .Where(subKey => subKey != null)
                        .Select(subKey => new ParameterProcessException<RegistryKey, string>(subKey, subKey.Name))
                        .Where(entry => entry.version == name)
                        .Select(entry => entry.key.GetSubKeyNames())
                        .Any();
                }
            }
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ValidateDistributedAccount()
        {
            ContextPublisherStub.VerifyFailureUtils();
        }

        /// <summary>
        /// Every string this class uses, registry paths and format strings included, is fetched by
        /// integer id through this method.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ReflectDistributedAccount(int info_Y)
        {
            return CustomerCustomer.DeleteGenericInitializer(info_Y);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ResetDistributedAccount(object a)
        {
            return PopList(a);
        }

        /// <summary>
        /// Wraps Registry.GetValue, where a is the full key path including the hive, b is the value
        /// name and c is returned when that value name is absent.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object IncludeDistributedAccount(object a, object b, object c)
        {
            return Registry.GetValue((string)a, (string)b, c);
        }

        /// <summary>
        /// Inside the static constructor this returns whatever _ProcThread holds so far, which is 0
        /// before the registry read.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int QueryDistributedAccount()
        {
            return CustomizeList();
        }

        /// <summary>
        /// string.Concat turns a null argument into empty text, so a null first value yields only
        /// the suffix.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConnectDistributedAccount(object a, object b)
        {
            return string.Concat(a, b);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool TestDistributedAccount(object a)
        {
            return string.IsNullOrWhiteSpace((string)a);
        }

        /// <summary>
        /// Compares string contents with ordinal equality after casting, and two nulls count as
        /// equal.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool DisableDistributedAccount(object a, object b)
        {
            return (string)a != (string)b;
        }

        /// <summary>
        /// Throws ArgumentOutOfRangeException when the string is shorter than b plus c characters.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CollectDistributedAccount(object a, int b, int c)
        {
            return ((string)a).Substring(b, c);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object FlushDistributedAccount()
        {
            return LocalizationManager.CurrentUICulture;
        }

        /// <summary>
        /// Formats with the UI culture from FlushDistributedAccount as the provider; the argument
        /// array must cover every placeholder in the format, or string.Format throws
        /// FormatException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SortDistributedAccount(object a, object b, object c)
        {
            return string.Format((IFormatProvider)a, (string)b, (object[])c);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool FindDistributedAccount()
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool UpdateDistributedAccount()
        {
            return false;
        }

        /// <summary>
        /// Read again on each RunList, ReflectList and PostList call, so those results are not
        /// cached.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object VisitDistributedAccount()
        {
            return Environment.OSVersion;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDistributedAccount(object a)
        {
            return ((OperatingSystem)a).Version;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int SearchDistributedAccount(object a)
        {
            return ((Version)a).Major;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int SetupDistributedAccount(object a)
        {
            return ((Version)a).Minor;
        }

        /// <summary>
        /// Version.Build is -1 when the version has no build component, which matches none of the
        /// builds tested above.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ComputeDistributedAccount(object a)
        {
            return ((Version)a).Build;
        }

        /// <summary>
        /// Each wrapper from here to SetDistributedAccount returns one value: Push gives
        /// _RoleThread, Run _TaskThread, Fill testsThread, Print IsRunningAsUwp, Select
        /// exceptionThread, Logout _RepositoryThread and Set m_ObjectThread.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool PushDistributedAccount()
        {
            return AddList();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool RunDistributedAccount()
        {
            return RegisterList();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool FillDistributedAccount()
        {
            return NewList();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool PrintDistributedAccount()
        {
            return ListenerBridgeID.IsRunningAsUwp;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool SelectDistributedAccount()
        {
            return PrepareList();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool LogoutDistributedAccount()
        {
            return ExcludeList();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool SetDistributedAccount()
        {
            return ManageList();
        }

        /// <summary>
        /// OpenSubKey returns null when the subkey does not exist, and PopList checks for that
        /// before enumerating.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object StartDistributedAccount(object a, object b)
        {
            return ((RegistryKey)a).OpenSubKey((string)b);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ResolveDistributedAccount(object a)
        {
            return ((RegistryKey)a).GetSubKeyNames();
        }

        /// <summary>
        /// The cast throws InvalidCastException for an object that does not implement IDisposable.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void NewDistributedAccount(object a)
        {
            ((IDisposable)a).Dispose();
        }
    }
}
