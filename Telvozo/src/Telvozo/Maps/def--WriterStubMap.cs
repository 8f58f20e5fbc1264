/*
 * Turns a string into a Base64 token: its UTF-8 bytes are encrypted with a cipher from a
 * WatcherItem, and a hash is stamped over the front of the buffer. FillAttr drives the whole
 * sequence, and the helpers on the last line each wrap one library or item call. The helpers cast
 * the item to Telvozo.Authentication.MapperItem to read its fields, lengths, cipher and hash
 * algorithm. The buffer is laid out as a hash slot, then the Header, the PushPage bytes, the IV
 * and the ciphertext. Steps must run in order, because the hash is computed only after the
 * ciphertext is complete.
 */
using Telvozo.Records;
using MyFamilyTree.Workers;
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Runtime.CompilerServices;
namespace Telvozo.Maps{ internal static class WriterStubMap {
[MethodImpl(MethodImplOptions.NoInlining)] internal static string FillAttr(object reference,object reg){
    // reference must be a string, because the helper casts it before UTF-8 encoding; a null or
    // non-string argument throws here.
    byte[] data=(byte[])ConcatFailureRepository(StopFailureRepository(),reference);
    // reg must be a byte array. The item is created outside the try, and the finally block
    // disposes it on every exit path.
    WatcherItem item=new WatcherItem((byte[])reg,(string)PostFailureRepository(212262));
    try{
        using(MemoryStream stream=new MemoryStream()){
            // Writes a zero-filled block of ComputePage bytes as a placeholder, which reserves the
            // slot that the hash overwrites at the end.
            CallFailureRepository(stream,new byte[CompareFailureRepository(item)],0,CompareFailureRepository(item));
            // Every field is written with a count taken from the item, so each count must not
            // exceed the length of the array it goes with, or Write throws.
            CallFailureRepository(stream,CreateFailureRepository(item),0,InterruptFailureRepository(item));
            CallFailureRepository(stream,PublishFailureRepository(item),0,AddFailureRepository(item));
            CallFailureRepository(stream,InsertFailureRepository(item),0,CalcFailureRepository(item));
            // The CryptoStream writes into the same MemoryStream, so the ciphertext lands directly
            // after the IV.
            CryptoStream encStream=new CryptoStream(stream,(ICryptoTransform)CancelFailureRepository(OrderFailureRepository(item)),CryptoStreamMode.Write);
            CallFailureRepository(encStream,data,0,data.Length);
            // FlushFinalBlock writes the last padded block into the stream; without it, the tail
            // of the ciphertext would be missing when the hash runs.
            CloneFailureRepository(encStream);
            // Seeking past the placeholder means ComputeHash reads from there to the end: header,
            // PushPage bytes, IV and ciphertext, but not the slot itself.
            EnableFailureRepository(stream,CompareFailureRepository(item),SeekOrigin.Begin);
            byte[] hash=(byte[])AwakeFailureRepository(RestartFailureRepository(item),stream);
            EnableFailureRepository(stream,0,SeekOrigin.Begin);
            // Only the first ComputePage bytes of the hash go into the slot at offset 0. A hash
            // shorter than that count makes Write throw.
            CallFailureRepository(stream,hash,0,CompareFailureRepository(item));
            MoveFailureRepository(stream);
            // ToArray returns the whole buffer regardless of the current position, so the Base64
            // text covers the hash slot and everything after it.
            return(string)DestroyFailureRepository(ListFailureRepository(stream));
        }
    }finally{if(item!=null){PopFailureRepository(item);}}
}
/// <summary>
/// Each helper casts its object arguments back to the real type and makes exactly one call, and
/// NoInlining keeps each one as its own call frame.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)] internal static object StopFailureRepository(){return Encoding.UTF8;}[MethodImpl(MethodImplOptions.NoInlining)] internal static object ConcatFailureRepository(object a,object b){return((Encoding)a).GetBytes((string)b);}[MethodImpl(MethodImplOptions.NoInlining)] internal static object PostFailureRepository(int info_Y){return CustomerCustomer.DeleteGenericInitializer(info_Y);}[MethodImpl(MethodImplOptions.NoInlining)] internal static int CompareFailureRepository(object a){return((Telvozo.Authentication.MapperItem)a).ComputePage();}[MethodImpl(MethodImplOptions.NoInlining)] internal static void CallFailureRepository(object a,object b,int c,int d){((Stream)a).Write((byte[])b,c,d);}[MethodImpl(MethodImplOptions.NoInlining)] internal static object CreateFailureRepository(object a){return((Telvozo.Authentication.MapperItem)a).Header;}[MethodImpl(MethodImplOptions.NoInlining)] internal static int InterruptFailureRepository(object a){return((Telvozo.Authentication.MapperItem)a).ClonePage();}[MethodImpl(MethodImplOptions.NoInlining)] internal static object PublishFailureRepository(object a){return((Telvozo.Authentication.MapperItem)a).PushPage();}[MethodImpl(MethodImplOptions.NoInlining)] internal static int AddFailureRepository(object a){return((Telvozo.Authentication.MapperItem)a).RatePage();}[MethodImpl(MethodImplOptions.NoInlining)] internal static object InsertFailureRepository(object a){return((Telvozo.Authentication.MapperItem)a).IV;}[MethodImpl(MethodImplOptions.NoInlining)] internal static int CalcFailureRepository(object a){return((Telvozo.Authentication.MapperItem)a).VisitPage();}[MethodImpl(MethodImplOptions.NoInlining)] internal static object OrderFailureRepository(object a){return((Telvozo.Authentication.MapperItem)a).PrintAttr();}[MethodImpl(MethodImplOptions.NoInlining)] internal static object CancelFailureRepository(object a){return((SymmetricAlgorithm)a).CreateEncryptor();}[MethodImpl(MethodImplOptions.NoInlining)] internal static void CloneFailureRepository(object a){((CryptoStream)a).FlushFinalBlock();}[MethodImpl(MethodImplOptions.NoInlining)] internal static long EnableFailureRepository(object a,long b,SeekOrigin c){return((Stream)a).Seek(b,c);}[MethodImpl(MethodImplOptions.NoInlining)] internal static object RestartFailureRepository(object a){return((Telvozo.Authentication.MapperItem)a).ConnectAttr();}[MethodImpl(MethodImplOptions.NoInlining)] internal static object AwakeFailureRepository(object a,object b){return((HashAlgorithm)a).ComputeHash((Stream)b);}[MethodImpl(MethodImplOptions.NoInlining)] internal static void MoveFailureRepository(object a){((Stream)a).Flush();}[MethodImpl(MethodImplOptions.NoInlining)] internal static object ListFailureRepository(object a){return((MemoryStream)a).ToArray();}[MethodImpl(MethodImplOptions.NoInlining)] internal static object DestroyFailureRepository(object a){return Convert.ToBase64String((byte[])a);}[MethodImpl(MethodImplOptions.NoInlining)] internal static void PopFailureRepository(object a){((IDisposable)a).Dispose();}[MethodImpl(MethodImplOptions.NoInlining)] internal static bool DeleteFailureRepository(){return true;}[MethodImpl(MethodImplOptions.NoInlining)] internal static bool PatchFailureRepository(){return false;}}}
