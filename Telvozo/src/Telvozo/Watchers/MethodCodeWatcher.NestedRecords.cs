/*
 * Private nested helper types for MethodCodeWatcher that hold state and small predicates.
 * ProductServiceFactory and StructGetter carry strings, a flag and fact collections through
 * get/set method pairs and properties. Several sealed classes keep one captured value, such as a
 * tag, a prefix, a person id or a key/value pair, and expose a test against it.
 * AuthenticationSchemaDeSerializer keeps static dynamic call sites that are shared by all callers.
 */
using System;
using System.Collections.Generic;
using Telvozo.MyFamilyTree;
using MyFamilyTree;
namespace Telvozo.Watchers
{
    internal partial class MethodCodeWatcher
    {

        /// <summary>
        /// Holds two independent strings: ManageBase and GetBase read and write one, and PersonId
        /// reads and writes the other. Values are stored exactly as given, null included.
        /// </summary>
        private class ProductServiceFactory : ObjectBaseWithNote
        {
            private string accountGetter;

            public string ManageBase()
            {
                return accountGetter;
            }


            public void GetBase(string info)
            {
                accountGetter = info;
            }

            private string m_WriterGetter;


            public string PersonId
            {
                get
                {

                    return m_WriterGetter;
                }

                set
                {
                    m_WriterGetter = value;
                }
            }

            public ProductServiceFactory()
                : base()
            {
            }
        }

        /// <summary>
        /// A bag of settable slots (three strings, one bool and two FactCollection references),
        /// each reached through its own get/set method pair, or through the Facts property for one
        /// collection. Nothing is validated or copied, so callers share the stored collection
        /// references.
        /// </summary>
        private class StructGetter : ObjectWithMultimediaItemBase
        {
            private string _TokenizerGetter;


            public string FillBase()
            {
                return _TokenizerGetter;
            }

            public void RemoveBase(string last)
            {
                _TokenizerGetter = last;
            }

            private string m_CollectionGetter;


            public string CalculateBase()
            {
                return m_CollectionGetter;
            }

            public void CollectBase(string spec)
            {
                m_CollectionGetter = spec;
            }

            private string m_BroadcasterGetter;


            public string InstantiateBase()
            {
                return m_BroadcasterGetter;
            }

            public void InterruptBase(string res)
            {
                m_BroadcasterGetter = res;
            }

            private bool m_ThreadGetter;

            public bool IncludeBase()
            {
                return m_ThreadGetter;
            }

            public void UpdateBase(bool dosetup)
            {
                m_ThreadGetter = dosetup;
            }

            private FactCollection _ConnectionGetter;

            public FactCollection Facts
            {
                get
                {

                    return _ConnectionGetter;
                }

                set
                {
                    _ConnectionGetter = value;
                }
            }

            private FactCollection _ProxyGetter;

            public FactCollection TestBase()
            {
                return _ProxyGetter;
            }

            public void ListBase(FactCollection ident)
            {
                _ProxyGetter = ident;
            }

            public StructGetter()
                : base()
            {
            }
        }

        /// <summary>
        /// One shared instance sits in _AdapterGetter, and its methods act as Fact and Note
        /// filters. The static Func fields are shared across the whole program and stay null until
        /// something assigns them.
        /// </summary>
        [Serializable()]
        private sealed class RoleCodeWatcher
        {
            public static readonly MethodCodeWatcher.RoleCodeWatcher _AdapterGetter = new MethodCodeWatcher.RoleCodeWatcher();


            public static Func<Note, string> m_FilterGetter;

            public static Func<Fact, bool> _ItemGetter;

            public static Func<Fact, bool> _ParameterGetter;

            public static Func<Fact, bool> m_StrategyGetter;

            public static Func<Fact, bool> importerGetter;

            /// <summary>
            /// Returns the note's text unchanged; a null note throws NullReferenceException.
            /// </summary>
            internal string FindBase(Note asset)
            {
                return asset.Text;
            }

            /// <summary>
            /// String == is ordinal and case-sensitive, so a tag of "cfcnss" does not match, and a
            /// fact whose Tag is null returns false. The same holds for the two tag checks that
            /// follow.
            /// </summary>
            internal bool CompareBase(Fact ident)
            {
                return ident.Tag == "CFCNSS";
            }

            internal bool LogoutBase(Fact spec)
            {
                return spec.Tag == "CFMILDT";
            }

