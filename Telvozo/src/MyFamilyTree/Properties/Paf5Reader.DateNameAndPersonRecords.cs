/*
 * Holds the in-memory record shapes that Paf5Reader fills. ContextInitializerAuth carries a date
 * as two doubles plus a type code and text. TokenizerCodeState carries a name with country, phone,
 * AFN and email strings. WorkerGetter ties a person to several ContextInitializerAuth dates, each
 * followed by a string and an int. Every member here either returns a field or overwrites it, with
 * no validation or conversion, and the two record constructors call
 * ContextPublisherStub.VerifyFailureUtils once per object created.
 */
namespace MyFamilyTree.Properties
{
    using Telvozo.Stubs;
    using System;
    using System.Runtime.CompilerServices;

    internal partial class Paf5Reader
    {
        /// <summary>
        /// Static entry point that only forwards to ContextPublisherStub.VerifyFailureUtils; it
        /// reads and writes no Paf5Reader field of its own.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CountSupportedTest() => 
            ContextPublisherStub.VerifyFailureUtils();

        private partial class ContextInitializerAuth
        {
            /// <summary>
            /// Backs StartDate. Because it is a double rather than a nullable type, an unset start
            /// reads as 0.0, so a stored zero and a missing value look the same here.
            /// </summary>
            private double pageGetter;
            /// <summary>
            /// Backs the NewRef/MoveRef pair. callbackGetter, infoGetter, _IdentifierGetter and
            /// m_ServerGetter follow the same scheme: one Ref method returns the field and its
            /// partner overwrites it, starting from 0.
            /// </summary>
            private int _AttrGetter;
            private int callbackGetter;
            private double m_InterpreterGetter;
            private int infoGetter;
            private int _IdentifierGetter;
            private int m_ServerGetter;
            private int m_DatabaseGetter;
            /// <summary>
            /// Backs Text. It stays null until the Text setter runs, so readers must expect a null
            /// string on a fresh record.
            /// </summary>
            private string m_AdvisorGetter;
            /// <summary>
            /// Backs InterruptRef and defaults to false. Its setter CheckRef is internal while the
            /// getter is public, so code outside the assembly can read this flag but not change it.
            /// </summary>
            private bool mockGetter;

            /// <summary>
            /// Start of the date's value, stored and returned unchanged; nothing checks it against
            /// EndDate.
            /// </summary>
            public double StartDate
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get => 
                    this.pageGetter;
                [MethodImpl(MethodImplOptions.NoInlining)]
                set => 
                    this.pageGetter = value;
            }

            /// <summary>
            /// Method-style getter for _AttrGetter; MoveRef overwrites the same field, so the last
            /// value passed to MoveRef is what this returns.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            [SpecialName]
            public int NewRef() => 
                this._AttrGetter;

