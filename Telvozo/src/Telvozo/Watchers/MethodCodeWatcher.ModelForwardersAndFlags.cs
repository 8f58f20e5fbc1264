/*
 * Gathers static one-line forwarders that take loosely typed object arguments and cast them to a
 * concrete type. The targets are family-tree model classes such as Author, Address, CustomDate,
 * Fact and Place, or strings, collections, text writers and GEDCOM readers. Each forwarder then
 * performs one property access or one library call. Because callers pass plain objects, every type
 * check happens at the cast: a wrong type throws InvalidCastException, while a null passes the
 * cast and then fails on member access unless the called method accepts null. Each forwarder is
 * marked NoInlining, and a nested SerializerParamWorker holds two strings and two flags that some
 * forwarders set and read.
 */
using System.Runtime.CompilerServices;
using Telvozo.Stubs;
namespace Telvozo.Watchers
{
    internal partial class MethodCodeWatcher
    {
        /// <summary>
        /// Setters here take the target object in a and the new value in b, so swapping the two
        /// arguments fails at the cast instead of assigning the wrong value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] internal static void IncludeSupportedPool(object a, object b) { ((MyFamilyTree.Author)a).Name = (string)b; }
        /// <summary>
        /// Casts b to Address and hands it to the FullAddress setter; a null b passes the cast
        /// unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] internal static void QuerySupportedPool(object a, object b) { ((MyFamilyTree.Author)a).FullAddress = (MyFamilyTree.Address)b; }
        [MethodImpl(MethodImplOptions.NoInlining)] internal static void ConnectSupportedPool(object a, object b) { ((MyFamilyTree.Address)a).Line1 = (string)b; }
        /// <summary>
        /// Getter paired with ConnectSupportedPool; Line1 comes back boxed as object, so callers
        /// cast it back to string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object TestSupportedPool(object a) { return ((MyFamilyTree.Address)a).Line1; }
        /// <summary>
        /// Concatenates the three strings in order; string concatenation treats null as empty, so
        /// ("12", null, "B") gives "12B" rather than throwing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object DisableSupportedPool(object a, object b, object c) { return (string)a + (string)b + (string)c; }
        [MethodImpl(MethodImplOptions.NoInlining)] internal static void CollectSupportedPool(object a, object b) { ((MyFamilyTree.Address)a).Line2 = (string)b; }
        [MethodImpl(MethodImplOptions.NoInlining)] internal static void FlushSupportedPool(object a, object b) { ((MyFamilyTree.Address)a).City = (string)b; }
        [MethodImpl(MethodImplOptions.NoInlining)] internal static void SortSupportedPool(object a, object b) { ((MyFamilyTree.Address)a).State = (string)b; }
        [MethodImpl(MethodImplOptions.NoInlining)] internal static void VisitSupportedPool(object a, object b) { ((MyFamilyTree.Address)a).PostalCode = (string)b; }
        [MethodImpl(MethodImplOptions.NoInlining)] internal static void GetSupportedPool(object a, object b) { ((MyFamilyTree.Address)a).Country = (string)b; }
        [MethodImpl(MethodImplOptions.NoInlining)] internal static void SearchSupportedPool(object a, object b) { ((MyFamilyTree.Address)a).Phone = (string)b; }
        /// <summary>
        /// Ordinal, case-sensitive substring test: "Main St".Contains("st") is false, a null b
        /// throws ArgumentNullException and a null a throws NullReferenceException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] internal static bool SetupSupportedPool(object a, object b) { return ((string)a).Contains((string)b); }
        /// <summary>
        /// Split with caller-chosen options: with RemoveEmptyEntries, "a,,b" split on ',' yields
        /// ["a","b"], while None yields ["a","","b"], the same as RateSupportedPool.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object ComputeSupportedPool(object a, object b, System.StringSplitOptions c) { return ((string)a).Split(((char[])b), c); }
        /// <summary>
        /// Reads Line2; FillSupportedPool and PrintSupportedPool are the matching getter and setter
        /// for Line3.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object PushSupportedPool(object a) { return ((MyFamilyTree.Address)a).Line2; }
        /// <summary>
        /// True for null, "" and whitespace-only text such as "  ", whereas LoginSupportedMessage
        /// returns false for "  ".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] internal static bool RunSupportedPool(object a) { return string.IsNullOrWhiteSpace((string)a); }
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object FillSupportedPool(object a) { return ((MyFamilyTree.Address)a).Line3; }
        [MethodImpl(MethodImplOptions.NoInlining)] internal static void PrintSupportedPool(object a, object b) { ((MyFamilyTree.Address)a).Line3 = (string)b; }
        /// <summary>
        /// StartsWith(string) uses the current culture and is case-sensitive, so "abt 1900" does
        /// not start with "ABT"; a null prefix throws ArgumentNullException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] internal static bool SelectSupportedPool(object a, object b) { return ((string)a).StartsWith((string)b); }
        /// <summary>
        /// Stores param as the CustomDate's DateDescriptor; SetSupportedPool and MapSupportedPool
        /// write its Text and StartMonth, and LoginSupportedPool reads Text back.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] internal static void LogoutSupportedPool(object a, MyFamilyTree.DateDescriptor param) { ((MyFamilyTree.CustomDate)a).DateDescriptor = param; }
        [MethodImpl(MethodImplOptions.NoInlining)] internal static void SetSupportedPool(object a, object b) { ((MyFamilyTree.CustomDate)a).Text = (string)b; }
        /// <summary>
        /// Strips any run of the given characters from the end only: "Smith.," with ['.', ',']
        /// gives "Smith"; a null or empty array trims trailing whitespace instead.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object StartSupportedPool(object a, object b) { return ((string)a).TrimEnd(((char[])b)); }
        /// <summary>
        /// Length on a null string throws NullReferenceException, so a possibly missing value needs
        /// a LoginSupportedMessage check first.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] internal static int ResolveSupportedPool(object a) { return ((string)a).Length; }
        /// <summary>
        /// Substring(start, length): "ABT 1900" with 4 and 4 gives "1900"; a negative value, or
        /// start plus length beyond Length, throws ArgumentOutOfRangeException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object NewSupportedPool(object a, int b, int c) { return ((string)a).Substring(b, c); }
        /// <summary>
        /// Parses with the current culture: "1900" gives 1900, "19a0" throws FormatException,
        /// "3000000000" throws OverflowException and null throws ArgumentNullException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] internal static int ReadSupportedPool(object a) { return int.Parse((string)a); }
        /// <summary>
        /// No range check happens here, so a value such as 13 reaches the StartMonth setter as is.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] internal static void MapSupportedPool(object a, int v_start) { ((MyFamilyTree.CustomDate)a).StartMonth = v_start; }
        /// <summary>
        /// Passes the object to GedcomDateFormatter.Write and returns its result uncast.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object ManageSupportedPool(object a) { return global::MyFamilyTree.Properties.GedcomDateFormatter.Write(a); }
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object RemoveSupportedPool() { return MyFamilyTreeLocalization.LocalizationManager.CurrentUICulture; }
        /// <summary>
        /// The culture's TextInfo supplies the casing rules that CheckSupportedPool applies.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object VerifySupportedPool(object a) { return ((System.Globalization.CultureInfo)a).TextInfo; }
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object LoginSupportedPool(object a) { return ((MyFamilyTree.CustomDate)a).Text; }
        /// <summary>
        /// Invariant lower-casing ignores the current culture, so "INDIANA" gives "indiana" on any
        /// machine.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object WriteSupportedPool(object a) { return ((string)a).ToLowerInvariant(); }
        /// <summary>
        /// ToTitleCase leaves words written wholly in capitals unchanged, so "JOHN SMITH" stays as
        /// is; lowering it first with WriteSupportedPool gives "john smith", which then becomes
        /// "John Smith".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object CheckSupportedPool(object a, object b) { return ((System.Globalization.TextInfo)a).ToTitleCase((string)b); }
        /// <summary>
        /// Split without options keeps empty entries: "a,,b" on ',' gives three parts, the middle
        /// one empty.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object RateSupportedPool(object a, object b) { return ((string)a).Split(((char[])b)); }
        /// <summary>
        /// Description getter; ForgotSupportedPool is its setter.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object InstantiateSupportedPool(object a) { return ((MyFamilyTree.Place)a).Description; }
        [MethodImpl(MethodImplOptions.NoInlining)] internal static void ForgotSupportedPool(object a, object b) { ((MyFamilyTree.Place)a).Description = (string)b; }
        [MethodImpl(MethodImplOptions.NoInlining)] internal static void CalculateSupportedPool(object a, bool isparam) { ((MyFamilyTree.Name)a).IsInitialized = isparam; }
        /// <summary>
        /// Both arguments go untyped to GedcomValueParser.ParseGedcomName; this wrapper adds no
        /// cast or check of its own.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] internal static void InvokeSupportedPool(object a, object b) { global::MyFamilyTree.Messages.GedcomValueParser.ParseGedcomName(a, b); }
        /// <summary>
        /// Append returns the same StringBuilder it was called on, so results can be chained; a
        /// null string appends nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object CountSupportedPool(object a, object b) { return ((System.Text.StringBuilder)a).Append((string)b); }
        [MethodImpl(MethodImplOptions.NoInlining)] internal static void RegisterSupportedPool(object a, object b) { ((MyFamilyTree.Note)a).Text = (string)b; }
        /// <summary>
        /// Fact setters take the Fact in a; DeleteSupportedMessage and ConcatSupportedMessage read
        /// FactDate and Tag back.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] internal static void RevertSupportedPool(object a, object b) { ((MyFamilyTree.Fact)a).Tag = (string)b; }
        [MethodImpl(MethodImplOptions.NoInlining)] internal static void AssetSupportedMessage(object a, object b) { ((MyFamilyTree.Fact)a).Details = (string)b; }
        [MethodImpl(MethodImplOptions.NoInlining)] internal static void PrepareSupportedMessage(object a, MyFamilyTree.FactType last) { ((MyFamilyTree.Fact)a).FactType = last; }
        /// <summary>
        /// Returns the result of the class's ConnectFilter; PatchSupportedMessage and
        /// InterruptSupportedMessage do the same for AddFilter and RegisterFilter.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object ChangeSupportedMessage() { return ConnectFilter(); }
        [MethodImpl(MethodImplOptions.NoInlining)] internal static void DefineSupportedMessage(object a, object b) { ((MyFamilyTree.Fact)a).FactDate = (MyFamilyTree.CustomDate)b; }
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object DeleteSupportedMessage(object a) { return ((MyFamilyTree.Fact)a).FactDate; }
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object PatchSupportedMessage() { return AddFilter(); }
        [MethodImpl(MethodImplOptions.NoInlining)] internal static void StopSupportedMessage(object a, object b) { ((MyFamilyTree.Fact)a).PlaceDetails = (MyFamilyTree.Place)b; }
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object ConcatSupportedMessage(object a) { return ((MyFamilyTree.Fact)a).Tag; }
        [MethodImpl(MethodImplOptions.NoInlining)] internal static void PostSupportedMessage(object a, object b) { ((MyFamilyTree.Fact)a).CustomFactTag = (string)b; }
        /// <summary>
        /// Maps an integer token to a runtime type handle through DispatcherStubMap;
        /// CallSupportedMessage then turns that handle into a Type with Type.GetTypeFromHandle, so
        /// the two run in that order.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] internal static System.RuntimeTypeHandle CompareSupportedMessage(int token) { return Maps.DispatcherStubMap.LoginFailureUtils(token); }
        [MethodImpl(MethodImplOptions.NoInlining)] internal static System.Type CallSupportedMessage(System.RuntimeTypeHandle a) { return System.Type.GetTypeFromHandle(a); }
        /// <summary>
        /// Builds argument metadata for a C# dynamic call site from flags and a name; a null name
        /// denotes an unnamed argument.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object CreateSupportedMessage(Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags a, object b) { return Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo.Create(a, (string)b); }
        [MethodImpl(MethodImplOptions.NoInlining)] internal static MyFamilyTree.LDSTempleCode InterruptSupportedMessage() { return RegisterFilter(); }
        /// <summary>
        /// Creates a runtime binder that converts a dynamic value to type b, with c as the context
        /// type used for accessibility checks.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object PublishSupportedMessage(Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags a, System.Type b, System.Type c) { return Microsoft.CSharp.RuntimeBinder.Binder.Convert(a, b, c); }
        /// <summary>
        /// These forwarders write SerializerParamWorker state: AddBase stores a string, while
        /// SearchBase and RegisterBase set the two flags that ListSupportedMessage and
        /// AwakeSupportedMessage read back.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] internal static void AddSupportedMessage(object a, object b) { ((SerializerParamWorker)a).AddBase((string)b); }
        [MethodImpl(MethodImplOptions.NoInlining)] internal static void InsertSupportedMessage(object a, bool isres) { ((SerializerParamWorker)a).SearchBase(isres); }
        [MethodImpl(MethodImplOptions.NoInlining)] internal static void CalcSupportedMessage(object a, bool isconfig) { ((SerializerParamWorker)a).RegisterBase(isconfig); }
        /// <summary>
        /// Invariant upper-casing, so "birt" gives "BIRT" whatever the current culture.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object OrderSupportedMessage(object a) { return ((string)a).ToUpperInvariant(); }
        /// <summary>
        /// Calls one StructGetter method and returns its result unchanged, as do the two forwarders
        /// after it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object CancelSupportedMessage(object a) { return ((StructGetter)a).CalculateBase(); }
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object CloneSupportedMessage(object a) { return ((StructGetter)a).InstantiateBase(); }
        [MethodImpl(MethodImplOptions.NoInlining)] internal static bool EnableSupportedMessage(object a) { return ((StructGetter)a).IncludeBase(); }
        /// <summary>
        /// Passes five arguments, one typed as SpouseModifier, straight to ExcludeFilter;
        /// MoveSupportedMessage does the same with a ParentChildModifier into SearchFilter.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] internal static void RestartSupportedMessage(object a, object b, object c, MyFamilyTree.SpouseModifier ivk2, object d) { ExcludeFilter(a, b, c, ivk2, d); }
        [MethodImpl(MethodImplOptions.NoInlining)] internal static bool AwakeSupportedMessage(object a) { return ((SerializerParamWorker)a).DefineBase(); }
        [MethodImpl(MethodImplOptions.NoInlining)] internal static void MoveSupportedMessage(object a, object b, MyFamilyTree.ParentChildModifier res) { SearchFilter(a, b, res); }
        [MethodImpl(MethodImplOptions.NoInlining)] internal static bool ListSupportedMessage(object a) { return ((SerializerParamWorker)a).ExcludeBase(); }
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object DestroySupportedMessage(object a) { return ((MyFamilyTree.AgeAtEvent)a).PersonId; }
        [MethodImpl(MethodImplOptions.NoInlining)] internal static void PopSupportedMessage(object a, object b) { ((MyFamilyTree.AgeAtEvent)a).PersonId = (string)b; }
        /// <summary>
        /// MoveNext and Dispose are the two steps of walking a non-generic enumerator: call
        /// MoveNext until it returns false, then Dispose it; the IDisposable cast throws
        /// InvalidCastException if the enumerator does not implement that interface.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] internal static bool ExcludeSupportedMessage(object a) { return ((System.Collections.IEnumerator)a).MoveNext(); }
        [MethodImpl(MethodImplOptions.NoInlining)] internal static void CustomizeSupportedMessage(object a) { ((System.IDisposable)a).Dispose(); }
        /// <summary>
        /// Returns the result of GetSpouseRelationship for the two persons uncast;
        /// InitSupportedMessage and FindSupportedMessage read its LDSFacts and Facts.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object ViewSupportedMessage(object a, object b) { return ((MyFamilyTree.Person)a).GetSpouseRelationship((MyFamilyTree.Person)b); }
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object InitSupportedMessage(object a) { return ((MyFamilyTree.SpouseRelationship)a).LDSFacts; }
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object FindSupportedMessage(object a) { return ((MyFamilyTree.SpouseRelationship)a).Facts; }
        /// <summary>
        /// Each Clear forwarder casts to one exact collection type, so a dictionary with other type
        /// arguments fails the cast even though it also has Clear.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] internal static void UpdateSupportedMessage(object a) { ((System.Collections.Generic.Dictionary<string, string>)a).Clear(); }
        [MethodImpl(MethodImplOptions.NoInlining)] internal static void ValidateSupportedMessage(object a) { ((System.Collections.Generic.Dictionary<string, SerializerParamWorker>)a).Clear(); }
        [MethodImpl(MethodImplOptions.NoInlining)] internal static void ReflectSupportedMessage(object a) { ((System.Collections.Generic.Dictionary<string, ProductServiceFactory>)a).Clear(); }
        [MethodImpl(MethodImplOptions.NoInlining)] internal static void ResetSupportedMessage(object a) { ((System.Collections.Generic.List<StructGetter>)a).Clear(); }
        [MethodImpl(MethodImplOptions.NoInlining)] internal static void IncludeSupportedMessage(object a) { ((System.Collections.Generic.Stack<string>)a).Clear(); }
        /// <summary>
        /// Disposes the stream; text writers are closed through GetSupportedMessage instead.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] internal static void QuerySupportedMessage(object a) { ((System.IO.Stream)a).Dispose(); }
        /// <summary>
        /// Closes the static GedcomEncodingChecker held by Dispatcher, the same object that
        /// VerifySupportedMessage reads from with ReadString.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] internal static void ConnectSupportedMessage() { Dispatcher.GedcomEncodingChecker.Close(); }
        /// <summary>
        /// Returns the next line from the GedcomStringReader; CollectSupportedMessage hands a line
        /// to GedcomLineBase.Parse and returns its bool result.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object TestSupportedMessage(object a) { return ((MyFamilyTree.GedcomStringReader)a).ReadLine(); }
        [MethodImpl(MethodImplOptions.NoInlining)] internal static void DisableSupportedMessage(object a) { CancelFilter(a); }
        [MethodImpl(MethodImplOptions.NoInlining)] internal static bool CollectSupportedMessage(object a, object b) { return ((Authentication.GedcomLineBase)a).Parse((string)b); }
        /// <summary>
        /// Reports the byte reader's EndOfStream flag; RemoveSupportedMessage reads its Position as
        /// a long.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] internal static bool FlushSupportedMessage(object a) { return ((MyFamilyTree.GedcomByteReader)a).EndOfStream; }
        /// <summary>
        /// The resource getters from here on return localized strings from the Resources class,
        /// which the forwarders below write to a TextWriter.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object SortSupportedMessage() { return MyFamilyTreeLocalization.Properties.Resources.Gedcom_NoIssuesDetected; }
        [MethodImpl(MethodImplOptions.NoInlining)] internal static void VisitSupportedMessage(object a, object b) { ((System.IO.TextWriter)a).WriteLine((string)b); }
        [MethodImpl(MethodImplOptions.NoInlining)] internal static void GetSupportedMessage(object a) { ((System.IO.TextWriter)a).Close(); }
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object SearchSupportedMessage() { return System.Text.Encoding.UTF8; }
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object SetupSupportedMessage() { return MyFamilyTreeLocalization.Properties.Resources.Gedcom_ImportLog; }
        /// <summary>
        /// DateTime.Now gives local time, so the value depends on the machine's time zone.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] internal static System.DateTime ComputeSupportedMessage() { return System.DateTime.Now; }
        /// <summary>
        /// WriteLine with no arguments writes only the line terminator, producing a blank line.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] internal static void PushSupportedMessage(object a) { ((System.IO.TextWriter)a).WriteLine(); }
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object RunSupportedMessage() { return MyFamilyTreeLocalization.Properties.Resources.Gedcom_FileInformation; }
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object FillSupportedMessage() { return MyFamilyTreeLocalization.Properties.Resources.Gedcom_Encoding; }
        /// <summary>
        /// Returns EncodingNameTable's name for the encoding object passed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object PrintSupportedMessage(object a) { return EncodingNameTable.NameOfEncoding(a); }
        [MethodImpl(MethodImplOptions.NoInlining)] internal static bool SelectSupportedMessage(object a) { return ((MyFamilyTree.GedcomFileInfo)a).IsEncodingUncertain; }
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object LogoutSupportedMessage() { return MyFamilyTreeLocalization.Properties.Resources.Gedcom_Uncertain; }
        /// <summary>
        /// Formats a single argument into the pattern: "Encoding: {0}" with "UTF-8" gives
        /// "Encoding: UTF-8"; a null pattern throws ArgumentNullException and a "{1}" placeholder
        /// throws FormatException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object SetSupportedMessage(object a, object b) { return string.Format((string)a, b); }
        /// <summary>
        /// Writes one formatted line from three arguments, so "{0} {1} {2}" with "a", "b", "c"
        /// writes "a b c"; ReadSupportedMessage is the two-argument form.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] internal static void StartSupportedMessage(object a, object b, object c, object d, object e) { ((System.IO.TextWriter)a).WriteLine((string)b, c, d, e); }
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object ResolveSupportedMessage() { return MyFamilyTreeLocalization.Properties.Resources.Gedcom_Version; }
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object NewSupportedMessage(object a) { return ((MyFamilyTree.GedcomFileInfo)a).Version; }
        [MethodImpl(MethodImplOptions.NoInlining)] internal static void ReadSupportedMessage(object a, object b, object c, object d) { ((System.IO.TextWriter)a).WriteLine((string)b, c, d); }
        /// <summary>
        /// Calls ContextPublisherStub.VerifyFailureUtils, the same call SerializerParamWorker makes
        /// from its constructor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] internal static void MapSupportedMessage() { ContextPublisherStub.VerifyFailureUtils(); }
        [MethodImpl(MethodImplOptions.NoInlining)] internal static long RemoveSupportedMessage(object a) { return ((MyFamilyTree.GedcomByteReader)a).Position; }
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object VerifySupportedMessage(long setupend) { return Dispatcher.GedcomEncodingChecker.ReadString(setupend); }
        /// <summary>
        /// True only for null or "", so "  " counts as present here but as empty to
        /// RunSupportedPool.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] internal static bool LoginSupportedMessage(object a) { return string.IsNullOrEmpty((string)a); }

