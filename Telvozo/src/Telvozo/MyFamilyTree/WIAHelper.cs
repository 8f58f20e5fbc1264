/*
 * Works with Windows Image Acquisition COM objects created by CLSID to check that WIA is usable,
 * find a scanner, scan an image to a file and print images. IsTwainOrWiaAvailable gates every
 * other method. IsScannerAvailable builds on it, and GetScannerOutputFile builds on
 * IsScannerAvailable. An empty string means no scanned file. Printing uses the WIA photo printing
 * wizard when it can. Otherwise it falls back to starting the file with a shell print verb.
 */
using Localization3;
using MessageBox;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;

namespace Telvozo.MyFamilyTree
{
	// small helper class for scanning
	internal static class WIAHelper
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool IsTwainOrWiaAvailable()
		{
			try
			{
				// Any failure to create or cast one of the six objects throws and ends in the
				// catch, which returns false. Each instance is released at once, because the
				// method only tests whether the objects can be created.
				Marshal.ReleaseComObject((WIA.CommonDialog)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("{2E06D995-F0D3-4e2e-BDFA-00FD2629B281}")))); //WIA.CommonDialog
				Marshal.ReleaseComObject((WIA.DeviceManager)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("{2E06D996-F0D3-4e2e-BDFA-00FD2629B281}")))); //WIA.DeviceManager
				Marshal.ReleaseComObject((WIA.ImageFile)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("{2E06D993-F0D3-4e2e-BDFA-00FD2629B281}")))); //WIA.ImageFile
				Marshal.ReleaseComObject((WIA.ImageProcess)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("{2E06D994-F0D3-4e2e-BDFA-00FD2629B281}")))); //WIA.ImageProcess
				Marshal.ReleaseComObject((WIA.Vector)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("{2E06D999-F0D3-4e2e-BDFA-00FD2629B281}")))); //WIA.Vector
				Marshal.ReleaseComObject((WIA.Rational)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("{2E06D998-F0D3-4e2e-BDFA-00FD2629B281}")))); //WIA.Rational

				return true;
			}
			catch
			{
			}

			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool IsScannerAvailable()
		{
			if (!IsTwainOrWiaAvailable())
				return false;

			var deviceInfos = ((WIA.DeviceManager)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("{2E06D996-F0D3-4e2e-BDFA-00FD2629B281}")))).DeviceInfos; //WIA.DeviceManager

			// The enumerator is driven by hand so that the finally block can dispose it when it
			// implements IDisposable.
			var enumer = deviceInfos.GetEnumerator();
			try
			{
				while (enumer.MoveNext())
				{
					var currentDeviceInfo = (WIA.DeviceInfo)enumer.Current;
					// Only the first scanner-type device decides the result: true if Connect
					// succeeds, false if it throws. Later scanners are never tried.
					if (currentDeviceInfo.Type == WIA.WiaDeviceType.ScannerDeviceType)
					{
						try
						{
							currentDeviceInfo.Connect();
						}
						catch
						{
							return false;
						}
						return true;
					}
				}
			}
			finally
			{
				IDisposable disposable = enumer as IDisposable;
				if (disposable != null)
					disposable.Dispose();
			}

			// Reached when no device in the list is a scanner.
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static string GetScannerOutputFile()
		{
			if (!IsScannerAvailable())
			{
				// Warns the user before returning the empty-string result.
				WPFMessageBox.Show(Telvozo.MyFamilyTreeLocalization.Properties.Resources.Dialogs_NoScannerConnected, Telvozo.MyFamilyTreeLocalization.Properties.Resources.Dialogs_Scanner, MessageBoxButton.OK, MessageBoxImage.Hand);
				return String.Empty;
			}

			try
			{
				WIA.ICommonDialog commonDialog = (WIA.CommonDialog)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("{2E06D995-F0D3-4e2e-BDFA-00FD2629B281}"))); //WIA.CommonDialog
				var imageFile = (WIA.ImageFile)commonDialog.ShowAcquireImage(WIA.WiaDeviceType.ScannerDeviceType, WIA.WiaImageIntent.UnspecifiedIntent, WIA.WiaImageBias.MaximizeQuality, "{B96B3CAF-0728-11D3-9D7B-0000F81EF32E}", false, true, false);
				// A null image means nothing was acquired, and the caller receives an empty
				// string.
				if (imageFile == null)
					return String.Empty;

				// The target path comes from FoldersManager.GenerateRandomFileFullName. An
				// exception while acquiring or saving also returns an empty string.
				string fileOnDisk = FoldersManager.GenerateRandomFileFullName("{17B22D82-4D3B-45e8-9F70-3DEDC08DAA55}");

				imageFile.SaveFile(fileOnDisk);

				return fileOnDisk;
			}
			catch
			{
				return String.Empty;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ShowPhotoPrintingWizard(IEnumerable<string> filesToPrint)
		{
			if (!IsTwainOrWiaAvailable())
				return;

			WIA.CommonDialog commonDialog = (WIA.CommonDialog)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("{2E06D995-F0D3-4e2e-BDFA-00FD2629B281}"))); //WIA.CommonDialog
			WIA.Vector vectorOfImagesToPrint = (WIA.Vector)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("{2E06D999-F0D3-4e2e-BDFA-00FD2629B281}"))); //WIA.Vector
			object item;
			foreach (string imageFile in filesToPrint)
			{
				// Each path is boxed into item because the COM Add method takes its value by ref.
				item = imageFile;
				((WIA.IVector)vectorOfImagesToPrint).Add(ref item, 0);
			}

			// The wizard opens only if at least one file was added. Exceptions it throws are
			// swallowed.
			if (vectorOfImagesToPrint.Count > 0)
			{
				try
				{
					item = vectorOfImagesToPrint;
					commonDialog.ShowPhotoPrintingWizard(ref item);
				}
				catch
				{ }
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ShowPrintDialog(object modifiedImageForPrinting)
		{
			// The WIA wizard is used only when WIA is available and
			// PackagedFile.IsPhotoPrintingFriendly accepts the object. Otherwise the object is
			// cast to a string path for shell printing.
			if (IsTwainOrWiaAvailable() && PackagedFile.IsPhotoPrintingFriendly(modifiedImageForPrinting))
			{
				WIA.CommonDialog commonDialog = (WIA.CommonDialog)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("{2E06D995-F0D3-4e2e-BDFA-00FD2629B281}"))); //WIA.CommonDialog
				WIA.Vector vectorOfImagesToPrint = (WIA.Vector)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("{2E06D999-F0D3-4e2e-BDFA-00FD2629B281}"))); //WIA.Vector
				object item = modifiedImageForPrinting;
				((WIA.IVector)vectorOfImagesToPrint).Add(ref item, 0);

				try
				{
					item = vectorOfImagesToPrint;
					commonDialog.ShowPhotoPrintingWizard(ref item);
				}
				catch
				{ }
				return;
			}

			string fileToOpen = (string)modifiedImageForPrinting;
			var processInfo = new ProcessStartInfo(fileToOpen);

			// Returns without printing unless the file's registered verbs include at least one of
			// the two string-table verbs, compared case-insensitively.
			if (!processInfo.Verbs.Contains(StringTable.Get(140642), StringComparer.OrdinalIgnoreCase)
				&& !processInfo.Verbs.Contains(StringTable.Get(140656), StringComparer.OrdinalIgnoreCase))
			{
				return;
			}

			// A primary extension selects the first verb. Any other extension selects the second
			// verb, which first asks for a printer. Cancelling that dialog stops printing.
			// Otherwise the chosen queue's full name, wrapped on both sides in string-table text
			// 128840, becomes the process arguments.
			string verb = FileExtensions.FileExtensionFilter.IsPrimaryExtension(fileToOpen) ? StringTable.Get(140642) : StringTable.Get(140656);
			var printDialog = new PrintDialog();

			if (verb == StringTable.Get(140656))
			{
				bool? dialogResult = printDialog.ShowDialog();
				if (dialogResult != true)
					return;

				processInfo.Arguments = StringTable.Get(128840) + printDialog.PrintQueue.FullName + StringTable.Get(128840);
			}

			processInfo.Verb = verb;
			// Verbs take effect only with shell execution. The process starts minimized, with no
			// error dialog, through ProcessHelper.StartProcess.
			processInfo.UseShellExecute = true;
			processInfo.CreateNoWindow = true;
			processInfo.ErrorDialog = false;
			processInfo.WindowStyle = ProcessWindowStyle.Minimized;

			ProcessHelper.StartProcess(processInfo);
		}
	} // closes WIAHelper - small helper class for scanning
}
