using System;
using System.Collections.Generic;
using System.Linq;
using Telvozo.MyFamilyTree;
using System.Windows;
using System.Xml.Serialization;
using System.Management;
using Telvozo.Watchers;
using Telvozo.Maps;
using MyFamilyTree.Filter;
using MyFamilyTree.Classes;
using MyFamilyTree.Messages;
using Telvozo.Stubs;

namespace Telvozo.Dispatcher
{
	partial class Gedcom5Reader
	{
        #region CollectionRegistry
        private sealed partial class CollectionRegistry
        {
            internal bool PatchMap(GedcomMediaObject param)
            {
                // This is true when the text from GetLinkedObjectId on param equals
                // _BroadcasterRegistry exactly, with case and whitespace counted.
                return RevertFailureRole(RegisterFailureRole(param), _BroadcasterRegistry);
            }

            internal static void InvokeFailureRole()
            {
                ContextPublisherStub.VerifyFailureUtils();
            }

            /// <summary>
            /// This is a fixed predicate that always returns true.
            /// </summary>
            internal static bool ForgotFailureRole()
            {
                return true;
            }

            /// <summary>
            /// This is a fixed predicate that always returns false.
            /// </summary>
            internal static bool CalculateFailureRole()
            {
                return false;
            }

            internal static object RegisterFailureRole(object value)
            {
                return ((GedcomMediaObject)value).GetLinkedObjectId();
            }

            internal static bool RevertFailureRole(object value, object other)
            {
                // Both arguments are cast to string before comparing, so == compares text by value
                // rather than by reference. Null on both sides counts as equal, and a non-string
                // argument throws InvalidCastException.
                return (string)value == (string)other;
            }
        }
        #endregion //CollectionRegistry

