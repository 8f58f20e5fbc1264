/*
 * Checks whether a text value is a well-formed language tag whose parts are all known subtags. A
 * registry of subtags grouped by type is built on first use from a text file under the local
 * application root, or from an embedded resource when that file is absent, and kept in a static
 * dictionary. Validation lowercases the tag, matches it against a compiled pattern, then requires
 * every capture of five named groups to be in the registry set keyed by that group's name. The
 * small object-typed helpers each wrap one framework call that the main methods route through.
 */
namespace Gedcom.Validation
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Text.RegularExpressions;

    internal abstract class LanguageTagValidator
    {
        private static void LoadRegistry()
        {
            // Replaces any earlier registry, so calling this again rebuilds it from scratch.
            registry = new Dictionary<string, HashSet<string>>();
            string path = (string)CombinePath(GetBaseDirectory(), Localization3.StringTable.cwao(47174));
            string[] lines;
            // A file on disk takes precedence over the embedded copy.
            if (File.Exists(path))
            {
                lines = File.ReadAllLines(path);
            }
            else
            {
                lines = (string[])SplitLines(DecodeBytes(GetUtf8Encoding(), Telvozo.MyFamilyTree.Properties.Resources.LanguageSubtagRegistry));
            }

            // Type and subtag carry over between lines until both are known, so within a record
            // they may appear in either order.
            string type = string.Empty;
            string subtag = string.Empty;
            foreach (string line in lines)
            {
                // A record-marker line discards any half-collected pair.
                if (StartsWithComparison(line, GetResourceString(47226), StringComparison.Ordinal))
                {
                    type = string.Empty;
                    subtag = string.Empty;
                }
                else if (StartsWithComparison(line, GetResourceString(47234), StringComparison.Ordinal))
                {
                    // Keeps only the text after the last colon, trimmed and lowercased; for
                    // example "a:b: Xy " yields "xy".
                    type = (string)ToLowerText(TrimValue(((IEnumerable<string>)SplitByChars(line, new char[] { ':' })).Last<string>()));
                }
                else if (StartsWithComparison(line, Localization3.StringTable.cwao(47248), StringComparison.Ordinal))
                {
                    subtag = (string)ToLowerText(((IEnumerable<string>)SplitByChars(line, new char[] { ':' })).Last<string>().Trim());
                }

                // Lines that leave the pair incomplete add nothing; the line that completes it
                // falls through and stores it.
                if (IsEmptyString(type) || IsEmptyString(subtag))
                {
                    continue;
                }

                if (!registry.ContainsKey(type))
                {
                    registry[type] = new HashSet<string>();
                }
                registry[type].Add(subtag);
                // After storing, both values are cleared, so a further pair in the same record
                // needs its own type and subtag lines.
                type = string.Empty;
                subtag = string.Empty;
            }
        }

        internal static bool IsValidLanguageTag(object tag)
        {
            // Loads the registry lazily on the first validation call.
            if (registry == null)
            {
                ReloadRegistry();
            }
            // Null, empty or whitespace-only input is rejected; a non-string argument throws on
            // the cast instead.
            if (string.IsNullOrWhiteSpace((string)tag))
            {
                return false;
            }

            // Lowercasing matters because registry entries are stored lowercased, so captures
            // compare equal regardless of the input's casing.
            Match match = (Match)MatchPattern(languageTagPattern, ((string)tag).ToLowerInvariant());
            if (!match.Success)
            {
                return false;
            }
            // Each named group must map to a registry type of the same name; the first failing
            // group ends validation.
            if (!AllCapturesInRegistry(match, GetResourceString(47266)))
            {
                return false;
            }
            if (!AllCapturesInRegistry(match, GetResourceString(47286)))
            {
                return false;
            }
            if (!CheckCaptures(match, Localization3.StringTable.cwao(33078)))
            {
                return false;
            }
            if (!CheckCaptures(match, Localization3.StringTable.cwao(47304)))
            {
                return false;
            }
            return AllCapturesInRegistry(match, GetResourceString(47320));
        }

        internal static bool AllCapturesInRegistry(object match, object group)
        {
            // Walks every capture of the group, so repeated parts such as several variants are
            // each checked; a group that captured nothing passes.
            IEnumerator captures = (IEnumerator)GetCaptureEnumerator(GetCaptures(GetGroup(((Match)match).Groups, group)));
            try
            {
                while (MoveNextItem(captures))
                {
                    object current = GetCurrentItem(captures);
                    // The registry lookup only happens when a capture exists, and throws if no
                    // type matches the group name.
                    if (!registry[(string)group].Contains(current.ToString()))
                    {
                        return false;
                    }
                }
            }
            finally
            {
                // Disposes the enumerator when it supports it, even on an early false return.
                IDisposable disposable = captures as IDisposable;
                if (disposable != null)
                {
                    DisposeObject(disposable);
                }
            }
            return true;
        }

        internal static object GetBaseDirectory()
        {
            return FileCaching.AppStorage.LocalAppRoot;
        }

        internal static object CombinePath(object a, object b)
        {
            return Path.Combine((string)a, (string)b);
        }

        internal static object GetUtf8Encoding()
        {
            return Encoding.UTF8;
        }

        internal static object DecodeBytes(object a, object b)
        {
            return ((Encoding)a).GetString((byte[])b);
        }

        internal static object SplitLines(object a)
        {
            // Splitting into lines is delegated, so how line endings are handled depends on that
            // helper.
            return StringExtensions.StringHelpers.SplitWords((string)a);
        }

        internal static object GetResourceString(int a)
        {
            return Localization3.StringTable.cwao(a);
        }

        internal static bool StartsWithComparison(object a, object b, StringComparison c)
        {
            return ((string)a).StartsWith((string)b, c);
        }

        internal static object SplitByChars(object a, object b)
        {
            return ((string)a).Split((char[])b);
        }

        internal static object TrimValue(object a)
        {
            return ((string)a).Trim();
        }

        internal static object ToLowerText(object a)
        {
            return ((string)a).ToLowerInvariant();
        }

        internal static bool IsEmptyString(object a)
        {
            return string.IsNullOrEmpty((string)a);
        }

        internal static void ReloadRegistry()
        {
            LoadRegistry();
        }

        internal static object MatchPattern(object a, object b)
        {
            return ((Regex)a).Match((string)b);
        }

        /// <summary>
        /// Forwards to the same registry check used for the other groups.
        /// </summary>
        internal static bool CheckCaptures(object a, object b)
        {
            return AllCapturesInRegistry(a, b);
        }

        internal static object GetGroup(object a, object b)
        {
            return ((GroupCollection)a)[(string)b];
        }

        internal static object GetCaptures(object a)
        {
            return ((Group)a).Captures;
        }

        internal static object GetCaptureEnumerator(object a)
        {
            return ((CaptureCollection)a).GetEnumerator();
        }

        internal static object GetCurrentItem(object a)
        {
            return ((IEnumerator)a).Current;
        }

        internal static bool MoveNextItem(object a)
        {
            return ((IEnumerator)a).MoveNext();
        }

        internal static void DisposeObject(object a)
        {
            ((IDisposable)a).Dispose();
        }

        /// <summary>
        /// Compiled, case-insensitive pattern whose named groups drive the registry checks.
        /// </summary>
        private static readonly object languageTagPattern;
        /// <summary>
        /// Subtag sets keyed by lowercased type; null until the first load.
        /// </summary>
        private static Dictionary<string, HashSet<string>> registry;

        static LanguageTagValidator()
        {
            languageTagPattern = new Regex((string)GetResourceString(47338), RegexOptions.IgnoreCase | RegexOptions.Compiled);
        }
    }
}
