namespace Telvozo.Dispatcher {
    using System;
    using System.Collections.Generic;
    using Telvozo.MyFamilyTree;
    
    
    internal partial class Gedcom5Reader {
        
        private sealed partial class ThreadRegistry {
            
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal Citation CustomizeClass(global::MyFamilyTree.Filter.BroadcasterPrototypeFilter<Person, Fact> res, Citation vis) {
                // Passes the citation through unchanged. The filter argument is not read.
                return vis;
            }
            
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal IEnumerable<Citation> VerifyClass(Person instance) {
                // Citations attached directly to the person. The result is the live collection,
                // not a copy, so changes made to it show up in the person's own list.
                return instance.Citations.Citations;
            }
            
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal Citation FlushClass(Person ident, Citation pol) {
                // Identity projection: the person only exists to match the expected delegate
                // shape.
                return pol;
            }
            
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal IEnumerable<SpouseRelationship> FillClass(Person ident) {
                // Spouse links of the person, as stored on the person.
                return ident.SpouseRelationships;
            }
            
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal global::MyFamilyTree.Classes.ListInvocationClass<Person, SpouseRelationship> RemoveClass(Person i, SpouseRelationship ord) {
                // Pairs a person with one of their spouse links so the citations of that link can
                // be looked up later by CancelClass.
                return new global::MyFamilyTree.Classes.ListInvocationClass<Person, SpouseRelationship>(i, ord);
            }
            
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal IEnumerable<Citation> CancelClass(global::MyFamilyTree.Classes.ListInvocationClass<Person, SpouseRelationship> info) {
                // Citations that belong to the spouse link held in the pair, taken from the object
                // returned by CancelField.
                return info.CancelField().Citations.Citations;
            }
            
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal Citation CalculateClass(global::MyFamilyTree.Classes.ListInvocationClass<Person, SpouseRelationship> value, Citation connection) {
                // Identity projection for the person and spouse-link pair.
                return connection;
            }
            
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal IEnumerable<Citation> CollectClass(PackagedFile param) {
                // Citations attached to a packaged file.
                return param.Citations.Citations;
            }
            
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal Citation ReadClass(PackagedFile ident, Citation map) {
                // Identity projection for file citations.
                return map;
            }
            
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal IEnumerable<Citation> InstantiateClass(Gedcom5Reader.CandidatePolicy task) {
                // Citations attached to a candidate entry.
                return task.Citations.Citations;
            }
            
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal Citation InterruptClass(Gedcom5Reader.CandidatePolicy v, Citation result) {
                // Identity projection for candidate citations.
                return result;
            }
            
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal string CheckClass(string instance) {
                // Translates a lookup key through the m_ValThread map: a key with no entry comes
                // back unchanged, so callers always get a usable string and never see a
                // missing-key exception from the indexer below.
                if ((!Gedcom5Reader.m_ValThread.ContainsKey(instance))) {
                    return instance;
                }
                else {
                    // Reached only after ContainsKey succeeded, so this indexer read cannot throw
                    // for this key.
                    return Gedcom5Reader.m_ValThread[instance];
                }
            }
            
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void ChangeFailureHelper() {
                Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
            }
            
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool AssetFailureHelper() {
                return true;
            }
            
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool PrepareFailureHelper() {
                return false;
            }
            
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object DeleteFailureHelper(object value) {
                // Unboxes a Fact and returns its Tag. Any other object type makes the cast throw.
                return ((Telvozo.MyFamilyTree.Fact)(value)).Tag;
            }
            
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object PatchFailureHelper(int info_Y) {
                return global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(info_Y);
            }
            
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool StopFailureHelper(object value, object other) {
                // Compares two boxed values as strings. Both must be null or strings, otherwise
                // the cast throws.
                return ((string)(value) == (string)(other));
            }
            
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static Telvozo.MyFamilyTree.FactType ConcatFailureHelper(object value) {
                // Returns the FactType of a Fact passed as object, used where the caller holds
                // only an untyped value.
                return ((Telvozo.MyFamilyTree.Fact)(value)).FactType;
            }
            
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object PostFailureHelper(object value) {
                // Returns the text of a Note passed as object. The cast throws for any other type.
                return ((Telvozo.MyFamilyTree.Note)(value)).Text;
            }
        }
        
        private sealed partial class ConfigurationParamWorker {
            
            public Gedcom5Reader.CandidatePolicy interpreterRegistry;
            
            /// <summary>
            /// Predicate over config dictionary entries. It is filled in after construction, so it
            /// is null until then.
            /// </summary>
            public System.Func<KeyValuePair<string, Gedcom5Reader.ConfigInvocationClass>, bool> infoRegistry;
            
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public ConfigurationParamWorker() {
                // The static helper runs before the instance one, so shared setup is in place
                // before this object is passed on.
                CreateFailureHelper();
                InterruptFailureHelper(this);
            }

            internal static void InterruptFailureHelper(object instance)
            {
            }
            
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool IncludeClass(KeyValuePair<string, Gedcom5Reader.ConfigInvocationClass> task) {
                // Keeps a dictionary entry only when DisableConsumer on the entry's value equals
                // ExcludeMap on the captured candidate, using == on whatever type those calls
                // return.
                return (task.Value.DisableConsumer() == interpreterRegistry.ExcludeMap());
            }
            
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void CreateFailureHelper() {
                Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
            }
            
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool CompareFailureHelper() {
                return true;
            }
            
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool CallFailureHelper() {
                return false;
            }
        }
        
