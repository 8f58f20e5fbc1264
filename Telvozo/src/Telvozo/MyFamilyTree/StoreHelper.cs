/*
 * Gets the package family name for the current process. It calls a static method on
 * Telvozo.MicrosoftStore.ApplicationActivation, loaded through reflection from Telvozo.Pdfium.dll
 * in the application directory. MethodLoaded does the lookup on first use, and only when
 * OSInfo.RunningOnWin10 is true. In every other case the result is an empty string.
 */
using System;
using System.IO;
using System.Reflection;

namespace Telvozo.MyFamilyTree
{
	class StoreHelper
	{
		private static MethodInfo methodGetApplicationPackageFamilyNameForCurrentProcess;

		#region static initializer
		static void InitStatic()
		{
			if (!OSInfo.RunningOnWin10) return;

			string sPdfiumPath = FoldersManager.ApplicationDirectory;
			if (sPdfiumPath != null)
			{
				string sPdfium = Path.Combine(sPdfiumPath, "Telvozo.Pdfium.dll");
				if (CertificateValidator.CertificateMatches(sPdfium))
				{
					if (!File.Exists(sPdfium))
						return;

					Assembly assMicrosoftStore = Assembly.LoadFrom(sPdfium);
					Type typePdfium = assMicrosoftStore.GetType("Telvozo.MicrosoftStore.ApplicationActivation");
					// The lookup matches only an overload that takes one string parameter. If none
					// exists, the field stays null and InitStatic runs again on the next access.
					methodGetApplicationPackageFamilyNameForCurrentProcess = typePdfium.GetMethod("GetApplicationPackageFamilyNameForCurrentProcess", new Type[] { typeof(string) });
				}
			}
		}

		private static bool MethodLoaded
		{
			get
			{
				if (methodGetApplicationPackageFamilyNameForCurrentProcess == null)
					InitStatic();
				return methodGetApplicationPackageFamilyNameForCurrentProcess != null;
			}
		}
		#endregion

		internal static string GetApplicationPackageFamilyNameForCurrentProcess(object context)
		{
			if (!OSInfo.RunningOnWin10) return string.Empty;
			if (MethodLoaded)
				return (string)methodGetApplicationPackageFamilyNameForCurrentProcess.Invoke(null, new object[] { string.Empty });

			return string.Empty;
		}
	}
}
