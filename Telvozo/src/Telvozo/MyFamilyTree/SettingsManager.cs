/*
 * Loads, resets, upgrades and saves the user settings of this assembly and of the localization
 * assembly, and recovers from corrupt configuration files by deleting them. LoadSettings first
 * probes the user configuration, then either resets everything when Control is held or upgrades
 * when UpdateSettings is set. Every file operation runs under a MutexLock named after the class.
 * Each ConfigurationErrorsException handler deletes the reported file and prunes per-version
 * settings folders.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;
using Telvozo.MyFamilyTreeLocalization;

namespace Telvozo.MyFamilyTree {
	// /// <summary>
	// /// Provides methods to access and save settings.
	// /// </summary>
    internal static class SettingsManager {
		// /// <summary>
		// /// Loads the settings. They are reset if the <see cref="ModifierKeys.Control"/> modifier is pressed and
		// /// upgraded if <see cref="Properties.Settings.Default.UpdateSettings"/> is <b>true</b>.
		// /// </summary>
	    [MethodImpl(MethodImplOptions.NoInlining)]
		internal static void LoadSettings() {
			checked {
				// Probing first lets a corrupt file be deleted before the reset or upgrade below
				// reads it.
				TryLoadUserSettingsWithoutResetting();
				// Keyboard.Modifiers is read at this moment, so holding Control during start-up
				// takes the reset path and skips the upgrade.
				if ((ModifierKeys.Control & GetModifierKeysState()) > ModifierKeys.None) {
					ResetAllSettings();
					return;
				}

				if (Properties.Settings.Default.UpdateSettings) {
					UpgradeSettings();
					// After an upgrade the permissions dialog is shown again and both opt-in
					// features start disabled until the user confirms them.
					Properties.Settings.Default.PermissionsFirstRun = true;
					Properties.Settings.Default.Permissions_EnableAutoUpdateCheck = false;
					Properties.Settings.Default.Permissions_EnableMapsGeocoding = false;
				}
			}
		}

		// /// <summary>
		// /// Shows the permissions dialog on the first run.
		// /// </summary>
	    [MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ShowPermissionsDialog() {
			checked {
				// The flag is cleared at the end of this method, so the dialog appears once until
				// LoadSettings sets the flag again.
				if (!Properties.Settings.Default.PermissionsFirstRun) {
					return;
				}

				// Application.Current must exist with a main window before this is called.
				PermissionsDialogWindow permissionsDialogWindow = new PermissionsDialogWindow {
					Owner = Application.Current.MainWindow
				};
				permissionsDialogWindow.ShowDialog();

				// Under UWP the in-app update check and its pending-update flags are turned off
				// whatever the dialog chose.
				if (OSInfo.IsRunningAsUwp) {
					Properties.Settings.Default.Permissions_EnableAutoUpdateCheck = false;
					Properties.Settings.Default.ApplicationUpdateAvailable = false;
					Properties.Settings.Default.LanguagePackUpdateAvailable = false;
				}

				Properties.Settings.Default.PermissionsFirstRun = false;
				Properties.Settings.Default.SettingsId = Guid.NewGuid().ToString();
			}
		}

		// /// <summary>
		// /// Resets all settings.
		// /// </summary>
	    [MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ResetAllSettings() {
			checked {
				// Pruning runs before Reset and again if Reset reports a broken file, after that
				// file is deleted.
				TryResetCorruptUserSettings();
				try {
					using (MutexLock mutexLock = new MutexLock(nameof(SettingsManager), -1)) {
						Properties.Settings.Default.Reset();
						Telvozo.MyFamilyTreeLocalization.Properties.Settings.Default.Reset();
					}
				} catch (ConfigurationErrorsException ex) {
					if (!string.IsNullOrWhiteSpace(ex.Filename)) {
						IOHelper.DeleteFile(ex.Filename);
						TryResetCorruptUserSettings();
					}
				}

				// Clearing UpdateSettings keeps LoadSettings from running an upgrade over the
				// just-reset values.
				Properties.Settings.Default.UpdateSettings = false;
				Properties.Settings.Default.SettingsId = Guid.NewGuid().ToString();
				SaveSettings();
			}
		}

		// /// <summary>
		// /// Saves all settings.
		// /// </summary>
	    [MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SaveSettings() {
			checked {
				try {
					using (new MutexLock(nameof(SettingsManager), -1)) {
						Properties.Settings.Default.Save();
						Telvozo.MyFamilyTreeLocalization.Properties.Settings.Default.Save();
					}
				} catch (ConfigurationErrorsException ex) {
					// After a failed save, the corrupt file is deleted but the save is not
					// retried, so the current values stay unwritten.
					if (!string.IsNullOrWhiteSpace(ex.Filename)) {
						IOHelper.DeleteFile(ex.Filename);
						TryResetCorruptUserSettings();
					}
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void TryLoadUserSettingsWithoutResetting() {
			checked {
				try {
					using (new MutexLock(nameof(SettingsManager), -1)) {
						// Opening the per-user configuration makes a corrupt file surface here as
						// ConfigurationErrorsException, which carries its path.
						ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.PerUserRoamingAndLocal);
					}
				} catch (ConfigurationErrorsException ex) {
					if (!string.IsNullOrWhiteSpace(ex.Filename)) {
						IOHelper.DeleteFile(ex.Filename);
						TryResetCorruptUserSettings();
					}
				}

				try {
					// Reading one property loads the settings; any exception is treated as
					// corruption.
					_ = Properties.Settings.Default.UpdateSettings;
				} catch {
					TryResetCorruptUserSettings();
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void UpgradeSettings() {
			checked {
				try {
					using (MutexLock mutexLock = new MutexLock(nameof(SettingsManager), -1)) {
						Properties.Settings.Default.Upgrade();
						Telvozo.MyFamilyTreeLocalization.Properties.Settings.Default.Upgrade();
					}
				} catch (ConfigurationErrorsException ex) {
					if (!string.IsNullOrWhiteSpace(ex.Filename)) {
						IOHelper.DeleteFile(ex.Filename);
						TryResetCorruptUserSettings();
					}
				}

				// Cleared and saved even when Upgrade failed, so later starts do not attempt the
				// upgrade again.
				Properties.Settings.Default.UpdateSettings = false;
				SaveSettings();
				TryDeleteOldVersionSettings();
				Logger.Upload();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void TryResetCorruptUserSettings() {
			checked {
				// Both the outer folders and the folders inside them are matched by
				// MyFamilyTree.exe_*, and only inner folders containing MyFamilyTree.exe_8 are
				// deleted.
				string path = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
				path = Path.Combine(path, "TelvozoSoftware");

				using (new MutexLock(nameof(SettingsManager), -1)) {
					string[] directories = Directory.Exists(path) ? Directory.GetDirectories(path, "MyFamilyTree.exe_*") : new string[0];
					foreach (string each in directories) {
						string[] directories2 = Directory.GetDirectories(each, "MyFamilyTree.exe_*");
						foreach (string each2 in directories2.Where((string settingsFolder) => settingsFolder.Contains("MyFamilyTree.exe_8"))) {
							IOHelper.DeleteFolder(each2, true);
						}

						// Try deleting empty directories
						string[] directories3 = Directory.GetDirectories(each, "MyFamilyTree.exe_*");
						// An outer folder counts as empty when it has no matching subfolders, even
						// if it still holds files.
						if (!directories3.Any()) {
							IOHelper.DeleteFolder(each, true);
						}
					}
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void TryDeleteOldVersionSettings() {
			string path = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
			path = Path.Combine(path, "TelvozoSoftware");
			Version version = Assembly.GetExecutingAssembly().GetName().Version;

			string versionString = string.Format(LocalizationManager.CurrentUICulture, "MyFamilyTree.exe_{0}.{1}.{2}", version.Major, version.Minor, version.Build, version.Revision);

			using (new MutexLock(nameof(SettingsManager), -1)) {
				string[] directories = Directory.Exists(path) ? Directory.GetDirectories(path, "MyFamilyTree.exe_*") : new string[0];
				foreach (string each in directories) {
					string[] directories2 = Directory.GetDirectories(each, "MyFamilyTree.exe_*");
					// Removes inner folders containing MyFamilyTree.exe_8 whose path does not
					// contain the running version's string.
					foreach (string each2 in directories2.Where((string settingsFolder) => !settingsFolder.Contains(versionString)).Where((string settingsFolder) => settingsFolder.Contains("MyFamilyTree.exe_8"))) {
						IOHelper.DeleteFolder(each2, true);
					}

					// Try deleting empty directories
					string[] directories3 = Directory.GetFileSystemEntries(each);
					// Here any remaining file or folder keeps the outer folder from being deleted.
					if (!directories3.Any()) {
						IOHelper.DeleteFolder(each, true);
					}
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static ModifierKeys GetModifierKeysState() {
			return Keyboard.Modifiers;
		}
	}
}
