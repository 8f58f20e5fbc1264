using System.Linq;
using Microsoft.Win32;

namespace Core.Registry
{
	/// <summary>
	/// Provides installation details of the program.
	/// </summary>
	internal abstract class RegistryProbe
	{
		private static readonly string rootPath;
		private static readonly int buildNumber;

		public static string GetRootPath()
		{
			return rootPath;
		}

		internal static int GetBuildNumber()
		{
			return buildNumber;
		}

		/// <summary>
		/// Detects whether an installed product whose registry key name matches the given name is listed.
		/// </summary>
		static bool DetectComponents(string version)
		{
			// Key.Name is the full registry path of the subkey, so only a version given as that
			// full path can match.
			using (RegistryKey installedComponents = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\Classes\Installer\Products"))
				if (installedComponents != null)
					return (from instComp in installedComponents.GetSubKeyNames()
							   select installedComponents.OpenSubKey(instComp)).Where(key => key != null).Select(key => new { key, version = key.Name }).Where(a => a.version == version).Select(a => a.key.GetSubKeyNames()).ToList().Any();
			// A missing Products key means nothing is registered, so the result is false.
			return false;
		}
	}
}
