/*
 * Hashes a stream with the 32-bit FNV-1a algorithm and turns the four result bytes into hex text.
 */
using System;
using System.IO;
using StringExtensions;

namespace FileHashing
{
	internal abstract class PathResolver
	{
		internal static string ComputeFileHash(Stream stream)
		{
			string result;
			using (Fnv1aHashing.Fnv1aHash hasher = new Fnv1aHashing.Fnv1aHash())
			{
				// BitConverter.ToString yields hyphen-joined hex pairs, and every ordinal match of
				// the table string is then replaced with empty text.
				result = StringHelpers.ReplaceWith(BitConverter.ToString(hasher.ComputeHash(stream)), Localization3.StringTable.cwao(22528), string.Empty, StringComparison.Ordinal);
			}
			return result;
		}
	}
}
