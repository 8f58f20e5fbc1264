/*
 * Three nested helper classes back the TextExtensions members that need an object or a delegate.
 * VisitorRegistry is a singleton that supplies the 256-character StringBuilder factory behind the
 * per-thread buffer built in the TextExtensions static constructor. It also supplies the
 * VisitClass match evaluator that VisitList caches in m_MessageRegistry. Info is the lazy
 * enumerator that ValidateList returns, and it yields the text in consecutive parts of a fixed
 * length. GlobalServiceFactory holds the two strings that QueryList compares, one character
 * position at a time.
 */
namespace MyFamilyTree.Messages
{
    using Telvozo.MyFamilyTreeLocalization;
    using MyFamilyTree.Workers;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Security;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Threading;

    /// <summary>
    /// Implements string helpers.
    /// </summary>
    internal static partial class TextExtensions
    {
        /// <summary>
        /// Holds the cached match evaluator and the buffer factory.
        /// </summary>
        [Serializable]
        private sealed partial class VisitorRegistry
        {
            /// <summary>
            /// The singleton instance.
            /// </summary>
            public static readonly VisitorRegistry _PropertyRegistry;
            /// <summary>
            /// Stays null until the first VisitList call stores a delegate bound to
            /// _PropertyRegistry.VisitClass, and later calls reuse that delegate.
            /// </summary>
            public static MatchEvaluator m_MessageRegistry;

            /// <summary>
            /// Static constructor for the singleton.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            static VisitorRegistry()
            {
                StopFailureSchema();
                // The TextExtensions static constructor binds its thread-local buffer factory to
                // this instance, so the instance must exist before that binding, and running the
                // type initializer first ensures it does.
                _PropertyRegistry = new VisitorRegistry();
            }

            /// <summary>
            /// Default (and only) constructor.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public VisitorRegistry()
            {
                StopFailureSchema();
                ConcatFailureSchema(this);
            }

            internal static void ConcatFailureSchema(object instance)
            {
            }

            /// <summary>
            /// Formats the code of the first character of the match
            /// with a localized format string.
            /// </summary>
            /// <param name="value">The match for parsing.</param>
            /// <returns>
            /// The formatted string.
            /// </returns>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal String VisitClass(Match value)
            {
                // Takes the matched text, reads its first character and widens it to its integer
                // code, then formats that number into the fetched format string. For example, a
                // match "A" passes 65 as the only format argument, and an empty match throws when
                // index 0 is read.
                return (String)CreateFailureSchema(PostFailureSchema(217424), (Object)(int)CallFailureSchema(CompareFailureSchema(value), 0));
            }

