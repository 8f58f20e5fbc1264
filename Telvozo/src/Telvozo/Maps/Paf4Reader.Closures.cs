/*
 * Nested helper classes of Paf4Reader, each holding a value in a public field and offering an
 * instance method that LINQ filters use as a predicate. Facts, packaged files and ages at events
 * are matched by comparing their Id or PersonId string with the stored value, and some fact
 * matchers also require a specific FactType. Strings are matched by a case-insensitive prefix.
 * Each constructor first calls ContextPublisherStub.VerifyFailureUtils and then a method that
 * ignores the new instance. The caller sets the field after construction, because the predicate
 * reads it only when it runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Telvozo.Stubs;

namespace Telvozo.Maps
{
    internal partial class Paf4Reader
    {
        private sealed partial class ProcessPredicateProperty
        {
            /// <summary>
            /// Returns the facts whose Id equals instance and whose FactType is LDS. It builds an
            /// InfoErrorMessage, stores instance in it and hands its InsertSerializer to Where.
            /// Where is lazy, so facts are tested only when the result is enumerated.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal IEnumerable<Telvozo.MyFamilyTree.Fact> CallSerializer(string instance)
            {
                InfoErrorMessage matcher = new InfoErrorMessage();
                matcher._PoolDispatcher = instance;
                return facts
                    .Where(matcher.InsertSerializer);
            }
            /// <summary>
            /// Only forwards to ContextPublisherStub.VerifyFailureUtils, as every constructor in
            /// this file does.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void SetupFailureState()
            {
                ContextPublisherStub.VerifyFailureUtils();
            }
            /// <summary>
            /// Returns the constant true and reads no state.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool GetFailureState()
            {
                return true;
            }
            /// <summary>
            /// Returns the constant false and reads no state.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool SearchFailureState()
            {
                return false;
            }
        }
        private sealed partial class ProxyStubMap
        {
            /// <summary>
            /// Id that PushSerializer compares against. The comparison uses string ==, so a null
            /// here matches only facts whose Id is also null.
            /// </summary>
            public String m_CreatorDispatcher;
            [MethodImpl(MethodImplOptions.NoInlining)]
            public ProxyStubMap()
            {
                // Runs the shared check before the no-op call. The field is still null at this
                // point and must be assigned before PushSerializer is used.
                FillFailureState();
                PrintFailureState(this);
            }

            /// <summary>
            /// Ignores its argument, so calling it from the constructor changes nothing.
            /// </summary>
            internal static void PrintFailureState(object instance)
            {
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool PushSerializer(Telvozo.MyFamilyTree.Fact reference)
            {
                // True when the fact's Id equals m_CreatorDispatcher and its FactType is
                // Individual or Attribute, and FactType is read twice. With a dispatcher of "I1",
                // a fact with Id "I1" of type Attribute gives true. The same fact with type LDS
                // gives false, and Id "i1" also gives false because the comparison is
                // case-sensitive.
                return LogoutFailureState(SelectFailureState(reference), m_CreatorDispatcher) && (SetFailureState(reference) == Telvozo.MyFamilyTree.FactType.Individual || SetFailureState(reference) == Telvozo.MyFamilyTree.FactType.Attribute);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void FillFailureState()
            {
                ContextPublisherStub.VerifyFailureUtils();
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool PushFailureState()
            {
                return true;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool RunFailureState()
            {
                return false;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object SelectFailureState(Object item)
            {
                // Casts to ObjectBase and returns Id as object, so an argument that is not an
                // ObjectBase throws InvalidCastException.
                return ((Telvozo.MyFamilyTree.ObjectBase)item).Id;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool LogoutFailureState(Object left, Object right)
            {
                // Casts both sides to String, which throws if either is a non-string, and then
                // applies string ==. That is an ordinal, case-sensitive content comparison in
                // which two nulls are equal.
                return (String)left == (String)right;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static Telvozo.MyFamilyTree.FactType SetFailureState(Object item)
            {
                // Casts to Fact before reading FactType, so only Fact instances are accepted.
                return ((Telvozo.MyFamilyTree.Fact)item).FactType;
            }
        }
        private sealed partial class InfoErrorMessage
        {
            /// <summary>
            /// Id that InsertSerializer compares against. CallSerializer sets it to its argument.
            /// </summary>
            public String _PoolDispatcher;
            [MethodImpl(MethodImplOptions.NoInlining)]
            public InfoErrorMessage()
            {
                NewFailureState();
                ReadFailureState(this);
            }

            internal static void ReadFailureState(object instance)
            {
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool InsertSerializer(Telvozo.MyFamilyTree.Fact v)
            {
                // True only for a fact whose Id equals _PoolDispatcher exactly and whose FactType
                // is LDS. Types such as Individual or Attribute are rejected even when the Id
                // matches.
                return ManageFailureState(MapFailureState(v), _PoolDispatcher) && (RemoveFailureState(v) == Telvozo.MyFamilyTree.FactType.LDS);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void NewFailureState()
            {
                ContextPublisherStub.VerifyFailureUtils();
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool StartFailureState()
            {
                return true;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool ResolveFailureState()
            {
                return false;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object MapFailureState(Object item)
            {
                return ((Telvozo.MyFamilyTree.ObjectBase)item).Id;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool ManageFailureState(Object left, Object right)
            {
                return (String)left == (String)right;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static Telvozo.MyFamilyTree.FactType RemoveFailureState(Object item)
            {
                return ((Telvozo.MyFamilyTree.Fact)item).FactType;
            }
        }
        private sealed partial class DispatcherSchemaDeSerializer
        {
            /// <summary>
            /// Counter read by TestSerializer and DeleteSerializer. It starts at 0, so both match
            /// against 0 until a caller changes it.
            /// </summary>
            public int valueDispatcher = 0;
            /// <summary>
            /// Source list for ListSerializer. Where checks its source eagerly, so a null list
            /// throws ArgumentNullException at the call rather than during enumeration.
            /// </summary>
            public List<Telvozo.MyFamilyTree.Fact> facts;
            public Func<KeyValuePair<string, string>, bool> _DicDispatcher;
            public Func<string, IEnumerable<Telvozo.MyFamilyTree.Fact>> _ListenerDispatcher;
            public Func<AlgoSchemaDeSerializer, bool> _CustomerDispatcher;
            [MethodImpl(MethodImplOptions.NoInlining)]
            public DispatcherSchemaDeSerializer()
            {
                WriteFailureState();
                CheckFailureState(this);
            }

            internal static void CheckFailureState(object instance)
            {
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool TestSerializer(KeyValuePair<string, string> key)
            {
                // Matches a pair when its Value is "DDB_AncestorCount" followed by the current
                // counter in decimal, and the Key is ignored. For example, with valueDispatcher 3
                // only a Value of "DDB_AncestorCount3" matches, and the text is rebuilt on every
                // call.
                return key.Value == ("DDB_AncestorCount" + valueDispatcher);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal IEnumerable<Telvozo.MyFamilyTree.Fact> ListSerializer(string first)
            {
                // Returns the facts from the facts list whose Id equals first, whatever their
                // FactType. The InterceptorDispatcher captures first when the call is made.
                InterceptorDispatcher matcher = new InterceptorDispatcher();
                matcher.rulesDispatcher = first;
                return facts
                    .Where(matcher.FindSerializer);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool DeleteSerializer(AlgoSchemaDeSerializer value)
            {
                // True when the value's InsertStatus() result equals the counter. InsertStatus is
                // called anew on each test, so a changing status can give different answers for
                // the same object.
                return RateFailureState(value) == valueDispatcher;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void WriteFailureState()
            {
                ContextPublisherStub.VerifyFailureUtils();
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool VerifyFailureState()
            {
                return true;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool LoginFailureState()
            {
                return false;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static int RateFailureState(Object item)
            {
                // Casts to AlgoSchemaDeSerializer, so any other type throws InvalidCastException.
                return ((AlgoSchemaDeSerializer)item).InsertStatus();
            }
        }
        private sealed partial class InterceptorDispatcher
        {
            /// <summary>
            /// Id that FindSerializer compares each fact's Id with.
            /// </summary>
            public String rulesDispatcher;
            [MethodImpl(MethodImplOptions.NoInlining)]
            public InterceptorDispatcher()
            {
                CalculateFailureState();
                InvokeFailureState(this);
            }

            internal static void InvokeFailureState(object instance)
            {
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool FindSerializer(Telvozo.MyFamilyTree.Fact task)
            {
                // Id-only match: any FactType passes as long as the Id string equals
                // rulesDispatcher exactly.
                return RegisterFailureState(CountFailureState(task), rulesDispatcher);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void CalculateFailureState()
            {
                ContextPublisherStub.VerifyFailureUtils();
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool InstantiateFailureState()
            {
                return true;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool ForgotFailureState()
            {
                return false;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object CountFailureState(Object item)
            {
                // Reads Id through the ObjectBase cast, so this works for any ObjectBase even
                // though the callers pass facts.
                return ((Telvozo.MyFamilyTree.ObjectBase)item).Id;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool RegisterFailureState(Object left, Object right)
            {
                return (String)left == (String)right;
            }
        }
        private sealed partial class AttrInvocationClass
        {
            /// <summary>
            /// PersonId that CompareSerializer compares against.
            /// </summary>
            public String m_SetterDispatcher;
            public Func<Telvozo.MyFamilyTree.AgeAtEvent, Boolean> m_ComparatorDispatcher;
            [MethodImpl(MethodImplOptions.NoInlining)]
            public AttrInvocationClass()
            {
                PrepareFailureObserver();
                ChangeFailureObserver(this);
            }

            internal static void ChangeFailureObserver(object instance)
            {
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool CompareSerializer(Telvozo.MyFamilyTree.AgeAtEvent ident)
            {
                // Matches an AgeAtEvent whose PersonId equals m_SetterDispatcher,
                // case-sensitively. PersonId is boxed and then cast back to String, so a
                // non-string PersonId would throw.
                return DeleteFailureObserver(DefineFailureObserver(ident), m_SetterDispatcher);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void PrepareFailureObserver()
            {
                ContextPublisherStub.VerifyFailureUtils();
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool RevertFailureState()
            {
                return true;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool AssetFailureObserver()
            {
                return false;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object DefineFailureObserver(Object item)
            {
                return ((Telvozo.MyFamilyTree.AgeAtEvent)item).PersonId;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool DeleteFailureObserver(Object left, Object right)
            {
                return (String)left == (String)right;
            }
        }
        private sealed partial class PrinterDispatcher
        {
            /// <summary>
            /// Prefix that LogoutSerializer tests candidate strings against.
            /// </summary>
            public String m_AttributeDispatcher;
            [MethodImpl(MethodImplOptions.NoInlining)]
            public PrinterDispatcher()
            {
                ConcatFailureObserver();
                PostFailureObserver(this);
            }

            internal static void PostFailureObserver(object instance)
            {
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool LogoutSerializer(string v)
            {
                // Case-insensitive ordinal prefix test: with a prefix of "ab", "ABC" matches and
                // "xab" does not. An empty prefix matches every string. A null prefix throws
                // ArgumentNullException, and a null v throws NullReferenceException.
                return v.StartsWith(m_AttributeDispatcher, StringComparison.OrdinalIgnoreCase);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void ConcatFailureObserver()
            {
                ContextPublisherStub.VerifyFailureUtils();
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool PatchFailureObserver()
            {
                return true;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool StopFailureObserver()
            {
                return false;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool CompareFailureObserver(object text, object prefix, StringComparison comparison)
            {
                // Same prefix test as LogoutSerializer, but the caller chooses the comparison and
                // both arguments are cast from object to String first.
                return ((String)text).StartsWith((String)prefix, comparison);
            }
        }
        private sealed partial class AdapterStubMap
        {
            /// <summary>
            /// Id that CreateSerializer compares each packaged file's Id with.
            /// </summary>
            public String m_HelperDispatcher;
            [MethodImpl(MethodImplOptions.NoInlining)]
            public AdapterStubMap()
            {
                InterruptFailureObserver();
                PublishFailureObserver(this);
            }

            internal static void PublishFailureObserver(object instance)
            {
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool CreateSerializer(Telvozo.MyFamilyTree.PackagedFile reference)
            {
                // Matches a PackagedFile whose Id equals m_HelperDispatcher exactly. The Id is
                // read through the ObjectBase cast, which throws if the file is not an ObjectBase.
                return InsertFailureObserver(AddFailureObserver(reference), m_HelperDispatcher);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void InterruptFailureObserver()
            {
                ContextPublisherStub.VerifyFailureUtils();
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool CallFailureObserver()
            {
                return true;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool CreateFailureObserver()
            {
                return false;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object AddFailureObserver(Object item)
            {
                return ((Telvozo.MyFamilyTree.ObjectBase)item).Id;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool InsertFailureObserver(Object left, Object right)
            {
                // Same ordinal, case-sensitive string == as the other matchers, with the same
                // InvalidCastException for non-string arguments.
                return (String)left == (String)right;
            }
        }
    }
}
