/*
 * Byte-level helpers for SecureString values and byte arrays: length-checked comparisons that scan
 * every byte, copying a SecureString's characters out as raw UTF-16, UTF-8 or ASCII bytes, and
 * manual string encoding, cloning and concatenation. Every SecureString is first copied into
 * unmanaged memory, as a BSTR or a global Unicode allocation. Each method releases that memory in
 * a finally block through the zeroing free calls, so the unmanaged copy is wiped even when an
 * exception escapes. The one-line helpers at the bottom wrap the individual Marshal, Encoding and
 * Buffer calls.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
namespace Telvozo.Stubs{ internal static class PolicyPublisherStub {
/// <summary>
/// Arrays of different lengths return false at once. Equal-length arrays are always scanned to the
/// end, and NoOptimization keeps the JIT from reshaping the loop.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)] public static bool RemoveAttr(object info,object second){
    if(((Array)info).Length!=((Array)second).Length){return false;}
    int length=((Array)info).Length;
    int diff=0;
    // Any nonzero difference leaves diff nonzero, because OR only adds bits. Example: {1,2}
    // against {1,3} gives 0 | (2-3) = -1, so the method returns false.
    for(int i=0;i<length;i++){diff|=((byte[])info)[i]-((byte[])second)[i];}
    return diff==0;
}
/// <summary>
/// Compares two SecureString values byte by byte. Null or empty inputs return false, so two empty
/// strings are reported as unequal.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)] public static bool CancelAttr(object res,object cont){
    if(res==null){return false;}
    if(cont==null){return false;}
    if(ViewFailureRepository(res)==0){return false;}
    if(ViewFailureRepository(cont)==0){return false;}
    if(ViewFailureRepository(res)!=ViewFailureRepository(cont)){return false;}
    nint first=IntPtr.Zero;
    nint other=IntPtr.Zero;
    try{
        first=InitFailureRepository(res);
        other=InitFailureRepository(cont);
        // A BSTR keeps its byte length, without the terminator, in the four bytes before the
        // pointer. A 3-character string therefore reads 6 here, and the loop compares bytes, not
        // characters.
        int firstLength=FindFailureRepository(first,-4);
        int otherLength=FindFailureRepository(other,-4);
        if(firstLength!=otherLength){return false;}
        int diff=0;
        for(int k=0;k<otherLength;k++){
            byte left=UpdateFailureRepository(first,k);
            byte right=UpdateFailureRepository(other,k);
            diff|=left-right;
        }
        return diff==0;
    }finally{if(ValidateFailureRepository(other,IntPtr.Zero)){ReflectFailureRepository(other);}if(ValidateFailureRepository(first,IntPtr.Zero)){ReflectFailureRepository(first);}}
}
/// <summary>
/// Copies the SecureString's characters as raw UTF-16 bytes, two per character, into an ordinary
/// managed array.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)] public static unsafe byte[] CalculateAttr(this object res){
    nint s=IntPtr.Zero;
    try{
        s=InitFailureRepository(res);
        byte* ptr=(byte*)(void*)s;
        // Example: a 3-character string yields 6 bytes, low byte first per character on
        // little-endian platforms; an empty string yields an empty array.
        byte[] bytes=new byte[ViewFailureRepository(res)*2];
        for(int i=0;i<bytes.Length;i++){bytes[i]=*ptr++;}
        return bytes;
    }finally{if(ValidateFailureRepository(s,IntPtr.Zero)){ReflectFailureRepository(s);}}
}
/// <summary>
/// Copies the SecureString into a Unicode global allocation, builds a managed string from it, and
/// returns its UTF-8 bytes.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)] public static byte[] CollectAttr(this object reference){
    nint ptr=IntPtr.Zero;
    string text=string.Empty;
    GCHandle gCHandle=ResetFailureRepository(text,GCHandleType.Pinned);
    try{
        ptr=IncludeFailureRepository(reference);
        // PtrToStringUni returns null for a zero pointer, which is why the next step yields a null
        // result in that case instead of calling GetBytes.
        text=(string)QueryFailureRepository(ptr);
        object result;
        if(text!=null){result=TestFailureRepository(ConnectFailureRepository(),text);}else{result=null;}
        return(byte[])result;
    }finally{text=null;gCHandle.Free();DisableFailureRepository(ptr);}
}
/// <summary>
/// Matches CollectAttr but encodes with ASCII, so any character above U+007F becomes the '?' byte.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)] public static byte[] ReadAttr(this object value){
    nint ptr=IntPtr.Zero;
    string text=string.Empty;
    GCHandle gCHandle=ResetFailureRepository(text,GCHandleType.Pinned);
    try{
        ptr=IncludeFailureRepository(value);
        text=(string)QueryFailureRepository(ptr);
        object result;
        if(text!=null){result=TestFailureRepository(CollectFailureRepository(),text);}else{result=null;}
        return(byte[])result;
    }finally{text=null;gCHandle.Free();DisableFailureRepository(ptr);}
}
/// <summary>
/// Builds UTF-16 little-endian bytes by hand, low byte then high byte. Example: 'A' gives 0x41,
/// 0x00 and U+20AC gives 0xAC, 0x20; surrogate pairs pass through as their two separate code units.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)] internal static byte[] InstantiateAttr(this object reference){
    int length=FlushFailureRepository(reference);
    byte[] array=new byte[length*2];
    for(int i=0;i<length;i++){
        char c=SortFailureRepository(reference,i);
        array[i*2]=(byte)c;
        array[i*2+1]=(byte)(c>>8);
    }
    return array;
}
/// <summary>
/// Array.Clone yields a new array of the same length, a shallow copy. A null argument returns null
/// instead of throwing.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)] internal static byte[] InterruptAttr(this object last){return(byte[])(last!=null?VisitFailureRepository(last):null);}
/// <summary>
/// Concatenates two byte arrays. Example: lengths 3 and 2 give a 5-byte array with the second array
/// starting at index 3; BlockCopy counts bytes, which equals the element count only for byte
/// arrays.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)] internal static byte[] CheckAttr(this object info,object selection){
    byte[] a=new byte[((Array)info).Length+((Array)selection).Length];
    GetFailureRepository(info,0,a,0,((Array)info).Length);
    GetFailureRepository(selection,0,a,((Array)info).Length,((Array)selection).Length);
    return a;
}
/// <summary>
/// Each helper wraps one call and casts its object arguments to the real type, so a wrong argument
/// type surfaces as an InvalidCastException inside the helper.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)] internal static bool ExcludeFailureRepository(){return true;}[MethodImpl(MethodImplOptions.NoInlining)] internal static bool CustomizeFailureRepository(){return false;}[MethodImpl(MethodImplOptions.NoInlining)] internal static int ViewFailureRepository(object a){return((System.Security.SecureString)a).Length;}[MethodImpl(MethodImplOptions.NoInlining)] internal static nint InitFailureRepository(object a){return System.Runtime.InteropServices.Marshal.SecureStringToBSTR((System.Security.SecureString)a);}[MethodImpl(MethodImplOptions.NoInlining)] internal static int FindFailureRepository(nint a,int b){return System.Runtime.InteropServices.Marshal.ReadInt32(a,b);}[MethodImpl(MethodImplOptions.NoInlining)] internal static byte UpdateFailureRepository(nint a,int b){return System.Runtime.InteropServices.Marshal.ReadByte(a,b);}[MethodImpl(MethodImplOptions.NoInlining)] internal static bool ValidateFailureRepository(IntPtr a,nint b){return a!=b;}[MethodImpl(MethodImplOptions.NoInlining)] internal static void ReflectFailureRepository(nint a){System.Runtime.InteropServices.Marshal.ZeroFreeBSTR(a);}[MethodImpl(MethodImplOptions.NoInlining)] internal static GCHandle ResetFailureRepository(object a,GCHandleType b){return GCHandle.Alloc(a,b);}[MethodImpl(MethodImplOptions.NoInlining)] internal static nint IncludeFailureRepository(object a){return System.Runtime.InteropServices.Marshal.SecureStringToGlobalAllocUnicode((System.Security.SecureString)a);}[MethodImpl(MethodImplOptions.NoInlining)] internal static object QueryFailureRepository(nint a){return System.Runtime.InteropServices.Marshal.PtrToStringUni(a);}[MethodImpl(MethodImplOptions.NoInlining)] internal static object ConnectFailureRepository(){return Encoding.UTF8;}[MethodImpl(MethodImplOptions.NoInlining)] internal static object TestFailureRepository(object a,object b){return((Encoding)a).GetBytes((string)b);}[MethodImpl(MethodImplOptions.NoInlining)] internal static void DisableFailureRepository(nint a){System.Runtime.InteropServices.Marshal.ZeroFreeGlobalAllocUnicode(a);}[MethodImpl(MethodImplOptions.NoInlining)] internal static object CollectFailureRepository(){return Encoding.ASCII;}[MethodImpl(MethodImplOptions.NoInlining)] internal static int FlushFailureRepository(object a){return((string)a).Length;}[MethodImpl(MethodImplOptions.NoInlining)] internal static char SortFailureRepository(object a,int b){return((string)a)[b];}[MethodImpl(MethodImplOptions.NoInlining)] internal static object VisitFailureRepository(object a){return((Array)a).Clone();}[MethodImpl(MethodImplOptions.NoInlining)] internal static void GetFailureRepository(object a,int b,object c,int d,int e){Buffer.BlockCopy((Array)a,b,(Array)c,d,e);}
}}
