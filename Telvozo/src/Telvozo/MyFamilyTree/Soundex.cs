/*
 * Computes a four-character Soundex key: the first letter after removing everything but letters
 * and spaces, then digits for later letters, zero-padded. Codes groups letters under digits 1 to 6
 * and gives vowels, H/W and space negative codes. ShouldAppend uses the previous letter's code and
 * the last appended code to drop repeats.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Telvozo.MyFamilyTree
{
	static class Soundex
	{
		static List<KeyValuePair<string, int>> codes;
		static Regex invalidCharacters;

		private static IEnumerable<KeyValuePair<string, int>> Codes
		{
			get
			{
				return codes ?? (codes = new List<KeyValuePair<string, int>>
					{
						new KeyValuePair<string, int>("BFPV",        1),
						new KeyValuePair<string, int>("CGJKQSXZ",    2),
						new KeyValuePair<string, int>("DT",          3),
						new KeyValuePair<string, int>("L",           4),
						new KeyValuePair<string, int>("MN",          5),
						new KeyValuePair<string, int>("R",			 6),
						new KeyValuePair<string, int>("AEIOUY",     -1),
						new KeyValuePair<string, int>("HW",         -2),
						new KeyValuePair<string, int>(" ",          -3),
					});
			}
		}

		static Soundex()
		{
			invalidCharacters = new Regex("[^a-zA-Z ]");
		}

		internal static string Encode(object value)
		{
			var text = (string)value;
			if (string.IsNullOrEmpty(text))
			{
				return string.Empty;
			}

			text = invalidCharacters.Replace(text, string.Empty);
			if (string.IsNullOrEmpty(text))
			{
				return string.Empty;
			}

			text = text.ToUpper(CultureInfo.InvariantCulture);

			var result = new StringBuilder();
			int previous = 0;
			int last = 0;
			result.Append(text[0]);

			for (int i = 0; i < text.Length; i++)
			{
				int code = Codes.FirstOrDefault(pair => pair.Key.Contains(text[i])).Value;
				if (ShouldAppend(code, previous, last))
				{
					// The first letter is kept as itself but its code still becomes last, so a
					// next letter with the same code is skipped: "Pfister" gives P236, not P123.
					if (i > 0)
					{
						result.Append(code);
					}
					last = code;
					if (result.Length == 4)
					{
						break;
					}
				}
				previous = code;
			}

			if (result.Length < 4)
			{
				// Short keys are padded, so "Lee" gives L000.
				result.Append(new string('0', 4 - result.Length));
			}
			return result.ToString();
		}

		private static bool ShouldAppend(int code, int previous, int last)
		{
			if (code < 0)
			{
				return false;
			}
			// A letter right after H or W is skipped only when its code equals the last one, as the
			// C after the S in "ashcraft" is.
			if (previous == -2)
			{
				return code != last;
			}
			// A vowel separates equal codes, so both are kept: in "Tymczak" the K after A adds a
			// second 2, giving T522.
			if (previous == -1)
			{
				return true;
			}
			return code != last;
		}
	}
}
