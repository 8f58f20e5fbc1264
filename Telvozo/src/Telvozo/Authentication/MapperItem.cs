/*
 * Holds the shared state of a password-based file cipher whose key setup subclasses supply through
 * six abstract members. The first constructor prepares for writing: it fixes the layout sizes,
 * takes a header and draws a random salt, then calls Initialize with the password and
 * AwakeGenericAnnotation. The second constructor reads the stored hash, header, salt and IV from
 * the start of a file, then calls Initialize and RunGenericAnnotation. Sizes, buffers, the HMAC
 * and the cipher live in private fields behind paired getter and setter methods. Dispose releases
 * the HMAC and the cipher and zeroes two buffers.
 */
#nullable restore
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using Telvozo.Listeners;

namespace Telvozo.Authentication;

internal abstract class MapperItem : IDisposable
{
    /// <summary>
    /// Backing stores read and written only through the accessors below: header, salt, IV, stored
    /// hash and two further buffers, then block, IV, key, master key, salt, header and hash sizes,
    /// the round count, the hash name, the context, and the HMAC and cipher objects.
    /// </summary>
    private byte[]? m_TagItem;
    private byte[]? contextItem;
    private byte[]? _ContainerItem;
    private byte[]? m_ExporterItem;
    private byte[]? _PageItem;
    private byte[]? attrItem;
    private int m_CallbackItem;
    private int m_InterpreterItem;
    private int m_InfoItem;
    private int _IdentifierItem;
    private int serverItem;
    private int _DatabaseItem;
    private int _AdvisorItem;
    private int _MockItem;
    private string? m_ConfigItem;
    private string? refItem;
    private HMAC? _FacadeItem;
    private SymmetricAlgorithm? m_ProductItem;

    /// <summary>
    /// Encrypting constructor: the layout sizes, the given header, a fresh random salt, then the
    /// keys from the password and the cipher with a fresh IV and the HMAC. Its twin
    /// Encryption.Base.PayloadCipherBase takes the same steps with the same sizes.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected MapperItem(byte[] header, byte[] password, string context)
    {
        // Must run first, because RatePage returns 0 until MapPage has set it, so the salt would
        // otherwise be requested with length zero.
        SetSizes();
        Header = header;
        // The salt must exist before the keys are derived, because it is an input to that
        // derivation.
        InsertPage((byte[])ManageFailureGetter(RatePage()));
        Context = context;
        // Subclass hook that receives the password; the salt, Context and all sizes are already
        // set when it runs.
        Initialize(password);
        AwakeGenericAnnotation();
    }

