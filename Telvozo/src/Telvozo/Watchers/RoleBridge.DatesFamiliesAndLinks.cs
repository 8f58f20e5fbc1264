/*
 * Defines plain data holders nested in RoleBridge: ThreadStubMap keeps three integers named Year,
 * Month and Day, and MerchantAuthentication and RequestPredicateLicense keep integers and strings
 * plus references to ThreadStubMap objects. Every value is read and written through either a
 * property or a pair of differently named get and set methods that share one backing field, and no
 * setter checks or changes what it stores. Each constructor first calls
 * Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils through a static helper and then hands the
 * new instance to a second static helper. Every accessor carries MethodImplOptions.NoInlining, so
 * the JIT keeps each one as a real call.
 */
namespace Telvozo.Watchers
{
    partial class RoleBridge
    {
        partial class GetterAuthentication { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
[System.Runtime.CompilerServices.SpecialName]        public bool CompareServer() {
            // CompareServer reads setterAuthentication and LogoutServer writes it, so the two act
            // as one boolean property; they share no state with DestroyServer and ViewServer.
            return setterAuthentication;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
[System.Runtime.CompilerServices.SpecialName]        public void LogoutServer(bool value) {
            // The value is stored as given with no check, so LogoutServer(true) followed by
            // CompareServer() returns true.
            setterAuthentication = value;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
[System.Runtime.CompilerServices.SpecialName]        public bool DestroyServer() {
            // DestroyServer and ViewServer form a second, separate flag over
            // _ComparatorAuthentication, so ViewServer(false) leaves what CompareServer returns
            // unchanged.
            return _ComparatorAuthentication;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
[System.Runtime.CompilerServices.SpecialName]        public void ViewServer(bool value) {
            _ComparatorAuthentication = value;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
public GetterAuthentication() {
// The order matters: VerifyFailureUtils runs before the object is handed to PushFailureTests, and
// if it throws, construction fails and the caller never gets the instance.
ComputeFailureTests();
PushFailureTests(this);}

/// <summary>
/// The instance is typed only as object and the body is empty, so passing this here leaves the new
/// object's fields as they were.
/// </summary>
internal static void PushFailureTests(object instance)
{
}
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
 internal static bool SearchFailureTests() {
// Returns the constant true without reading any state, and SetupFailureTests below returns the
// constant false the same way.
return true;}
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
 internal static bool SetupFailureTests() {
return false;}
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
 internal static void ComputeFailureTests() {
// This is static, so VerifyFailureUtils runs once for each object that is built, not once per
// class.
Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();}}
        partial class ThreadStubMap {
/// <summary>
/// Year, Month and Day each keep their own int with no range check or cross-check, so Month = 13 or
/// Day = 0 is stored exactly as given and read back unchanged.
/// </summary>
public int Year { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
get { return m_Year; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
set { m_Year = value; } }
        /// <summary>
        /// The int fields start at 0, so a new ThreadStubMap reads 0, 0, 0 until its properties are
        /// set.
        /// </summary>
        int m_Year;
public int Month { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
get { return m_Month; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
set { m_Month = value; } }
        int m_Month;
public int Day { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
get { return m_Day; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
set { m_Day = value; } }
        int m_Day;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
public ThreadStubMap() {
// Same sequence as in the other constructors here: VerifyFailureUtils runs first, then the
// instance goes to SelectFailureTests, whose body is empty.
PrintFailureTests();
SelectFailureTests(this);}

internal static void SelectFailureTests(object instance)
{
}
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
 internal static bool RunFailureTests() {
// Returns the constant true, and FillFailureTests below returns false; neither one reads any Year,
// Month or Day value.
return true;}
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
 internal static bool FillFailureTests() {
return false;}
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
 internal static void PrintFailureTests() {
// Delegates straight to ContextPublisherStub.VerifyFailureUtils, and any exception it throws
// passes through to the constructor.
Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();}}
        partial class AttributeBridgeID { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
[System.Runtime.CompilerServices.SpecialName]        public int ValidateServer() {
            // ValidateServer reads and ChangeServer writes the same m_ValidateValue, so
            // ChangeServer(5) followed by ValidateServer() returns 5.
            return m_ValidateValue;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
[System.Runtime.CompilerServices.SpecialName]        public void ChangeServer(int value) {
            m_ValidateValue = value;
        }
        int m_ValidateValue;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
[System.Runtime.CompilerServices.SpecialName]        public int QueryServer() {
            // QueryServer reads m_QueryValue, and ConcatServer replaces that value instead of
            // combining it with the old one, so ConcatServer(3) then ConcatServer(4) leaves
            // QueryServer() at 4.
            return m_QueryValue;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
[System.Runtime.CompilerServices.SpecialName]        public void ConcatServer(int value) {
            m_QueryValue = value;
        }
        int m_QueryValue;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
public AttributeBridgeID() {
// VerifyFailureUtils runs before ResolveFailureTests gets the instance, and both fields keep their
// default of 0 afterwards.
StartFailureTests();
ResolveFailureTests(this);}

internal static void ResolveFailureTests(object instance)
{
}
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
 internal static bool LogoutFailureTests() {
// Returns the constant true, and SetFailureTests below returns false; neither depends on any
// AttributeBridgeID field.
return true;}
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
 internal static bool SetFailureTests() {
return false;}
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
 internal static void StartFailureTests() {
// Delegates to ContextPublisherStub.VerifyFailureUtils, which is the only outside call this class
// makes.
Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();}}
        partial class MerchantAuthentication {
/// <summary>
/// Id, Wife, Husband, Address and Place are all plain ints, and no code here checks whether one of
/// them matches the Id of another object.
/// </summary>
public int Id { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
get { return m_Id; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
set { m_Id = value; } }
        int m_Id;
public int Wife { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
get { return m_Wife; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
set { m_Wife = value; } }
        int m_Wife;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
[System.Runtime.CompilerServices.SpecialName]        public int ForgotServer() {
            // ForgotServer and CloneServer share m_ForgotValue; CloneServer only stores the int it
            // receives and creates no copy of anything.
            return m_ForgotValue;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
[System.Runtime.CompilerServices.SpecialName]        public void CloneServer(int value) {
            m_ForgotValue = value;
        }
        int m_ForgotValue;
public int Husband { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
get { return m_Husband; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
set { m_Husband = value; } }
        int m_Husband;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
[System.Runtime.CompilerServices.SpecialName]        public int RevertServer() {
            // RevertServer and OrderDatabase are a get/set pair over m_RevertValue, so
            // OrderDatabase(9) makes RevertServer() return 9, and no earlier value is kept to
            // return to.
            return m_RevertValue;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
[System.Runtime.CompilerServices.SpecialName]        public void OrderDatabase(int value) {
            m_RevertValue = value;
        }
        int m_RevertValue;
public int Address { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
get { return m_Address; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
set { m_Address = value; } }
        int m_Address;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
[System.Runtime.CompilerServices.SpecialName]        public int AwakeDatabase() {
            // AwakeDatabase and RunDatabase share m_AwakeValue; RunDatabase only stores the number
            // and starts nothing.
            return m_AwakeValue;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
[System.Runtime.CompilerServices.SpecialName]        public void RunDatabase(int value) {
            m_AwakeValue = value;
        }
        int m_AwakeValue;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
[System.Runtime.CompilerServices.SpecialName]        public ThreadStubMap PostDatabase() {
            // PostDatabase returns the ThreadStubMap reference that PopDatabase last stored, or
            // null on a new object; PopDatabase overwrites the slot and removes nothing.
            return m_PostValue;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
[System.Runtime.CompilerServices.SpecialName]        public void PopDatabase(ThreadStubMap item) {
            m_PostValue = item;
        }
        ThreadStubMap m_PostValue;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
[System.Runtime.CompilerServices.SpecialName]        public string ResolveDatabase() {
            // ResolveDatabase and ConnectDatabase share m_ResolveValue, which starts as null; an
            // empty string or null passed to ConnectDatabase is stored unchanged.
            return m_ResolveValue;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
[System.Runtime.CompilerServices.SpecialName]        public void ConnectDatabase(string value) {
            m_ResolveValue = value;
        }
        string m_ResolveValue;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
[System.Runtime.CompilerServices.SpecialName]        public ThreadStubMap AddDatabase() {
            // AddDatabase and PrintDatabase use a second ThreadStubMap slot, separate from
            // m_PostValue. Because both slots hold references, passing one object to PopDatabase
            // and PrintDatabase and then setting its Day to 5 shows Day 5 through both
            // PostDatabase() and AddDatabase().
            return m_AddValue;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
[System.Runtime.CompilerServices.SpecialName]        public void PrintDatabase(ThreadStubMap value) {
            m_AddValue = value;
        }
        ThreadStubMap m_AddValue;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
[System.Runtime.CompilerServices.SpecialName]        public string MoveDatabase() {
            // MoveDatabase and PrepareDatabase share m_MoveValue and have no link to the string
            // that ConnectDatabase stores.
            return m_MoveValue;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
[System.Runtime.CompilerServices.SpecialName]        public void PrepareDatabase(string v) {
            m_MoveValue = v;
        }
        string m_MoveValue;
/// <summary>
/// Place is another plain int with no range rule, so negative values are kept as given.
/// </summary>
public int Place { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
get { return m_Place; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
set { m_Place = value; } }
        int m_Place;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
public MerchantAuthentication() {
// VerifyFailureUtils runs before ManageFailureTests gets the instance, and the two ThreadStubMap
// slots are still null when the constructor returns.
MapFailureTests();
ManageFailureTests(this);}

internal static void ManageFailureTests(object instance)
{
}
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
 internal static bool NewFailureTests() {
// Returns the constant true, and ReadFailureTests below returns false, without looking at the
// instance.
return true;}
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
 internal static bool ReadFailureTests() {
return false;}
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
 internal static void MapFailureTests() {
// Delegates to ContextPublisherStub.VerifyFailureUtils, so an exception thrown there stops
// MerchantAuthentication from being built.
Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();}}
        partial class TestsStubService {
/// <summary>
/// Id and Link are plain ints stored as given, and nothing here checks Link against the Id of
/// another object.
/// </summary>
public int Id { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
get { return m_Id; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
set { m_Id = value; } }
        int m_Id;
public int Link { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
get { return m_Link; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
set { m_Link = value; } }
        int m_Link;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
[System.Runtime.CompilerServices.SpecialName]        public int GetDatabase() {
            return m_GetValue;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
[System.Runtime.CompilerServices.SpecialName]        public void CustomizeDatabase(int value) {
            m_GetValue = value;
        }
        int m_GetValue;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
[System.Runtime.CompilerServices.SpecialName]        public int FlushDatabase() {
            return m_FlushValue;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
[System.Runtime.CompilerServices.SpecialName]        public void FillDatabase(int value) {
            m_FlushValue = value;
        }
        int m_FlushValue;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
[System.Runtime.CompilerServices.SpecialName]        public string CancelDatabase() {
            return m_CancelValue;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
[System.Runtime.CompilerServices.SpecialName]        public void CalculateDatabase(string info) {
            m_CancelValue = info;
        }
        string m_CancelValue;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
public TestsStubService() {
// VerifyFailureUtils runs before WriteFailureTests gets the instance, and WriteFailureTests' empty
// body leaves the instance as it was.
LoginFailureTests();
WriteFailureTests(this);}

internal static void WriteFailureTests(object instance)
{
}
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
 internal static bool RemoveFailureTests() {
// Returns the constant true, and VerifyFailureTests below returns false; neither one reads Id,
// Link or the stored values.
return true;}
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
 internal static bool VerifyFailureTests() {
return false;}
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
 internal static void LoginFailureTests() {
// Delegates to ContextPublisherStub.VerifyFailureUtils, the same call every constructor in this
// file makes first.
Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();}}
        partial class RequestPredicateLicense {
/// <summary>
/// Id and Link have the same shape as in TestsStubService but belong to this class alone, so
/// setting one class's Link does not change the other's.
/// </summary>
public int Id { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
get { return m_Id; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
set { m_Id = value; } }
        int m_Id;
public int Link { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
get { return m_Link; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
set { m_Link = value; } }
        int m_Link;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
[System.Runtime.CompilerServices.SpecialName]        public int IncludeDatabase() {
            return m_IncludeValue;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
[System.Runtime.CompilerServices.SpecialName]        public void UpdateDatabase(int value) {
            m_IncludeValue = value;
        }
        int m_IncludeValue;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
[System.Runtime.CompilerServices.SpecialName]        public int PushDatabase() {
            return m_PushValue;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
[System.Runtime.CompilerServices.SpecialName]        public void InsertDatabase(int value) {
            m_PushValue = value;
        }
        int m_PushValue;
/// <summary>
/// StartDate and EndDate hold ThreadStubMap references that start as null, and nothing checks that
/// StartDate comes before EndDate. Assigning the same object to both and then setting Year to 2
/// changes both dates at once.
/// </summary>
public ThreadStubMap StartDate { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
get { return m_StartDate; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
set { m_StartDate = value; } }
        ThreadStubMap m_StartDate;
/// <summary>
/// EndDate has its own backing field, so replacing EndDate with a different object leaves StartDate
/// untouched.
/// </summary>
public ThreadStubMap EndDate { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
get { return m_EndDate; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
set { m_EndDate = value; } }
        ThreadStubMap m_EndDate;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
[System.Runtime.CompilerServices.SpecialName]        public int LogoutDatabase() {
            return m_LogoutValue;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
[System.Runtime.CompilerServices.SpecialName]        public void CreateDatabase(int value) {
            m_LogoutValue = value;
        }
        int m_LogoutValue;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
[System.Runtime.CompilerServices.SpecialName]        public int ViewDatabase() {
            return m_ViewValue;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
[System.Runtime.CompilerServices.SpecialName]        public void AssetDatabase(int value) {
            m_ViewValue = value;
        }
        int m_ViewValue;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
[System.Runtime.CompilerServices.SpecialName]        public int StopDatabase() {
            return m_StopValue;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
[System.Runtime.CompilerServices.SpecialName]        public void ResetDatabase(int value) {
            m_StopValue = value;
        }
        int m_StopValue;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
[System.Runtime.CompilerServices.SpecialName]        public string PatchDatabase() {
            return m_PatchValue;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
[System.Runtime.CompilerServices.SpecialName]        public void VisitDatabase(string value) {
            m_PatchValue = value;
        }
        string m_PatchValue;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
[System.Runtime.CompilerServices.SpecialName]        public string ChangeDatabase() {
            return m_ChangeValue;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
[System.Runtime.CompilerServices.SpecialName]        public void StartDatabase(string value) {
            m_ChangeValue = value;
        }
        string m_ChangeValue;
/// <summary>
/// City, State and PostalCode are kept as strings exactly as given, so a postal code such as
/// "01234" keeps its leading zero and an empty string stays empty.
/// </summary>
public string City { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
get { return m_City; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
set { m_City = value; } }
        string m_City;
public string State { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
get { return m_State; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
set { m_State = value; } }
        string m_State;
public string PostalCode { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
get { return m_PostalCode; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
set { m_PostalCode = value; } }
        string m_PostalCode;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
public RequestPredicateLicense() {
// VerifyFailureUtils runs first, and then ForgotFailureTests receives the instance with StartDate
// and EndDate still null.
InstantiateFailureTests();
ForgotFailureTests(this);}

internal static void ForgotFailureTests(object instance)
{
}
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
 internal static bool CheckFailureTests() {
// Returns the constant true, and RateFailureTests below returns false; neither checks the dates or
// the address strings.
return true;}
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
 internal static bool RateFailureTests() {
return false;}
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
 internal static void InstantiateFailureTests() {
// Delegates to ContextPublisherStub.VerifyFailureUtils, so whatever that call requires must hold
// before any RequestPredicateLicense can be built.
Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();}}
    }
}