        /// <summary>
        /// Note-bearing model object that carries two strings and two flags, read and written
        /// through the getter and setter pairs below.
        /// </summary>
        private class SerializerParamWorker : MyFamilyTree.ObjectBaseWithNote
        {
            /// <summary>
            /// Null until AddBase stores a value; RestartBase returns it.
            /// </summary>
            private string prototypeGetter;
            [MethodImpl(MethodImplOptions.NoInlining)]
            [SpecialName]
            public string RestartBase() { return prototypeGetter; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            [SpecialName]
            public void AddBase(string instance) { prototypeGetter = instance; }
            /// <summary>
            /// Null until MoveBase stores a value; NewBase returns it.
            /// </summary>
            private string predicateGetter;
            [MethodImpl(MethodImplOptions.NoInlining)]
            [SpecialName]
            public string NewBase() { return predicateGetter; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            [SpecialName]
            public void MoveBase(string key) { predicateGetter = key; }
            /// <summary>
            /// False until RegisterBase sets it; DefineBase returns it, and AwakeSupportedMessage
            /// reads it through DefineBase.
            /// </summary>
            private bool _InvocationGetter;
            [MethodImpl(MethodImplOptions.NoInlining)]
            [SpecialName]
            public bool DefineBase() { return _InvocationGetter; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            [SpecialName]
            public void RegisterBase(bool isconfig) { _InvocationGetter = isconfig; }
            /// <summary>
            /// False until SearchBase sets it; ExcludeBase returns it to ListSupportedMessage.
            /// </summary>
            private bool _ProcessGetter;
            [MethodImpl(MethodImplOptions.NoInlining)]
            [SpecialName]
            public bool ExcludeBase() { return _ProcessGetter; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            [SpecialName]
            public void SearchBase(bool isres) { _ProcessGetter = isres; }
            /// <summary>
            /// base() runs first, so the ObjectBaseWithNote part is constructed before
            /// CalcFailureSpecification is called.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public SerializerParamWorker() : base() { CalcFailureSpecification(); }

            /// <summary>
            /// Returns the constant true without touching any state; InsertFailureSpecification is
            /// the constant-false counterpart.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool AddFailureSpecification() { return true; }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool InsertFailureSpecification() { return false; }

            /// <summary>
            /// Static, so the constructor and MapSupportedMessage can both reach VerifyFailureUtils
            /// through a call like this without any instance state.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void CalcFailureSpecification() { ContextPublisherStub.VerifyFailureUtils(); }
        }
    }
}
