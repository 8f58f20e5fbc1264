/*
 * Turns a word into a fixed-length code by running it through a long, strictly ordered chain of
 * rewrites. The chain is culture-invariant lowercasing, a cleanup regex, prefix substitutions,
 * character and substring replacements and regex replacements, then padding and truncation to 10
 * characters (longCode) or 6. Most search and replacement strings come from StringTable.cwao
 * through LookupString. The static constructor runs the bootstrap call and sets the cleanup regex
 * and culture before Normalize can run. The one-line helpers cast their object arguments to
 * string, Regex or CultureInfo, so a wrong type throws InvalidCastException.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using Localization3;
using Startup;
using StringExtensions;

namespace TextProcessing
{
    internal abstract class WordNormalizer
    {
        /// <summary>
        /// Built once in the static constructor from a string-table pattern; every match is deleted
        /// from the lowercased word.
        /// </summary>
        private static readonly object cleanupPattern;
        /// <summary>
        /// Holds CultureInfo.InvariantCulture so lowercasing does not change with the current
        /// thread culture.
        /// </summary>
        private static readonly object culture;

        /// <summary>
        /// longCode selects the variant: true yields 10 characters and adds trailing-'e' removal,
        /// an extra prefix rule, early 'j'/'y' handling and final-letter markers; false yields 6
        /// characters and applies its own extra replacements instead.
        /// </summary>
        internal static string Normalize(object text, bool longCode = true)
        {
            // Null and empty input, and words that the cleanup or the 'e' removal leave empty,
            // return an empty string instead of a code.
            if (string.IsNullOrEmpty((string)text))
                return string.Empty;
            text = ToLowerCulture(text, culture);
            text = ApplyRegex(cleanupPattern, text, string.Empty);
            if (IsEmpty(text))
                return string.Empty;
            // For example, with longCode a five-letter word ending in 'e' continues as its first
            // four letters.
            if (longCode && StringHelpers.EndsWithChar((string)text, 'e'))
                text = Substring3(text, 0, GetLength(text) - 1);
            if (IsEmpty(text))
                return string.Empty;

            // Only the first matching prefix is rewritten; Math.Min clamps the cut, so a word of 2
            // letters against a skip of 5 becomes just the new prefix instead of throwing.
            if (StartsWithText(text, LookupString(75322), StringComparison.Ordinal))
                text = Concatenate(LookupString(75336), SubstringFrom(text, Math.Min(5, GetLength(text))));
            else if (StartsWithText(text, LookupString(75350), StringComparison.Ordinal))
                text = Concatenate(LookupString(75364), SubstringFrom(text, Math.Min(5, GetLength(text))));
            else if (StartsWithText(text, LookupString(75378), StringComparison.Ordinal))
                text = Concatenate(LookupString(75392), SubstringFrom(text, Math.Min(5, GetLength(text))));
            else if (longCode && StartsWithText(text, LookupString(75406), StringComparison.Ordinal))
                text = Concatenate(LookupString(75422), SubstringFrom(text, Math.Min(6, GetLength(text))));
            else if (StartsWithText(text, LookupString(75438), StringComparison.Ordinal))
                text = Concatenate(LookupString(75454), SubstringFrom(text, Math.Min(6, GetLength(text))));
            else if (StartsWithText(text, LookupString(75470), StringComparison.Ordinal))
                text = Concatenate(LookupString(75478), SubstringFrom(text, Math.Min(2, GetLength(text))));
            else if (StartsWithText(text, LookupString(75486), StringComparison.Ordinal))
                text = Concatenate(LookupString(75494), SubstringFrom(text, Math.Min(2, GetLength(text))));

            // Each replacement sees the output of the one before, so order matters: these
            // multi-letter rules run while 'c', 'q' and 'x' are still present, before they are
            // folded to 'k'.
            text = ReplaceText(text, LookupString(75502), LookupString(75510), StringComparison.Ordinal);
            text = ReplaceText(text, LookupString(75518), LookupString(75526), StringComparison.Ordinal);
            text = ReplaceText(text, LookupString(75534), LookupString(75542), StringComparison.Ordinal);
            text = ReplaceText(text, LookupString(75550), LookupString(75558), StringComparison.Ordinal);
            text = ReplaceText(text, LookupString(75566), LookupString(75576), StringComparison.Ordinal);
            text = ReplaceChar(text, 'c', 'k');
            text = ReplaceChar(text, 'q', 'k');
            text = ReplaceChar(text, 'x', 'k');
            text = ReplaceChar(text, 'v', 'f');
            text = ReplaceText(text, LookupString(75586), LookupString(75594), StringComparison.Ordinal);
            text = ReplaceText(text, LookupString(75602), LookupString(75612), StringComparison.Ordinal);
            text = ReplaceText(text, LookupString(75622), LookupString(75632), StringComparison.Ordinal);
            text = ReplaceChar(text, 'd', 't');
            text = ReplaceText(text, LookupString(75642), LookupString(75650), StringComparison.Ordinal);
            text = ReplaceChar(text, 'b', 'p');
            text = ReplaceText(text, LookupString(75658), LookupString(75666), StringComparison.Ordinal);
            text = ReplaceChar(text, 'z', 's');

            // The leading vowel is checked before vowels turn into '3', since afterwards it could
            // no longer be told apart; it gets the same table string used for a leading 'y' or
            // 'h'.
            char first = CharAt(text, 0);
            if (first == 'a' || first == 'e' || first == 'i' || first == 'o' || first == 'u')
                text = Concatenate(LookupString(75074), SubstringFrom(text, Math.Min(1, GetLength(text))));
            text = ReplaceChar(text, 'a', '3');
            text = ReplaceChar(text, 'e', '3');
            text = ReplaceChar(text, 'i', '3');
            text = ReplaceChar(text, 'o', '3');
            text = ReplaceChar(text, 'u', '3');

            // In the long variant 'j' becomes 'y' and 'y' is handled like a vowel here; the short
            // variant maps them to '2' near the end instead.
            if (longCode)
            {
                text = ReplaceChar(text, 'j', 'y');
                if (StartsWithText(text, LookupString(75674), StringComparison.Ordinal))
                    text = Concatenate(LookupString(75682), SubstringFrom(text, Math.Min(2, GetLength(text))));
                if (StringHelpers.StartsWithChar((string)text, 'y'))
                    text = Concatenate(LookupString(75074), SubstringFrom(text, Math.Min(1, GetLength(text))));
                text = ReplaceChar(text, 'y', '3');
            }

            text = ReplaceText(text, LookupString(75690), LookupString(75702), StringComparison.Ordinal);
            text = ReplaceText(text, LookupString(75714), LookupString(75722), StringComparison.Ordinal);
            text = ReplaceChar(text, 'g', 'k');
            // Each pattern is applied to the previous result, so these regex steps keep their
            // order.
            text = ReplaceWithRegex(text, LookupString(75730), LookupString(55502), RegexOptions.Compiled);
            text = ReplaceWithRegex(text, LookupString(75748), LookupString(75766), RegexOptions.Compiled);
            text = ReplaceWithRegex(text, LookupString(75772), LookupString(75790), RegexOptions.Compiled);
            text = ReplaceWithRegex(text, LookupString(75796), LookupString(55514), RegexOptions.Compiled);
            text = ReplaceWithRegex(text, LookupString(75814), LookupString(37224), RegexOptions.Compiled);
            text = ReplaceWithRegex(text, LookupString(75832), LookupString(37218), RegexOptions.Compiled);
            text = ReplaceWithRegex(text, LookupString(75850), LookupString(38602), RegexOptions.Compiled);
            text = ReplaceText(text, LookupString(75868), LookupString(75876), StringComparison.Ordinal);
            if (!longCode)
                text = ReplaceText(text, LookupString(75884), LookupString(75892), StringComparison.Ordinal);
            text = ReplaceText(text, LookupString(75900), LookupString(75910), StringComparison.Ordinal);
            // A trailing 'w', 'r' or 'l' in the long variant is swapped for the table string that
            // is later replaced with an empty string, before the remaining occurrences of that
            // letter become '2'.
            if (longCode && StringHelpers.EndsWithChar((string)text, 'w'))
                text = Concatenate(Substring3(text, 0, GetLength(text) - 1), LookupString(44232));
            if (!longCode)
                text = ReplaceText(text, LookupString(75920), LookupString(75930), StringComparison.Ordinal);
            text = ReplaceChar(text, 'w', '2');

            // A leading 'h' gets the leading-vowel replacement before the remaining 'h's become
            // '2'.
            if (StringHelpers.StartsWithChar((string)text, 'h'))
                text = Concatenate(LookupString(75074), SubstringFrom(text, Math.Min(1, GetLength(text))));
            text = ReplaceChar(text, 'h', '2');
            text = ReplaceText(text, LookupString(75940), LookupString(75948), StringComparison.Ordinal);
            if (longCode && StringHelpers.EndsWithChar((string)text, 'r'))
                text = Concatenate(Substring3(text, 0, GetLength(text) - 1), LookupString(44232));
            if (!longCode)
                text = ReplaceText(text, LookupString(75956), LookupString(75964), StringComparison.Ordinal);
            text = ReplaceChar(text, 'r', '2');
            text = ReplaceText(text, LookupString(75972), LookupString(75980), StringComparison.Ordinal);
            if (longCode && StringHelpers.EndsWithChar((string)text, 'l'))
                text = Concatenate(Substring3(text, 0, GetLength(text) - 1), LookupString(44232));
            if (!longCode)
                text = ReplaceText(text, LookupString(75988), LookupString(75996), StringComparison.Ordinal);
            text = ReplaceChar(text, 'l', '2');

            if (!longCode)
            {
                text = ReplaceChar(text, 'j', 'y');
                text = ReplaceText(text, LookupString(75674), LookupString(75682), StringComparison.Ordinal);
                text = ReplaceChar(text, 'y', '2');
            }

            // Removes every occurrence of one table string; in the long variant a trailing '3' is
            // then replaced by the leading-vowel string before the second removal.
            text = ReplaceText(text, LookupString(44226), string.Empty, StringComparison.Ordinal);
            if (longCode && StringHelpers.EndsWithChar((string)text, '3'))
                text = Concatenate(Substring3(text, 0, GetLength(text) - 1), LookupString(75074));
            text = ReplaceText(text, LookupString(44232), string.Empty, StringComparison.Ordinal);
            text = Concatenate(text, longCode ? LookupString(76020) : LookupString(76004));
            // Padding is appended before the cut; if code plus padding were shorter than 10 or 6
            // characters, Substring would throw ArgumentOutOfRangeException.
            return (string)Substring3(text, 0, longCode ? 10 : 6);
        }
        /// <summary>
        /// Runs once, before the first use of the class; the bootstrap call comes first, ahead of
        /// the string-table read for the cleanup pattern.
        /// </summary>
        static WordNormalizer()
        {
            InitializeLibrary();
            cleanupPattern = new Regex(StringTable.cwao(76044), RegexOptions.Compiled);
            culture = GetInvariantCulture();
        }
        /// <summary>
        /// Lowercases with the given culture; Normalize passes the invariant culture field.
        /// </summary>
        internal static object ToLowerCulture(object a, object b)
        {
            return ((string)a).ToLower((CultureInfo)b);
        }
        internal static object ApplyRegex(object a, object b, object c)
        {
            return ((Regex)a).Replace((string)b, (string)c);
        }
        internal static bool IsEmpty(object a)
        {
            return string.IsNullOrEmpty((string)a);
        }
        internal static object Substring3(object a, int b, int c)
        {
            return ((string)a).Substring(b, c);
        }
        internal static bool StartsWithText(object a, object b, StringComparison c)
        {
            return ((string)a).StartsWith((string)b, c);
        }
        internal static object LookupString(int a)
        {
            return StringTable.cwao(a);
        }
        internal static int GetLength(object a)
        {
            return ((string)a).Length;
        }
        /// <summary>
        /// Callers clamp b with Math.Min(n, length) because Substring throws when b exceeds the
        /// length; b equal to the length returns an empty string.
        /// </summary>
        internal static object SubstringFrom(object a, int b)
        {
            return ((string)a).Substring(b);
        }
        internal static object Concatenate(object a, object b)
        {
            return string.Concat((string)a, (string)b);
        }
        /// <summary>
        /// Every call in Normalize passes Ordinal, so matching is by exact character codes.
        /// </summary>
        internal static object ReplaceText(object a, object b, object c, StringComparison d)
        {
            return StringHelpers.ReplaceWith((string)a, (string)b, (string)c, d);
        }
        internal static object ReplaceChar(object a, char b, char c)
        {
            return ((string)a).Replace(b, c);
        }
        /// <summary>
        /// Throws IndexOutOfRangeException when b is outside the string, so the string must be
        /// non-empty for index 0.
        /// </summary>
        internal static char CharAt(object a, int b)
        {
            return ((string)a)[b];
        }
        internal static object ReplaceWithRegex(object a, object b, object c, RegexOptions d)
        {
            // Uses the static Regex.Replace, which builds or fetches a cached regex from the
            // pattern string on each call.
            return Regex.Replace((string)a, (string)b, (string)c, d);
        }
        internal static bool EndsWithChar(object a, char b)
        {
            return StringHelpers.EndsWithChar((string)a, b);
        }
        /// <summary>
        /// Tests only the first character.
        /// </summary>
        internal static bool StartsWithChar(object a, char b)
        {
            return StringHelpers.StartsWithChar((string)a, b);
        }
        /// <summary>
        /// Invoked only from the static constructor.
        /// </summary>
        internal static void InitializeLibrary()
        {
            Bootstrapper.cwdq();
        }
        internal static object GetInvariantCulture()
        {
            return CultureInfo.InvariantCulture;
        }
    }
}
