/*
 * Defines helper classes nested in Paf5Reader that each keep one captured value in a public field
 * and expose an instance predicate that compares a property of a given item with that field, so
 * the predicate can be passed as a delegate, as RestartVal does with LINQ Where. Every constructor
 * first calls ContextPublisherStub.VerifyFailureUtils through a static wrapper and then passes the
 * new instance to an empty static method. The property reads and comparisons also go through
 * static helpers that cast their object arguments, so a wrongly typed argument fails with
 * InvalidCastException inside the helper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Telvozo.Stubs;
using Telvozo.MyFamilyTree;

namespace MyFamilyTree.Properties
{
    internal partial class Paf5Reader
    {
        private sealed partial class RulesPublisherStub
        {
            /// <summary>
            /// Forwards to ContextPublisherStub.VerifyFailureUtils, the same call each constructor
            /// below makes through its own wrapper.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void AwakeFailureIssuer()
            {
                ContextPublisherStub.VerifyFailureUtils();
            }

            /// <summary>
            /// Returns a constant without reading any input; its counterpart below returns false.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool EnableFailureIssuer()
            {
                return true;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool RestartFailureIssuer()
            {
                return false;
            }
            /// <summary>
            /// Casts to ObjectBase and returns Id boxed as object; a null value throws
            /// NullReferenceException when Id is read.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object ListFailureIssuer(object value)
            {
                return ((ObjectBase)value).Id;
            }
            /// <summary>
            /// Both arguments are cast to String, so == compares text ordinally, not references;
            /// two nulls count as equal.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool DestroyFailureIssuer(object value, object other)
            {
                return (String)value == (String)other;
            }
            /// <summary>
            /// Returns the FactType of a value that must be a Fact.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static FactType PopFailureIssuer(object value)
            {
                return ((Fact)value).FactType;
            }

        }

        /// <summary>
        /// Holds the state read by three predicates: ConnectVal and AddVal compare against
        /// m_ResolverFactory, and RestartVal filters facts.
        /// </summary>
        sealed class ClassFactory
        {
            public int m_ResolverFactory;
            /// <summary>
            /// Source list for RestartVal; it must be non-null when RestartVal is called, because
            /// Enumerable.Where throws ArgumentNullException on a null source.
            /// </summary>
            public List<Fact> facts;
            public Func<KeyValuePair<string, string>, bool> _DescriptorFactory;
            public Func<string, IEnumerable<Fact>> m_RoleFactory;
            public Func<PolicyProcessException, bool> _TestsFactory;

            /// <summary>
            /// The verify call runs before the empty init hook, so it happens before the new
            /// instance is handed anywhere.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public ClassFactory()
            {
                ViewFailureIssuer();
                InitFailureIssuer(this);
            }

            internal static void InitFailureIssuer(object instance)
            {
            }

            /// <summary>
            /// The fetched string is cast first and then concatenated with the int, so with
            /// m_ResolverFactory = 12 this is true only when info.Value equals the fetched text
            /// followed by "12".
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool ConnectVal(KeyValuePair<string, string> info)
            {
                return info.Value == (string)MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(25446)+m_ResolverFactory;
            }
            /// <summary>
            /// A new matcher per call captures item, so each returned sequence keeps its own search
            /// value; Where is deferred, so the Id test runs only when the result is enumerated and
            /// sees the list as it is then.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal IEnumerable<Fact> RestartVal(string item)
            {
                var matcher = new PageInvocationClass();
                matcher.exceptionFactory = item;
                return facts.Where(matcher.PrintVal);
            }
            /// <summary>
            /// True when the number returned by asset.LogoutProduct() equals m_ResolverFactory.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool AddVal(PolicyProcessException asset)
            {
                return FindFailureIssuer(asset) == m_ResolverFactory;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void ViewFailureIssuer()
            {
                ContextPublisherStub.VerifyFailureUtils();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool ExcludeFailureIssuer()
            {
                return true;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool CustomizeFailureIssuer()
            {
                return false;
            }
            /// <summary>
            /// Casts to PolicyProcessException and returns its LogoutProduct() result, which AddVal
            /// compares with m_ResolverFactory.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static int FindFailureIssuer(object value)
            {
                return ((PolicyProcessException)value).LogoutProduct();
            }

        }
        /// <summary>
        /// Predicate state for RestartVal: exceptionFactory holds the Id that a Fact must have to
        /// pass.
        /// </summary>
        sealed class PageInvocationClass
        {
            public string exceptionFactory;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public PageInvocationClass()
            {
                ReflectFailureIssuer();
                ResetFailureIssuer(this);
            }

            internal static void ResetFailureIssuer(object instance)
            {
            }

            /// <summary>
            /// Gets the item's Id through an ObjectBase cast and compares it with exceptionFactory
            /// by string value; a null exceptionFactory matches only items whose Id is null.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool PrintVal(Fact item)
            {
                return QueryFailureIssuer(IncludeFailureIssuer(item), exceptionFactory);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void ReflectFailureIssuer()
            {
                ContextPublisherStub.VerifyFailureUtils();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool UpdateFailureIssuer()
            {
                return true;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool ValidateFailureIssuer()
            {
                return false;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object IncludeFailureIssuer(object value)
            {
                return ((ObjectBase)value).Id;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool QueryFailureIssuer(object value, object other)
            {
                return (String)value == (String)other;
            }

        }
        /// <summary>
        /// Predicate state for matching AgeAtEvent entries by person: _RepositoryFactory holds the
        /// wanted PersonId.
        /// </summary>
        sealed class TaskFactory
        {
            public string _RepositoryFactory;
            public Func<AgeAtEvent, bool> m_ObjectFactory;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public TaskFactory()
            {
                DisableFailureIssuer();
                CollectFailureIssuer(this);
            }

            internal static void CollectFailureIssuer(object instance)
            {
            }

            /// <summary>
            /// True when res.PersonId equals _RepositoryFactory by ordinal string comparison; a
            /// null res throws NullReferenceException inside the helper.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool NewVal(AgeAtEvent res)
            {
                return SortFailureIssuer(FlushFailureIssuer(res), _RepositoryFactory);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void DisableFailureIssuer()
            {
                ContextPublisherStub.VerifyFailureUtils();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool ConnectFailureIssuer()
            {
                return true;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool TestFailureIssuer()
            {
                return false;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object FlushFailureIssuer(object value)
            {
                return ((AgeAtEvent)value).PersonId;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool SortFailureIssuer(object value, object other)
            {
                return (String)value == (String)other;
            }

        }
        /// <summary>
        /// Predicate state for a case-insensitive prefix test; fieldAlgo is the prefix.
        /// </summary>
        sealed class ProcFactory
        {
            public string fieldAlgo;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public ProcFactory()
            {
                SearchFailureIssuer();
                SetupFailureIssuer(this);
            }

            internal static void SetupFailureIssuer(object instance)
            {
            }

            /// <summary>
            /// With fieldAlgo "ab", "ABC" matches and "a" does not; an empty fieldAlgo matches
            /// every string, a null fieldAlgo makes StartsWith throw ArgumentNullException, and a
            /// null res throws NullReferenceException.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool MoveVal(string res)
            {
                return ComputeFailureIssuer(res, fieldAlgo, StringComparison.OrdinalIgnoreCase);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void SearchFailureIssuer()
            {
                ContextPublisherStub.VerifyFailureUtils();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool VisitFailureIssuer()
            {
                return true;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool GetFailureIssuer()
            {
                return false;
            }
            /// <summary>
            /// OrdinalIgnoreCase compares characters by code point after case folding, so the
            /// result does not depend on the current culture.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool ComputeFailureIssuer(object value, object prefix, StringComparison comparison)
            {
                return ((String)value).StartsWith((String)prefix, comparison);
            }

        }
        /// <summary>
        /// Predicate state for matching PackagedFile items: _InitializerAlgo holds the Id a file
        /// must have.
        /// </summary>
        sealed class SystemAlgo
        {
            public string _InitializerAlgo;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public SystemAlgo()
            {
                FillFailureIssuer();
                PrintFailureIssuer(this);
            }

            internal static void PrintFailureIssuer(object instance)
            {
            }

            /// <summary>
            /// Reads the file's Id through an ObjectBase cast and compares it with _InitializerAlgo
            /// by exact string value; differing letter case does not match.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool PrepareVal(PackagedFile ident)
            {
                return LogoutFailureIssuer(SelectFailureIssuer(ident), _InitializerAlgo);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void FillFailureIssuer()
            {
                ContextPublisherStub.VerifyFailureUtils();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool PushFailureIssuer()
            {
                return true;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool RunFailureIssuer()
            {
                return false;
            }
            /// <summary>
            /// A value that is not an ObjectBase throws InvalidCastException here, before any
            /// comparison.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object SelectFailureIssuer(object value)
            {
                return ((ObjectBase)value).Id;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool LogoutFailureIssuer(object value, object other)
            {
                return (String)value == (String)other;
            }

        }
    }
}
