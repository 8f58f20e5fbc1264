/*
 * Starts external programs and files with Process.Start. Each public entry point catches any
 * exception and passes it to ReportingService.SubmitLog, so nothing reaches the caller.
 * LaunchResolvedPath looks for the file under a folder named by an environment variable, trying
 * two subfolders before it falls back to the bare name. The helpers cast their object arguments to
 * string or ProcessStartInfo, so a wrong type throws InvalidCastException inside those catch
 * blocks.
 */
using ErrorReporting;
using Localization3;
using SystemInfo;
using System;
using System.Diagnostics;
using System.IO;

namespace App.Launching
{
    internal abstract class ProcessLauncher
    {
        /// <summary>
        /// A null, empty or whitespace-only argument starts nothing. A non-string argument fails
        /// the cast, and the catch reports it.
        /// </summary>
        internal static void LaunchIfNotBlank(object a)
        {
            try
            {
                if (!string.IsNullOrWhiteSpace((string)a))
                {
                    ProcessLauncher.StartProcess(a);
                }
            }
            catch (Exception ex)
            {
                ReportingService.SubmitLog(ex, true, null, null, null, null);
            }
        }

        internal static void LaunchResolvedPath(object a)
        {
            try
            {
                // When the environment variable is unset, the method returns without starting or
                // reporting anything.
                string folder = (string)ProcessLauncher.GetEnvironmentValue(ProcessLauncher.LookupText(271296));
                if (folder == null)
                {
                    return;
                }
                // Path.Combine returns a unchanged when a is a rooted path, so an absolute
                // argument is tested and launched as given.
                string text = (string)ProcessLauncher.CombinePaths(folder, ProcessLauncher.LookupText(271312), a);
                if (!ProcessLauncher.FileExists(text))
                {
                    text = (string)ProcessLauncher.CombinePaths(folder, ProcessLauncher.LookupText(271334), a);
                    if (!ProcessLauncher.FileExists(text))
                    {
                        // When neither candidate file exists, the argument is passed to
                        // Process.Start exactly as the caller supplied it.
                        text = (string)a;
                    }
                }
                // The comparison is ordinal and case-sensitive. For that one matching name, when
                // OsInfo.IsWindows81OrLater holds, the second subfolder is used even if the file
                // is not there.
                if (ProcessLauncher.AreEqual(a, StringTable.GetString(165128)) && ProcessLauncher.IsServiceReady())
                {
                    text = (string)ProcessLauncher.CombinePaths(folder, ProcessLauncher.LookupText(271334), a);
                }
                ProcessLauncher.StartProcess(text);
            }
            catch (Exception ex)
            {
                ReportingService.SubmitLog(ex, true, null, null, null, null);
            }
        }

        internal static void TryStartWithArguments(object a, object b)
        {
            try
            {
                if (!ProcessLauncher.IsBlank(a))
                {
                    ProcessLauncher.StartWithArguments(a, b);
                }
            }
            catch (Exception ex)
            {
                ReportingService.SubmitLog(ex, true, null, null, null, null);
            }
        }

        internal static void StartWithInfo(object a)
        {
            try
            {
                ProcessLauncher.StartWithStartInfo(a);
            }
            catch (Exception ex)
            {
                ReportingService.SubmitLog(ex, true, null, null, null, null);
            }
        }

        /// <summary>
        /// Callers in this class ignore the returned Process.
        /// </summary>
        internal static object StartProcess(object a)
        {
            return Process.Start((string)a);
        }

        internal static object LookupText(int a)
        {
            return StringTable.GetString(a);
        }

        internal static object GetEnvironmentValue(object a)
        {
            return Environment.GetEnvironmentVariable((string)a);
        }

        internal static object CombinePaths(object a, object b, object c)
        {
            return Path.Combine((string)a, (string)b, (string)c);
        }

        internal static bool FileExists(object a)
        {
            return File.Exists((string)a);
        }

        internal static bool AreEqual(object a, object b)
        {
            return (string)a == (string)b;
        }

        internal static bool IsServiceReady()
        {
            return OsInfo.IsWindows81OrLater();
        }

        internal static bool IsBlank(object a)
        {
            return string.IsNullOrWhiteSpace((string)a);
        }

        internal static object StartWithArguments(object a, object b)
        {
            return Process.Start((string)a, (string)b);
        }

        internal static object StartWithStartInfo(object a)
        {
            return Process.Start((ProcessStartInfo)a);
        }
    }
}