            /// <summary>
            /// Creates a new instance of the string builder.
            /// </summary>
            /// <returns>The string builder created.</returns>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal StringBuilder ValidateClass()
            {
                // Each thread's shared buffer in m_ParamConnection is created here on that
                // thread's first use, starting at 256 characters and growing as needed.
                return new StringBuilder(256);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void StopFailureSchema() { Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils(); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool DeleteFailureSchema() { return true; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool PatchFailureSchema() { return false; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static Object PostFailureSchema(int stringId) { return CustomerCustomer.DeleteGenericInitializer(stringId); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static Object CompareFailureSchema(Object capture) { return ((Capture)capture).Value; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static char CallFailureSchema(Object text, int index) { return ((string)text)[index]; }
            /// <summary>
            /// String.Format without a provider formats the argument with the current culture.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static Object CreateFailureSchema(Object format, Object argument) { return String.Format((string)format, argument); }
        }
        #pragma warning disable 0436

        /// <summary>
        /// <see cref="TextExtensions.ValidateList"/> implementation class.
        /// </summary>
        private sealed partial class Info : IEnumerable<String>, System.Collections.IEnumerable, 
        System.Collections.Generic.IEnumerator<String>, System.IDisposable, System.Collections.IEnumerator {
            /// <summary>
            /// -2 means created by ValidateList and not yet enumerated, 0 means ready for the first
            /// MoveNext, 1 means a part has been produced, and -1 means running or finished.
            /// </summary>
            private int state;
            private String current;
            /// <summary>
            /// Lets GetEnumerator hand out this same object only on the thread that created it.
            /// </summary>
            private int initialThreadId;
            private String text;
            /// <summary>
            /// The Argument fields keep the inputs given by ValidateList, and GetEnumerator copies
            /// them into text and partLength so that each enumeration starts from the same values.
            /// </summary>
            public String textArgument;
            private int partLength;
            public int partLengthArgument;
            /// <summary>
            /// Start index of the part to be produced next.
            /// </summary>
            private int position;
            
            /// <summary>
            /// The default (only) constructor.
            /// </summary>
            /// <param name="initialState">The initial state.</param>
            [MethodImpl(MethodImplOptions.NoInlining)]
            [DebuggerHidden]
            public Info(int initialState) {
                AddFailureSchema();
                InsertFailureSchema(this);
                state = initialState;
                initialThreadId = OrderFailureSchema(CalcFailureSchema());
            }

            internal static void InsertFailureSchema(object instance)
            {
            }
            
            /// <summary>
            /// Completely cleanup, including allocated memory.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            [DebuggerHidden]
            void IDisposable.Dispose() { }
            
            /// <summary>
            /// Moves onto the next element in the array.
            /// </summary>
            /// <returns>True if an element exists. False otherwise.</returns>
            [MethodImpl(MethodImplOptions.NoInlining)]
            bool System.Collections.IEnumerator.MoveNext() {
                switch (state) {
                    case 0:
                        // State is set to -1 before validating, so after an exception any further
                        // MoveNext call falls to the default case and returns false.
                        state = -1;
                        if (text == null) {
                            throw new System.ArgumentNullException((String)CancelFailureSchema(38110));
                        }
                        // A zero length would never advance position and would yield empty parts
                        // forever, so only positive lengths are accepted. Because the check runs
                        // here, ValidateList itself never throws, and the error appears on the
                        // first MoveNext.
                        if (partLength <= 0) {
                            throw new System.ArgumentException((String)CancelFailureSchema(217444), (String)CancelFailureSchema(217510));
                        }
                        position = 0;
                        break;
                    case 1:
                        state = -1;
                        // Moves past the part returned by the previous call.
                        position += partLength;
                        break;
                    default:
                        return false;
                }

                // Empty text yields no parts. For "abcdefg" with length 3, the parts are "abc",
                // "def" and then "g", because the length taken is the smaller of partLength and
                // the characters remaining.
                if (position < CloneFailureSchema(text)) {
                    current = (string)RestartFailureSchema(text, position, EnableFailureSchema(partLength, CloneFailureSchema(text) - position));
                    state = 1;
                    return true;
                }
                // State is -1 here, so every later call also returns false.
                return false;
            }
            
            /// <summary>
            /// Gets the current value from the 
            /// array.
            /// </summary>
            String IEnumerator<String>.Current {
                [MethodImpl(MethodImplOptions.NoInlining)]
                [DebuggerHidden]
                get { return current; }
            }
            
            /// <summary>
            /// Not supported.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            [DebuggerHidden]
            void System.Collections.IEnumerator.Reset() {
                // To enumerate again, call GetEnumerator, which starts a fresh enumerator from the
                // stored arguments.
                throw new NotSupportedException();
            }
            
            /// <summary>
            /// Gets the current value from the 
            /// array.
            /// </summary>
            Object System.Collections.IEnumerator.Current {
                [MethodImpl(MethodImplOptions.NoInlining)]
                [DebuggerHidden]
                get { return current; }
            }
            
            /// <summary>
            /// Provides an enumerator to the array.
            /// </summary>
            /// <returns>An enumerator.</returns>
            [MethodImpl(MethodImplOptions.NoInlining)]
            [DebuggerHidden]
            IEnumerator<String> IEnumerable<String>.GetEnumerator() {
                Info enumerator;
                // Only the first GetEnumerator call on the creating thread reuses this object,
                // since that call moves state away from -2. Later calls and calls from other
                // threads get a new Info(0), so separate enumerations never share a position.
                if (state == -2 && initialThreadId == Thread.CurrentThread.ManagedThreadId) {
                    state = 0;
                    enumerator = this;
                } else {
                    enumerator = new Info(0);
                }
                enumerator.text = textArgument;
                enumerator.partLength = partLengthArgument;
                return enumerator;
            }
            
            /// <summary>
            /// Provides an enumerator to the array.
            /// </summary>
            /// <returns>An enumerator.</returns>
            [MethodImpl(MethodImplOptions.NoInlining)]
            [DebuggerHidden]
            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
                // The non-generic path returns the same enumerator as the generic one.
                return ((IEnumerable<String>)this).GetEnumerator();
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void AddFailureSchema() { Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils(); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static Object CalcFailureSchema() { return Thread.CurrentThread; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static int OrderFailureSchema(Object thread) { return ((Thread)thread).ManagedThreadId; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool InterruptFailureSchema() { return true; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool PublishFailureSchema() { return false; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static Object CancelFailureSchema(int stringId) { return CustomerCustomer.DeleteGenericInitializer(stringId); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static int CloneFailureSchema(Object text) { return ((string)text).Length; }
            /// <summary>
            /// The smaller of the part length and the remaining length, which keeps Substring
            /// inside the text.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static int EnableFailureSchema(int first, int second) { return Math.Min(first, second); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static Object RestartFailureSchema(Object text, int startIndex, int length) { return ((string)text).Substring(startIndex, length); }
        }
        #pragma warning restore 0436
        private sealed partial class GlobalServiceFactory {
            /// <summary>
            /// QueryList fills both strings before calling ChangeClass.
            /// </summary>
            public string _ConsumerRegistry;
            public string classRegistry;
            [MethodImpl (MethodImplOptions.NoInlining)]
            public GlobalServiceFactory() {
                ListFailureSchema();
                DestroyFailureSchema(this);
            }

            internal static void DestroyFailureSchema(object instance)
            {
            }
            /// <summary>
            /// Compares the characters of the two strings at the same index and returns true if
            /// they are equal. QueryList counts over indices from zero up to the shorter length, so
            /// "abc" against "abd" gives 2. An index past either string would throw.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool ChangeClass(int index) { return PopFailureSchema(_ConsumerRegistry, index) == PopFailureSchema(classRegistry, index); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void ListFailureSchema() { Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils(); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool AwakeFailureSchema() { return true; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool MoveFailureSchema() { return false; }
            /// <summary>
            /// The == comparison of the returned chars is an exact code-unit match, with no culture
            /// or case folding.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static char PopFailureSchema(object text, int index) { return ((string)text)[index]; } 
        }
    }
}
