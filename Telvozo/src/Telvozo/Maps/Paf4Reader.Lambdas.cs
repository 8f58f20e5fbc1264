/*
 * Collects small predicate and selector methods on one shared AdapterDispatcher instance, each
 * next to a static Func field of the same signature. The integer-pair predicates test the pair's
 * Value against one fixed number, and the string-pair selectors return the Key. The Fact
 * predicates either compare a fact's Tag with text returned by
 * CustomerCustomer.DeleteGenericInitializer for a fixed id, or test its FactType. The static
 * FailureState helpers do the casting and comparing, so a Tag or looked-up value that is not a
 * string fails there with InvalidCastException.
 */
using System;
using System.Collections.Generic;
using Telvozo.MyFamilyTree;
using MyFamilyTree.Workers;

namespace Telvozo.Maps
{
    internal partial class Paf4Reader
    {

        [Serializable]
        private sealed partial class AdapterDispatcher
        {
            /// <summary>
            /// Shared instance built once by the static constructor; the instance methods read no
            /// instance state, so this one instance can serve every caller.
            /// </summary>
            public static readonly AdapterDispatcher m_FilterDispatcher;

            /// <summary>
            /// Runs ConnectFailureState before creating the shared instance, and the instance
            /// constructor runs it again, so the first use of the type calls it twice.
            /// </summary>
            static AdapterDispatcher()
            {
                ConnectFailureState();
                m_FilterDispatcher = new AdapterDispatcher();
            }

            /// <summary>
            /// Each new instance calls ConnectFailureState and then hands itself to
            /// TestFailureState, which does nothing.
            /// </summary>
            public AdapterDispatcher()
            {
                ConnectFailureState();
                TestFailureState(this);
            }

            internal static void TestFailureState(object instance)
            {
            }

            public static Func<KeyValuePair<int, int>, bool> _ItemDispatcher;
            /// <summary>
            /// Matches pairs whose Value is exactly 2 and ignores the Key; the sibling predicates
            /// below follow the same pattern with 3, 4, 5, 6, 7, 8, 12, 15, 13, 17 and 20.
            /// </summary>
            internal bool RegisterSerializer(KeyValuePair<int, int> task)
            {
                return task.Value == 2;
            }

            public static Func<KeyValuePair<int, int>, bool> parameterDispatcher;
            internal bool PublishSerializer(KeyValuePair<int, int> v)
            {
                return v.Value == 3;
            }

            public static Func<KeyValuePair<int, int>, bool> m_StrategyDispatcher;
            internal bool ExcludeSerializer(KeyValuePair<int, int> v)
            {
                return v.Value == 4;
            }

            public static Func<KeyValuePair<int, int>, bool> m_ImporterDispatcher;
            internal bool SearchSerializer(KeyValuePair<int, int> reference)
            {
                return reference.Value == 5;
            }

            public static Func<KeyValuePair<int, int>, bool> _AuthenticationDispatcher;
            internal bool SortSerializer(KeyValuePair<int, int> instance)
            {
                return instance.Value == 6;
            }

            public static Func<KeyValuePair<int, int>, bool> _IssuerDispatcher;
            internal bool ManageSerializer(KeyValuePair<int, int> pair)
            {
                return pair.Value == 7;
            }

            public static Func<KeyValuePair<int, int>, bool> getterDispatcher;
            internal bool GetSerializer(KeyValuePair<int, int> i)
            {
                return i.Value == 8;
            }

            public static Func<KeyValuePair<int, int>, bool> factoryDispatcher;
            internal bool CustomizeSerializer(KeyValuePair<int, int> spec)
            {
                return spec.Value == 12;
            }

            public static Func<KeyValuePair<int, int>, bool> _AlgoDispatcher;
            internal bool VerifySerializer(KeyValuePair<int, int> i)
            {
                return i.Value == 15;
            }

            public static Func<KeyValuePair<int, int>, bool> m_DispatcherDispatcher;
            internal bool FlushSerializer(KeyValuePair<int, int> reference)
            {
                return reference.Value == 13;
            }

            public static Func<KeyValuePair<int, int>, bool> m_IteratorDispatcher;
            internal bool FillSerializer(KeyValuePair<int, int> instance)
            {
                return instance.Value == 17;
            }

            public static Func<KeyValuePair<int, int>, bool> _ExpressionDispatcher;
            internal bool RemoveSerializer(KeyValuePair<int, int> info)
            {
                return info.Value == 20;
            }

            public static Func<KeyValuePair<string, string>, string> _ProccesorDispatcher;
            /// <summary>
            /// Projects a string pair to its Key and ignores Value; CalculateSerializer below does
            /// the same.
            /// </summary>
            internal string CancelSerializer(KeyValuePair<string, string> setup)
            {
                return setup.Key;
            }

            public static Func<KeyValuePair<string, string>, string> recordDispatcher;
            internal string CalculateSerializer(KeyValuePair<string, string> reference)
            {
                return reference.Key;
            }

            public static Func<Fact, bool> _TemplateDispatcher;
            /// <summary>
            /// True when the fact's Tag equals, by ordinal string comparison, the text looked up
            /// for id 29310; ReadSerializer and InstantiateSerializer differ only in the id. A null
            /// Tag matches only a null lookup result.
            /// </summary>
            internal bool CollectSerializer(Fact spec)
            {
                return FlushFailureState(DisableFailureState(spec), CollectFailureState(29310));
            }

            public static Func<Fact, bool> m_ObserverDispatcher;
            internal bool ReadSerializer(Fact def)
            {
                return FlushFailureState(DisableFailureState(def), CollectFailureState(29320));
            }

            public static Func<Fact, bool> _DefinitionDispatcher;
            internal bool InstantiateSerializer(Fact reference)
            {
                return FlushFailureState(DisableFailureState(reference), CollectFailureState(29298));
            }

            public static Func<Fact, bool> decoratorDispatcher;
            /// <summary>
            /// True only for facts whose FactType is Family.
            /// </summary>
            internal bool InterruptSerializer(Fact param)
            {
                return SortFailureState(param) == FactType.Family;
            }

            public static Func<string, bool> _ProducerDispatcher;
            /// <summary>
            /// True when def has at least one non-whitespace character: "A" gives true, while null,
            /// "" and "  " give false.
            /// </summary>
            internal bool CheckSerializer(string def)
            {
                return !VisitFailureState(def);
            }

            internal static void ConnectFailureState()
            {
                global::Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
            }

            /// <summary>
            /// Constant helpers: IncludeFailureState always returns true and QueryFailureState
            /// always returns false.
            /// </summary>
            internal static bool IncludeFailureState()
            {
                return true;
            }

            internal static bool QueryFailureState()
            {
                return false;
            }

            /// <summary>
            /// Returns the Tag of a Fact; any other argument fails the cast.
            /// </summary>
            internal static object DisableFailureState(object fact)
            {
                return ((Fact)fact).Tag;
            }

            internal static object CollectFailureState(int id)
            {
                return CustomerCustomer.DeleteGenericInitializer(id);
            }

            /// <summary>
            /// Casts both sides to string, so non-string arguments throw InvalidCastException; the
            /// == then compares the text by value, not by reference.
            /// </summary>
            internal static bool FlushFailureState(object left, object right)
            {
                return (string)left == (string)right;
            }

            internal static FactType SortFailureState(object fact)
            {
                return (((Fact)fact).FactType);
            }

            internal static bool VisitFailureState(object text)
            {
                return string.IsNullOrWhiteSpace((string)text);
            }
        }
    }
}
