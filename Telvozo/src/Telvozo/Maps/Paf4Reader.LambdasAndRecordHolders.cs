/*
 * Defines record-like helper classes used inside Paf4Reader. ProcessPredicateProperty holds a list
 * of facts and an int used to build an expected string, and offers a key-value predicate plus a
 * method that filters the facts lazily through a ProxyStubMap closure. ExceptionAlgo,
 * ParamsSystemRecord and TaskStubService are plain holders whose properties and get/set method
 * pairs read and write backing fields without checks, so nulls and any other values pass through
 * unchanged. The constructors of those three first call ContextPublisherStub.VerifyFailureUtils
 * through a static helper, and all four constructors end by passing the new instance to an empty
 * static method.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telvozo.MyFamilyTree;
using MyFamilyTree.Workers;

// ReSharper disable CheckNamespace

namespace Telvozo.Maps
{
    internal partial class Paf4Reader
    {
        #region Private classes

        private sealed partial class ProcessPredicateProperty
        {
            /// <summary>
            /// Number appended to the looked-up text in IncludeSerializer; it stays 0 until set.
            /// </summary>
            public int policyDispatcher;
            /// <summary>
            /// Source sequence for UpdateSerializer; it must be non-null when that method is
            /// called, since Where rejects a null source immediately.
            /// </summary>
            public List<Fact> facts;

            /// <summary>
            /// Calls SetupFailureState, then passes the instance to the empty ComputeFailureState;
            /// the fields keep their defaults of 0 and null.
            /// </summary>
            public ProcessPredicateProperty()
            {
                SetupFailureState();
                ComputeFailureState(this);
            }

            internal static void ComputeFailureState(object instance)
            {
            }

            /// <summary>
            /// Builds the expected text by concatenating the string returned by
            /// CustomerCustomer.DeleteGenericInitializer(44202) with policyDispatcher, then
            /// compares it ordinally with init.Value. With policyDispatcher 7, Value must be that
            /// text followed by "7", and a null lookup result leaves just "7". The Key is ignored.
            /// </summary>
            internal bool IncludeSerializer(KeyValuePair<string, string> init)
            {
                return init.Value == (string)CustomerCustomer.DeleteGenericInitializer(44202) + policyDispatcher;
            }

            /// <summary>
            /// Each call gets its own ProxyStubMap holding def, so filters built with different
            /// text share no state. The result is lazy: ProxyStubMap.PushSerializer runs per fact
            /// only during enumeration, so changes made to facts before enumerating are seen.
            /// </summary>
            internal IEnumerable<Fact> UpdateSerializer(string def)
            {
                ProxyStubMap closure = new ProxyStubMap();
                closure.m_CreatorDispatcher = def;
                return facts.Where(closure.PushSerializer);
            }

            /// <summary>
            /// Delegate fields whose signatures match IncludeSerializer (_RegistryDispatcher) and
            /// UpdateSerializer (the other two).
            /// </summary>
            public System.Func<KeyValuePair<string, string>, bool> _RegistryDispatcher;
            public System.Func<string, IEnumerable<Fact>> _EventDispatcher;
            public System.Func<string, IEnumerable<Fact>> clientDispatcher;
        }

        private partial class ExceptionAlgo
        {
            /// <summary>
            /// Runs PopFailureState, then gives _TaskAlgo a fixed starting DateTime with
            /// unspecified Kind, and only then hands the instance to the empty ExcludeFailureState.
            /// </summary>
            public ExceptionAlgo()
            {
                PopFailureState();
                _TaskAlgo = new DateTime(1970, 1, 1);
                ExcludeFailureState(this);
            }

            internal static void ExcludeFailureState(object instance)
            {
            }

            /// <summary>
            /// Getter/setter method pairs over six string fields; each setter stores any value,
            /// null included, and each getter returns null until its setter has run.
            /// </summary>
            public string CancelMapping()
            {
                return _FieldDispatcher;
            }

            public void CalculateMapping(string asset)
            {
                _FieldDispatcher = asset;
            }

            public string ReadMapping()
            {
                return _SystemDispatcher;
            }

            public void InstantiateMapping(string value)
            {
                _SystemDispatcher = value;
            }

            public string CheckMapping()
            {
                return _InitializerDispatcher;
            }

            public void IncludeMapping(string task)
            {
                _InitializerDispatcher = task;
            }

            public string CallMapping()
            {
                return m_PublisherDispatcher;
            }

            public void PushMapping(string param)
            {
                m_PublisherDispatcher = param;
            }

            public string TestMapping()
            {
                return _CodeDispatcher;
            }

            public void ListMapping(string task)
            {
                _CodeDispatcher = task;
            }

            public string FindMapping()
            {
                return m_AnnotationDispatcher;
            }

            public void CompareMapping(string asset)
            {
                m_AnnotationDispatcher = asset;
            }

            /// <summary>
            /// Constant helpers: ListFailureState always returns true and DestroyFailureState
            /// always returns false.
            /// </summary>
            internal static bool ListFailureState()
            {
                return true;
            }

            internal static bool DestroyFailureState()
            {
                return false;
            }

            /// <summary>
            /// Delegates to ContextPublisherStub.VerifyFailureUtils; the constructor calls it
            /// before assigning any field.
            /// </summary>
            internal static void PopFailureState()
            {
                global::Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
            }
        }

        private partial class ParamsSystemRecord
        {
            /// <summary>
            /// Calls InitFailureState before passing the instance to the empty FindFailureState;
            /// every string field starts null.
            /// </summary>
            public ParamsSystemRecord()
            {
                InitFailureState();
                FindFailureState(this);
            }

            internal static void FindFailureState(object instance)
            {
            }

            /// <summary>
            /// Contact and address values are exposed both as properties (ContactName, City, State,
            /// PostalCode, Country, Phone, Email) and as three get/set method pairs; none trims,
            /// validates or formats its value.
            /// </summary>
            private string stubDispatcher;
            public string ContactName
            {
                get { return stubDispatcher; }
                set { stubDispatcher = value; }
            }

            private string _ParamDispatcher;
            public string ViewMapping()
            {
                return _ParamDispatcher;
            }

            public void AssetMapping(string v)
            {
                _ParamDispatcher = v;
            }

            private string bridgeDispatcher;
            public string StopMapping()
            {
                return bridgeDispatcher;
            }

            public void ResetMapping(string info)
            {
                bridgeDispatcher = info;
            }

            private string m_SchemaDispatcher;
            public string City
            {
                get { return m_SchemaDispatcher; }
                set { m_SchemaDispatcher = value; }
            }

            private string _ServiceDispatcher;
            public string State
            {
                get { return _ServiceDispatcher; }
                set { _ServiceDispatcher = value; }
            }

            private string errorDispatcher;
            public string PostalCode
            {
                get { return errorDispatcher; }
                set { errorDispatcher = value; }
            }

            private string _PrototypeDispatcher;
            public string Country
            {
                get { return _PrototypeDispatcher; }
                set { _PrototypeDispatcher = value; }
            }

            private string m_PredicateDispatcher;
            public string Phone
            {
                get { return m_PredicateDispatcher; }
                set { m_PredicateDispatcher = value; }
            }

            private string invocationDispatcher;
            public string Email
            {
                get { return invocationDispatcher; }
                set { invocationDispatcher = value; }
            }

            private string m_ProcessDispatcher;
            public string ForgotMapping()
            {
                return m_ProcessDispatcher;
            }

            public void CloneMapping(string instance)
            {
                m_ProcessDispatcher = instance;
            }

            /// <summary>
            /// Constant helpers: CustomizeFailureState always returns true and ViewFailureState
            /// always returns false.
            /// </summary>
            internal static bool CustomizeFailureState()
            {
                return true;
            }

            internal static bool ViewFailureState()
            {
                return false;
            }

            internal static void InitFailureState()
            {
                global::Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
            }
        }

        private partial class TaskStubService
        {
            /// <summary>
            /// Calls ReflectFailureState and then the empty ResetFailureState; the int fields start
            /// at 0, the strings at null and the bool at false.
            /// </summary>
            public TaskStubService()
            {
                ReflectFailureState();
                ResetFailureState(this);
            }

            internal static void ResetFailureState(object instance)
            {
            }

            /// <summary>
            /// Link and the two int method pairs below store any int, zero and negatives included,
            /// with no range check.
            /// </summary>
            private int m_AccountDispatcher;
            public int Link
            {
                get { return m_AccountDispatcher; }
                set { m_AccountDispatcher = value; }
            }

            private int m_WriterDispatcher;
            public int RevertMapping()
            {
                return m_WriterDispatcher;
            }

            public void OrderSerializer(int specZ)
            {
                m_WriterDispatcher = specZ;
            }

            private int structDispatcher;
            public int SetSerializer()
            {
                return structDispatcher;
            }

            public void InitSerializer(int max_v)
            {
                structDispatcher = max_v;
            }

            /// <summary>
            /// The string values (FileName, Caption, Description, Type and the
            /// ConnectSerializer/RestartSerializer pair) are stored exactly as given, null
            /// included.
            /// </summary>
            private string m_TokenizerDispatcher;
            public string FileName
            {
                get { return m_TokenizerDispatcher; }
                set { m_TokenizerDispatcher = value; }
            }

            private string m_CollectionDispatcher;
            public string Caption
            {
                get { return m_CollectionDispatcher; }
                set { m_CollectionDispatcher = value; }
            }

            private string _BroadcasterDispatcher;
            public string Description
            {
                get { return _BroadcasterDispatcher; }
                set { _BroadcasterDispatcher = value; }
            }

            private string threadDispatcher;
            public string ConnectSerializer()
            {
                return threadDispatcher;
            }

            public void RestartSerializer(string last)
            {
                threadDispatcher = last;
            }

            private string connectionDispatcher;
            public string Type
            {
                get { return connectionDispatcher; }
                set { connectionDispatcher = value; }
            }

            /// <summary>
            /// Flag read by MoveSerializer and written by PrepareSerializer; false until set.
            /// </summary>
            private bool m_ProxyDispatcher;
            public bool MoveSerializer()
            {
                return m_ProxyDispatcher;
            }

            public void PrepareSerializer(bool acceptsetup)
            {
                m_ProxyDispatcher = acceptsetup;
            }

            /// <summary>
            /// Constant helpers: UpdateFailureState always returns true and ValidateFailureState
            /// always returns false.
            /// </summary>
            internal static bool UpdateFailureState()
            {
                return true;
            }

            internal static bool ValidateFailureState()
            {
                return false;
            }

            internal static void ReflectFailureState()
            {
                global::Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
            }
        }
        #endregion
    }
}