        private sealed partial class ValuePrototypeFilter {
            
            /// <summary>
            /// The dictionary entry whose value supplies the id that UpdateClass matches facts
            /// against.
            /// </summary>
            public System.Collections.Generic.KeyValuePair<string, Gedcom5Reader.ConfigInvocationClass> m_IdentifierRegistry;
            
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public ValuePrototypeFilter() {
                // Shared static setup runs first, then the instance is handed on.
                InsertFailureHelper();
                CalcFailureHelper(this);
            }

            internal static void CalcFailureHelper(object instance)
            {
            }
            
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool UpdateClass(Fact ident) {
                // True when the fact's Id equals the string produced by AddMap on the captured
                // entry's value. Both sides are compared as strings with ==, so two nulls count as
                // a match and a null on only one side does not.
                return CloneFailureHelper(OrderFailureHelper(ident), CancelFailureHelper(m_IdentifierRegistry.Value));
            }
            
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void InsertFailureHelper() {
                Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
            }
            
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool PublishFailureHelper() {
                return true;
            }
            
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool AddFailureHelper() {
                return false;
            }
            
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object OrderFailureHelper(object value) {
                // Reads Id through the ObjectBase base type, so any tree object with that base can
                // be passed, not only a Fact.
                return ((Telvozo.MyFamilyTree.ObjectBase)(value)).Id;
            }
            
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object CancelFailureHelper(object value) {
                return ((Gedcom5Reader.ConfigInvocationClass)(value)).AddMap();
            }
            
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool CloneFailureHelper(object value, object other) {
                // Same string equality rule as the other comparison helpers: the cast throws if
                // either side is a non-string object.
                return ((string)(value) == (string)(other));
            }
        }
        
        private sealed partial class ServerRegistry {
            
            /// <summary>
            /// Person id that age-at-event records are matched against. A null value matches only
            /// records whose PersonId is also null.
            /// </summary>
            public string databaseRegistry;
            
            public System.Func<AgeAtEvent, bool> advisorRegistry;
            
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public ServerRegistry() {
                // Shared static setup runs first, then the instance is handed on.
                AwakeFailureHelper();
                MoveFailureHelper(this);
            }

            internal static void MoveFailureHelper(object instance)
            {
            }
            
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool CallClass(AgeAtEvent spec) {
                // Picks the age-at-event records that belong to one person, by comparing the
                // record's PersonId with databaseRegistry as strings. A null PersonId matches only
                // a null databaseRegistry.
                return DestroyFailureHelper(ListFailureHelper(spec), databaseRegistry);
            }
            
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void AwakeFailureHelper() {
                Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
            }
            
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool EnableFailureHelper() {
                return true;
            }
            
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool RestartFailureHelper() {
                return false;
            }
            
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object ListFailureHelper(object value) {
                // The owning person's id of an age-at-event record, returned boxed so it can be
                // handed to DestroyFailureHelper.
                return ((Telvozo.MyFamilyTree.AgeAtEvent)(value)).PersonId;
            }
            
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool DestroyFailureHelper(object value, object other) {
                // Ordinal string equality through the string == operator. A value that is not a
                // string makes the cast throw InvalidCastException rather than return false.
                return ((string)(value) == (string)(other));
            }
        }
        
        /// <summary>
        /// Cached dynamic call sites, one per dynamic operation and argument shape. Each field
        /// stays null until its first use creates it, and is then reused on later calls.
        /// </summary>
        private static class ThreadSystemListener {
            
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, Telvozo.MyFamilyTree.FactType, object>> _TaskPolicy;
            
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, Telvozo.MyFamilyTree.FactType, object>> m_RepositoryPolicy;
            
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, Telvozo.MyFamilyTree.FactType, object>> m_ObjectPolicy;
            
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, Telvozo.MyFamilyTree.FactType, object>> _ProcPolicy;
            
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, Telvozo.MyFamilyTree.FactType, object>> _FieldRegistry;
            
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, Telvozo.MyFamilyTree.CustomDate, object>> _SystemRegistry;
            
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object>> initializerRegistry;
            
            public static System.Runtime.CompilerServices.CallSite<System.Action<System.Runtime.CompilerServices.CallSite, System.Type, string, object>> m_PublisherRegistry;
            
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object>> m_CodeRegistry;
            
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, string, object>> annotationRegistry;
            
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object>> stubRegistry;
            
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object>> m_ParamRegistry;
            
            public static System.Runtime.CompilerServices.CallSite<System.Action<System.Runtime.CompilerServices.CallSite, object, Telvozo.MyFamilyTree.Citation>> bridgeRegistry;
            
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, Telvozo.MyFamilyTree.LDSTempleCode, object>> _SchemaRegistry;
            
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, Telvozo.MyFamilyTree.LDSBaptismDateStatus, object>> serviceRegistry;
            
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, Telvozo.MyFamilyTree.LDSEndowmentDateStatus, object>> m_ErrorRegistry;
            
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, Telvozo.MyFamilyTree.LDSSpouseSealingDateStatus, object>> m_PrototypeRegistry;
            
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, Telvozo.MyFamilyTree.LDSChildSealingDateStatus, object>> _PredicateRegistry;
            
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, Telvozo.MyFamilyTree.Privacy, object>> invocationRegistry;
            
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, Telvozo.MyFamilyTree.LDSFact>> processRegistry;
        }
    }
}
