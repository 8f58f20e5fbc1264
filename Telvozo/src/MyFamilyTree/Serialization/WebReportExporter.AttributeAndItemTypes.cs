/*
 * Thin static wrappers take object arguments, cast them to concrete types (string, Stream,
 * FileSystemInfo, byte[], XElement, WebReportSettings, FactWitness, ListenerPrototypeFilter) and
 * forward to one library call or member, returning the result as object or a primitive. Three
 * nested holders carry data between them: ListenerPrototypeFilter holds an immutable name/value
 * pair, CalendarItem holds two people, a double, three strings and a day/month/year, and
 * ContextEvent holds a Property/Content string pair. Each holder's constructor calls
 * ContextPublisherStub.VerifyFailureUtils before anything else. An argument of the wrong runtime
 * type fails at the cast with InvalidCastException.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Xml.Linq;
using Telvozo.MyFamilyTree;
using Telvozo.Stubs;
using Telvozo.Services;

namespace MyFamilyTree.Serialization
{
    partial class WebReportExporter
    {
#region Helpers
        /// <summary>
        /// Immutable name/value pair; both strings are fixed in the constructor and exposed
        /// read-only through Name and Value.
        /// </summary>
        private class ListenerPrototypeFilter
        {
            /// <summary>
            /// Holds the constructor's value argument (returned by Value), while _RegEvent holds
            /// the name argument (returned by Name); the field names do not match the roles, so
            /// check this mapping before changing either.
            /// </summary>
            readonly string m_HelperEvent;
            readonly string _RegEvent;

            internal string Value {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get { return m_HelperEvent; }
            }
            internal string Name {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get { return _RegEvent; }
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal ListenerPrototypeFilter(string name, string value)
            {
                // Runs before either field is assigned, so if the verification call throws, no
                // instance is created.
                VerifyFailurePrinter();
                _RegEvent = name;
                m_HelperEvent = value;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void VerifyFailurePrinter() { ContextPublisherStub.VerifyFailureUtils(); }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool ManageFailurePrinter() { return true; }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool RemoveFailurePrinter() { return false; }
        }



        /// <summary>
        /// Casting null to string succeeds here, and File.Exists returns false for a null, empty or
        /// invalid path instead of throwing.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool FlushDistributedCandidate(object path)
        {
            return File.Exists((string)path);

        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool SortDistributedCandidate(object connection)
        {
            // The result is whatever RevertHelper on the WebReportSettings reports; this wrapper
            // adds only the cast.
            return ((WebReportSettings)connection).RevertHelper();

        }

        /// <summary>
        /// Name is only the last path segment; for an entry at "report/index.html" this yields
        /// "index.html", while GetDistributedCandidate yields the full path.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object VisitDistributedCandidate(object info)
        {
            return ((FileSystemInfo)info).Name;

        }

        /// <summary>
        /// FullName is absolute, so a FileSystemInfo built from a relative path resolves it against
        /// the current working directory.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetDistributedCandidate(object info)
        {
            return ((FileSystemInfo)info).FullName;

        }

        /// <summary>
        /// Replaces every occurrence, for example ("a-b-c", "-", "/") gives "a/b/c"; an empty
        /// oldValue throws ArgumentException and a null newValue removes the matches.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object SearchDistributedCandidate(object text, object oldValue, object newValue)
        {
            return ((string)text).Replace((string)oldValue, (string)newValue);

        }

        /// <summary>
        /// Length throws NotSupportedException on streams that cannot seek, so callers need a
        /// seekable stream.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static long SetupDistributedCandidate(object stream)
        {
            return ((Stream)stream).Length;

        }

        /// <summary>
        /// Read may return fewer than count bytes and returns 0 only at end of stream, so a caller
        /// that fills a buffer must loop until the total is reached or 0 comes back.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int ComputeDistributedCandidate(object stream, object buffer, int offset, int count)
        {
            return ((Stream)stream).Read((byte[])buffer, offset, count);

        }

        /// <summary>
        /// Every 3 bytes become 4 characters, with '=' padding on the last group; bytes {1, 2, 3}
        /// give "AQID". A null array throws ArgumentNullException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object PushDistributedCandidate(object bytes)
        {
            return Convert.ToBase64String((byte[])bytes);

        }

        /// <summary>
        /// The XElement.Value setter replaces all child nodes with one text node and throws
        /// ArgumentNullException for a null value.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void RunDistributedCandidate(object element, object value)
        {
            ((XElement)element).Value = (string)value;
        }

        /// <summary>
        /// With FormC, an 'e' followed by a combining acute accent becomes the single precomposed
        /// character; text with invalid code points throws ArgumentException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object FillDistributedCandidate(object text, System.Text.NormalizationForm form)
        {
            return ((string)text).Normalize(form);

        }

        /// <summary>
        /// Yields "\r\n" on Windows and "\n" on Unix-like systems, so output built with it differs
        /// by platform.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object PrintDistributedCandidate()
        {
            return Environment.NewLine;

        }

        /// <summary>
        /// Returns a new array each call; an empty string gives an empty array.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object SelectDistributedCandidate(object text)
        {
            return ((string)text).ToCharArray();

        }

        /// <summary>
        /// Empty entries are kept, so "a,,b" split on ',' gives three parts, the middle one empty;
        /// a null separator array splits on whitespace.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object LogoutDistributedCandidate(object text, object separators)
        {
            return ((string)text).Split((char[])separators);

        }

        /// <summary>
        /// Reads the name half of the pair, which the constructor stored from its first argument.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object SetDistributedCandidate(object filter)
        {
            return ((ListenerPrototypeFilter)filter).Name;

        }

        /// <summary>
        /// Reads the value half of the pair, which the constructor stored from its second argument.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object StartDistributedCandidate(object filter)
        {
            return ((ListenerPrototypeFilter)filter).Value;

        }

        /// <summary>
        /// For (", ", ["x", "y"]) the result is "x, y"; null elements become empty strings, but a
        /// null array throws ArgumentNullException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ResolveDistributedCandidate(object separator, object values)
        {
            return string.Join((string)separator,(string[])values);

        }

        /// <summary>
        /// Returns whatever StringHasher.ComputeStringHash gives for the string, unchanged, as an
        /// unsigned value.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static uint NewDistributedCandidate(object text)
        {
            return StringHasher.ComputeStringHash((string)text);

        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ReadDistributedCandidate()
        {
            ContextPublisherStub.VerifyFailureUtils();
        }

        /// <summary>
        /// The PersonId read from the witness is returned boxed as object, so the caller must unbox
        /// or cast it back.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ManageDistributedCandidate(object witness)
        {
            return ((FactWitness)witness).PersonId;

        }
#endregion
        private partial class CalendarItem
        {
            /// <summary>
            /// All fields start at null or zero and are filled only through the setters; nothing
            /// validates them, so Day, Month and Year can hold any int, including 0.
            /// </summary>
            private Person m_ReaderEvent;
            private Person _MerchantEvent;
            /// <summary>
            /// Read and written only through the FindResolver/CompareResolver pair, which act as a
            /// getter and setter without a property declaration.
            /// </summary>
            private double singletonEvent;
            private string m_RuleEvent;
            private string _IndexerEvent;
            private string reponseEvent;
            private int m_ParserEvent;
            private int _MapperEvent;
            private int _TagEvent;

            public Person Person
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get { return m_ReaderEvent; }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set { m_ReaderEvent = value; }
            }

            public Person Spouse
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get { return _MerchantEvent; }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set { _MerchantEvent = value; }
            }

            /// <summary>
            /// Returns the stored double unchanged; it is 0.0 until CompareResolver has been
            /// called.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [System.Runtime.CompilerServices.SpecialName]
            public double FindResolver()
            {
                return singletonEvent;
            }

            /// <summary>
            /// Overwrites the double read by FindResolver; there is no range check, so NaN and
            /// infinities are stored as given.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [System.Runtime.CompilerServices.SpecialName]
            public void CompareResolver(double value)
            {
                singletonEvent = value;
            }

            public string Tag
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get { return m_RuleEvent; }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set { m_RuleEvent = value; }
            }

            public string Description
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get { return _IndexerEvent; }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set { _IndexerEvent = value; }
            }

            public string Place
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get { return reponseEvent; }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set { reponseEvent = value; }
            }

            /// <summary>
            /// The three date parts are independent ints, so a partial date can leave any of them
            /// at 0, and no check ties Day to Month or Year.
            /// </summary>
            public int Day
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get { return m_ParserEvent; }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set { m_ParserEvent = value; }
            }

            public int Month
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get { return _MapperEvent; }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set { _MapperEvent = value; }
            }

            public int Year
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get { return _TagEvent; }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set { _TagEvent = value; }
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public CalendarItem()
            {
                // Calls ContextPublisherStub.VerifyFailureUtils before the instance is handed to
                // InstantiateFailurePrinter, so a throw there stops construction.
                RateFailurePrinter();
                InstantiateFailurePrinter(this);
            }

            internal static void InstantiateFailurePrinter(object instance)
            {
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool WriteFailurePrinter() { return true; }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool CheckFailurePrinter() { return false; }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void RateFailurePrinter() { ContextPublisherStub.VerifyFailureUtils(); }
        }

        private partial class ContextEvent
        {
            /// <summary>
            /// Backs Property, while exporterEvent backs Content; both stay null until assigned.
            /// </summary>
            private string containerEvent;
            private string exporterEvent;

            public string Property
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get { return containerEvent; }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set { containerEvent = value; }
            }

            public string Content
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get { return exporterEvent; }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set { exporterEvent = value; }
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public ContextEvent()
            {
                // Calls ContextPublisherStub.VerifyFailureUtils first, so if it throws, the new
                // instance is never passed to CountFailurePrinter.
                InvokeFailurePrinter();
                CountFailurePrinter(this);
            }

            internal static void CountFailurePrinter(object instance)
            {
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool ForgotFailurePrinter() { return true; }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool CalculateFailurePrinter() { return false; }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void InvokeFailurePrinter() { ContextPublisherStub.VerifyFailureUtils(); }
        }
    }
}
