namespace Telvozo.MyFamilyTree
{
	public partial class Metaphone3
	{
		// The word being encoded, upper-cased by SetWord.
		private string inWord = string.Empty;
		// Length of the word, index of its last character and the current position.
		private int uld;
		private int ull;
		private int ulk;
		// The primary and alternate keys built by Encode.
		private readonly global::System.Text.StringBuilder primary = new global::System.Text.StringBuilder();
		private readonly global::System.Text.StringBuilder secondary = new global::System.Text.StringBuilder();
		// Longest key kept after encoding.
		private int metaphLength = 8;
		private bool encodeVowels;
		private bool encodeExact;
		// Set by the letter handlers on an inverted 'AL'; Encode and the E rule clear it.
		private bool alInversion;

		public void SetWord(string word)
		{
			inWord = (string)ToUpperText(word);
			uld = GetTextLength(inWord);
		}

		public void SetEncodeVowels(bool value)
		{
			encodeVowels = value;
		}

		public void SetEncodeExact(bool value)
		{
			encodeExact = value;
		}

		public string GetMetaphone()
		{
			return primary.ToString();
		}

		// The character at a position, or '\0' outside the word.
		private char uly(int at)
		{
			if (at < 0 || at > uld - 1)
				return '\0';
			return GetTextChar(inWord, at);
		}

		// True when the length characters from start are one of the listed strings; false when
		// the window leaves the word.
		private bool uma(int start, int length, string[] compareStrings)
		{
			if (start < 0 || start > uld - 1 || start + length - 1 > uld - 1)
				return false;
			string target = (string)SubstringRange(inWord, start, length);
			foreach (string compare in compareStrings)
			{
				if (TextEquals(target, compare))
					return true;
			}
			return false;
		}

		private bool ulv(int at)
		{
			if (at < 0 || at >= uld)
				return false;
			return CheckCharacter(uly(at));
		}

		private static bool CheckCharacter(char c)
		{
			return "AEIOUY\u00C0\u00C1\u00C2\u00C3\u00C4\u00C5\u00C6\u00C8\u00C9\u00CA\u00CB\u00CC\u00CD\u00CE\u00CF\u00D2\u00D3\u00D4\u00D5\u00D6\u00D8\u00D9\u00DA\u00DB\u00DC\u00DD".IndexOf(c) >= 0;
		}

		private static bool EqualsWithComparison(string first, string second, global::System.StringComparison comparison)
		{
			return string.Equals(first, second, comparison);
		}

		// A vowel code is not written twice in a row into the same key.
		private void AddToKey(global::System.Text.StringBuilder key, string code)
		{
			string vowel = (string)GetString(75074);
			if (!(TextEquals(code, vowel) && key.Length > 0 && key.ToString().EndsWith(vowel, global::System.StringComparison.Ordinal)))
				key.Append(code);
		}

		private void ulo(string main)
		{
			AddToKey(primary, main);
			AddToKey(secondary, main);
		}

		private void ulp(string main, string alternate)
		{
			AddToKey(primary, main);
			AddToKey(secondary, alternate);
		}

		private void ulq(string mainExact, string alternateExact, string main, string alternate)
		{
			if (encodeExact)
				ulp(mainExact, alternateExact);
			else
				ulp(main, alternate);
		}

		private void ulr(string exact, string main)
		{
			ulo(encodeExact ? exact : main);
		}

		// Moves the position by the first count, or by the second when vowels are encoded.
		private void ulx(int ifNotEncodeVowels, int ifEncodeVowels)
		{
			ulk += encodeVowels ? ifEncodeVowels : ifNotEncodeVowels;
		}
	}
}
