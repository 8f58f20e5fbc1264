/*
 * Defines private nested record types inside RoleBridge, each holding an integer Id and Link plus
 * extra values kept either as auto-properties or as private fields read and written through
 * separate getter and setter methods. Every constructor first calls a static method that forwards
 * to ContextPublisherStub.VerifyFailureUtils, and three constructors then pass the new instance to
 * an empty static method. Each type also has two parameterless static methods that return the
 * constants true and false. DicPublisherStub is the base of RepositoryAuthentication, CodeIssuer
 * and ErrorIssuer, so building any of those runs its constructor before their own. No member reads
 * or changes another type's state.
 */
using System.Windows;
using System.Windows.Controls;
using Telvozo.Stubs;

namespace Telvozo.Watchers
{
    partial class RoleBridge
    {
        private partial class MappingAuthentication
        {
            /// <summary>
            /// Plain auto-property with no validation, so it stays 0 until it is assigned.
            /// </summary>
            public int Id { get; set; }

            public int Link { get; set; }

            /// <summary>
            /// Backing value for the ComputeDatabase and RevertDatabase pair; it is 0 until
            /// RevertDatabase is called.
            /// </summary>
            int _number1;
 
            /// <summary>
            /// NoInlining makes the JIT keep this as a real call instead of folding it into the
            /// caller, and the same holds for every method carrying the attribute in this type and
            /// the ones below.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public int ComputeDatabase()
            {
                return this._number1;
            }
            
            /// <summary>
            /// Overwrites the stored value as given, with no range check, so negative numbers and
            /// int.MinValue are kept as they are.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public void RevertDatabase(int no__reference)
            {
                this._number1 = no__reference;
            }

