/*
 * Turns a string into a four-character phonetic code: the first letter of the cleaned, upper-cased
 * input, followed by digits from a character-group table, padded with '0' to length four. Encode
 * drives the whole path. GetCodes supplies the table, and ShouldAppend decides for each character
 * whether its digit is written. The small wrapper methods perform the string, regex and
 * StringBuilder steps. The static constructor builds the regex that Encode applies first, so it
 * exists before any call. The shared state is the cached table and that regex.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Telvozo.Services
{
    internal static partial class SoundexEncoder
    {
        /// <summary>
        /// Built on first use by GetCodes and reused after that; each entry pairs a key string
        /// with the code its characters map to.
        /// </summary>
        private static List<KeyValuePair<string, int>> codes;

        /// <summary>
        /// Holds the Regex built in the static constructor, typed as object and cast back in
        /// ExcludeDistributedTokenizer.
        /// </summary>
        private static object m_ValueConnection;

        #region Private Methods

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static IEnumerable<KeyValuePair<string, int>> GetCodes()
        {
            // Reads the cache into a local so the method returns the list it built even if the
            // field changes meanwhile; two first calls at once can each build a list, and the
            // later assignment wins.
            var roles = codes;
            if (roles == null)
            {
                roles = new List<KeyValuePair<string, int>>();

                // Codes 1 to 6 are the only digits this table can put into a result, and each key
                // lists the characters sharing that digit. Entry order matters only when a
                // character occurs in more than one key, because lookup takes the first match.
                roles.Add(new KeyValuePair<string, int>((string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(166732), 1));
                roles.Add(new KeyValuePair<string, int>((string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(166744), 2));
                roles.Add(new KeyValuePair<string, int>((string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(72992), 3));
                roles.Add(new KeyValuePair<string, int>((string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(98856), 4));
                roles.Add(new KeyValuePair<string, int>((string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(114310), 5));
                roles.Add(new KeyValuePair<string, int>((string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(95074), 6));

                // Negative values are never written into a code. -1 and -2 change how the next
                // character is treated, as ShouldAppend shows.
                roles.Add(new KeyValuePair<string, int>((string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(166764), -1));
                roles.Add(new KeyValuePair<string, int>((string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(166778), -2));
                // -3 is never written and is neither -1 nor -2, so the character after it is
                // compared against the last written code as usual, and same-coded characters on
                // both sides of it merge into one digit.
                roles.Add(new KeyValuePair<string, int>((string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(51194), -3));

                // The field is assigned only after all nine entries are added.
                codes = roles;
            }

            return roles;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static string Encode(object item)
        {
            AccountEvent writer = default(AccountEvent);
            StringBuilder validation = default(StringBuilder);
            int extraLength = default(int), nullLength = default(int);
            StubParamService writerParam = null;

            writer = new AccountEvent();
            // The cast throws InvalidCastException for a non-string item; null passes the cast and
            // is caught by the empty check below.
            writer.m_WriterEvent = ((string)item);

            var contained = PopDistributedTokenizer(writer.m_WriterEvent);

            if (contained)
                return string.Empty;

            // Removes every match of the static pattern; the second empty check then catches input
            // made only of such matches.
            writer.m_WriterEvent = (string)ExcludeDistributedTokenizer(m_ValueConnection, writer.m_WriterEvent, string.Empty);

            var result = PopDistributedTokenizer(writer.m_WriterEvent);

            if (result)
                return string.Empty;

            // The lookup below is case-sensitive, and invariant upper-casing gives it the same
            // characters whatever the current culture is.
            writer.m_WriterEvent = (string)ViewDistributedTokenizer(writer.m_WriterEvent, CustomizeDistributedTokenizer());

            validation = new StringBuilder();
            extraLength = 0;
            nullLength = 0;

            // The first character is copied as it stands, not coded; that is why its digit is not
            // written in the loop, though its code still seeds nullLength.
            FindDistributedTokenizer(validation, InitDistributedTokenizer(writer.m_WriterEvent, 0));

            // SetResolver reads the index and the string from this object at call time, so the
            // loop counter has to be its structEvent field.
            writerParam = new StubParamService();
            writerParam.tokenizerEvent = writer;

            for (writerParam.structEvent = 0; writerParam.structEvent < ResetDistributedTokenizer(writerParam.tokenizerEvent.m_WriterEvent); writerParam.structEvent++)
            {
                // Takes the first table entry whose key contains the current character; a
                // character found in no key yields the default pair, whose Value is 0.
                int ruleSize = GetCodes().FirstOrDefault(writerParam.SetResolver).Value;

                // extraLength holds the previous character's code and nullLength the last code
                // accepted. Example: a first letter with code 1, then codes 2, -3, 2. The 2 is
                // written, the -3 is skipped, and the last 2 equals nullLength, so it is skipped
                // too, leaving the letter plus "2".
                if (UpdateDistributedTokenizer(ruleSize, extraLength, nullLength))
                {
                    if (writerParam.structEvent > 0)
                        ValidateDistributedTokenizer(validation, ruleSize);

                    nullLength = ruleSize;

                    // Each code appends one character, so length 4 means the letter plus three
                    // digits, and the remaining characters are not examined.
                    if (ReflectDistributedTokenizer(validation) == 4)
                        break;
                }

                // Always records the current character's code, even when it was not written,
                // because ShouldAppend uses it for the next character.
                extraLength = ruleSize;
            }

            // Pads short results: a letter with one digit has length 2 and gets "00" appended.
            if (ReflectDistributedTokenizer(validation) < 4)
                IncludeDistributedTokenizer(validation, new string('0', 4 - ReflectDistributedTokenizer(validation)));

            return validation.ToString();
        }

        #endregion

        #region Dependencies

        /// <summary>
        /// Decides whether code v is written, given ordsize, the previous character's code, and
        /// nextrule, the last accepted code. The checks run in order. A negative v is never
        /// written. After a -2 character nothing is written. After a -1 character any non-negative
        /// code is written, even a repeat. Otherwise only a code that differs from nextrule is
        /// written. Example: v 3, ordsize -1, nextrule 3 gives true; v 3, ordsize 4, nextrule 3
        /// gives false.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static bool ShouldAppend(int v, int ordsize, int nextrule)
        {
            if (v < 0)
                return false;

            if (ordsize == -2)
                return false;

            if (ordsize == -1)
                return true;

            return !(v == nextrule);
        }

        #endregion

        static SoundexEncoder()
        {
            QueryDistributedTokenizer();
            // Runs once per type load. Encode uses this pattern for its first replace.
            m_ValueConnection = new System.Text.RegularExpressions.Regex(((string)ConnectDistributedTokenizer(166786)));
        }

        internal static bool PopDistributedTokenizer(object a)
        {
            return string.IsNullOrEmpty((string)a);
        }

        internal static object ExcludeDistributedTokenizer(object a, object b, object c)
        {
            // Regex.Replace with a string replacement replaces every match, not only the first.
            return ((System.Text.RegularExpressions.Regex)a).Replace(((string)b), ((string)c));
        }

        internal static object CustomizeDistributedTokenizer()
        {
            return System.Globalization.CultureInfo.InvariantCulture;
        }

        internal static object ViewDistributedTokenizer(object a, object b)
        {
            return ((string)a).ToUpper(((System.Globalization.CultureInfo)b));
        }

        internal static char InitDistributedTokenizer(object a, int b)
        {
            // Throws on an empty string; Encode calls it only after both empty checks have passed.
            return ((string)a)[b];
        }

        internal static object FindDistributedTokenizer(object a, char b)
        {
            return ((System.Text.StringBuilder)a).Append(b);
        }

        internal static bool UpdateDistributedTokenizer(int v, int ordsize, int nextrule)
        {
            return ShouldAppend(v, ordsize, nextrule);
        }

        internal static object ValidateDistributedTokenizer(object a, int b)
        {
            // Append(int) writes the code's decimal digits, one character for the codes used here.
            return ((System.Text.StringBuilder)a).Append(b);
        }

        internal static int ReflectDistributedTokenizer(object a)
        {
            return ((System.Text.StringBuilder)a).Length;
        }

        internal static int ResetDistributedTokenizer(object a)
        {
            return ((string)a).Length;
        }

        internal static object IncludeDistributedTokenizer(object a, object b)
        {
            return ((System.Text.StringBuilder)a).Append(((string)b));
        }

        internal static bool ListDistributedTokenizer()
        {
            return true;
        }

        internal static bool DestroyDistributedTokenizer()
        {
            return false;
        }

        internal static void QueryDistributedTokenizer()
        {
            Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
        }

        internal static object ConnectDistributedTokenizer(int info_Y)
        {
            return global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(info_Y);
        }

        private sealed partial class AccountEvent
        {
            /// <summary>
            /// The working string: first the raw input, then its regex-cleaned form, then the
            /// upper-cased form, each replacing the last.
            /// </summary>
            public string m_WriterEvent;

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public AccountEvent()
            {
                InsertFailurePrinter();
                CalcFailurePrinter(this);
            }

            internal static void CalcFailurePrinter(object instance)
            {
            }

            internal static void InsertFailurePrinter()
            {
                Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
            }

            internal static bool PublishFailurePrinter()
            {
                return true;
            }

            internal static bool AddFailurePrinter()
            {
                return false;
            }

        }
        private sealed partial class StubParamService
        {
            /// <summary>
            /// Index of the character being coded; Encode's loop advances it and SetResolver reads
            /// it.
            /// </summary>
            public int structEvent;
            public SoundexEncoder.AccountEvent tokenizerEvent;

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public StubParamService()
            {
                CloneFailurePrinter();
                EnableFailurePrinter(this);
            }

            internal static void EnableFailurePrinter(object instance)
            {
            }

            internal bool SetResolver(KeyValuePair<string, int> instance)
            {
                // Contains(char) compares ordinally, so the match is exact and case-sensitive.
                return instance.Key.Contains(tokenizerEvent.m_WriterEvent[structEvent]);
            }

            internal static void CloneFailurePrinter()
            {
                Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
            }

            internal static bool OrderFailurePrinter()
            {
                return true;
            }

            internal static bool CancelFailurePrinter()
            {
                return false;
            }

        }

    }
}