            [MethodImpl(MethodImplOptions.NoInlining)]
            [SpecialName]
            public void MoveRef(int lastmax)
            {
                this._AttrGetter = lastmax;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            [SpecialName]
            public int DefineRef() => 
                this.callbackGetter;

            [MethodImpl(MethodImplOptions.NoInlining)]
            [SpecialName]
            public void RegisterRef(int index_key)
            {
                this.callbackGetter = index_key;
            }

            /// <summary>
            /// Independent of StartDate: setting one never updates the other, so keeping the two
            /// consistent is up to the caller.
            /// </summary>
            public double EndDate
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get => 
                    this.m_InterpreterGetter;
                [MethodImpl(MethodImplOptions.NoInlining)]
                set => 
                    this.m_InterpreterGetter = value;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            [SpecialName]
            public int SortRef() => 
                this.infoGetter;

            [MethodImpl(MethodImplOptions.NoInlining)]
            [SpecialName]
            public void ManageRef(int min_def)
            {
                this.infoGetter = min_def;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            [SpecialName]
            public int CustomizeRef() => 
                this._IdentifierGetter;

            [MethodImpl(MethodImplOptions.NoInlining)]
            [SpecialName]
            public void VerifyRef(int key_High)
            {
                this._IdentifierGetter = key_High;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            [SpecialName]
            public int FillRef() => 
                this.m_ServerGetter;

            [MethodImpl(MethodImplOptions.NoInlining)]
            [SpecialName]
            public void RemoveRef(int paramhigh)
            {
                this.m_ServerGetter = paramhigh;
            }

            /// <summary>
            /// Type code kept as a plain int. Any value is accepted, including negatives, and a
            /// fresh record reports 0.
            /// </summary>
            public int Type
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get => 
                    this.m_DatabaseGetter;
                [MethodImpl(MethodImplOptions.NoInlining)]
                set => 
                    this.m_DatabaseGetter = value;
            }

            public string Text
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get => 
                    this.m_AdvisorGetter;
                [MethodImpl(MethodImplOptions.NoInlining)]
                set => 
                    this.m_AdvisorGetter = value;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            [SpecialName]
            public bool InterruptRef() => 
                this.mockGetter;

            [MethodImpl(MethodImplOptions.NoInlining)]
            [SpecialName]
            internal void CheckRef(bool isinfo)
            {
                this.mockGetter = isinfo;
            }

            /// <summary>
            /// First runs RestartFailureToken, which calls ContextPublisherStub.VerifyFailureUtils,
            /// then passes the new instance to AwakeFailureToken. Both steps happen before any
            /// property is assigned, so every field still holds its default at this point.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public ContextInitializerAuth()
            {
                RestartFailureToken();
                AwakeFailureToken(this);
            }

            /// <summary>
            /// Empty body: receiving the instance has no effect, so the constructor's only outside
            /// call is the one made by RestartFailureToken.
            /// </summary>
            internal static void AwakeFailureToken(object instance)
            {
            }

            /// <summary>
            /// Returns the constant true, independent of any record's fields.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool CloneFailureToken() => 
                true;

            /// <summary>
            /// Returns the constant false, independent of any record's fields.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool EnableFailureToken() => 
                false;

            /// <summary>
            /// Called from the constructor, so each new ContextInitializerAuth makes exactly one
            /// ContextPublisherStub.VerifyFailureUtils call.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void RestartFailureToken()
            {
                ContextPublisherStub.VerifyFailureUtils();
            }
        }

        private partial class TokenizerCodeState
        {
            /// <summary>
            /// Backs Name. This and the other string fields start as null, and their setters store
            /// whatever they receive, including null or empty strings, with no trimming.
            /// </summary>
            private string configGetter;
            private string baseGetter;
            private string m_RefGetter;
            private string m_FacadeGetter;
            private string _ProductGetter;
            private string managerGetter;
            private string m_WatcherGetter;
            private string _ValGetter;
            private string tokenGetter;
            /// <summary>
            /// The only int in this record. It is read through StartRef, written through QueryRef,
            /// and starts at 0.
            /// </summary>
            private int _StatusGetter;

            public string Name
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get => 
                    this.configGetter;
                [MethodImpl(MethodImplOptions.NoInlining)]
                set => 
                    this.configGetter = value;
            }

            /// <summary>
            /// Returns the string last passed to InsertRef. The same get/set pairing holds for
            /// ListRef/DeleteRef, CompareRef/LogoutRef and DestroyRef/ViewRef: DeleteRef and
            /// DestroyRef only read or overwrite a field, and clear nothing unless given null.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            [SpecialName]
            public string PushRef() => 
                this.baseGetter;

            [MethodImpl(MethodImplOptions.NoInlining)]
            [SpecialName]
            public void InsertRef(string reference)
            {
                this.baseGetter = reference;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            [SpecialName]
            public string ListRef() => 
                this.m_RefGetter;

            [MethodImpl(MethodImplOptions.NoInlining)]
            [SpecialName]
            public void DeleteRef(string info)
            {
                this.m_RefGetter = info;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            [SpecialName]
            public string CompareRef() => 
                this.m_FacadeGetter;

            [MethodImpl(MethodImplOptions.NoInlining)]
            [SpecialName]
            public void LogoutRef(string setup)
            {
                this.m_FacadeGetter = setup;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            [SpecialName]
            public string DestroyRef() => 
                this._ProductGetter;

            [MethodImpl(MethodImplOptions.NoInlining)]
            [SpecialName]
            public void ViewRef(string i)
            {
                this._ProductGetter = i;
            }

            public string Country
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get => 
                    this.managerGetter;
                [MethodImpl(MethodImplOptions.NoInlining)]
                set => 
                    this.managerGetter = value;
            }

            public string Phone
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get => 
                    this.m_WatcherGetter;
                [MethodImpl(MethodImplOptions.NoInlining)]
                set => 
                    this.m_WatcherGetter = value;
            }

            /// <summary>
            /// AFN is kept verbatim as a string, so leading zeros or separators in it are not
            /// altered.
            /// </summary>
            public string AFN
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get => 
                    this._ValGetter;
                [MethodImpl(MethodImplOptions.NoInlining)]
                set => 
                    this._ValGetter = value;
            }

            public string Email
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get => 
                    this.tokenGetter;
                [MethodImpl(MethodImplOptions.NoInlining)]
                set => 
                    this.tokenGetter = value;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            [SpecialName]
            public int StartRef() => 
                this._StatusGetter;

            [MethodImpl(MethodImplOptions.NoInlining)]
            [SpecialName]
            public void QueryRef(int i)
            {
                this._StatusGetter = i;
            }

            /// <summary>
            /// Same sequence as ContextInitializerAuth: DestroyFailureToken calls
            /// ContextPublisherStub.VerifyFailureUtils, then PopFailureToken receives the instance
            /// and does nothing with it.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public TokenizerCodeState()
            {
                DestroyFailureToken();
                PopFailureToken(this);
            }

            internal static void PopFailureToken(object instance)
            {
            }

            /// <summary>
            /// Returns the constant true, independent of any record's fields.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool MoveFailureToken() => 
                true;

            /// <summary>
            /// Returns the constant false, independent of any record's fields.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool ListFailureToken() => 
                false;

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void DestroyFailureToken()
            {
                ContextPublisherStub.VerifyFailureUtils();
            }
        }

