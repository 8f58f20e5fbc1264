/*
 * Wraps WIA COM automation for scanning and photo printing, with a fallback to shell print verbs.
 * TryInitializeWia probes WIA once and caches the result, and each entry point checks it first.
 * AcquireScannedFile goes through TryConnectScanner, shows the acquire dialog and saves the image
 * to a cache path. PrintPhotos and PrintFile put paths into a WIA vector and open the photo
 * printing wizard. Around each dialog, the view manager is switched to FileDialogShow and restored
 * to DefaultControls in a finally block, and failures come back as false, an empty string or
 * nothing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Printing;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using MessageBox;

namespace ScannerInterop
{
	internal abstract class ScannerDialogs
	{
		/// <summary>
		/// Null until the first probe; after that it keeps the result, and WIA is not probed again.
		/// </summary>
		private static bool? wiaAvailable;

		internal static bool TryInitializeWia()
		{
			bool? flag = ScannerDialogs.wiaAvailable;
			bool result;
			if (flag != null)
			{
				result = flag.GetValueOrDefault();
			}
			else
			{
				try
				{
					// Every listed class must be creatable; any exception marks WIA unavailable.
					// Each instance is released at once, because only whether it can be created
					// matters.
					Type typeFromCLSID = Type.GetTypeFromCLSID(new Guid(Localization3.StringTable.cwao(267772)));
					Marshal.ReleaseComObject((WIA.CommonDialog)Activator.CreateInstance(typeFromCLSID));
					Marshal.ReleaseComObject((WIA.DeviceManager)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid(Localization3.StringTable.cwao(267848)))));
					Marshal.ReleaseComObject((WIA.ImageFile)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid(Localization3.StringTable.cwao(267924)))));
					Marshal.ReleaseComObject((WIA.ImageProcess)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid(Localization3.StringTable.cwao(268000)))));
					Marshal.ReleaseComObject((WIA.Vector)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid(Localization3.StringTable.cwao(268076)))));
					Marshal.ReleaseComObject((WIA.Rational)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid(Localization3.StringTable.cwao(268152)))));
					ScannerDialogs.wiaAvailable = new bool?(true);
				}
				catch
				{
					ScannerDialogs.wiaAvailable = new bool?(false);
				}
				result = ScannerDialogs.wiaAvailable.GetValueOrDefault();
			}
			return result;
		}

		internal static bool TryConnectScanner()
		{
			if (!ScannerDialogs.TryInitializeWia())
			{
				return false;
			}
			IEnumerator enumerator = null;
			try
			{
				enumerator = ((WIA.DeviceManager)Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid(Localization3.StringTable.cwao(267848))))).DeviceInfos.GetEnumerator();
				while (enumerator.MoveNext())
				{
					WIA.DeviceInfo deviceInfo = (WIA.DeviceInfo)enumerator.Current;
					// Only the first scanner-type device is tried; if connecting to it throws, the
					// method returns false without looking at later devices.
					if (deviceInfo.Type == WIA.WiaDeviceType.ScannerDeviceType)
					{
						try
						{
							deviceInfo.Connect();
							return true;
						}
						catch
						{
							return false;
						}
					}
				}
			}
			finally
			{
				// Runs even on the early returns inside the loop, so the enumerator is disposed
				// whenever it implements IDisposable.
				IDisposable disposable = enumerator as IDisposable;
				if (disposable != null)
				{
					disposable.Dispose();
				}
			}
			return false;
		}

		internal static string AcquireScannedFile()
		{
			if (!ScannerDialogs.TryConnectScanner())
			{
				// Without a connected scanner, the user sees the message box and callers get an
				// empty string, the same as for a cancelled or failed scan.
				WPFMessageBox.Show(Telvozo.MyFamilyTreeLocalization.Properties.Resources.Dialogs_NoScannerConnected, Telvozo.MyFamilyTreeLocalization.Properties.Resources.Dialogs_Scanner, MessageBoxButton.OK, MessageBoxImage.Hand);
				return string.Empty;
			}
			string result;
			try
			{
				WIA.CommonDialog commonDialog = (WIA.CommonDialog)Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid(Localization3.StringTable.cwao(267772))));
				// Set before the dialog opens; the finally block restores DefaultControls whether
				// the scan succeeds, returns null or throws.
				App.Views.ViewManager.Instance.CurrentView = App.Views.ViewManager.ViewKind.FileDialogShow;
				WIA.ImageFile file = commonDialog.ShowAcquireImage(WIA.WiaDeviceType.ScannerDeviceType, WIA.WiaImageIntent.UnspecifiedIntent, WIA.WiaImageBias.MaximizeQuality, Localization3.StringTable.cwao(268228), false, true, false);
				string text;
				if (file == null)
				{
					result = string.Empty;
				}
				else
				{
					// The image is saved to the resolved cache entry path, and that path is
					// returned to the caller.
					text = FileCaching.AppStorage.ResolveCacheEntryPath(Localization3.StringTable.cwao(60008), true);
					file.SaveFile(text);
					result = text;
				}
			}
			catch
			{
				result = string.Empty;
			}
			finally
			{
				App.Views.ViewManager.Instance.CurrentView = App.Views.ViewManager.ViewKind.DefaultControls;
			}
			return result;
		}

		internal static void PrintPhotos(IEnumerable<string> files)
		{
			bool flag = !ScannerDialogs.TryInitializeWia();
			if (!flag)
			{
				WIA.CommonDialog commonDialog = (WIA.CommonDialog)Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid(Localization3.StringTable.cwao(267772))));
				WIA.Vector vector = (WIA.Vector)Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid(Localization3.StringTable.cwao(268308))));
				foreach (string text in files)
				{
					WIA.Vector vector2 = vector;
					object value = text;
					((WIA.IVector)vector2).Add(ref value, 0);
				}
				// An empty file list opens no wizard and leaves the view unchanged.
				if (vector.Count > 0)
				{
					// Any exception from the wizard is swallowed; the finally block still restores
					// the view.
					try
					{
						App.Views.ViewManager.Instance.CurrentView = App.Views.ViewManager.ViewKind.FileDialogShow;
						WIA.CommonDialog commonDialog2 = commonDialog;
						object value = vector;
						commonDialog2.ShowPhotoPrintingWizard(ref value);
					}
					catch
					{
					}
					finally
					{
						App.Views.ViewManager.Instance.CurrentView = App.Views.ViewManager.ViewKind.DefaultControls;
					}
				}
			}
		}

		internal static void PrintFile(object file)
		{
			// The WIA wizard is used only when WIA is available, the file exists and
			// IsPrimaryExtension accepts it; anything else falls through to the shell verb path.
			if (ScannerDialogs.TryInitializeWia() && File.Exists((string)file) && FileExtensions.FileExtensionFilter.IsPrimaryExtension(file))
			{
				WIA.CommonDialog commonDialog = (WIA.CommonDialog)Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid(Localization3.StringTable.cwao(267772))));
				WIA.Vector vector = (WIA.Vector)Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid(Localization3.StringTable.cwao(268308))));
				object value = file;
				((WIA.IVector)vector).Add(ref value, 0);
				try
				{
					App.Views.ViewManager.Instance.CurrentView = App.Views.ViewManager.ViewKind.FileDialogShow;
					value = vector;
					commonDialog.ShowPhotoPrintingWizard(ref value);
				}
				catch
				{
				}
				finally
				{
					App.Views.ViewManager.Instance.CurrentView = App.Views.ViewManager.ViewKind.DefaultControls;
				}
				// Returns here so the shell fallback does not also print the file.
				return;
			}
			string path = (string)file;
			ProcessStartInfo processStartInfo = new ProcessStartInfo(path);
			// If the file's type registers neither verb, nothing is printed.
			if (!processStartInfo.Verbs.Contains(Localization3.StringTable.cwao(268384), StringComparer.OrdinalIgnoreCase) && !processStartInfo.Verbs.Contains(Localization3.StringTable.cwao(268398), StringComparer.OrdinalIgnoreCase))
			{
				return;
			}
			// The preferred verb follows IsPrimaryExtension; if the file's type lacks it, the
			// other verb is used. For example, a primary-extension file whose type registers only
			// the second verb is printed with the second verb.
			string verb = FileExtensions.FileExtensionFilter.IsPrimaryExtension(path) ? Localization3.StringTable.cwao(268384) : Localization3.StringTable.cwao(268398);
			if (!processStartInfo.Verbs.Contains(verb, StringComparer.OrdinalIgnoreCase))
			{
				verb = verb == Localization3.StringTable.cwao(268384) ? Localization3.StringTable.cwao(268398) : Localization3.StringTable.cwao(268384);
			}
			PrintDialog printDialog = new PrintDialog();
			// The print dialog is shown, and its chosen queue name is used, only for the second
			// verb; cancelling it aborts the print.
			if (verb == Localization3.StringTable.cwao(268398))
			{
				if (printDialog.ShowDialog() != true)
				{
					return;
				}
				// The chosen queue's full name is put between two copies of a table string and
				// passed as the argument.
				processStartInfo.Arguments = string.Concat(new string[]
				{
					Localization3.StringTable.cwao(22276),
					printDialog.PrintQueue.FullName,
					Localization3.StringTable.cwao(22276)
				});
			}
			processStartInfo.Verb = verb;
			// Verb has effect only with UseShellExecute true, which is why both are set together
			// here.
			processStartInfo.UseShellExecute = true;
			processStartInfo.CreateNoWindow = true;
			processStartInfo.ErrorDialog = false;
			processStartInfo.WindowStyle = ProcessWindowStyle.Minimized;
			App.Launching.ProcessLauncher.StartWithInfo(processStartInfo);
		}
	}
}
