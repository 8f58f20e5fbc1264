/*
 * Reaches OneDrive operations through reflection on OneDriveLibrary.dll, which is loaded from the
 * application directory only after its certificate matches. IsLoaded runs Load lazily and keeps
 * the two MethodInfo fields for later calls. Both entry points first check the OS and runtime,
 * then that the path names an existing file, then that loading succeeded, and only then invoke.
 * Reading fetches by item id and warns the user when that fails. Saving authenticates first,
 * fetches only if that succeeded, and passes the path to IOHelper.ForceSetNormal when either step
 * returns false.
 */
using Telvozo.MyFamilyTreeLocalization.Properties;
using System;
using System.IO;
using System.Reflection;
using System.Windows;
using MessageBox;

namespace Telvozo.MyFamilyTree
{
    class OneDriveFileHelper
    {
        private static MethodInfo _authenticateMethodInfo;
        private static MethodInfo _downloadFileFromItemId;

        /// <summary>
        /// While either method is still missing, every access calls Load again, so a library that
        /// failed to load is retried on the next call.
        /// </summary>
        private static bool IsLoaded
        {
            get
            {
                if (_authenticateMethodInfo == null || _downloadFileFromItemId == null)
                {
                    Load();
                }
                if (_authenticateMethodInfo == null || _downloadFileFromItemId == null)
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Returns true without doing anything when OSInfo.RunningOnVista is false or under Mono,
        /// so callers carry on as normal. It returns false when the path is blank or missing, the
        /// library did not load, or the fetch returned false.
        /// </summary>
        internal static bool BeginReadByItemId(object startInfo)
        {
            if (!OSInfo.RunningOnVista || OSInfo.IsMonoRuntime)
            {
                return true;
            }
            if (!IsInstalled(startInfo))
            {
                return false;
            }
            if (!IsLoaded)
            {
                return false;
            }
            // A null target invokes the static method, whose return value must be a bool for the
            // casts below.
            var result = _downloadFileFromItemId.Invoke(null, new object[] { startInfo });
            if (!(bool)result)
            {
                WPFMessageBox.Show(Resources.Dialogs_OneDriveFileUnavailable, Resources.Dialogs_ProblemOpeningFile, MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
            return (bool)result;
        }

        internal static void BeginSaveByItemId(object startInfo)
        {
            if (!OSInfo.RunningOnVista || OSInfo.IsMonoRuntime)
            {
                return;
            }
            if (!IsInstalled(startInfo))
            {
                return;
            }
            if (!IsLoaded)
            {
                return;
            }
            var args = new object[] { startInfo };
            var result = (bool)_authenticateMethodInfo.Invoke(null, args);
            if (result)
            {
                result = (bool)_downloadFileFromItemId.Invoke(null, args);
            }
            if (!result)
            {
                IOHelper.ForceSetNormal((string)startInfo);
            }
        }

        private static bool IsInstalled(object startInfo)
        {
            if (string.IsNullOrWhiteSpace((string)startInfo) || !File.Exists((string)startInfo))
            {
                return false;
            }
            return true;
        }

        private static void Load()
        {
            if (!OSInfo.RunningOnVista || OSInfo.IsMonoRuntime)
            {
                return;
            }
            var path = FoldersManager.ApplicationDirectory;
            if (path == null)
            {
                return;
            }
            var oneDriveLibrary = Path.Combine(path, "OneDriveLibrary.dll");
            if (!CertificateValidator.CertificateMatches(oneDriveLibrary))
            {
                return;
            }
            if (!File.Exists(oneDriveLibrary))
            {
                return;
            }
            var assembly = Assembly.LoadFrom(oneDriveLibrary);
            Type helper = assembly.GetType("Telvozo.MyFamilyTree.OneDriveFileHelper");
            _authenticateMethodInfo = helper.GetMethod("AuthenticateMyFamilyTreeUrl", new[] { typeof(string) });
            _downloadFileFromItemId = helper.GetMethod("AuthenticateMyFamilyTreeUrlFetchId", new[] { typeof(string) });
        }
    }
}
