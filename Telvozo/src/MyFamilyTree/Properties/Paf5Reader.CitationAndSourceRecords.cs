/*
 * Defines nested record types inside Paf5Reader that hold integer, string, boolean and
 * ContextInitializerAuth values. Each value is exposed either as a plain property or as a getter
 * method paired with a separately named setter method. Every constructor shown follows one
 * sequence. First, a static method calls Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils.
 * Next, the two classes with a Date give it a fresh ContextInitializerAuth. Finally, an empty
 * static hook receives the new instance. All these classes are private and nested, so only
 * Paf5Reader code can create or read them.
 */
namespace MyFamilyTree.Properties
{
    internal partial class Paf5Reader
    {
        private partial class PolicyProcessException
        {
            /// <summary>
            /// Returns a constant true with no inputs; VisitFailureToken below is its constant
            /// false counterpart, so callers of this pair always get fixed answers.
            /// </summary>
            internal static bool SortFailureToken()
            {
                return true;
            }

            internal static bool VisitFailureToken()
            {
                return false;
            }

            /// <summary>
            /// Forwards to ContextPublisherStub.VerifyFailureUtils with no arguments and returns
            /// nothing, the same call the other classes' constructors make as their first step.
            /// </summary>
            internal static void GetFailureToken()
            {
                Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
            }
        }

        private partial class RegistryProcessException
        {
            /// <summary>
            /// Read through RateProduct() and written through MapProduct(int); the getter and
            /// setter names differ, so search by field when changing it. Starts at 0.
            /// </summary>
            private int m_RateProduct;
            /// <summary>
            /// Read by CloneProduct() and written by DisableProduct(string); null until
            /// DisableProduct is called.
            /// </summary>
            private string m_CloneProduct;
            /// <summary>
            /// Backing field for the Date property; the constructor fills it with a new
            /// ContextInitializerAuth, so it is non-null after construction unless the setter later
            /// stores null.
            /// </summary>
            private Paf5Reader.ContextInitializerAuth m_Date;
            /// <summary>
            /// Paired accessors are OrderManager() to read and SetupManager(int) to write.
            /// </summary>
            private int m_OrderManager;
            private int m_Multimedia;
            private int m_Source;
            /// <summary>
            /// m_PostManager is read by PostManager() and written by PopManager(int);
            /// m_ResolveManager pairs ResolveManager() with ConnectManager(int).
            /// </summary>
            private int m_PostManager;
            private int m_ResolveManager;
            /// <summary>
            /// Read by AddManager() and written by PrintManager(bool); false on a new instance.
            /// </summary>
            private bool m_AddManager;

            public int RateProduct()
            {
                return m_RateProduct;
            }

            public void MapProduct(int value)
            {
                m_RateProduct = value;
            }

            public string CloneProduct()
            {
                return m_CloneProduct;
            }

            public void DisableProduct(string value)
            {
                m_CloneProduct = value;
            }

            public Paf5Reader.ContextInitializerAuth Date
            {
                get { return m_Date; }
                set { m_Date = value; }
            }

            public int OrderManager()
            {
                return m_OrderManager;
            }

            public void SetupManager(int value)
            {
                m_OrderManager = value;
            }

            public int Multimedia
            {
                get { return m_Multimedia; }
                set { m_Multimedia = value; }
            }

            public int Source
            {
                get { return m_Source; }
                set { m_Source = value; }
            }

            public int PostManager()
            {
                return m_PostManager;
            }

            public void PopManager(int value)
            {
                m_PostManager = value;
            }

            public int ResolveManager()
            {
                return m_ResolveManager;
            }

            public void ConnectManager(int value)
            {
                m_ResolveManager = value;
            }

            public bool AddManager()
            {
                return m_AddManager;
            }

            public void PrintManager(bool value)
            {
                m_AddManager = value;
            }

            /// <summary>
            /// PushFailureToken runs before m_Date is assigned, and RunFailureToken receives this
            /// only after Date holds its new ContextInitializerAuth. On a fresh instance
            /// RateProduct(), OrderManager() and the other int readers return 0, CloneProduct()
            /// returns null and AddManager() returns false.
            /// </summary>
            public RegistryProcessException()
            {
                PushFailureToken();
                m_Date = new Paf5Reader.ContextInitializerAuth();
                RunFailureToken(this);
            }

            /// <summary>
            /// Takes the just-built instance as object, but its body is empty, so calling it
            /// changes nothing.
            /// </summary>
            internal static void RunFailureToken(object instance)
            {
            }

