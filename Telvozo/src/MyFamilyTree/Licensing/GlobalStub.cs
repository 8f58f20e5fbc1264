/*
 * Holds small static helpers: a bit test on a byte that counts bits from the highest one down, a
 * byte array comparison that first checks lengths, and a formatter that turns bytes into text. The
 * format string and the exception messages come from DestroySupportedWriter, which passes an
 * integer key to CustomerCustomer.DeleteGenericInitializer. The other one-line methods cast their
 * object arguments to StringBuilder or string and make a single library call.
 */
using System;
using System.Text;

namespace MyFamilyTree.Licensing
{
    static class GlobalStub
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static bool CancelStruct(this byte config_Ptr,  int max_caller)
		{
			// Positions outside 0 to 7 throw before any shift is made.
			if (max_caller < 0 || max_caller > 7)
				throw new ArgumentOutOfRangeException(DestroySupportedWriter(38452) as string, DestroySupportedWriter(38466) as string);
		// Position 0 is the highest bit: for 0x05 (00000101), position 7 gives mask 0x01 and
		// returns true, and position 6 gives mask 0x02 and returns false.
		byte mask = (byte)(1 << (7 - max_caller));
		return (config_Ptr & mask) != 0;
			}
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool CalculateStruct(object instance, object vis)
        {
          byte[] first = (byte[]) instance;
          byte[] second = (byte[]) vis;
          if (first.Length != second.Length)  return false;
          int diff = 0;
          // Every pair is visited even after a mismatch; any nonzero difference, negative or
          // positive, sets bits in diff, so diff stays 0 only when all bytes match.
          for (int i = 0; i < first.Length; i++)
            diff |= first[i] - second[i];
          return diff == 0;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static string CollectStruct(this object reference)
        {
          byte[] result = (byte[]) reference;
          var data = new StringBuilder(result.Length * 4);
          for (int i = 0; i < result.Length; i++)
          {
            int r = result[i];
            PopSupportedWriter(data, DestroySupportedWriter(38524), r);
          }
          // Whitespace at both ends of the joined text is removed before it is returned.
          return ExcludeSupportedWriter(data.ToString()) as string;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object DestroySupportedWriter(int info_Y)
		{
			return MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(info_Y);
		}
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool MoveSupportedWriter() // returns true
        {
          return true;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool ListSupportedWriter() // returns false
        {
          return false;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object PopSupportedWriter(object a, object b, object c)
        {
          return ((StringBuilder) a).AppendFormat((string) b, c);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ExcludeSupportedWriter(object a)
        {
          return ((string) a).Trim();
        }
    }
}
