/*
 * Turns the bytes passed to Initialize into key material through a DeriveBytes instance, then
 * builds two further values from that output and the Context string and hands them to DestroyPage
 * and SelectPage on the base class. AwakeGenericAnnotation and RunGenericAnnotation each configure
 * a fresh Aes with block size, key size and key from base-class values. The first generates and
 * stores a new IV, the second reuses the stored IV and creates a decryptor, and both then key the
 * keyed hash from ConnectAttr. The static object-typed wrappers cast their arguments and forward
 * to these instance methods or to single library calls.
 */
using System;


using System.Linq;

using System.Text;


using System.Security.Cryptography;

using System.Runtime.CompilerServices;

using Telvozo.Stubs;

using Telvozo.Maps;

namespace MyFamilyTree.Licensing
{ internal  sealed partial class ManagerItem : Telvozo.Authentication.MapperItem
{
/// <summary>
/// Version 6 files are only read: hash, header, salt and IV come from the file.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
internal ManagerItem(byte[] password, object context, string path)
    : base(password, (string)context, path)
{
}

/// <summary>
/// The three steps must run in this order, since both later steps take the bytes
/// InitGenericAnnotation returns. Their results differ only in the string index appended to
/// Context: 212208 for DestroyPage and 212242 for SelectPage. Each intermediate value passes
/// through ChangeFailureMethod before it is used.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
protected override void Initialize (byte [ ] descriptorItem )
{
byte [ ] encryptorItem = ( byte [ ] )ChangeFailureMethod ( PrepareFailureMethod (this, descriptorItem ) );
DestroyPage ( ( byte [ ] )ChangeFailureMethod ( DefineFailureMethod (this, encryptorItem, Context ) ) );
SelectPage ( ( byte [ ] )ChangeFailureMethod ( DeleteFailureMethod (this, encryptorItem, Context ) ) );
}
[ MethodImpl( MethodImplOptions.NoInlining ) ]
protected override byte [ ] SetupGenericAnnotation (byte [ ] instantValue, string accessorQuery )
{
// The length passed on is the input's own length, so a 32-byte input sends 32 to PrepareAttr,
// together with AwakeAttr() as the salt argument and Context followed by the string for index
// 212208.
return ( byte [ ] )ConcatFailureMethod( instantValue, instantValue.Length, AwakeAttr(), StopFailureMethod( accessorQuery, PatchFailureMethod(212208)));}
[ MethodImpl( MethodImplOptions.NoInlining ) ]
protected override byte [ ] SetGenericAnnotation (byte [ ] ivLocator, string iParam )
{
return ( byte [ ] )ConcatFailureMethod( ivLocator, ivLocator.Length, AwakeAttr(), StopFailureMethod(iParam, PatchFailureMethod(212242)));}
[ MethodImpl( MethodImplOptions.NoInlining ) ]
protected override byte [ ] InitGenericAnnotation (byte [ ] rgRecord )
{
// Builds a DeriveBytes over the input from PushPage, SetupAttr and a shared IndexerItem value, and
// draws StartPage() bytes from it. The finally disposes it even when GetBytes throws. The null
// check always passes once the constructor has returned, because new either yields an object or
// throws.
RegistryPublisherStub localValue = new RegistryPublisherStub( rgRecord, PushPage(), SetupAttr(), Telvozo.Authentication.IndexerItem._ReponseItem );
try
{
return (byte [ ])PostFailureMethod ( localValue, StartPage() );
}
finally
{
    if ( localValue != null )
    {
        CompareFailureMethod( localValue );
    }
}
}
/// <summary>
/// Encryption setup. BlockSize and KeySize are assigned before Key because, on SymmetricAlgorithm,
/// setting KeySize drops any key already set and setting BlockSize drops the IV. Reversing the
/// order would lose the key from CreatePage.
/// </summary>
[ MethodImpl( MethodImplOptions.NoInlining ) ]
protected override void AwakeGenericAnnotation (  )
{
Aes xmlItem = RegItem.readerItem.Invoke(  );
CallFailureMethod ( xmlItem, ResetPage() );
CreateFailureMethod ( xmlItem, StartPage() );
InterruptFailureMethod ( xmlItem, CreatePage() );
NewAttr( xmlItem );
PublishFailureMethod( PrintAttr() );
// The IV generated on the algorithm from PrintAttr is kept in IV, where RunGenericAnnotation reads
// it back.
IV = ( byte [ ] )ChangeFailureMethod ( AddFailureMethod( PrintAttr() ) );
RestartAttr( Telvozo.Authentication.IndexerItem.m_ParserItem.Invoke(  ) );
InsertFailureMethod ( ConnectAttr(), AssetPage() );
}
/// <summary>
/// Decryption counterpart. The stored IV is set after BlockSize, whose setter would discard it. A
/// null IV makes the setter throw ArgumentNullException, and one whose length does not match the
/// block size throws CryptographicException.
/// </summary>
[ MethodImpl( MethodImplOptions.NoInlining ) ]
protected override void RunGenericAnnotation (  )
{
Aes propsItem = RegItem.readerItem.Invoke(  );
CallFailureMethod ( propsItem, ResetPage() );
CreateFailureMethod ( propsItem, StartPage() );
CalcFailureMethod ( propsItem, IV );
InterruptFailureMethod ( propsItem, CreatePage() );
NewAttr( propsItem );
// CreateDecryptor works from the key and IV currently held by the algorithm PrintAttr returns.
OrderFailureMethod( PrintAttr() );
RestartAttr( Telvozo.Authentication.IndexerItem.m_ParserItem.Invoke(  ) );
InsertFailureMethod ( ConnectAttr(), AssetPage() );
}
[ MethodImpl( MethodImplOptions.NoInlining ) ]
internal static void CountFailureGetter() 
{
ContextPublisherStub.VerifyFailureUtils(  );
}
/// <summary>
/// Casting value to ManagerItem or load to byte[] throws InvalidCastException on a wrong type,
/// while a null load reaches Initialize as null.
/// </summary>
[ MethodImpl( MethodImplOptions.NoInlining ) ]
internal static void RegisterFailureGetter(object value, object load )
{
ManagerItem targetItem = ( ManagerItem )value;
targetItem.Initialize( ( byte[] ) load );
}
[ MethodImpl( MethodImplOptions.NoInlining ) ]
internal static void RevertFailureGetter(object value )
{
ManagerItem targetItem = ( ManagerItem )value;
targetItem.AwakeGenericAnnotation(  );
}
/// <summary>
/// These two return constants: CalculateFailureGetter always true and InvokeFailureGetter always
/// false, independent of any instance.
/// </summary>
[ MethodImpl( MethodImplOptions.NoInlining ) ]
internal static bool CalculateFailureGetter() 
{
return true;
}
[ MethodImpl( MethodImplOptions.NoInlining ) ]
internal static bool InvokeFailureGetter() 
{
return false;
}
[ MethodImpl( MethodImplOptions.NoInlining ) ]
internal static void AssetFailureMethod(object value )
{
ManagerItem targetItem = ( ManagerItem )value;
targetItem.RunGenericAnnotation(  );
}
[ MethodImpl( MethodImplOptions.NoInlining ) ]
internal static object PrepareFailureMethod(object value, object load )
{
ManagerItem targetItem = ( ManagerItem )value;
return targetItem.InitGenericAnnotation( ( byte[] ) load );
}
[ MethodImpl( MethodImplOptions.NoInlining ) ]
internal static object ChangeFailureMethod(object value )
{
return PolicyPublisherStub.InterruptAttr( value );
}
[ MethodImpl( MethodImplOptions.NoInlining ) ]
internal static object DefineFailureMethod(object value, object load, object context )
{
ManagerItem targetItem = ( ManagerItem )value;
return targetItem.SetupGenericAnnotation( ( byte[] ) load, ( string ) context );
}
[ MethodImpl( MethodImplOptions.NoInlining ) ]
internal static object DeleteFailureMethod(object value, object load, object context )
{
ManagerItem targetItem = ( ManagerItem )value;
return targetItem.SetGenericAnnotation( ( byte[] ) load, ( string ) context );
}
[ MethodImpl( MethodImplOptions.NoInlining ) ]
internal static object PatchFailureMethod(int index )
{
return global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer( index );
}
[ MethodImpl( MethodImplOptions.NoInlining ) ]
internal static object StopFailureMethod(object first, object second )
{
// string.Concat treats a null argument as empty, so a null Context yields just the looked-up
// string.
return string.Concat( ( string ) first, ( string ) second );
}
[ MethodImpl( MethodImplOptions.NoInlining ) ]
internal static object ConcatFailureMethod(object value, int length, object salt, object password )
{
return global::MyFamilyTree.Filter.IssuerPrototypeFilter.PrepareAttr( value, length, salt, password );
}
[ MethodImpl( MethodImplOptions.NoInlining ) ]
internal static object PostFailureMethod(object value, int count )
{
return ( ( DeriveBytes ) value ).GetBytes( count );
}
[ MethodImpl( MethodImplOptions.NoInlining ) ]
internal static void CompareFailureMethod(object value )
{
( ( IDisposable ) value ).Dispose(  );
}
/// <summary>
/// SymmetricAlgorithm rejects a BlockSize or KeySize outside its legal sizes, and a Key of illegal
/// length, with CryptographicException.
/// </summary>
[ MethodImpl( MethodImplOptions.NoInlining ) ]
internal static void CallFailureMethod(object value, int size )
{
( ( SymmetricAlgorithm ) value ).BlockSize = size;
}
[ MethodImpl( MethodImplOptions.NoInlining ) ]
internal static void CreateFailureMethod(object value, int size )
{
( ( SymmetricAlgorithm ) value ).KeySize = size;
}
[ MethodImpl( MethodImplOptions.NoInlining ) ]
internal static void InterruptFailureMethod(object value, object key )
{
( ( SymmetricAlgorithm ) value ).Key = ( byte[] ) key;
}
[ MethodImpl( MethodImplOptions.NoInlining ) ]
internal static void PublishFailureMethod(object value )
{
( ( SymmetricAlgorithm ) value ).GenerateIV(  );
}
[ MethodImpl( MethodImplOptions.NoInlining ) ]
internal static object AddFailureMethod(object value )
{
return ( ( SymmetricAlgorithm ) value ).IV;
}
/// <summary>
/// The hash's key comes from AssetPage, independent of the AES key above.
/// </summary>
[ MethodImpl( MethodImplOptions.NoInlining ) ]
internal static void InsertFailureMethod(object value, object key )
{
( ( KeyedHashAlgorithm ) value ).Key = ( byte[] ) key;
}
[ MethodImpl( MethodImplOptions.NoInlining ) ]
internal static void CalcFailureMethod(object value, object iv )
{
( ( SymmetricAlgorithm ) value ).IV = ( byte[] ) iv;
}
[ MethodImpl( MethodImplOptions.NoInlining ) ]
internal static object OrderFailureMethod(object value )
{
return ( ( SymmetricAlgorithm ) value ).CreateDecryptor(  );
}
}
}