        private partial class WorkerGetter
        {
            /// <summary>
            /// Backs InvokeRef/WriteRef. It comes before the first date group and is null until
            /// WriteRef runs.
            /// </summary>
            private string mappingGetter;
            /// <summary>
            /// Fields are declared in groups, each ContextInitializerAuth followed by a string and
            /// an int. Here m_SerializerGetter (BirthDate), _SpecificationGetter (BirthPlace) and
            /// instanceGetter form the first group. The same order repeats for modelGetter,
            /// _WrapperGetter (DeathDate), _MethodGetter, stateGetter and m_PropertyGetter.
            /// </summary>
            private Paf5Reader.ContextInitializerAuth m_SerializerGetter;
            private string _SpecificationGetter;
            private int instanceGetter;
            private Paf5Reader.ContextInitializerAuth modelGetter;
            private string _GlobalGetter;
            private int composerGetter;
            private Paf5Reader.ContextInitializerAuth _WrapperGetter;
            private string _RequestGetter;
            private int candidateGetter;
            private Paf5Reader.ContextInitializerAuth _MethodGetter;
            private string utilsGetter;
            private int queueGetter;
            private Paf5Reader.ContextInitializerAuth stateGetter;
            private string m_ParamsGetter;
            private int m_ConfigurationGetter;
            private bool _VisitorGetter;
            private Paf5Reader.ContextInitializerAuth m_PropertyGetter;
            private string m_MessageGetter;
            private int m_ConsumerGetter;
            private int classGetter;
            private int _ResolverGetter;
            private string descriptorGetter;
            private int m_RoleGetter;
            private int m_TestsGetter;
            private int _ExceptionGetter;
            private int m_TaskGetter;
            /// <summary>
            /// A DateTime struct, so it starts at DateTime.MinValue rather than null.
            /// </summary>
            private DateTime _RepositoryGetter;

