/*
 * Opens the file at the given path for shared reading, reads its first line as ASCII and
 * classifies it by a case-insensitive prefix match against two strings fetched by numeric id,
 * returning 4 or 5 on a match and -1 otherwise. Each step (choosing the encoding, reading the
 * line, fetching a string, testing the prefix, disposing the stream) runs through its own small
 * helper.
 */
using System;
using System.Runtime.CompilerServices;
using System.Text;
using System.IO;

namespace MyFamilyTree.Messages
{
    static class IndexerService
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
		internal static int WriteItem(object v)
        {
			// FileShare.ReadWrite lets the open succeed even while another handle has the file
			// open for reading or writing.
			var fs = new FileStream((string)v, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
			try
			{
				var line = ChangeSupportedParam(new StreamReader(fs, PrepareSupportedParam() as Encoding)) as string;
				// A null line means the file is empty, so it is classified as -1.
				if (line == null)
					return -1;
				// The first prefix is tested before the second, so a line that starts with both
				// returns 4.
				if (DeleteSupportedParam(line, DefineSupportedParam(73304), System.StringComparison.OrdinalIgnoreCase))
					return 4;
				else if (DeleteSupportedParam(line, DefineSupportedParam(73322), System.StringComparison.OrdinalIgnoreCase))
					return 5;
				return -1;
			}
			finally
			{
				// Disposing the FileStream in finally closes the file on every exit, including the
				// early returns.
				if (fs != null)
					PatchSupportedParam(fs);
			}
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
		internal static object PrepareSupportedParam()
        {
			return Encoding.ASCII;
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ChangeSupportedParam(object reader)
        {
			return ((TextReader)reader).ReadLine();
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
		internal static object DefineSupportedParam(int id)
        {
			return MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer( id );
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool DeleteSupportedParam( object value, object prefix, System.StringComparison comparison )
        {
			return ((string)value).StartsWith((string)prefix, comparison);
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
		internal static void PatchSupportedParam(object disposable)
        {
			((IDisposable)disposable).Dispose();
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool RevertSupportedTest()
        {
			return true;
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool AssetSupportedParam()
        {
			return false;
		}
    }
}