            /// <summary>
            /// SetupAdvisor reads this field and SetAdvisor writes it, so the names alone do not
            /// show which direction each method goes.
            /// </summary>
            int _number2;
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public int SetupAdvisor()
            {
                return this._number2;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public void SetAdvisor(int previous_def)
            {
                this._number2 = previous_def;
            }

            /// <summary>
            /// StartDate and EndDate are set independently, and nothing here checks that one comes
            /// before the other or that either is assigned.
            /// </summary>
            public RoleBridge.ThreadStubMap StartDate { get; set; }

            public RoleBridge.ThreadStubMap EndDate { get; set; }
            
            public string Phone { get; set; }

            /// <summary>
            /// Stays null until ConnectAdvisor is called, so ResolveAdvisor returns null on a fresh
            /// instance.
            /// </summary>
            string _text1;
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public string ResolveAdvisor()
            {
                return this._text1;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public void ConnectAdvisor(string param)
            {
                this._text1 = param;
            }

            /// <summary>
            /// AddAdvisor returns this field and PrintAdvisor replaces it; neither appends to it or
            /// changes the text it is given.
            /// </summary>
            string _text2;
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public string AddAdvisor()
            {
                return this._text2;
            }
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public void PrintAdvisor(string asset)
            {
                this._text2 = asset;
            }

            /// <summary>
            /// City, State, Country and PostalCode are free strings: null by default, and no format
            /// or consistency check is made.
            /// </summary>
            public string City { get; set; }
            
            public string State { get; set; }
            
            public string Country { get; set; }

            public string PostalCode { get; set; }

            /// <summary>
            /// The stub check runs first and the empty registration hook second, and both run
            /// before any property is set, so at that point every member still holds its default
            /// value.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public MappingAuthentication()
            {
                CountFailureTests();
                RegisterFailureTests(this);
            }

            /// <summary>
            /// Empty body, so passing the half-built instance here has no effect in the code shown.
            /// </summary>
            internal static void RegisterFailureTests(object instance)
            {
            }

            /// <summary>
            /// Returns a constant, so any branch on its result always takes the same path, and
            /// InvokeFailureTests below does the same with false.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool CalculateFailureTests()
            {
                return true;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool InvokeFailureTests()
            {
                return false;
            }

            /// <summary>
            /// This is the only place the type calls outside itself, and it does so once per
            /// constructed instance.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void CountFailureTests()
            {
                ContextPublisherStub.VerifyFailureUtils();
            }
        }

        private partial class InvocationPredicateProperty
        {
            /// <summary>
            /// Same Id and Link shape as MappingAuthentication, but the two types share no base, so
            /// values never carry over between them.
            /// </summary>
            public int Id { get; set; }

            public int Link { get; set; }
      
            /// <summary>
            /// FlushAdvisor reads and FillAdvisor writes this field, and it starts as null.
            /// </summary>
            string _text1;
         
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public string FlushAdvisor() { return this._text1; }
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public void FillAdvisor(string i) { this._text1 = i; }

            /// <summary>
            /// CancelAdvisor reads and CalculateAdvisor writes this field, despite names that
            /// suggest other actions.
            /// </summary>
            string _text2;

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public string CancelAdvisor()
            {
                return this._text2;
            }
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public void CalculateAdvisor(string value)
            {
                this._text2 = value;
            }

            /// <summary>
            /// Same order as the other constructors: the stub call through PrepareFailureProxy,
            /// then the empty ChangeFailureProxy hook with this.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public InvocationPredicateProperty()
            {
                PrepareFailureProxy();
                ChangeFailureProxy(this);
            }

            internal static void ChangeFailureProxy(object instance)
            {
            }

            /// <summary>
            /// Returns the constant true, and AssetFailureProxy below always returns false.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool RevertFailureTests()
            {
                return true;
            }
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool AssetFailureProxy()
            {
                return false;
            }
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void PrepareFailureProxy()
            {
               ContextPublisherStub.VerifyFailureUtils();
            }
        }

        private partial class ProcessSystemListener
        {
            /// <summary>
            /// Holds only Id, Link, one numeric field and Place, which makes it the smallest record
            /// type in this group.
            /// </summary>
            public int Id { get; set; }

            public int Link { get; set; }

            /// <summary>
            /// IncludeAdvisor reads and UpdateAdvisor writes this value, and any int is accepted.
            /// </summary>
            int _number1;
      
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public int IncludeAdvisor()
            {
                return this._number1;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public void UpdateAdvisor(int instance_Y)
            {
                this._number1 = instance_Y;
            }

            /// <summary>
            /// Free text with no format check, null until it is set.
            /// </summary>
            public string Place { get; set; }

            /// <summary>
            /// Calls PatchFailureProxy and then the empty StopFailureProxy hook, so building one
            /// instance calls VerifyFailureUtils exactly once.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public ProcessSystemListener()
            {
                PatchFailureProxy();
                StopFailureProxy(this);
            }

            internal static void StopFailureProxy(object instance)
            {
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool DefineFailureProxy()
            {
                return true;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool DeleteFailureProxy()
            {
                return false;
            }
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void PatchFailureProxy()
            {
                ContextPublisherStub.VerifyFailureUtils();
            }
        }

        private partial class DicPublisherStub
        {
            /// <summary>
            /// Id and Link here are inherited by RepositoryAuthentication, CodeIssuer and
            /// ErrorIssuer, so all of them share this single pair rather than declaring their own.
            /// </summary>
            public int Id { get; set; }

            public int Link { get; set; }

            /// <summary>
            /// Private to this class: subclasses can reach it only through CompareAdvisor and
            /// LogoutAdvisor, not directly.
            /// </summary>
            int _number1;
      
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public int CompareAdvisor()
            {
                return this._number1;
            }
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public void LogoutAdvisor(int nextspec)
            {
                this._number1 = nextspec;
            }
            
            /// <summary>
            /// Address is an int here, unlike the string address parts in MappingAuthentication.
            /// </summary>
            public int Address { get; set; }

            /// <summary>
            /// AssetAdvisor reads and SelectAdvisor writes this value, which starts at 0.
            /// </summary>
            int _number2;
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public int AssetAdvisor()
            {
                return this._number2;
            }
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public void SelectAdvisor(int size_info)
            {
                this._number2 = size_info;
            }

            /// <summary>
            /// Because C# runs a base constructor before the derived one, this body also runs at
            /// the start of every subclass construction, so the stub call and the CallFailureProxy
            /// hook happen before any subclass code.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public DicPublisherStub()
            {
                CompareFailureProxy();
                CallFailureProxy(this);
            }

            internal static void CallFailureProxy(object instance)
            {
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool ConcatFailureProxy()
            {
                return true;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool PostFailureProxy()
            {
                return false;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void CompareFailureProxy()
            {
                 ContextPublisherStub.VerifyFailureUtils();
            }
        }

        /// <summary>
        /// Constructing one instance traces as: DicPublisherStub calls CompareFailureProxy, which
        /// calls VerifyFailureUtils, then runs the empty CallFailureProxy(this), and then this
        /// constructor calls PublishFailureProxy, which calls VerifyFailureUtils a second time.
        /// </summary>
        private class RepositoryAuthentication : DicPublisherStub
        {
            /// <summary>
            /// Separate from the base class's private _number1, so an instance carries both;
            /// LoginAdvisor changes only this one, while LogoutAdvisor changes the base one.
            /// </summary>
            int _ownNumber1;

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public int ResetAdvisor()
            {
                return this._ownNumber1;
            }
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public void LoginAdvisor(int ID_info)
            {
                this._ownNumber1 = ID_info;
            }

            /// <summary>
            /// A single Date, where CodeIssuer and MappingAuthentication hold a start and end pair.
            /// </summary>
            public RoleBridge.ThreadStubMap Date { get; set; }

            /// <summary>
            /// ChangeAdvisor reads and StartAdvisor writes this field, which is null on a new
            /// instance.
            /// </summary>
            string _text1;
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public string ChangeAdvisor()
            {
                return this._text1;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public void StartAdvisor(string spec)
            {
                this._text1 = spec;
            }

            /// <summary>
            /// ConcatAdvisor returns the stored text unchanged, and InvokeAdvisor replaces it
            /// without joining it to anything.
            /// </summary>
            string _text2;
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public string ConcatAdvisor()
            {
                return this._text2;
            }
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public void InvokeAdvisor(string config)
            {
                this._text2 = config;
            }

            /// <summary>
            /// Declared only here; the base type has no Place, so nothing is hidden.
            /// </summary>
            public string Place { get; set; }

            /// <summary>
            /// MapAdvisor reads and ForgotAdvisor writes this second subclass-only number.
            /// </summary>
            int _ownNumber2;
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public int MapAdvisor()
            {
                return this._ownNumber2;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public void ForgotAdvisor(int identlength)
            {
                this._ownNumber2 = identlength;
            }

            /// <summary>
            /// There is no instance hook call here, because the base constructor has already passed
            /// this to CallFailureProxy.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public RepositoryAuthentication()
            {
                PublishFailureProxy();
            }
            
            /// <summary>
            /// Constant results, true here and false in InterruptFailureProxy.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool CreateFailureProxy()
            {
                return true;
            }
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool InterruptFailureProxy()
            {
                return false;
            }
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void PublishFailureProxy()
            {
                ContextPublisherStub.VerifyFailureUtils();
            }
        }

        /// <summary>
        /// Adds a date range and two free-text properties on top of the base's Id, Link, Address
        /// and two numbers. Building one calls VerifyFailureUtils twice: once through the base
        /// constructor and once through CalcFailureProxy.
        /// </summary>
        private class CodeIssuer : DicPublisherStub
        {
            /// <summary>
            /// Start Date
            /// </summary>
            public RoleBridge.ThreadStubMap StartDate { get; set; }
            
            /// <summary>
            /// End Date
            /// </summary>
            public RoleBridge.ThreadStubMap EndDate { get; set; }
            
            /// <summary>
            /// Level and Degree are unvalidated strings that are null until assigned.
            /// </summary>
            public string Level { get; set; }

            /// <summary>
            /// SetMock reads and InitMock writes this field, so SetMock returns a value and sets
            /// nothing.
            /// </summary>
            string _text1;

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public string SetMock()
            {
                return this._text1;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public void InitMock(string ident)
            {
                this._text1 = ident;
            }

            /// <summary>
            /// RunMock returns and ReflectMock stores this text; it is null on a new instance.
            /// </summary>
            string _text2;
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public string RunMock()
            {
                return this._text2;
            }
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public void ReflectMock(string config)
            {
                this._text2 = config;
            }

            public string Degree { get; set; }

            /// <summary>
            /// Runs after DicPublisherStub's constructor, so its single stub call is the second one
            /// for the instance.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public CodeIssuer()
            {
                CalcFailureProxy();
            }

            /// <summary>
            /// Always returns true, and InsertFailureProxy always returns false.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool AddFailureProxy()
            {
                return true;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool InsertFailureProxy()
            {
                return false;
            }
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void CalcFailureProxy()
            {
                ContextPublisherStub.VerifyFailureUtils();
            }
        }

        private partial class ErrorIssuer : DicPublisherStub
        {
            /// <summary>
            /// Private fields with no accessors in this type, so they keep their default values
            /// unless code inside ErrorIssuer assigns them; construction still runs the
            /// DicPublisherStub constructor and its stub call.
            /// </summary>
            RoleBridge.ThreadStubMap _PrototypeIssuer;

            RoleBridge.ThreadStubMap _PredicateIssuer;

            string invocationIssuer;
        }
    }
}
