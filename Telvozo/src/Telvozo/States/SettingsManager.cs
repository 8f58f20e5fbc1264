/*
 * Loads, upgrades, resets and saves the application and localization user settings, and asks the
 * permission questions on first run. LoadSettings drives start-up: it probes the user config for
 * corruption, resets everything if Control is held, and otherwise upgrades once after a version
 * change. Every config open, reset, save or upgrade, and every folder deletion, runs inside a
 * MutexLock built from the same lookup key. A ConfigurationErrorsException that names a file leads
 * to that file being deleted and the settings folders being wiped. The one-call methods at the end
 * expose single steps and properties through object-typed parameters.
 */
using System;
using System.IO;
using System.Linq;
using System.Configuration;
using System.Reflection;
using System.Runtime.CompilerServices;

using System.Windows;
using System.Windows.Input;

using Telvozo.Services;
using Telvozo.MyFamilyTree;

using AppSettings = Telvozo.MyFamilyTree.Properties.Settings;
using LocalizationSettings = Telvozo.MyFamilyTreeLocalization.Properties.Settings;

namespace Telvozo.States
{
    internal static class SettingsManager
    {
        /// <summary>
        /// The probe runs first so that a corrupt user config is deleted before UpdateSettings is
        /// read without a guard further down.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void LoadSettings()
        {
            TryLoadUserSettingsWithoutResetting();

            // Holding Control while this runs discards all user settings. The upgrade path is
            // skipped because ResetAllSettings already clears UpdateSettings.
            if ((Keyboard.Modifiers & ModifierKeys.Control) > 0)
            {
                ResetAllSettings();
                return;
            }

            // UpgradeSettings clears this flag and saves it, so the block below runs only once
            // until the flag is set again.
            if (!AppSettings.Default.UpdateSettings)
                return;

            // UpgradeSettings copies values from the previous version's file, which would bring back the
            // old permission answers, so those answers are overwritten after it.
            UpgradeSettings();
            // Forcing the first-run flag makes ShowPermissionsDialog ask the permission questions again after
            // every upgrade.
            AppSettings.Default.PermissionsFirstRun = true;
            // Both permissions stay off until the dialog records the user's answer.
            AppSettings.Default.Permissions_EnableAutoUpdateCheck = false;
            AppSettings.Default.Permissions_EnableMapsGeocoding = false;
        }

        /// <summary>
        /// Acts only while PermissionsFirstRun is set. ShowDialog blocks until the window closes,
        /// and setting the main window as owner ties the dialog to it. The changes made here stay
        /// in memory until SaveSettings runs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ShowPermissionsDialog()
        {
            if (!AppSettings.Default.PermissionsFirstRun)
                return;

            PermissionsDialogWindow tCurrentWindowClass = new PermissionsDialogWindow();
            tCurrentWindowClass.Owner = Application.Current.MainWindow;
            tCurrentWindowClass.ShowDialog();

            // Under UWP, the auto-update check and both update-available flags are forced off,
            // whatever the dialog set.
            if (global::MyFamilyTree.Identifiers.ListenerBridgeID.IsRunningAsUwp)
            {
                AppSettings.Default.Permissions_EnableAutoUpdateCheck = false;
                AppSettings.Default.ApplicationUpdateAvailable = false;
                AppSettings.Default.LanguagePackUpdateAvailable = false;
            }

            // Clearing the flag stops the dialog from showing again, and each time the questions
            // are answered a new SettingsId is issued.
            AppSettings.Default.PermissionsFirstRun = false;
            AppSettings.Default.SettingsId = Guid.NewGuid().ToString();
        }

        /// <summary>
        /// Wipes the settings folders first, then resets both settings objects to their defaults
        /// under the lock.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ResetAllSettings()
        {
            TryResetCorruptUserSettings();

            try
            {
                using (Telvozo.MyFamilyTree.MutexLock tDecoratorBrokerClass = new Telvozo.MyFamilyTree.MutexLock((string)RegisterDistributedPrinter(149166), -1))
                {
                    AppSettings.Default.Reset();
                    LocalizationSettings.Default.Reset();
                }
            }
            catch (ConfigurationErrorsException tErrorHandlingException)
            {
                // Only an exception that names a file is handled here. One without a file name is
                // swallowed, and the reset goes on with whatever is in memory.
                if (!string.IsNullOrWhiteSpace(tErrorHandlingException.Filename))
                {
                    FileSystemHelper.DeleteFile(tErrorHandlingException.Filename);
                    TryResetCorruptUserSettings();
                }
            }

            // Clearing UpdateSettings stops the next LoadSettings from calling Upgrade and copying
            // old-version values back over the reset. The reset state gets a fresh SettingsId and
            // is written at once.
            AppSettings.Default.UpdateSettings = false;
            AppSettings.Default.SettingsId = Guid.NewGuid().ToString();
            SaveSettings();
        }