            /// <summary>
            /// SetupFailureToken returns constant true and ComputeFailureToken returns constant
            /// false, independent of any instance.
            /// </summary>
            internal static bool SetupFailureToken()
            {
                return true;
            }

            internal static bool ComputeFailureToken()
            {
                return false;
            }

            /// <summary>
            /// First step of the constructor, called before any field is set.
            /// </summary>
            internal static void PushFailureToken()
            {
                Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
            }
        }

        private partial class ExpressionFactory
        {
            /// <summary>
            /// Author and Title are plain properties over these fields; both start null because the
            /// constructor does not assign them.
            /// </summary>
            private string m_Author;
            private string m_Title;
            /// <summary>
            /// Read by PublishManager() and written by ExcludeManager(string).
            /// </summary>
            private string m_PublishManager;
            private string m_CallNumber;
            /// <summary>
            /// m_GetManager pairs GetManager() with CustomizeManager(int); m_CalculateManager below
            /// pairs CalculateManager() with CollectManager(int).
            /// </summary>
            private int m_GetManager;
            private int m_Repository;
            private int m_Multimedia;
            private int m_CalculateManager;
            /// <summary>
            /// Read by InstantiateManager() and written by InterruptManager(bool); starts false.
            /// </summary>
            private bool m_InstantiateManager;

            public string Author
            {
                get { return m_Author; }
                set { m_Author = value; }
            }

            public string Title
            {
                get { return m_Title; }
                set { m_Title = value; }
            }

            public string PublishManager()
            {
                return m_PublishManager;
            }

            public void ExcludeManager(string value)
            {
                m_PublishManager = value;
            }

            public string CallNumber
            {
                get { return m_CallNumber; }
                set { m_CallNumber = value; }
            }

            public int GetManager()
            {
                return m_GetManager;
            }

            public void CustomizeManager(int value)
            {
                m_GetManager = value;
            }

            public int Repository
            {
                get { return m_Repository; }
                set { m_Repository = value; }
            }

            public int Multimedia
            {
                get { return m_Multimedia; }
                set { m_Multimedia = value; }
            }

            public int CalculateManager()
            {
                return m_CalculateManager;
            }

            public void CollectManager(int value)
            {
                m_CalculateManager = value;
            }

            public bool InstantiateManager()
            {
                return m_InstantiateManager;
            }

            public void InterruptManager(bool value)
            {
                m_InstantiateManager = value;
            }

            /// <summary>
            /// This class holds no ContextInitializerAuth, so the constructor only runs
            /// SelectFailureToken and then hands this to the empty LogoutFailureToken. Every field
            /// keeps its default: null strings, 0 ints and false.
            /// </summary>
            public ExpressionFactory()
            {
                SelectFailureToken();
                LogoutFailureToken(this);
            }

            internal static void LogoutFailureToken(object instance)
            {
            }

            /// <summary>
            /// FillFailureToken always returns true and PrintFailureToken always returns false,
            /// whatever the instance state.
            /// </summary>
            internal static bool FillFailureToken()
            {
                return true;
            }

            internal static bool PrintFailureToken()
            {
                return false;
            }

            internal static void SelectFailureToken()
            {
                Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
            }
        }

        private partial class GetterSchemaDeSerializer
        {
            /// <summary>
            /// Only Name and Phone are properties. The other four strings each pair a reader with a
            /// differently named writer: CallManager/PushManager, TestManager/ListManager,
            /// FindManager/CompareManager and CreateManager/DestroyManager.
            /// </summary>
            private string m_Name;
            private string m_CallManager;
            private string m_TestManager;
            private string m_FindManager;
            private string m_CreateManager;
            private string m_Phone;
            /// <summary>
            /// Read by StopManager() and written by ResetManager(bool).
            /// </summary>
            private bool m_StopManager;

            public string Name
            {
                get { return m_Name; }
                set { m_Name = value; }
            }

            public string CallManager()
            {
                return m_CallManager;
            }

            public void PushManager(string value)
            {
                m_CallManager = value;
            }

            public string TestManager()
            {
                return m_TestManager;
            }

            public void ListManager(string value)
            {
                m_TestManager = value;
            }

            public string FindManager()
            {
                return m_FindManager;
            }

            public void CompareManager(string value)
            {
                m_FindManager = value;
            }

            public string CreateManager()
            {
                return m_CreateManager;
            }

            public void DestroyManager(string value)
            {
                m_CreateManager = value;
            }

            public string Phone
            {
                get { return m_Phone; }
                set { m_Phone = value; }
            }

            public bool StopManager()
            {
                return m_StopManager;
            }

            public void ResetManager(bool value)
            {
                m_StopManager = value;
            }

