/*
 * Gathers string extension helpers: word splitting, case- and culture-aware searching and prefix
 * tests, single and bounded replacements, CSV field quoting, chunking, joining of non-blank
 * values, whitespace collapsing and character counting. The culture-aware methods turn a
 * StringComparison into CompareOptions through two private mappers and then call CompareInfo.
 * ToCsvField, CollapseWhitespace and ReplaceRange borrow one thread-local StringBuilder and clear
 * it after use, so none of them may run inside another on the same thread.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security;
using System.Text;

namespace StringExtensions
{
    internal static class StringHelpers
    {
        #region Private Static Readonly Fields

        /// <summary>
        /// Each thread gets its own builder with a starting capacity of 256, so the borrowing
        /// methods never share a buffer across threads.
        /// </summary>
        private static readonly System.Threading.ThreadLocal<System.Text.StringBuilder> _sb = new System.Threading.ThreadLocal<System.Text.StringBuilder>(() => new System.Text.StringBuilder(256));

        private static readonly char[] _splitChars = { ' ' };

        private static readonly char[] quoteSearch = { ',', '"', '\r', '\n', '\t' };

        #endregion
        #region Internal Extension Methods

        /// <summary>
        /// Splits only on the space character and drops empty entries, so "a  b" gives two words
        /// while tabs and newlines stay inside words.
        /// </summary>
        internal static string[] SplitWords(this string a)
        {
            return a == null ? Array.Empty<string>() : a.Split(_splitChars, StringSplitOptions.RemoveEmptyEntries) ?? Array.Empty<string>();
        }

        internal static string FirstWord(this string a)
        {
            // Because empty entries are removed, first can still be blank only if it holds other
            // whitespace such as "\t", and the check below turns that into null.
            string first = a == null ? null : a.SplitWords().FirstOrDefault();

            return string.IsNullOrWhiteSpace(first) ? null : first;
        }

        public static string TrimUpper(this string a)
        {
            // Null yields an empty string rather than null, so callers can compare the result
            // without a null check.
            if (a == null)
            {
                return string.Empty;
            }

            return a.Trim().ToUpperInvariant();
        }


        public static bool StartsWithChar(this string a, char chr)
        {
            if (string.IsNullOrEmpty(a))
            {
                return false;
            }

            return a[0] == chr;
        }


        public static bool EndsWithChar(this string a, char chr)
        {
            if (string.IsNullOrEmpty(a))
            {
                return false;
            }

            return a[a.Length - 1] == chr;
        }

        public static bool Contains(this string s, char value, StringComparison comparison)
        {
            return s.IndexOfCharCompare(value, comparison) >= 0;
        }

        /// <summary>
        /// Returns the index of b in a, or -1 if it is absent, under the given comparison; any
        /// value outside the six StringComparison members throws ArgumentException.
        /// </summary>
        public static int IndexOfCharCompare(this string a, char b, StringComparison c)
        {
            CompareInfo i;

            switch (c)
            {
                case StringComparison.CurrentCulture:
                case StringComparison.CurrentCultureIgnoreCase:
                    i = CultureInfo.CurrentCulture.CompareInfo;
                    // The mapper passes IgnoreCase for the IgnoreCase variant and None otherwise.
                    return i.IndexOf(a, b, GetCaseCompareOfComparisonCulture(c));

                case StringComparison.InvariantCulture:
                case StringComparison.InvariantCultureIgnoreCase:
                    i = CultureInfo.InvariantCulture.CompareInfo;
                    return i.IndexOf(a, b, GetCaseCompareOfComparisonCulture(c));

                case StringComparison.Ordinal:
                    return a.IndexOf(b);
                case StringComparison.OrdinalIgnoreCase:
                    i = CultureInfo.InvariantCulture.CompareInfo;
                    return i.IndexOf(a, b, CompareOptions.OrdinalIgnoreCase);
                default:
                    throw new ArgumentException(SR.NotSupported_StringComparison);
            }
        }

        #region Methods

        public static bool Contains(this string s, string value, StringComparison comparison)
        {
            return s.IndexOf(value, comparison) >= 0;
        }


        /// <summary>
        /// Replaces every match of b in a under comparison d. For example "aXbxc" with b "x", c "-"
        /// and OrdinalIgnoreCase finds index 1, appends "a-", moves last to 2, finds 3, appends
        /// "b-", then appends the tail "c" to give "a-b-c".
        /// </summary>
        public static string ReplaceWith(this string a, string b, string c, StringComparison d)
        {
            if (string.IsNullOrEmpty(b))
            {
                // A null or empty search string is passed on to string.Replace unchanged.
                return a.Replace(b, c);
            }

            int index = a.IndexOf(b, d);

            if (index < 0)
            {
                // With no match, the original instance is returned and no builder is created.
                return a;
            }

            StringBuilder sb = new StringBuilder(a.Length);
            int last = 0;

            while (index >= 0)
            {
                sb.Append(a, last, index - last).Append(c);
                last = index + b.Length;
                // The search stops once last reaches the end, so a match that ends the string ends
                // the loop.
                index = last < a.Length ? a.IndexOf(b, last, d) : -1;
            }

            return sb.Append(a, last, a.Length - last).ToString();
        }


        /// <summary>
        /// Tests whether a starts with b, with the extra options d OR-ed into those derived from c;
        /// an empty b is always a prefix, and a null b throws.
        /// </summary>
        public static bool StartsWithOptions(this string a, string b, StringComparison c, CompareOptions d)
        {
            if (b == null)
            {
                throw new ArgumentNullException(nameof(b));
            }

            if (b.Length == 0)
            {
                return true;
            }

            switch (c)
            {
                case StringComparison.CurrentCulture:
                    return CultureInfo.CurrentCulture.CompareInfo.IsPrefix(a, b, GetCaseCompareOfComparisonCulture(c) | d);

                case StringComparison.CurrentCultureIgnoreCase:
                    return CultureInfo.CurrentCulture.CompareInfo.IsPrefix(a, b, GetCaseCompareOfComparisonCulture(c) | d);

                case StringComparison.InvariantCulture:
                    return CultureInfo.InvariantCulture.CompareInfo.IsPrefix(a, b, GetCaseCompareOfComparisonCulture(c) | d);

                case StringComparison.InvariantCultureIgnoreCase:
                    return CultureInfo.InvariantCulture.CompareInfo.IsPrefix(a, b, GetCaseCompareOfComparisonCulture(c) | d);

                case StringComparison.Ordinal:
                    // CompareInfo accepts Ordinal and OrdinalIgnoreCase only on their own, so for
                    // the two ordinal cases any d other than None makes IsPrefix throw
                    // ArgumentException.
                    return CultureInfo.InvariantCulture.CompareInfo.IsPrefix(a, b, c.GetCompareOptionsFromOrdinalStringComparison() | d);

                case StringComparison.OrdinalIgnoreCase:
                    return CultureInfo.InvariantCulture.CompareInfo.IsPrefix(a, b, c.GetCompareOptionsFromOrdinalStringComparison() | d);

                default:

                    throw new ArgumentException(SR.NotSupported_StringComparison);
            }
        }

        private static CompareOptions GetCaseCompareOfComparisonCulture(StringComparison comparisonType)
        {
            // CurrentCultureIgnoreCase is 1 and InvariantCultureIgnoreCase is 3, so the low bit
            // gives 1, which is CompareOptions.IgnoreCase; the other two culture values are even
            // and give None.
            return (CompareOptions)((int)comparisonType & 1);
        }

        private static CompareOptions GetCompareOptionsFromOrdinalStringComparison(this StringComparison comparisonType)
        {
            // Keeps the lowest set bit and shifts it up by 28: Ordinal (4) gives 4 << 28, which is
            // CompareOptions.Ordinal, and OrdinalIgnoreCase (5) gives 1 << 28, which is
            // CompareOptions.OrdinalIgnoreCase.
            return (CompareOptions)(((int)comparisonType & -(int)comparisonType) << 28);
        }
        #endregion

        internal static SecureString ToSecureString(this string a)
        {
            // Null, empty and whitespace-only input return null instead of an empty SecureString;
            // otherwise the caller owns the returned instance.
            if (string.IsNullOrWhiteSpace(a))
            {
                return null;
            }

            SecureString secure = new SecureString();

            foreach (char chr in a.ToCharArray())
            {
                secure.AppendChar(chr);
            }

            return secure;
        }

        /// <summary>
        /// Quotes a value when it contains a comma, double quote, CR, LF or tab, doubling every
        /// embedded quote, so a"b becomes "a""b"; other values and null are returned as they are.
        /// </summary>
        internal static string ToCsvField(this string s)
        {
            StringBuilder sb;
            string str;

            if (s == null)
            {
                return s;
            }

            if (s.IndexOfAny(quoteSearch) != -1)
            {
                sb = _sb.Value;

                sb.Clear();

                sb.Append('\"');

                foreach (char x in s)
                {
                    if (x == '\"')
                    {
                        sb.Append('\"');
                    }

                    sb.Append(x);
                }

                // The tab replacement runs over the whole finished field, so quoted tabs come out
                // as spaces.
                sb.Append('\"')
                  .Replace('\t', ' ');

                str = sb.ToString();
                sb.Clear();

                return str;
            }

            return s;
        }

        /// <summary>
        /// Yields consecutive pieces of partLength characters, with a shorter last piece: "abcde"
        /// with 2 gives "ab", "cd", "e". As an iterator, the argument checks run only when
        /// enumeration starts.
        /// </summary>
        internal static IEnumerable<string> SplitIntoChunks(this string s, int partLength)
        {
            int index;

            if (s == null)
            {
                throw new ArgumentNullException(nameof(s));
            }

            if (partLength <= 0)
            {
                throw new ArgumentException("Part length has to be positive.", nameof(partLength));
            }

            for (index = 0; index < s.Length; index += partLength)
            {
                yield return s.Substring(index, Math.Min(partLength, s.Length - index));
            }
        }

        internal static string ReplaceFirst(this string source, string find, string replace, StringComparison stringComparison = StringComparison.Ordinal)
        {
            int Place;

            if (source.Length < find.Length)
            {
                return source;
            }
            else
            {
                // Searches only the first find.Length characters, so a match can only be at index
                // 0 and later matches are ignored.
                Place = source.IndexOf(find, 0, find.Length, stringComparison);
            }

            if (Place != 0)
            {
                return source;
            }

            return source.Remove(Place, find.Length).Insert(Place, replace);
        }

        internal static string ReplaceLast(this string source, string find, string replace, StringComparison stringComparison = StringComparison.Ordinal)
        {
            int Place;
            // Searches only the last find.Length characters, ending at the final index, so just a
            // match that ends the string is replaced.
            if (source.Length >= find.Length) Place = source.LastIndexOf(find, source.Length - 1, find.Length, stringComparison); else return source;
            if (Place < 0) return source;
            if (Place != (source.Length - find.Length)) return source;
            return source.Remove(Place, find.Length).Insert(Place, replace);
        }

        internal static string JoinNonBlank(string a, IEnumerable<string> b)
        {
            // Blank items are dropped before joining, and the whole result is trimmed, which also
            // trims leading and trailing spaces of the outer items. A null sequence gives an empty
            // string.
            return b == null ? string.Empty : (string.Join(a, from item in b where !string.IsNullOrWhiteSpace(item) select item)).Trim();
        }

        internal static string JoinNonBlankValues(string a, params string[] items)
        {
            return string.Join(a, from item in items where !string.IsNullOrWhiteSpace(item) select item).Trim();
        }

        internal static string JoinDistinct(string a, params string[] items)
        {
            // Blank items are removed before Distinct, which uses default string equality and is
            // therefore case-sensitive.
            return string.Join(a, (from item in items where !string.IsNullOrWhiteSpace(item) select item).Distinct()).Trim();
        }

        /// <summary>
        /// Replaces each run of whitespace characters, including tabs and newlines, with one space
        /// without trimming the ends, so "a \t\nb" becomes "a b".
        /// </summary>
        internal static string CollapseWhitespace(this string source)
        {
            StringBuilder sb;

            bool lastCharWasSpace;
            char currentChar;
            string str;

            sb = _sb.Value;

            sb.Clear();

            lastCharWasSpace = false;

            for (int i = 0; i < source.Length; ++i)
            {
                currentChar = source[i];

                if (char.IsWhiteSpace(currentChar))
                {
                    if (lastCharWasSpace)
                    {
                        continue;
                    }

                    sb.Append(' ');
                    lastCharWasSpace = true;
                }
                else
                {
                    sb.Append(currentChar);
                    lastCharWasSpace = false;
                }
            }

            str = sb.ToString();

            sb.Clear();

            return str;
        }

        internal static int CountOccurrences(string a, string subText)
        {
            // Counts the positions where both strings hold the same character, up to the shorter
            // length: "abc" and "abd" give 2.
            return (from index in Enumerable.Range(0, Math.Min(a.Length, subText.Length))
                    where a[index] == subText[index]
                    select index).Count();
        }

        /// <summary>
        /// Both bounds are inclusive and must be valid indexes: for "a,b,c" with 0, 4 and ',' the
        /// result is 2.
        /// </summary>
        internal static int CountCharBetween(this string s, int startIndex, int endIndex, char c)
        {
            int result = 0;

            for (int index = startIndex; index <= endIndex; index++)
            {
                if (s[index] == c)
                {
                    result++;
                }
            }

            return result;
        }

        internal static int CountCharBetween(this char[] s, int startIndex, int endIndex, char c)
        {
            int result = 0;

            for (int index = startIndex; index <= endIndex; index++)
            {
                if (s[index] == c)
                {
                    result++;
                }
            }

            return result;
        }

        /// <summary>
        /// Builds the result as the text before startIndex, then replace, then the text after the
        /// removed length, for example "abcdef" with 1, 2 and "X" gives "aXdef".
        /// </summary>
        internal static string ReplaceRange(this string source, int startIndex, int length, string replace)
        {
            StringBuilder sb;
            string str;

            sb = _sb.Value;
            sb.Append(source.Substring(0, startIndex));
            sb.Append(replace);
            sb.Append(source.Substring(startIndex + length));
            str = sb.ToString();
            // Clearing here leaves the shared builder empty for the next method on this thread.
            sb.Clear();

            return str;
        }
        #endregion
    }
}
#pragma warning restore 1591