        /// <summary>
        /// Writes both settings objects under the lock. If the save fails on a corrupt config file,
        /// that file and the settings folders are removed and the save is not attempted again, so
        /// the current values reach disk only on a later save.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SaveSettings()
        {
            try
            {
                using (Telvozo.MyFamilyTree.MutexLock tDecoratorBrokerClass = new Telvozo.MyFamilyTree.MutexLock((string)RegisterDistributedPrinter(149166), -1))
                {
                    AppSettings.Default.Save();
                    LocalizationSettings.Default.Save();
                }
            }
            catch (ConfigurationErrorsException tErrorHandlingException)
            {
                if (!string.IsNullOrWhiteSpace(tErrorHandlingException.Filename))
                {
                    FileSystemHelper.DeleteFile(tErrorHandlingException.Filename);
                    TryResetCorruptUserSettings();
                }
            }
        }

        /// <summary>
        /// Probes the user config without calling Reset. Opening the per-user roaming and local
        /// configuration parses those files, and a ConfigurationErrorsException there means one of
        /// them is malformed. The opened object is not used afterwards.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void TryLoadUserSettingsWithoutResetting()
        {
            System.Configuration.Configuration tConfiguration = null;
            try
            {
                using (Telvozo.MyFamilyTree.MutexLock tDecoratorBrokerClass = new Telvozo.MyFamilyTree.MutexLock((string)RegisterDistributedPrinter(149166), -1))
                {
                    tConfiguration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.PerUserRoamingAndLocal);
                }
            }
            catch (ConfigurationErrorsException tErrorHandlingException)
            {
                if (!string.IsNullOrWhiteSpace(tErrorHandlingException.Filename))
                {
                    FileSystemHelper.DeleteFile(tErrorHandlingException.Filename);
                    TryResetCorruptUserSettings();
                }
            }

            // Reading any property forces AppSettings.Default to load its values. If that throws
            // anything, the settings folders are wiped.
            try
            {
                bool tUpdateSettings = AppSettings.Default.UpdateSettings;
            }
            catch
            {
                TryResetCorruptUserSettings();
            }
        }

        /// <summary>
        /// Upgrade copies values from the previous version's user config into both settings
        /// objects. The flag is then cleared and saved before the old version's folders are
        /// deleted, so the migrated values are already written under the current version's path,
        /// which the deletion keeps.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void UpgradeSettings()
        {
            try
            {
                using (Telvozo.MyFamilyTree.MutexLock tDecoratorBrokerClass = new Telvozo.MyFamilyTree.MutexLock((string)RegisterDistributedPrinter(149166), -1))
                {
                    AppSettings.Default.Upgrade();
                    LocalizationSettings.Default.Upgrade();
                }
            }
            catch (ConfigurationErrorsException tErrorHandlingException)
            {
                if (!string.IsNullOrWhiteSpace(tErrorHandlingException.Filename))
                {
                    FileSystemHelper.DeleteFile(tErrorHandlingException.Filename);
                    TryResetCorruptUserSettings();
                }
            }

            AppSettings.Default.UpdateSettings = false;
            SaveSettings();
            TryDeleteOldVersionSettings();
            // Logger.Upload runs after every upgrade attempt, including one whose Upgrade call
            // failed.
            Telvozo.MyFamilyTree.Logger.Upload();
        }

        /// <summary>
        /// Deletes every product folder, whatever its version, under each company folder inside the
        /// looked-up folder of LocalApplicationData. Only folders whose path contains the looked-up
        /// marker string are removed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void TryResetCorruptUserSettings()
        {
            string tBasePath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            tBasePath = Path.Combine(tBasePath, (string)RegisterDistributedPrinter(149186));

            using (Telvozo.MyFamilyTree.MutexLock tDecoratorBrokerClass = new Telvozo.MyFamilyTree.MutexLock((string)RegisterDistributedPrinter(149166), -1))
            {
                foreach (string tCompanyPath in Directory.GetDirectories(tBasePath, (string)RegisterDistributedPrinter(53806)))
                {
                    foreach (string tProductPath in Directory.GetDirectories(tCompanyPath, (string)RegisterDistributedPrinter(53806)).Where(x => x.Contains((string)RegisterDistributedPrinter(155876))))
                    {
                        FileSystemHelper.DeleteFolder(tProductPath, true);
                    }

                    // A company folder that is left with no subfolders is removed as well.
                    if (!Directory.GetDirectories(tCompanyPath, (string)RegisterDistributedPrinter(53806)).Any())
                        FileSystemHelper.DeleteFolder(tCompanyPath, true);
                }
            }
        }

