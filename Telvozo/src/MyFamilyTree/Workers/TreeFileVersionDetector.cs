/*
 * Works out which format version a tree file uses and opens it with the matching handler.
 * DetectVersion opens the file read-only and compares fixed 32-byte header regions with three
 * stored signatures. The bytes at offset 0 are checked against the version 4 signature, the bytes
 * at offset 64 against versions 6 and 7, and any other file is treated as version 3. OpenByVersion
 * passes the path and its two other arguments to MockAnnotationMock.InsertAttr for versions 6 and
 * 7. For versions 3 and 4 it passes them to ConfigurationItem.LogoutAttr through
 * UpdateSupportedWriter, each with its own extra values.
 */
using System;
using System.Linq;
using System.IO;

using Telvozo.Stubs;
using Telvozo.Mocks;
using Telvozo.Listeners;

namespace MyFamilyTree.Workers
{
  static class TreeFileVersionDetector
  {
    /// <summary>
    /// The signature tables are stored as object and cast back to byte[] at each use, and only
    /// their first 32 bytes take part in detection.
    /// </summary>
    static readonly object Version6Signature = new byte[] { 85, 112, 100, 97, 116, 101, 32, 87, 111, 114, 107, 101, 114, 46, 32, 32, 67, 111, 112, 121, 114, 105, 103, 104, 116, 32, 40, 99, 41, 32, 49, 57, 57, 53 };
    static readonly object Version4Signature = new byte[] { 76, 97, 115, 116, 32, 117, 112, 100, 97, 116, 101, 32, 53, 47, 50, 50, 47, 49, 57, 57, 53, 32, 32, 32, 32, 32, 87, 32, 69, 120, 97, 109, 112, 108, 101, 0 };
    internal static readonly object Version7Signature = new byte[] { 69, 110, 116, 101, 114, 112, 114, 105, 115, 101, 32, 90, 101, 115, 116, 111, 114, 103, 97, 110, 115, 97, 116, 105, 111, 110, 32, 71, 101, 110, 101, 114, 97, 116, 111, 114 };
    /// <summary>
    /// This fixed set of six strings is passed as an extra argument only when version 3 files are
    /// opened.
    /// </summary>
    static readonly object _ComposerStub = new object[] { "Jane Example", "http://genealogy.example/", "100 Sample Rd.", "Sampletown", "New Jersey", "00000" };

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void ReadStruct(object first, object selection, object serv)
    {
      InitSupportedWriter(first, selection, serv);
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static bool OpenByVersion(object instance, object ivk, object template)
    {
      // Detection opens and reads the file, so a missing or unreadable path raises a file
      // exception here rather than returning false.
      int res = DetectVersion(instance);
      switch (res)
      {
        // Version 7 passes a null version number, while version 6 passes 6 explicitly to the same
        // handler.
        case 7: return MockAnnotationMock.InsertAttr(instance, ivk, template, default(int?));
        case 6: return MockAnnotationMock.InsertAttr(instance, ivk, template, 6);
        case 3: return UpdateSupportedWriter(instance, ivk, template, _ComposerStub, 1125);
        case 4: return UpdateSupportedWriter(instance, ivk, template, null, 10247);
        default: break;
      }
      return false;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static int ProbeSignatures(object first)
    {
      // FileShare.Read lets other readers keep the file open during detection, and the using block
      // closes the stream before the result is returned.
      using (var str = new FileStream((string) first, FileMode.Open, FileAccess.Read, FileShare.Read))
      {
        var header = new byte[32];
        ValidateSupportedWriter(str, header, 0, header.Length);
        // A file stores only the first 32 bytes of a signature, so only those are compared.
        if (header.SequenceEqual(((byte[]) Version4Signature).Take(32))) return 4;
        header = new byte[32];
        // Versions 6 and 7 keep their signature 64 bytes into the file, so the stream moves to
        // that absolute offset and a fresh zeroed buffer takes the second read.
        ReflectSupportedWriter(str, 64, SeekOrigin.Begin);
        ValidateSupportedWriter(str, header, 0, 32);
        if (header.SequenceEqual(((byte[]) Version6Signature).Take(32))) return 6;
        if (header.SequenceEqual(((byte[]) Version7Signature).Take(32))) return 7;
      }
      // A file that matches none of the signatures is reported as version 3.
      return 3;
  }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void InitSupportedWriter(object a, object b, object c)
    {
      MockAnnotationMock.PushAttr(a, b, c);
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static bool CustomizeSupportedWriter() // returns true
    {
      return true;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static bool ViewSupportedWriter() // returns false
    {
      return false;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static int DetectVersion(object a)
    {
      // ProbeSignatures can return only 3, 4, 6 or 7, or else it throws.
      return ProbeSignatures(a);
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static bool UpdateSupportedWriter(object a, object b, object c, object d, int task3)
    {
      return ConfigurationItem.LogoutAttr(a, b, c, d, task3);
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static int ValidateSupportedWriter(object a, object b, int c, int d)
    {
      return ((Stream) a).Read((byte[]) b, c, d);
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static long ReflectSupportedWriter(object a, long b, SeekOrigin c)
    {
      return ((Stream) a).Seek(b, c);
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void ResetSupportedWriter(object a)
    {
      ((IDisposable) a).Dispose();
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void IncludeSupportedWriter()
    {
      ContextPublisherStub.VerifyFailureUtils();
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void QuerySupportedWriter(object a, RuntimeFieldHandle b)
    {
      System.Runtime.CompilerServices.RuntimeHelpers.InitializeArray((Array) a, b);
    }
  }
}
