/*
 * Reads GEDCOM-style text files line by line to check or pull out the value of a given tag near
 * the start of the file. Each of the three lookup methods opens its own read-only FileStream,
 * allowing other processes to keep reading and writing the file, and disposes it in a finally
 * block, so no state is shared between calls. The small wrappers below them cast object arguments
 * and forward to TextReader, StreamReader and string calls.
 */
using System;
using System.Runtime.CompilerServices;
using System.IO;
using System.Text;

namespace Telvozo.MyFamilyTree
{
	internal static class GedcomTagHelper
	{
		/// <summary>
		/// True only when the file's first line exactly matches strTag under ordinal comparison; an
		/// empty file gives a null line, so the result is false unless strTag is null too.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool HasTag(string GedcomFileName, string strTag, Encoding enc)
		{
			FileStream stream = new FileStream(GedcomFileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
			try
			{
				StreamReader streamReader = new StreamReader((Stream)stream, enc);
				return GedcomTagHelper.areequal(strTag, GedcomTagHelper.ReadLine(streamReader), StringComparison.Ordinal);
			}
			finally
			{
				if (stream != null)
					GedcomTagHelper.Dispose((object)stream);
			}
		}

		/// <summary>
		/// Without forceEncoding the reader detects the encoding from a byte order mark. A missing
		/// tag returns a fixed looked-up string rather than null.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static string GetGedcomLangTag(string GedcomFileName, string strTag, Encoding forceEncoding = null)
		{
			FileStream stream = new FileStream(GedcomFileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
			try
			{
				StreamReader streamReader = forceEncoding != null ? new StreamReader((Stream)stream, forceEncoding) : new StreamReader((Stream)stream, true);
				string inp = string.Empty;
				int num1 = 0;
				while (GedcomTagHelper.Peek((TextReader)streamReader) >= 0)
				{
					inp = (string)GedcomTagHelper.ReadLine(streamReader);
					++num1;
					if (inp == null)
						continue;
					if (GedcomTagHelper.StartsWith(inp, strTag, StringComparison.Ordinal))
						break;
					// The first line is exempt from this prefix check, so only a later line with
					// that prefix ends the search early.
					if (GedcomTagHelper.StartsWith(inp, GedcomTagHelper.GetString(31888), StringComparison.Ordinal) && num1 > 1)
						break;
				}
				GedcomTagHelper.DiscardBufferedData((object)streamReader);
				// When the loop ends without a match, inp still holds the last line read, so this
				// check also catches that case. For example, strTag "1 LANG " and line "1 LANG
				// English" give "English".
				if (GedcomTagHelper.isblank(inp) || !GedcomTagHelper.contains(inp, strTag))
					return (string)GedcomTagHelper.GetString(31894);
				return (string)GedcomTagHelper.Trim(GedcomTagHelper.Replace(inp, strTag, string.Empty));
			}
			finally
			{
				if (stream != null)
					GedcomTagHelper.Dispose((object)stream);
			}
		}

		/// <summary>
		/// Finds a line at tagLevel whose tag equals strTag, then returns the trimmed data of the
		/// first level-2 child whose tag matches a looked-up name.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static string GetCustomTagLine(string GedcomFileName, string strTag, int tagLevel, Encoding forceEncoding = null)
		{
			FileStream stream = new FileStream(GedcomFileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
			try
			{
				StreamReader streamReader = forceEncoding != null ? new StreamReader((Stream)stream, forceEncoding) : new StreamReader((Stream)stream, true);
				GedcomLine gedcomLine = new GedcomLine();
				int num1 = 0;
				while (GedcomTagHelper.Peek((TextReader)streamReader) >= 0)
				{
					string inp = (string)GedcomTagHelper.ReadLine(streamReader);
					gedcomLine.Parse(inp);
					++num1;
					if (inp == null)
						continue;
					// The first level-0 line, usually the header record, is let through; the next
					// level-0 record ends the search.
					if (gedcomLine.Level == 0 && num1 > 1)
						break;
					if (!GedcomTagHelper.equalstrings(gedcomLine.Tag, strTag, StringComparison.InvariantCulture) || gedcomLine.Level != tagLevel)
						continue;
					while (GedcomTagHelper.Peek((TextReader)streamReader) >= 0)
					{
						inp = (string)GedcomTagHelper.ReadLine(streamReader);
						gedcomLine.Parse(inp);
						++num1;
						if (inp == null)
							continue;
						// A level 0 or 1 line closes the matched record's children, so the search
						// stops there. Lines at level 3 or deeper are skipped.
						if (gedcomLine.Level == 1 || gedcomLine.Level == 0)
							return (string)GedcomTagHelper.GetString(31936);
						if (gedcomLine.Level == 2 && GedcomTagHelper.equalstrings(gedcomLine.Tag, GedcomTagHelper.GetString(31924), StringComparison.InvariantCulture))
							return (string)GedcomTagHelper.Trim(gedcomLine.Data);
					}
					return (string)GedcomTagHelper.GetString(31936);
				}
				return (string)GedcomTagHelper.GetString(31936);
			}
			finally
			{
				if (stream != null)
					GedcomTagHelper.Dispose((object)stream);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ReadLine(object reader)
		{
			return ((TextReader)reader).ReadLine();
		}

		/// <summary>
		/// Static string.Equals, so null on either side gives false instead of an exception, unlike
		/// equalstrings.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool areequal(object a, object b, StringComparison c)
		{
			return string.Equals((string)a, (string)b, c);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void Dispose(object obj)
		{
			((IDisposable)obj).Dispose();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool StartsWith(object value, object prefix, StringComparison c)
		{
			return ((string)value).StartsWith((string)prefix, c);
		}

		/// <summary>
		/// Looks up a string by number through another type; the lookups above use fixed numbers.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetString(int i)
		{
			return btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.aepv(i);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int Peek(object reader)
		{
			// Returns -1 at end of stream, which ends the read loops.
			return ((TextReader)reader).Peek();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void DiscardBufferedData(object obj)
		{
			((StreamReader)obj).DiscardBufferedData();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool isblank(object value)
		{
			return string.IsNullOrEmpty((string)value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool contains(object value, object part)
		{
			return ((string)value).Contains((string)part);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object Replace(object value, object oldValue, object newValue)
		{
			// Replaces every occurrence, not just the leading tag.
			return ((string)value).Replace((string)oldValue, (string)newValue);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object Trim(object value)
		{
			return ((string)value).Trim();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool equalstrings(object a, object b, StringComparison c)
		{
			// Instance Equals throws NullReferenceException when a is null.
			return ((string)a).Equals((string)b, c);
		}
	}
}