        /// <summary>
        /// Like TryResetCorruptUserSettings, but it keeps folders whose path contains the current version string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void TryDeleteOldVersionSettings()
        {
            string tBasePath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            tBasePath = Path.Combine(tBasePath, (string)RegisterDistributedPrinter(149186));
            Version tVersion = Assembly.GetExecutingAssembly().GetName().Version;
            string tCurrentVersion = string.Format((IFormatProvider)Telvozo.MyFamilyTreeLocalization.LocalizationManager.CurrentUICulture, (string)RegisterDistributedPrinter(149228), tVersion.Major, tVersion.Minor, tVersion.Build, tVersion.Revision);

            using (Telvozo.MyFamilyTree.MutexLock tDecoratorBrokerClass = new Telvozo.MyFamilyTree.MutexLock((string)RegisterDistributedPrinter(149166), -1))
            {
                foreach (string tCompanyPath in Directory.GetDirectories(tBasePath, (string)RegisterDistributedPrinter(53806)))
                {
                    // The filters run in order: first drop the current-version folders, then
                    // delete only those that also contain the same marker
                    // TryResetCorruptUserSettings matches.
                    foreach (string tProductPath in Directory.GetDirectories(tCompanyPath, (string)RegisterDistributedPrinter(53806)).Where(x => !x.Contains(tCurrentVersion)).Where(x => x.Contains((string)RegisterDistributedPrinter(155876))))
                    {
                        FileSystemHelper.DeleteFolder(tProductPath, true);
                    }

                    if (!Directory.GetDirectories(tCompanyPath, (string)RegisterDistributedPrinter(53806)).Any())
                        FileSystemHelper.DeleteFolder(tCompanyPath, true);
                }
            }
        }

        /// <summary>
        /// Runs the corruption probe on its own, without the Control check or the upgrade that
        /// LoadSettings adds.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void LogoutDistributedPrinter()
        {TryLoadUserSettingsWithoutResetting();
        }

        /// <summary>
        /// Returns the live keyboard modifiers, the value LoadSettings masks with Control.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static ModifierKeys GetModifierKeysState()
        {return Keyboard.Modifiers;
        }

        /// <summary>
        /// Performs the full reset, including the wipe, a fresh SettingsId and the save.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void StartDistributedPrinter()
        {ResetAllSettings();
        }

        /// <summary>
        /// Returns the shared AppSettings instance typed as object. The accessors below that take
        /// an object cast it back, and they throw InvalidCastException for any other type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ResolveDistributedPrinter()
        {return AppSettings.Default;}

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool NewDistributedPrinter(object a)
        {return ((AppSettings)a).UpdateSettings;}

