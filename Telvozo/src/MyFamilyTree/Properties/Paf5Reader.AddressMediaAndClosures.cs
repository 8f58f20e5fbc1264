/*
 * Holds private nested helpers of Paf5Reader: three plain holders of address and contact text,
 * media or link details and a set of paired get/set values, plus small predicate and projection
 * classes whose instance methods fit Func signatures for filtering lists of Fact and key/value
 * pairs. StateFactory keeps a Fact list and, on each query, builds an InstanceParamWorker or
 * RulesPublisherStub holding the search string, then hands that object's method to LINQ Where as
 * the filter. WriterSystemListener creates one shared instance in its static constructor and
 * declares static Func fields whose signatures match its instance methods. Each constructor shown
 * first calls a static routine that forwards to ContextPublisherStub.VerifyFailureUtils, then
 * passes the new instance to an empty static method.
 */
namespace MyFamilyTree.Properties {
    using System;
    using System.Runtime.CompilerServices;
    using System.Collections.Generic;
    using System.Windows.Controls;
    using System.ComponentModel;
    using System.Windows.Input;
    using System.Windows;
    using System.Linq;
    using MyFamilyTree.Workers;
    using Telvozo.MyFamilyTree;
    using Telvozo.Stubs;
    using System.Printing;
    using System.Management;
    
    
    internal partial class Paf5Reader {
        
        private partial class ExceptionStubService {
            
            /// <summary>
            /// Order matters only for the forwarded call: WriteFailureToken runs
            /// ContextPublisherStub.VerifyFailureUtils, and CheckFailureToken has an empty body, so
            /// after the object is created that forwarded call is the only other effect.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public ExceptionStubService() {
                WriteFailureToken();
                
                CheckFailureToken(this);
            }

            /// <summary>
            /// Empty body, so any argument, null included, is accepted and nothing changes.
            /// </summary>
            internal static void CheckFailureToken(object instance)
            {
            }
            
            /// <summary>
            /// Takes no input and returns the constant true; no state is read.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool VerifyFailureToken() {
                return true;
            }
            