            [MethodImpl(MethodImplOptions.NoInlining)]
            [SpecialName]
            public string InvokeRef() => 
                this.mappingGetter;

            [MethodImpl(MethodImplOptions.NoInlining)]
            [SpecialName]
            public void WriteRef(string setup)
            {
                this.mappingGetter = setup;
            }

            /// <summary>
            /// Stores a reference to a ContextInitializerAuth, not a copy. Editing that object's
            /// StartDate later also changes what this person reports, and one object assigned to
            /// two people is shared by both. It is null until set, so reading BirthDate.StartDate
            /// on a fresh record throws NullReferenceException.
            /// </summary>
            public Paf5Reader.ContextInitializerAuth BirthDate
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get => 
                    this.m_SerializerGetter;
                [MethodImpl(MethodImplOptions.NoInlining)]
                set => 
                    this.m_SerializerGetter = value;
            }

            public string BirthPlace
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get => 
                    this._SpecificationGetter;
                [MethodImpl(MethodImplOptions.NoInlining)]
                set => 
                    this._SpecificationGetter = value;
            }

            /// <summary>
            /// Returns the int of the BirthDate group, as last passed to CountRef; it is 0 before
            /// that.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            [SpecialName]
            public int DisableRef() => 
                this.instanceGetter;

            [MethodImpl(MethodImplOptions.NoInlining)]
            [SpecialName]
            public void CountRef(int row_config)
            {
                this.instanceGetter = row_config;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            [SpecialName]
            public Paf5Reader.ContextInitializerAuth RevertRef() => 
                this.modelGetter;

            /// <summary>
            /// Keeps the reference it is given. RevertRef returns that same object, so later edits
            /// to it show through RevertRef().
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            [SpecialName]
            public void OrderFacade(Paf5Reader.ContextInitializerAuth info)
            {
                this.modelGetter = info;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            [SpecialName]
            public string SetFacade() => 
                this._GlobalGetter;

            [MethodImpl(MethodImplOptions.NoInlining)]
            [SpecialName]
            public void InitFacade(string first)
            {
                this._GlobalGetter = first;
            }

            /// <summary>
            /// Int of the modelGetter group, returned as last stored by ReflectFacade.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            [SpecialName]
            public int RunFacade() => 
                this.composerGetter;

            [MethodImpl(MethodImplOptions.NoInlining)]
            [SpecialName]
            public void ReflectFacade(int info_ID)
            {
                this.composerGetter = info_ID;
            }

            /// <summary>
            /// Same reference rules as BirthDate: null until set, and changes to the assigned
            /// object show through this property.
            /// </summary>
            public Paf5Reader.ContextInitializerAuth DeathDate
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get => 
                    this._WrapperGetter;
                [MethodImpl(MethodImplOptions.NoInlining)]
                set => 
                    this._WrapperGetter = value;
            }

            /// <summary>
            /// Stored as free text with no parsing, so it is not tied to the DeathDate object;
            /// either can be set without the other.
            /// </summary>
            public string DeathPlace
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get => 
                    this._RequestGetter;
                [MethodImpl(MethodImplOptions.NoInlining)]
                set => 
                    this._RequestGetter = value;
            }

            /// <summary>
            /// Int closing the DeathDate group, last written by AddFacade and 0 before that.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            [SpecialName]
            public int RestartFacade() => 
                this.candidateGetter;

            [MethodImpl(MethodImplOptions.NoInlining)]
            [SpecialName]
            public void AddFacade(int insertAt)
            {
                this.candidateGetter = insertAt;
            }

