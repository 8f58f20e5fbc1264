/*
 * Trims trailing whitespace from a StringBuilder in place. It scans backward from the end and then
 * shortens Length, and every access to the builder goes through a small helper that casts the
 * object argument to StringBuilder.
 */
using System;
using System.Text;

namespace MyFamilyTree.Properties
{
  static class StringBuilderTrimExtensions
  {
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static System.Text.StringBuilder TrimEndInPlace(this object i)
    {
      int endIndex;

      // A null or empty argument is left untouched and returned as is, so null comes back as null.
      if (i != null && ComputeSupportedWriter(i) > 0)
      {
        endIndex = ComputeSupportedWriter(i) - 1;

        // The scan stops at the last non-whitespace character; if every character is whitespace,
        // endIndex ends at -1.
        while (endIndex >= 0)
        {
          char ch = PushSupportedWriter(i, endIndex);
          if (!char.IsWhiteSpace(ch))
            break;
          endIndex--;
        }

        // Setting Length to endIndex + 1 drops the trailing run: for "ab  ", endIndex stops at 1
        // and Length becomes 2, and a builder of only whitespace becomes empty.
        FillSupportedWriter(i, endIndex + 1);
      }

      return (System.Text.StringBuilder) i;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static int ComputeSupportedWriter(object a)
    {
      return ((System.Text.StringBuilder) a).Length;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static char PushSupportedWriter(object a, int b)
    {
      return ((System.Text.StringBuilder) a)[b];
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static bool RunSupportedWriter(char a)
    {
      return char.IsWhiteSpace(a);
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void FillSupportedWriter(object a, int b)
    {
      ((System.Text.StringBuilder) a).Length = b;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static bool SearchSupportedWriter() // returns true
    {
      return true;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static bool SetupSupportedWriter() // returns false
    {
      return false;
    }
  }
}
