/*
 * Provides two stream helpers. The first is a copy that overlaps each asynchronous write to the
 * destination with the next read from the source. The second is an equality check that compares
 * two MemoryStreams by length and then by full contents. Each stream operation goes through a
 * one-line wrapper that casts its object arguments to Stream, byte[] or IAsyncResult.
 */
using System;
using System.Linq;
using System.IO;

namespace MyFamilyTree.Workers
{
  static class StreamCopyExtensions
  {
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static void CopyToDoubleBuffered(this object config, object second)
    {
      int len = 0;
      // Two 81920-byte buffers let one be written while the other is being filled.
      byte[] buffer1 = new byte[81920], buffer2 = new byte[81920];
      IAsyncResult ar = null;
      len = DisableSupportedWriter(config, buffer1, 0, 81920);
      // A read that returns 0 marks the end of the source, so an empty source writes nothing.
      while (len > 0)
      {
        // The swap puts the freshly read data in buffer2 for the write, so the next Read fills the
        // buffer whose earlier write has already been ended.
        byte[] buffer3 = buffer2;
        buffer2 = buffer1;
        buffer1 = buffer3;

        ar = (IAsyncResult) CollectSupportedWriter(second, buffer2, 0, len, null, null);
        // The next read runs while the write is pending, and EndWrite then waits for that write.
        // So at most one write is outstanding, and it finishes before its buffer is read into
        // again.
        len = DisableSupportedWriter(config, buffer1, 0, 81920);
        FlushSupportedWriter(second, ar);
      }
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static int DisableSupportedWriter(object a, object b, int c, int d)
    {
      return ((Stream) a).Read((byte[]) b, c, d);
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object CollectSupportedWriter(object a, object b, int c, int d, object e, object f)
    {
      return ((Stream) a).BeginWrite((byte[]) b, c, d, (AsyncCallback) e, f);
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void FlushSupportedWriter(object a, object b)
    {
      ((Stream) a).EndWrite((IAsyncResult) b);
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static bool ConnectSupportedWriter() // returns true
    {
      return true;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static bool TestSupportedWriter() // returns false
    {
      return false;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static bool MemoryContentEquals(this object spec, object map)
    {
      // Different lengths settle the answer without reading either stream.
      if (SortSupportedWriter(spec) != SortSupportedWriter(map))
        return false;
      VisitSupportedWriter(spec, 0);
      VisitSupportedWriter(map, 0);
      // ToArray needs both arguments to be MemoryStreams, and the cast throws otherwise.
      var specStream = (byte[]) GetSupportedWriter(spec);
      var mapStream = (byte[]) GetSupportedWriter(map);
      return specStream.SequenceEqual(mapStream);
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static long SortSupportedWriter(object a)
    {
      return ((Stream) a).Length;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void VisitSupportedWriter(object a, long b)
    {
      ((Stream) a).Position = b;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object GetSupportedWriter(object a)
    {
      return ((MemoryStream) a).ToArray();
    }
  }
}