            /// <summary>
            /// Date reference of the fourth group, written by MoveFacade. Like the other date slots
            /// it may return null.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            [SpecialName]
            public Paf5Reader.ContextInitializerAuth NewFacade() => 
                this._MethodGetter;

            [MethodImpl(MethodImplOptions.NoInlining)]
            [SpecialName]
            public void MoveFacade(Paf5Reader.ContextInitializerAuth first)
            {
                this._MethodGetter = first;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            [SpecialName]
            public string DefineFacade() => 
                this.utilsGetter;

            [MethodImpl(MethodImplOptions.NoInlining)]
            [SpecialName]
            public void RegisterFacade(string setup)
            {
                this.utilsGetter = setup;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            [SpecialName]
            public int ExcludeFacade() => 
                this.queueGetter;

            [MethodImpl(MethodImplOptions.NoInlining)]
            [SpecialName]
            public void SearchFacade(int v)
            {
                this.queueGetter = v;
            }

            /// <summary>
            /// Date reference of the fifth group, written by GetFacade. It shares whatever object
            /// was passed in.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            [SpecialName]
            public Paf5Reader.ContextInitializerAuth ManageFacade() => 
                this.stateGetter;

            [MethodImpl(MethodImplOptions.NoInlining)]
            [SpecialName]
            public void GetFacade(Paf5Reader.ContextInitializerAuth v)
            {
                this.stateGetter = v;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            [SpecialName]
            public string VerifyFacade() => 
                this.m_ParamsGetter;

            [MethodImpl(MethodImplOptions.NoInlining)]
            [SpecialName]
            public void FlushFacade(string key)
            {
                this.m_ParamsGetter = key;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            [SpecialName]
            public int RemoveFacade() => 
                this.m_ConfigurationGetter;

            [MethodImpl(MethodImplOptions.NoInlining)]
            [SpecialName]
            public void CancelFacade(int size)
            {
                this.m_ConfigurationGetter = size;
            }

            /// <summary>
            /// Returns _VisitorGetter, a bool that defaults to false. It sits between the fifth and
            /// sixth date groups.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            [SpecialName]
            public bool CollectFacade() => 
                this._VisitorGetter;

            /// <summary>
            /// Internal setter paired with the public CollectFacade getter, so the flag can only be
            /// changed from inside the assembly.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            [SpecialName]
            internal void ReadFacade(bool isconfig)
            {
                this._VisitorGetter = isconfig;
            }

            /// <summary>
            /// Date reference of the last group, written by CheckFacade. Its string is
            /// m_MessageGetter and its int is m_ConsumerGetter.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            [SpecialName]
            public Paf5Reader.ContextInitializerAuth InterruptFacade() => 
                this.m_PropertyGetter;

            [MethodImpl(MethodImplOptions.NoInlining)]
            [SpecialName]
            public void CheckFacade(Paf5Reader.ContextInitializerAuth date)
            {
                this.m_PropertyGetter = date;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            [SpecialName]
            public string UpdateFacade() => 
                this.m_MessageGetter;

            [MethodImpl(MethodImplOptions.NoInlining)]
            [SpecialName]
            public void CallFacade(string info)
            {
                this.m_MessageGetter = info;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            [SpecialName]
            public int InsertFacade() => 
                this.m_ConsumerGetter;

            [MethodImpl(MethodImplOptions.NoInlining)]
            [SpecialName]
            public void TestFacade(int y)
            {
                this.m_ConsumerGetter = y;
            }

            /// <summary>
            /// classGetter is an int outside the date groups, read here and overwritten by
            /// FindFacade. It defaults to 0.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            [SpecialName]
            public int DeleteFacade() => 
                this.classGetter;

            [MethodImpl(MethodImplOptions.NoInlining)]
            [SpecialName]
            public void FindFacade(int sumitem)
            {
                this.classGetter = sumitem;
            }
        }
    }
}
