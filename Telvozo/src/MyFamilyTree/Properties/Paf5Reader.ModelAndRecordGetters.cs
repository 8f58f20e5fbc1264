/*
 * Collects static pass-through helpers for the reader. Each helper takes its operands as object,
 * casts them to a concrete model, collection or string type, and then reads one property, assigns
 * one, or calls a single member. None of the helpers checks its input. A wrong runtime type
 * therefore fails at the cast with InvalidCastException, and a null target fails at the member
 * access with NullReferenceException. Every helper is marked MethodImplOptions.NoInlining, which
 * keeps it as its own call frame so the JIT does not fold it into the caller. No helper calls
 * another, so the order of calls is up to the callers.
 */
using System;
using System.Runtime.CompilerServices;
using System.Text;
using Telvozo.MyFamilyTree;

namespace MyFamilyTree.Properties
{
    internal partial class Paf5Reader
    {
        /// <summary>
        /// Casts the first argument to ContextInitializerAuth and passes key_High on to VerifyRef
        /// unchanged; because this wrapper returns void, nothing VerifyRef yields reaches the
        /// caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ViewSupportedModel(object a, int key_High) { ((ContextInitializerAuth)a).VerifyRef(key_High); }
        /// <summary>
        /// Same shape as ViewSupportedModel, but forwards min_def to ManageRef.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InitSupportedModel(object a, int min_def) { ((ContextInitializerAuth)a).ManageRef(min_def); }
        /// <summary>
        /// Assigns the double straight to EndDate. This wrapper does no range or NaN check before
        /// the assignment. LogoutSupportedTest reads the same property back.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void FindSupportedModel(object a, double setup) { ((ContextInitializerAuth)a).EndDate = setup; }
        /// <summary>
        /// Returns Type as an int. Unlike the object-returning getters further down, the value
        /// comes back unboxed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int UpdateSupportedModel(object a) { return ((ContextInitializerAuth)a).Type; }
        /// <summary>
        /// (string)b is a reference cast. A null b assigns null to Text, while a non-string b
        /// throws InvalidCastException before the setter runs; the other string setters in this
        /// class behave the same way.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ValidateSupportedModel(object a, object b) { ((ContextInitializerAuth)a).Text = (string)b; }
        /// <summary>
        /// This helper and the next three take no arguments. They only forward to a parameterless
        /// static member of this partial class: TestItem, FindItem, DeleteItem and ListItem, in
        /// that order.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ReflectSupportedModel() { TestItem(); }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ResetSupportedModel() { FindItem(); }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void IncludeSupportedModel() { DeleteItem(); }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void QuerySupportedModel() { ListItem(); }
        /// <summary>
        /// Returns the element count of a List&lt;BaseAnnotationMock&gt;. A list of any other
        /// element type fails the cast, even a derived one, because List&lt;T&gt; is invariant.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ConnectSupportedModel(object a) { return ((System.Collections.Generic.List<BaseAnnotationMock>)a).Count; }
        /// <summary>
        /// Sets IsPrimary on an Author. The flag arrives as a plain bool, so unlike the string
        /// setters it cannot be null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void TestSupportedModel(object a, bool allowvar1) { ((Author)a).IsPrimary = allowvar1; }
        /// <summary>
        /// Returns Name typed as object, so a caller that needs a string has to cast it back.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object DisableSupportedModel(object a) { return ((TokenizerCodeState)a).Name; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CollectSupportedModel(object a, object b) { ((Author)a).Name = (string)b; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object FlushSupportedModel(object a) { return ((Author)a).FullAddress; }
        /// <summary>
        /// Calls PushRef and returns its result as object; a value-type result would be boxed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SortSupportedModel(object a) { return ((TokenizerCodeState)a).PushRef(); }
        /// <summary>
        /// From here, getters on TokenizerCodeState alternate with setters for Address.Line1,
        /// Line2, Line3, City, Country, Phone and Email. Each helper does one step, so a caller
        /// copying a value across needs one call of each.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void VisitSupportedModel(object a, object b) { ((Address)a).Line1 = (string)b; }
        /// <summary>
        /// Returns the result of ListRef as object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSupportedModel(object a) { return ((TokenizerCodeState)a).ListRef(); }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SearchSupportedModel(object a, object b) { ((Address)a).Line2 = (string)b; }
        /// <summary>
        /// Returns the result of CompareRef as object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SetupSupportedModel(object a) { return ((TokenizerCodeState)a).CompareRef(); }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ComputeSupportedModel(object a, object b) { ((Address)a).Line3 = (string)b; }
        /// <summary>
        /// Returns the result of DestroyRef as object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PushSupportedModel(object a) { return ((TokenizerCodeState)a).DestroyRef(); }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RunSupportedModel(object a, object b) { ((Address)a).City = (string)b; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object FillSupportedModel(object a) { return ((TokenizerCodeState)a).Country; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PrintSupportedModel(object a, object b) { ((Address)a).Country = (string)b; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SelectSupportedModel(object a) { return ((TokenizerCodeState)a).Phone; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void LogoutSupportedModel(object a, object b) { ((Address)a).Phone = (string)b; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SetSupportedModel(object a) { return ((TokenizerCodeState)a).Email; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void StartSupportedModel(object a, object b) { ((Address)a).Email = (string)b; }
        /// <summary>
        /// Reads AuthorCollection from a DataCollection and hands it back typed as object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ResolveSupportedModel(object a) { return ((DataCollection)a).AuthorCollection; }
        /// <summary>
        /// Counts a List&lt;ExpressionFactory&gt;. An empty list gives 0, but a null argument
        /// throws NullReferenceException rather than giving 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int NewSupportedModel(object a) { return ((System.Collections.Generic.List<ExpressionFactory>)a).Count; }
        /// <summary>
        /// Returns the bool result of InstantiateManager on an ExpressionFactory.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ReadSupportedModel(object a) { return ((ExpressionFactory)a).InstantiateManager(); }
        /// <summary>
        /// The cast is to ObjectBase, so any object castable to ObjectBase is accepted and its Id
        /// is returned as object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object MapSupportedModel(object a) { return ((ObjectBase)a).Id; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ManageSupportedModel(object a) { return ((ExpressionFactory)a).Author; }
        /// <summary>
        /// The setters for Source.Author, Title and Publisher follow the null-through,
        /// wrong-type-throws pattern of the other string setters.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RemoveSupportedModel(object a, object b) { ((Source)a).Author = (string)b; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void VerifySupportedModel(object a, object b) { ((Source)a).Title = (string)b; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object LoginSupportedModel(object a) { return ((ExpressionFactory)a).PublishManager(); }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void WriteSupportedModel(object a, object b) { ((Source)a).Publisher = (string)b; }
        /// <summary>
        /// Reads Repository from an ExpressionFactory as an int. The next helper assigns a string
        /// property of the same name, and no helper converts between the two.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int CheckSupportedModel(object a) { return ((ExpressionFactory)a).Repository; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RateSupportedModel(object a, object b) { ((SourceRepositoryCitation)a).Repository = (string)b; }
        /// <summary>
        /// Returns CallNumber of an ExpressionFactory as object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InstantiateSupportedModel(object a) { return ((ExpressionFactory)a).CallNumber; }
        /// <summary>
        /// Unlike most helpers here, this one is null-safe: a null argument, "" and "   " all give
        /// true. A non-null argument that is not a string still throws at the cast.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ForgotSupportedModel(object a) { return string.IsNullOrWhiteSpace((string)a); }
        /// <summary>
        /// Assigns Number on a CallNumber from the string argument.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CalculateSupportedModel(object a, object b) { ((CallNumber)a).Number = (string)b; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int InvokeSupportedModel(object a) { return ((ExpressionFactory)a).Multimedia; }
        /// <summary>
        /// Forwards ID_asset and the object unchanged to QueryItem of this class. The int comes
        /// first here, the reverse of most helpers.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CountSupportedModel(int ID_asset, object a) { QueryItem(ID_asset, a); }
        /// <summary>
        /// Returns Notes of an ObjectBaseWithNote as object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object RegisterSupportedModel(object a) { return ((ObjectBaseWithNote)a).Notes; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int RevertSupportedModel(object a) { return ((ExpressionFactory)a).GetManager(); }
        /// <summary>
        /// Returns whatever ConcatItem gives for setup_start, typed as object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object AssetSupportedTest(int setup_start) { return ConcatItem(setup_start); }
        /// <summary>
        /// Casts b to Note and adds it to a NoteCollection. A null b passes the cast, so whether
        /// null is accepted is decided by NoteCollection.Add.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PrepareSupportedTest(object a, object b) { ((NoteCollection)a).Add((Note)b); }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ChangeSupportedTest(object a) { return ((ExpressionFactory)a).CalculateManager(); }
        /// <summary>
        /// Reads Note.Text as object. InvokeSupportedTest at the end of the class writes the same
        /// property.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object DefineSupportedTest(object a) { return ((Note)a).Text; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DeleteSupportedTest(object a, object b) { ((Source)a).Text = (string)b; }
        /// <summary>
        /// Counts a List&lt;GetterSchemaDeSerializer&gt;, under the same invariance and null rules
        /// as the other Count helpers.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int PatchSupportedTest(object a) { return ((System.Collections.Generic.List<GetterSchemaDeSerializer>)a).Count; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool StopSupportedTest(object a) { return ((GetterSchemaDeSerializer)a).StopManager(); }
        /// <summary>
        /// Returns Name of a GetterSchemaDeSerializer. The next two helpers write Repository.Title
        /// and read Repository.FullAddress.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConcatSupportedTest(object a) { return ((GetterSchemaDeSerializer)a).Name; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PostSupportedTest(object a, object b) { ((Repository)a).Title = (string)b; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CompareSupportedTest(object a) { return ((Repository)a).FullAddress; }
        /// <summary>
        /// CallSupportedTest, CreateSupportedTest, InterruptSupportedTest and PublishSupportedTest
        /// each return one GetterSchemaDeSerializer method result as object: CallManager,
        /// TestManager, FindManager and CreateManager.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CallSupportedTest(object a) { return ((GetterSchemaDeSerializer)a).CallManager(); }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CreateSupportedTest(object a) { return ((GetterSchemaDeSerializer)a).TestManager(); }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InterruptSupportedTest(object a) { return ((GetterSchemaDeSerializer)a).FindManager(); }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PublishSupportedTest(object a) { return ((GetterSchemaDeSerializer)a).CreateManager(); }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object AddSupportedTest(object a) { return ((GetterSchemaDeSerializer)a).Phone; }
        /// <summary>
        /// Counts a List&lt;InfoFactory&gt;; InfoFactory items are then read through
        /// CalcSupportedTest, RestartSupportedTest and MoveSupportedTest.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int InsertSupportedTest(object a) { return ((System.Collections.Generic.List<InfoFactory>)a).Count; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CalcSupportedTest(object a) { return ((InfoFactory)a).FileName; }
        /// <summary>
        /// The result depends on IsNotExcludedExtension. This wrapper adds no check of its own.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool OrderSupportedTest(object a) { return global::MyFamilyTree.Classes.FileExtensionChecks.IsNotExcludedExtension(a); }
        /// <summary>
        /// Passes the argument uncast to the static PackagedFile.ResolveInterceptor and returns its
        /// bool.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CancelSupportedTest(object a) { return PackagedFile.ResolveInterceptor(a); }
        /// <summary>
        /// Like OrderSupportedTest, leaves the whole decision to FileExtensionChecks, here to
        /// IsSecondaryExtension, with the argument passed uncast.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CloneSupportedTest(object a) { return global::MyFamilyTree.Classes.FileExtensionChecks.IsSecondaryExtension(a); }
        /// <summary>
        /// Returns Properties of a PackagedFile. The helpers that follow set Title and Description
        /// on a PackagedFileProperties.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object EnableSupportedTest(object a) { return ((PackagedFile)a).Properties; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object RestartSupportedTest(object a) { return ((InfoFactory)a).Caption; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AwakeSupportedTest(object a, object b) { ((PackagedFileProperties)a).Title = (string)b; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object MoveSupportedTest(object a) { return ((InfoFactory)a).Description; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ListSupportedTest(object a, object b) { ((PackagedFileProperties)a).Description = (string)b; }
        /// <summary>
        /// Trim removes leading and trailing whitespace, so "  Smith " becomes "Smith". A null
        /// argument throws NullReferenceException, because Trim is called on it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object DestroySupportedTest(object a) { return ((string)a).Trim(); }
        /// <summary>
        /// ToUpperInvariant uses invariant-culture casing, so the result does not depend on the
        /// current thread culture; "abc" becomes "ABC".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PopSupportedTest(object a) { return ((string)a).ToUpperInvariant(); }
        /// <summary>
        /// Length counts UTF-16 code units, so a character outside the Basic Multilingual Plane
        /// adds 2.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ExcludeSupportedTest(object a) { return ((string)a).Length; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CustomizeSupportedTest(object a) { return ((FactorySchemaDeSerializer)a).ContactName; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ViewSupportedTest(object a, object b) { ((Address)a).ContactName = (string)b; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InitSupportedTest(object a) { return ((FactorySchemaDeSerializer)a).MoveWatcher(); }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object FindSupportedTest(object a) { return ((FactorySchemaDeSerializer)a).RegisterWatcher(); }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object UpdateSupportedTest(object a) { return ((FactorySchemaDeSerializer)a).City; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ValidateSupportedTest(object a) { return ((FactorySchemaDeSerializer)a).State; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ReflectSupportedTest(object a, object b) { ((Address)a).State = (string)b; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ResetSupportedTest(object a) { return ((FactorySchemaDeSerializer)a).Country; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object IncludeSupportedTest(object a) { return ((FactorySchemaDeSerializer)a).PostalCode; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void QuerySupportedTest(object a, object b) { ((Address)a).PostalCode = (string)b; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConnectSupportedTest(object a) { return ((FactorySchemaDeSerializer)a).Email; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object TestSupportedTest(object a) { return ((FactorySchemaDeSerializer)a).Phone; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object DisableSupportedTest(object a) { return ((FactorySchemaDeSerializer)a).ReadWatcher(); }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CollectSupportedTest(object a, object b) { ((Address)a).WWW = (string)b; }
        /// <summary>
        /// Reads Line2 back from an Address, typed as object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object FlushSupportedTest(object a) { return ((Address)a).Line2; }
        /// <summary>
        /// Does an ordinal, case-sensitive substring test. "Smith, John" with ", " gives true, an
        /// empty b gives true for any string, and a null b throws ArgumentNullException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool SortSupportedTest(object a, object b) { return ((string)a).Contains((string)b); }
        /// <summary>
        /// Splits on any of the chars in b and returns the string[] as object. With
        /// RemoveEmptyEntries, "a,,b" on ',' gives ["a","b"]; with None it gives ["a","","b"]. A
        /// null or empty b splits on whitespace.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object VisitSupportedTest(object a, object b, StringSplitOptions c) { return ((string)a).Split((char[])b, c); }
        /// <summary>
        /// Reads Line3 back from an Address, typed as object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSupportedTest(object a) { return ((Address)a).Line3; }
        /// <summary>
        /// string.Concat treats a null part as empty, so "a", null and "c" give "ac". A non-string
        /// part throws at its cast before anything is joined.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SearchSupportedTest(object a, object b, object c) { return string.Concat((string)a, (string)b, (string)c); }
        /// <summary>
        /// Returns the int result of FillRef on a ContextInitializerAuth.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int SetupSupportedTest(object a) { return ((ContextInitializerAuth)a).FillRef(); }
        /// <summary>
        /// Stores the DateDescriptor on a CustomDate. The cast on param repeats its declared type
        /// and cannot fail, so only the cast of the first argument can throw.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ComputeSupportedTest(object a, global::Telvozo.MyFamilyTree.DateDescriptor param) { ((CustomDate)a).DateDescriptor = (global::Telvozo.MyFamilyTree.DateDescriptor)param; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PushSupportedTest(object a, object b) { ((CustomDate)a).Text = (string)b; }
        /// <summary>
        /// Reads Text from a ContextInitializerAuth as object; ValidateSupportedModel writes the
        /// same property.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object RunSupportedTest(object a) { return ((ContextInitializerAuth)a).Text; }
        /// <summary>
        /// Returns StartDate as a double, unboxed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double FillSupportedTest(object a) { return ((ContextInitializerAuth)a).StartDate; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int PrintSupportedTest(object a) { return ((ContextInitializerAuth)a).NewRef(); }
        /// <summary>
        /// Forwards the double and int unchanged to ChangeItem of this class and returns its result
        /// as object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SelectSupportedTest(double param, int result_start) { return ChangeItem(param, result_start); }
        /// <summary>
        /// Reads EndDate, the same property FindSupportedModel assigns.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double LogoutSupportedTest(object a) { return ((ContextInitializerAuth)a).EndDate; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int SetSupportedTest(object a) { return ((ContextInitializerAuth)a).SortRef(); }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int StartSupportedTest(object a) { return ((CustomDate)a).StartEra; }
        /// <summary>
        /// Uses the params-array overload of string.Format, so b must already be an object[].
        /// "{0}-{1}" takes its first two elements, and a placeholder index past the array length
        /// throws FormatException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ResolveSupportedTest(object a, object b) { return string.Format((string)a, (object[])b); }
        /// <summary>
        /// Uses the two-argument overload: "{0}/{1}" with 3 and 1850 gives "3/1850". A {2} with no
        /// matching argument throws FormatException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object NewSupportedTest(object a, object b, object c) { return string.Format((string)a, b, c); }
        /// <summary>
        /// Uses the single-argument overload, with b as the only value. A null format string throws
        /// ArgumentNullException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ReadSupportedTest(object a, object b) { return string.Format((string)a, b); }
        /// <summary>
        /// This helper and the next four read and write StartMonth, StartEra, EndMonth and EndEra
        /// of a CustomDate as plain ints. The wrappers do no month or era range check.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int MapSupportedTest(object a) { return ((CustomDate)a).StartMonth; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ManageSupportedTest(object a, int v_start) { ((CustomDate)a).StartMonth = v_start; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RemoveSupportedTest(object a, int versionconfig) { ((CustomDate)a).StartEra = versionconfig; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int VerifySupportedTest(object a) { return ((CustomDate)a).EndMonth; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void LoginSupportedTest(object a, int flags_i) { ((CustomDate)a).EndMonth = flags_i; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void WriteSupportedTest(object a, int item_low) { ((CustomDate)a).EndEra = item_low; }
        /// <summary>
        /// Passes the calendar descriptor and the double to
        /// DateConversion.DateHelper.FromFixedDateToCustom and returns the converted date as
        /// object. Both casts repeat the declared parameter types, so neither can fail.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CheckSupportedTest(global::Telvozo.MyFamilyTree.CalendarDescriptor init, double counter) { return global::DateConversion.DateHelper.FromFixedDateToCustom((global::Telvozo.MyFamilyTree.CalendarDescriptor)init, (double)counter); }
        /// <summary>
        /// Returns the int result of InsertWatcher on an InfoFactory. The next two helpers call
        /// FillProduct and CheckProduct on a PrototypeFactory.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int RateSupportedTest(object a) { return ((InfoFactory)a).InsertWatcher(); }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int InstantiateSupportedTest(object a) { return ((PrototypeFactory)a).FillProduct(); }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ForgotSupportedTest(object a) { return ((PrototypeFactory)a).CheckProduct(); }
        /// <summary>
        /// Appends b to the StringBuilder and returns the builder that Append gives back, so
        /// callers can keep chaining. A null b appends nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CalculateSupportedTest(object a, object b) { return ((StringBuilder)a).Append((string)b); }
        /// <summary>
        /// Assigns Note.Text, the counterpart of DefineSupportedTest; a null b leaves Text null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InvokeSupportedTest(object a, object b) { ((Note)a).Text = (string)b; }
    }
}
