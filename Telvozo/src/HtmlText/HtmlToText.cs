/*
 * Turns an HTML string into text by running one working string through a fixed order of regex
 * passes: Removescript, Line, Markup, Htab, then Hspace, and finally HTML-decoding. The two
 * internal entry points differ only in the flag they pass to Convert. In plain mode Hspace matches
 * are dropped; in formatted mode they are reduced to a captured piece.
 */
using System;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Localization3;
using Startup;
using StringExtensions;

namespace HtmlText
{
    internal class HtmlToText
    {
        /// <summary>
        /// Shared by all calls, and each is cast to Regex where Convert uses it.
        /// </summary>
        private static readonly object Removescript;
        private static readonly object Markup;
        private static readonly object Line;
        private static readonly object Htab;
        private static readonly object Hspace;
        private static readonly object Space;

        internal static string ToPlainText(object html)
        {
            return Convert(html, false);
        }

        internal static string ToFormattedText(object html)
        {
            return Convert(html, true);
        }

        private static string Convert(object html, bool keepFormating = false)
        {
            // Because of the cast, a non-string argument throws InvalidCastException, and null,
            // empty or whitespace-only input returns an empty string.
            if (string.IsNullOrWhiteSpace((string)html))
            {
                return string.Empty;
            }

            string output = ((Regex)Removescript).Replace((string)html, string.Empty);
            output = ((Regex)Line).Replace(output, (string)StringTable.cwao(20150));

            // Matches are collected once and handled last to first, so replacing a later span
            // never shifts the Index of an earlier one that is still pending.
            foreach (Match match in ((Regex)Markup).Matches(output).Cast<Match>().Reverse())
            {
                // Markup that starts with the cwao(19932) string gets the same replacement that
                // Line matches got, and every other markup match is deleted.
                if (match.Value.StartsWith((string)StringTable.cwao(19932), StringComparison.Ordinal))
                {
                    output = (string)StringHelpers.ReplaceRange(output, match.Index, match.Length, StringTable.cwao(20150));
                }
                else
                {
                    output = (string)StringHelpers.ReplaceRange(output, match.Index, match.Length, string.Empty);
                }
            }

            output = ((Regex)Htab).Replace(output, string.Empty);

            if (!keepFormating)
            {
                output = ((Regex)Hspace).Replace(output, string.Empty);
                return WebUtility.HtmlDecode(output);
            }

            // If Space matches inside the named group, only that group's span is replaced by
            // Space's group of the same name and the rest of the outer match stays; otherwise the
            // whole match is removed.
            foreach (Match match in ((Regex)Hspace).Matches(output).Cast<Match>().Reverse())
            {
                Group group = match.Groups[(string)StringTable.cwao(103756)];
                Match inner = ((Regex)Space).Match(group.Value);
                if (inner.Success)
                {
                    output = (string)StringHelpers.ReplaceRange(output, group.Index, group.Length, inner.Groups[(string)StringTable.cwao(103756)].Value);
                }
                else
                {
                    output = (string)StringHelpers.ReplaceRange(output, match.Index, match.Length, string.Empty);
                }
            }

            // Decoding comes after every regex pass, so characters produced by decoding are never
            // seen by those patterns.
            return WebUtility.HtmlDecode(output);
        }

        public HtmlToText()
        {
            InitializeSettings();
        }

        internal static void InitializeSettings()
        {
            Bootstrapper.cwdq();
        }
    }
}
