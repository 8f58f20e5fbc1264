/*
 * Rewrites a string by choosing one of several alternate forms for each character listed in
 * SymbolForms, based on whether it links with the nearest listed character before it. Transform
 * first applies the ordinal replacements, then builds one TextToken per character holding the
 * character and a code. Codes 5 and 6 mean the character is emitted unchanged, while 0 to 3 index
 * that character's forms array. An optional pass collapses runs matched by TokenPattern into a
 * single character taken from TokenCodes. The last pass turns the tokens back into characters,
 * dropping every '\0' symbol.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using Localization3;
using StringExtensions;
using Startup;

namespace TextTransforms
{
    internal abstract class TextTransformer
    {
        private static readonly Dictionary<char, char[]> SymbolForms;
        private static readonly Dictionary<string, string> Replacements;
        private static readonly Dictionary<string, char[]> TokenCodes;
        private static readonly object WordPattern;
        private static readonly object TokenPattern;
        private static readonly object TransitionTables;

        internal static object Instance;

        internal static string Transform(
           object text,
           bool applyReplacements = true,
           bool mapTokens = false)
        {
            List<TextToken> tokens = new List<TextToken>();

            // Each replacement runs on the output of the previous one, in the dictionary's
            // enumeration order, so one pair can rewrite text produced by an earlier pair.
            if (applyReplacements)
            {
                foreach (KeyValuePair<string, string> replacement
                    in Replacements)
                {
                    text = ReplaceOrdinal(text, replacement.Key, replacement.Value,
                        StringComparison.Ordinal);
                }
            }

            string source = (string)text;

            // Exactly one token is added per character, so token indices equal character positions
            // in source. The TokenPattern pass below relies on this to index tokens by match
            // position.
            int position = 0;

            while (position < GetLength(source))
            {
                char current = source[position];

                // Characters matching WordPattern get code 5, and the look-back below skips them.
                // They therefore do not break a link between the listed characters on either side.
                if (RegexIsMatch(WordPattern, current.ToString()))
                {
                    tokens.Add(new TextToken(current, 5));
                }
                else if (!SymbolForms.TryGetValue(current, out _))
                {
                    // Characters without forms get code 6. Besides being copied through, a 6 found
                    // by the look-back blocks any link across it.
                    tokens.Add(new TextToken(current, 6));
                }
                else if (!tokens.Any())
                {
                    // The first token has nothing before it to link with, so it starts at code 0.
                    tokens.Add(new TextToken(current, 0));
                }
                else
                {
                    TextToken previous = new TextToken('\0', 6);

                    // Walks back over code-5 tokens to the nearest earlier token with another
                    // code, leaving index at that token's position so it can be rewritten.
                    int index = GetCount(tokens) - 1;

                    while (0 <= index)
                    {
                        previous = tokens[index];

                        if (previous.Code != 5)
                        {
                            break;
                        }

                        index--;
                    }

                    // Links only when all of these hold: the current character has a form at index
                    // 3 or 2, and the previous one has a form at index 1 or 2. If the previous
                    // token already closes a link (code 3), it must also have a form at index 2,
                    // so that it can sit between two neighbours. Otherwise the current character
                    // starts fresh at code 0.
                    if (previous.Code == 6
                        || !IsHeadChar(current)
                        || !IsTailChar(previous.Symbol)
                        || (previous.Code == 3 && !IsMiddleChar(previous.Symbol)))
                    {
                        tokens.Add(new TextToken(current, 0));
                    }
                    else if (previous.Code == 0)
                    {
                        // Example: for qualifying listed characters a, b, c, a gets 0. Then b
                        // turns a into 1 and gets 3. Then c finds b at 3, turns it into 2 and gets
                        // 3. The output uses forms 1, 2 and 3.
                        tokens[index] = new TextToken(previous.Symbol, 1);

                        tokens.Add(new TextToken(current, 3));
                    }
                    else
                    {
                        // A previous token at code 3 is now linked on both sides, so it moves to
                        // code 2.
                        tokens[index] = new TextToken(previous.Symbol, 2);

                        tokens.Add(new TextToken(current, 3));
                    }
                }

                position++;
            }

            if (mapTokens)
            {
                // Matches run over text, which is the same string as source after the
                // replacements, so match positions line up with token indices.
                IEnumerator matches = (IEnumerator)GetMatchEnumerator(MatchAll(TokenPattern, text));

                try
                {
                    while (MoveNext2(matches))
                    {
                        Match match = (Match)GetCurrentMatch(matches);

                        // Every matched string must be a key of TokenCodes, or the indexer throws
                        // KeyNotFoundException.
                        char[] codes = TokenCodes[(string)GetCaptureValue(match)];

                        int start = GetCaptureIndex(match);

                        int end = GetCaptureIndex(match) + GetCaptureLength(match);

                        byte startCode = tokens[start].Code;

                        byte endCode = tokens[end - 1].Code;

                        // The codes of the match's first and last tokens select a row of
                        // TransitionTables and an entry in it. That entry chooses which element of
                        // codes to use.
                        byte column = ((byte[])((object[])TransitionTables)[startCode])[endCode];

                        // A '\0' entry leaves the matched tokens as they are.
                        if (codes[column] == 0)
                        {
                            continue;
                        }

                        // The whole match collapses into one code-6 token carrying the chosen
                        // character. The rest become '\0' tokens, which the output pass drops, so
                        // the string gets shorter.
                        tokens[start] = new TextToken(codes[column], 6);

                        for (int offset = start + 1; offset < end; offset++)
                        {
                            tokens[offset] = new TextToken('\0', 6);
                        }
                    }
                }
                finally
                {
                    // Disposes the enumerator when it supports IDisposable, the same cleanup a
                    // foreach loop performs.
                    IDisposable disposable = matches as IDisposable;

                    if (disposable != null)
                    {
                        disposable.Dispose();
                    }
                }
            }

            List<char> output = new List<char>();

            foreach (TextToken token in tokens)
            {
                // Because char is unsigned, this test is true only for '\0', the marker left by
                // collapsed matches.
                if (token.Symbol <= '\0')
                {
                    continue;
                }

                if (token.Code == 6 || token.Code == 5)
                {
                    output.Add(token.Symbol);
                }
                else
                {
                    // Codes 0 to 3 index the forms array. These codes are given only to characters
                    // found in SymbolForms, so the lookup has an entry.
                    output.Add(SymbolForms[token.Symbol][token.Code]);
                }
            }

            return new string((char[])ToCharArray(output));
        }

        /// <summary>
        /// True when the character has a non-'\0' form at index 2. Characters missing from
        /// SymbolForms give false.
        /// </summary>
        private static bool HasMiddleMark(char symbol)
        {
            char[] forms;

            if (SymbolForms.TryGetValue(symbol,
                out forms))
            {
                return forms[2] > '\0';
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// True when a form exists at index 1 or, failing that, at index 2. It is applied to the
        /// earlier character of a link.
        /// </summary>
        private static bool HasTailMark(char symbol)
        {
            char[] forms;

            if (!SymbolForms.TryGetValue(symbol,
                out forms))
            {
                return false;
            }
            else if (forms[1] > '\0')
            {
                return true;
            }
            else
            {
                return forms[2] > '\0';
            }
        }

        /// <summary>
        /// True when a form exists at index 3 or, failing that, at index 2. It is applied to the
        /// later character of a link.
        /// </summary>
        private static bool HasHeadMark(char symbol)
        {
            char[] forms;

            if (!SymbolForms.TryGetValue(symbol,
                out forms))
            {
                return false;
            }
            else if (forms[3] > '\0')
            {
                return true;
            }
            else
            {
                return forms[2] > '\0';
            }
        }

        /// <summary>
        /// Delegates to StringHelpers.ReplaceWith with the given comparison. Transform always
        /// passes Ordinal.
        /// </summary>
        internal static object ReplaceOrdinal(object text, object oldValue, object newValue, StringComparison comparison)
        {
            return StringHelpers.ReplaceWith((string)text, (string)oldValue, (string)newValue, comparison);
        }

        internal static bool RegexIsMatch(object regex, object input)
        {
            return ((Regex)regex).IsMatch((string)input);
        }

        internal static int GetCount(
           object tokens)
        {
            return
                ((List<TextToken>)tokens).Count;
        }

        internal static bool IsHeadChar(char symbol)
        {
            return HasHeadMark(symbol);
        }

        internal static bool IsTailChar(char symbol)
        {
            return HasTailMark(symbol);
        }

        internal static bool IsMiddleChar(char symbol)
        {
            return HasMiddleMark(symbol);
        }

        internal static int GetLength(object text)
        {
            return ((string)text).Length;
        }

        internal static object MatchAll(object regex, object input)
        {
            return ((Regex)regex).Matches((string)input);
        }

        internal static object GetMatchEnumerator(object matches)
        {
            return ((MatchCollection)matches).GetEnumerator();
        }

        internal static object GetCurrentMatch(object enumerator)
        {
            return ((IEnumerator)enumerator).Current;
        }

        internal static object GetCaptureValue(object capture)
        {
            return ((Capture)capture).Value;
        }

        internal static int GetCaptureIndex(object capture)
        {
            return ((Capture)capture).Index;
        }

        internal static int GetCaptureLength(object capture)
        {
            return ((Capture)capture).Length;
        }

        internal static bool MoveNext2(object enumerator)
        {
            return ((IEnumerator)enumerator).MoveNext();
        }

        internal static object ToCharArray(object characters)
        {
            return ((List<char>)characters).ToArray();
        }

        internal static bool IsInstanceNull()
        {
            return Instance == null;
        }

        internal static TextTransformer GetInstance()
        {
            return (TextTransformer)Instance;
        }

        internal static void InitializeArray(object array, RuntimeFieldHandle field)
        {
            RuntimeHelpers.InitializeArray((Array)array, field);
        }

        internal static object GetResourceObject(int id)
        {
            return StringTable.cwao(id);
        }

        private readonly struct TextToken
        {
            internal readonly char Symbol;
            internal readonly byte Code;
            private static object Cache;

            /// <summary>
            /// Every construction runs the Bootstrapper step through EnsureInitialized before the
            /// fields are set.
            /// </summary>
            internal TextToken(char symbol, byte code)
            {
                EnsureInitialized();

                Symbol = symbol;

                Code = code;
            }

            internal static void EnsureInitialized()
            {
                Bootstrapper.cwdq();
            }

            internal static bool IsCacheNull()
            {
                return Cache == null;
            }

            internal static object GetCache()
            {
                return Cache;
            }
        }
    }
}
