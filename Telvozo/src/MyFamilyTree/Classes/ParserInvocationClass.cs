/*
 * Launches files and programs by handing paths, arguments or start information to Process.Start.
 * Each public entry point catches any exception and passes it to Logger.Log with true, so nothing
 * reaches the caller. The public methods take object parameters and route them through small
 * internal helpers that cast them to string or ProcessStartInfo, so an argument of the wrong type
 * shows up as a logged InvalidCastException. FillDic alone builds a path: it reads a folder from
 * an environment variable, looks for the file in two subfolders below it, and otherwise falls back
 * to the bare name.
 */
namespace MyFamilyTree.Classes {
	using global::Telvozo.Dispatcher;
	using global::Telvozo.MyFamilyTree;
	using global::Telvozo.Stubs;
	using global::MyFamilyTree.Identifiers;
	using global::MyFamilyTree.Messages;
	using System;
	using System.Diagnostics;
	using System.Diagnostics.CodeAnalysis;
	using System.IO;
	using System.Runtime.CompilerServices;


	/// <summary>
	/// Starts files and programs through the shell.
	/// </summary>
	internal static class ParserInvocationClass
	{
		/// <summary>
		/// A null, empty or whitespace-only name starts nothing. Any other string goes to
		/// Process.Start, and the Process it returns is discarded.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        public static void FlushDic(object info) {
            try {
                if (!ParserInvocationClass.UpdateDistributedSchema(info)) {
					ParserInvocationClass.ValidateDistributedSchema(info);
                }
            }
            catch (Exception ex) {
                // Exceptions from Process.Start, such as one for a file that cannot be found, end
                // here, so the caller never learns that the launch failed.
                global::Telvozo.MyFamilyTree.Logger.Log(ex, true);
            }
        }


		/// <summary>
		/// Opens the given file, preferring a copy found below the folder named by an environment variable.
		/// </summary>
		/// <param name="info">The file name.</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
        public static void FillDic(object info) {
            string request = null;

            try {
                // The environment variable's name comes from ReflectDistributedSchema. When that
                // variable is not set, the method returns without opening anything, not even the
                // bare name in info.
                string baseFolder = (string)ParserInvocationClass.ResetDistributedSchema(ParserInvocationClass.ReflectDistributedSchema(148940));
                if (baseFolder == null) {
                    return;
                }

                // The first candidate is baseFolder, then a first subfolder, then info.
                // Path.Combine drops the earlier parts if info is itself a rooted path, so an
                // absolute name is checked as given.
                request = (string)ParserInvocationClass.IncludeDistributedSchema(ParserInvocationClass.IncludeDistributedSchema(baseFolder, ParserInvocationClass.ReflectDistributedSchema(148956)), info);
                if (!ParserInvocationClass.QueryDistributedSchema(request)) {
                    // If the first candidate does not exist, a second subfolder is tried. When
                    // neither exists, request is cleared so that the fallback below takes over.
                    request = (string)ParserInvocationClass.IncludeDistributedSchema(ParserInvocationClass.IncludeDistributedSchema(baseFolder, ParserInvocationClass.ReflectDistributedSchema(148978)), info);
                    if (!ParserInvocationClass.QueryDistributedSchema(request)) {
                        request = null;
                    }
                }

                if (request == null) {
                    // The bare name is passed on unchanged, leaving it to Process.Start to
                    // resolve.
                    request = (string)info;
                }

                // When info equals one particular name and TestDistributedSchema returns true, the
                // second-subfolder path is used even if the checks above chose the other path or
                // found no file there.
                if (ParserInvocationClass.ConnectDistributedSchema(info, ParserInvocationClass.ReflectDistributedSchema(33548)) && ParserInvocationClass.TestDistributedSchema()) {
                    request = (string)ParserInvocationClass.IncludeDistributedSchema(ParserInvocationClass.IncludeDistributedSchema(baseFolder, ParserInvocationClass.ReflectDistributedSchema(148978)), info);
                }

                ParserInvocationClass.ValidateDistributedSchema(request);
            }
            catch (Exception exception) {
                global::Telvozo.MyFamilyTree.Logger.Log(exception, true);
            }
        }



		/// <summary>
		/// Starts a program with arguments.
		/// </summary>
		/// <param name="i">The program.</param>
		/// <param name="map">The arguments.</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
        public static void RemoveDic(object i, object map) {
            try {
                // Blank program names are skipped. Otherwise the program and the map string go to
                // Process.Start as the file name and the argument text.
                if (!ParserInvocationClass.UpdateDistributedSchema(i)) {
                    ParserInvocationClass.DisableDistributedSchema(i, map);
                }
            }
            catch (Exception ex) {
                global::Telvozo.MyFamilyTree.Logger.Log(ex, true);
            }
        }



		/// <summary>
		/// Starts a process from the given start information.
		/// </summary>
		/// <param name="reference">The start information.</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
        public static void CancelDic(object reference) {
            try {
                // There is no blank check here. A null value, or a value that is not a
                // ProcessStartInfo, makes the call fail inside the try, and the failure is logged.
                ParserInvocationClass.CollectDistributedSchema(reference);
            }
            catch (Exception ex) {
                global::Telvozo.MyFamilyTree.Logger.Log(ex, true);
            }
        }

		/// <summary>
		/// The cast comes first, so a non-string argument throws InvalidCastException instead of
		/// being treated as blank.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool UpdateDistributedSchema(object a) { return string.IsNullOrWhiteSpace((string)a); }

		[MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ValidateDistributedSchema(object a) { return Process.Start((string)a); }

		[MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool InitDistributedSchema() { return true; }

		[MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool FindDistributedSchema() { return false; }

		/// <summary>
		/// Returns whatever CustomerCustomer.DeleteGenericInitializer gives for the number; every
		/// caller here casts the result to string.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ReflectDistributedSchema(int info_Y) { return MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(info_Y); }

		/// <summary>
		/// Returns null when the variable is not defined, which FillDic treats as having no base
		/// folder.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ResetDistributedSchema(object a) { return Environment.GetEnvironmentVariable((string)a); }

		/// <summary>
		/// Path.Combine throws on a null part, which is why FillDic checks baseFolder for null
		/// before combining.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        internal static object IncludeDistributedSchema(object a, object b) { return Path.Combine((string)a, (string)b); }

		[MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool QueryDistributedSchema(object a) { return File.Exists((string)a); }

		/// <summary>
		/// The string == operator compares ordinally and is case-sensitive, so names that differ
		/// only in casing do not match.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ConnectDistributedSchema(object a, object b) { return (string)a == (string)b; }

		[MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool TestDistributedSchema() { return ListenerBridgeID.ComparePrinter(); }

		[MethodImpl(MethodImplOptions.NoInlining)]
        internal static object DisableDistributedSchema(object a, object b) { return Process.Start((string)a, (string)b); }

		[MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CollectDistributedSchema(object a) { return Process.Start((ProcessStartInfo)a); }
	}
}