        #region ThreadRegistry
        [Serializable]
        private sealed partial class ThreadRegistry
        {
            public static readonly ThreadRegistry m_ConnectionRegistry;
            public static Func<KeyValuePair<string, GedcomMediaObject>, bool> proxyRegistry;
            public static Func<KeyValuePair<string, GedcomMediaObject>, GedcomMediaObject> adapterRegistry;
            public static Func<KeyValuePair<string, GedcomMediaObject>, bool> _FilterRegistry;
            public static Func<KeyValuePair<string, GedcomMediaObject>, GedcomMediaObject> itemRegistry;
            public static Func<Fact, bool> _ParameterRegistry;
            public static Func<Fact, bool> strategyRegistry;
            public static Func<Fact, bool> m_ImporterRegistry;
            public static Func<Fact, bool> authenticationRegistry;
            public static Func<Person, IEnumerable<Name>> _IssuerRegistry;
            public static Func<Person, Name, PersonItemPair<Person, Name>> m_GetterRegistry;
            public static Func<PersonItemPair<Person, Name>, IEnumerable<Citation>> m_FactoryRegistry;
            public static Func<PersonItemPair<Person, Name>, Citation, Citation> _AlgoRegistry;
            public static Func<Person, IEnumerable<Fact>> _DispatcherRegistry;
            public static Func<Person, Fact, BroadcasterPrototypeFilter<Person, Fact>> iteratorRegistry;
            public static Func<BroadcasterPrototypeFilter<Person, Fact>, IEnumerable<Citation>> m_ExpressionRegistry;
            public static Func<BroadcasterPrototypeFilter<Person, Fact>, Citation, Citation> m_ProccesorRegistry;
            public static Func<Person, IEnumerable<Citation>> m_RecordRegistry;
            public static Func<Person, Citation, Citation> _TemplateRegistry;
            public static Func<Person, IEnumerable<SpouseRelationship>> observerRegistry;
            public static Func<Person, SpouseRelationship, ListInvocationClass<Person, SpouseRelationship>> definitionRegistry;
            public static Func<ListInvocationClass<Person, SpouseRelationship>, IEnumerable<Citation>> m_DecoratorRegistry;
            public static Func<ListInvocationClass<Person, SpouseRelationship>, Citation, Citation> _ProducerRegistry;
            public static Func<Person, IEnumerable<Fact>> _PolicyRegistry;
            public static Func<Person, Fact, Fact> registryRegistry;
            public static Func<Person, Person> m_EventRegistry;
            public static Func<Source, Source> clientRegistry;
            public static Func<Author, Author> m_CreatorRegistry;
            public static Func<Person, IEnumerable<SpouseRelationship>> poolRegistry;
            public static Func<Person, SpouseRelationship, SpouseRelationship> m_ValueRegistry;
            public static Action<IEnumerable<Note>> dicRegistry;
            public static Func<Note, string> m_ListenerRegistry;
            public static Action<IEnumerable<Person>> customerRegistry;
            public static Func<Person, IEnumerable<Name>> _InterceptorRegistry;
            public static Func<Person, Name, PersonItemPair<Person, Name>> rulesRegistry;
            public static Func<PersonItemPair<Person, Name>, IEnumerable<Citation>> _SetterRegistry;
            public static Func<PersonItemPair<Person, Name>, Citation, Citation> m_ComparatorRegistry;
            public static Func<Person, IEnumerable<Association>> printerRegistry;
            public static Func<Person, Association, BridgeStubMap<Person, Association>> m_AttributeRegistry;
            public static Func<BridgeStubMap<Person, Association>, IEnumerable<Citation>> m_HelperRegistry;
            public static Func<BridgeStubMap<Person, Association>, Citation, Citation> m_RegRegistry;
            public static Func<Person, IEnumerable<Fact>> m_ReaderRegistry;
            public static Func<Person, Fact, BroadcasterPrototypeFilter<Person, Fact>> m_MerchantRegistry;
            public static Func<BroadcasterPrototypeFilter<Person, Fact>, IEnumerable<Citation>> singletonRegistry;
            public static Func<BroadcasterPrototypeFilter<Person, Fact>, Citation, Citation> m_RuleRegistry;
            public static Func<Person, IEnumerable<Citation>> indexerRegistry;
            public static Func<Person, Citation, Citation> _ReponseRegistry;
            public static Func<Person, IEnumerable<SpouseRelationship>> parserRegistry;
            public static Func<Person, SpouseRelationship, ListInvocationClass<Person, SpouseRelationship>> m_MapperRegistry;
            public static Func<ListInvocationClass<Person, SpouseRelationship>, IEnumerable<Citation>> _TagRegistry;
            public static Func<ListInvocationClass<Person, SpouseRelationship>, Citation, Citation> m_ContextRegistry;
            public static Func<PackagedFile, IEnumerable<Citation>> containerRegistry;
            public static Func<PackagedFile, Citation, Citation> exporterRegistry;
            public static Func<CandidatePolicy, IEnumerable<Citation>> m_PageRegistry;
            public static Func<CandidatePolicy, Citation, Citation> m_AttrRegistry;
            public static Func<string, string> callbackRegistry;

            /// <summary>
            /// ChangeFailureHelper runs before m_ConnectionRegistry is assigned. The instance
            /// constructor calls it again, so type initialisation runs it twice.
            /// </summary>
            static ThreadRegistry()
            {
                ChangeFailureHelper();
                m_ConnectionRegistry = new ThreadRegistry();
            }

            /// <summary>
            /// Every instance runs ChangeFailureHelper first and only then hands itself to
            /// DefineFailureHelper. Keep this order if either step depends on the other.
            /// </summary>
            public ThreadRegistry()
            {
                ChangeFailureHelper();
                DefineFailureHelper(this);
            }

            internal static void DefineFailureHelper(object instance)
            {
            }

            #region BindVariableClass
            /// <summary>
            /// VisitMap and ChangeMap are exact complements. An entry whose GetLinkedObjectId text is
            /// null, empty or only whitespace passes VisitMap and fails ChangeMap.
            /// </summary>
            internal bool VisitMap(KeyValuePair<string, GedcomMediaObject> spec)
            {
                return String.IsNullOrWhiteSpace(spec.Value.GetLinkedObjectId());
            }

            /// <summary>
            /// ValidateMap and StartMap drop the key and keep the value, fitting a Select over a
            /// keyed collection.
            /// </summary>
            internal GedcomMediaObject ValidateMap(KeyValuePair<string, GedcomMediaObject> setup)
            {
                return setup.Value;
            }

