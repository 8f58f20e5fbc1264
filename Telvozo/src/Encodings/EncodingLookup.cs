/*
 * Maps names taken from StringTable to Windows code page numbers and turns a chosen name into an
 * Encoding. The static constructor fills two tables once, before any member runs, and every method
 * after that only reads them. ResolveEncoding checks three special names first, then looks the
 * name up in the main table and falls back to the caller's default. FindCodePageName goes the
 * other way, from an Encoding to a name. The list methods choose subsets of the main table's keys
 * by prefix, by position or by excluding names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
//
using Encodings2;
using Localization3;
using qc;
using TextDecoding;

namespace Encodings
{
    internal static class EncodingLookup
    {
        /// <summary>
        /// Several keys share one code page: 65001 appears three times and 1200 twice, so a code
        /// page does not identify a single name. FindCodePageName and GetRemainingNames depend on
        /// the order in which this dictionary enumerates its entries.
        /// </summary>
        private static readonly Dictionary<string,int> EncodingDictionary;
        /// <summary>
        /// Only key presence matters here. Every value is false, and IsUnflagged discards the
        /// value.
        /// </summary>
        private static readonly Dictionary<string,bool> FlaggedEncodingDictionary;


        /// <summary>
        /// Casts arg to Encoding, so a non-Encoding argument throws InvalidCastException and null
        /// throws NullReferenceException inside the predicate. Last returns the final matching
        /// entry in enumeration order; for 65001 that is the key from string 60178, not 60132 or
        /// 60066. If no entry has the code page, it throws InvalidOperationException.
        /// </summary>
        internal static string FindCodePageName(this object arg)
        {
            var encoding = (Encoding)arg;
            var tuple = EncodingDictionary.Last(i => i.Value == encoding.CodePage);

            return tuple.Key;
        }


        /// <summary>
        /// Casts arg to string, so a non-string throws InvalidCastException. A null arg fails the
        /// first comparison and then throws NullReferenceException in StartsWith. The names 60040
        /// and 60066 are also table keys, so their checks must come before the lookup, or the
        /// lookup would answer for them.
        /// </summary>
        internal static Encoding ResolveEncoding(object arg, object defaultValue)
        {
            if ((string)arg == StringTable.GetString(60040))
            {
                return new DiacriticEncoding();
            }

            // Any name that starts with string 60054 gets the code page reported by
            // NativeMethods.GetACP, whatever follows the prefix; the comparison is ordinal.
            if (((string)arg).StartsWith(StringTable.GetString(60054), StringComparison.Ordinal))
            {
                return ResolveCodePageEncoding();
            }

            if ((string)arg == StringTable.GetString(60066))
            {
                // Uses an exception-throwing encoder, so encoding an unmappable character throws
                // EncoderFallbackException. Decoding failures go to a CustomDecoderFallback built
                // over code page 1252.
                return Encoding.GetEncoding(StringTable.GetString(60132), new EncoderExceptionFallback(), new CustomDecoderFallback(Encoding.GetEncoding(1252)));
            }

            // Encoding.GetEncoding throws for code pages the runtime cannot supply. The catch
            // turns that, and any other exception in this block, into defaultValue.
            try
            {
                if (EncodingDictionary.TryGetValue((string)arg, out int tagetCodePage))
                {
                    return Encoding.GetEncoding(tagetCodePage);
                }
                else
                {
                    // A name missing from the table is not an error. The caller's default is
                    // returned cast to Encoding, and is null if null was passed.
                    return (Encoding)defaultValue;
                }
            }
            catch
            {
                return (Encoding)defaultValue;
            }
        }


        /// <summary>
        /// Keeps only the keys that start with string 327488, in enumeration order. The ordinal
        /// comparison means the current culture cannot change the match.
        /// </summary>
        internal static List<string> GetFilteredNames()
        {
            return EncodingDictionary
                    .Keys
                    .Where(e => e.StartsWith(StringTable.GetString(327488), StringComparison.Ordinal))
                    .ToList();
        }


        /// <summary>
        /// Drops the first ten keys in enumeration order. If that follows insertion order, the
        /// entries from 60146 through 60342 are skipped and the list starts at the key for 874.
        /// </summary>
        internal static List<string> GetRemainingNames()
        {
            return 
                EncodingDictionary
                    .Keys
                    .Skip(10)
                    .ToList();
        }


        /// <summary>
        /// Returns true when the name is not a key of FlaggedEncodingDictionary, so a name missing
        /// from both tables also counts as unflagged. A null arg throws ArgumentNullException from
        /// TryGetValue.
        /// </summary>
        internal static bool IsUnflagged(object arg)
        {
            return FlaggedEncodingDictionary.TryGetValue((string)arg, out _) is false;
        }


        /// <summary>
        /// Only code pages that appear as values in the table are passed to GetEncoding here. For
        /// example, a reported 1252 yields GetEncoding(1252), while any unlisted value yields
        /// Encoding.UTF8. There is no catch, so a GetEncoding failure propagates to the caller.
        /// </summary>
        internal static Encoding ResolveCodePageEncoding()
        {
            var codePage = NativeMethods.GetACP();

            if (EncodingDictionary.Values.Any(i => i == codePage) is false)
            {
                return Encoding.UTF8;
            }

            return Encoding.GetEncoding(codePage);
        }


        /// <summary>
        /// Returns every key except five: those from strings 60160, 60212, 60248, 60306 and 60342,
        /// which map to 1200 (two of them), 1201, 12000 and 12001. These are also the first five
        /// keys of FlaggedEncodingDictionary.
        /// </summary>
        internal static List<string> GetSecondaryNames()
        {
            return 
                EncodingDictionary
                    .Keys
                    .Where(e => e != StringTable.GetString(60160)
                             && e != StringTable.GetString(60212)
                             && e != StringTable.GetString(60248)
                             && e != StringTable.GetString(60306)
                             && e != StringTable.GetString(60342))
                    .ToList();
        }


        /// <summary>
        /// Runs once, before the first use of the class. The collection initializers call Add, so
        /// two equal strings from StringTable would throw ArgumentException here, and later access
        /// to the type would throw TypeInitializationException.
        /// </summary>
        static EncodingLookup()
        {
            // https://docs.microsoft.com/en-us/windows/win32/intl/code-page-identifiers

            EncodingDictionary = new Dictionary<string,int>
            {
                {StringTable.GetString(60146), 20127},
                {StringTable.GetString(60040), 231},
                {StringTable.GetString(60160), 1200},
                {StringTable.GetString(60132), 65001},
                {StringTable.GetString(60066), 65001},
                {StringTable.GetString(60178), 65001},
                {StringTable.GetString(60212), 1200},
                {StringTable.GetString(60248), 1201},
                {StringTable.GetString(60306), 12000},
                {StringTable.GetString(60342), 12001},
                {StringTable.GetString(60400), 874},
                {StringTable.GetString(60440), 1250},
                {StringTable.GetString(60506), 1251},
                {StringTable.GetString(60556), 1252},
                {StringTable.GetString(60622), 1253},
                {StringTable.GetString(60666), 1254},
                {StringTable.GetString(60714), 1255},
                {StringTable.GetString(60760), 1256},
                {StringTable.GetString(60806), 1257},
                {StringTable.GetString(60852), 1258},
                {StringTable.GetString(60906), 20269},
                {StringTable.GetString(60968), 28591},
                {StringTable.GetString(61030), 28592},
                {StringTable.GetString(61092), 28593},
                {StringTable.GetString(61136), 28594},
                {StringTable.GetString(61178), 28595},
                {StringTable.GetString(61224), 28596},
                {StringTable.GetString(61266), 28597},
                {StringTable.GetString(61306), 28598},
                {StringTable.GetString(61362), 38598},
                {StringTable.GetString(61424), 28599},
                {StringTable.GetString(61468), 28603},
                {StringTable.GetString(61516), 28605},
                {StringTable.GetString(61562), 10000},
                {StringTable.GetString(61610), 10001},
                {StringTable.GetString(61642), 10002},
                {StringTable.GetString(61696), 10003},
                {StringTable.GetString(61724), 10004},
                {StringTable.GetString(61752), 10005},
                {StringTable.GetString(61780), 10006},
                {StringTable.GetString(61806), 10007},
                {StringTable.GetString(61838), 10008},
                {StringTable.GetString(61890), 10010},
                {StringTable.GetString(61922), 10017},
                {StringTable.GetString(61956), 10021},
                {StringTable.GetString(61980), 10029},
                {StringTable.GetString(62028), 10079},
                {StringTable.GetString(62062), 10081},
                {StringTable.GetString(62092), 10082},
                {StringTable.GetString(62124), 437},
                {StringTable.GetString(62174), 708},
                {StringTable.GetString(62210), 720},
                {StringTable.GetString(62246), 737},
                {StringTable.GetString(62280), 775},
                {StringTable.GetString(62316), 850},
                {StringTable.GetString(62372), 852},
                {StringTable.GetString(62428), 855},
                {StringTable.GetString(62468), 857},
                {StringTable.GetString(62506), 858},
                {StringTable.GetString(62572), 860},
                {StringTable.GetString(62616), 861},
                {StringTable.GetString(62658), 862},
                {StringTable.GetString(62694), 863},
                {StringTable.GetString(62748), 864},
                {StringTable.GetString(62784), 865},
                {StringTable.GetString(62820), 866},
                {StringTable.GetString(62860), 869},
                {StringTable.GetString(62908), 37},
                {StringTable.GetString(62964), 20273},
                {StringTable.GetString(63016), 20277},
                {StringTable.GetString(63082), 20278},
                {StringTable.GetString(63148), 20280},
                {StringTable.GetString(63196), 20284},
                {StringTable.GetString(63272), 20285},
                {StringTable.GetString(63338), 20290},
                {StringTable.GetString(63428), 20297},
                {StringTable.GetString(63478), 20420},
                {StringTable.GetString(63528), 20423},
                {StringTable.GetString(63576), 20424},
                {StringTable.GetString(63626), 500},
                {StringTable.GetString(63690), 20833},
                {StringTable.GetString(63758), 20838},
                {StringTable.GetString(63804), 870},
                {StringTable.GetString(63856), 20871},
                {StringTable.GetString(63912), 875},
                {StringTable.GetString(63974), 20880},
                {StringTable.GetString(64044), 20905},
                {StringTable.GetString(64096), 20924},
                {StringTable.GetString(64158), 21025},
                {StringTable.GetString(64250), 1026},
                {StringTable.GetString(64320), 1047},
                {StringTable.GetString(64374), 1140},
                {StringTable.GetString(64442), 1141},
                {StringTable.GetString(64506), 1142},
                {StringTable.GetString(64584), 1143},
                {StringTable.GetString(64662), 1144},
                {StringTable.GetString(64722), 1145},
                {StringTable.GetString(64810), 1146},
                {StringTable.GetString(64888), 1147},
                {StringTable.GetString(64950), 1148},
                {StringTable.GetString(65026), 1149},
                {StringTable.GetString(65094), 57002},
                {StringTable.GetString(65130), 57003},
                {StringTable.GetString(65160), 57004},
                {StringTable.GetString(65186), 57005},
                {StringTable.GetString(65214), 57006},
                {StringTable.GetString(65246), 57007},
                {StringTable.GetString(65272), 57008},
                {StringTable.GetString(65302), 57009},
                {StringTable.GetString(65336), 57010},
                {StringTable.GetString(65368), 57011},
                {StringTable.GetString(65398), 20105},
                {StringTable.GetString(65442), 20106},
                {StringTable.GetString(65466), 20107},
                {StringTable.GetString(65492), 20108},
                {StringTable.GetString(65522), 936},
                {StringTable.GetString(65580), 20936},
                {StringTable.GetString(65644), 50227},
                {StringTable.GetString(65706), 51936},
                {StringTable.GetString(65758), 52936},
                {StringTable.GetString(65822), 54936},
                {StringTable.GetString(65882), 950},
                {StringTable.GetString(65938), 20866},
                {StringTable.GetString(65974), 21866},
                {StringTable.GetString(66014), 51932},
                {StringTable.GetString(66046), 20932},
                {StringTable.GetString(66126), 50220},
                {StringTable.GetString(66158), 50221},
                {StringTable.GetString(66226), 50222},
                {StringTable.GetString(66310), 932},
                {StringTable.GetString(66354), 50225},
                {StringTable.GetString(66392), 949},
                {StringTable.GetString(66452), 1361},
                {StringTable.GetString(66484), 20949},
                {StringTable.GetString(66516), 51949},
                {StringTable.GetString(66544), 20000},
                {StringTable.GetString(66568), 20001},
                {StringTable.GetString(66592), 20002},
                {StringTable.GetString(66618), 20003},
                {StringTable.GetString(66650), 20005},
            };

            // Lists 46 names, each also a key of the main table: the five that GetSecondaryNames
            // excludes, the one for 20269, the unbroken run from 37 through 1149, the ones for
            // 20105 to 20108, and those for 52936 and 950.
            FlaggedEncodingDictionary = new Dictionary<string,bool>
            {
                {StringTable.GetString(60160), false}, 
                {StringTable.GetString(60212), false}, 
                {StringTable.GetString(60248), false}, 
                {StringTable.GetString(60306), false}, 
                {StringTable.GetString(60342), false}, 
                {StringTable.GetString(60906), false}, 
                {StringTable.GetString(62908), false}, 
                {StringTable.GetString(62964), false}, 
                {StringTable.GetString(63016), false}, 
                {StringTable.GetString(63082), false}, 
                {StringTable.GetString(63148), false}, 
                {StringTable.GetString(63196), false}, 
                {StringTable.GetString(63272), false}, 
                {StringTable.GetString(63338), false}, 
                {StringTable.GetString(63428), false}, 
                {StringTable.GetString(63478), false}, 
                {StringTable.GetString(63528), false}, 
                {StringTable.GetString(63576), false}, 
                {StringTable.GetString(63626), false}, 
                {StringTable.GetString(63690), false}, 
                {StringTable.GetString(63758), false}, 
                {StringTable.GetString(63804), false}, 
                {StringTable.GetString(63856), false}, 
                {StringTable.GetString(63912), false}, 
                {StringTable.GetString(63974), false}, 
                {StringTable.GetString(64044), false}, 
                {StringTable.GetString(64096), false}, 
                {StringTable.GetString(64158), false}, 
                {StringTable.GetString(64250), false}, 
                {StringTable.GetString(64320), false}, 
                {StringTable.GetString(64374), false}, 
                {StringTable.GetString(64442), false}, 
                {StringTable.GetString(64506), false}, 
                {StringTable.GetString(64584), false}, 
                {StringTable.GetString(64662), false}, 
                {StringTable.GetString(64722), false}, 
                {StringTable.GetString(64810), false}, 
                {StringTable.GetString(64888), false}, 
                {StringTable.GetString(64950), false}, 
                {StringTable.GetString(65026), false}, 
                {StringTable.GetString(65398), false}, 
                {StringTable.GetString(65442), false}, 
                {StringTable.GetString(65466), false}, 
                {StringTable.GetString(65492), false}, 
                {StringTable.GetString(65758), false}, 
                {StringTable.GetString(65882), false}, 
            };
        }
    }
}
