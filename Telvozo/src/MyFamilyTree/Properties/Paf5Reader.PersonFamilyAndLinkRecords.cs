/*
 * Holds the per-record state for the readers nested in Paf5Reader in five plain containers of
 * ints, strings, DateTime values and Paf5Reader.ContextInitializerAuth entries. Each field is
 * exposed through a get and set method pair or a property that reads or writes that one field with
 * no checks or conversions. Every accessor and constructor is marked NoInlining, so the JIT keeps
 * each one as a separate call. The first four constructors share one order: a static hook calls
 * Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils, some fields get starting values, then the
 * new instance goes to a static method with an empty body. PolicyProcessException instead creates
 * its entry only when a two-part check passes.
 */
using System;
using System.Runtime.CompilerServices;

namespace MyFamilyTree.Properties
{
    internal partial class Paf5Reader
    {
        private partial class WorkerGetter
        {
            /// <summary>
            /// Returns _ResolverGetter as last stored by CreateFacade; nothing here validates it,
            /// so any int, negative ones included, comes back unchanged.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public int LogoutFacade()
            {
                return _ResolverGetter;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void CreateFacade(int value)
            {
                _ResolverGetter = value;
            }

            /// <summary>
            /// Reads and writes m_RoleGetter directly; the attribute sits on each accessor, so both
            /// the getter and the setter stay real calls.
            /// </summary>
            public int Note
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                    return m_RoleGetter;
                }

                [MethodImpl(MethodImplOptions.NoInlining)]
                set
                {
                    m_RoleGetter = value;
                }
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public string ViewFacade()
            {
                return descriptorGetter;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void AssetFacade(string value)
            {
                descriptorGetter = value;
            }

            /// <summary>
            /// Backed by m_TestsGetter, with the same pass-through behaviour as Note above.
            /// </summary>
            public int Citation
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                    return m_TestsGetter;
                }

                [MethodImpl(MethodImplOptions.NoInlining)]
                set
                {
                    m_TestsGetter = value;
                }
            }

            /// <summary>
            /// VisitFacade reads _ExceptionGetter and ValidateFacade writes it; despite the name,
            /// ValidateFacade stores any value without checking it.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public int VisitFacade()
            {
                return _ExceptionGetter;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void ValidateFacade(int value)
            {
                _ExceptionGetter = value;
            }

            /// <summary>
            /// Backed by m_TaskGetter; like the other accessors in this class, it has no bounds or
            /// default handling of its own.
            /// </summary>
            public int Multimedia
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                    return m_TaskGetter;
                }

                [MethodImpl(MethodImplOptions.NoInlining)]
                set
                {
                    m_TaskGetter = value;
                }
            }

