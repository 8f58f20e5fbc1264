using System.Globalization;
using System.Text;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// Builds the original Metaphone key of a word (Lawrence Philips, 1990): the consonant sounds
	/// of the word, with the vowels kept only at its start and "th" written as 0. For example,
	/// "Knight" gives NT and "Smith" gives SM0. Letters other than A to Z are ignored; an empty or
	/// null word gives an empty key.
	/// </summary>
	internal static class Metaphone
	{
		internal static string GenerateMetaphone(string word)
		{
			StringBuilder letters = new StringBuilder();
			foreach (char c in (word ?? string.Empty).ToUpper(CultureInfo.InvariantCulture))
			{
				// Doubled letters sound once, except C (as in "accept").
				if (c >= 'A' && c <= 'Z' && (c == 'C' || letters.Length == 0 || letters[letters.Length - 1] != c))
				{
					letters.Append(c);
				}
			}
			string w = letters.ToString();
			if (w.Length == 0)
			{
				return string.Empty;
			}

			// Silent or changed first letters.
			if (w.StartsWith("AE") || w.StartsWith("GN") || w.StartsWith("KN") || w.StartsWith("PN") || w.StartsWith("WR"))
			{
				w = w.Substring(1);
			}
			else if (w[0] == 'X')
			{
				w = "S" + w.Substring(1);
			}
			else if (w.StartsWith("WH"))
			{
				w = "W" + w.Substring(2);
			}

			StringBuilder key = new StringBuilder();
			for (int i = 0; i < w.Length; i++)
			{
				char c = w[i];
				char prev = i > 0 ? w[i - 1] : '\0';
				char next = i + 1 < w.Length ? w[i + 1] : '\0';
				char after = i + 2 < w.Length ? w[i + 2] : '\0';
				switch (c)
				{
					case 'A':
					case 'E':
					case 'I':
					case 'O':
					case 'U':
						if (i == 0)
						{
							key.Append(c);
						}
						break;
					case 'B':
						// Silent in a closing "MB", as in "dumb".
						if (!(prev == 'M' && i == w.Length - 1))
						{
							key.Append('B');
						}
						break;
					case 'C':
						if (next == 'I' && after == 'A')
						{
							key.Append('X');
						}
						else if (next == 'H')
						{
							key.Append(prev == 'S' ? 'K' : 'X');
							i++;
						}
						else if (next == 'I' || next == 'E' || next == 'Y')
						{
							// Silent in "SCI", "SCE" and "SCY".
							if (prev != 'S')
							{
								key.Append('S');
							}
						}
						else
						{
							key.Append('K');
						}
						break;
					case 'D':
						if (next == 'G' && (after == 'E' || after == 'Y' || after == 'I'))
						{
							key.Append('J');
							i++;
						}
						else
						{
							key.Append('T');
						}
						break;
					case 'G':
						if (next == 'H' && !(i + 2 >= w.Length || IsVowel(after)))
						{
							// Silent "GH" before a consonant, as in "night".
						}
						else if (next == 'N' && (i + 2 == w.Length || (after == 'E' && i + 3 < w.Length && w[i + 3] == 'D' && i + 4 == w.Length)))
						{
							// Silent in a closing "GN" or "GNED".
						}
						else if ((next == 'I' || next == 'E' || next == 'Y') && prev != 'G')
						{
							key.Append('J');
						}
						else
						{
							key.Append('K');
						}
						break;
					case 'H':
						// Sounded only before a vowel and not after C, G, P, S or T.
						if (IsVowel(next) && !(prev == 'C' || prev == 'G' || prev == 'P' || prev == 'S' || prev == 'T'))
						{
							key.Append('H');
						}
						break;
					case 'K':
						if (prev != 'C')
						{
							key.Append('K');
						}
						break;
					case 'P':
						key.Append(next == 'H' ? 'F' : 'P');
						break;
					case 'Q':
						key.Append('K');
						break;
					case 'S':
						if (next == 'H')
						{
							key.Append('X');
							i++;
						}
						else if (next == 'I' && (after == 'O' || after == 'A'))
						{
							key.Append('X');
						}
						else
						{
							key.Append('S');
						}
						break;
					case 'T':
						if (next == 'I' && (after == 'O' || after == 'A'))
						{
							key.Append('X');
						}
						else if (next == 'H')
						{
							// The "th" sound is written as zero.
							key.Append('0');
							i++;
						}
						else if (!(next == 'C' && after == 'H'))
						{
							key.Append('T');
						}
						break;
					case 'V':
						key.Append('F');
						break;
					case 'W':
					case 'Y':
						if (IsVowel(next))
						{
							key.Append(c);
						}
						break;
					case 'X':
						key.Append("KS");
						break;
					case 'Z':
						key.Append('S');
						break;
					default:
						// F, J, L, M, N and R sound as written.
						key.Append(c);
						break;
				}
			}
			return key.ToString();
		}

		private static bool IsVowel(char c)
		{
			return c == 'A' || c == 'E' || c == 'I' || c == 'O' || c == 'U';
		}
	}
}
