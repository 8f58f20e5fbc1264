using System;
using System.IO;
using System.IO.Compression;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Xml.Serialization;

namespace Telvozo.MyFamilyTree.Crypto
{
  internal class XmlEncryption<T> : IDisposable
  {
    private readonly XmlSerializer _xmlSerializer;
    private byte[] _password;
    private byte[] _salt;
    private readonly int _iterations;

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal T Read(string filename)
    {
      try
      {
        // A missing file yields default(T), the same result as a failed read, so callers cannot
        // tell the two apart.
        if (!File.Exists(filename)) return default(T);
        using (FileStream fstream = new FileStream(filename, FileMode.Open, FileAccess.Read))
        {
          // When no salt is configured, the file starts with two 32-byte fields. The first is only
          // read past, and the second is the key salt.
          byte[] salt1 = new byte[32], salt2 = new byte[32];
          if (_salt == null)
          {
            fstream.Read(salt1, 0, 32);
            fstream.Read(salt2, 0, 32);
          }
          else
          {
            salt2 = CryptoExtensions.CloneBytes(_salt);
          }
          using (AesCryptoServiceProvider aes = new AesCryptoServiceProvider()
          {
            BlockSize = 128,
            KeySize = 256
          })
          using (Rfc2898DeriveBytes drb = new Rfc2898DeriveBytes(_password, salt2, _iterations))
          {
            // The key (32 bytes) and then the IV (16 bytes) come from the same derivation stream,
            // so swapping these two lines changes both values.
            aes.Key = drb.GetBytes(aes.KeySize / 8);
            aes.IV = drb.GetBytes(aes.BlockSize / 8);
            // The data is decrypted first and then inflated, which undoes a deflate-then-encrypt
            // write.
            return SerializerHelper.DeserializeFromStream<T>(new DeflateStream(new CryptoStream(fstream, aes.CreateDecryptor(), CryptoStreamMode.Read), CompressionMode.Decompress), _xmlSerializer);
          }
        }
      }
      catch (Exception ex)
      {
        // Any failure, including a wrong password, is logged and falls through to return
        // default(T).
        Logger.Log(ex, true);
      }
      return default(T);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected virtual void Dispose(bool disposing)
    {
      if (disposing)
      {
        // _password must be non-null here, or Dispose throws.
        Array.Clear(_password, 0, _password.Length);
        if (_salt != null)
        {
          Array.Clear(_salt, 0, _salt.Length);
        }
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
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
}