            /// <summary>
            /// Returns _RepositoryGetter, which the constructor sets to 1 January 1970 and
            /// InvokeFacade replaces; the DateTime comes back as a value, so changing the result
            /// does not touch the stored date.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public DateTime ConcatFacade()
            {
                return _RepositoryGetter;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void InvokeFacade(DateTime value)
            {
                _RepositoryGetter = value;
            }

            /// <summary>
            /// ViewFailureToken runs first, before any field is assigned. Each of the six
            /// ContextInitializerAuth fields then gets its own new instance from a separate
            /// constructor call.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public WorkerGetter()
            {
                ViewFailureToken();
                m_SerializerGetter = new Paf5Reader.ContextInitializerAuth();
                modelGetter = new Paf5Reader.ContextInitializerAuth();
                _WrapperGetter = new Paf5Reader.ContextInitializerAuth();
                _MethodGetter = new Paf5Reader.ContextInitializerAuth();
                stateGetter = new Paf5Reader.ContextInitializerAuth();
                m_PropertyGetter = new Paf5Reader.ContextInitializerAuth();
                // Starts the date at midnight on 1 January 1970 with DateTimeKind.Unspecified
                // instead of DateTime.MinValue, so ConcatFacade returns that date until
                // InvokeFacade sets another.
                _RepositoryGetter = new DateTime(1970, 1, 1);
                InitFailureToken(this);
            }

            /// <summary>
            /// Called as the constructor's last step, after every field above is set; it takes the
            /// instance typed as object and its body is empty.
            /// </summary>
            internal static void InitFailureToken(object instance)
            {
            }

            /// <summary>
            /// Returns the constant true, whatever the instance state; CustomizeFailureToken below
            /// is the matching constant false.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool ExcludeFailureToken()
            {
                return true;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool CustomizeFailureToken()
            {
                return false;
            }

            /// <summary>
            /// Static and parameterless, so it cannot reach the object being built; it only
            /// forwards to VerifyFailureUtils.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void ViewFailureToken()
            {
                Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
            }
        }

        private partial class SpecificationParamWorker
        {
            /// <summary>
            /// Starts at 1 January 1970 in the constructor; EnableFacade reads it and RateFacade
            /// replaces it.
            /// </summary>
            private DateTime _date;

            /// <summary>
            /// Husband and Wife are plain ints with no range check, and both are 0 until set, as is
            /// every int field in this class.
            /// </summary>
            private int _husband;

            private int _wife;

            private int _number;

            /// <summary>
            /// _text, _secondText, _thirdText and _fourthText stay null until their setters run, so
            /// SetupProduct, PostProduct, AddProduct and CustomizeProduct can return null.
            /// </summary>
            private string _text;

            /// <summary>
            /// _firstEntry and _secondEntry each get a separate new ContextInitializerAuth in the
            /// constructor; RunProduct and PrepareProduct overwrite them with whatever value is
            /// passed.
            /// </summary>
            private Paf5Reader.ContextInitializerAuth _firstEntry;

            private string _secondText;

            private int _secondNumber;

            private string _thirdText;

            private Paf5Reader.ContextInitializerAuth _secondEntry;

            private int _thirdNumber;

            /// <summary>
            /// _note and _citation back the Note and Citation properties here; they are separate
            /// from WorkerGetter's properties of the same names, which use other fields.
            /// </summary>
            private int _note;

            private int _citation;

            private string _fourthText;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public DateTime EnableFacade()
            {
                return _date;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void RateFacade(DateTime value)
            {
                _date = value;
            }

            public int Husband
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                    return _husband;
                }

                [MethodImpl(MethodImplOptions.NoInlining)]
                set
                {
                    _husband = value;
                }
            }

            public int Wife
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                    return _wife;
                }

