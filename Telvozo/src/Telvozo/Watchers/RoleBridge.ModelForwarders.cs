/*
 * Static forwarders that take their receiver as a plain object, cast it to a concrete type (a
 * family-tree model class, a Stream, a BinaryReader, an Encoding, a string, an IEnumerator or an
 * IDisposable) and then read a property, write a property or call a method on it. Setters take the
 * new value as object or int and cast it to the member's type before assigning. Getters return
 * reference results as object and numeric results as int, long or bool, so callers must cast them
 * back. Three methods do no cast at all and pass their arguments unchanged to CallProxy,
 * LoginProxy or SelectProxy of this class. These methods keep no state of their own, so they can
 * be called in any order, and each is marked NoInlining so the JIT keeps it as its own call frame.
 */
namespace Telvozo.Watchers
{
  using Telvozo.MyFamilyTree;
  using System;
  using System.Collections;
  using System.IO;
  using System.Runtime.CompilerServices;
  using System.Text;

  internal partial class RoleBridge
  {
    #region Isolation

    /// <summary>
    /// Reads Date from a RepositoryAuthentication; IncludeSupportedManager is the matching writer
    /// and takes a ThreadStubMap. In every forwarder here that touches a property of the target, a
    /// target of another type throws InvalidCastException and a null target throws
    /// NullReferenceException.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object DeleteSupportedEvent(object target) {
    return ((RepositoryAuthentication)(target)).Date;
    }
    /// <summary>
    /// Returns the result of ChangeAdvisor on a RepositoryAuthentication, typed as object.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object PatchSupportedEvent(object target) {
    return ((RepositoryAuthentication)(target)).ChangeAdvisor();
    }
    /// <summary>
    /// Reads PlaceDetails from a Fact; the Fact's FullAddress is written separately by
    /// CreateSupportedEvent.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object StopSupportedEvent(object target) {
    return (((Fact)(target))).PlaceDetails;
    }
    /// <summary>
    /// Returns the int result of MapAdvisor on a RepositoryAuthentication.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static int ConcatSupportedEvent(object target) {
    return ((RepositoryAuthentication)(target)).MapAdvisor();
    }
    /// <summary>
    /// TestSupportedManager writes Place on RepositoryAuthentication as a string, and this method
    /// reads it back as object. It is not the same member as the int Place on
    /// MerchantAuthentication.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object PostSupportedEvent(object target) {
    return ((RepositoryAuthentication)(target)).Place;
    }
    /// <summary>
    /// Assigns the string value to Description on a Place. A null value passes the string cast
    /// without error, but a value of any other type throws InvalidCastException.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void CompareSupportedEvent(object target, object value) {
    (((Place)(target))).Description = ((string)(value));
    }
    /// <summary>
    /// Reads the int Address of a DicPublisherStub; UpdateSupportedManager writes the same
    /// property.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static int CallSupportedEvent(object target) {
    return ((DicPublisherStub)(target)).Address;
    }
    /// <summary>
    /// Stores an Address value as the FullAddress of a Fact, in the same way CancelSupportedEvent
    /// fills a Person's ContactAddress.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void CreateSupportedEvent(object target, object value) {
    (((Fact)(target))).FullAddress = ((Address)(value));
    }
    /// <summary>
    /// Returns the int result of AssetAdvisor on a DicPublisherStub.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static int InterruptSupportedEvent(object target) {
    return ((DicPublisherStub)(target)).AssetAdvisor();
    }
    /// <summary>
    /// Reads Facts from a Person and returns it untyped, so the caller decides what to cast it to.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object PublishSupportedEvent(object target) {
    return (((Person)(target))).Facts;
    }
    /// <summary>
    /// Reads Story from a Person as object. CalcSupportedEvent expects a Story as its target.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object AddSupportedEvent(object target) {
    return (((Person)(target))).Story;
    }
    /// <summary>
    /// Returns the int result of ResolveServer on a GetterAuthentication.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static int InsertSupportedEvent(object target) {
    return ((GetterAuthentication)(target)).ResolveServer();
    }
    /// <summary>
    /// Sets ImportText on a Story from a string value.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void CalcSupportedEvent(object target, object value) {
    (((Story)(target))).ImportText = ((string)(value));
    }
    /// <summary>
    /// Reads the int Address of a GetterAuthentication.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static int OrderSupportedEvent(object target) {
    return ((GetterAuthentication)(target)).Address;
    }
    /// <summary>
    /// Assigns an Address value as a Person's ContactAddress.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void CancelSupportedEvent(object target, object value) {
    (((Person)(target))).ContactAddress = ((Address)(value));
    }
    /// <summary>
    /// Reads FamilyProperties from a DataCollection as object. The next three forwarders expect a
    /// FamilyProperties target.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object CloneSupportedEvent(object target) {
    return ((DataCollection)(target)).FamilyProperties;
    }
    /// <summary>
    /// Writes HomePersonId from a string; RestartSupportedEvent is its reader.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void EnableSupportedEvent(object target, object value) {
    (((FamilyProperties)(target))).HomePersonId = ((string)(value));
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object RestartSupportedEvent(object target) {
    return (((FamilyProperties)(target))).HomePersonId;
    }
    /// <summary>
    /// Writes CurrentPersonId. Unlike HomePersonId, it only has a setter among these forwarders.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void AwakeSupportedEvent(object target, object value) {
    (((FamilyProperties)(target))).CurrentPersonId = ((string)(value));
    }
    /// <summary>
    /// Reads the int Husband of a MerchantAuthentication; PublishSupportedManager writes it.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static int MoveSupportedEvent(object target) {
    return ((MerchantAuthentication)(target)).Husband;
    }
    /// <summary>
    /// Reads the int Wife of a MerchantAuthentication; StopSupportedManager writes it.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static int ListSupportedEvent(object target) {
    return ((MerchantAuthentication)(target)).Wife;
    }
    /// <summary>
    /// Results of PostDatabase, ResolveDatabase, AddDatabase and MoveDatabase on
    /// MerchantAuthentication come back as object through this forwarder and the similar ones
    /// below.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object DestroySupportedEvent(object target) {
    return ((MerchantAuthentication)(target)).PostDatabase();
    }
    /// <summary>
    /// Reads MerchantAuthentication's int Place, which InterruptSupportedManager writes.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static int PopSupportedEvent(object target) {
    return ((MerchantAuthentication)(target)).Place;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object ExcludeSupportedEvent(object target) {
    return ((MerchantAuthentication)(target)).ResolveDatabase();
    }
    /// <summary>
    /// Removes leading and trailing white space from a string target, so "  Smith " becomes
    /// "Smith". A null target throws NullReferenceException and a non-string target throws
    /// InvalidCastException.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object CustomizeSupportedEvent(object target) {
    return (((string)(target))).Trim();
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object ViewSupportedEvent(object target) {
    return ((MerchantAuthentication)(target)).AddDatabase();
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object InitSupportedEvent(object target) {
    return ((MerchantAuthentication)(target)).MoveDatabase();
    }
    /// <summary>
    /// Returns the bool result of CompareServer on a GetterAuthentication.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool FindSupportedEvent(object target) {
    return ((GetterAuthentication)(target)).CompareServer();
    }
    /// <summary>
    /// Does no cast: target, value and control go straight to CallProxy, so this method by itself
    /// raises nothing for a wrongly typed target.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void UpdateSupportedEvent(object target, object value, ParentChildModifier control) {
    CallProxy(target, value, control);
    }
    /// <summary>
    /// Returns the bool result of DestroyServer on a GetterAuthentication.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool ValidateSupportedEvent(object target) {
    return ((GetterAuthentication)(target)).DestroyServer();
    }
    /// <summary>
    /// Advances any IEnumerator. It returns true while an element is available and false once the
    /// sequence is past its end, so a loop runs while this returns true.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool ReflectSupportedEvent(object target) {
    return ((IEnumerator)(target)).MoveNext();
    }
    /// <summary>
    /// Calls Dispose through the IDisposable interface, so any disposable target works, including
    /// an enumerator advanced by ReflectSupportedEvent.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void ResetSupportedEvent(object target) {
    ((IDisposable)(target)).Dispose();
    }
    /// <summary>
    /// This forwarder and the next two read Month, Year and Day of a ThreadStubMap as ints.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static int IncludeSupportedEvent(object target) {
    return ((ThreadStubMap)(target)).Month;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static int QuerySupportedEvent(object target) {
    return ((ThreadStubMap)(target)).Year;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static int ConnectSupportedEvent(object target) {
    return ((ThreadStubMap)(target)).Day;
    }
    /// <summary>
    /// Sets StartMonth of a CustomDate from v_start; DisableSupportedEvent sets EndMonth from
    /// flags_i.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void TestSupportedEvent(object target, int v_start) {
    (((CustomDate)(target))).StartMonth = v_start;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void DisableSupportedEvent(object target, int flags_i) {
    (((CustomDate)(target))).EndMonth = flags_i;
    }
    /// <summary>
    /// Returns the int result of ValidateServer on an AttributeBridgeID; FlushSupportedEvent does
    /// the same with QueryServer.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static int CollectSupportedEvent(object target) {
    return ((AttributeBridgeID)(target)).ValidateServer();
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static int FlushSupportedEvent(object target) {
    return ((AttributeBridgeID)(target)).QueryServer();
    }
    /// <summary>
    /// Reads up to count bytes from a BinaryReader and returns the array as object. Near the end of
    /// the stream the array is shorter: with 3 bytes left, count 10 yields 3 bytes, and at the end
    /// it is empty. A negative count throws ArgumentOutOfRangeException.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object SortSupportedEvent(object target, int count) {
    return ((BinaryReader)(target)).ReadBytes(count);
    }
    /// <summary>
    /// Returns the stream's Length in bytes, boxed nowhere because the return type is long. A
    /// stream that cannot seek throws NotSupportedException.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static long VisitSupportedEvent(object target) {
    return ((Stream)(target)).Length;
    }
    /// <summary>
    /// Passes target and selection to LoginProxy unchanged and returns its int result.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static int GetSupportedEvent(object target, int selection) {
    return LoginProxy(target, selection);
    }
    /// <summary>
    /// Sets Id on a RequestPredicateLicense from end_info; VerifySupportedEvent reads it back.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SearchSupportedEvent(object target, int end_info) {
    (((RequestPredicateLicense)(target))).Id = end_info;
    }
    /// <summary>
    /// Sets Link on a RequestPredicateLicense.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetupSupportedEvent(object target, int link) {
    (((RequestPredicateLicense)(target))).Link = link;
    }
    /// <summary>
    /// UpdateDatabase, InsertDatabase, CreateDatabase, AssetDatabase and ResetDatabase on
    /// RequestPredicateLicense each take an int through their own forwarder.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void ComputeSupportedEvent(object target, int key_ID) {
    (((RequestPredicateLicense)(target))).UpdateDatabase(key_ID);
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void PushSupportedEvent(object target, int idx_res) {
    (((RequestPredicateLicense)(target))).InsertDatabase(idx_res);
    }
    /// <summary>
    /// Passes target and max_col to SelectProxy unchanged and returns its result as object.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object RunSupportedEvent(object target, int max_col) {
    return SelectProxy(target, max_col);
    }
    /// <summary>
    /// StartDate and EndDate on RequestPredicateLicense take ThreadStubMap values. This method sets
    /// the start and PrintSupportedEvent sets the end.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void FillSupportedEvent(object target, object value) {
    (((RequestPredicateLicense)(target))).StartDate = ((ThreadStubMap)(value));
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void PrintSupportedEvent(object target, object value) {
    (((RequestPredicateLicense)(target))).EndDate = ((ThreadStubMap)(value));
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SelectSupportedEvent(object target, int idx_config) {
    (((RequestPredicateLicense)(target))).CreateDatabase(idx_config);
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void LogoutSupportedEvent(object target, int config_Low) {
    (((RequestPredicateLicense)(target))).AssetDatabase(config_Low);
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetSupportedEvent(object target, int indexOf_setup) {
    (((RequestPredicateLicense)(target))).ResetDatabase(indexOf_setup);
    }
    /// <summary>
    /// Decodes count bytes starting at index with the Encoding target; for example, index 2 and
    /// count 3 on a 10-byte array decode bytes 2 through 4. A null array throws
    /// ArgumentNullException, and a range outside the array throws ArgumentOutOfRangeException.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object StartSupportedEvent(object target, object bytes, int index, int count) {
    return ((Encoding)(target)).GetString(((byte[])(bytes)), index, count);
    }
    /// <summary>
    /// Trims the given characters from both ends of a string, so trimming "--abc-" with '-' gives
    /// "abc". A null or empty char array makes Trim remove white space instead.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object ResolveSupportedEvent(object target, object value) {
    return ((string)(target)).Trim(((char[])(value)));
    }
    /// <summary>
    /// VisitDatabase and StartDatabase on RequestPredicateLicense take their argument cast to
    /// string.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void NewSupportedEvent(object target, object value) {
    (((RequestPredicateLicense)(target))).VisitDatabase(((string)(value)));
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void ReadSupportedEvent(object target, object value) {
    (((RequestPredicateLicense)(target))).StartDatabase(((string)(value)));
    }
    /// <summary>
    /// This forwarder and the next two set City, State and PostalCode on a RequestPredicateLicense.
    /// Only MappingAuthentication also gets a Country setter here.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void MapSupportedEvent(object target, object value) {
    (((RequestPredicateLicense)(target))).City = ((string)(value));
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void ManageSupportedEvent(object target, object value) {
    (((RequestPredicateLicense)(target))).State = ((string)(value));
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void RemoveSupportedEvent(object target, object value) {
    (((RequestPredicateLicense)(target))).PostalCode = ((string)(value));
    }
    /// <summary>
    /// Reads the Id of a RequestPredicateLicense that SearchSupportedEvent sets.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static int VerifySupportedEvent(object target) {
    return ((RequestPredicateLicense)(target)).Id;
    }
    /// <summary>
    /// Returns the stream's current Position. A stream that cannot seek throws
    /// NotSupportedException.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static long LoginSupportedEvent(object target) {
    return ((Stream)(target)).Position;
    }
    /// <summary>
    /// Sets Id on a MappingAuthentication; DefineSupportedManager reads it.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void WriteSupportedEvent(object target, int param_offset) {
    (((MappingAuthentication)(target))).Id = param_offset;
    }
    /// <summary>
    /// Sets Link on a MappingAuthentication.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void CheckSupportedEvent(object target, int config_Z) {
    (((MappingAuthentication)(target))).Link = config_Z;
    }
    /// <summary>
    /// RevertDatabase and SetAdvisor on MappingAuthentication take ints.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void RateSupportedEvent(object target, int no__reference) {
    (((MappingAuthentication)(target))).RevertDatabase(no__reference);
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void InstantiateSupportedEvent(object target, int previous_def) {
    ((MappingAuthentication)(target)).SetAdvisor(previous_def);
    }
    /// <summary>
    /// Sets StartDate on a MappingAuthentication from a ThreadStubMap; CalculateSupportedEvent sets
    /// EndDate.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void ForgotSupportedEvent(object target, object value) {
    (((MappingAuthentication)(target))).StartDate = ((ThreadStubMap)(value));
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void CalculateSupportedEvent(object target, object value) {
    (((MappingAuthentication)(target))).EndDate = ((ThreadStubMap)(value));
    }
    /// <summary>
    /// Sets Phone on a MappingAuthentication from a string.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void InvokeSupportedEvent(object target, object value) {
    (((MappingAuthentication)(target))).Phone = ((string)(value));
    }
    /// <summary>
    /// ConnectAdvisor and PrintAdvisor on MappingAuthentication take their argument cast to string.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void CountSupportedEvent(object target, object value) {
    ((MappingAuthentication)(target)).ConnectAdvisor(((string)(value)));
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void RegisterSupportedEvent(object target, object value) {
    ((MappingAuthentication)(target)).PrintAdvisor(((string)(value)));
    }
    /// <summary>
    /// This forwarder and the next three give a MappingAuthentication City, State, PostalCode and
    /// Country, one string each.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void RevertSupportedEvent(object target, object value) {
    (((MappingAuthentication)(target))).City = ((string)(value));
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void AssetSupportedManager(object target, object value) {
    (((MappingAuthentication)(target))).State = ((string)(value));
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void PrepareSupportedManager(object target, object value) {
    (((MappingAuthentication)(target))).PostalCode = ((string)(value));
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void ChangeSupportedManager(object target, object value) {
    (((MappingAuthentication)(target))).Country = ((string)(value));
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static int DefineSupportedManager(object target) {
    return ((MappingAuthentication)(target)).Id;
    }
    /// <summary>
    /// Moves the stream position and returns the new one. From Begin with offset 100 the result is
    /// 100; from Current at 100 with offset -10 it is 90. A stream that cannot seek throws
    /// NotSupportedException.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static long DeleteSupportedManager(object target, long offset, SeekOrigin origin) {
    return ((Stream)(target)).Seek(offset, origin);
    }
    /// <summary>
    /// Sets Id on a MerchantAuthentication; OrderSupportedManager reads it.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void PatchSupportedManager(object target, int spec_offset) {
    (((MerchantAuthentication)(target))).Id = spec_offset;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void StopSupportedManager(object target, int meaninstance) {
    (((MerchantAuthentication)(target))).Wife = meaninstance;
    }
    /// <summary>
    /// CloneServer, RunDatabase and OrderDatabase on MerchantAuthentication take ints through their
    /// forwarders.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void ConcatSupportedManager(object target, int instance_size) {
    (((MerchantAuthentication)(target))).CloneServer(instance_size);
    }
    /// <summary>
    /// Writes MerchantAuthentication's int Address.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void PostSupportedManager(object target, int instanceX) {
    (((MerchantAuthentication)(target))).Address = instanceX;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void CompareSupportedManager(object target, int column_init) {
    (((MerchantAuthentication)(target))).RunDatabase(column_init);
    }
    /// <summary>
    /// PopDatabase and PrintDatabase on MerchantAuthentication take a ThreadStubMap.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void CallSupportedManager(object target, object value) {
    ((MerchantAuthentication)(target)).PopDatabase(((ThreadStubMap)(value)));
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void CreateSupportedManager(object target, object value) {
    ((MerchantAuthentication)(target)).PrintDatabase(((ThreadStubMap)(value)));
    }
    /// <summary>
    /// Writes the int Place that PopSupportedEvent reads.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void InterruptSupportedManager(object target, int sumv) {
    (((MerchantAuthentication)(target))).Place = sumv;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void PublishSupportedManager(object target, int indexinit) {
    (((MerchantAuthentication)(target))).Husband = indexinit;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void AddSupportedManager(object target, int v_high) {
    (((MerchantAuthentication)(target))).OrderDatabase(v_high);
    }
    /// <summary>
    /// ConnectDatabase and PrepareDatabase on MerchantAuthentication take their argument cast to
    /// string.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void InsertSupportedManager(object target, object value) {
    (((MerchantAuthentication)(target))).ConnectDatabase(((string)(value)));
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void CalcSupportedManager(object target, object value) {
    (((MerchantAuthentication)(target))).PrepareDatabase(((string)(value)));
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static int OrderSupportedManager(object target) {
    return ((MerchantAuthentication)(target)).Id;
    }
    /// <summary>
    /// Sets Id on an InvocationPredicateProperty; AwakeSupportedManager reads it, and
    /// CloneSupportedManager sets Link.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void CancelSupportedManager(object target, int first_Z) {
    (((InvocationPredicateProperty)(target))).Id = first_Z;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void CloneSupportedManager(object target, int index_i) {
    (((InvocationPredicateProperty)(target))).Link = index_i;
    }
    /// <summary>
    /// FillAdvisor and CalculateAdvisor on InvocationPredicateProperty take their argument cast to
    /// string.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void EnableSupportedManager(object target, object value) {
    ((InvocationPredicateProperty)(target)).FillAdvisor(((string)(value)));
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void RestartSupportedManager(object target, object value) {
    ((InvocationPredicateProperty)(target)).CalculateAdvisor(((string)(value)));
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static int AwakeSupportedManager(object target) {
    return ((InvocationPredicateProperty)(target)).Id;
    }
    /// <summary>
    /// Sets Id on a TestsStubService; CustomizeSupportedManager reads it, and ListSupportedManager
    /// sets Link.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void MoveSupportedManager(object target, int positionv) {
    (((TestsStubService)(target))).Id = positionv;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void ListSupportedManager(object target, int min_item) {
    (((TestsStubService)(target))).Link = min_item;
    }
    /// <summary>
    /// CustomizeDatabase and FillDatabase on TestsStubService take ints; CalculateDatabase takes a
    /// string.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void DestroySupportedManager(object target, int size_asset) {
    (((TestsStubService)(target))).CustomizeDatabase(size_asset);
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void PopSupportedManager(object target, int flags_ident) {
    (((TestsStubService)(target))).FillDatabase(flags_ident);
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void ExcludeSupportedManager(object target, object value) {
    (((TestsStubService)(target))).CalculateDatabase(((string)(value)));
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static int CustomizeSupportedManager(object target) {
    return ((TestsStubService)(target)).Id;
    }
    /// <summary>
    /// Sets Id on a DicPublisherStub; DisableSupportedManager reads it, and InitSupportedManager
    /// sets Link.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void ViewSupportedManager(object target, int spec) {
    (((DicPublisherStub)(target))).Id = spec;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void InitSupportedManager(object target, int item_high) {
    (((DicPublisherStub)(target))).Link = item_high;
    }
    /// <summary>
    /// LogoutAdvisor and SelectAdvisor on DicPublisherStub take ints.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void FindSupportedManager(object target, int nextspec) {
    (((DicPublisherStub)(target))).LogoutAdvisor(nextspec);
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void UpdateSupportedManager(object target, int column_value) {
    (((DicPublisherStub)(target))).Address = column_value;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void ValidateSupportedManager(object target, int size_info) {
    ((DicPublisherStub)(target)).SelectAdvisor(size_info);
    }
    /// <summary>
    /// ForgotAdvisor and LoginAdvisor on RepositoryAuthentication take ints.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void ReflectSupportedManager(object target, int identlength) {
    (((RepositoryAuthentication)(target))).ForgotAdvisor(identlength);
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void ResetSupportedManager(object target, int ID_info) {
    (((RepositoryAuthentication)(target))).LoginAdvisor(ID_info);
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void IncludeSupportedManager(object target, object value) {
    (((RepositoryAuthentication)(target))).Date = ((ThreadStubMap)(value));
    }
    /// <summary>
    /// StartAdvisor and InvokeAdvisor on RepositoryAuthentication take their argument cast to
    /// string.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void QuerySupportedManager(object target, object value) {
    ((RepositoryAuthentication)(target)).StartAdvisor(((string)(value)));
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void ConnectSupportedManager(object target, object value) {
    ((RepositoryAuthentication)(target)).InvokeAdvisor(((string)(value)));
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void TestSupportedManager(object target, object value) {
    (((RepositoryAuthentication)(target))).Place = ((string)(value));
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static int DisableSupportedManager(object target) {
    return ((DicPublisherStub)(target)).Id;
    }
    /// <summary>
    /// Sets StartDate on a CodeIssuer from a ThreadStubMap; FlushSupportedManager sets EndDate.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void CollectSupportedManager(object target, object value) {
    (((CodeIssuer)(target))).StartDate = ((ThreadStubMap)(value));
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void FlushSupportedManager(object target, object value) {
    (((CodeIssuer)(target))).EndDate = ((ThreadStubMap)(value));
    }
    /// <summary>
    /// Sets Level on a CodeIssuer from a string.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SortSupportedManager(object target, object value) {
    (((CodeIssuer)(target))).Level = ((string)(value));
    }
    /// <summary>
    /// Passes a string to InitMock on a CodeIssuer.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void VisitSupportedManager(object target, object value) {
    (((CodeIssuer)(target))).InitMock(((string)(value)));
    }
    #endregion
  }

}
