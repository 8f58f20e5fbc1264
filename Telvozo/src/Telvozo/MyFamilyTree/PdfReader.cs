/*
 * Counts and renders PDF pages by calling two static methods found through reflection in
 * Telvozo.Pdfium.dll in the application directory. MethodsLoaded looks them up on first use, and
 * only when OSInfo.RunningOnWin10 is true. If the lookup is skipped or finds nothing, GetBitmaps
 * returns null and GetPageCount returns 0.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Controls;

namespace Telvozo.MyFamilyTree
{
	class PdfReader
	{
		private static MethodInfo methodGetBitmaps;
		private static MethodInfo methodGetPageCount;
		#region static initializer
		static void InitStatic()
		{
			if (!OSInfo.RunningOnWin10)
				return;

			string sPdfiumPath = FoldersManager.ApplicationDirectory;
			if (sPdfiumPath != null)
			{
				string sPdfium = Path.Combine(sPdfiumPath, "Telvozo.Pdfium.dll");
				// The DLL is loaded only when CertificateValidator.CertificateMatches accepts its
				// path and the file exists.
				if (CertificateValidator.CertificateMatches(sPdfium))
				{
					if (!File.Exists(sPdfium))
						return;

					Assembly assPdfium = Assembly.LoadFrom(sPdfium);
					Type typePdfium = assPdfium.GetType("Telvozo.Pdfium.PdfiumNative");
					
					methodGetBitmaps = typePdfium.GetMethod("GetBitmaps", new Type[] { typeof(object), typeof(int), typeof(int) });
					methodGetPageCount = typePdfium.GetMethod("GetPageCount", new Type[] { typeof(object) });
				}
			}
		}

		private static bool MethodsLoaded
		{
			get
			{
				// As long as either method is still null, InitStatic runs again on every access.
				if (methodGetBitmaps == null || methodGetPageCount == null)
					InitStatic();
				return methodGetBitmaps != null && methodGetPageCount != null;
			}
		}
		#endregion

		internal static List<Image> GetBitmaps(object buffer, int nWidth, int nHeight)
		{
			if (!OSInfo.RunningOnWin10) return null;
			if (MethodsLoaded)
				return (List<Image>)methodGetBitmaps.Invoke(null, new object[] { buffer, nWidth, nHeight });

			return null;
		}
		internal static int GetPageCount(object buffer)
		{
			if (OSInfo.RunningOnWin10)
				if (MethodsLoaded)
					return (int)methodGetPageCount.Invoke(null, new object[] { buffer });
			return 0;
		}
	}
}
