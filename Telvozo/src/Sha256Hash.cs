/*
 * Computes the SHA-256 digest of a stream and returns it as text. HashStream hashes the stream
 * through ComputeHashBytes, formats the bytes with BytesToString, and then removes every
 * occurrence of the string fetched by GetString(8660).
 */
using System;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.IO;
using System.Runtime.CompilerServices;
internal static class Sha256Hash
{
    [MethodImpl(MethodImplOptions.NoInlining)]
	internal static string HashStream(object a)
	{
		// The provider is disposed in the finally block, so it is released even if hashing throws.
		var sha256 = new SHA256CryptoServiceProvider();
		try
		{
			// For example, bytes {0xAB, 0x01} format as "AB-01", which is uppercase hex with
			// hyphens, before the removal.
			return (string)ReplaceText(BytesToString(ComputeHashBytes(sha256, a)), GetString(8660), string.Empty);
		}
		finally
		{
			if (sha256 != null)
			{
				DisposeObject(sha256);
			}
		}
	}
	
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static object ComputeHashBytes(object a, object b)
    {
        // ComputeHash reads from the stream's current position to its end.
        return ((HashAlgorithm)a).ComputeHash((Stream)b);
    }
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static object BytesToString(object a)
    {
        return BitConverter.ToString((byte[])a);
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetString(int a)
    {
        return btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.anqs(a);
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object ReplaceText(object a, object b, object c)
    {
        // Replace throws if the old value is null or empty.
        return ((string)a).Replace((string)b, (string)c);
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void DisposeObject(object a)
    {
        ((IDisposable)a).Dispose();
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool ReturnTrue()
    {
        return true;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool ReturnFalse()
    {
        return false;
    }
}
