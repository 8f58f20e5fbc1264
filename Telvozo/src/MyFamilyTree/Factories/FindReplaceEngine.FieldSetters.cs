/*
 * Writes string values into text properties of family-tree records through methods that take the
 * target and the value as plain objects, and reads a few values (family data, its author
 * collection, its properties, an item's Index, a record's Privacy) the same way. ContainerBridgeID
 * keeps one FindReplaceItem so its Match-to-string method can pass the match, the engine's
 * _AlgoFilter text and that item's Index on to InitTag. ConnectionPredicateProperty holds one
 * shared instance whose two methods report whether a Person's or a PackagedFile's Privacy is not
 * read-only.
 */
using System;
using System.Runtime.CompilerServices;

namespace MyFamilyTree.Factories {
    internal static partial class FindReplaceEngine {
        /// <summary>
        /// Every setter here follows one pattern: cast target to the record type, cast value to
        /// string, assign. A target of the wrong type, or a value that is not a string, throws
        /// InvalidCastException. A null target throws NullReferenceException. A null value passes
        /// the cast and is stored as null. NoInlining keeps each method a separate call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void LogoutDistributedPrototype(object target, object value) => 
            ((Telvozo.MyFamilyTree.YDNA)target).Haplogroup = (string)value;
        
        /// <summary>
        /// This Author setter writes Name, and the next one writes LanguagePreference. A Place or
        /// any other record passed here fails at the cast before anything is written.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDistributedPrototype(object target, object value) => 
            ((Telvozo.MyFamilyTree.Author)target).Name = (string)value;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void StartDistributedPrototype(object target, object value) => 
            ((Telvozo.MyFamilyTree.Author)target).LanguagePreference = (string)value;
        
        /// <summary>
        /// Latitude and Longitude are assigned as strings, so no numeric parsing or range check
        /// happens. Text such as "51.5" is stored exactly as given.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ResolveDistributedPrototype(object target, object value) => 
            ((Telvozo.MyFamilyTree.Place)target).Latitude = (string)value;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void NewDistributedPrototype(object target, object value) => 
            ((Telvozo.MyFamilyTree.Place)target).Longitude = (string)value;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ReadDistributedPrototype(object target, object value) => 
            ((Telvozo.MyFamilyTree.Place)target).Description = (string)value;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void MapDistributedPrototype(object target, object value) => 
            ((Telvozo.MyFamilyTree.Association)target).Type = (string)value;
        
        /// <summary>
        /// Unlike its neighbours, this returns a value. It casts text to string and returns the
        /// uint from StringHasher.ComputeStringHash unchanged. A non-string argument throws before
        /// any hashing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static uint ManageDistributedPrototype(object text) => 
            StringHasher.ComputeStringHash((string)text);
        
        /// <summary>
        /// The Address setters from here through PostalCode each write one text field of the same
        /// Address type. None of them checks format, so a phone, email or postal code is stored as
        /// whatever string arrives.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RemoveDistributedPrototype(object target, object value) => 
            ((Telvozo.MyFamilyTree.Address)target).ContactName = (string)value;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void VerifyDistributedPrototype(object target, object value) => 
            ((Telvozo.MyFamilyTree.Address)target).Line1 = (string)value;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void LoginDistributedPrototype(object target, object value) => 
            ((Telvozo.MyFamilyTree.Address)target).Line2 = (string)value;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void WriteDistributedPrototype(object target, object value) => 
            ((Telvozo.MyFamilyTree.Address)target).Line3 = (string)value;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CheckDistributedPrototype(object target, object value) => 
            ((Telvozo.MyFamilyTree.Address)target).City = (string)value;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RateDistributedPrototype(object target, object value) => 
            ((Telvozo.MyFamilyTree.Address)target).State = (string)value;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InstantiateDistributedPrototype(object target, object value) => 
            ((Telvozo.MyFamilyTree.Address)target).Country = (string)value;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ForgotDistributedPrototype(object target, object value) => 
            ((Telvozo.MyFamilyTree.Address)target).WWW = (string)value;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CalculateDistributedPrototype(object target, object value) => 
            ((Telvozo.MyFamilyTree.Address)target).Phone = (string)value;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InvokeDistributedPrototype(object target, object value) => 
            ((Telvozo.MyFamilyTree.Address)target).Fax = (string)value;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CountDistributedPrototype(object target, object value) => 
            ((Telvozo.MyFamilyTree.Address)target).Email = (string)value;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RegisterDistributedPrototype(object target, object value) => 
            ((Telvozo.MyFamilyTree.Address)target).PostalCode = (string)value;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RevertDistributedPrototype(object target, object value) => 
            ((Telvozo.MyFamilyTree.FamilyProperties)target).Title = (string)value;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AssetDistributedException(object target, object value) => 
            ((Telvozo.MyFamilyTree.FamilyProperties)target).Description = (string)value;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PrepareDistributedException(object target, object value) => 
            ((Telvozo.MyFamilyTree.FamilyProperties)target).Copyright = (string)value;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ChangeDistributedException(object target, object value) => 
            ((Telvozo.MyFamilyTree.FamilyProperties)target).LanguageOfText = (string)value;
        