            /// <summary>
            /// Runs ResolveFailureToken first, then passes this to the empty NewFailureToken. No
            /// field is assigned, so all strings start null and m_StopManager starts false.
            /// </summary>
            public GetterSchemaDeSerializer()
            {
                ResolveFailureToken();
                NewFailureToken(this);
            }

            internal static void NewFailureToken(object instance)
            {
            }

            /// <summary>
            /// Constant true; StartFailureToken below returns constant false.
            /// </summary>
            internal static bool SetFailureToken()
            {
                return true;
            }

            internal static bool StartFailureToken()
            {
                return false;
            }

            internal static void ResolveFailureToken()
            {
                Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
            }
        }

        private partial class BaseAnnotationMock
        {
            /// <summary>
            /// Id and Citation are plain int properties with no checks, so any value, including 0
            /// or a negative, is stored as given.
            /// </summary>
            private int m_Id;
            private string m_Type;
            private string m_Description;
            /// <summary>
            /// Read by ConcatManager() and written by InvokeManager(int).
            /// </summary>
            private int m_ConcatManager;
            /// <summary>
            /// Initialized the same way as RegistryProcessException.m_Date: the constructor gives
            /// it a new ContextInitializerAuth after ManageFailureToken runs.
            /// </summary>
            private Paf5Reader.ContextInitializerAuth m_Date;
            private string m_Place;
            private int m_Citation;
            /// <summary>
            /// Read by CountManager() and written by ComputeManager(string); null until set.
            /// </summary>
            private string m_CountManager;

            public int Id
            {
                get { return m_Id; }
                set { m_Id = value; }
            }

            public string Type
            {
                get { return m_Type; }
                set { m_Type = value; }
            }

            public string Description
            {
                get { return m_Description; }
                set { m_Description = value; }
            }

            public int ConcatManager()
            {
                return m_ConcatManager;
            }

            public void InvokeManager(int value)
            {
                m_ConcatManager = value;
            }

            public Paf5Reader.ContextInitializerAuth Date
            {
                get { return m_Date; }
                // Replaces the stored reference outright; assigning null undoes the constructor's
                // initialization, and later reads of Date then return null.
                set { m_Date = value; }
            }

            public string Place
            {
                get { return m_Place; }
                set { m_Place = value; }
            }

            public int Citation
            {
                get { return m_Citation; }
                set { m_Citation = value; }
            }

            public string CountManager()
            {
                return m_CountManager;
            }

            public void ComputeManager(string value)
            {
                m_CountManager = value;
            }

            /// <summary>
            /// ManageFailureToken runs first, then m_Date is created, then RemoveFailureToken,
            /// whose body is empty, receives the instance.
            /// </summary>
            public BaseAnnotationMock()
            {
                ManageFailureToken();
                m_Date = new Paf5Reader.ContextInitializerAuth();
                RemoveFailureToken(this);
            }

            internal static void RemoveFailureToken(object instance)
            {
            }

            /// <summary>
            /// ReadFailureToken returns true and MapFailureToken returns false regardless of state.
            /// </summary>
            internal static bool ReadFailureToken()
            {
                return true;
            }

            internal static bool MapFailureToken()
            {
                return false;
            }

            internal static void ManageFailureToken()
            {
                Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
            }
        }

        private partial class ExceptionStubService
        {
            /// <summary>
            /// Id, Title, Abbreviation and Type are plain properties. m_ReflectWatcher and
            /// m_CalcWatcher use method pairs instead: ReflectWatcher() reads and
            /// PostWatcher(string) writes, while CalcWatcher() reads and ResolveWatcher(string)
            /// writes.
            /// </summary>
            private int m_Id;
            private string m_Title;
            private string m_Abbreviation;
            private string m_ReflectWatcher;
            private string m_CalcWatcher;
            private string m_Type;

            public int Id
            {
                get { return m_Id; }
                set { m_Id = value; }
            }

            public string Title
            {
                get { return m_Title; }
                set { m_Title = value; }
            }

            public string Abbreviation
            {
                get { return m_Abbreviation; }
                set { m_Abbreviation = value; }
            }

            public string ReflectWatcher()
            {
                return m_ReflectWatcher;
            }

            public void PostWatcher(string value)
            {
                m_ReflectWatcher = value;
            }

            public string CalcWatcher()
            {
                return m_CalcWatcher;
            }

            public void ResolveWatcher(string value)
            {
                m_CalcWatcher = value;
            }

            public string Type
            {
                get { return m_Type; }
                set { m_Type = value; }
            }
        }
    }
}
