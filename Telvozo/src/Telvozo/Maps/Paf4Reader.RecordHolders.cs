/*
 * Keeps simple state for Paf4Reader in five nested private classes. Four of them are sets of
 * private fields, each reached only through one-line getter and setter methods or properties, with
 * no logic between a write and the next read. The fifth has only static members. A value passed to
 * a setter comes back unchanged from the getter that shares its field. Until that first write,
 * ints read 0, bools read false, and strings and ContainerInitializerAuth references read null.
 * Getter and setter names do not match each other or their field, so the pairs below are matched
 * by the field they share, and they may be called in any order.
 */
using System;


using LiteDB;


namespace Telvozo.Maps
{
    internal partial class Paf4Reader
    {
        private partial class TestsCodeWatcher
        {
            /// <summary>
            /// Returns the constant true and reads no state. NoInlining keeps it a real call, so
            /// the JIT does not fold the constant into the caller.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool VerifyFailureIssuer() => true;
            /// <summary>
            /// Returns the constant false; a caller testing this and VerifyFailureIssuer gets one
            /// false and one true.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool LoginFailureIssuer() => false;
            /// <summary>
            /// Forwards to ContextPublisherStub.VerifyFailureUtils with no arguments. Nothing here
            /// catches, so any exception from that call reaches the caller.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void WriteFailureIssuer() => Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
        }
        /// <summary>
        /// Holds twelve fields: ten are exposed through getter and setter method pairs and two
        /// through the Note and Citation properties. None of the setters checks its input, so
        /// negative ints and null or empty strings are kept and returned as given.
        /// </summary>
        private class PoolAlgo
        {
            /// <summary>
            /// Written by DisableToken and read by CloneToken; holds null until the first write.
            /// </summary>
            private string _ValueAlgo;
            private int m_DicAlgo;
            private int listenerAlgo;
            private int _CustomerAlgo;
            /// <summary>
            /// One of two independent ContainerInitializerAuth slots. Setting this one through
            /// PopStatus leaves _PrinterAlgo, set through PublishStatus, untouched.
            /// </summary>
            private ContainerInitializerAuth m_InterceptorAlgo;
            private string m_RulesAlgo;
            private int setterAlgo;
            private string m_ComparatorAlgo;
            private ContainerInitializerAuth _PrinterAlgo;
            private int m_AttributeAlgo;
            private int _HelperAlgo;
            /// <summary>
            /// Plain property over _HelperAlgo, which has no other accessor, so Note is the only
            /// way to reach it.
            /// </summary>
            public int Note
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return _HelperAlgo;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
                {
                    _HelperAlgo = value;
                }
            }
            private int m_RegAlgo;
            /// <summary>
            /// Plain property over m_RegAlgo. For example, setting Citation = 7 makes a later read
            /// return 7 until the next set.
            /// </summary>
            public int Citation
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return m_RegAlgo;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
                {
                    m_RegAlgo = value;
                }
            }
            /// <summary>
            /// Returns true every time, with the same shape as the static members of the other
            /// nested classes.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool RateFailureIssuer() => true;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool InstantiateFailureIssuer() => false;
            /// <summary>
            /// Calls the same VerifyFailureUtils stub as WriteFailureIssuer, so both reach the same
            /// code.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void ForgotFailureIssuer() => Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
            /// <summary>
            /// Example: after DisableToken("abc"), this returns "abc"; despite its name, it returns
            /// the reference already held rather than making a new one.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public string CloneToken() => _ValueAlgo;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public void DisableToken(string first) => _ValueAlgo = first;
            /// <summary>
            /// Getter for m_DicAlgo, paired with RevertToken. RevertToken(12) makes this return 12;
            /// it does not restore any earlier value.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public int ComputeToken() => m_DicAlgo;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public void RevertToken(int initoffset) => m_DicAlgo = initoffset;
            /// <summary>
            /// SetStatus writes the field that SetupStatus reads; before SetStatus runs,
            /// SetupStatus returns 0.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public int SetupStatus() => listenerAlgo;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public void SetStatus(int idx_last) => listenerAlgo = idx_last;
            /// <summary>
            /// AwakeStatus reads and RunStatus writes _CustomerAlgo; neither starts any work.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public int AwakeStatus() => _CustomerAlgo;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public void RunStatus(int version_instance) => _CustomerAlgo = version_instance;
            /// <summary>
            /// PostStatus reads and PopStatus writes m_InterceptorAlgo. PopStatus only replaces the
            /// reference and removes nothing.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public ContainerInitializerAuth PostStatus() => m_InterceptorAlgo;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public void PopStatus(ContainerInitializerAuth key) => m_InterceptorAlgo = key;
            /// <summary>
            /// ResolveStatus returns whatever string ConnectStatus last stored, or null if it was
            /// never called.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public string ResolveStatus() => m_RulesAlgo;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public void ConnectStatus(string first) => m_RulesAlgo = first;
            /// <summary>
            /// AddStatus reads and PrintStatus writes setterAlgo. AddStatus does not add to the
            /// value, so PrintStatus(3) followed by PrintStatus(4) leaves 4.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public int AddStatus() => setterAlgo;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public void PrintStatus(int flags_ident) => setterAlgo = flags_ident;
            /// <summary>
            /// MoveStatus reads and PrepareStatus writes m_ComparatorAlgo; no comparison is made.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public string MoveStatus() => m_ComparatorAlgo;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public void PrepareStatus(string setup) => m_ComparatorAlgo = setup;
            /// <summary>
            /// RegisterStatus reads and PublishStatus writes _PrinterAlgo, the second
            /// ContainerInitializerAuth slot.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public ContainerInitializerAuth RegisterStatus() => _PrinterAlgo;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public void PublishStatus(ContainerInitializerAuth value) => _PrinterAlgo = value;
            /// <summary>
            /// SearchStatus reads and SortStatus writes m_AttributeAlgo, a single int with nothing
            /// to search or sort.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public int SearchStatus() => m_AttributeAlgo;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public void SortStatus(int asset_high) => m_AttributeAlgo = asset_high;
        }
        /// <summary>
        /// Holds three fields: two ints behind the LastPart and PersonId properties and one int and
        /// one string behind getter and setter method pairs. It also has three static members of
        /// the same fixed form as in PoolAlgo.
        /// </summary>
        private class ReaderAlgo
        {
            private int m_MerchantAlgo;
            private int _SingletonAlgo;
            /// <summary>
            /// Plain property over _SingletonAlgo; reads 0 until it is set.
            /// </summary>
            public int LastPart
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return _SingletonAlgo;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
                {
                    _SingletonAlgo = value;
                }
            }
            private int ruleAlgo;
            /// <summary>
            /// Plain property over ruleAlgo; any int is accepted, including negative values.
            /// </summary>
            public int PersonId
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return ruleAlgo;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
                {
                    ruleAlgo = value;
                }
            }
            private string indexerAlgo;
            /// <summary>
            /// RemoveStatus reads and CancelStatus writes m_MerchantAlgo. Neither clears the field,
            /// so after CancelStatus(9), RemoveStatus returns 9.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public int RemoveStatus() => m_MerchantAlgo;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public void CancelStatus(int ID_first) => m_MerchantAlgo = ID_first;
            /// <summary>
            /// IncludeStatus reads and CallStatus writes indexerAlgo, the class's only string
            /// field.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public string IncludeStatus() => indexerAlgo;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public void CallStatus(string asset) => indexerAlgo = asset;
            /// <summary>
            /// Constant true, with no dependence on instance state.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool InvokeFailureIssuer() => true;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool CountFailureIssuer() => false;
            /// <summary>
            /// Forwards to ContextPublisherStub.VerifyFailureUtils, like the other stub-forwarding
            /// statics in this file.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void RegisterFailureIssuer() => Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
        }
        /// <summary>
        /// Six fields, reached through five getter and setter method pairs and the Type property.
        /// It contains no parsing or serialization code of its own.
        /// </summary>
        private class AlgoSchemaDeSerializer
        {
            private int reponseAlgo;
            private int parserAlgo;
            private string mapperAlgo;
            private ContainerInitializerAuth m_TagAlgo;
            private string contextAlgo;
            private int m_ContainerAlgo;
            /// <summary>
            /// InsertStatus reads and TestStatus writes reponseAlgo; TestStatus stores its argument
            /// and checks nothing.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public int InsertStatus() => reponseAlgo;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public void TestStatus(int previouslast) => reponseAlgo = previouslast;
            /// <summary>
            /// DeleteStatus reads and FindStatus writes parserAlgo. DeleteStatus leaves the value
            /// in place, so repeated calls return the same number.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public int DeleteStatus() => parserAlgo;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public void FindStatus(int num_instance) => parserAlgo = num_instance;
            /// <summary>
            /// Plain string property over mapperAlgo. It hides no member, but inside this class an
            /// unqualified Type means this property, not System.Type.
            /// </summary>
            public string Type
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return mapperAlgo;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
                {
                    mapperAlgo = value;
                }
            }
            /// <summary>
            /// DestroyStatus reads and ViewStatus writes m_TagAlgo; DestroyStatus does not release
            /// or reset the reference.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public ContainerInitializerAuth DestroyStatus() => m_TagAlgo;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public void ViewStatus(ContainerInitializerAuth i) => m_TagAlgo = i;
            /// <summary>
            /// SelectStatus reads and StopStatus writes contextAlgo; null until StopStatus has been
            /// called.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public string SelectStatus() => contextAlgo;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public void StopStatus(string config) => contextAlgo = config;
            /// <summary>
            /// LoginStatus reads and PatchStatus writes m_ContainerAlgo.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public int LoginStatus() => m_ContainerAlgo;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public void PatchStatus(int previous_asset) => m_ContainerAlgo = previous_asset;
            /// <summary>
            /// Returns true, while PrepareFailureState returns false; both are constant.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool AssetFailureState() => true;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool PrepareFailureState() => false;
            /// <summary>
            /// Passes straight through to the VerifyFailureUtils stub.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void ChangeFailureState() => Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
        }
        private partial class HelperOrderDispatcher
        {
            /// <summary>
            /// Backing field for Text. The fields of this class are interleaved with their
            /// accessors and sometimes declared after them, which C# allows.
            /// </summary>
            private string m_ExporterAlgo;
            /// <summary>
            /// Plain string property; reads null until assigned.
            /// </summary>
            public string Text
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return m_ExporterAlgo;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
                {
                    m_ExporterAlgo = value;
                }
            }
            /// <summary>
            /// StartStatus reads and QueryStatus writes _PageAlgo; neither starts or queries
            /// anything.
            /// </summary>
            private string _PageAlgo;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public string StartStatus() => _PageAlgo;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public void QueryStatus(string v) => _PageAlgo = v;
            private ContainerInitializerAuth m_AttrAlgo;
            /// <summary>
            /// Property over the ContainerInitializerAuth field m_AttrAlgo. Despite its name, no
            /// date conversion happens.
            /// </summary>
            public ContainerInitializerAuth Date
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return m_AttrAlgo;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
                {
                    m_AttrAlgo = value;
                }
            }
            private string _CallbackAlgo;
            /// <summary>
            /// EnableStatus reads and RateStatus writes _CallbackAlgo, a plain string slot.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public string EnableStatus() => _CallbackAlgo;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public void RateStatus(string setup) => _CallbackAlgo = setup;
            private int m_InterpreterAlgo;
            /// <summary>
            /// Plain int property over m_InterpreterAlgo.
            /// </summary>
            public int Source
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return m_InterpreterAlgo;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
                {
                    m_InterpreterAlgo = value;
                }
            }
            private int infoAlgo;
            /// <summary>
            /// Plain int property over infoAlgo; setting Multimedia = -1 stores -1 unchanged.
            /// </summary>
            public int Multimedia
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return infoAlgo;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
                {
                    infoAlgo = value;
                }
            }
            private int m_IdentifierAlgo;
            /// <summary>
            /// ComputeStatus reads and RevertStatus writes m_IdentifierAlgo. Example:
            /// RevertStatus(5) then ComputeStatus() returns 5.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public int ComputeStatus() => m_IdentifierAlgo;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public void RevertStatus(int assetPtr) => m_IdentifierAlgo = assetPtr;
            /// <summary>
            /// Reads m_ServerAlgo, which is declared below. SetWorker(2) makes this return 2, and
            /// it returns 0 before SetWorker is first called.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public int SetupWorker() => m_ServerAlgo;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public void SetWorker(int version_last) => m_ServerAlgo = version_last;
            private int m_ServerAlgo;
            /// <summary>
            /// Plain property over databaseAlgo, which is declared just below it.
            /// </summary>
            public int Person
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return databaseAlgo;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
                {
                    databaseAlgo = value;
                }
            }
            private int databaseAlgo;
            /// <summary>
            /// ReflectWorker reads and PostWorker writes m_AdvisorAlgo, the only bool field in this
            /// file; false until PostWorker(true) is called.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public bool ReflectWorker() => m_AdvisorAlgo;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public void PostWorker(bool ineeded) => m_AdvisorAlgo = ineeded;
            private bool m_AdvisorAlgo;
            /// <summary>
            /// Constant true; PatchFailureState below returns the constant false.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool DeleteFailureState() => true;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool PatchFailureState() => false;
        }
    }
}
