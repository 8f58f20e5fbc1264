/*
 * Maps encoding names to code pages and back. The static constructor builds _GlobalInitializer
 * from strings returned by CallSupportedPredicate, each paired with a code page. EncodingOfName
 * turns a name into an Encoding: it checks three special names first, then the table, and falls
 * back to a caller-supplied value when the name is unknown or its code page cannot be loaded.
 * NameOfEncoding does the reverse lookup through a ProcSchemaConfig predicate, and AllNames lists
 * the table's keys. Every lookup depends on the static constructor having completed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Telvozo.Dispatcher;
using Telvozo.Shared;
using Telvozo.Stubs;
using Telvozo.Watchers;
using MyFamilyTree.Properties;

namespace Telvozo.Stubs
{
    internal static partial class EncodingNameTable
    {
        /// <summary>
        /// Keys are encoding names and values are code pages. Several names share one code page
        /// (65001 three times, 1200 twice), so the reverse lookup is not one-to-one. The default
        /// string comparer makes key lookups ordinal and case-sensitive.
        /// </summary>
        private static readonly Dictionary<string, int> _GlobalInitializer;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static string NameOfEncoding(this object value)
        {
            // A new holder per call keeps the encoding being searched for out of shared state, so
            // concurrent calls do not interfere.
            var procschemaconfig = new ProcSchemaConfig();
            procschemaconfig.m_PropertyItem = (Encoding) value;
            // Last scans every entry and returns the key of the final one whose code page equals
            // the encoding's CodePage. For CodePage 1200 both names mapped to 1200 match, and the
            // later one in enumeration order wins. No match makes Last throw
            // InvalidOperationException. A non-Encoding value fails at the cast above, and a null
            // value throws NullReferenceException inside DestroyAttr.
            return _GlobalInitializer.Last(procschemaconfig.DestroyAttr).Key;
        }
        
        private sealed partial class ProcSchemaConfig
        {
            /// <summary>
            /// The encoding whose code page DestroyAttr compares against; NameOfEncoding sets it
            /// right after construction.
            /// </summary>
            public Encoding m_PropertyItem;
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public ProcSchemaConfig()
            {
                // Both calls run on every construction, before m_PropertyItem is assigned.
                FlushFailureAuthentication();
                SortFailureAuthentication(this);
            }

            internal static void SortFailureAuthentication(object instance)
            {
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool DestroyAttr(KeyValuePair<string, int> setup)
            {
                // Compares only the code page, so two Encoding objects with the same CodePage but
                // different fallbacks map to the same name.
                return setup.Value == m_PropertyItem.CodePage;
            }
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void FlushFailureAuthentication()
            {
                ContextPublisherStub.VerifyFailureUtils();
            }
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool DisableFailureAuthentication()
            {
                return true;
            }
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool CollectFailureAuthentication()
            {
                return false;
            }

        }

        /// <summary>
        /// Resolves in a fixed order. An exact match of the first special name returns a new
        /// AnselTextEncoding. A name starting with the second returns Encoding.Default. An exact
        /// match of the third returns a named encoding with custom fallbacks. Only after these is
        /// the table consulted. Because the special checks come first, this method never uses the
        /// table entries for the first and third names (231 and 65001), though NameOfEncoding can
        /// still return those names.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static Encoding EncodingOfName(object name, object fallback)
        {
            // Exact comparison through CreateSupportedPredicate; a name that differs only in case
            // does not match here.
            if (CreateSupportedPredicate(name, CallSupportedPredicate(9670)))
            {
                return new AnselTextEncoding();
            }
            // Prefix match: every name that begins with this string, including names that are also
            // in the table, resolves to Encoding.Default.
            if (InterruptSupportedPredicate(name, CallSupportedPredicate(9684)))
            {
                return (Encoding) PublishSupportedPredicate();
            }
            if (CreateSupportedPredicate(name, CallSupportedPredicate(9696)))
            {
                // The encoding is looked up by a different name string than the one matched.
                // Unencodable characters throw through EncoderExceptionFallback, while decoding
                // goes through a SecondaryDecoderFallback built on the code page 1252 encoding.
                // This call sits outside the try, so a failure here reaches the caller instead of
                // returning fallback.
                return (Encoding) InsertSupportedPredicate(CallSupportedPredicate(9762), new EncoderExceptionFallback(),
                    new SecondaryDecoderFallback((Encoding) AddSupportedPredicate(1252)));
            }

            try
            {
                // Worked case: a table name mapped to 1252 gives Encoding.GetEncoding(1252), while
                // a name missing from the table returns fallback unchanged, which may itself be
                // null.
                return (Encoding) (_GlobalInitializer.TryGetValue((string) name, out var codePage)
                    ? AddSupportedPredicate(codePage)
                    : fallback);
            }
            catch
            {
                return (Encoding) fallback;
            }
        }
        
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static EncodingNameTable()
        {
            // Called first, before any CallSupportedPredicate lookup.
            CalcSupportedPredicate();
            // The keys must be distinct strings: the collection initializer calls Add, which
            // throws on a duplicate. Any exception here leaves the type unusable, and every later
            // access then throws TypeInitializationException.
            _GlobalInitializer = new Dictionary<string, int>
            {
                {(string)CallSupportedPredicate(9776), 20127},
                {(string)CallSupportedPredicate(9670), 231},
                {(string)CallSupportedPredicate(9790), 1200},
                {(string)CallSupportedPredicate(9762), 65001},
                {(string)CallSupportedPredicate(9696), 65001},
                {(string)CallSupportedPredicate(9808), 65000},
                {(string)CallSupportedPredicate(9842), 65001},
                {(string)CallSupportedPredicate(9876), 1200},
                {(string)CallSupportedPredicate(9912), 1201},
                {(string)CallSupportedPredicate(9970), 12000},
                {(string)CallSupportedPredicate(10006), 12001},
                {(string)CallSupportedPredicate(10064), 874},
                {(string)CallSupportedPredicate(10104), 1250},
                {(string)CallSupportedPredicate(10170), 1251},
                {(string)CallSupportedPredicate(10220), 1252},
                {(string)CallSupportedPredicate(10286), 1253},
                {(string)CallSupportedPredicate(10330), 1254},
                {(string)CallSupportedPredicate(10378), 1255},
                {(string)CallSupportedPredicate(10424), 1256},
                {(string)CallSupportedPredicate(10470), 1257},
                {(string)CallSupportedPredicate(10516), 1258},
                {(string)CallSupportedPredicate(10570), 20269},
                {(string)CallSupportedPredicate(10632), 28591},
                {(string)CallSupportedPredicate(10694), 28592},
                {(string)CallSupportedPredicate(10756), 28593},
                {(string)CallSupportedPredicate(10800), 28594},
                {(string)CallSupportedPredicate(10842), 28595},
                {(string)CallSupportedPredicate(10888), 28596},
                {(string)CallSupportedPredicate(10930), 28597},
                {(string)CallSupportedPredicate(10970), 28598},
                {(string)CallSupportedPredicate(11026), 38598},
                {(string)CallSupportedPredicate(11088), 28599},
                {(string)CallSupportedPredicate(11132), 28603},
                {(string)CallSupportedPredicate(11180), 28605},
                {(string)CallSupportedPredicate(11226), 10000},
                {(string)CallSupportedPredicate(11274), 10001},
                {(string)CallSupportedPredicate(11306), 10002},
                {(string)CallSupportedPredicate(11360), 10003},
                {(string)CallSupportedPredicate(11388), 10004},
                {(string)CallSupportedPredicate(11416), 10005},
                {(string)CallSupportedPredicate(11444), 10006},
                {(string)CallSupportedPredicate(11470), 10007},
                {(string)CallSupportedPredicate(11502), 10008},
                {(string)CallSupportedPredicate(11554), 10010},
                {(string)CallSupportedPredicate(11586), 10017},
                {(string)CallSupportedPredicate(11620), 10021},
                {(string)CallSupportedPredicate(11644), 10029},
                {(string)CallSupportedPredicate(11692), 10079},
                {(string)CallSupportedPredicate(11726), 10081},
                {(string)CallSupportedPredicate(11756), 10082},
                {(string)CallSupportedPredicate(11788), 437},
                {(string)CallSupportedPredicate(11838), 708},
                {(string)CallSupportedPredicate(11874), 720},
                {(string)CallSupportedPredicate(11910), 737},
                {(string)CallSupportedPredicate(11944), 775},
                {(string)CallSupportedPredicate(11980), 850},
                {(string)CallSupportedPredicate(12036), 852},
                {(string)CallSupportedPredicate(12092), 855},
                {(string)CallSupportedPredicate(12132), 857},
                {(string)CallSupportedPredicate(12170), 858},
                {(string)CallSupportedPredicate(12236), 860},
                {(string)CallSupportedPredicate(12280), 861},
                {(string)CallSupportedPredicate(12322), 862},
                {(string)CallSupportedPredicate(12358), 863},
                {(string)CallSupportedPredicate(12412), 864},
                {(string)CallSupportedPredicate(12448), 865},
                {(string)CallSupportedPredicate(12484), 866},
                {(string)CallSupportedPredicate(12524), 869},
                {(string)CallSupportedPredicate(12572), 37},
                {(string)CallSupportedPredicate(12628), 20273},
                {(string)CallSupportedPredicate(12680), 20277},
                {(string)CallSupportedPredicate(12746), 20278},
                {(string)CallSupportedPredicate(12812), 20280},
                {(string)CallSupportedPredicate(12860), 20284},
                {(string)CallSupportedPredicate(12936), 20285},
                {(string)CallSupportedPredicate(13002), 20290},
                {(string)CallSupportedPredicate(13092), 20297},
                {(string)CallSupportedPredicate(13142), 20420},
                {(string)CallSupportedPredicate(13192), 20423},
                {(string)CallSupportedPredicate(13240), 20424},
                {(string)CallSupportedPredicate(13290), 500},
                {(string)CallSupportedPredicate(13354), 20833},
                {(string)CallSupportedPredicate(13422), 20838},
                {(string)CallSupportedPredicate(13468), 870},
                {(string)CallSupportedPredicate(13520), 20871},
                {(string)CallSupportedPredicate(13576), 875},
                {(string)CallSupportedPredicate(13638), 20880},
                {(string)CallSupportedPredicate(13708), 20905},
                {(string)CallSupportedPredicate(13760), 20924},
                {(string)CallSupportedPredicate(13822), 21025},
                {(string)CallSupportedPredicate(13914), 1026},
                {(string)CallSupportedPredicate(13984), 1047},
                {(string)CallSupportedPredicate(14038), 1140},
                {(string)CallSupportedPredicate(14106), 1141},
                {(string)CallSupportedPredicate(14170), 1142},
                {(string)CallSupportedPredicate(14248), 1143},
                {(string)CallSupportedPredicate(14326), 1144},
                {(string)CallSupportedPredicate(14386), 1145},
                {(string)CallSupportedPredicate(14474), 1146},
                {(string)CallSupportedPredicate(14552), 1147},
                {(string)CallSupportedPredicate(14614), 1148},
                {(string)CallSupportedPredicate(14690), 1149},
                {(string)CallSupportedPredicate(14758), 57002},
                {(string)CallSupportedPredicate(14794), 57003},
                {(string)CallSupportedPredicate(14824), 57004},
                {(string)CallSupportedPredicate(14850), 57005},
                {(string)CallSupportedPredicate(14878), 57006},
                {(string)CallSupportedPredicate(14910), 57007},
                {(string)CallSupportedPredicate(14936), 57008},
                {(string)CallSupportedPredicate(14966), 57009},
                {(string)CallSupportedPredicate(15000), 57010},
                {(string)CallSupportedPredicate(15032), 57011},
                {(string)CallSupportedPredicate(15062), 20105},
                {(string)CallSupportedPredicate(15106), 20106},
                {(string)CallSupportedPredicate(15130), 20107},
                {(string)CallSupportedPredicate(15156), 20108},
                {(string)CallSupportedPredicate(15186), 936},
                {(string)CallSupportedPredicate(15244), 20936},
                {(string)CallSupportedPredicate(15308), 50227},
                {(string)CallSupportedPredicate(15370), 51936},
                {(string)CallSupportedPredicate(15422), 52936},
                {(string)CallSupportedPredicate(15486), 54936},
                {(string)CallSupportedPredicate(15546), 950},
                {(string)CallSupportedPredicate(15602), 20866},
                {(string)CallSupportedPredicate(15638), 21866},
                {(string)CallSupportedPredicate(15678), 51932},
                {(string)CallSupportedPredicate(15710), 20932},
                {(string)CallSupportedPredicate(15790), 50220},
                {(string)CallSupportedPredicate(15822), 50221},
                {(string)CallSupportedPredicate(15890), 50222},
                {(string)CallSupportedPredicate(15974), 932},
                {(string)CallSupportedPredicate(16018), 50225},
                {(string)CallSupportedPredicate(16056), 949},
                {(string)CallSupportedPredicate(16116), 1361},
                {(string)CallSupportedPredicate(16148), 20949},
                {(string)CallSupportedPredicate(16180), 51949},
                {(string)CallSupportedPredicate(16208), 20000},
                {(string)CallSupportedPredicate(16232), 20001},
                {(string)CallSupportedPredicate(16256), 20002},
                {(string)CallSupportedPredicate(16282), 20003},
                {(string)CallSupportedPredicate(16314), 20004},
                {(string)CallSupportedPredicate(16348), 20005},
                {(string)CallSupportedPredicate(16374), 20261},
                {(string)CallSupportedPredicate(16386), 29001}
            };
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static List<string> AllNames()
        {
            // Returns a new list copied from the keys, so callers can change it without touching
            // the table; order follows the dictionary's enumeration.
            return _GlobalInitializer.Keys.ToList();
        }


        /// <summary>
        /// Constant true with no inputs or side effects; CompareSupportedPredicate below returns
        /// constant false.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool PostSupportedPredicate()
        {
            return true;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool CompareSupportedPredicate()
        {
            return false;
        }
        
        /// <summary>
        /// Every name this class compares or stores comes through this call with an integer id.
        /// Callers cast the result to string, so a non-string result throws InvalidCastException at
        /// the cast.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object CallSupportedPredicate(int id)
        {
            return global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(id);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool CreateSupportedPredicate(object left, object right)
        {
            // Both sides are cast to string and compared with string equality, which is ordinal
            // and case-sensitive; two nulls count as equal.
            return (string)left == (string)right;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool InterruptSupportedPredicate(object text, object prefix)
        {
            // StartsWith(string) compares with the current culture's rules, so the outcome can
            // depend on the thread culture.
            return ((string)text).StartsWith((string)prefix);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object PublishSupportedPredicate()
        {
            // The result depends on the runtime: the system ANSI code page on .NET Framework,
            // UTF-8 on .NET Core and later.
            return Encoding.Default;
        }
        
        /// <summary>
        /// Throws for a code page that is invalid or not installed. EncodingOfName relies on its
        /// catch for that case.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object AddSupportedPredicate(int codePage)
        {
            return Encoding.GetEncoding(codePage);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object InsertSupportedPredicate(object name, object encoderFallback, object decoderFallback)
        {
            // The name lookup here is case-insensitive, unlike the table lookup, and an
            // unrecognized name throws ArgumentException.
            return Encoding.GetEncoding((string) name, (EncoderFallback) encoderFallback, (DecoderFallback) decoderFallback);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void CalcSupportedPredicate()
        {
            ContextPublisherStub.VerifyFailureUtils();
        }
    }
}
