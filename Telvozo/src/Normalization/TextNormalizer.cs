/*
 * Normalizes free-text values, including numeric spans and dates, into fixed output shapes built
 * from format strings that StringTable returns for numeric ids. The static constructor runs
 * Bootstrapper.Initialize and then builds every culture, compiled regex, date-format list and
 * lookup table once; later calls only read these fields. Text is passed through replacement tables
 * and cleanup rules, then through recognisers such as NormalizeDateRange, TryParseYearRange,
 * TryParseQuarter and TryParseDateRange. Each recogniser either returns a rewritten string or
 * hands back its input unchanged. Many one-line object-typed wrappers cast and forward to BCL or
 * StringHelpers calls, so a non-string argument fails with InvalidCastException and a null string
 * usually fails with NullReferenceException.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using App.MathUtilities;
using Localization3;
using Startup;
using StringExtensions;

namespace Normalization
{
    internal partial class TextNormalizer
    {
        /// <summary>
        /// Date-parsing culture: FormatDateValue parses DateFormatsPrimary against it and writes
        /// every date it outputs in this culture, including dates parsed through the other two
        /// format lists.
        /// </summary>
        private static readonly CultureInfo PrimaryCulture;
        /// <summary>
        /// Second parsing culture, used only with DateFormatsSecondary. A date parsed with it is
        /// still written out in PrimaryCulture.
        /// </summary>
        private static readonly CultureInfo SecondaryCulture;
        /// <summary>
        /// Every match of this pattern is deleted outright by the private CollapseWhitespace, not
        /// replaced with a space.
        /// </summary>
        private static readonly Regex WhitespaceRegex;
        private static readonly Regex NoiseRegex;
        private static readonly Regex DateRangeRegex;
        private static readonly Regex QualifiedDateRegex;
        /// <summary>
        /// DecadeRegex and TrailingSuffixRegex, like DualYearRegex and YearSpanRegex, act only when
        /// the text yields exactly one match.
        /// </summary>
        private static readonly Regex DecadeRegex;
        private static readonly Regex DualYearRegex;
        private static readonly Regex YearSpanRegex;
        private static readonly Regex TrailingSuffixRegex;
        private static readonly Regex YearRangeRegex;
        private static readonly Regex CenturyRegex;
        private static readonly Regex SingleYearRegex;
        private static readonly Regex QualifierRegex;
        private static readonly Regex QualifierFollowUpRegex;
        /// <summary>
        /// Built once in the static constructor with 48 entries, three orderings for each of 16
        /// part combinations. FormatDateValue tries this list first, against the current culture.
        /// </summary>
        private static readonly string[] DateFormatsCurrent;
        /// <summary>
        /// Sixteen formats, parsed with PrimaryCulture. It uses the same parts as
        /// DateFormatsSecondary, but in a different argument order.
        /// </summary>
        private static readonly string[] DateFormatsPrimary;
        private static readonly string[] DateFormatsSecondary;
        /// <summary>
        /// Maps many keys onto a few values (40560, 42138, 42148, 42158, 42046, 42168, 42058,
        /// 42708, 42068) or onto string.Empty. Several of these values are the exact qualifier and
        /// opening tokens that the range recognisers compare against.
        /// </summary>
        private static readonly Dictionary<string, string> AbbreviationReplacements;
        private static readonly Dictionary<string, string> PhraseReplacements;
        private static readonly Dictionary<string, string> SymbolReplacements;
        private static readonly List<string> IgnoredWords;
        private static readonly Dictionary<string, string> WordReplacements;
        /// <summary>
        /// RemoveLeadingWords picks one of these five lists from the text's opening prefix. Each
        /// word in the chosen list is replaced with the separator string 19724.
        /// </summary>
        private static readonly List<string> FirstPrefixWords;
        private static readonly List<string> SecondPrefixWords;
        private static readonly List<string> ThirdPrefixWords;
        private static readonly List<string> FourthPrefixWords;
        private static readonly List<string> FifthPrefixWords;

        /// <summary>
        /// Each instance runs Bootstrapper.Initialize again. The static constructor has already
        /// called it once before any instance exists.
        /// </summary>
        public TextNormalizer()
        {
            InitializeDependencies();
        }

        /// <summary>
        /// Runs once, before the first use of the type. Bootstrapper.Initialize comes first so that
        /// it has run before any StringTable lookup below. An unknown culture name, an invalid
        /// pattern or a duplicate dictionary key throws here, and this surfaces as
        /// TypeInitializationException. After that the type stays unusable for the rest of the
        /// process.
        /// </summary>
        static TextNormalizer()
        {
            Bootstrapper.Initialize();
            // CreateSpecificCulture throws CultureNotFoundException for a name it does not
            // recognise, which fails the whole type initializer.
            PrimaryCulture = (CultureInfo)CreateCulture(StringTable.GetString(55532));
            SecondaryCulture = (CultureInfo)CreateCulture(StringTable.GetString(88098));
            // RegexOptions.Compiled makes construction slower in exchange for faster matching.
            // Because every pattern is built once here, the cost is paid a single time.
            WhitespaceRegex = new Regex(StringTable.GetString(88112), RegexOptions.Compiled);
            NoiseRegex = new Regex(StringTable.GetString(88164), RegexOptions.Compiled);
            DateRangeRegex = new Regex(StringTable.GetString(88368), RegexOptions.Compiled);
            QualifiedDateRegex = new Regex(StringTable.GetString(88554), RegexOptions.Compiled);
            DecadeRegex = new Regex(StringTable.GetString(88726), RegexOptions.Compiled);
            DualYearRegex = new Regex(StringTable.GetString(88826), RegexOptions.Compiled);
            YearSpanRegex = new Regex(StringTable.GetString(89080), RegexOptions.Compiled);
            TrailingSuffixRegex = new Regex(StringTable.GetString(89408), RegexOptions.Compiled);
            YearRangeRegex = new Regex(StringTable.GetString(89436), RegexOptions.Compiled);
            CenturyRegex = new Regex(StringTable.GetString(89664), RegexOptions.Compiled);
            SingleYearRegex = new Regex(StringTable.GetString(89742), RegexOptions.Compiled);
            QualifierRegex = new Regex(StringTable.GetString(89920), RegexOptions.Compiled);
            QualifierFollowUpRegex = new Regex(StringTable.GetString(90162), RegexOptions.Compiled);
            // The three format lists must be built before FormatDateValue runs. They are fixed
            // after this point, so every call parses against the same arrays.
            DateFormatsCurrent = (string[])GetPrefixVariants();
            DateFormatsPrimary = (string[])GetSuffixVariants();
            DateFormatsSecondary = (string[])GetSpacingVariants();
            // The collection initializer calls Add for each pair, so two ids that resolve to the
            // same key string throw ArgumentException during type initialization. Entries whose
            // value is string.Empty delete their key when applied.
            AbbreviationReplacements = new Dictionary<string, string>
            {
                { StringTable.GetString(90254), StringTable.GetString(40560) },
                { StringTable.GetString(40546), StringTable.GetString(40560) },
                { StringTable.GetString(90266), StringTable.GetString(40560) },
                { StringTable.GetString(90274), StringTable.GetString(40560) },
                { StringTable.GetString(90284), StringTable.GetString(40560) },
                { StringTable.GetString(90302), StringTable.GetString(40560) },
                { StringTable.GetString(90332), StringTable.GetString(40560) },
                { StringTable.GetString(90350), StringTable.GetString(40560) },
                { StringTable.GetString(90366), StringTable.GetString(40560) },
                { StringTable.GetString(90382), StringTable.GetString(40560) },
                { StringTable.GetString(90396), StringTable.GetString(40560) },
                { StringTable.GetString(90410), StringTable.GetString(40560) },
                { StringTable.GetString(90422), StringTable.GetString(40560) },
                { StringTable.GetString(90434), StringTable.GetString(40560) },
                { StringTable.GetString(90444), StringTable.GetString(40560) },
                { StringTable.GetString(90454), StringTable.GetString(40560) },
                { StringTable.GetString(90462), StringTable.GetString(40560) },
                { StringTable.GetString(90476), StringTable.GetString(40560) },
                { StringTable.GetString(90490), StringTable.GetString(40560) },
                { StringTable.GetString(90502), StringTable.GetString(40560) },
                { StringTable.GetString(75152), StringTable.GetString(40560) },
                { StringTable.GetString(90510), StringTable.GetString(40560) },
                { StringTable.GetString(90520), StringTable.GetString(42138) },
                { StringTable.GetString(90530), StringTable.GetString(42138) },
                { StringTable.GetString(90542), StringTable.GetString(42138) },
                { StringTable.GetString(90558), StringTable.GetString(42138) },
                { StringTable.GetString(90576), StringTable.GetString(42138) },
                { StringTable.GetString(90584), StringTable.GetString(42138) },
                { StringTable.GetString(90598), StringTable.GetString(42138) },
                { StringTable.GetString(90608), StringTable.GetString(42138) },
                { StringTable.GetString(90616), StringTable.GetString(42138) },
                { StringTable.GetString(90626), StringTable.GetString(42138) },
                { StringTable.GetString(90634), StringTable.GetString(42148) },
                { StringTable.GetString(90646), StringTable.GetString(42148) },
                { StringTable.GetString(90660), StringTable.GetString(42148) },
                { StringTable.GetString(75066), StringTable.GetString(42148) },
                { StringTable.GetString(46858), StringTable.GetString(42148) },
                { StringTable.GetString(90670), StringTable.GetString(42046) },
                { StringTable.GetString(90684), StringTable.GetString(42168) },
                { StringTable.GetString(90696), StringTable.GetString(42168) },
                { StringTable.GetString(90708), StringTable.GetString(42168) },
                { StringTable.GetString(90722), StringTable.GetString(42168) },
                { StringTable.GetString(90746), StringTable.GetString(42158) },
                { StringTable.GetString(90758), StringTable.GetString(42158) },
                { StringTable.GetString(90780), StringTable.GetString(42158) },
                { StringTable.GetString(90790), StringTable.GetString(42158) },
                { StringTable.GetString(90810), StringTable.GetString(42158) },
                { StringTable.GetString(44380), StringTable.GetString(42158) },
                { StringTable.GetString(90824), StringTable.GetString(42158) },
                { StringTable.GetString(90844), StringTable.GetString(42158) },
                { StringTable.GetString(90862), StringTable.GetString(42158) },
                { StringTable.GetString(90876), StringTable.GetString(42058) },
                { StringTable.GetString(90890), StringTable.GetString(42058) },
                { StringTable.GetString(90902), StringTable.GetString(42058) },
                { StringTable.GetString(90914), StringTable.GetString(42058) },
                { StringTable.GetString(90932), StringTable.GetString(42058) },
                { StringTable.GetString(90944), StringTable.GetString(42058) },
                { StringTable.GetString(90954), StringTable.GetString(42708) },
                { StringTable.GetString(90966), StringTable.GetString(42708) },
                { StringTable.GetString(90992), StringTable.GetString(42068) },
                { StringTable.GetString(91006), StringTable.GetString(42068) },
                { StringTable.GetString(91016), string.Empty },
                { StringTable.GetString(39526), string.Empty },
                { StringTable.GetString(91028), string.Empty },
                { StringTable.GetString(91040), string.Empty },
                { StringTable.GetString(91050), string.Empty },
                { StringTable.GetString(91062), string.Empty },
                { StringTable.GetString(91072), string.Empty },
                { StringTable.GetString(91080), string.Empty },
                { StringTable.GetString(91086), string.Empty },
                { StringTable.GetString(40406), string.Empty },
                { StringTable.GetString(91094), string.Empty },
                { StringTable.GetString(37218), string.Empty },
                { StringTable.GetString(91102), StringTable.GetString(40560) },
                { StringTable.GetString(91116), StringTable.GetString(40560) },
                { StringTable.GetString(91126), StringTable.GetString(40560) },
                { StringTable.GetString(91136), StringTable.GetString(40560) },
                { StringTable.GetString(91148), StringTable.GetString(40560) },
                { StringTable.GetString(91158), StringTable.GetString(40560) },
                { StringTable.GetString(91174), StringTable.GetString(40560) },
                { StringTable.GetString(91190), StringTable.GetString(40560) },
                { StringTable.GetString(91206), StringTable.GetString(40560) }
            };
            // Shares the key ids 40546, 90542, 90722, 90758, 90914 and 90966 with
            // AbbreviationReplacements. ApplyReplacementTable runs the abbreviation pass first, so
            // these phrase entries act only on occurrences that pass left in place, and may map
            // them to a different value.
            PhraseReplacements = new Dictionary<string, string>
            {
                { StringTable.GetString(91218), StringTable.GetString(86934) },
                { StringTable.GetString(91224), StringTable.GetString(86934) },
                { StringTable.GetString(91232), StringTable.GetString(86934) },
                { StringTable.GetString(91242), StringTable.GetString(86934) },
                { StringTable.GetString(90542), StringTable.GetString(87614) },
                { StringTable.GetString(40546), StringTable.GetString(86934) },
                { StringTable.GetString(91254), StringTable.GetString(86934) },
                { StringTable.GetString(90722), StringTable.GetString(91270) },
                { StringTable.GetString(90758), StringTable.GetString(91282) },
                { StringTable.GetString(90914), StringTable.GetString(87602) },
                { StringTable.GetString(90966), StringTable.GetString(91294) },
                { StringTable.GetString(17460), StringTable.GetString(87614) },
                { StringTable.GetString(17478), StringTable.GetString(87626) },
                { StringTable.GetString(42620), StringTable.GetString(87626) },
                { StringTable.GetString(39632), StringTable.GetString(91282) }
            };
            // Applied last in ApplyReplacementTable, through ReplaceText rather than ReplaceFirst.
            // Some outputs here (91416, 91440) also appear in the prefix word lists that
            // RemoveLeadingWords strips.
            SymbolReplacements = new Dictionary<string, string>
            {
                { StringTable.GetString(91306), StringTable.GetString(22528) },
                { StringTable.GetString(91312), StringTable.GetString(22528) },
                { StringTable.GetString(91318), string.Empty },
                { StringTable.GetString(91330), string.Empty },
                { StringTable.GetString(91340), string.Empty },
                { StringTable.GetString(91354), StringTable.GetString(91370) },
                { StringTable.GetString(91382), StringTable.GetString(91370) },
                { StringTable.GetString(91396), StringTable.GetString(91370) },
                { StringTable.GetString(91406), StringTable.GetString(91416) },
                { StringTable.GetString(91430), StringTable.GetString(91440) },
                { StringTable.GetString(91452), StringTable.GetString(91440) },
                { StringTable.GetString(91470), StringTable.GetString(91480) },
                { StringTable.GetString(91492), StringTable.GetString(91518) },
                { StringTable.GetString(91546), StringTable.GetString(57550) },
                { StringTable.GetString(91568), StringTable.GetString(57550) },
                { StringTable.GetString(91580), StringTable.GetString(57560) },
                { StringTable.GetString(91590), StringTable.GetString(57434) },
                { StringTable.GetString(91610), StringTable.GetString(57434) },
                { StringTable.GetString(91622), string.Empty },
                { StringTable.GetString(91640), string.Empty },
                { StringTable.GetString(91662), string.Empty },
                { StringTable.GetString(91684), string.Empty },
                { StringTable.GetString(91698), string.Empty },
                { StringTable.GetString(91712), StringTable.GetString(91728) },
                { StringTable.GetString(91742), StringTable.GetString(91758) },
                { StringTable.GetString(91772), StringTable.GetString(91790) },
                { StringTable.GetString(91804), StringTable.GetString(91820) },
                { StringTable.GetString(91834), StringTable.GetString(91848) },
                { StringTable.GetString(91862), StringTable.GetString(91882) },
                { StringTable.GetString(91896), StringTable.GetString(91914) },
                { StringTable.GetString(91928), StringTable.GetString(91944) },
                { StringTable.GetString(91958), StringTable.GetString(91972) },
                { StringTable.GetString(91986), StringTable.GetString(92006) },
                { StringTable.GetString(92020), StringTable.GetString(92038) },
                { StringTable.GetString(92052), StringTable.GetString(92068) },
                { StringTable.GetString(92082), StringTable.GetString(92096) },
                { StringTable.GetString(92110), StringTable.GetString(92132) },
                { StringTable.GetString(92146), StringTable.GetString(92166) }
            };
            IgnoredWords = new List<string>
            {
                StringTable.GetString(39508),
                StringTable.GetString(92180),
                StringTable.GetString(75214),
                StringTable.GetString(92200),
                StringTable.GetString(92224),
                StringTable.GetString(87088),
                StringTable.GetString(92234),
                StringTable.GetString(92260),
                StringTable.GetString(92234),
                StringTable.GetString(22528),
                StringTable.GetString(92286)
            };
            // Most keys map to string.Empty and are removed. The rest fold several keys onto one
            // shared value, for example four keys onto 92528 and seven onto 92658.
            WordReplacements = new Dictionary<string, string>
            {
                { StringTable.GetString(44894), string.Empty },
                { StringTable.GetString(92298), string.Empty },
                { StringTable.GetString(92320), string.Empty },
                { StringTable.GetString(44934), string.Empty },
                { StringTable.GetString(40236), string.Empty },
                { StringTable.GetString(44742), string.Empty },
                { StringTable.GetString(92350), string.Empty },
                { StringTable.GetString(44074), string.Empty },
                { StringTable.GetString(40250), string.Empty },
                { StringTable.GetString(92364), string.Empty },
                { StringTable.GetString(92388), string.Empty },
                { StringTable.GetString(92406), string.Empty },
                { StringTable.GetString(92428), string.Empty },
                { StringTable.GetString(45000), string.Empty },
                { StringTable.GetString(44856), string.Empty },
                { StringTable.GetString(44814), string.Empty },
                { StringTable.GetString(44956), string.Empty },
                { StringTable.GetString(40214), string.Empty },
                { StringTable.GetString(92442), string.Empty },
                { StringTable.GetString(92462), string.Empty },
                { StringTable.GetString(43928), StringTable.GetString(92484) },
                { StringTable.GetString(43896), StringTable.GetString(92504) },
                { StringTable.GetString(37198), StringTable.GetString(92528) },
                { StringTable.GetString(92552), StringTable.GetString(92528) },
                { StringTable.GetString(92564), StringTable.GetString(92528) },
                { StringTable.GetString(92576), StringTable.GetString(92528) },
                { StringTable.GetString(39162), StringTable.GetString(92600) },
                { StringTable.GetString(92622), StringTable.GetString(92600) },
                { StringTable.GetString(92630), StringTable.GetString(92600) },
                { StringTable.GetString(92640), StringTable.GetString(92658) },
                { StringTable.GetString(92688), StringTable.GetString(92658) },
                { StringTable.GetString(92704), StringTable.GetString(92658) },
                { StringTable.GetString(92718), StringTable.GetString(92658) },
                { StringTable.GetString(92730), StringTable.GetString(92658) },
                { StringTable.GetString(39140), StringTable.GetString(92658) },
                { StringTable.GetString(92754), StringTable.GetString(92658) }
            };
            // Same eight ids, in the same order, as SecondPrefixWords.
            FirstPrefixWords = new List<string>
            {
                StringTable.GetString(92780),
                StringTable.GetString(91416),
                StringTable.GetString(92794),
                StringTable.GetString(92808),
                StringTable.GetString(92822),
                StringTable.GetString(92836),
                StringTable.GetString(92850),
                StringTable.GetString(92864)
            };
            SecondPrefixWords = new List<string>
            {
                StringTable.GetString(92780),
                StringTable.GetString(91416),
                StringTable.GetString(92794),
                StringTable.GetString(92808),
                StringTable.GetString(92822),
                StringTable.GetString(92836),
                StringTable.GetString(92850),
                StringTable.GetString(92864)
            };
            // Starts with 91440 and leaves out 92780 and 91416, which FirstPrefixWords contains.
            ThirdPrefixWords = new List<string>
            {
                StringTable.GetString(91440),
                StringTable.GetString(92794),
                StringTable.GetString(92808),
                StringTable.GetString(92822),
                StringTable.GetString(92836),
                StringTable.GetString(92850),
                StringTable.GetString(92864)
            };
            // Starts with 91440 and leaves out 92794.
            FourthPrefixWords = new List<string>
            {
                StringTable.GetString(91440),
                StringTable.GetString(92780),
                StringTable.GetString(91416),
                StringTable.GetString(92808),
                StringTable.GetString(92822),
                StringTable.GetString(92836),
                StringTable.GetString(92850),
                StringTable.GetString(92864)
            };
            // Starts with 91440 and leaves out 92808.
            FifthPrefixWords = new List<string>
            {
                StringTable.GetString(91440),
                StringTable.GetString(92780),
                StringTable.GetString(91416),
                StringTable.GetString(92794),
                StringTable.GetString(92822),
                StringTable.GetString(92836),
                StringTable.GetString(92850),
                StringTable.GetString(92864)
            };
        }

        /// <summary>
        /// Strips one pair of outer parentheses, trims, then upper-cases with the invariant
        /// culture. The parentheses test runs before trimming, so it sees the untrimmed input. A
        /// null input passes through UnwrapParentheses unchanged and then throws
        /// NullReferenceException in TrimText.
        /// </summary>
        internal static string NormalizeUpper(object text)
        {
            bool wrapped;
            return ((string)TrimText(UnwrapParentheses(text, out wrapped))).ToUpperInvariant();
        }

        /// <summary>
        /// Removes exactly one outer pair and trims what is inside: "(a b)" becomes "a b", "()"
        /// becomes "", and "((x))" becomes "(x)". The pairs are not checked for balance, so
        /// "(a)(b)" becomes "a)(b". wrapped is set to false first so that every return path assigns
        /// it. Null, empty and whitespace-only input comes back as given.
        /// </summary>
        internal static string UnwrapParentheses(object text, out bool wrapped)
        {
            wrapped = false;
            if (IsBlank(text))
            {
                return (string)text;
            }

            if (StartsWithChar(text, '(') && StringHelpers.EndsWithChar((string)text, ')'))
            {
                wrapped = true;
                return (string)TrimText(((string)text).Substring(1, GetLength(text) - 2));
            }

            return (string)text;
        }

        /// <summary>
        /// Lenient form: StandardizeWith forwards to StandardizeCore with strict false and expand
        /// true.
        /// </summary>
        internal static string Standardize(object text)
        {
            return (string)StandardizeWith(text, strict: false, expand: true);
        }

        /// <summary>
        /// Same pipeline as Standardize, except that strict is true.
        /// </summary>
        internal static string StandardizeStrict(object text)
        {
            return (string)StandardizeWith(text, strict: true, expand: true);
        }

        /// <summary>
        /// Applies three tables in a fixed order: abbreviations, then phrases, then symbols. Each
        /// step sees the output of the one before. A null input skips every step and returns null.
        /// Entries are applied in the dictionary's enumeration order, and a later entry can match
        /// text that an earlier entry produced.
        /// </summary>
        private static string ApplyReplacementTable(object text)
        {
            foreach (KeyValuePair<string, string> pair in AbbreviationReplacements)
            {
                // A key ending in '.' is matched bare, and its value gains the separator 19724.
                // Any other key must be followed by the separator to match, and the separator is
                // kept after the value.
                if (EndsWithChar(pair.Key, '.'))
                {
                    if (text != null)
                    {
                        text = StringHelpers.ReplaceFirst((string)text, pair.Key, string.Concat(pair.Value, StringTable.GetString(19724)), StringComparison.Ordinal);
                    }
                }
                else if (text != null)
                {
                    text = StringHelpers.ReplaceFirst((string)text, (string)ConcatText(pair.Key, StringTable.GetString(19724)), (string)ConcatText(pair.Value, StringTable.GetString(19724)), StringComparison.Ordinal);
                }
            }

            // Each phrase is tried first with the separator appended, which also removes that
            // separator, and then bare, which catches the key at the end of the text or before
            // other characters.
            foreach (KeyValuePair<string, string> pair in PhraseReplacements)
            {
                if (text != null)
                {
                    text = StringHelpers.ReplaceFirst((string)text, string.Concat(pair.Key, StringTable.GetString(19724)), pair.Value, StringComparison.Ordinal);
                }

                if (text != null)
                {
                    text = StringHelpers.ReplaceFirst((string)text, pair.Key, pair.Value, StringComparison.Ordinal);
                }
            }

            foreach (KeyValuePair<string, string> pair in SymbolReplacements)
            {
                if (text != null)
                {
                    // ReplaceText goes through StringHelpers.ReplaceWith, where the two earlier
                    // passes use StringHelpers.ReplaceFirst.
                    text = ReplaceText(text, pair.Key, pair.Value, StringComparison.Ordinal);
                }
            }

            return (string)text;
        }

        /// <summary>
        /// A fixed sequence of removals and substitutions. Each step works on the previous step's
        /// output, so reordering steps changes which patterns can still match. Every step is
        /// guarded by a null check, so null input returns null.
        /// </summary>
        private static string ApplyCleanupRules(object text)
        {
            // Whitespace is first normalized by StringHelpers.CollapseWhitespace, so every later
            // pattern is matched against that helper's output.
            if (text != null) text = NormalizeBase(text);
            if (text != null) text = StringHelpers.ReplaceFirst((string)text, StringTable.GetString(86730), string.Empty, StringComparison.Ordinal);
            if (text != null) text = StringHelpers.ReplaceFirst((string)text, StringTable.GetString(86746), string.Empty, StringComparison.Ordinal);
            if (text != null) text = StringHelpers.ReplaceFirst((string)text, StringTable.GetString(86762), string.Empty, StringComparison.Ordinal);
            if (text != null) text = StringHelpers.ReplaceFirst((string)text, StringTable.GetString(86772), string.Empty, StringComparison.Ordinal);
            if (text != null) text = StringHelpers.ReplaceFirst((string)text, StringTable.GetString(86784), string.Empty, StringComparison.Ordinal);
            if (text != null) text = StringHelpers.ReplaceFirst((string)text, StringTable.GetString(86800), string.Empty, StringComparison.Ordinal);
            if (text != null) text = StringHelpers.ReplaceFirst((string)text, StringTable.GetString(86816), string.Empty, StringComparison.Ordinal);
            if (text != null) text = StringHelpers.ReplaceFirst((string)text, StringTable.GetString(86834), string.Empty, StringComparison.Ordinal);
            if (text != null) text = StringHelpers.ReplaceFirst((string)text, StringTable.GetString(86852), string.Empty, StringComparison.Ordinal);
            if (text != null) text = StringHelpers.ReplaceFirst((string)text, StringTable.GetString(86862), string.Empty, StringComparison.Ordinal);
            if (text != null) text = StringHelpers.ReplaceFirst((string)text, StringTable.GetString(86880), string.Empty, StringComparison.Ordinal);
            if (text != null) text = StringHelpers.ReplaceFirst((string)text, StringTable.GetString(86898), string.Empty, StringComparison.Ordinal);
            // The only ReplaceFirst in this run that substitutes instead of deleting. Its target,
            // 86934, is the same value many PhraseReplacements entries produce.
            if (text != null) text = StringHelpers.ReplaceFirst((string)text, StringTable.GetString(86916), StringTable.GetString(86934), StringComparison.Ordinal);
            // Ids 86982, 87050 and 86800 are each removed more than once, through ReplaceFirst and
            // through ReplaceText. The repeats sit at different points in the sequence, so they
            // can catch occurrences that only appear after other removals.
            if (text != null) text = ReplaceText(text, StringTable.GetString(86946), string.Empty, StringComparison.Ordinal);
            if (text != null) text = ReplaceText(text, StringTable.GetString(86964), string.Empty, StringComparison.Ordinal);
            if (text != null) text = ReplaceText(text, StringTable.GetString(86982), string.Empty, StringComparison.Ordinal);
            if (text != null) text = StringHelpers.ReplaceWith((string)text, StringTable.GetString(87000), string.Empty, StringComparison.Ordinal);
            if (text != null) text = ReplaceText(text, StringTable.GetString(87016), string.Empty, StringComparison.Ordinal);
            if (text != null) text = StringHelpers.ReplaceFirst((string)text, StringTable.GetString(87034), string.Empty, StringComparison.Ordinal);
            if (text != null) text = StringHelpers.ReplaceFirst((string)text, StringTable.GetString(87050), string.Empty, StringComparison.Ordinal);
            if (text != null) text = StringHelpers.ReplaceFirst((string)text, StringTable.GetString(87060), string.Empty, StringComparison.Ordinal);
            if (text != null) text = StringHelpers.ReplaceFirst((string)text, StringTable.GetString(87070), string.Empty, StringComparison.Ordinal);
            if (text != null) text = StringHelpers.ReplaceFirst((string)text, StringTable.GetString(87080), string.Empty, StringComparison.Ordinal);
            if (text != null) text = StringHelpers.ReplaceFirst((string)text, StringTable.GetString(87088), string.Empty, StringComparison.Ordinal);
            if (text != null) text = StringHelpers.ReplaceFirst((string)text, StringTable.GetString(87114), string.Empty, StringComparison.Ordinal);
            if (text != null) text = StringHelpers.ReplaceFirst((string)text, StringTable.GetString(86982), string.Empty, StringComparison.Ordinal);
            if (text != null) text = StringHelpers.ReplaceFirst((string)text, StringTable.GetString(87134), string.Empty, StringComparison.Ordinal);
            if (text != null) text = StringHelpers.ReplaceFirst((string)text, StringTable.GetString(87050), string.Empty, StringComparison.Ordinal);
            if (text != null) text = ReplaceText(text, StringTable.GetString(86982), string.Empty, StringComparison.Ordinal);
            if (text != null) text = ReplaceText(text, StringTable.GetString(86800), string.Empty, StringComparison.Ordinal);
            if (text != null) text = ReplaceText(text, StringTable.GetString(87050), string.Empty, StringComparison.Ordinal);
            // These three patterns become the separator 19724 instead of being deleted, so the
            // words on either side stay apart.
            if (text != null) text = ReplaceText(text, StringTable.GetString(87146), StringTable.GetString(19724), StringComparison.Ordinal);
            if (text != null) text = ReplaceText(text, StringTable.GetString(87156), StringTable.GetString(19724), StringComparison.Ordinal);
            if (text != null) text = StringHelpers.ReplaceWith((string)text, StringTable.GetString(87168), StringTable.GetString(19724), StringComparison.Ordinal);
            if (text != null) text = StringHelpers.ReplaceFirst((string)text, StringTable.GetString(87180), string.Empty, StringComparison.Ordinal);
            // The ReplaceLast group runs after all the other removals, so it acts on the text as
            // those removals left it.
            if (text != null) text = StringHelpers.ReplaceLast((string)text, StringTable.GetString(87198), string.Empty, StringComparison.Ordinal);
            if (text != null) text = StringHelpers.ReplaceLast((string)text, StringTable.GetString(87206), string.Empty, StringComparison.Ordinal);
            if (text != null) text = StringHelpers.ReplaceLast((string)text, StringTable.GetString(87216), string.Empty, StringComparison.Ordinal);
            if (text != null) text = StringHelpers.ReplaceLast((string)text, StringTable.GetString(87230), string.Empty, StringComparison.Ordinal);
            if (text != null) text = StringHelpers.ReplaceLast((string)text, StringTable.GetString(87244), string.Empty, StringComparison.Ordinal);
            if (text != null) text = StringHelpers.ReplaceLast((string)text, StringTable.GetString(87258), string.Empty, StringComparison.Ordinal);
            // Trims, strips any leading '?' characters, then trims again, so text such as "? x"
            // ends up as "x".
            if (text != null) text = TrimText(TrimStartChars(TrimInput(text), new char[] { '?' }));

            // A final StringHelpers.CollapseWhitespace pass tidies any spacing the removals left
            // behind.
            return text == null ? null : StringHelpers.CollapseWhitespace((string)text);
        }

        /// <summary>
        /// Unlike StringHelpers.CollapseWhitespace, this removes every WhitespaceRegex match
        /// entirely. A null input makes Regex.Replace throw ArgumentNullException.
        /// </summary>
        private static string CollapseWhitespace(object text)
        {
            text = ReplaceWithRegex(WhitespaceRegex, text, string.Empty);
            return (string)text;
        }

        /// <summary>
        /// Text shorter than 11 characters is returned untouched, so a 10-character value keeps its
        /// noise characters. Longer text has every NoiseRegex match removed and then only space
        /// characters trimmed from both ends.
        /// </summary>
        private static string RemoveNoiseCharacters(object text)
        {
            if (GetLength(text) < 11)
            {
                return (string)text;
            }

            return NoiseRegex.Replace((string)text, string.Empty).Trim(' ');
        }

        /// <summary>
        /// Works in two stages. First, a single DualYearRegex match can cause an early return of
        /// the text unchanged, when the month, day and year tests below all agree. Otherwise, a
        /// single YearSpanRegex match has its end year expanded to full width and is rewritten
        /// according to its qualifier and connector. Zero matches or several matches in either
        /// regex skip that stage.
        /// </summary>
        private static string NormalizeDateRange(object text)
        {
            // A group name missing from the match yields an empty Value, and int.Parse on ""
            // throws FormatException. The pattern must therefore always capture the numeric groups
            // read below.
            MatchCollection dualMatches = (MatchCollection)MatchAll(DualYearRegex, text);
            if (CountMatches(dualMatches) == 1)
            {
                GroupCollection groups = (GroupCollection)GetGroups(GetMatchAt(dualMatches, 0));
                string yearText = groups[StringTable.GetString(87272)].ToString();
                string dayText = groups[StringTable.GetString(40622)].ToString();
                string alternateText = GetNamedGroup(groups, StringTable.GetString(40584)).ToString();
                string monthText = groups[StringTable.GetString(40596)].ToString();
                int day;
                // The day is optional: a failed TryParse leaves hasDay false and day at 0, and no
                // exception is thrown.
                bool hasDay = int.TryParse(dayText, out day);
                int alternateYear = ParseInt(alternateText, GetInvariantCulture());
                int year = ParseInt(yearText, GetInvariantCulture());
                // Inclusive bounds: 1582 and 1923 both count, 1581 and 1924 do not.
                bool inTransition = year <= 1923 && year >= 1582;

                bool beforeNewYear;
                // Two month values always set the flag. A third sets it only when the day is
                // missing or below 25, so day 24 sets it and day 25 clears it. Any other month
                // clears it.
                if (EqualsText(monthText, StringTable.GetString(57470)) || EqualsText(monthText, StringTable.GetString(57480)))
                {
                    beforeNewYear = true;
                }
                else if (EqualsText(monthText, StringTable.GetString(57490)))
                {
                    beforeNewYear = !hasDay || day < 25;
                }
                else
                {
                    beforeNewYear = false;
                }

                // Alternate texts of one or two digits are compared with the year's last one or
                // two digits plus one. Any other length skips the test and falls through to span
                // handling.
                int alternateLength = GetLength(alternateText);
                if (alternateLength == 1)
                {
                    // For year 1723 the candidate is 1723 % 10 + 1 = 4. It is passed through
                    // ClampValue with bounds 0 and 10 before being compared with the one-digit
                    // alternate.
                    if ((int)ClampValue(year % 10 + 1, 0d, 10d) == alternateYear && beforeNewYear && inTransition)
                    {
                        return (string)text;
                    }
                }
                else if (alternateLength == 2)
                {
                    // The same test on two digits: for year 1699 the candidate is 1699 % 100 + 1 =
                    // 100, passed through ClampValue with bounds 0 and 100.
                    if ((int)ClampValue(year % 100 + 1, 0d, 100d) == alternateYear && beforeNewYear && inTransition)
                    {
                        return (string)text;
                    }
                }
            }

            // Reached when the dual-year test did not return. Exactly one span match is required,
            // and anything else leaves the text as it is.
            MatchCollection spanMatches = (MatchCollection)MatchAll(YearSpanRegex, text);
            if (CountMatches(spanMatches) != 1)
            {
                return (string)text;
            }

            GroupCollection spanGroups = (GroupCollection)GetGroups(GetMatchAt(spanMatches, 0));
            string startText = spanGroups[StringTable.GetString(87290)].ToString();
            string endText = GetNamedGroup(spanGroups, StringTable.GetString(87304)).ToString();
            string prefix = GetNamedGroup(spanGroups, StringTable.GetString(87318)).ToString();
            string connector = GetNamedGroup(spanGroups, StringTable.GetString(87338)).ToString();
            string qualifierText = GetNamedGroup(spanGroups, StringTable.GetString(87348)).ToString();
            int startYear = ParseInt(startText, GetInvariantCulture());
            int endYear = ParseInt(endText, GetInvariantCulture());
            int endLength = GetLength(endText);

            // A short end year borrows its leading digits from the start year, moving to the next
            // decade or century when the digits would go backwards.
            if (endLength == 1)
            {
                // Compares the start year's last digit with the one-digit end.
                if (ParseInt(ExtractSubstring(startText, GetLength(startText) - 1, 1), GetInvariantCulture()) <= endYear)
                {
                    // Example: start 1914 with end "7": 4 <= 7, so the end is 1910 + 7 = 1917.
                    endYear = startYear / 10 * 10 + endYear;
                }
                else
                {
                    // Example: start 1918 with end "2": 8 > 2, so the end is 1910 + 10 + 2 = 1922.
                    endYear = startYear / 10 * 10 + 10 + endYear;
                }
            }
            else if (endLength == 2)
            {
                if (int.Parse((string)ExtractSubstring(startText, GetLength(startText) - 2, 2), (IFormatProvider)GetInvariantCulture()) <= endYear)
                {
                    // Example: start 1914 with end "18": 14 <= 18, so the end is 1900 + 18 = 1918.
                    endYear = startYear / 100 * 100 + endYear;
                }
                else
                {
                    // Example: start 1998 with end "03": 98 > 3, so the end is 1900 + 100 + 3 =
                    // 2003.
                    endYear = startYear / 100 * 100 + 100 + endYear;
                }
            }

            // The connector counts only when it equals 54246 exactly, using ordinal,
            // case-sensitive comparison through EqualsText.
            bool hasConnector = EqualsText(connector, StringTable.GetString(54246));
            string qualifier = (string)TrimText(qualifierText);

            // With no qualifier, the connector alone selects between the 87372 and 87422 output
            // shapes. Both take the prefix, start year and end year.
            if (qualifier.Length == 0)
            {
                if (hasConnector)
                {
                    return (string)FormatFive(GetInvariantCulture(), StringTable.GetString(87372), prefix, startYear, endYear);
                }

                return (string)FormatFive(GetInvariantCulture(), StringTable.GetString(87422), prefix, startYear, endYear);
            }

            // This qualifier keeps only the start year, and only when the connector is present.
            // Without the connector the original text is returned.
            if (EqualsText(qualifier, StringTable.GetString(42148)))
            {
                if (hasConnector)
                {
                    return (string)FormatFour(CultureInfo.InvariantCulture, StringTable.GetString(87538), prefix, startYear);
                }

                return (string)text;
            }

            // Shares the 87372 shape with the empty-qualifier case when the connector is present.
            // Without it, the 87468 shape is used.
            if (EqualsText(qualifier, StringTable.GetString(42158)))
            {
                if (hasConnector)
                {
                    return (string)FormatFive(GetInvariantCulture(), StringTable.GetString(87372), prefix, startYear, endYear);
                }

                return (string)FormatFive(GetInvariantCulture(), StringTable.GetString(87468), prefix, startYear, endYear);
            }

            // Keeps only the end year, and only when the connector is present. Without the
            // connector the text is unchanged.
            if (EqualsText(qualifier, StringTable.GetString(42138)))
            {
                if (hasConnector)
                {
                    return string.Format(CultureInfo.InvariantCulture, StringTable.GetString(87514), prefix, endYear);
                }

                return (string)text;
            }

            // Either of these two qualifiers gives the 87468 shape, whether or not the connector
            // is present.
            if (EqualsText(qualifier, StringTable.GetString(42058)) || EqualsText(qualifier, StringTable.GetString(40560)))
            {
                return (string)FormatFive(GetInvariantCulture(), StringTable.GetString(87468), prefix, startYear, endYear);
            }

            if (EqualsText(qualifier, StringTable.GetString(42168)))
            {
                if (hasConnector)
                {
                    return (string)FormatFive(GetInvariantCulture(), StringTable.GetString(87372), prefix, startYear, endYear);
                }

                return (string)text;
            }

            // An unrecognised qualifier leaves the span text as it was. The expanded end year is
            // discarded.
            return (string)text;
        }

        /// <summary>
        /// Exactly one TrailingSuffixRegex match anywhere in the text removes the last two
        /// characters, wherever the match itself was. "ABCDE" becomes "ABC". No match, or several
        /// matches, returns the text unchanged.
        /// </summary>
        private static string TrimTrailingSuffix(object text)
        {
            if (CountMatches(MatchAll(TrailingSuffixRegex, text)) != 1)
            {
                return (string)text;
            }

            return ((string)text).Substring(0, GetLength(text) - 2);
        }

        /// <summary>
        /// With exactly one DecadeRegex match whose group parses as an integer, the text is
        /// replaced by the 56296 shape, which takes the value and the value plus 9. For 1920 the
        /// arguments are 1920 and 1929. Otherwise the input is returned.
        /// </summary>
        private static string ExpandNumberRange(object text)
        {
            MatchCollection matches = DecadeRegex.Matches((string)text);
            if (CountMatches(matches) == 1)
            {
                int decade;
                if (int.TryParse(GetNamedGroup(GetGroups(GetMatchAt(matches, 0)), StringTable.GetString(87562)).ToString(), out decade))
                {
                    text = FormatFour(GetInvariantCulture(), StringTable.GetString(56296), decade, decade + 9);
                }
            }

            return (string)text;
        }

        /// <summary>
        /// Checks five prefixes in order, and only the first one that matches picks a word list to
        /// strip. The prefixes 87602, 87614 and 87626 are also outputs of PhraseReplacements, so
        /// this step relies on that table having run earlier. Prefix tests are ordinal, and a null
        /// input throws.
        /// </summary>
        private static string RemoveLeadingWords(object text)
        {
            if (StartsWithText(text, StringTable.GetString(87578), StringComparison.Ordinal))
            {
                // RemoveWords replaces every occurrence of each listed word, anywhere in the text
                // and not only at the start, with the separator.
                text = RemoveWords(text, FirstPrefixWords);
            }
            else if (StartsWithText(text, StringTable.GetString(87592), StringComparison.Ordinal))
            {
                text = RemoveWords(text, SecondPrefixWords);
            }
            else if (StartsWithText(text, StringTable.GetString(87602), StringComparison.Ordinal))
            {
                text = RemoveWords(text, ThirdPrefixWords);
            }
            else if (StartsWithText(text, StringTable.GetString(87614), StringComparison.Ordinal))
            {
                text = RemoveWords(text, FourthPrefixWords);
            }
            else if (StartsWithText(text, StringTable.GetString(87626), StringComparison.Ordinal))
            {
                text = RemoveWords(text, FifthPrefixWords);
            }

            return (string)text;
        }

        /// <summary>
        /// Rewrites a QualifierRegex match by moving its qualifier group in front of the suffix.
        /// Any following phrase that QualifierFollowUpRegex finds in the rewritten text then
        /// receives the same suffix. Without a first match the text is returned unchanged and the
        /// follow-up is not attempted. The result is returned through the out parameter on every
        /// path.
        /// </summary>
        private static void ReorderQualifiers(object text, out string result)
        {
            Match match = (Match)MatchPattern(QualifierRegex, text);
            if (IsSuccess(match))
            {
                string phrase = ((GroupCollection)GetGroups(match))[StringTable.GetString(87638)].ToString();
                string suffix = ((GroupCollection)GetGroups(match))[StringTable.GetString(87654)].ToString();
                string qualifier = GetNamedGroup(GetGroups(match), StringTable.GetString(87348)).ToString();
                // The follow-up regex below runs on this rewritten text, not on the original, so
                // its pattern must allow for the reordering done here.
                text = StringHelpers.ReplaceWith((string)text, phrase, (string)ConcatThree(qualifier, StringTable.GetString(19724), suffix), StringComparison.Ordinal);

                Match followUp = (Match)MatchPattern(QualifierFollowUpRegex, text);
                if (IsSuccess(followUp))
                {
                    string followUpPhrase = ((GroupCollection)GetGroups(followUp))[StringTable.GetString(87638)].ToString();
                    // Reuses the suffix captured by the first match and adds the separator after
                    // it.
                    text = StringHelpers.ReplaceWith((string)text, followUpPhrase, (string)ConcatThree(followUpPhrase, suffix, StringTable.GetString(19724)), StringComparison.Ordinal);
                }
            }

            result = (string)text;
        }

        /// <summary>
        /// Recognises three fixed layouts by character position and emits the 87676 shape with a
        /// pair of values and a four-character year. The same four value pairs (57470/57490,
        /// 57500/57520, 57530/57550, 57560/57580) are used by every layout. It returns false, with
        /// result set to the input, when no layout matches. A null input throws in GetLength.
        /// </summary>
        private static bool TryParseQuarter(object text, out string result)
        {
            int length = GetLength(text);
            // Texts of 16 or more characters are tested against the long layouts first. If none of
            // those match, they still reach the 8-character test below, because 16 is at least 8.
            if (length >= 16)
            {
                // A marker at index 5 selects the layout with the year in characters 0 to 3 and a
                // three-character code in characters 7 to 9. The 16-character minimum keeps both
                // substrings in range.
                if (EqualsText(ToUpperText(ExtractSubstring(text, 5, 1)), StringTable.GetString(87670)))
                {
                    string month = (string)ToUpperText(ExtractSubstring(text, 7, 3));
                    string year = ((string)ExtractSubstring(text, 0, 4)).ToUpperInvariant();
                    if (EqualsText(month, StringTable.GetString(57470)))
                    {
                        result = (string)FormatFive(GetInvariantCulture(), StringTable.GetString(87676), StringTable.GetString(57470), StringTable.GetString(57490), year);
                        return true;
                    }

                    if (EqualsText(month, StringTable.GetString(57500)))
                    {
                        result = (string)FormatFive(GetInvariantCulture(), StringTable.GetString(87676), StringTable.GetString(57500), StringTable.GetString(57520), year);
                        return true;
                    }

                    if (EqualsText(month, StringTable.GetString(57530)))
                    {
                        result = (string)FormatFive(GetInvariantCulture(), StringTable.GetString(87676), StringTable.GetString(57530), StringTable.GetString(57550), year);
                        return true;
                    }

                    if (EqualsText(month, StringTable.GetString(57560)))
                    {
                        result = (string)FormatFive(GetInvariantCulture(), StringTable.GetString(87676), StringTable.GetString(57560), StringTable.GetString(57580), year);
                        return true;
                    }
                }
                else
                {
                    // The other long layout reads an 11-character heading from the start and the
                    // year from characters 12 to 15. Each output accepts either of two headings.
                    string heading = (string)ToUpperText(ExtractSubstring(text, 0, 11));
                    string year = ((string)ExtractSubstring(text, 12, 4)).ToUpperInvariant();
                    if (EqualsText(heading, StringTable.GetString(87752)) || EqualsText(heading, StringTable.GetString(87726)))
                    {
                        result = (string)FormatFive(GetInvariantCulture(), StringTable.GetString(87676), StringTable.GetString(57470), StringTable.GetString(57490), year);
                        return true;
                    }

                    if (EqualsText(heading, StringTable.GetString(87804)) || EqualsText(heading, StringTable.GetString(87778)))
                    {
                        result = (string)FormatFive(GetInvariantCulture(), StringTable.GetString(87676), StringTable.GetString(57500), StringTable.GetString(57520), year);
                        return true;
                    }

                    if (EqualsText(heading, StringTable.GetString(87856)) || EqualsText(heading, StringTable.GetString(87830)))
                    {
                        result = (string)FormatFive(GetInvariantCulture(), StringTable.GetString(87676), StringTable.GetString(57530), StringTable.GetString(57550), year);
                        return true;
                    }

                    if (EqualsText(heading, StringTable.GetString(87882)) || EqualsText(heading, StringTable.GetString(87908)))
                    {
                        result = (string)FormatFive(GetInvariantCulture(), StringTable.GetString(87676), StringTable.GetString(57560), StringTable.GetString(57580), year);
                        return true;
                    }
                }
            }

            // Short layout: a three-character code in characters 0 to 2 and a year in characters 4
            // to 7. Character 3 is never read.
            if (length >= 8)
            {
                string code = (string)ToUpperText(ExtractSubstring(text, 0, 3));
                string year = (string)ToUpperText(ExtractSubstring(text, 4, 4));
                if (EqualsText(code, StringTable.GetString(87934)))
                {
                    result = (string)FormatFive(GetInvariantCulture(), StringTable.GetString(87676), StringTable.GetString(57470), StringTable.GetString(57490), year);
                    return true;
                }

                if (EqualsText(code, StringTable.GetString(87944)))
                {
                    result = (string)FormatFive(GetInvariantCulture(), StringTable.GetString(87676), StringTable.GetString(57500), StringTable.GetString(57520), year);
                    return true;
                }

                if (EqualsText(code, StringTable.GetString(87954)))
                {
                    result = (string)FormatFive(GetInvariantCulture(), StringTable.GetString(87676), StringTable.GetString(57530), StringTable.GetString(57550), year);
                    return true;
                }

                if (EqualsText(code, StringTable.GetString(87964)))
                {
                    result = (string)FormatFive(GetInvariantCulture(), StringTable.GetString(87676), StringTable.GetString(57560), StringTable.GetString(57580), year);
                    return true;
                }
            }

            result = (string)text;
            return false;
        }

        /// <summary>
        /// Tries three recognisers in order and returns the first success: an explicit start/end
        /// range, then a century number, then a single year. The output shapes 56296, 56330 and
        /// 56400 are shared with ExpandNumberRange and TryParseDateRange, so equivalent inputs end
        /// up formatted alike. If nothing matches, result is the input and the return value is
        /// false.
        /// </summary>
        private static bool TryParseYearRange(object text, out string result)
        {
            Match rangeMatch = (Match)MatchPattern(YearRangeRegex, text);
            if (IsSuccess(rangeMatch))
            {
                string connector = GetNamedGroup(rangeMatch.Groups, StringTable.GetString(87338)).ToString();
                string qualifierText = GetNamedGroup(GetGroups(rangeMatch), StringTable.GetString(87348)).ToString();
                string startText = GetNamedGroup(rangeMatch.Groups, StringTable.GetString(87974)).ToString();
                string endText = GetNamedGroup(GetGroups(rangeMatch), StringTable.GetString(87988)).ToString();
                // int.Parse throws FormatException if the group is empty, so the pattern must
                // always capture both year groups.
                int startYear = int.Parse((string)GetCaptureValue(GetNamedGroup(rangeMatch.Groups, StringTable.GetString(87974))), (IFormatProvider)GetInvariantCulture());
                int endYear = int.Parse((string)GetCaptureValue(GetNamedGroup(GetGroups(rangeMatch), StringTable.GetString(87988))), (IFormatProvider)GetInvariantCulture());
                bool isShortEnd = GetLength(endText) == 2;

                // A two-digit end from 01 to 12 bypasses range handling and falls through to the
                // century and single-year checks. A two-digit 00, any end above 12, and any end
                // that is not two digits continue here. For example, "05" is skipped but "15" is
                // handled.
                if (!isShortEnd || endYear > 12 || endYear == 0)
                {
                    if (isShortEnd)
                    {
                        // Same century borrowing as NormalizeDateRange: start 1995 with end "15"
                        // gives 95 > 15, so the end becomes 1900 + 100 + 15 = 2015.
                        if (ParseInt(ExtractSubstring(startText, GetLength(startText) - 2, 2), GetInvariantCulture()) <= endYear)
                        {
                            endYear = startYear / 100 * 100 + endYear;
                        }
                        else
                        {
                            endYear = startYear / 100 * 100 + 100 + endYear;
                        }
                    }

                    // An end before the start produces no result here, and the later recognisers
                    // get a chance. Equal years collapse to the single-year shape 83472, which
                    // receives the untrimmed qualifier text.
                    if (endYear <= startYear)
                    {
                        if (startYear == endYear)
                        {
                            result = string.Format((IFormatProvider)GetInvariantCulture(), StringTable.GetString(83472), qualifierText, startYear);
                            return true;
                        }
                    }
                    else
                    {
                        bool hasConnector = EqualsText(connector, StringTable.GetString(54246));
                        string qualifier = (string)TrimText(qualifierText);

                        // This qualifier picks 56400 when the connector is present and 56296
                        // otherwise.
                        if (EqualsText(qualifier, StringTable.GetString(42158)))
                        {
                            result = hasConnector
                                ? (string)FormatFour(GetInvariantCulture(), StringTable.GetString(56400), startYear, endYear)
                                : string.Format((IFormatProvider)GetInvariantCulture(), StringTable.GetString(56296), startYear, endYear);
                            return true;
                        }

                        // An empty qualifier picks 56400 with the connector and 56330 without it.
                        if (qualifier != null && GetTextLength(qualifier) == 0)
                        {
                            result = hasConnector
                                ? (string)FormatFour(GetInvariantCulture(), StringTable.GetString(56400), startYear, endYear)
                                : (string)FormatFour(GetInvariantCulture(), StringTable.GetString(56330), startYear, endYear);
                            return true;
                        }

                        if (EqualsText(qualifier, StringTable.GetString(40560)) || EqualsText(qualifier, StringTable.GetString(42058)))
                        {
                            result = string.Format((IFormatProvider)GetInvariantCulture(), StringTable.GetString(56296), startYear, endYear);
                            return true;
                        }

                        // The end-year-only output needs the connector. Without it, execution
                        // falls through to the century check.
                        if (EqualsText(qualifier, StringTable.GetString(42138)))
                        {
                            if (hasConnector)
                            {
                                result = string.Format(CultureInfo.InvariantCulture, StringTable.GetString(56382), endYear);
                                return true;
                            }
                        }
                        else if (EqualsText(qualifier, StringTable.GetString(42148)) && hasConnector)
                        {
                            // The start-year-only output also needs the connector. Any other
                            // qualifier produces no range result.
                            result = (string)FormatWith(GetInvariantCulture(), StringTable.GetString(56364), startYear);
                            return true;
                        }
                    }
                }
            }

            Match centuryMatch = (Match)MatchPattern(CenturyRegex, text);
            int century;
            if (IsSuccess(centuryMatch) && int.TryParse(GetNamedGroup(GetGroups(centuryMatch), StringTable.GetString(87998)).ToString(), out century))
            {
                // Century c becomes the span from (c - 1) * 100 to c * 100, so 19 gives 1800 and
                // 1900.
                result = string.Format((IFormatProvider)GetInvariantCulture(), StringTable.GetString(56296), (century - 1) * 100, century * 100);
                return true;
            }

            Match yearMatch = (Match)MatchPattern(SingleYearRegex, text);
            if (IsSuccess(yearMatch))
            {
                // The Group object itself is passed to string.Format, which writes its captured
                // Value.
                result = (string)FormatWith(GetInvariantCulture(), StringTable.GetString(56206), GetNamedGroup(yearMatch.Groups, StringTable.GetString(40584)));
                return true;
            }

            result = (string)text;
            return false;
        }

        /// <summary>
        /// Needs a QualifiedDateRegex match and reads capture groups 1, 2 and 3 by position,
        /// trimming each. It then joins them with the 51198 shape, and the joined result is trimmed
        /// again. When formatDates is true, the middle group first goes through FormatDate. A
        /// missing group number gives an empty Value instead of throwing.
        /// </summary>
        private static bool TryParseQualifiedDate(object text, out string result, bool formatDates = false)
        {
            Match match = (Match)MatchPattern(QualifiedDateRegex, text);
            if (!match.Success)
            {
                result = (string)text;
                return false;
            }

            string qualifier = ((string)GetCaptureValue(((GroupCollection)GetGroups(match))[1])).Trim();
            string dateText = ((string)GetCaptureValue(GetGroupAt(GetGroups(match), 2))).Trim();
            string remainder = (string)TrimText(GetCaptureValue(((GroupCollection)GetGroups(match))[3]));
            result = (string)TrimText(string.Format((IFormatProvider)GetInvariantCulture(), StringTable.GetString(51198), qualifier, formatDates ? FormatDate(dateText) : dateText, remainder));
            return true;
        }

        /// <summary>
        /// Reads four positional groups: an opening token, a first date, a closing token and a
        /// second date. The output shape is chosen by whichever of three token pairs matches, and
        /// either token of a pair is enough. If no pair matches, it returns false with the input as
        /// result.
        /// </summary>
        private static bool TryParseDateRange(object text, out string result, bool formatDates = false)
        {
            Match match = (Match)MatchPattern(DateRangeRegex, text);
            if (!match.Success)
            {
                result = (string)text;
                return false;
            }

            string opening = (string)TrimText(((Capture)GetGroupAt(match.Groups, 1)).Value);
            string firstDate = (string)TrimText(((Capture)GetGroupAt(GetGroups(match), 2)).Value);
            string closing = (string)TrimText(((Capture)GetGroupAt(match.Groups, 3)).Value);
            string secondDate = ((string)GetCaptureValue(GetGroupAt(GetGroups(match), 4))).Trim();

            // Checked first, so a text that matches this pair and a later pair gets the 56330
            // shape. The second date goes through FormatDateValue directly, which produces the
            // same result as FormatDate.
            if (EqualsText(opening, StringTable.GetString(42046)) || EqualsText(closing, StringTable.GetString(42068)))
            {
                result = (string)FormatFour(GetInvariantCulture(), StringTable.GetString(56330), formatDates ? FormatDate(firstDate) : firstDate, formatDates ? FormatDateValue(secondDate) : secondDate);
                return true;
            }

            // When formatDates is false, both dates are inserted as trimmed but otherwise
            // unchanged.
            if (EqualsText(opening, StringTable.GetString(42058)) || EqualsText(closing, StringTable.GetString(42076)))
            {
                result = (string)FormatFour(GetInvariantCulture(), StringTable.GetString(56296), formatDates ? FormatDate(firstDate) : firstDate, formatDates ? FormatDate(secondDate) : secondDate);
                return true;
            }

            if (EqualsText(opening, StringTable.GetString(42684)) || EqualsText(closing, StringTable.GetString(42700)))
            {
                result = string.Format((IFormatProvider)GetInvariantCulture(), StringTable.GetString(56400), formatDates ? FormatDate(firstDate) : firstDate, formatDates ? FormatDate(secondDate) : secondDate);
                return true;
            }

            result = (string)text;
            return false;
        }

        /// <summary>
        /// Rewrites a date into the single 88016 format of PrimaryCulture, upper-cased. The
        /// separators '.', ',', '/' and '-' are first turned into spaces, with a trim after each
        /// replacement, so a text like "1.2.2020" is parsed as "1 2 2020". When no format list
        /// parses the text, this cleaned text is returned, not the original input. A null input
        /// makes every TryParseExact call return false, so null comes back.
        /// </summary>
        private static string FormatDateValue(object text)
        {
            if (text != null)
            {
                text = ((string)ReplaceCharacter(text, '.', ' ')).Trim();
                text = TrimText(ReplaceCharacter(text, ',', ' '));
                text = ((string)ReplaceCharacter(text, '/', ' ')).Trim();
                text = TrimText(ReplaceCharacter(text, '-', ' '));
            }

            DateTime parsed;
            // The 48 formats in DateFormatsCurrent are tried against the current culture first,
            // and a success here ends the method before either named culture is tried.
            // AllowWhiteSpaces tolerates the extra spaces left by the separator rewriting.
            if (DateTime.TryParseExact((string)text, DateFormatsCurrent, (IFormatProvider)GetCurrentCulture(), DateTimeStyles.AllowWhiteSpaces, out parsed))
            {
                return parsed.ToString(StringTable.GetString(88016), PrimaryCulture).ToUpperInvariant();
            }

            DateTime primaryDate;
            bool primaryParsed = DateTime.TryParseExact((string)text, DateFormatsPrimary, PrimaryCulture, DateTimeStyles.AllowWhiteSpaces, out primaryDate);
            DateTime secondaryDate;
            bool secondaryParsed = DateTime.TryParseExact((string)text, DateFormatsSecondary, SecondaryCulture, DateTimeStyles.AllowWhiteSpaces, out secondaryDate);

            // When both cultures parse the text, the date is used only if the primary reading has
            // month equal to day, where the two readings could not disagree. Otherwise the cleaned
            // text is returned unformatted.
            if (primaryParsed && secondaryParsed)
            {
                if (primaryDate.Month == primaryDate.Day)
                {
                    return (string)ToUpperText(primaryDate.ToString(StringTable.GetString(88016), PrimaryCulture));
                }

                return (string)text;
            }

            if (primaryParsed)
            {
                return (string)ToUpperText(primaryDate.ToString(StringTable.GetString(88016), PrimaryCulture));
            }

            if (secondaryParsed)
            {
                // A date parsed only by SecondaryCulture is still written out with PrimaryCulture.
                return (string)ToUpperText(secondaryDate.ToString(StringTable.GetString(88016), PrimaryCulture));
            }

            return (string)text;
        }

        /// <summary>
        /// Builds 2 × 2 × 2 × 2 = 16 part combinations. For each combination, three orderings of
        /// the parts are passed into the 88064 template with the separator last, giving 48 formats.
        /// The separator loop is outermost, so the 24 formats using 19724 come before the 24 with
        /// no separator.
        /// </summary>
        private static string[] BuildPrefixVariants()
        {
            string[] separators = { StringTable.GetString(19724), string.Empty };
            string[] firstParts = { StringTable.GetString(88042), StringTable.GetString(88052) };
            string[] secondParts = { StringTable.GetString(80032), StringTable.GetString(57304) };
            string[] thirdParts = { StringTable.GetString(79014), StringTable.GetString(29006) };
            List<string> formats = new List<string>();
            foreach (string separator in separators)
            {
                foreach (string first in firstParts)
                {
                    foreach (string second in secondParts)
                    {
                        foreach (string third in thirdParts)
                        {
                            formats.Add((string)FormatArray(GetInvariantCulture(), StringTable.GetString(88064), new object[] { second, third, first, separator }));
                            formats.Add((string)FormatArray(GetInvariantCulture(), StringTable.GetString(88064), new object[] { third, second, first, separator }));
                            formats.Add((string)FormatArray(GetInvariantCulture(), StringTable.GetString(88064), new object[] { first, second, third, separator }));
                        }
                    }
                }
            }

            return (string[])ToStringArray(formats);
        }

        /// <summary>
        /// Sixteen formats: the same loop as BuildPrefixVariants with second parts 80024 and 37218,
        /// and a single ordering that puts the third part first.
        /// </summary>
        private static string[] BuildSuffixVariants()
        {
            string[] separators = { StringTable.GetString(19724), string.Empty };
            string[] firstParts = { StringTable.GetString(88042), StringTable.GetString(88052) };
            string[] secondParts = { StringTable.GetString(80024), StringTable.GetString(37218) };
            string[] thirdParts = { StringTable.GetString(79014), StringTable.GetString(29006) };
            List<string> formats = new List<string>();
            foreach (string separator in separators)
            {
                foreach (string first in firstParts)
                {
                    foreach (string second in secondParts)
                    {
                        foreach (string third in thirdParts)
                        {
                            formats.Add((string)FormatArray(GetInvariantCulture(), StringTable.GetString(88064), new object[] { third, second, first, separator }));
                        }
                    }
                }
            }

            return (string[])ToStringArray(formats);
        }

        /// <summary>
        /// Identical parts to BuildSuffixVariants, but with the second part placed first. The two
        /// lists therefore differ only in the order of their fields.
        /// </summary>
        private static string[] BuildSpacingVariants()
        {
            string[] separators = { StringTable.GetString(19724), string.Empty };
            string[] firstParts = { StringTable.GetString(88042), StringTable.GetString(88052) };
            string[] secondParts = { StringTable.GetString(80024), StringTable.GetString(37218) };
            string[] thirdParts = { StringTable.GetString(79014), StringTable.GetString(29006) };
            List<string> formats = new List<string>();
            foreach (string separator in separators)
            {
                foreach (string first in firstParts)
                {
                    foreach (string second in secondParts)
                    {
                        foreach (string third in thirdParts)
                        {
                            formats.Add((string)FormatArray(GetInvariantCulture(), StringTable.GetString(88064), new object[] { second, third, first, separator }));
                        }
                    }
                }
            }

            return formats.ToArray();
        }

        /// <summary>
        /// Each word is replaced everywhere by the separator using ordinal string.Replace. Words
        /// are applied in list order, so an earlier word can change what a later one matches. An
        /// empty word makes string.Replace throw ArgumentException.
        /// </summary>
        internal static string RemoveWords(object text, List<string> words)
        {
            foreach (string word in words)
            {
                text = ((string)text).Replace(word, StringTable.GetString(19724));
            }

            return (string)text;
        }

        /// <summary>
        /// Throws NullReferenceException on null, which is why most callers check for null before
        /// calling it.
        /// </summary>
        internal static object TrimText(object text)
        {
            return ((string)text).Trim();
        }

        /// <summary>
        /// True for null, empty and whitespace-only strings alike.
        /// </summary>
        internal static bool IsBlank(object text)
        {
            return string.IsNullOrWhiteSpace((string)text);
        }

        internal static bool StartsWithChar(object text, char value)
        {
            return StringHelpers.StartsWithChar((string)text, value);
        }

        internal static int GetLength(object text)
        {
            return ((string)text).Length;
        }

        /// <summary>
        /// Forwards to StandardizeCore, which receives both flags unchanged.
        /// </summary>
        internal static object StandardizeWith(object text, bool strict, bool expand)
        {
            return StandardizeCore(text, strict, expand);
        }

        internal static object ToUpperText(object text)
        {
            return ((string)text).ToUpperInvariant();
        }

        internal static bool EndsWithChar(object text, char value)
        {
            return StringHelpers.EndsWithChar((string)text, value);
        }

        internal static object ExtractSubstring(object text, int start, int length)
        {
            return ((string)text).Substring(start, length);
        }

        internal static object ApplyReplacementTableValue(object text)
        {
            return ApplyReplacementTable(text);
        }

        internal static bool EqualsOrdinal(object text, object other, StringComparison comparison)
        {
            return ((string)text).Equals((string)other, comparison);
        }

        internal static object ReplaceChar(object text, char oldChar, char newChar)
        {
            return ((string)text).Replace(oldChar, newChar);
        }

        internal static object LookupString(int id)
        {
            return StringTable.GetString(id);
        }

        internal static object FormatWith(object provider, object format, object argument)
        {
            return string.Format((IFormatProvider)provider, (string)format, argument);
        }

        internal static object NormalizeBase(object text)
        {
            return StringHelpers.CollapseWhitespace((string)text);
        }

        internal static object ReplaceCharacter(object text, char oldChar, char newChar)
        {
            return ((string)text).Replace(oldChar, newChar);
        }

        internal static object TrimInput(object text)
        {
            return ((string)text).Trim();
        }

        internal static object ReplaceText(object text, object oldValue, object newValue, StringComparison comparison)
        {
            return StringHelpers.ReplaceWith((string)text, (string)oldValue, (string)newValue, comparison);
        }

        internal static object ApplyCleanupRulesValue(object text)
        {
            return ApplyCleanupRules(text);
        }

        internal static object TrimTrailingSuffixValue(object text)
        {
            return TrimTrailingSuffix(text);
        }

        internal static object RemoveNoiseCharactersValue(object text)
        {
            return RemoveNoiseCharacters(text);
        }

        internal static object ExpandNumberRangeValue(object text)
        {
            return ExpandNumberRange(text);
        }

        internal static object CollapseWhitespaceValue(object text)
        {
            return CollapseWhitespace(text);
        }

        internal static object ConcatText(object first, object second)
        {
            return string.Concat((string)first, (string)second);
        }

        internal static object TrimStartChars(object text, object chars)
        {
            return ((string)text).TrimStart((char[])chars);
        }

        internal static object ReplaceWithRegex(object regex, object text, object replacement)
        {
            return ((Regex)regex).Replace((string)text, (string)replacement);
        }

        internal static object MatchAll(object regex, object text)
        {
            return ((Regex)regex).Matches((string)text);
        }

        internal static int CountMatches(object matches)
        {
            return ((MatchCollection)matches).Count;
        }

        internal static object GetMatchAt(object matches, int index)
        {
            return ((MatchCollection)matches)[index];
        }

        internal static object GetGroups(object match)
        {
            return ((Match)match).Groups;
        }

        internal static object GetNamedGroup(object groups, object name)
        {
            return ((GroupCollection)groups)[(string)name];
        }

        internal static object GetInvariantCulture()
        {
            return CultureInfo.InvariantCulture;
        }

        internal static int ParseInt(object text, object provider)
        {
            return int.Parse((string)text, (IFormatProvider)provider);
        }

        /// <summary>
        /// Uses string ==, which is ordinal and case-sensitive. Either side may be null without
        /// throwing.
        /// </summary>
        internal static bool EqualsText(object text, object other)
        {
            return (string)text == (string)other;
        }

        /// <summary>
        /// Forwards to MathHelpers.WrapToInterval with the value and both bounds.
        /// </summary>
        internal static double ClampValue(double value, double min, double max)
        {
            return MathHelpers.WrapToInterval(value, min, max);
        }

        internal static uint ComputeHash(object text)
        {
            return StringHasher.ComputeStringHash((string)text);
        }

        /// <summary>
        /// Passes three format arguments after the provider and format string.
        /// </summary>
        internal static object FormatFive(object provider, object format, object first, object second, object third)
        {
            return string.Format((IFormatProvider)provider, (string)format, first, second, third);
        }

        /// <summary>
        /// Passes two format arguments after the provider and format string.
        /// </summary>
        internal static object FormatFour(object provider, object format, object first, object second)
        {
            return string.Format((IFormatProvider)provider, (string)format, first, second);
        }

        internal static bool StartsWithText(object text, object prefix, StringComparison comparison)
        {
            return ((string)text).StartsWith((string)prefix, comparison);
        }

        internal static object MatchPattern(object regex, object text)
        {
            return ((Regex)regex).Match((string)text);
        }

        /// <summary>
        /// Accepts any Group, including a Match, since Match derives from Group.
        /// </summary>
        internal static bool IsSuccess(object group)
        {
            return ((Group)group).Success;
        }

        internal static object ConcatThree(object first, object second, object third)
        {
            return string.Concat((string)first, (string)second, (string)third);
        }

        internal static object GetCaptureValue(object capture)
        {
            return ((Capture)capture).Value;
        }

        internal static int GetTextLength(object text)
        {
            return ((string)text).Length;
        }

        /// <summary>
        /// A group number the pattern does not define returns an unsuccessful group with an empty
        /// Value, not an exception.
        /// </summary>
        internal static object GetGroupAt(object groups, int index)
        {
            return ((GroupCollection)groups)[index];
        }

        internal static object FormatDate(object text)
        {
            return FormatDateValue(text);
        }

        /// <summary>
        /// Read on every FormatDateValue call, so the first parse attempt follows whatever culture
        /// the calling thread has at that moment.
        /// </summary>
        internal static object GetCurrentCulture()
        {
            return CultureInfo.CurrentCulture;
        }

        internal static object FormatArray(object provider, object format, object arguments)
        {
            return string.Format((IFormatProvider)provider, (string)format, (object[])arguments);
        }

        internal static object ToStringArray(object list)
        {
            return ((List<string>)list).ToArray();
        }

        internal static void InitializeDependencies()
        {
            Bootstrapper.Initialize();
        }

        /// <summary>
        /// Creates a specific culture from a name and throws CultureNotFoundException for an
        /// unknown name.
        /// </summary>
        internal static object CreateCulture(object name)
        {
            return CultureInfo.CreateSpecificCulture((string)name);
        }

        internal static object GetPrefixVariants()
        {
            return BuildPrefixVariants();
        }

        internal static object GetSuffixVariants()
        {
            return BuildSuffixVariants();
        }

        internal static object GetSpacingVariants()
        {
            return BuildSpacingVariants();
        }
    }
}