                [MethodImpl(MethodImplOptions.NoInlining)]
                set
                {
                    _wife = value;
                }
            }

            /// <summary>
            /// ComputeFacade reads _number and RevertFacade overwrites it; neither one computes or
            /// reverts anything beyond that single field access.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public int ComputeFacade()
            {
                return _number;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void RevertFacade(int value)
            {
                _number = value;
            }

            /// <summary>
            /// The getter and setter names follow no common pattern: SetupProduct reads _text and
            /// SetProduct writes it. Match the pairs by the field they touch.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public string SetupProduct()
            {
                return _text;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void SetProduct(string value)
            {
                _text = value;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public Paf5Reader.ContextInitializerAuth AwakeProduct()
            {
                return _firstEntry;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void RunProduct(Paf5Reader.ContextInitializerAuth value)
            {
                _firstEntry = value;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public string PostProduct()
            {
                return _secondText;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void PopProduct(string value)
            {
                _secondText = value;
            }

            /// <summary>
            /// ResolveProduct and ConnectProduct pair on _secondNumber, just as RegisterProduct and
            /// PublishProduct pair on _thirdNumber further down.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public int ResolveProduct()
            {
                return _secondNumber;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void ConnectProduct(int value)
            {
                _secondNumber = value;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public string AddProduct()
            {
                return _thirdText;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void PrintProduct(string value)
            {
                _thirdText = value;
            }

            /// <summary>
            /// MoveProduct returns _secondEntry as stored, so it returns the constructor's instance
            /// until PrepareProduct replaces it.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public Paf5Reader.ContextInitializerAuth MoveProduct()
            {
                return _secondEntry;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void PrepareProduct(Paf5Reader.ContextInitializerAuth value)
            {
                _secondEntry = value;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public int RegisterProduct()
            {
                return _thirdNumber;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void PublishProduct(int value)
            {
                _thirdNumber = value;
            }

            public int Note
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                    return _note;
                }

                [MethodImpl(MethodImplOptions.NoInlining)]
                set
                {
                    _note = value;
                }
            }

            public int Citation
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                    return _citation;
                }

                [MethodImpl(MethodImplOptions.NoInlining)]
                set
                {
                    _citation = value;
                }
            }

            /// <summary>
            /// CustomizeProduct reads _fourthText and VerifyProduct writes it; VerifyProduct stores
            /// the string as given and checks nothing.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public string CustomizeProduct()
            {
                return _fourthText;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void VerifyProduct(string value)
            {
                _fourthText = value;
            }

            /// <summary>
            /// Only three fields get values here: _date and the two entries. A new instance
            /// therefore has Husband, Wife, Note, Citation and the other numbers at 0 and all four
            /// texts null.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public SpecificationParamWorker()
            {
                ValidateFailureToken();
                _date = new DateTime(1970, 1, 1);
                _firstEntry = new Paf5Reader.ContextInitializerAuth();
                _secondEntry = new Paf5Reader.ContextInitializerAuth();
                ReflectFailureToken(this);
            }

            internal static void ReflectFailureToken(object instance)
            {
            }

            /// <summary>
            /// Returns the constant true, like ExcludeFailureToken in WorkerGetter;
            /// UpdateFailureToken below returns the constant false.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool FindFailureToken()
            {
                return true;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool UpdateFailureToken()
            {
                return false;
            }

            /// <summary>
            /// Runs before any field is assigned, so VerifyFailureUtils is called while _date still
            /// holds DateTime.MinValue, the default.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void ValidateFailureToken()
            {
                Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
            }
        }

        private partial class PrototypeFactory
        {
            /// <summary>
            /// FillProduct reads _firstNumber and RemoveProduct writes it; CalculateProduct and
            /// CollectProduct do the same for _secondNumber.
            /// </summary>
            private int _firstNumber;

            private int _secondNumber;

            /// <summary>
            /// _link is an int and _linkType is a string; nothing here ties the two together or
            /// checks that they agree.
            /// </summary>
            private int _link;

            /// <summary>
            /// _text and _linkType remain null until set, because the constructor assigns no
            /// fields.
            /// </summary>
            private string _text;

            private string _linkType;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public int FillProduct()
            {
                return _firstNumber;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void RemoveProduct(int value)
            {
                _firstNumber = value;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public int CalculateProduct()
            {
                return _secondNumber;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void CollectProduct(int value)
            {
                _secondNumber = value;
            }

            public int Link
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                    return _link;
                }

                [MethodImpl(MethodImplOptions.NoInlining)]
                set
                {
                    _link = value;
                }
            }

            /// <summary>
            /// CheckProduct reads _text and IncludeProduct overwrites it; IncludeProduct replaces
            /// the value rather than appending to it.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public string CheckProduct()
            {
                return _text;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void IncludeProduct(string value)
            {
                _text = value;
            }

            public string LinkType
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                    return _linkType;
                }

                [MethodImpl(MethodImplOptions.NoInlining)]
                set
                {
                    _linkType = value;
                }
            }

            /// <summary>
            /// Assigns no fields, so after QueryFailureToken runs, a new instance has both numbers
            /// and Link at 0 and both strings null.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public PrototypeFactory()
            {
                QueryFailureToken();
                ConnectFailureToken(this);
            }

            internal static void ConnectFailureToken(object instance)
            {
            }

            /// <summary>
            /// Returns the constant true, and IncludeFailureToken below returns the constant false;
            /// neither depends on any instance.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool ResetFailureToken()
            {
                return true;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool IncludeFailureToken()
            {
                return false;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void QueryFailureToken()
            {
                Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
            }
        }

        private partial class StructFactory
        {
            /// <summary>
            /// Type, Person and Name each wrap one backing field; Type and Person are ints with no
            /// range check.
            /// </summary>
            private int _type;

            private int _person;

            private string _name;

            public int Type
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                    return _type;
                }

                [MethodImpl(MethodImplOptions.NoInlining)]
                set
                {
                    _type = value;
                }
            }

            public int Person
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                    return _person;
                }

                [MethodImpl(MethodImplOptions.NoInlining)]
                set
                {
                    _person = value;
                }
            }

            public string Name
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                    return _name;
                }

                [MethodImpl(MethodImplOptions.NoInlining)]
                set
                {
                    _name = value;
                }
            }

            /// <summary>
            /// As in PrototypeFactory, no field is set here, so a new instance has Type 0, Person 0
            /// and Name null.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public StructFactory()
            {
                CollectFailureToken();
                FlushFailureToken(this);
            }

            internal static void FlushFailureToken(object instance)
            {
            }

            /// <summary>
            /// Returns the constant true, and DisableFailureToken below returns the constant false.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool TestFailureToken()
            {
                return true;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool DisableFailureToken()
            {
                return false;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void CollectFailureToken()
            {
                Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
            }
        }

        private partial class PolicyProcessException
        {
            /// <summary>
            /// LogoutProduct reads _number and CreateProduct writes it; StartProduct and
            /// QueryProduct do the same for _secondNumber.
            /// </summary>
            private int _number;

            private int _child;

            private string _status;

            /// <summary>
            /// Gets a new ContextInitializerAuth only when the constructor's check passes;
            /// otherwise it keeps its default value, which ResetProduct then returns.
            /// </summary>
            private Paf5Reader.ContextInitializerAuth _entry;

            private string _text;

            private int _secondNumber;

            /// <summary>
            /// False until WriteProduct sets it; InvokeProduct reads it.
            /// </summary>
            private bool _flag;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public int LogoutProduct()
            {
                return _number;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void CreateProduct(int value)
            {
                _number = value;
            }

            /// <summary>
            /// Child and Status are independent; nothing here checks one against the other.
            /// </summary>
            public int Child
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                    return _child;
                }

                [MethodImpl(MethodImplOptions.NoInlining)]
                set
                {
                    _child = value;
                }
            }

            public string Status
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                    return _status;
                }

                [MethodImpl(MethodImplOptions.NoInlining)]
                set
                {
                    _status = value;
                }
            }

            /// <summary>
            /// Returns _entry, which depends on the constructor's branch until LoginProduct
            /// overwrites it.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public Paf5Reader.ContextInitializerAuth ResetProduct()
            {
                return _entry;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void LoginProduct(Paf5Reader.ContextInitializerAuth value)
            {
                _entry = value;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public string VisitProduct()
            {
                return _text;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void ValidateProduct(string value)
            {
                _text = value;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public int StartProduct()
            {
                return _secondNumber;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void QueryProduct(int value)
            {
                _secondNumber = value;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public bool InvokeProduct()
            {
                return _flag;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void WriteProduct(bool value)
            {
                _flag = value;
            }

            /// <summary>
            /// The &amp;&amp; short-circuits: SortFailureToken is called only when
            /// VisitFailureToken returns false, and the block runs only when SortFailureToken then
            /// returns true. For example, if VisitFailureToken returns true, neither
            /// SortFailureToken nor GetFailureToken runs, and _entry keeps its default.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public PolicyProcessException()
            {
                if (!VisitFailureToken() && SortFailureToken())
                {
                    // Runs before _entry is assigned and only on the same branch, so both steps
                    // happen together or not at all.
                    GetFailureToken();
                    _entry = new Paf5Reader.ContextInitializerAuth();
                }
                // Runs whether or not the block above ran, so the instance it receives may have
                // _entry still at its default; its body is empty.
                SearchFailureToken(this);
            }

            internal static void SearchFailureToken(object instance)
            {
            }
        }
    }
}
