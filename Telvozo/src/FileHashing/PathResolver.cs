using System;
using System.IO;
using StringExtensions;

namespace FileHashing
{
	internal abstract class PathResolver
	{
		internal static string ComputeFileHash(Stream zok)
		{
			string result;
			using (Fnv1aHashing.Fnv1aHash particleSpecialHash = new Fnv1aHashing.Fnv1aHash())
			{
				// Reads from the stream's current position to its end; BitConverter gives
				// uppercase hex.
				result = StringHelpers.ReplaceWith(BitConverter.ToString(particleSpecialHash.ComputeHash(zok)), Localization3.StringTable.cwao(22528), string.Empty, StringComparison.Ordinal);
			}
			return result;
		}
	}
}