            internal bool ChangeMap(KeyValuePair<string, GedcomMediaObject> v)
            {
                return !String.IsNullOrWhiteSpace(v.Value.GetLinkedObjectId());
            }

            internal GedcomMediaObject StartMap(KeyValuePair<string, GedcomMediaObject> def)
            {
                return def.Value;
            }

            /// <summary>
            /// QueryMap, ConcatMap and InvokeMap differ only in the number passed to
            /// PatchFailureHelper. Each compares that result against the value DeleteFailureHelper
            /// gives for the fact.
            /// </summary>
            internal bool QueryMap(Fact spec)
            {
                return StopFailureHelper(DeleteFailureHelper(spec), PatchFailureHelper(29310));
            }

            internal bool ConcatMap(Fact init)
            {
                return StopFailureHelper(DeleteFailureHelper(init), PatchFailureHelper(29320));
            }

            internal bool InvokeMap(Fact i)
            {
                return StopFailureHelper(DeleteFailureHelper(i), PatchFailureHelper(29298));
            }

            /// <summary>
            /// This is true only when the fact's type is FactType.Family.
            /// </summary>
            internal bool WriteMap(Fact setup)
            {
                return ConcatFailureHelper(setup) == FactType.Family;
            }

            internal IEnumerable<Name> EnableMap(Person res)
            {
                return res.Names.Names;
            }

            /// <summary>
            /// Pairing a name with its owning person lets a later step reach the citations of the
            /// name while the person stays known. This is the shape SelectMany needs for its
            /// collection selector.
            /// </summary>
            internal PersonItemPair<Person, Name> RateMap(Person person, Name reg)
            {
                return new PersonItemPair<Person, Name>(person, reg);
            }

            internal IEnumerable<Citation> MapMap(PersonItemPair<Person, Name> def)
            {
                return def.n.Citations.Citations;
            }

            /// <summary>
            /// This is a result selector for SelectMany. It ignores the pair and keeps only the
            /// citation, so a person with two names holding one citation each gives two citations.
            /// </summary>
            internal Citation ForgotMap(PersonItemPair<Person, Name> res, Citation vis)
            {
                return vis;
            }

            internal IEnumerable<Fact> CloneMap(Person i)
            {
                return i.AllIndividualFacts;
            }

            /// <summary>
            /// This pairs a person with one of its facts, so the fact's citations can be flattened
            /// without losing the person.
            /// </summary>
            internal BroadcasterPrototypeFilter<Person, Fact> DisableMap(Person init, Fact reg)
            {
                return new BroadcasterPrototypeFilter<Person, Fact>(init, reg);
            }

            internal IEnumerable<Citation> CountMap(BroadcasterPrototypeFilter<Person, Fact> i)
            {
                return i.f.Citations.Citations;
            }

            /// <summary>
            /// This keeps only the citation from the person and fact pair.
            /// </summary>
            internal Citation ComputeMap(BroadcasterPrototypeFilter<Person,Fact> i, Citation ord)
            {
                return ord;
            }

            internal IEnumerable<Citation> RevertMap(Person first)
            {
                return first.Citations.Citations;
            }

            /// <summary>
            /// This keeps the citation and drops the person.
            /// </summary>
            internal Citation OrderClass(Person asset, Citation second)
            {
                return second;
            }

            internal IEnumerable<SpouseRelationship> SetupClass(Person res)
            {
                return res.SpouseRelationships;
            }

            internal ListInvocationClass<Person, SpouseRelationship> SetClass(Person item, SpouseRelationship result)
            {
                return new ListInvocationClass<Person, SpouseRelationship>(item, result);
            }

            /// <summary>
            /// The spouse link's citations are reached through CancelField on the pair, not through
            /// the person.
            /// </summary>
            internal IEnumerable<Citation> InitClass(ListInvocationClass<Person, SpouseRelationship> init)
            {
                return init.CancelField().Citations.Citations;
            }

            internal Citation AwakeClass(ListInvocationClass<Person, SpouseRelationship> i, Citation second)
            {
                return second;
            }

            internal IEnumerable<Fact> RunClass(Person v)
            {
                return v.AllIndividualFacts;
            }

