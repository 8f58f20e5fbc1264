/*
 * Compares and converts secret values held as SecureString or as byte arrays. Both equality
 * methods OR together the difference of every byte pair and test the total only after the loop.
 * That way the number of steps depends on the input lengths and not on where the first mismatch
 * is. The SecureString conversions copy the secret into unmanaged memory with Marshal, read it
 * back, and release that memory in a finally block with the Marshal calls that zero it before
 * freeing. Each remaining member wraps one framework call and casts its object arguments.
 */
using System.Security;
using System.Security.Cryptography;
using System.Text;
using System;
using System.Runtime.InteropServices;
namespace Telvozo.MyFamilyTree.Crypto
{
    internal static class CryptoExtensions
    {
        /// <summary>
        /// Flags 8 and 64 are NoInlining and NoOptimization, so the JIT neither inlines this method
        /// nor optimizes its loop. Both arguments must be byte arrays. Arrays of different length
        /// return false before the loop. Each difference is an int between -255 and 255, and any
        /// nonzero one sets a bit that no later OR can clear. For {1,2} against {1,5}, the total is
        /// 0 | -3, which is nonzero, so the result is false.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute((System.Runtime.CompilerServices.MethodImplOptions)(8 | 64))]
        public static bool ConstantTimeEquals(object left, object right)
        {
            if (((Array)left).Length != ((Array)right).Length)
            {
                return false;
            }
            int length = ((Array)left).Length;
            int difference = 0;
            for (int index = 0; index < length; index++)
            {
                difference |= ((byte[])left)[index] - ((byte[])right)[index];
            }
            return difference == 0;
        }
        /// <summary>
        /// Null, empty or different-length inputs return false before any unmanaged copy is made,
        /// so two empty SecureStrings never compare equal. Otherwise both are copied to BSTRs and
        /// compared byte by byte, as in ConstantTimeEquals.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute((System.Runtime.CompilerServices.MethodImplOptions)(8 | 64))]
        public static bool SecureStringEquals(object left, object right)
        {
            IntPtr leftBstr = IntPtr.Zero, rightBstr = IntPtr.Zero;
            if (left == null || right == null)
            {
                return false;
            }
            if (GetLength(left) == 0 || GetLength(right) == 0)
            {
                return false;
            }
            if (GetLength(left) != GetLength(right))
            {
                return false;
            }
            try
            {
                leftBstr = SecureStringToBstr(left);
                rightBstr = SecureStringToBstr(right);
                // A BSTR keeps its byte length, without the terminator, in the four bytes just
                // before the pointer. For a 3-character value this reads 6, so the loop compares 6
                // bytes.
                int leftByteLength = ReadInt32(leftBstr, -4);
                int rightByteLength = ReadInt32(rightBstr, -4);
                if (leftByteLength != rightByteLength)
                {
                    return false;
                }
                int difference = 0;
                for (int index = 0; index < rightByteLength; index++)
                {
                    byte leftByte = ReadByte(leftBstr, index);
                    byte rightByte = ReadByte(rightBstr, index);
                    difference |= leftByte - rightByte;
                }
                return difference == 0;
            }
            finally
            {
                // Each BSTR is wiped and freed only if it was allocated. This also covers the case
                // where the second conversion throws after the first one succeeded.
                if (IsNotEqual(rightBstr, IntPtr.Zero))
                {
                    ZeroFreeBstr(rightBstr);
                }
                if (IsNotEqual(leftBstr, IntPtr.Zero))
                {
                    ZeroFreeBstr(leftBstr);
                }
            }
        }
        /// <summary>
        /// Copies the SecureString's UTF-16 code units into a managed array in the order they sit
        /// in the BSTR, reading through a raw pointer. The BSTR is zeroed and freed afterwards, but
        /// the returned array is an ordinary managed copy that this method does not clear.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static unsafe byte[] ToUnicodeBytes(this object secureString)
        {
            byte[] result = default(byte[]);
            byte* source = default(byte*);
            IntPtr bstr = IntPtr.Zero;
            try
            {
                bstr = SecureStringToBstr(secureString);
                source = (byte*)(void*)bstr;
                // Length counts characters, so for "ab" the array has 4 bytes. The loop copies
                // exactly those 4 and stops before the terminator.
                result = new byte[GetLength(secureString) * 2];
                for (int index = 0; index < result.Length; index++)
                {
                    result[index] = *source++;
                }
                return result;
            }
            finally
            {
                if (IsNotEqual(bstr, IntPtr.Zero))
                {
                    ZeroFreeBstr(bstr);
                }
            }
        }
        /// <summary>
        /// Decodes the SecureString into a managed string through a global Unicode buffer, then
        /// encodes that string as UTF-8. The null check returns null instead of throwing, because
        /// PtrToStringUni yields null for a zero pointer.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static byte[] ToUtf8Bytes(this object secureString)
        {
            IntPtr unicodePointer = IntPtr.Zero;
            string text = string.Empty;
            GCHandle handle = AllocHandle(text, GCHandleType.Pinned);
            try
            {
                unicodePointer = SecureStringToGlobalAllocUnicode(secureString);
                text = (string)PtrToStringUni(unicodePointer);
                object bytes = null;
                if (text != null)
                {
                    bytes = GetBytes(GetUtf8Encoding(), text);
                }
                return (byte[])bytes;
            }
            finally
            {
                text = null;
                handle.Free();
                // Runs even when decoding or encoding throws, so the unmanaged Unicode copy is
                // zeroed and freed on every path past the allocation.
                ZeroFreeGlobalAllocUnicode(unicodePointer);
            }
        }
        /// <summary>
        /// Follows the same path as ToUtf8Bytes but encodes with Encoding.ASCII. That encoding
        /// replaces each character outside 0 to 127 with '?' (0x3F), so different secrets can
        /// produce equal byte arrays.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static byte[] ToAsciiBytes(this object secureString)
        {
            IntPtr unicodePointer = IntPtr.Zero;
            string text = string.Empty;
            GCHandle handle = AllocHandle(text, GCHandleType.Pinned);
            try
            {
                unicodePointer = SecureStringToGlobalAllocUnicode(secureString);
                text = (string)PtrToStringUni(unicodePointer);
                object bytes = null;
                if (text != null)
                {
                    bytes = GetBytes(GetAsciiEncoding(), text);
                }
                return (byte[])bytes;
            }
            finally
            {
                text = null;
                handle.Free();
                ZeroFreeGlobalAllocUnicode(unicodePointer);
            }
        }
        /// <summary>
        /// Builds UTF-16 little-endian bytes from a plain string by hand, with the low byte at the
        /// even index and the high byte at the odd one. 'é' (U+00E9) gives E9 00, and '€' (U+20AC)
        /// gives AC 20. An empty string gives an empty array, and null throws when its length is
        /// read.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static byte[] ToUnicodeByteArray(this object text)
        {
            int length = GetStringLength(text);
            byte[] result = new byte[length * 2];
            for (int index = 0; index < length; index++)
            {
                char character = GetCharAt(text, index);
                result[index * 2] = (byte)character;
                result[index * 2 + 1] = (byte)(character >> 8);
            }
            return result;
        }
        /// <summary>
        /// Returns a new array with the same bytes, or null for null input. Clearing the copy
        /// leaves the source untouched.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static byte[] CloneBytes(this object bytes)
        {
            return (byte[])(bytes != null ? CloneArray(bytes) : null);
        }
        /// <summary>
        /// Concatenates two byte arrays into a new one. For lengths 3 and 2, the result has 5 bytes
        /// and second starts at index 3. Either input being null throws when its length is read.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static byte[] Combine(this object first, object second)
        {
            byte[] result = new byte[((Array)first).Length + ((Array)second).Length];
            BlockCopy(first, 0, result, 0, ((Array)first).Length);
            BlockCopy(second, 0, result, ((Array)first).Length, ((Array)second).Length);
            return result;
        }
        /// <summary>
        /// Returns the SecureString's length in characters, not bytes, which is why ToUnicodeBytes
        /// doubles it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int GetLength(object secureString)
        {
            return ((SecureString)secureString).Length;
        }
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static IntPtr SecureStringToBstr(object secureString)
        {
            return System.Runtime.InteropServices.Marshal.SecureStringToBSTR((SecureString)secureString);
        }
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int ReadInt32(IntPtr pointer, int offset)
        {
            return System.Runtime.InteropServices.Marshal.ReadInt32(pointer, offset);
        }
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static byte ReadByte(IntPtr pointer, int offset)
        {
            return System.Runtime.InteropServices.Marshal.ReadByte(pointer, offset);
        }
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool IsNotEqual(System.IntPtr left, IntPtr right)
        {
            return left != right;
        }
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ZeroFreeBstr(IntPtr pointer)
        {
            System.Runtime.InteropServices.Marshal.ZeroFreeBSTR(pointer);
        }
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static System.Runtime.InteropServices.GCHandle AllocHandle(object value, System.Runtime.InteropServices.GCHandleType handleType)
        {
            return System.Runtime.InteropServices.GCHandle.Alloc(value, handleType);
        }
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static IntPtr SecureStringToGlobalAllocUnicode(object secureString)
        {
            return System.Runtime.InteropServices.Marshal.SecureStringToGlobalAllocUnicode((SecureString)secureString);
        }
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object PtrToStringUni(IntPtr pointer)
        {
            return System.Runtime.InteropServices.Marshal.PtrToStringUni(pointer);
        }
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetUtf8Encoding()
        {
            return Encoding.UTF8;
        }
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetBytes(object encoding, object text)
        {
            return ((Encoding) encoding).GetBytes((string) text);
        }
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ZeroFreeGlobalAllocUnicode(IntPtr pointer)
        {
            System.Runtime.InteropServices.Marshal.ZeroFreeGlobalAllocUnicode(pointer);
        }
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetAsciiEncoding()
        {
            return Encoding.ASCII;
        }
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int GetStringLength(object text)
        {
            return ((string) text).Length;
        }
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static char GetCharAt(object text, int index)
        {
            return ((string) text)[index];
        }
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object CloneArray(object array)
        {
            return ((Array) array).Clone();
        }
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void BlockCopy(object source, int sourceOffset, object destination, int destinationOffset, int count)
        {
            System.Buffer.BlockCopy((Array) source, sourceOffset, (Array) destination, destinationOffset, count);
        }
    }
}
