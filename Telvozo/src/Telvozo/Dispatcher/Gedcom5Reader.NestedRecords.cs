using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Telvozo.Dispatcher
{
    partial class Gedcom5Reader
    {
        /// <summary>
        /// A plain record with a note. Each getter returns only the field its paired setter writes,
        /// and no member checks or changes the values.
        /// </summary>
        class ConfigInvocationClass : Telvozo.MyFamilyTree.ObjectBaseWithNote
        {
            string m_StatusPolicy;
            string _WorkerPolicy;
            string _MappingPolicy;
            string m_SerializerPolicy;
            string _SpecificationPolicy;
            string _InstancePolicy;
            bool modelPolicy;
            string m_GlobalPolicy;
            string composerPolicy;

            /// <summary>
            /// Status is backed by m_SerializerPolicy, not m_StatusPolicy, which MapConsumer and
            /// ForgotConsumer read and write.
            /// </summary>
            public string Status { get => m_SerializerPolicy; set => m_SerializerPolicy = value; }

            public string MapConsumer()
            {
                return m_StatusPolicy;
            }

            public void ForgotConsumer(string item)
            {
                m_StatusPolicy = item;
            }

            public string DisableConsumer()
            {
                return _WorkerPolicy;
            }

            public void CountConsumer(string last)
            {
                _WorkerPolicy = last;
            }

            public string RevertConsumer()
            {
                return _MappingPolicy;
            }

            public void OrderMap(string reference)
            {
                _MappingPolicy = reference;
            }
            public string AwakeMap()
            {
                return _SpecificationPolicy;
            }

            public void RunMap(string asset)
            {
                _SpecificationPolicy = asset;
            }

            public string PostMap()
            {
                return _InstancePolicy;
            }

            public void PopMap(string asset)
            {
                _InstancePolicy = asset;
            }

            public bool ResolveMap()
            {
                return modelPolicy;
            }

            public void ConnectMap(bool evaluateinfo)
            {
                modelPolicy = evaluateinfo;
            }

            public string AddMap()
            {
                return m_GlobalPolicy;
            }

            public void PrintMap(string param)
            {
                m_GlobalPolicy = param;
            }

            public string MoveMap()
            {
                return composerPolicy;
            }

                        internal void PrepareMap(string init)
            {
                composerPolicy = init;
            }

            /// <summary>
            /// Every constructor in this file first calls ContextPublisherStub.VerifyFailureUtils.
            /// </summary>
            public ConfigInvocationClass()
            {
                CloneFailureRole();
            }

            internal static bool OrderFailureRole()
            {
                return true;
            }

            internal static bool CancelFailureRole()
            {
                return false;
            }

            internal static void CloneFailureRole()
            {
                global::Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
            }
        }

        /// <summary>
        /// Record that links a spouse, held as a string, and carries a note.
        /// </summary>
        class WrapperPolicy : Telvozo.MyFamilyTree.ObjectBaseWithNote
        {
            string m_RequestPolicy;

            public string Spouse { get => m_RequestPolicy; set => m_RequestPolicy = value; }

            public WrapperPolicy()
            {
                AwakeFailureRole();
            }

            internal static bool EnableFailureRole()
            {
                return true;
            }

            internal static bool RestartFailureRole()
            {
                return false;
            }

            internal static void AwakeFailureRole()
            {
                global::Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
            }
        }

        /// <summary>
        /// A record that carries multimedia items. Citations, Children and Authors are read-only
        /// fields and are never assigned in the code shown, so a caller must not rely on them being
        /// non-null.
        /// </summary>
        class CandidatePolicy : Telvozo.MyFamilyTree.ObjectWithMultimediaItemBase
        {
            private string _MethodPolicy;
            private string _UtilsPolicy;
            private string m_QueuePolicy;
            private Telvozo.MyFamilyTree.FactCollection m_StatePolicy;
            private Telvozo.MyFamilyTree.FactCollection m_ParamsPolicy;
            private Telvozo.MyFamilyTree.Privacy _ConfigurationPolicy;
            private readonly Telvozo.MyFamilyTree.CitationCollection _VisitorPolicy;
            private readonly List<ConfigInvocationClass> m_PropertyPolicy;
            private readonly List<string> m_MessagePolicy;
            private int? _ConsumerPolicy;
            bool m_ClassPolicy;
            string _ResolverPolicy;

            public string ExcludeMap()
            {
                return _MethodPolicy;
            }

            public void SearchMap(string res)
            {
                _MethodPolicy = res;
            }

            public string ManageMap()
            {
                return _UtilsPolicy;
            }

            public void GetMap(string last)
            {
                _UtilsPolicy = last;
            }

            public string VerifyMap()
            {
                return m_QueuePolicy;
            }

            public void FlushMap(string ident)
            {
                m_QueuePolicy = ident;
            }

            public Telvozo.MyFamilyTree.FactCollection Facts { get => m_StatePolicy; set => m_StatePolicy = value; }

            public Telvozo.MyFamilyTree.FactCollection CalculateMap()
            {
                return m_ParamsPolicy;
            }

            public void CollectMap(Telvozo.MyFamilyTree.FactCollection asset)
            {
                m_ParamsPolicy = asset;
            }

            public Telvozo.MyFamilyTree.Privacy Privacy { get => _ConfigurationPolicy; set => _ConfigurationPolicy = value; }

            public Telvozo.MyFamilyTree.CitationCollection Citations => _VisitorPolicy;

            public List<ConfigInvocationClass> Children => m_PropertyPolicy;

            public List<string> Authors => m_MessagePolicy;

            /// <summary>
            /// Kept as a nullable int, so a null value stays apart from a known count of zero.
            /// </summary>
            public int? NumberOfChildren { get => _ConsumerPolicy; set => _ConsumerPolicy = value; }

            public bool TestMap()
            {
                return m_ClassPolicy;
            }

            public void ListMap(bool isreference)
            {
                m_ClassPolicy = isreference;
            }

            public string Type { get => _ResolverPolicy; set => _ResolverPolicy = value; }

            internal static bool MoveFailureRole()
            {
                return true;
            }

            internal static bool ListFailureRole()
            {
                return false;
            }

            internal static void DestroyFailureRole()
            {
                global::Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
            }
        }

        private sealed partial class DescriptorPolicy
        {
            /// <summary>
            /// Must be set before LogoutMap is called.
            /// </summary>
            public MyFamilyTree.Person person;

            internal bool LogoutMap(global::Telvozo.MyFamilyTree.PackagedFile value)
            {
                // True only when the file name passes FileExtensionChecks.IsPrimaryExtension and the
                // person's Multimedia list holds this file's Id. The && skips the Multimedia
                // lookup once the name check fails, and person must be set beforehand or that
                // lookup throws.
                return FindFailureRole(InitFailureRole(value)) && person.Multimedia.Contains((string)UpdateFailureRole(value));
            }

            public DescriptorPolicy()
            {
                CustomizeFailureRole();
                ViewFailureRole(this);
            }

            internal static void ViewFailureRole(object instance)
            {
            }

            internal static void CustomizeFailureRole()
            {
                global::Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
            }

            internal static bool PopFailureRole()
            {
                return true;
            }

            internal static bool ExcludeFailureRole()
            {
                return false;
            }

            internal static object InitFailureRole(object a)
            {
                return ((Telvozo.MyFamilyTree.PackagedFile)a).FileName;
            }

            internal static bool FindFailureRole(object a)
            {
                return global::MyFamilyTree.Classes.FileExtensionChecks.IsPrimaryExtension(a);
            }

            internal static object UpdateFailureRole(object a)
            {
                return ((Telvozo.MyFamilyTree.ObjectBase)a).Id;
            }
        }

        private sealed partial class RolePolicy
        {
            /// <summary>
            /// Must be assigned before CreateMap is called.
            /// </summary>
            public List<global::Telvozo.MyFamilyTree.PackagedFile> _TestsPolicy;

            public RolePolicy()
            {
                ResetFailureRole();
                IncludeFailureRole(this);
            }

            internal static void IncludeFailureRole(object instance)
            {
            }

            internal bool CreateMap(string init)
            {
                // A fresh holder object carries the wanted Id into the predicate, so each call
                // compares against its own value and never against one left by an earlier call.
                Gedcom5Reader.SingletonPublisherStub SingletonPublisherStub = new Gedcom5Reader.SingletonPublisherStub();
                SingletonPublisherStub._ExceptionPolicy = init;
                // Returns true when some packaged file in _TestsPolicy has an Id equal to the
                // given string, using ordinal, case-sensitive string equality. A null _TestsPolicy
                // makes FirstOrDefault throw, and a null entry in the list throws inside
                // DestroyMap when its Id is read.
                return _TestsPolicy.FirstOrDefault(new Func<Telvozo.MyFamilyTree.PackagedFile, bool>(SingletonPublisherStub.DestroyMap)) != null;
            }

            internal static void ResetFailureRole()
            {
                global::Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
            }

            internal static bool ValidateFailureRole()
            {
                return true;
            }

            internal static bool ReflectFailureRole()
            {
                return false;
            }
        }

        private sealed partial class SingletonPublisherStub
        {
            public string _ExceptionPolicy;

            public SingletonPublisherStub()
            {
                TestFailureRole();
                DisableFailureRole(this);
            }

            internal static void DisableFailureRole(object instance)
            {
            }

            internal bool DestroyMap(global::Telvozo.MyFamilyTree.PackagedFile instance)
            {
                return FlushFailureRole(CollectFailureRole(instance), _ExceptionPolicy);
            }

            internal static void TestFailureRole()
            {
                global::Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
            }

            internal static bool QueryFailureRole()
            {
                return true;
            }

            internal static bool ConnectFailureRole()
            {
                return false;
            }

            internal static object CollectFailureRole(object a)
            {
                return ((Telvozo.MyFamilyTree.ObjectBase)a).Id;
            }

            internal static bool FlushFailureRole(object a, object b)
            {
                // The casts make this the string == operator, which compares values ordinally and
                // with case. Without them the objects would be compared by reference, and equal
                // Ids held in different string instances would not match.
                return (string)a == (string)b;
            }
        }

        private sealed partial class RulePublisherStub
        {
            public string tag;

            public RulePublisherStub()
            {
                GetFailureRole();
                SearchFailureRole(this);
            }

            internal static void SearchFailureRole(object instance)
            {
            }

            internal bool ViewMap(Telvozo.MyFamilyTree.Fact last)
            {
                // Predicate for finding facts by tag. tag has to be assigned before the instance
                // is passed to a LINQ query.
                return ComputeFailureRole(SetupFailureRole(last), tag);
            }

            internal static void GetFailureRole()
            {
                global::Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
            }

            internal static bool SortFailureRole()
            {
                return true;
            }

            internal static bool VisitFailureRole()
            {
                return false;
            }

            internal static object SetupFailureRole(object a)
            {
                return ((Telvozo.MyFamilyTree.Fact)a).Tag;
            }

            internal static bool ComputeFailureRole(object a, object b)
            {
                // Casting to string gives value equality, case-sensitive. Two nulls compare equal,
                // so a fact with no Tag matches a search whose tag is null.
                return (string)a == (string)b;
            }
        }

        private sealed partial class AccountRegistry
        {
            public string m_WriterRegistry;

            public AccountRegistry()
            {
                SelectFailureRole();
                LogoutFailureRole(this);
            }

            internal static void LogoutFailureRole(object instance)
            {
            }

            internal bool AssetMap(string value)
            {
                // The direction here is the reverse of SelectMap: the given value must start with
                // the stored prefix, with no minimum length. A stored empty string matches every
                // non-null value, and a null value throws.
                return SetFailureRole(value, m_WriterRegistry, StringComparison.OrdinalIgnoreCase);
            }

            internal bool SelectMap(string last)
            {
                // Needs at least five characters in the given name, then asks whether the stored
                // name starts with it, ignoring case. With a stored "Johnson", "johns" matches but
                // "john" does not, being only four long. A null argument throws when its Length is
                // read.
                return StartFailureRole((string)last) >= 5
                    && SetFailureRole(m_WriterRegistry, (string)last, StringComparison.OrdinalIgnoreCase);
            }

            internal static void SelectFailureRole()
            {
                global::Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
            }

            internal static bool FillFailureRole()
            {
                return true;
            }

            internal static bool PrintFailureRole()
            {
                return false;
            }

            internal static bool SetFailureRole(object a, object b, StringComparison c)
            {
                // StartsWith with a null prefix throws ArgumentNullException, so the stored string
                // must be set before either AssetMap or SelectMap runs.
                return ((string)a).StartsWith((string)b, c);
            }

            internal static int StartFailureRole(object a)
            {
                return ((string)a).Length;
            }
        }

        private sealed partial class ParserBridgeID
        {
            public ConfigInvocationClass structRegistry;

            public ParserBridgeID()
            {
                ReadFailureRole();
                MapFailureRole(this);
            }

            internal static void MapFailureRole(object instance)
            {
            }

            internal bool StopMap(ConfigInvocationClass item)
            {
                // True when the two records hold different values in the field read by
                // MapConsumer, so callers can use it as a filter that drops the record kept in
                // structRegistry. Two nulls count as equal, so such records are both dropped. A
                // null item or a null structRegistry throws.
                return RemoveFailureRole(ManageFailureRole(item), ManageFailureRole(structRegistry));
            }

            internal static void ReadFailureRole()
            {
                global::Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
            }

            internal static bool ResolveFailureRole()
            {
                return true;
            }

            internal static bool NewFailureRole()
            {
                return false;
            }

            internal static object ManageFailureRole(object a)
            {
                return ((ConfigInvocationClass)a).MapConsumer();
            }

            internal static bool RemoveFailureRole(object a, object b)
            {
                return (string)a != (string)b;
            }
        }

        private sealed partial class InstanceServiceFactory
        {
            public string _TokenizerRegistry;

            public InstanceServiceFactory()
            {
                WriteFailureRole();
                CheckFailureRole(this);
            }

            internal static void CheckFailureRole(object instance)
            {
            }

            internal bool ResetMap(Telvozo.MyFamilyTree.PackagedFile task)
            {
                // Matches a packaged file by exact, case-sensitive file name. A null task throws
                // when its FileName is read.
                return InstantiateFailureRole(RateFailureRole(task), _TokenizerRegistry);
            }

            internal static void WriteFailureRole()
            {
                global::Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
            }

            internal static bool VerifyFailureRole()
            {
                return true;
            }

            internal static bool LoginFailureRole()
            {
                return false;
            }

            internal static object RateFailureRole(object a)
            {
                return ((Telvozo.MyFamilyTree.PackagedFile)a).FileName;
            }

            internal static bool InstantiateFailureRole(object a, object b)
            {
                // Casting to string gives value equality rather than reference equality.
                return (string)a == (string)b;
            }
        }

        private sealed partial class CollectionRegistry
        {
            public string _BroadcasterRegistry;

            public CollectionRegistry()
            {
                InvokeFailureRole();
                CountFailureRole(this);
            }

            internal static void CountFailureRole(object instance)
            {
            }

            internal bool LoginMap(global::Telvozo.Watchers.GedcomMediaObject first)
            {
                // Predicate over broadcasters that compares the value from RegisterFailureRole
                // with _BroadcasterRegistry.
                return RevertFailureRole(RegisterFailureRole(first), _BroadcasterRegistry);
            }
        }
    }
}