            /// <summary>
            /// Pass-through selectors like this one, PostClass, PopClass, CalcClass and
            /// ConnectClass return their argument unchanged.
            /// </summary>
            internal Fact ReflectClass(Person info, Fact vis)
            {
                return vis;
            }

            internal Person PostClass(Person i)
            {
                return i;
            }

            internal Source PopClass(Source ident)
            {
                return ident;
            }

            internal Author CalcClass(Author v)
            {
                return v;
            }

            internal IEnumerable<SpouseRelationship> ResolveClass(Person init)
            {
                return init.SpouseRelationships;
            }

            internal SpouseRelationship ConnectClass(Person first, SpouseRelationship cfg)
            {
                return cfg;
            }

            /// <summary>
            /// For every note, each key of _AdvisorThread found in the text is replaced by the text
            /// of that entry's value. Entries are applied in enumeration order, so a value inserted
            /// earlier can itself contain a later key and be replaced too. For example, with
            /// "A"→"xB" and "B"→"y", the text "A" becomes "xy".
            /// </summary>
            internal void RestartClass(IEnumerable<Note> i)
            {
                foreach (var note in i)
                {
                    foreach (var entry in _AdvisorThread)
                    {
                        // The null check comes before note.Text is read, so null entries in the
                        // sequence are skipped instead of throwing. Contains avoids assigning Text
                        // when nothing would change.
                        if (note != null && note.Text.Contains(entry.Key))
                        {
                            note.Text = note.Text.Replace(entry.Key, entry.Value.Text);
                        }

                    }
                }
            }

            /// <summary>
            /// Every person gets a new Story, so any existing story is discarded. ImportText is all
            /// note texts joined in note order with no separator. For example, notes "Born here."
            /// and "Moved." give "Born here.Moved.". A person with no notes gets an empty string.
            /// </summary>
            internal void AddClass(IEnumerable<Person> v)
            {
                foreach (var person in v)
                {
                    person.Story = new Story();
                    person.Story.ImportText = String.Join("", person.Notes.Notes.Select(PrintClass));
                }
            }

            internal string PrintClass(Note instance)
            {
                return instance.Text;
            }

            internal IEnumerable<Name> NewClass(Person init)
            {
                return init.Names.Names;
            }

            /// <summary>
            /// This is the same pairing as RateMap, kept as a separate member so it can be assigned
            /// to a different delegate field.
            /// </summary>
            internal PersonItemPair<Person, Name> MoveClass(Person task, Name cust)
            {
                return new PersonItemPair<Person, Name>(task, cust);
            }

            internal IEnumerable<Citation> PrepareClass(PersonItemPair<Person, Name> pair)
            {
                return pair.n.Citations.Citations;
            }

            internal Citation DefineClass(PersonItemPair<Person, Name> setup, Citation result)
            {
                return result;
            }

            internal IEnumerable<Association> RegisterClass(Person param)
            {
                return param.Associations;
            }

            /// <summary>
            /// This pairs a person with one association so its citations can be flattened while the
            /// person stays known.
            /// </summary>
            internal BridgeStubMap<Person, Association> PublishClass(Person ident, Association reg)
            {
                return new BridgeStubMap<Person, Association>(ident, reg);
            }

            internal IEnumerable<Citation> ExcludeClass(BridgeStubMap<Person, Association> item)
            {
                return item.Merchant.Citations.Citations;
            }

            /// <summary>
            /// This keeps only the citation from the person and association pair.
            /// </summary>
            internal Citation SearchClass(BridgeStubMap<Person, Association> first, Citation col)
            {
                return col;
            }

            internal IEnumerable<Fact> SortClass(Person key)
            {
                return key.AllIndividualFacts;
            }

            /// <summary>
            /// This is the same person and fact pairing as DisableMap.
            /// </summary>
            internal BroadcasterPrototypeFilter<Person, Fact> ManageClass(Person config, Fact pred)
            {
                return new BroadcasterPrototypeFilter<Person, Fact>(config,pred);
            }

            internal IEnumerable<Citation> GetClass(BroadcasterPrototypeFilter<Person,Fact> reference)
            {
                return reference.f.Citations.Citations;
            }
            #endregion //BindVariableClass
        }
        #endregion //ThreadRegistry
    } // end of Gedcom5Reader
} // end of Telvozo.Dispatcher
