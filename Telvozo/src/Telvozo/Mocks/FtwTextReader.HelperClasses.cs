namespace Telvozo.Mocks
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using MyFamilyTree;
    using global::MyFamilyTree.Classes;
    using global::MyFamilyTree.Filter;
    using global::MyFamilyTree.Messages;

    internal partial class FtwTextReader
    {
        private partial class InterpreterErrorMessage : MyFamilyTree.ObjectWithMultimediaItemBase
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool DefineFailureWorker()
            {
                return true;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool DeleteFailureWorker()
            {
                return false;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void PatchFailureWorker()
            {
                Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [System.Runtime.CompilerServices.SpecialName]
            public void CheckConfig(bool getinit)
            {
                // This only records the flag. It takes no other action when the value is set.
                this.ruleIssuer = getinit;
            }
        }

        private sealed partial class FacadeServiceFactory
        {
            public MyFamilyTree.Person person;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public FacadeServiceFactory()
            {
                PostFailureWorker();
                CompareFailureWorker(this);
            }

            internal static void CompareFailureWorker(object instance)
            {
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool UpdateConfig(MyFamilyTree.PackagedFile key)
            {
                // The file name must pass IsPrimaryExtension first. Only then is the person's
                // multimedia searched, and it is searched by the file's Id, not its file name.
                // Because of the short-circuit, Multimedia is never touched when the first test
                // fails. The person field must be set before this runs, or the Contains call
                // throws.
                return CreateFailureWorker(CallFailureWorker(key)) && this.person.Multimedia.Contains((System.String)(InterruptFailureWorker(key)));
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void PostFailureWorker()
            {
                Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool StopFailureWorker()
            {
                return true;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool ConcatFailureWorker()
            {
                return false;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static System.Object CallFailureWorker(System.Object value)
            {
                // This throws InvalidCastException unless the value is a PackagedFile. A null
                // value throws NullReferenceException when FileName is read.
                return ((MyFamilyTree.PackagedFile)(value)).FileName;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static Boolean CreateFailureWorker(Object value)
            {
                return global::MyFamilyTree.Classes.FileExtensionChecks.IsPrimaryExtension(value);
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static System.Object InterruptFailureWorker(System.Object value)
            {
                // The cast to ObjectBase lets the same helper read the Id of any stored object,
                // not only of a PackagedFile.
                return ((MyFamilyTree.ObjectBase)(value)).Id;
            }

        }

        private sealed partial class IndexerIssuer
        {
            /// <summary>
            /// Callers must assign this list before CallConfig runs, because the constructor does
            /// not create it.
            /// </summary>
            public List<MyFamilyTree.PackagedFile> _ReponseIssuer;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public IndexerIssuer()
            {
                InsertFailureWorker();
                CalcFailureWorker(this);
            }

            internal static void CalcFailureWorker(object instance)
            {
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool CallConfig(System.String res)
            {
                ConnectionStubMap matcher = new FtwTextReader.ConnectionStubMap();
                // A new matcher is built for each call, so concurrent calls with different strings
                // do not share the compared value.
                matcher.m_ParserIssuer = (System.String)(res);
                // The search stops at the first file whose Id equals the given string. A null list
                // throws from FirstOrDefault, and an empty list gives false. A null entry in the
                // list throws when its Id is read.
                return Enumerable.FirstOrDefault<MyFamilyTree.PackagedFile>(this._ReponseIssuer, new System.Func<MyFamilyTree.PackagedFile, bool>(matcher.PushConfig)) != null;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void InsertFailureWorker()
            {
                Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool PublishFailureWorker()
            {
                return true;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool AddFailureWorker()
            {
                return false;
            }

        }

        private sealed partial class ConnectionStubMap
        {
            /// <summary>
            /// This holds the Id being searched for. A null value matches only files whose Id is
            /// also null.
            /// </summary>
            public string m_ParserIssuer;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public ConnectionStubMap()
            {
                CloneFailureWorker();
                EnableFailureWorker(this);
            }

            internal static void EnableFailureWorker(object instance)
            {
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool PushConfig(MyFamilyTree.PackagedFile key)
            {
                return AwakeFailureWorker(RestartFailureWorker(key), (System.String)(this.m_ParserIssuer));
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void CloneFailureWorker()
            {
                Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool OrderFailureWorker()
            {
                return true;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool CancelFailureWorker()
            {
                return false;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static System.Object RestartFailureWorker(System.Object value)
            {
                return ((MyFamilyTree.ObjectBase)(value)).Id;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static Boolean AwakeFailureWorker(Object left, Object right)
            {
                // The casts throw InvalidCastException for a non-string argument. The == here is
                // ordinal string equality, not reference equality, and two nulls compare equal.
                return (System.String)(((System.String)(left))) == (System.String)(((System.String)(right)));
            }

        }

        private sealed partial class ListenerPublisherStub
        {
            public System.String tag;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public ListenerPublisherStub()
            {
                DestroyFailureWorker();
                PopFailureWorker(this);
            }

            internal static void PopFailureWorker(object instance)
            {
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool InsertConfig(MyFamilyTree.Fact last)
            {
                return CustomizeFailureWorker(ExcludeFailureWorker(last), this.tag);
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void DestroyFailureWorker()
            {
                Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool MoveFailureWorker()
            {
                return true;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool ListFailureWorker()
            {
                return false;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static System.Object ExcludeFailureWorker(System.Object value)
            {
                return ((MyFamilyTree.Fact)(value)).Tag;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static Boolean CustomizeFailureWorker(Object left, Object right)
            {
                // A fact whose Tag is null matches only when tag is also null, because string ==
                // treats two nulls as equal. The comparison is case-sensitive.
                return (System.String)(((System.String)(left))) == (System.String)(((System.String)(right)));
            }

        }

        private sealed partial class ExporterInvocationClass
        {
            public string m_ProductIssuer;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public ExporterInvocationClass()
            {
                ValidateFailureWorker();
                ReflectFailureWorker(this);
            }

            internal static void ReflectFailureWorker(object instance)
            {
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool TestConfig(System.String task)
            {
                // Note the argument order, which is the reverse of ListConfig. Here the task must
                // start with the stored value, while ListConfig asks whether the stored value
                // starts with the reference. Both comparisons ignore case and use ordinal rules.
                // If either string is null, StartsWith or the call on a null text throws.
                return ResetFailureWorker((System.String)(task), (System.String)(this.m_ProductIssuer), System.StringComparison.OrdinalIgnoreCase);
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool ListConfig(string reference)
            {
                // The reference must be at least 5 characters before the prefix test runs, so a
                // shorter reference is rejected even when the stored value starts with it. For
                // example, with a stored value of "Smithson", "Smith" (5 characters) matches but
                // "Smi" does not. A null reference throws in the length check, because the &&
                // short-circuit does not guard it.
                return IncludeFailureWorker((System.String)(reference)) >= 5 && ResetFailureWorker((System.String)(this.m_ProductIssuer), (System.String)(reference), System.StringComparison.OrdinalIgnoreCase);
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void ValidateFailureWorker()
            {
                Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool FindFailureWorker()
            {
                return true;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool UpdateFailureWorker()
            {
                return false;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static Boolean ResetFailureWorker(Object text, Object prefix, StringComparison comparison)
            {
                return ((System.String)(((System.String)(text)))).StartsWith((System.String)(((System.String)(prefix))), comparison);
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static Int32 IncludeFailureWorker(Object text)
            {
                return ((System.String)(((System.String)(text)))).Length;
            }

        }

        private sealed partial class ManagerIssuer
        {
            public FtwTextReader.ParserInitializerAuth watcherIssuer;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public ManagerIssuer()
            {
                TestFailureWorker();
                DisableFailureWorker(this);
            }

            internal static void DisableFailureWorker(object instance)
            {
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool DeleteConfig(FtwTextReader.ParserInitializerAuth def)
            {
                // This returns true when the two QueryMock results differ. String inequality is
                // used, so two nulls count as equal and give false. A null def or watcherIssuer
                // throws when it is cast and dereferenced.
                return FlushFailureWorker(CollectFailureWorker(def), CollectFailureWorker(this.watcherIssuer));
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void TestFailureWorker()
            {
                Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool QueryFailureWorker()
            {
                return true;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool ConnectFailureWorker()
            {
                return false;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static System.Object CollectFailureWorker(System.Object value)
            {
                return ((Mocks.FtwTextReader.ParserInitializerAuth)(value)).QueryMock();
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static Boolean FlushFailureWorker(Object left, Object right)
            {
                return (System.String)(((System.String)(left))) != (System.String)(((System.String)(right)));
            }

        }

        private sealed partial class MapperInitializerAuth
        {
            public string valIssuer;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public MapperInitializerAuth()
            {
                GetFailureWorker();
                SearchFailureWorker(this);
            }

            internal static void SearchFailureWorker(object instance)
            {
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool FindConfig(MyFamilyTree.PackagedFile info)
            {
                // The file's FileName must equal the stored value exactly, including case. No
                // normalization is done, so path separators or case differences give no match.
                return ComputeFailureWorker(SetupFailureWorker(info), (System.String)(this.valIssuer));
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void GetFailureWorker()
            {
                Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool SortFailureWorker()
            {
                return true;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool VisitFailureWorker()
            {
                return false;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static System.Object SetupFailureWorker(System.Object value)
            {
                return ((MyFamilyTree.PackagedFile)(value)).FileName;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static Boolean ComputeFailureWorker(Object left, Object right)
            {
                return (System.String)(((System.String)(left))) == (System.String)(((System.String)(right)));
            }

        }

        private sealed partial class TagInitializerAuth
        {
            public string m_TokenIssuer;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public TagInitializerAuth()
            {
                FillFailureWorker();
                PrintFailureWorker(this);
            }

            internal static void PrintFailureWorker(object instance)
            {
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool CompareConfig(Telvozo.Watchers.GedcomMediaObject instance)
            {
                // CompareConfig and LogoutConfig run the same test: the media object's GetLinkedObjectId
                // result must equal the stored token exactly, including case. Callers may use
                // either one.
                return LogoutFailureWorker(SelectFailureWorker(instance), (System.String)(this.m_TokenIssuer));
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool LogoutConfig(Telvozo.Watchers.GedcomMediaObject last)
            {
                return LogoutFailureWorker(SelectFailureWorker(last), (System.String)(this.m_TokenIssuer));
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void FillFailureWorker()
            {
                Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool PushFailureWorker()
            {
                return true;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool RunFailureWorker()
            {
                return false;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static System.Object SelectFailureWorker(System.Object value)
            {
                return ((Telvozo.Watchers.GedcomMediaObject)(value)).GetLinkedObjectId();
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static Boolean LogoutFailureWorker(Object left, Object right)
            {
                return (System.String)(((System.String)(left))) == (System.String)(((System.String)(right)));
            }

        }

        [Serializable]
        private sealed partial class StatusIssuer
        {
            /// <summary>
            /// This is the single shared instance that the cached delegates below are bound to. The
            /// static constructor creates it once per AppDomain before any static member is used.
            /// </summary>
            public static readonly FtwTextReader.StatusIssuer _WorkerIssuer;
            /// <summary>
            /// These delegate fields start out null. A caller can fill each one on first use and
            /// reuse it afterwards, so that it does not allocate a new delegate for every query.
            /// </summary>
            public static Func<KeyValuePair<string, Telvozo.Watchers.GedcomMediaObject>, bool> mappingIssuer;
            public static Func<KeyValuePair<string, Telvozo.Watchers.GedcomMediaObject>, Telvozo.Watchers.GedcomMediaObject> m_SerializerIssuer;
            public static Func<KeyValuePair<string, Telvozo.Watchers.GedcomMediaObject>, bool> specificationIssuer;
            public static Func<KeyValuePair<string, Telvozo.Watchers.GedcomMediaObject>, Telvozo.Watchers.GedcomMediaObject> _InstanceIssuer;
            public static Func<Fact, bool> _ModelIssuer;
            public static Func<Fact, bool> _GlobalIssuer;
            public static Func<Fact, bool> m_ComposerIssuer;
            public static Func<Fact, bool> m_WrapperIssuer;
            public static Func<Person, IEnumerable<Name>> m_RequestIssuer;
            public static Func<Person, Name, PersonItemPair<Person, Name>> m_CandidateIssuer;
            public static Func<PersonItemPair<Person, Name>, IEnumerable<Citation>> methodIssuer;
            public static Func<PersonItemPair<Person, Name>, Citation, Citation> m_UtilsIssuer;
            public static Func<Person, IEnumerable<Fact>> _QueueIssuer;
            public static Func<Person, Fact, BroadcasterPrototypeFilter<Person, Fact>> _StateIssuer;
            public static Func<BroadcasterPrototypeFilter<Person, Fact>, IEnumerable<Citation>> _ParamsIssuer;
            public static Func<BroadcasterPrototypeFilter<Person, Fact>, Citation, Citation> _ConfigurationIssuer;
            public static Func<Person, IEnumerable<Citation>> m_VisitorIssuer;
            public static Func<Person, Citation, Citation> m_PropertyIssuer;
            public static Func<Person, IEnumerable<SpouseRelationship>> _MessageIssuer;
            public static Func<Person, SpouseRelationship, ListInvocationClass<Person, SpouseRelationship>> _ConsumerIssuer;
            public static Func<ListInvocationClass<Person, SpouseRelationship>, IEnumerable<Citation>> _ClassIssuer;
            public static Func<ListInvocationClass<Person, SpouseRelationship>, Citation, Citation> m_ResolverIssuer;
            public static Func<Person, IEnumerable<Fact>> _DescriptorIssuer;
            public static Func<Person, Fact, Fact> roleIssuer;
            public static Func<Person, Person> _TestsIssuer;
            public static Func<Source, Source> exceptionIssuer;
            public static Func<Author, Author> m_TaskIssuer;
            public static Func<Person, IEnumerable<SpouseRelationship>> _RepositoryIssuer;
            public static Func<Person, SpouseRelationship, SpouseRelationship> _ObjectIssuer;
            public static Action<IEnumerable<Note>> _ProcIssuer;
            public static Func<Note, string> _FieldGetter;
            public static Action<IEnumerable<Person>> systemGetter;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            static StatusIssuer()
            {
                ResolveFailureWorker();
                // The instance is created after ResolveFailureWorker has run, so that call is
                // already done by the time any delegate is bound.
                StatusIssuer._WorkerIssuer = new Mocks.FtwTextReader.StatusIssuer();
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public StatusIssuer()
            {
                ResolveFailureWorker();
                NewFailureWorker(this);
            }

            internal static void NewFailureWorker(object instance)
            {
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool CreateConfig(KeyValuePair<string, Telvozo.Watchers.GedcomMediaObject> task)
            {
                // A null, empty or all-whitespace customer value counts as missing. ViewConfig is
                // the exact negation, so the two predicates split any set of accounts into two
                // disjoint groups. A pair whose Value is null throws in either predicate.
                return String.IsNullOrWhiteSpace(task.Value.GetLinkedObjectId());
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal Telvozo.Watchers.GedcomMediaObject DestroyConfig(KeyValuePair<string, Telvozo.Watchers.GedcomMediaObject> v)
            {
                return v.Value;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool ViewConfig(KeyValuePair<string, Telvozo.Watchers.GedcomMediaObject> def)
            {
                return !String.IsNullOrWhiteSpace(def.Value.GetLinkedObjectId());
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal Telvozo.Watchers.GedcomMediaObject AssetConfig(KeyValuePair<string, Telvozo.Watchers.GedcomMediaObject> setup)
            {
                return setup.Value;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool SelectConfig(Fact item)
            {
                // SelectConfig, StopConfig and ResetConfig differ only in the number given to
                // MapFailureWorker. Each one matches a fact against the value that this number
                // maps to.
                return ManageFailureWorker(ReadFailureWorker(item), MapFailureWorker(29310));
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool StopConfig(Fact asset)
            {
                return ManageFailureWorker(ReadFailureWorker(asset), MapFailureWorker(29320));
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool ResetConfig(Fact spec)
            {
                return ManageFailureWorker(ReadFailureWorker(spec), MapFailureWorker(29298));
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool LoginConfig(Fact v)
            {
                // This tests the fact's type, not its tag. That lets family facts be picked out
                // apart from the tag-based predicates above.
                return RemoveFailureWorker(v) == FactType.Family;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal IEnumerable<Name> PatchConfig(Person config)
            {
                return config.Names.Names;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal PersonItemPair<Person, Name> VisitConfig(Person item, Name visitor)
            {
                // Each name is paired with its owning person, so that after the flattening step
                // each citation can still be traced to both.
                return new PersonItemPair<Person, Name>(item, visitor);
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal IEnumerable<Citation> ValidateConfig(PersonItemPair<Person, Name> first)
            {
                // Only the citations attached to the name itself are returned. Citations on the
                // person come from WriteConfig instead.
                return first.n.Citations.Citations;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal Citation ChangeConfig(PersonItemPair<Person, Name> param, Citation map)
            {
                // The pair is ignored and the citation is returned unchanged. The signature fits
                // the result selector of a SelectMany that flattens each person's name citations.
                return map;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal IEnumerable<Fact> StartConfig(Person asset)
            {
                return asset.AllIndividualFacts;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal BroadcasterPrototypeFilter<Person, Fact> QueryConfig(Person person, Fact vis)
            {
                // This pairs a fact with its person for the fact-citation flattening, in the same
                // way VisitConfig does for names.
                return new BroadcasterPrototypeFilter<Person, Fact>(person, vis);
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal IEnumerable<Citation> ConcatConfig(global::MyFamilyTree.Filter.BroadcasterPrototypeFilter<MyFamilyTree.Person, MyFamilyTree.Fact> filter)
            {
                return filter.f.Citations.Citations;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal Citation InvokeConfig(BroadcasterPrototypeFilter<Person, Fact> item, Citation cust)
            {
                // The pair is dropped and only the fact's citation is kept as the projected
                // result.
                return cust;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal IEnumerable<Citation> WriteConfig(Person v)
            {
                return v.Citations.Citations;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal Citation EnableConfig(Person task, Citation col)
            {
                // The person is ignored, so the flattened sequence holds the person's own
                // citations only.
                return col;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal IEnumerable<SpouseRelationship> RateConfig(Person setup)
            {
                return setup.SpouseRelationships;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal ListInvocationClass<Person, SpouseRelationship> MapConfig(MyFamilyTree.Person person, MyFamilyTree.SpouseRelationship cust)
            {
                // Each spouse relationship is paired with the person it was read from, ready for
                // the relationship-citation flattening.
                return new global::MyFamilyTree.Classes.ListInvocationClass<MyFamilyTree.Person, MyFamilyTree.SpouseRelationship>(person, cust);
            }
        }
    }
}
