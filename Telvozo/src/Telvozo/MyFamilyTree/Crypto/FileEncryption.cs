using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;

namespace Telvozo.MyFamilyTree.Crypto
{
  internal static class FileEncryption
  {
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool Decrypt(object inputFile, object outputFile, object password, object salt, int iterations)
    {
      // The input file opens with FileShare.Read, so other readers can still open it during
      // decryption.
      using (FileStream fsCrypt = new FileStream((string)inputFile, FileMode.Open, FileAccess.Read, FileShare.Read))
      {
        byte[] salt1;
        // With no salt given, the file header holds two 32-byte fields. The first is skipped, and
        // the second becomes the key salt, so the ciphertext starts at byte 64.
        if (salt == null)
        {
          salt1 = new byte[32];
          Read(fsCrypt, salt1, 0, salt1.Length);

          salt = new byte[32];
          Read(fsCrypt, salt, 0, ((Array)salt).Length);
        }
        else
        {
          // A supplied salt is first combined with the password bytes, so the same salt gives
          // different keys for different passwords.
          salt = CryptoExtensions.Combine(CryptoExtensions.ToUtf8Bytes(password), salt);
        }
        AesCryptoServiceProvider provider = new AesCryptoServiceProvider();
        SetBlockSize(provider, 128);
        SetKeySize(provider, 256);
        using (AesCryptoServiceProvider aes = provider)
        {
          using (Rfc2898DeriveBytes drb = new Rfc2898DeriveBytes(CryptoExtensions.ToUtf8Bytes(password), (byte[])salt, iterations))
          {
            // The key is 256 / 8 = 32 bytes and is taken before the 128 / 8 = 16-byte IV. This
            // order must match the encrypting side.
            SetKey(aes, GetBytes(drb, GetKeySize(aes) / 8));
            SetIV(aes, GetBytes(drb, GetBlockSize(aes) / 8));

            // FileMode.Create truncates any existing output before decryption starts, so a failed
            // run leaves a partial or empty file behind.
            using (FileStream fsOutput = new FileStream((string)outputFile, FileMode.Create))
            {
              try
              {
                CopyTo(new CryptoStream(fsCrypt, (ICryptoTransform)CreateDecryptor(aes), CryptoStreamMode.Read), fsOutput);
              }
              catch (CryptographicException)
              {
                // Only a CryptographicException, typically bad padding from a wrong password or
                // salt, maps to false. Other I/O errors propagate to the caller.
                return false;
              }
              return true;
            }
          }
        }
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static int Read(object stream, object buffer, int offset, int count)
    {
      return ((Stream)stream).Read((byte[])buffer, offset, count);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetBlockSize(object algorithm, int value)
    {
      ((SymmetricAlgorithm)algorithm).BlockSize = value;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetKeySize(object algorithm, int value)
    {
      ((SymmetricAlgorithm)algorithm).KeySize = value;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static int GetKeySize(object algorithm)
    {
      return ((SymmetricAlgorithm)algorithm).KeySize;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetBytes(object deriveBytes, int cb)
    {
      return ((DeriveBytes)deriveBytes).GetBytes(cb);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetKey(object algorithm, object value)
    {
      ((SymmetricAlgorithm)algorithm).Key = (byte[])value;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static int GetBlockSize(object algorithm)
    {
      return ((SymmetricAlgorithm)algorithm).BlockSize;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetIV(object algorithm, object value)
    {
      ((SymmetricAlgorithm)algorithm).IV = (byte[])value;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object CreateDecryptor(object algorithm)
    {
      return ((SymmetricAlgorithm)algorithm).CreateDecryptor();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void CopyTo(object source, object destination)
    {
      ((Stream)source).CopyTo((Stream)destination);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void Release(object disposable)
    {
      ((IDisposable)disposable).Dispose();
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