        /// <summary>
        /// Runs the whole upgrade sequence, including the save, the old-folder cleanup and the log
        /// upload, whatever the value of UpdateSettings.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ReadDistributedPrinter()
        {UpgradeSettings();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void MapDistributedPrinter(object a, bool info_B)
        {((AppSettings)a).PermissionsFirstRun = info_B;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ManageDistributedPrinter(object a, bool info_B)
        {((AppSettings)a).Permissions_EnableAutoUpdateCheck = info_B;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RemoveDistributedPrinter(object a, bool info_B)
        {((AppSettings)a).Permissions_EnableMapsGeocoding = info_B;
        }

        /// <summary>
        /// Returns a constant result that ignores all settings.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool PrintDistributedPrinter()
        {return true;}

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool SelectDistributedPrinter()
        {return false;}

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool VerifyDistributedPrinter(object a)
        {return ((AppSettings)a).PermissionsFirstRun;}

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object LoginDistributedPrinter()
        {return System.Windows.Application.Current;}

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object WriteDistributedPrinter(object a)
        {return ((System.Windows.Application)a).MainWindow;}

        /// <summary>
        /// Both arguments must be Window instances or null, because the casts fail on anything
        /// else.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CheckDistributedPrinter(object @object, object value)
        {((System.Windows.Window)@object).Owner = (System.Windows.Window)value;}

        /// <summary>
        /// Returns the same flag ShowPermissionsDialog checks before forcing the update options
        /// off.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool RateDistributedPrinter()
        {return global::MyFamilyTree.Identifiers.ListenerBridgeID.IsRunningAsUwp;}

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InstantiateDistributedPrinter(object a, bool info_B)
        {((AppSettings)a).ApplicationUpdateAvailable = info_B;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ForgotDistributedPrinter(object a, bool info_B)
        {((AppSettings)a).LanguagePackUpdateAvailable = info_B;
        }

        /// <summary>
        /// Returns a new random GUID. The methods above store such a value as a string in
        /// SettingsId.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Guid CalculateDistributedPrinter()
        {return Guid.NewGuid();}

        /// <summary>
        /// info_Y must be a string or null, and SettingsId receives it unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InvokeDistributedPrinter(object a, object info_Y)
        {((AppSettings)a).SettingsId = (string)info_Y;
        }

        /// <summary>
        /// Wipes the settings folders without any Reset or Save step.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CountDistributedPrinter()
        {TryResetCorruptUserSettings();
        }

        /// <summary>
        /// Every folder name, search pattern, marker, format string and lock name in this class
        /// comes from this integer-keyed lookup, and the callers cast the result to string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object RegisterDistributedPrinter(int info_Y)
        {return global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(info_Y);}

        /// <summary>
        /// Accepts any ApplicationSettingsBase, so it serves both AppSettings and the localization
        /// settings returned by AssetDistributedField.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RevertDistributedPrinter(object a)
        {((global::System.Configuration.ApplicationSettingsBase)a).Reset();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object AssetDistributedField()
        {return LocalizationSettings.Default;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PrepareDistributedField(object a)
        {((global::System.IDisposable)a).Dispose();
        }

        /// <summary>
        /// ConfigurationErrorsException derives from ConfigurationException, so the exceptions
        /// caught above fit here. Filename may be null, which DefineDistributedField treats as
        /// blank.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ChangeDistributedField(object a)
        {return ((global::System.Configuration.ConfigurationException)a).Filename;
        }

        /// <summary>
        /// True for null, empty or whitespace-only text, the case the catch blocks above leave
        /// alone.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool DefineDistributedField(object a)
        {return string.IsNullOrWhiteSpace((System.String)a);}

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DeleteDistributedField(object a)
        {FileSystemHelper.DeleteFile(a);
        }

        /// <summary>
        /// False marks the upgrade as done, and true makes the next LoadSettings upgrade again.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PatchDistributedField(object a, bool info_B)
        {((AppSettings)a).UpdateSettings = info_B;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void StopDistributedField()
        {SaveSettings();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ConcatDistributedField(object a)
        {((global::System.Configuration.SettingsBase)a).Save();
        }

        /// <summary>
        /// Opening at a user level that names per-user files parses them, and it throws
        /// ConfigurationErrorsException when one of them is malformed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PostDistributedField(ConfigurationUserLevel a)
        {return global::System.Configuration.ConfigurationManager.OpenExeConfiguration(a);}

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CompareDistributedField(object a)
        {((global::System.Configuration.ApplicationSettingsBase)a).Upgrade();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CallDistributedField()
        {TryDeleteOldVersionSettings();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CreateDistributedField()
        {Telvozo.MyFamilyTree.Logger.Upload();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InterruptDistributedField(Environment.SpecialFolder a)
        {return global::System.Environment.GetFolderPath(a);}

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PublishDistributedField(object a, object b)
        {return Path.Combine((System.String)a, (System.String)b);}

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object AddDistributedField(object a, object b)
        {return Directory.GetDirectories((System.String)a, (System.String)b);}

        /// <summary>
        /// Advances an enumerator and returns false once it has moved past the last item.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool InsertDistributedField(object a)
        {return ((System.Collections.IEnumerator)a).MoveNext();}

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CalcDistributedField()
        {return global::System.Reflection.Assembly.GetExecutingAssembly();}

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object OrderDistributedField(object a)
        {return ((global::System.Reflection.Assembly)a).GetName();}

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CancelDistributedField(object a)
        {return ((global::System.Reflection.AssemblyName)a).Version;}

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CloneDistributedField()
        {return global::Telvozo.MyFamilyTreeLocalization.LocalizationManager.CurrentUICulture;
        }

        /// <summary>
        /// Returns one part of the version. Build and Revision return -1 when the version does not
        /// define them.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int EnableDistributedField(object a)
        {return ((global::System.Version)a).Major;}

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int RestartDistributedField(object a)
        {return ((global::System.Version)a).Minor;}

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int AwakeDistributedField(object a)
        {return ((global::System.Version)a).Build;}

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int MoveDistributedField(object a)
        {return ((global::System.Version)a).Revision;}

        /// <summary>
        /// c must be an object[] whose items fill the format's placeholders in order. A placeholder
        /// index beyond its length throws FormatException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ListDistributedField(object a, object b, object c)
        {return global::System.String.Format((System.IFormatProvider)a, (System.String)b, (object[])c);}
    }
}