            /// <summary>
            /// Constant false counterpart of VerifyFailureToken; it reads no state either.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool LoginFailureToken() {
                return false;
            }
            
            /// <summary>
            /// Runs before anything else in the constructor; if VerifyFailureUtils throws, the
            /// instance is never returned to the caller.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void WriteFailureToken() {
                ContextPublisherStub.VerifyFailureUtils();
            }
        }
        
        private partial class FactorySchemaDeSerializer {
            
            /// <summary>
            /// Backing store for ContactName; like every string field in this class it starts as
            /// null and is never checked, so null and blank values pass through the property
            /// unchanged.
            /// </summary>
            private string m_ReponseFactory;
            
            /// <summary>
            /// Read only by MoveWatcher and written only by PrepareWatcher; the pair acts as a
            /// property split into two methods.
            /// </summary>
            private string m_ParserFactory;
            
            /// <summary>
            /// Paired accessors are RegisterWatcher (read) and PublishWatcher (write).
            /// </summary>
            private string m_MapperFactory;
            
            /// <summary>
            /// Backing store for City.
            /// </summary>
            private string m_TagFactory;
            
            /// <summary>
            /// Backing store for State.
            /// </summary>
            private string _ContextFactory;
            
            /// <summary>
            /// Backing store for PostalCode; kept as text, so leading zeros or letters in a code
            /// are preserved as given.
            /// </summary>
            private string _ContainerFactory;
            
            /// <summary>
            /// Backing store for Country.
            /// </summary>
            private string exporterFactory;
            
            /// <summary>
            /// Backing store for Phone; kept as free text with no format applied.
            /// </summary>
            private string pageFactory;
            
            /// <summary>
            /// Backing store for Email; no format check is made on assignment.
            /// </summary>
            private string _AttrFactory;
            
            /// <summary>
            /// Read through ReadWatcher and set through InstantiateWatcher.
            /// </summary>
            private string callbackFactory;
            
            /// <summary>
            /// Defaults to false until IncludeWatcher sets it; CheckWatcher returns the current
            /// value.
            /// </summary>
            private bool _InterpreterFactory;
            
            /// <summary>
            /// Plain pass-through property: the getter returns exactly the last value set, with no
            /// trimming or copying logic.
            /// </summary>
            public string ContactName {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get {
                    return this.m_ReponseFactory;
                }
                [MethodImpl(MethodImplOptions.NoInlining)]
                set {
                    this.m_ReponseFactory = value;
                }
            }
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            public string MoveWatcher() {
                return this.m_ParserFactory;
            }
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            public void PrepareWatcher(string config) {
                this.m_ParserFactory = config;
            }
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            public string RegisterWatcher() {
                return this.m_MapperFactory;
            }
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            public void PublishWatcher(string item) {
                this.m_MapperFactory = item;
            }
            
            public string City {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get {
                    return this.m_TagFactory;
                }
                [MethodImpl(MethodImplOptions.NoInlining)]
                set {
                    this.m_TagFactory = value;
                }
            }
            
            public string State {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get {
                    return this._ContextFactory;
                }
                [MethodImpl(MethodImplOptions.NoInlining)]
                set {
                    this._ContextFactory = value;
                }
            }
            
            public string PostalCode {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get {
                    return this._ContainerFactory;
                }
                [MethodImpl(MethodImplOptions.NoInlining)]
                set {
                    this._ContainerFactory = value;
                }
            }
            
            public string Country {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get {
                    return this.exporterFactory;
                }
                [MethodImpl(MethodImplOptions.NoInlining)]
                set {
                    this.exporterFactory = value;
                }
            }
            
            public string Phone {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get {
                    return this.pageFactory;
                }
                [MethodImpl(MethodImplOptions.NoInlining)]
                set {
                    this.pageFactory = value;
                }
            }
            
            public string Email {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get {
                    return this._AttrFactory;
                }
                [MethodImpl(MethodImplOptions.NoInlining)]
                set {
                    this._AttrFactory = value;
                }
            }
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            public string ReadWatcher() {
                return this.callbackFactory;
            }
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            public void InstantiateWatcher(string key) {
                this.callbackFactory = key;
            }
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            public bool CheckWatcher() {
                return this._InterpreterFactory;
            }
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            public void IncludeWatcher(bool isinit) {
                this._InterpreterFactory = isinit;
            }
            
            /// <summary>
            /// Same two-step start as the other nested classes: ForgotFailureToken forwards to
            /// ContextPublisherStub.VerifyFailureUtils, then CalculateFailureToken receives the
            /// instance and does nothing with it.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public FactorySchemaDeSerializer() {
                ForgotFailureToken();
                
                CalculateFailureToken(this);
            }

            /// <summary>
            /// Empty body; the argument is ignored.
            /// </summary>
            internal static void CalculateFailureToken(object instance)
            {
            }
            
            /// <summary>
            /// Returns the constant true.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool RateFailureToken() {
                return true;
            }
            
            /// <summary>
            /// Returns the constant false.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool InstantiateFailureToken() {
                return false;
            }
            
            /// <summary>
            /// Forwards with no arguments to ContextPublisherStub.VerifyFailureUtils.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void ForgotFailureToken() {
                ContextPublisherStub.VerifyFailureUtils();
            }
        }
        
        private partial class InfoFactory {

            /// <summary>
            /// Calls RegisterFailureToken before RevertFailureToken(this); the fields declared
            /// below have no initializers, so ints start at 0 and strings at null.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public InfoFactory() {
                RegisterFailureToken();
                
                RevertFailureToken(this);
            }

            /// <summary>
            /// Empty body; the instance passed in is not used.
            /// </summary>
            internal static void RevertFailureToken(object instance)
            {
            }
            
            /// <summary>
            /// Backing store for Link; 0 until assigned.
            /// </summary>
            private int identifierFactory;
            
            /// <summary>
            /// Read through InsertWatcher, written through TestWatcher.
            /// </summary>
            private int _ServerFactory;
            
            /// <summary>
            /// Read through DeleteWatcher, written through FindWatcher.
            /// </summary>
            private int databaseFactory;
            
            /// <summary>
            /// Backing store for FileName; kept as given, with no path handling.
            /// </summary>
            private string _AdvisorFactory;
            
            /// <summary>
            /// Backing store for Caption.
            /// </summary>
            private string m_MockFactory;
            
            /// <summary>
            /// Backing store for Description.
            /// </summary>
            private string _ConfigFactory;
            
            /// <summary>
            /// Read through StopWatcher, written through ResetWatcher.
            /// </summary>
            private string _BaseFactory;
            
            /// <summary>
            /// Read through PatchWatcher, written through VisitWatcher.
            /// </summary>
            private string m_RefFactory;
            
            /// <summary>
            /// Backing store for LinkType; any int is accepted, with no range check.
            /// </summary>
            private int m_FacadeFactory;
            
            public int Link {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get {
                    return this.identifierFactory;
                }
                [MethodImpl(MethodImplOptions.NoInlining)]
                set {
                    this.identifierFactory = value;
                }
            }
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            public int InsertWatcher() {
                return this._ServerFactory;
            }
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            public void TestWatcher(int task_High) {
                this._ServerFactory = task_High;
            }
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            public int DeleteWatcher() {
                return this.databaseFactory;
            }
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            public void FindWatcher(int column_def) {
                this.databaseFactory = column_def;
            }
            
            public string FileName {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get {
                    return this._AdvisorFactory;
                }
                [MethodImpl(MethodImplOptions.NoInlining)]
                set {
                    this._AdvisorFactory = value;
                }
            }
            
            public string Caption {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get {
                    return this.m_MockFactory;
                }
                [MethodImpl(MethodImplOptions.NoInlining)]
                set {
                    this.m_MockFactory = value;
                }
            }
            
            public string Description {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get {
                    return this._ConfigFactory;
                }
                [MethodImpl(MethodImplOptions.NoInlining)]
                set {
                    this._ConfigFactory = value;
                }
            }
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            public string StopWatcher() {
                return this._BaseFactory;
            }
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            public void ResetWatcher(string res) {
                this._BaseFactory = res;
            }
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            public string PatchWatcher() {
                return this.m_RefFactory;
            }
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            public void VisitWatcher(string i) {
                this.m_RefFactory = i;
            }
            
            public int LinkType {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get {
                    return this.m_FacadeFactory;
                }
                [MethodImpl(MethodImplOptions.NoInlining)]
                set {
                    this.m_FacadeFactory = value;
                }
            }
            
            /// <summary>
            /// Constant true, reading no state.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool InvokeFailureToken() {
                return true;
            }
            
            /// <summary>
            /// Constant false, reading no state.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool CountFailureToken() {
                return false;
            }
            
            /// <summary>
            /// Forwards to ContextPublisherStub.VerifyFailureUtils; the constructor calls it first.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void RegisterFailureToken() {
                ContextPublisherStub.VerifyFailureUtils();
            }
        }
        
        [Serializable()]
        private sealed partial class WriterSystemListener {

            /// <summary>
            /// Single shared instance created in the static constructor, after ChangeFailureIssuer
            /// has run; readonly, so the reference cannot be replaced later.
            /// </summary>
            public static readonly Paf5Reader.WriterSystemListener _ProductFactory;
            
            /// <summary>
            /// Twelve fields of this type follow, matching the signature of the twelve int-pair
            /// predicates below; they are static and not assigned in this class, so they stay null
            /// until set from elsewhere.
            /// </summary>
            public static Func<KeyValuePair<int, int>, bool> managerFactory;
            
            public static Func<KeyValuePair<int, int>, bool> m_WatcherFactory;
            
            public static Func<KeyValuePair<int, int>, bool> valFactory;
            
            public static Func<KeyValuePair<int, int>, bool> tokenFactory;
            
            public static Func<KeyValuePair<int, int>, bool> m_StatusFactory;
            
            public static Func<KeyValuePair<int, int>, bool> m_WorkerFactory;
            
            public static Func<KeyValuePair<int, int>, bool> _MappingFactory;
            
            public static Func<KeyValuePair<int, int>, bool> m_SerializerFactory;
            
            public static Func<KeyValuePair<int, int>, bool> _SpecificationFactory;
            
            public static Func<KeyValuePair<int, int>, bool> _InstanceFactory;
            
            public static Func<KeyValuePair<int, int>, bool> m_ModelFactory;
            
            public static Func<KeyValuePair<int, int>, bool> _GlobalFactory;
            
            /// <summary>
            /// Two string-pair projection fields; their signature matches RevertWatcher and
            /// OrderVal.
            /// </summary>
            public static Func<KeyValuePair<string, string>, string> composerFactory;
            
            public static Func<KeyValuePair<string, string>, string> wrapperFactory;
            
            /// <summary>
            /// Four Fact predicate fields; their signature matches SetupVal, SetVal, InitVal and
            /// AwakeVal.
            /// </summary>
            public static Func<Fact, bool> m_RequestFactory;
            
            public static Func<Fact, bool> m_CandidateFactory;
            
            public static Func<Fact, bool> methodFactory;
            
            public static Func<Fact, bool> m_UtilsFactory;
            
            /// <summary>
            /// Its signature matches RunVal.
            /// </summary>
            public static Func<string, bool> queueFactory;

            /// <summary>
            /// Runs once before first use of the type; if ChangeFailureIssuer throws,
            /// _ProductFactory is never set and the type fails to initialize.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            static WriterSystemListener() {
                ChangeFailureIssuer();
                _ProductFactory = new Paf5Reader.WriterSystemListener();
            }
			
            /// <summary>
            /// The static constructor also uses this constructor, so ChangeFailureIssuer runs once
            /// for the static setup and again for each instance built.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public WriterSystemListener() {
                ChangeFailureIssuer();
                
                DefineFailureIssuer(this);
            }

            /// <summary>
            /// Empty body; the instance is ignored.
            /// </summary>
            internal static void DefineFailureIssuer(object instance)
            {
            }
            
            /// <summary>
            /// Tests only the pair's Value and ignores its Key; for example (7, 2) gives true and
            /// (2, 7) gives false.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool QueryWatcher(KeyValuePair<int, int> spec) {
                return (spec.Value == 2);
            }
            
            /// <summary>
            /// Each predicate in this run checks Value against one fixed number, so a given pair
            /// matches at most one of them: (1, 5) passes only WriteWatcher, and a Value such as 9
            /// or 11 passes none.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool ConcatWatcher(KeyValuePair<int, int> key) {
                return (key.Value == 3);
            }
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool InvokeWatcher(KeyValuePair<int, int> key) {
                return (key.Value == 4);
            }
            
            /// <summary>
            /// True only for Value 5.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool WriteWatcher(KeyValuePair<int, int> instance) {
                return (instance.Value == 5);
            }
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool EnableWatcher(KeyValuePair<int, int> def) {
                return (def.Value == 6);
            }
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool RateWatcher(KeyValuePair<int, int> spec) {
                return (spec.Value == 7);
            }
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool MapWatcher(KeyValuePair<int, int> config) {
                return (config.Value == 8);
            }
            
            /// <summary>
            /// The fixed values skip some numbers, so Values 9 and 11 between the neighbouring
            /// checks match no predicate.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool ForgotWatcher(KeyValuePair<int, int> instance) {
                return (instance.Value == 10);
            }
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool CloneWatcher(KeyValuePair<int, int> info) {
                return (info.Value == 12);
            }
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool DisableWatcher(KeyValuePair<int, int> instance) {
                return (instance.Value == 13);
            }
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool CountWatcher(KeyValuePair<int, int> ident) {
                return (ident.Value == 17);
            }
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool ComputeWatcher(KeyValuePair<int, int> task) {
                return (task.Value == 20);
            }
            
            /// <summary>
            /// Projects the pair to its Key and drops the Value; a null Key comes back as null.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal string RevertWatcher(KeyValuePair<string, string> i) {
                return i.Key;
            }
            
            /// <summary>
            /// Same projection as RevertWatcher: returns the Key.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal string OrderVal(KeyValuePair<string, string> first) {
                return first.Key;
            }
            
            /// <summary>
            /// Reads first.Tag through DeleteFailureIssuer, gets the comparison value from
            /// CustomerCustomer.DeleteGenericInitializer(29310), and compares the two as strings; a
            /// null Fact throws a NullReferenceException inside DeleteFailureIssuer.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool SetupVal(Fact first) {
                return WriterSystemListener.StopFailureIssuer(WriterSystemListener.DeleteFailureIssuer(first), WriterSystemListener.PatchFailureIssuer(29310));
            }
            
            /// <summary>
            /// Same comparison as SetupVal, but with the value obtained for 29320.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool SetVal(Fact i) {
                return WriterSystemListener.StopFailureIssuer(WriterSystemListener.DeleteFailureIssuer(i), WriterSystemListener.PatchFailureIssuer(29320));
            }
            
            /// <summary>
            /// Same comparison as SetupVal, but with the value obtained for 29298.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool InitVal(Fact asset) {
                return WriterSystemListener.StopFailureIssuer(WriterSystemListener.DeleteFailureIssuer(asset), WriterSystemListener.PatchFailureIssuer(29298));
            }
            
            /// <summary>
            /// True only when the Fact's FactType is FactType.Family; a null argument throws inside
            /// ConcatFailureIssuer.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool AwakeVal(Fact last) {
                return (WriterSystemListener.ConcatFailureIssuer(last) == FactType.Family);
            }
            
            /// <summary>
            /// Negates the blank test: true for text with at least one non-whitespace character,
            /// false for null, empty or whitespace-only input.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool RunVal(string init) {
                return !WriterSystemListener.PostFailureIssuer(init);
            }
            
            /// <summary>
            /// Forwards to ContextPublisherStub.VerifyFailureUtils; both constructors call it
            /// first.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void ChangeFailureIssuer() {
                ContextPublisherStub.VerifyFailureUtils();
            }
            
            /// <summary>
            /// Constant true.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool AssetFailureIssuer() {
                return true;
            }
            
            /// <summary>
            /// Constant false.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool PrepareFailureIssuer() {
                return false;
            }
            
            /// <summary>
            /// Casts to Fact, so passing any other type throws InvalidCastException and null throws
            /// NullReferenceException.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object DeleteFailureIssuer(object a) {
                return ((Fact)(a)).Tag;
            }
            
            /// <summary>
            /// Boxes the result of CustomerCustomer.DeleteGenericInitializer for the given int so
            /// that StopFailureIssuer can take it as object.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object PatchFailureIssuer(int info_Y) {
                return ((object)(CustomerCustomer.DeleteGenericInitializer(info_Y)));
            }
            
            /// <summary>
            /// Both casts throw InvalidCastException if a value is neither a string nor null; after
            /// the casts, == compares string contents, so two equal texts match and two nulls
            /// match.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool StopFailureIssuer(object a, object b) {
                return ((string)(a) == (string)(b));
            }
            
            /// <summary>
            /// Casts to Fact and reads FactType; the same failure cases as DeleteFailureIssuer
            /// apply.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static FactType ConcatFailureIssuer(object a) {
                return ((Fact)(a)).FactType;
            }
            
            /// <summary>
            /// Casts to string, so a non-string argument throws, while null counts as blank.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool PostFailureIssuer(object a) {
                return string.IsNullOrWhiteSpace(((string)(a)));
            }
        }
        
        private sealed partial class StateFactory {
            
            /// <summary>
            /// Suffix appended in ReflectVal; an int, so it is formatted as text when concatenated.
            /// </summary>
            public int paramsFactory;
            
            /// <summary>
            /// Source list for PostVal and PopVal; if it is null, Where throws
            /// ArgumentNullException at call time.
            /// </summary>
            public System.Collections.Generic.List<Fact> facts;

            /// <summary>
            /// Its signature matches ReflectVal.
            /// </summary>
            public Func<KeyValuePair<string, string>, bool> m_ConfigurationFactory;

            /// <summary>
            /// Its signature matches PostVal and PopVal.
            /// </summary>
            public Func<string, IEnumerable<Fact>> visitorFactory;

            public Func<string, IEnumerable<Fact>> m_PropertyFactory;
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            public StateFactory() {
                CreateFailureIssuer();
                
                InterruptFailureIssuer(this);
            }

            internal static void InterruptFailureIssuer(object instance)
            {
            }
            
            /// <summary>
            /// The cast applies before +, so this is string concatenation: if
            /// DeleteGenericInitializer(44202) returned "k" and paramsFactory were 3, only a Value
            /// of "k3" would match. Key is ignored.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool ReflectVal(KeyValuePair<string, string> instance) {
                return (instance.Value == (string)CustomerCustomer.DeleteGenericInitializer(44202) + paramsFactory);
            }
            
            /// <summary>
            /// Returns a lazy query: the list is filtered only when the result is enumerated, so
            /// facts added before enumeration are included, and changing the list during
            /// enumeration throws InvalidOperationException.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal IEnumerable<Fact> PostVal(string v) {
                // A new worker per call keeps each query's search string separate, so two pending
                // PostVal results do not overwrite each other's value.
                InstanceParamWorker e = new InstanceParamWorker();
                e.m_MessageFactory = v;
                return facts.Where(e.CalcVal);
            }
            
            /// <summary>
            /// Same lazy pattern as PostVal, but filtered by RulesPublisherStub.ResolveVal with the
            /// string stored in consumerFactory.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal IEnumerable<Fact> PopVal(string first) {
                RulesPublisherStub f = new RulesPublisherStub();
                f.consumerFactory = first;
                return facts.Where(f.ResolveVal);
            }
            
            /// <summary>
            /// Forwards to ContextPublisherStub.VerifyFailureUtils before the constructor's empty
            /// follow-up call.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void CreateFailureIssuer() {
                ContextPublisherStub.VerifyFailureUtils();
            }
            
            /// <summary>
            /// Constant true.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool CompareFailureIssuer() {
                return true;
            }
            
            /// <summary>
            /// Constant false.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool CallFailureIssuer() {
                return false;
            }
        }
        
        private sealed partial class InstanceParamWorker {
            
            /// <summary>
            /// Value to match against each Fact's Id; PostVal sets it before the worker is used as
            /// a filter.
            /// </summary>
            public string m_MessageFactory;
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            public InstanceParamWorker() {
                InsertFailureIssuer();
                
                CalcFailureIssuer(this);
            }

            internal static void CalcFailureIssuer(object instance)
            {
            }
            
            /// <summary>
            /// Two conditions must hold: the Fact's Id, read through an ObjectBase cast, equals
            /// m_MessageFactory as a string, and its FactType is Individual or Attribute.
            /// &amp;&amp; short-circuits, so the type is read only when the Id matches; a Fact
            /// whose Id matches but whose type is Family is rejected.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool CalcVal(Fact def) {
                return (InstanceParamWorker.CancelFailureIssuer(InstanceParamWorker.OrderFailureIssuer(def), this.m_MessageFactory) != false) && ((InstanceParamWorker.CloneFailureIssuer(def) == FactType.Individual) || (InstanceParamWorker.CloneFailureIssuer(def) == FactType.Attribute));
            }
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void InsertFailureIssuer() {
                ContextPublisherStub.VerifyFailureUtils();
            }
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool PublishFailureIssuer() {
                return true;
            }
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool AddFailureIssuer() {
                return false;
            }
            
            /// <summary>
            /// Casts to ObjectBase before reading Id, then returns it boxed as object for
            /// CancelFailureIssuer.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object OrderFailureIssuer(object a) {
                return ((ObjectBase)(a)).Id;
            }
            
            /// <summary>
            /// Both values must be strings or null, or the casts throw; the comparison is by
            /// content.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool CancelFailureIssuer(object a, object b) {
                return ((string)(a) == (string)(b));
            }
            
            /// <summary>
            /// Same FactType read as in WriterSystemListener, through a Fact cast.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static FactType CloneFailureIssuer(object a) {
                return ((Fact)(a)).FactType;
            }
        }
        
        private sealed partial class RulesPublisherStub {
            
            /// <summary>
            /// Search text set by StateFactory.PopVal right after construction and read by
            /// ResolveVal.
            /// </summary>
            public string consumerFactory;

            /// <summary>
            /// Same start-up order as the sibling helpers: AwakeFailureIssuer first, then the empty
            /// MoveFailureIssuer(this).
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public RulesPublisherStub() {
                AwakeFailureIssuer();
                
                MoveFailureIssuer(this);
            }

            internal static void MoveFailureIssuer(object instance)
            {
            }
            
            /// <summary>
            /// True only when DestroyFailureIssuer, given ListFailureIssuer's result for the Fact
            /// and consumerFactory, returns true, and PopFailureIssuer's result equals
            /// FactType.LDS. &amp;&amp; skips the FactType check whenever the first test fails.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool ResolveVal(Fact i) {
                return (RulesPublisherStub.DestroyFailureIssuer(RulesPublisherStub.ListFailureIssuer(i), this.consumerFactory) && (RulesPublisherStub.PopFailureIssuer(i) == FactType.LDS));
            }
        }
    }
}