        /// <summary>
        /// The Name setters write the name parts separately: Names, Nickname, Prefix, Suffix,
        /// Surname and SurnamePrefix. Changing one part leaves the others untouched.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DefineDistributedException(object target, object value) => 
            ((Telvozo.MyFamilyTree.Name)target).Names = (string)value;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DeleteDistributedException(object target, object value) => 
            ((Telvozo.MyFamilyTree.Name)target).Nickname = (string)value;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PatchDistributedException(object target, object value) => 
            ((Telvozo.MyFamilyTree.Name)target).Prefix = (string)value;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void StopDistributedException(object target, object value) => 
            ((Telvozo.MyFamilyTree.Name)target).Suffix = (string)value;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ConcatDistributedException(object target, object value) => 
            ((Telvozo.MyFamilyTree.Name)target).Surname = (string)value;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PostDistributedException(object target, object value) => 
            ((Telvozo.MyFamilyTree.Name)target).SurnamePrefix = (string)value;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CompareDistributedException(object target, object value) => 
            ((Telvozo.MyFamilyTree.Note)target).Text = (string)value;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CallDistributedException(object target, object value) => 
            ((Telvozo.MyFamilyTree.Citation)target).Page = (string)value;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CreateDistributedException(object target, object value) => 
            ((Telvozo.MyFamilyTree.Citation)target).CustomRole = (string)value;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InterruptDistributedException(object target, object value) => 
            ((Telvozo.MyFamilyTree.Citation)target).Text = (string)value;
        
        /// <summary>
        /// SourceDataEvent.Place is written as plain text, not as a Place record.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PublishDistributedException(object target, object value) => 
            ((Telvozo.MyFamilyTree.SourceDataEvent)target).Place = (string)value;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddDistributedException(object target, object value) => 
            ((Telvozo.MyFamilyTree.CallNumber)target).Number = (string)value;
        
        /// <summary>
        /// The Source setters cover Abbreviation, Author, Publisher, Text and Title. Source.Author
        /// takes a string here, unlike the Author record type cast to by the earlier setters.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InsertDistributedException(object target, object value) => 
            ((Telvozo.MyFamilyTree.Source)target).Abbreviation = (string)value;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CalcDistributedException(object target, object value) => 
            ((Telvozo.MyFamilyTree.Source)target).Author = (string)value;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void OrderDistributedException(object target, object value) => 
            ((Telvozo.MyFamilyTree.Source)target).Publisher = (string)value;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CancelDistributedException(object target, object value) => 
            ((Telvozo.MyFamilyTree.Source)target).Text = (string)value;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CloneDistributedException(object target, object value) => 
            ((Telvozo.MyFamilyTree.Source)target).Title = (string)value;
        
        /// <summary>
        /// The five Fact setters share the Fact cast, so the same Fact target can be passed to each
        /// in turn.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void EnableDistributedException(object target, object value) => 
            ((Telvozo.MyFamilyTree.Fact)target).Details = (string)value;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RestartDistributedException(object target, object value) => 
            ((Telvozo.MyFamilyTree.Fact)target).Cause = (string)value;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AwakeDistributedException(object target, object value) => 
            ((Telvozo.MyFamilyTree.Fact)target).CustomFactTag = (string)value;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void MoveDistributedException(object target, object value) => 
            ((Telvozo.MyFamilyTree.Fact)target).ResponsibleAgency = (string)value;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ListDistributedException(object target, object value) => 
            ((Telvozo.MyFamilyTree.Fact)target).ReligiousAffiliation = (string)value;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DestroyDistributedException(object target, object value) => 
            ((Telvozo.MyFamilyTree.Repository)target).Title = (string)value;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PopDistributedException(object target, object value) => 
            ((Telvozo.MyFamilyTree.Task)target).TaskDescription = (string)value;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ExcludeDistributedException(object target, object value) => 
            ((Telvozo.MyFamilyTree.Task)target).TaskSummary = (string)value;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CustomizeDistributedException(object target, object value) => 
            ((Telvozo.MyFamilyTree.PackagedFileProperties)target).Place = (string)value;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ViewDistributedException(object target, object value) => 
            ((Telvozo.MyFamilyTree.PackagedFileProperties)target).Title = (string)value;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InitDistributedException(object target, object value) => 
            ((Telvozo.MyFamilyTree.PackagedFileProperties)target).Description = (string)value;
        
        /// <summary>
        /// Empties the FindReplaceItem collection in place. Any other collection type throws
        /// InvalidCastException instead of being cleared.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void FindDistributedException(object collection) => 
            ((Telvozo.MyFamilyTree.ObservableCollectionBase<Telvozo.MyFamilyTree.FindReplaceItem>)collection).Clear();
        
        /// <summary>
        /// Returns Family as object, so callers cast it back themselves. A null listener throws
        /// NullReferenceException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object UpdateDistributedException(object listener) => 
            ((Telvozo.Listeners.FamilyTreeData)listener).Family;
        
