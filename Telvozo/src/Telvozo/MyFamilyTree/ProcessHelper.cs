/*
 * Wraps Process.Start for paths, Windows system programs and arbitrary commands, and every method
 * logs an exception through Logger.Log instead of letting it escape. StartSystemProgram resolves
 * the file name first under %windir%\System32, then under %windir%\Sysnative, and otherwise falls
 * back to the bare name. On Vista or later it also routes explorer.exe to the Windows folder
 * itself.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace Telvozo.MyFamilyTree
{
    static class ProcessHelper
    {
        public static void OpenSystemFolder(string path)
        {
            try
            {
                // A null, empty or whitespace path starts nothing.
                if (!string.IsNullOrWhiteSpace(path))
                    Process.Start(path);
            }
            catch (Exception ex)
            {
                Logger.Log(ex, true);
            }
        }

        public static void StartSystemProgram(string fileName)
        {
            try
            {
                string windowsFolder = Environment.GetEnvironmentVariable("windir");
                // Without a windir variable nothing is started at all, not even the bare file
                // name.
                if (windowsFolder == null)
                    return;

                string fullPath = Path.Combine(Path.Combine(windowsFolder, "System32"), fileName);
                if (!File.Exists(fullPath))
                    fullPath = null;

                if (fullPath == null)
                {
                    // Sysnative is tried when System32 lacks the file; for a 32-bit process on
                    // 64-bit Windows it reaches the real 64-bit System32.
                    fullPath = Path.Combine(Path.Combine(windowsFolder, "Sysnative"), fileName);
                    if (!File.Exists(fullPath))
                        fullPath = null;
                }

                // Example: for a name found in neither folder, such as notepad2.exe, Process.Start
                // receives just "notepad2.exe".
                if (fullPath == null)
                    fullPath = fileName;

                // On Vista or later explorer.exe is always taken from the Windows folder, where it
                // lives, even when a System32 copy was found.
                if (fileName == "explorer.exe" && OSInfo.RunningOnVista)
                    fullPath = Path.Combine(windowsFolder, fileName);

                Process.Start(fullPath);
            }
            catch (Exception ex)
            {
                Logger.Log(ex, true);
            }
        }

        public static void StartProcess(string fileName, string arguments)
        {
            try
            {
                // Only the file name is checked; the arguments are passed on as given.
                if (!string.IsNullOrWhiteSpace(fileName))
                    Process.Start(fileName, arguments);
            }
            catch (Exception ex)
            {
                Logger.Log(ex, true);
            }
        }

        public static void StartProcess(ProcessStartInfo startInfo)
        {
            try
            {
                // No check is made on startInfo here, so any failure, a null argument included,
                // ends in the log.
                Process.Start(startInfo);
            }
            catch (Exception ex)
            {
                Logger.Log(ex, true);
            }
        }
    }
}
