/*
 * Finds out which .NET Framework 4.x is installed and how it compares with what the running
 * Windows version needs. The static constructor runs once: it confirms the Full or Client key
 * exists, reads its Release and Version values, builds a display string and sets a cumulative
 * series of "or later" flags, all kept in readonly statics. IsRecommendedVersionInstalled combines
 * those flags with Environment.OSVersion. GetMinVersionWarning and GetMaxSupportedVersion look
 * only at the OS version and return name strings, with an empty string meaning nothing applies.
 */
using Microsoft.Win32;
using System;
using System.Linq;
using System.Windows;
using Telvozo.MyFamilyTreeLocalization;

namespace Telvozo.MyFamilyTree
{
	static internal class DotNetInfo
	{

		/// <summary>
		/// These two names include the hive prefix because IsInstalled compares them with
		/// RegistryKey.Name, which returns the full path of the key.
		/// </summary>
		private const String FullKeyName = @"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Full";
		private const String ClientKeyName = @"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Client";
		private const String ComponentsKeyPath = @"SOFTWARE\Microsoft\NET Framework Setup\NDP\v4";
		private const String DefaultVersion = "4.0";
		private const String ClientSuffix = " Client";

		private const String MinVersionWarningVista = "MinVersionWarningVista";
		private const String MinVersionWarningWin8 = "MinVersionWarningWin8";
		private const String MinVersionWarningLatest = "MinVersionWarningLatest";

		private const String MaxVersionLatest = "latest";
		private const String MaxVersion16299 = "latest-16299";

		/// <summary>
		/// Holds the display text built in the static constructor; it stays empty when no framework
		/// is detected or only the default Version is found.
		/// </summary>
		static private readonly String s_version;
		static private readonly String s_cssClass;

		/// <summary>
		/// Each flag is set once in the static constructor from s_release; a machine with only the
		/// Client key keeps all of them false.
		/// </summary>
		static private readonly bool s_isNet46OrLater = false;
		static private readonly bool s_isNet461OrLater = false;
		static private readonly bool s_isNet462OrLater = false;
		static private readonly bool s_isNet47OrLater = false;
		static private readonly bool s_isNet471OrLater = false;
		static private readonly bool s_isNet472OrLater = false;

		/****************************************************************/

		static private readonly int s_release;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		static DotNetInfo ()
		{
			String longFormat;
			String shortFormat;
			String netVersion = String.Empty;
			String netClass = String.Empty;

			s_version = String.Empty;
			s_cssClass = String.Empty;

			// Right-to-left UI reverses the field order so the text reads correctly. For example,
			// class "net47", version "4.7.03062" and release 460798 give "net47 (4.7.03062)
			// 460798" in left-to-right layout and "460798 (4.7.03062) net47" in right-to-left
			// layout.
			if( LocalizationManager.CurrentUIFlowDirection == FlowDirection.RightToLeft )
			{
				longFormat = "{2} ({1}) {0}";
				shortFormat = "({1}) {0}";
			}
			else
			{
				longFormat = "{0} ({1}) {2}";
				shortFormat = "{0} ({1})";
			}

			if( IsInstalled( FullKeyName ) )
			{
				// The Release value defaults to 0 when it is missing, which later selects the
				// short display format and leaves every flag false.
				s_release = (int)Registry.GetValue( FullKeyName, "Release", 0 );

				switch( s_release )
				{
					case 378389: netClass = "net45"; break;
					case 378675:
					case 378758: netClass = "net451"; break;
					case 379893: netClass = "net452"; break;

					case 393295:
					case 393297: netClass = "net46"; break;
					case 394254:
					case 394271: netClass = "net461"; break;
					case 394802:
					case 394806: netClass = "net462"; break;

					case 460798:
					case 460805: netClass = "net47"; break;
					case 461308:
					case 461310: netClass = "net471"; break;
					case 461808:
					case 461814: netClass = "net472"; break;

					default:
						// Release numbers above the net472 group that are not listed map to net48,
						// for example 528040. Numbers below 378389 leave the class empty so the
						// version prefix is used instead.
						if( s_release > 461808 )
							netClass = "net48";
						break;
				}

				// The Version value is read as text, for example "4.7.03062"; the "4.0" default is
				// what the checks below use to detect a missing value.
				netVersion = Registry.GetValue( FullKeyName, "Version", DefaultVersion ).ToString();
			}
			else if( IsInstalled( ClientKeyName ) )
			{
				netVersion = Registry.GetValue( ClientKeyName, "Version", DefaultVersion ) + ClientSuffix;
			}

			// Without a class from Release, the first three characters of the version become the
			// class, so "4.0.30319 Client" gives "4.0".
			if( String.IsNullOrWhiteSpace( netClass ) && netVersion != DefaultVersion )
				netClass = netVersion.Substring( 0, 3 );

			if( !String.IsNullOrWhiteSpace( netClass ) && netVersion != DefaultVersion )
			{
				// A nonzero Release gives the long format with three fields; the Client-only path
				// never sets Release, so it always uses the short format.
				if( s_release != 0 )
					s_version = String.Format( LocalizationManager.CurrentUICulture,
						longFormat,
						netClass,
						netVersion,
						s_release );
				else
					s_version = String.Format( LocalizationManager.CurrentUICulture,
						shortFormat,
						netClass,
						netVersion );
			}

			// Each threshold is the lowest release in the matching switch group, so the flags
			// build on one another: release 461308 sets 4.6 through 4.7.1 but not 4.7.2.
			if( s_release >= 393295 )
				s_isNet46OrLater = true;
			if( s_release >= 394254 )
				s_isNet461OrLater = true;
			if( s_release >= 394802 )
				s_isNet462OrLater = true;
			if( s_release >= 460798 )
				s_isNet47OrLater = true;
			if( s_release >= 461308 )
				s_isNet471OrLater = true;
			if( s_release >= 461808 )
				s_isNet472OrLater = true;
		}

