/*
 * Adds and removes OneDrive Files-On-Demand attributes on an existing file by calling two methods
 * loaded by reflection from an assembly in the application directory. The methods are found lazily
 * through AreAttributeMethodsLoaded and cached in static fields, and loading is retried while
 * either one is missing. Each public entry point first checks OSInfo.RunningOnVista, then checks
 * that the path names an existing file, then checks that both methods are loaded. Only after all
 * three checks does it invoke the methods with the path as their single argument.
 */
using Localization3;
using MessageBox;
using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows;

namespace Telvozo.MyFamilyTree
{
	// small helper class for addition and removal of OneDrive Files-On-Demand attributes
	internal class OneDriveFilesOnDemandHelper
	{
		/// <summary>
		/// Null until LoadAttributeMethods finds it. It is invoked with a null target, so it must
		/// be a static method that takes one object and returns a bool.
		/// </summary>
		private static MethodInfo methodToAddAttribute;

		/// <summary>
		/// Creates the folder of the given file when it does not exist yet.
		/// </summary>
		internal static void MakeDirectory(string fileName)
		{
			string folder = Path.GetDirectoryName(fileName);
			// GetDirectoryName gives null or an empty string for a bare file name or a root path,
			// and then no folder is created.
			if (!string.IsNullOrEmpty(folder))
				Directory.CreateDirectory(folder);
		}
		private static MethodInfo methodToRemoveAttribute;

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void LoadAttributeMethods()
		{
			if (!OSInfo.RunningOnVista)
				return;

			string appDataFilesOnDemandDir = FoldersManager.ApplicationDirectory;
			if (appDataFilesOnDemandDir == null)
				return;

			// The assembly's file name comes from the string table. The assembly is loaded only if
			// CertificateValidator.CertificateMatches accepts the file and the file exists.
			string methodFile = Path.Combine(appDataFilesOnDemandDir, StringTable.Get(16086));
			if (!CertificateValidator.CertificateMatches(methodFile))
				return;
			if (!File.Exists(methodFile))
				return;

			Type helperType = Assembly.LoadFrom(methodFile).GetType(StringTable.Get(16208));
			// If either method is not found, its field stays null and AreAttributeMethodsLoaded
			// reports false.
			methodToAddAttribute = helperType.GetMethod(StringTable.Get(139968), new Type[] { typeof(object) });
			methodToRemoveAttribute = helperType.GetMethod(StringTable.Get(140002), new Type[] { typeof(object) });
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool TryRemoveOneDriveFilesOnDemandAttribute(object where)
		{
			// Returns true when RunningOnVista is false, so callers go on as if removal had
			// worked. It returns false for a missing file or when the methods cannot be loaded.
			if (!OSInfo.RunningOnVista)
				return true;

			if (!IsExistingFile(where))
				return false;

			if (!AreAttributeMethodsLoaded)
				return false;

			var arguments = new object[] { where };
			bool result = (bool)methodToRemoveAttribute.Invoke(null, arguments);
			if (!result)
			{
				WPFMessageBox.Show(Telvozo.MyFamilyTreeLocalization.Properties.Resources.Dialogs_OneDriveFileUnavailable, Telvozo.MyFamilyTreeLocalization.Properties.Resources.Dialogs_ProblemOpeningFile, MessageBoxButton.OK, MessageBoxImage.Exclamation);
			}

			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ModifyOneDriveFilesOnDemandAttributes(object where)
		{
			if (!OSInfo.RunningOnVista)
				return;
			if (!IsExistingFile(where))
				return;
			if (!AreAttributeMethodsLoaded)
				return;

			var arguments = new object[] { where };
			// Remove runs only after add returns true. A false from either call falls back to
			// IOHelper.ForceSetNormal on the path.
			bool result = (bool)methodToAddAttribute.Invoke(null, arguments);
			if (result)
				result = (bool)methodToRemoveAttribute.Invoke(null, arguments);

			if (!result)
				IOHelper.ForceSetNormal((string)where);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static bool IsExistingFile(object where)
		{
			// A non-string argument throws InvalidCastException here. Null or whitespace paths
			// count as missing.
			if (string.IsNullOrWhiteSpace((string)where) || !File.Exists((string)where))
				return false;

			return true;
		}

		private static bool AreAttributeMethodsLoaded
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// Runs the load again on every access while either handle is still null.
				if (methodToAddAttribute == null || methodToRemoveAttribute == null)
					LoadAttributeMethods();

				return methodToAddAttribute != null && methodToRemoveAttribute != null;
			}
		}

	} // closes OneDriveFilesOnDemandHelper - small helper class for addition and removal of OneDrive Files-On-Demand attributes
} // closes MyFamilyTree