    /// <summary>
    /// Decrypting constructor: reads the stored hash, header, salt and IV from the start of the
    /// file, then derives the same keys from the password. A file shorter than that prefix gets
    /// no cipher and no HMAC; the callers check its length before they use them.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected MapperItem(byte[] password, string context, string path)
    {
        SetSizes();
        // Each buffer gets its final size before the file is opened, so after a short file or a
        // failed read they are zero-filled arrays of the right length rather than null.
        ComparePage(new byte[ComputePage()]);
        Header = new byte[ClonePage()];
        InsertPage(new byte[RatePage()]);
        IV = new byte[VisitPage()];
        Context = context;
        try
        {
            using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                // The prefix is 64 + 32 + 32 + 16 = 144 bytes, so a file of, say, 100 bytes stops
                // here.
                if (RemoveFailureGetter(stream) < CalcAttr())
                {
                    // Leaving from inside the using block disposes the stream and also skips
                    // Initialize and RunGenericAnnotation below.
                    return;
                }
                // Read order follows the written layout: hash, header, salt, IV.
                VerifyFailureGetter(stream, FindPage(), 0, ComputePage());
                VerifyFailureGetter(stream, Header, 0, ClonePage());
                VerifyFailureGetter(stream, PushPage(), 0, RatePage());
                VerifyFailureGetter(stream, IV, 0, VisitPage());
            }
        }
        catch
        {
        }
        // Reached after all four reads, or after an exception from opening or reading the file,
        // which the empty catch absorbs; any buffer not read keeps its zeros.
        Initialize(password);
        RunGenericAnnotation();
    }

    /// <summary>
    /// The layout of its twin PayloadCipherBase: block 128 and key 256 bits, IV 16, master key
    /// 32, salt 32, header 32 and hash 64 bytes (a 144-byte prefix), 10000 PBKDF2 rounds, and
    /// the hash name its twin looks up.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void SetSizes()
    {
        LoginPage(128);
        ValidatePage(16);
        QueryPage(256);
        WritePage(32);
        MapPage(32);
        DisablePage(32);
        RevertPage(64);
        SetAttr(10000);
        RunAttr(Localization3.StringTable.cwao(324542));
    }

    /// <summary>
    /// Initialize takes the password; the two argument-free hooks are called last in the encrypting
    /// and the decrypting constructor respectively, and the three byte-array members are not called
    /// in this class.
    /// </summary>
    protected abstract void Initialize(byte[] asset);
    protected abstract byte[] SetupGenericAnnotation(byte[] last, string pred);
    protected abstract byte[] SetGenericAnnotation(byte[] i, string second);
    protected abstract byte[] InitGenericAnnotation(byte[] last);
    protected abstract void AwakeGenericAnnotation();
    protected abstract void RunGenericAnnotation();


    public byte[]? Header { get => m_TagItem; protected set => m_TagItem = value; }
    public byte[]? PushPage() => contextItem;
    protected void InsertPage(byte[]? init) => contextItem = init;

    public byte[]? IV { get => _ContainerItem; protected set => _ContainerItem = value; }
    public byte[]? FindPage() => m_ExporterItem;
    protected void ComparePage(byte[]? i) => m_ExporterItem = i;

    protected byte[]? CreatePage() => _PageItem;
    protected void DestroyPage(byte[]? asset) => _PageItem = asset;
    protected byte[]? AssetPage() => attrItem;
    protected void SelectPage(byte[]? first) => attrItem = first;
    public int ResetPage() => m_CallbackItem;
    protected void LoginPage(int item_High) => m_CallbackItem = item_High;
    public int VisitPage() => m_InterpreterItem;
    protected void ValidatePage(int previousitem) => m_InterpreterItem = previousitem;
    public int StartPage() => m_InfoItem;
    protected void QueryPage(int startvalue) => m_InfoItem = startvalue;
    public int InvokePage() => _IdentifierItem;
    protected void WritePage(int lengthconfig) => _IdentifierItem = lengthconfig;
    public int RatePage() => serverItem;
    protected void MapPage(int task) => serverItem = task;
    public int ClonePage() => _DatabaseItem;
    protected void DisablePage(int last_Ptr) => _DatabaseItem = last_Ptr;
    public int ComputePage() => _AdvisorItem;
    protected void RevertPage(int sumreference) => _AdvisorItem = sumreference;
    public int SetupAttr() => _MockItem;
    protected void SetAttr(int length_ident) => _MockItem = length_ident;
    public string? AwakeAttr() => m_ConfigItem;
    protected void RunAttr(string? value) => m_ConfigItem = value;
    public string? Context { get => refItem; protected set => refItem = value; }
    /// <summary>
    /// Length of the stored prefix; with the sizes from SetSizes it is 64 + 32 + 32 + 16 = 144.
    /// </summary>
    public int CalcAttr() => ComputePage() + ClonePage() + RatePage() + VisitPage();

    public HMAC? ConnectAttr() => _FacadeItem;
    protected void RestartAttr(HMAC? spec) => _FacadeItem = spec;
    public SymmetricAlgorithm? PrintAttr() => m_ProductItem;
    protected void NewAttr(SymmetricAlgorithm? def) => m_ProductItem = def;

    /// <summary>
    /// Does nothing when passed false. Otherwise it disposes the HMAC and the cipher if they are
    /// set, then zeroes the buffers stored through DestroyPage and SelectPage.
    /// </summary>
    public void IncludePage(bool requiresident)
    {
        byte[]? b_Container, item_Path;

        if (!requiresident)
        {
            return;
        }

        HMAC? item_Ptr = ConnectAttr();
        if (item_Ptr != null) CheckFailureGetter(item_Ptr);

        SymmetricAlgorithm? _Selector = PrintAttr();
        if (_Selector != null) RateFailureGetter(_Selector);
        // The arrays are cleared in place and the fields keep their references, so later reads get
        // non-null arrays full of zeros.
        item_Path = CreatePage();

        if(item_Path != null && item_Path.Length != 0)
        {
            InstantiateFailureGetter(item_Path, 0, item_Path.Length);
        }

        b_Container = AssetPage();
        if (b_Container != null && b_Container.Length != 0)
        {
            InstantiateFailureGetter(b_Container, 0, b_Container.Length);
        }
    }

    public void Dispose()
    {
        // Releases everything through IncludePage first, then suppresses finalization of this
        // instance.
        IncludePage(true);
        ForgotFailureGetter(this);
    }

    /// <summary>
    /// Constant results: this one always returns true, the next always false.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool SetFailureGetter() => true;

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool StartFailureGetter() => false;

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void ResolveFailureGetter() => Stubs.ContextPublisherStub.VerifyFailureUtils();

    /// <summary>
    /// Copies the static data behind the field handle into the given array.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void NewFailureGetter(object array, RuntimeFieldHandle field) => RuntimeHelpers.InitializeArray((Array)array, field);

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object ReadFailureGetter(int value) => global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(value);

    /// <summary>
    /// Returns a new array of the given length filled from the system random generator; the
    /// encrypting constructor uses it for the salt.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object ManageFailureGetter(int instance_counter) => SchemaSystemListener.CheckPage(instance_counter);

    /// <summary>
    /// Each wrapper below casts its object arguments to the expected type, so passing another type
    /// throws InvalidCastException.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static long RemoveFailureGetter(object stream) => ((Stream)stream).Length;

    /// <summary>
    /// Returns how many bytes Stream.Read delivered, which can be fewer than count.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static int VerifyFailureGetter(object stream, object buffer, int offset, int count) => ((Stream)stream).Read((byte[])buffer, offset, count);

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void LoginFailureGetter(object disposable) => ((IDisposable)disposable).Dispose();

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void CheckFailureGetter(object hash) => ((HashAlgorithm)hash).Dispose();

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void RateFailureGetter(object algorithm) => ((SymmetricAlgorithm)algorithm).Dispose();

    /// <summary>
    /// Zeroes length elements of the array starting at index.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void InstantiateFailureGetter(object array, int index, int length) => Array.Clear((Array)array, index, length);

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void ForgotFailureGetter(object instance) => GC.SuppressFinalize(instance);
}
