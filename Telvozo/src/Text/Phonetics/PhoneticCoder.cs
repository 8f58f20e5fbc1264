using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using StringExtensions;

namespace Text.Phonetics
{
	/// <summary>
	/// Produce a four-character Soundex code on a name.
	/// Ref: https://en.wikipedia.org/wiki/Soundex#American_Soundex
	/// </summary>
	internal abstract class PhoneticCoder
	{
		private static readonly List<KeyValuePair<string, int>> keywords = new List<KeyValuePair<string, int>>()
		{
			new KeyValuePair<string, int>("BFPV", 1),
			new KeyValuePair<string, int>("CGJKQSXZ", 2),
			new KeyValuePair<string, int>("DT", 3),
			new KeyValuePair<string, int>("L", 4),
			new KeyValuePair<string, int>("MN", 5),
			new KeyValuePair<string, int>("R", 6),
			new KeyValuePair<string, int>("AEIOUY", -1), // vowels and "Y" are not encoded but have positional significance
			new KeyValuePair<string, int>("HW", -2), // H and W not encoded but have positional significance when they separate two letters belonging to the same group
			new KeyValuePair<string, int>(" ", -3), // space not encoded but has positional significance when it imparts English phonetics
		};

		private static readonly Regex nonAlphaCharactersRegEx = new Regex(@"[^A-Z]", RegexOptions.Compiled);

		internal static string Encode(object value)
		{
			var name = (string)value;
			if (string.IsNullOrEmpty(name))
			{
				return string.Empty;
			}
			name = name.ToUpper(System.Globalization.CultureInfo.InvariantCulture);
			name = nonAlphaCharactersRegEx.Replace(name, string.Empty);
			if (string.IsNullOrEmpty(name))
			{
				return string.Empty;
			}
			var sb = new StringBuilder();
			int previous = 0;
			int lastAppended = 0;
			// The first letter is kept as written and is never replaced by its digit.
			sb.Append(name[0]);
			// Index 0 is still scored so that its code becomes lastAppended. A following letter
			// with the same code is then dropped, so "PFISTER" gives P236 rather than P123.
			for (int i = 0; i < name.Length; i++)
			{
				char c = name[i];
				// Each letter takes the value of the first group whose key contains it.
				int code = keywords.FirstOrDefault(x => StringHelpers.Contains(x.Key, c, StringComparison.Ordinal)).Value;
				if (CheckCodeAllowed(code, previous, lastAppended))
				{
					if (i > 0)
					{
						sb.Append(code);
					}
					lastAppended = code;

					// Stop once the letter and three digits are present, so the code never exceeds
					// four characters.
					if (sb.Length == 4)
					{
						break;
					}
				}
				previous = code;
			}

			// Short results are padded with zeros, for example "LEE" gives "L000".
			if (sb.Length < 4)
			{
				sb.Append(new string('0', 4 - sb.Length));
			}

			return sb.ToString();
		}

		/// <summary>
		/// Decides whether a letter's code is added to the result.
		/// </summary>
		/// <param name="code">Code of the current letter.</param>
		/// <param name="previousCode">Code of the letter before it.</param>
		/// <param name="lastAppendedCode">Code last added to the result.</param>
		private static bool CheckCodeAllowed(int code, int previousCode, int lastAppendedCode)
		{
			if (code < 0)
			{
				return false;
			}
			else if (previousCode == -2)
			{
				return code != lastAppendedCode;
			}
			else if (previousCode == -1)
			{
				return true;
			}
			else
			{
				// Adjacent letters with the same code count once.
				return !(code == lastAppendedCode);
			}
		}
	}
}
