/*
 * Saves files through an optional library loaded by reflection, used only when OSInfo reports
 * Vista or later but not Windows 10. HasService lazily fills two cached MethodInfo fields through
 * LoadService, which loads the library from the application directory only after it passes
 * CertificateValidator. AssignService only tests whether the service accepts a path, while
 * SaveFile runs assign and then save, and falls back to IOHelper.ForceSetNormal on failure. Both
 * entry points first check the OS and that the path names an existing file.
 */
using System;
using System.IO;
using System.Reflection;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// SmartFileHelper class
    /// </summary>
    internal class SmartFileHelper
    {
        /// <summary>
        /// Cached methods from the loaded library, each taking one string; null until LoadService
        /// finds them.
        /// </summary>
        private static MethodInfo assignServiceMethod;
        private static MethodInfo saveFileWithServiceMethod;

        /// <summary>
        /// Gets whether both service methods are available
        /// </summary>
        private static bool HasService
        {
            get
            {
                // If either field is still null, another load is attempted, so an unsupported OS
                // or a missing library is rechecked on every access.
                if (assignServiceMethod == null || saveFileWithServiceMethod == null)
                {
                    LoadService();
                }

                return assignServiceMethod != null && saveFileWithServiceMethod != null;
            }
        }

        private static void LoadService()
        {
            // Outside the supported OS range nothing is loaded and both fields stay null.
            if (!OSInfo.RunningOnVista || OSInfo.RunningOnWin10)
            {
                return;
            }

            string directoryPath = FoldersManager.ApplicationDirectory;

            if (directoryPath == null)
            {
                return;
            }

            string smartFileSaveServicePath = Path.Combine(directoryPath, "SmartFileSaveService.dll");

            if (!CertificateValidator.CertificateMatches(smartFileSaveServicePath))
            {
                return;
            }

            if (!File.Exists(smartFileSaveServicePath))
            {
                return;
            }

            // Loads the library from its path and looks up the named type; GetMethod returns null
            // when no public overload taking one string exists, which leaves HasService false.
            Type smartFileSaveServiceClass = Assembly.LoadFrom(smartFileSaveServicePath).GetType("Microsoft.Shell.SmartFileSaveService");
            assignServiceMethod = smartFileSaveServiceClass.GetMethod("AssignService", new Type[] { typeof(string) });
            saveFileWithServiceMethod = smartFileSaveServiceClass.GetMethod("SaveFileWithService", new Type[] { typeof(string) });
        }

        internal static bool AssignService(object fileName)
        {
            // On other OS versions no service is needed, so returning true lets the caller carry
            // on.
            if (!OSInfo.RunningOnVista || OSInfo.RunningOnWin10)
            {
                return true;
            }

            if (!IsFileAvailable(fileName))
            {
                return false;
            }

            if (!HasService)
            {
                return false;
            }

            object[] parameters = new object[] { fileName };
            // Only the assign method is called here, as a test of whether the service can take the
            // file; a failure is shown to the user.
            bool saveTest = (bool)assignServiceMethod.Invoke(null, parameters);

            if (!saveTest)
            {
                MessageBox.WPFMessageBox.Show(MyFamilyTreeLocalization.Properties.Resources.Dialogs_SmartFileUnavailable);
            }

            return saveTest;
        }

        internal static void SaveFile(object context)
        {
            if (!OSInfo.RunningOnVista || OSInfo.RunningOnWin10)
            {
                return;
            }

            if (!IsFileAvailable(context))
            {
                return;
            }

            if (!HasService)
            {
                return;
            }

            object[] parameters = new object[] { context };
            // The same one-element array feeds both calls, and saving runs only after assignment
            // succeeds.
            bool saveTest = (bool)assignServiceMethod.Invoke(null, parameters);

            if (saveTest)
            {
                saveTest = (bool)saveFileWithServiceMethod.Invoke(null, parameters);
            }

            // If either call returns false, the path is sent to IOHelper.ForceSetNormal.
            if (!saveTest)
            {
                IOHelper.ForceSetNormal((string)context);
            }
        }

        /// <summary>
        /// Checks whether file is available for SmartSaveService
        /// </summary>
        /// <param name="context">Context</param>
        /// <returns>Returns whether file is available for SmartSaveService</returns>
        private static bool IsFileAvailable(object context)
        {
            // A null context casts to a null string and yields false; any other context must be a
            // string path.
            string path = (string)context;
            return !string.IsNullOrWhiteSpace(path) && File.Exists(path);
        }
    }
}