        /// <summary>
        /// Reads AuthorCollection from a DataCollection. The next method reads FamilyProperties
        /// from the same type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ValidateDistributedException(object data) => 
            ((Telvozo.MyFamilyTree.DataCollection)data).AuthorCollection;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ReflectDistributedException(object data) => 
            ((Telvozo.MyFamilyTree.DataCollection)data).FamilyProperties;
        
        /// <summary>
        /// Forwards to ContextPublisherStub.VerifyFailureUtils. Both nested classes make this same
        /// call when they are constructed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ResetDistributedException() => 
            Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
        
        private sealed partial class ContainerBridgeID {
            /// <summary>
            /// Its Index is what CancelGenericSystem passes to InitTag. It must be assigned before
            /// that call, because a null item throws when Index is read.
            /// </summary>
            public Telvozo.MyFamilyTree.FindReplaceItem m_ConfigListener;
            
            /// <summary>
            /// PrepareFailureAdapter runs first, then ChangeFailureAdapter, whose body is empty.
            /// The new instance therefore still has m_ConfigListener null.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public ContainerBridgeID(){
                PrepareFailureAdapter(); ChangeFailureAdapter(this);
            }

            internal static void ChangeFailureAdapter(object instance)
            {
            }
            
            /// <summary>
            /// Has the string(Match) shape of a Regex MatchEvaluator. A null _AlgoFilter is
            /// replaced by string.Empty, so InitTag never receives null there. For example, with
            /// Index 3 the call is InitTag(match, _AlgoFilter, 3). The result is cast to string, so
            /// a non-string result throws.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal string CancelGenericSystem(System.Text.RegularExpressions.Match match) =>
                (string)DeleteFailureAdapter(match, FindReplaceEngine._AlgoFilter ?? string.Empty,
                    DefineFailureAdapter(m_ConfigListener));
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void PrepareFailureAdapter() => 
                Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
            
            /// <summary>
            /// Returns a constant true; the next method returns a constant false. Neither reads any
            /// state.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool RevertFailureContainer() => 
                true;
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool AssetFailureAdapter() => 
                false;
            
            /// <summary>
            /// A null item throws NullReferenceException here.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static int DefineFailureAdapter(object item) => 
                ((Telvozo.MyFamilyTree.FindReplaceItem)item).Index;
            
            /// <summary>
            /// Passes its arguments to InitTag unchanged; CancelGenericSystem casts the result to
            /// string.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object DeleteFailureAdapter(object match, object replacement, int index) => 
                FindReplaceEngine.InitTag(match, replacement, index);
        }
        
        [Serializable]
        private sealed partial class ConnectionPredicateProperty {
            public static readonly FindReplaceEngine.ConnectionPredicateProperty baseListener;
            
            /// <summary>
            /// Typed to match CalculateGenericSystem as a Person-to-bool predicate; it stays null
            /// until assigned.
            /// </summary>
            public static Func<Telvozo.MyFamilyTree.Person, bool> m_RefListener;
            
            /// <summary>
            /// The PackagedFile counterpart, matching CollectGenericSystem; null until assigned.
            /// </summary>
            public static Func<Telvozo.MyFamilyTree.PackagedFile, bool> _FacadeListener;
            
            /// <summary>
            /// On first use of the type, this calls ConcatFailureAdapter and then builds
            /// baseListener. That instance constructor calls ConcatFailureAdapter again, so
            /// VerifyFailureUtils runs twice before baseListener exists.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            static ConnectionPredicateProperty() {
                ConcatFailureAdapter(); baseListener = new FindReplaceEngine.ConnectionPredicateProperty();
            }
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            public ConnectionPredicateProperty() {
                ConcatFailureAdapter(); PostFailureAdapter(this);
            }

            /// <summary>
            /// The instance constructor passes itself here, and nothing is done with it.
            /// </summary>
            internal static void PostFailureAdapter(object instance)
            {
            }
            
            /// <summary>
            /// True when the person's Privacy is not read-only: Privacy is fetched, IsReadOnly is
            /// read, and the result is negated. A null Privacy throws rather than returning false.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool CalculateGenericSystem(Telvozo.MyFamilyTree.Person person) =>
                !CallFailureAdapter(CompareFailureAdapter(person));
            
            /// <summary>
            /// Same test for a PackagedFile; a read-only Privacy yields false.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool CollectGenericSystem(Telvozo.MyFamilyTree.PackagedFile file) =>
                !CallFailureAdapter(CreateFailureAdapter(file));
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void ConcatFailureAdapter() => 
                Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool PatchFailureAdapter() => 
                true;
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool StopFailureAdapter() => 
                false;
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object CompareFailureAdapter(object person) => 
                ((Telvozo.MyFamilyTree.Person)person).Privacy;
            
            /// <summary>
            /// Both predicates meet at this cast; any non-Privacy object throws
            /// InvalidCastException.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool CallFailureAdapter(object privacy) => 
                ((Telvozo.MyFamilyTree.Privacy)privacy).IsReadOnly;
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object CreateFailureAdapter(object file) =>
                ((Telvozo.MyFamilyTree.PackagedFile)file).Privacy;
        }
    }
}