		/****************************************************************/

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		static private bool IsInstalled ( String keyName )
		{
			using( var componentsKey = Registry.LocalMachine.OpenSubKey( ComponentsKeyPath ) )
			{
				if( componentsKey == null )
					return false;

				// Any() is true as soon as one subkey of v4 has a full name equal to keyName. The
				// projection to GetSubKeyNames only changes what is counted, so a matching key
				// counts as installed even when it has no subkeys.
				return (
					from instComp in componentsKey.GetSubKeyNames()
					select componentsKey.OpenSubKey( instComp ) into compKey
					where compKey != null
					select new { key = compKey, version = compKey.Name } into vn
					where vn.version == keyName
					select vn.key.GetSubKeyNames()
					).Any();
			}
		}

		/****************************************************************/

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		static internal bool IsRecommendedVersionInstalled ()
		{
			var osVersion = Environment.OSVersion.Version;
			int osMinor = osVersion.Minor;
			int osBuild = osVersion.Build;

			// Major 5 always passes. Within 6.x, only build 6002 of 6.0 and build 7601 of 6.1 are
			// checked; other builds of those minors pass. Minors 6.2 and 6.3 need 4.6.1 and 4.7.
			switch( osVersion.Major )
			{
				case 5:
					return true;

				case 6:
					switch( osMinor )
					{
						case 0:
							if( osBuild == 6002 )
								return IsNet46OrLater;
							return true;

						case 1:
							if( osBuild == 7601 )
								return IsNet47OrLater;
							return true;

						case 2:
							return IsNet461OrLater;

						case 3:
							return IsNet47OrLater;
					}
					return true;

				case 10:
					switch( osBuild )
					{
						case 10240:
						case 10586:
							return IsNet461OrLater;

						// Build 14393 passes with 4.7 or later, and otherwise only when
						// OSInfo.IsRunningAsUwp is true and 4.6.2 is present.
						case 14393:
							if( IsNet47OrLater )
								return true;
							if( !OSInfo.IsRunningAsUwp )
								return false;
							return IsNet462OrLater;

						case 15063:
							return IsNet47OrLater;

						case 16299:
							return IsNet471OrLater;
					}
					// A Windows 10 build not listed above, for example 17763, needs 4.7.2.
					return IsNet472OrLater;
			}

			return true;
		}

		/****************************************************************/

		static public String Version
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return s_version; }
		}

		static public String CssClass
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return s_cssClass; }
		}

		static internal bool IsNet46OrLater
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return s_isNet46OrLater; }
		}

		static internal bool IsNet461OrLater
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return s_isNet461OrLater; }
		}

		static internal bool IsNet462OrLater
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return s_isNet462OrLater; }
		}

		static internal bool IsNet47OrLater
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return s_isNet47OrLater; }
		}

		static internal bool IsNet471OrLater
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return s_isNet471OrLater; }
		}

		static internal bool IsNet472OrLater
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return s_isNet472OrLater; }
		}

		/// <summary>
		/// Zero when the Full key is absent or has no Release value.
		/// </summary>
		static internal int Release
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return s_release; }
		}

		/****************************************************************/

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		static internal String GetMinVersionWarning ()
		{
			var osVersion = Environment.OSVersion.Version;
			int osMinor = osVersion.Minor;
			int osBuild = osVersion.Build;

			// Uses the same OS breakdown as IsRecommendedVersionInstalled but returns a warning
			// name. Major 5, unknown majors and unlisted 6.0 or 6.1 builds give an empty string.
			switch( osVersion.Major )
			{
				case 6:
					switch( osMinor )
					{
						case 0:
							if( osBuild == 6002 )
								return MinVersionWarningVista;
							return String.Empty;

						case 1:
							if( osBuild == 7601 )
								return MinVersionWarningLatest;
							return String.Empty;

						case 2:
							return MinVersionWarningWin8;

						case 3:
							return MinVersionWarningLatest;
					}
					break;

				case 10:
					// Windows 10 builds 10240 and 10586 share the Windows 8 warning; every other
					// Windows 10 build gets the latest warning.
					if( ( osBuild == 10240 ) || ( osBuild == 10586 ) )
						return MinVersionWarningWin8;
					return MinVersionWarningLatest;
			}

			return String.Empty;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		static internal String GetMaxSupportedVersion ()
		{
			var osVersion = Environment.OSVersion.Version;
			int osMinor = osVersion.Minor;
			int osBuild = osVersion.Build;

			// Returns a class tag such as "net462" or one of the "latest" names. An empty string
			// means no value is defined for this OS, which covers major 5 and unlisted 6.0 or 6.1
			// builds.
			switch( osVersion.Major )
			{
				case 6:
					switch( osMinor )
					{
						case 0:
							if( osBuild == 6002 )
								return "net46";
							return String.Empty;

						case 1:
							if( osBuild == 7601 )
								return MaxVersionLatest;
							return String.Empty;

						case 2:
							return "net462";

						case 3:
							return MaxVersionLatest;
					}
					break;

				case 10:
					switch( osBuild )
					{
						case 10240:
						case 10586:
							return "net462";

						case 14393:
						case 15063:
							return MaxVersionLatest;

						case 16299:
							return MaxVersion16299;
					}
					// Windows 10 builds not listed above fall through to "net481", so a build
					// after 16299 gets a fixed tag rather than a "latest" name.
					return "net481";
			}

			return String.Empty;
		}

		/****************************************************************/

	}
}