            internal bool CreateBase(Fact ident)
            {
                return ident.Tag == "CFINT";
            }

            /// <summary>
            /// Selects by fact category rather than by tag, so it matches whatever tag a family
            /// fact carries.
            /// </summary>
            internal bool DestroyBase(Fact task)
            {
                return task.FactType == FactType.Family;
            }

            public RoleCodeWatcher()
            {
            }
        }

        /// <summary>
        /// Matches facts whose Tag equals the stored tag by ordinal comparison. If tag is left
        /// null, only facts with a null Tag match.
        /// </summary>
        private sealed class TestInitializerAuth
        {
            public string tag;
            internal bool ViewBase(Fact asset)
            {
                return asset.Tag == tag;
            }
        }

        private sealed class CustomerPublisherStub
        {
            public string m_DefinitionGetter;
            /// <summary>
            /// True when the key begins with the stored prefix, ignoring case: with the prefix
            /// "smi", the key "Smith" gives true. A null stored prefix makes StartsWith throw
            /// ArgumentNullException.
            /// </summary>
            internal bool AssetBase(string key)
            {
                return key.StartsWith(m_DefinitionGetter, StringComparison.OrdinalIgnoreCase);
            }

            /// <summary>
            /// Tests in the other direction: the argument must be a prefix of the stored value and
            /// be at least 5 characters long. With the stored value "Smithson", "smith" gives true,
            /// but "smi" gives false because of the length check. The &amp;&amp; stops short input
            /// before StartsWith runs.
            /// </summary>
            internal bool SelectBase(string res)
            {
                return res.Length >= 5 && m_DefinitionGetter.StartsWith(res, StringComparison.OrdinalIgnoreCase);
            }
        }

        /// <summary>
        /// Pairs a string key with a SerializerParamWorker value. StopBase compares a
        /// StructGetter's first string slot (FillBase) with the value's RestartBase result, using
        /// ordinal string equality.
        /// </summary>
        private sealed class IssuerSchemaDeSerializer
        {
            public KeyValuePair<string, MethodCodeWatcher.SerializerParamWorker> producerGetter;

            /// <summary>
            /// If producerGetter is still default, its Value is null and the call throws
            /// NullReferenceException.
            /// </summary>
            internal bool StopBase(MethodCodeWatcher.StructGetter i)
            {
                return i.FillBase() == producerGetter.Value.RestartBase();
            }
        }

        /// <summary>
        /// ResetBase selects AgeAtEvent entries whose PersonId equals registryGetter, by ordinal
        /// comparison. _EventGetter is a separate delegate slot that stays null until assigned.
        /// </summary>
        private sealed class PolicyGetter
        {
            public string registryGetter;

            public Func<AgeAtEvent, bool> _EventGetter;

            internal bool ResetBase(AgeAtEvent v)
            {
                return v.PersonId == registryGetter;
            }
        }

        /// <summary>
        /// Static dynamic call sites, each typed by its argument: an object receiver plus a string,
        /// FactType, CustomDate, DateTime? or LDSTempleCode, a bare object, or a conversion of an
        /// object to LDSFact. The fields start null and are shared by every caller.
        /// </summary>
        private static class AuthenticationSchemaDeSerializer
        {
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, string, object>> authenticationGetter;

            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, string, object>> _IssuerGetter;

            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, string, object>> m_GetterGetter;

            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, string, object>> _FactoryGetter;

            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, Telvozo.MyFamilyTree.FactType, object>> m_AlgoGetter;

            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, Telvozo.MyFamilyTree.CustomDate, object>> m_DispatcherGetter;

            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object>> _IteratorGetter;

            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, System.Nullable<System.DateTime>, object>> m_ExpressionGetter;

            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object>> _ProccesorGetter;

            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, string, object>> m_RecordGetter;

            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, Telvozo.MyFamilyTree.LDSTempleCode, object>> m_TemplateGetter;

            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, Telvozo.MyFamilyTree.LDSFact>> m_ObserverGetter;
        }

        /// <summary>
        /// Wraps a single StructGetter reference, and the runtime may order the fields freely
        /// because of the Auto layout. The struct's default value holds a null reference.
        /// </summary>
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
        private struct InterceptorPublisherStub
        {
            public MethodCodeWatcher.StructGetter m_DecoratorGetter;
        }
    }
}
