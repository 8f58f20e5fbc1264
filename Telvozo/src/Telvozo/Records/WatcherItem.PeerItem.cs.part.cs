/*
 * Derives key material from the bytes passed to Initialize and uses it to configure AES and a
 * keyed hash. Initialize feeds its input through a DeriveBytes instance and hands two values to
 * DestroyPage and SelectPage, each built from that output, the Context string and a looked-up
 * suffix. AwakeGenericAnnotation prepares encryption with a newly generated IV, and
 * RunGenericAnnotation prepares decryption with the stored IV. Both key the hash from ConnectAttr
 * with AssetPage. The static object-typed wrappers cast and forward to these members or to single
 * library calls.
 */
using System;


using System.Linq;

using System.Text;

using Telvozo.Stubs;
using Telvozo.Maps;
using System.Security.Cryptography;

using System.Runtime.CompilerServices;

namespace Telvozo.Records
{ internal  sealed partial class WatcherItem : Telvozo.Authentication.MapperItem
{
/// <summary>
/// Encrypting: the header is the version-7 signature that TreeFileVersionDetector looks for at
/// byte 64 when it tells the file versions apart.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
internal WatcherItem(byte[] password, object context)
    : base((byte[])((byte[])global::MyFamilyTree.Workers.TreeFileVersionDetector.Version7Signature).Clone(), password, (string)context)
{
}
/// <summary>
/// Decrypting: hash, header, salt and IV are read from the file.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
internal WatcherItem(byte[] password, object context, string path)
    : base(password, (string)context, path)
{
}

/// <summary>
/// The bytes from InitGenericAnnotation feed both later steps, so they must come first. The two
/// results share the salt and Context and differ only in the looked-up suffix: index 212208 goes to
/// DestroyPage and 212242 to SelectPage. Each value passes through DestroyFailureMethod before use.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
protected override void Initialize (byte [ ] registerValue )
{
byte [ ] trackItem = ( byte [ ] )DestroyFailureMethod ( ListFailureMethod ( this, registerValue ) );
DestroyPage ( ( byte [ ] )DestroyFailureMethod ( PopFailureMethod ( this, trackItem, Context ) ) );
SelectPage ( ( byte [ ] )DestroyFailureMethod ( ExcludeFailureMethod ( this, trackItem, Context ) ) );
}
[ MethodImpl( MethodImplOptions.NoInlining ) ]
protected override byte [ ] SetupGenericAnnotation (byte [ ] listValue, string envValue )
{
// The length handed to InitFailureMethod is StartPage(), not listValue.Length, so it does not
// follow the size of the input array.
return ( byte [ ] )InitFailureMethod ( listValue, StartPage(), AwakeAttr(), ViewFailureMethod ( envValue, CustomizeFailureMethod (212208) ) );

}
[ MethodImpl( MethodImplOptions.NoInlining ) ]
protected override byte [ ] SetGenericAnnotation (byte [ ] assetValue, string critVariable )
{
return ( byte [ ] )InitFailureMethod ( assetValue, StartPage(), AwakeAttr(), ViewFailureMethod ( critVariable, CustomizeFailureMethod (212242) ) );

}
[ MethodImpl( MethodImplOptions.NoInlining ) ]
protected override byte [ ] InitGenericAnnotation (byte [ ] parent )
{
// Draws InvokePage() bytes from a DeriveBytes built over parent with PushPage and SetupAttr. The
// finally disposes it whether GetBytes succeeds or throws.
RegistryPublisherStub returnVariable = new RegistryPublisherStub( parent, PushPage(), SetupAttr(), Telvozo.Authentication.IndexerItem._ReponseItem );
try
{
return ( byte [ ] )FindFailureMethod( returnVariable, InvokePage(  ) );
}
finally
{
    if ( returnVariable != null )
    {
        UpdateFailureMethod(  returnVariable );
    }
}
}
/// <summary>
/// KeySize is assigned before Key because assigning KeySize on a SymmetricAlgorithm drops any key
/// already set. Likewise, BlockSize must precede any IV, since its setter drops the IV.
/// </summary>
[ MethodImpl( MethodImplOptions.NoInlining ) ]
protected override void AwakeGenericAnnotation (  )
{
Aes nsName = RegItem.readerItem.Invoke(  );
ValidateFailureMethod ( nsName, ResetPage() );
ReflectFailureMethod ( nsName, StartPage() );
ResetFailureMethod ( nsName, CreatePage() );
NewAttr( nsName );
IncludeFailureMethod ( PrintAttr() );
// The freshly generated IV is stored in IV so the decryption setup can apply the same value later.
IV = ( byte [ ] )DestroyFailureMethod ( QueryFailureMethod ( PrintAttr() ) );
RestartAttr ( Telvozo.Authentication.IndexerItem.m_ParserItem.Invoke(  ) );
ConnectFailureMethod ( ConnectAttr(), AssetPage() );
}
/// <summary>
/// Mirror of the encryption setup. The stored IV is applied after BlockSize and before Key. A null
/// IV throws ArgumentNullException, and one that does not match the block size throws
/// CryptographicException.
/// </summary>
[ MethodImpl( MethodImplOptions.NoInlining ) ]
protected override void RunGenericAnnotation (  )
{
Aes graphValue = RegItem.readerItem.Invoke(  );
ValidateFailureMethod ( graphValue, ResetPage() );
ReflectFailureMethod ( graphValue, StartPage() );
TestFailureMethod ( graphValue, IV );
ResetFailureMethod ( graphValue, CreatePage() );
NewAttr( graphValue );
DisableFailureMethod ( PrintAttr() );
RestartAttr ( Telvozo.Authentication.IndexerItem.m_ParserItem.Invoke(  ) );
ConnectFailureMethod ( ConnectAttr(), AssetPage() );
}
/// <summary>
/// Forwards to ContextPublisherStub.VerifyFailureUtils with no instance involved.
/// </summary>
[ MethodImpl( MethodImplOptions.NoInlining ) ]
internal static void EnableFailureMethod() 
{
ContextPublisherStub.VerifyFailureUtils(  );
}
[ MethodImpl( MethodImplOptions.NoInlining ) ]
internal static void RestartFailureMethod(object value, object channel )
{
WatcherItem sourceItem = ( WatcherItem )value;
// Casts throw InvalidCastException when value is not a WatcherItem or channel is not a byte array.
// A null channel passes through as null.
sourceItem.Initialize( ( byte[] ) channel );
}
[ MethodImpl( MethodImplOptions.NoInlining ) ]
internal static void AwakeFailureMethod(object value )
{
WatcherItem sourceItem = ( WatcherItem )value;
sourceItem.AwakeGenericAnnotation(  );
}
/// <summary>
/// Constant results: CancelFailureMethod always returns true and CloneFailureMethod always false.
/// </summary>
[ MethodImpl( MethodImplOptions.NoInlining ) ]
internal static bool CancelFailureMethod() 
{
return true;
}
[ MethodImpl( MethodImplOptions.NoInlining ) ]
internal static bool CloneFailureMethod() 
{
return false;
}
/// <summary>
/// This wrapper selects the decryption setup for an instance passed as object, while
/// AwakeFailureMethod selects encryption. A non-WatcherItem argument throws InvalidCastException.
/// </summary>
[ MethodImpl( MethodImplOptions.NoInlining ) ]
internal static void MoveFailureMethod(object value )
{
WatcherItem sourceItem = ( WatcherItem )value;
sourceItem.RunGenericAnnotation(  );
}
[ MethodImpl( MethodImplOptions.NoInlining ) ]
internal static object ListFailureMethod(object value, object channel )
{
WatcherItem sourceItem = ( WatcherItem )value;
return sourceItem.InitGenericAnnotation( ( byte[] ) channel );
}
[ MethodImpl( MethodImplOptions.NoInlining ) ]
internal static object DestroyFailureMethod(object value )
{
return PolicyPublisherStub.InterruptAttr( value );
}
[ MethodImpl( MethodImplOptions.NoInlining ) ]
internal static object PopFailureMethod(object value, object channel, object context )
{
// Both arguments are cast first, so a channel that is not a byte array or a context that is not a
// string throws InvalidCastException before derivation.
WatcherItem sourceItem = ( WatcherItem )value;
return sourceItem.SetupGenericAnnotation( ( byte[] ) channel, ( string ) context );
}
[ MethodImpl( MethodImplOptions.NoInlining ) ]
internal static object ExcludeFailureMethod(object value, object channel, object context )
{
WatcherItem sourceItem = ( WatcherItem )value;
return sourceItem.SetGenericAnnotation( ( byte[] ) channel, ( string ) context );
}
[ MethodImpl( MethodImplOptions.NoInlining ) ]
internal static object CustomizeFailureMethod(int index )
{
// ViewFailureMethod later casts this result to string, so a non-string value would throw there.
return global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer( index );
}
[ MethodImpl( MethodImplOptions.NoInlining ) ]
internal static object ViewFailureMethod(object first, object second )
{
// A null first or second argument is treated as an empty string by string.Concat.
return string.Concat( ( string ) first, ( string ) second );
}
[ MethodImpl( MethodImplOptions.NoInlining ) ]
internal static object InitFailureMethod(object value, int length, object salt, object password )
{
return global::MyFamilyTree.Filter.IssuerPrototypeFilter.PrepareAttr( value, length, salt, password );
}
[ MethodImpl( MethodImplOptions.NoInlining ) ]
internal static object FindFailureMethod(object value, int count )
{
return ( ( DeriveBytes ) value ).GetBytes( count );
}
[ MethodImpl( MethodImplOptions.NoInlining ) ]
internal static void UpdateFailureMethod(object value )
{
( ( IDisposable ) value ).Dispose(  );
}
/// <summary>
/// The size setters reject values outside the algorithm's legal block or key sizes with
/// CryptographicException.
/// </summary>
[ MethodImpl( MethodImplOptions.NoInlining ) ]
internal static void ValidateFailureMethod(object value, int size )
{
( ( SymmetricAlgorithm ) value ).BlockSize = size;
}
[ MethodImpl( MethodImplOptions.NoInlining ) ]
internal static void ReflectFailureMethod(object value, int size )
{
( ( SymmetricAlgorithm ) value ).KeySize = size;
}
[ MethodImpl( MethodImplOptions.NoInlining ) ]
internal static void ResetFailureMethod(object value, object key )
{
( ( SymmetricAlgorithm ) value ).Key = ( byte[] ) key;
}
[ MethodImpl( MethodImplOptions.NoInlining ) ]
internal static void IncludeFailureMethod(object value )
{
( ( SymmetricAlgorithm ) value ).GenerateIV(  );
}
[ MethodImpl( MethodImplOptions.NoInlining ) ]
internal static object QueryFailureMethod(object value )
{
return ( ( SymmetricAlgorithm ) value ).IV;
}
/// <summary>
/// Sets the key of the hash supplied by ConnectAttr, separate from the AES key.
/// </summary>
[ MethodImpl( MethodImplOptions.NoInlining ) ]
internal static void ConnectFailureMethod(object value, object key )
{
( ( KeyedHashAlgorithm ) value ).Key = ( byte[] ) key;
}
[ MethodImpl( MethodImplOptions.NoInlining ) ]
internal static void TestFailureMethod(object value, object iv )
{
( ( SymmetricAlgorithm ) value ).IV = ( byte[] ) iv;
}
/// <summary>
/// The decryptor is built from whatever Key and IV the algorithm holds at this moment.
/// </summary>
[ MethodImpl( MethodImplOptions.NoInlining ) ]
internal static object DisableFailureMethod(object value )
{
return ( ( SymmetricAlgorithm ) value ).CreateDecryptor(  );
}
}
}
